using System;
using System.Collections.Generic;
using System.Drawing;

namespace PelriDor
{
  public enum ControlState
  {
    Normal,
    Hover,
    Pressed,
    Default,
    Disabled
  }

  public enum UISchemaType
  {
    Default,
    Outlook2003,
    Silver,
    Custom
  }

  public enum SkinSizeMode
  {
    Normal,
    StretchImage
  }

  public enum UINavigationBarButtonState
  {
    Large,
    Small
  }

  public enum ArrowDirection
  {
    Left,
    Up,
    Right,
    Down
  }

  public enum LineOrientation
  {
    Vertical,
    Gorizontal,
    Horizontal = Gorizontal, lnHorizontal = Gorizontal, loHorizontal = Gorizontal,
    loVertical = Vertical, vertical = Vertical,
    // Name, unter dem TzFormDataView (015) eine waagrechte Trennlinie zeichnet
    RIGHT = Gorizontal,
  }

  public enum UISplitterType
  {
    Horizontal,
    Vertical
  }

#if UIINTERFACE_COPY // copy; the built IUI*Properties are in Zapato/UI/Components/UI/UISchema.cs
  public interface IUIProperties
  {
    UIColor BackgroundColor { get; }
    UIColor BorderColor { get; }
  }

  public interface IUIMenuStripProperties
  {
    UIColor MenuStripBeginColor { get; }
    UIColor MenuStripEndColor { get; }
  }

  public interface IUIHeaderProperties
  {
    UIColor HeaderBeginColor { get; }
    UIColor HeaderEndColor { get; }
    Font HeaderTextFont { get; }
    int HeaderHeight { get; }
  }

  public interface IUIToolStripProperties
  {
    UIColor ToolStripBeginColor { get; }
    UIColor ToolStripEndColor { get; }
  }

  public interface IUINavigationProperties
  {
    UIColor NavigationButtonSelectedColorOne { get; }
    UIColor NavigationButtonSelectedColorTwo { get; }
    UIColor NavigationButtonGotColorOne { get; }
    UIColor NavigationButtonGotColorTwo { get; }
    UIColor NavigationButtonLostColorOne { get; }
    UIColor NavigationButtonLostColorTwo { get; }
    Font NavigationButtonTextFont { get; }
    int NavigationButtonHeight { get; }
    int NavigationToolBarHeight { get; }
  }

  public interface IUINavigationSplitterProperties
  {
    UIColor NavigationSplitterBeginColor { get; }
    UIColor NavigationSplitterEndColor { get; }
    UIColor NavigationSplitterPointOneColor { get; }
    UIColor NavigationSplitterPointTwoColor { get; }
    UIColor NavigationSplitterPointThreeColor { get; }
    int NavigationSplitterHeight { get; }
  }

  /// <summary>
  /// Определяем интерфейс для панели настройки параметров UIControl-ов
  /// </summary>
  public interface IUINavigationPaneProperties
  {
    UIColor NavigationPaneBackColorOne { get; }
    UIColor NavigationPaneBackColorTwo { get; }
    UIColor NavigationPaneItemBackColor { get; }
    UIColor NavigationPaneItemGotColorOne { get; }
    UIColor NavigationPaneItemGotColorTwo { get; }
    UIColor NavigationPaneItemLostColorOne { get; }
    UIColor NavigationPaneItemLostColorTwo { get; }
    UIColor NavigationPaneItemSelectedColorOne { get; }
    UIColor NavigationPaneItemSelectedColorTwo { get; }
    int NavigationPaneBorderWidth { get; }
    int NavigationPaneItemBorderWidth { get; }
    int NavigationPaneItemHeaderHeight { get; }
    Font NavigationPaneItemFont { get; }
  }

#endif
  public interface ISpeedLink
  {
    /// <summary>
    /// Элементы SpeedLink
    /// </summary>
    List<ISpeedLink> Links { get; }
    /// <summary>
    /// Родитель для данного элемента
    /// </summary>
    ISpeedLink ParentLink { get; }
    /// <summary>
    /// ID текста
    /// </summary>
    int TextID { get; }
    /// <summary>
    /// Текст элемента
    /// </summary>
    string Text { get; }
    /// <summary>    
    /// Изображение элемента
    /// </summary>
    Image Image { get; }
    /// <summary>
    /// Перечисление действий для данного элемента
    /// </summary>
    Enum ActionEnum { get; }
    /// <summary>
    /// Выполнить действия Action
    /// </summary>
    bool Go();
  }  
}
