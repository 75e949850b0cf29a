using System;
using System.Windows.Forms;

namespace PelriDor
{
#if RESIZE_EXTENSION_COPY // copy; the built ones are in PelriDor/TzCurrencyCalculator.cs and ControlLib/Obbenix/ComboEditBox.cs
  public delegate void AmountChangedEventHandler(decimal amount, decimal fcAmount, Decimal exchangeRate);
  public delegate void ComboEditBoxClearItemsHandler();
  public delegate void ComboEditBoxAddItemHandler(Int32 index, Object value);
  public delegate void ComboEditBoxRemoveItemHandler(Int32 index, Object value);
#endif

  public delegate bool AccessedExEventHandler(TzMenuItem item);
  public delegate void EventArgsHandler(EventArgs args);
  public delegate bool KeyHandler(Keys keyData);
  public delegate void PageEventHandler(object sender, PageEventArgs e);
  public delegate void UINavigationButtonPressedEventHandler(object sender, UINavigationButtonPressedEventArgs args);
  public delegate void UINavigationSplitterMovedEventHandler(bool isMoveUp);
  public delegate void UISplitterEventHandler(object sender, UISplitterEventArgs args);
}
