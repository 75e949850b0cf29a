using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace PelriDor
{
	#region schema interface
	#region base interface

	public interface IUIProperties
	{
		/// <summary>
		/// Версия схемы навигации.
		/// </summary>
		[Description("Версия схема, используется для сравнения.")]
		[Category("Навигация")]
		[ReadOnly(true)]
		int Version { get; set; }

		/// <summary>
		/// Цвет фона для навигации.
		/// </summary>
		[Description("Цвет поверхности или скелета навигации.")]
		[Category("Навигация")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor BackgroundColor { get; set; }

		/// <summary>
		/// Цвет границ навигации.
		/// </summary>
		[Description("Цвет границ в навигации.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Навигация")]
		UIColor BorderColor { get; set; }
	}

	#endregion
	#region header

	public interface IUIHeaderProperties
	{
		/// <summary>
		/// Начальный цвет для градиентной заливки заголовка навигации.
		/// </summary>
		[Description("Первый градиентный цвет заголовка.")]
		[Category("Заголовок")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor HeaderBeginColor { get; set; }

		/// <summary>
		/// Конечный цвет для градиентной заливки заголовка навигации.
		/// </summary>
		[Description("Последний градиентный цвет заголовка.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Заголовок")]
		UIColor HeaderEndColor { get; set; }

		/// <summary>
		/// Шрифт для отрисовки заголовка.
		/// </summary>
		[Description("Шрифт заголовка навигации.")]
		[TypeConverter(typeof(UIFontConverter))]
		[Category("Заголовок")]
		Font HeaderTextFont { get; set; }

		/// <summary>
		/// Высота для головной панельки заголовка.
		/// </summary>
		[Description("Высота шапки.")]
		[Category("Заголовок")]
		int HeaderHeight { get; set; }
	}

	#endregion
	#region navigation button

	public interface IUINavigationProperties
	{
		/// <summary>
		/// Цвет для выбранной кнопки верхний.
		/// </summary>
		[Description("Первый градиентный цвет выбранной кнопки.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Кнопка навигации")]
		UIColor NavigationButtonSelectedColorOne { get; set; }

		/// <summary>
		/// Цвет для выбранной кнопки нижний.
		/// </summary>
		[Description("Второй градиентный цвет выбранной кнопки.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Кнопка навигации")]
		UIColor NavigationButtonSelectedColorTwo { get; set; }

		/// <summary>
		/// Цвет не выбранной кнопки фокус верхний.
		/// </summary>
		[Description("Первый градиентный цвет сфокусированной невыбранной кнопки.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Кнопка навигации")]
		UIColor NavigationButtonGotColorOne { get; set; }

		/// <summary>
		/// Цвет не выбранной кнопки фокус нижний.
		/// </summary>
		[Description("Второй градиентный цвет сфокусированной невыбранной кнопки.")]
		[Category("Кнопка навигации")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationButtonGotColorTwo { get; set; }

		/// <summary>
		/// Цвет не выбранной кнопки без фокуса верхний.
		/// </summary>
		[Description("Первый градиентный цвет несфокусированной невыбранной кнопки.")]
		[Category("Кнопка навигации")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationButtonLostColorOne { get; set; }

		/// <summary>
		/// Цвет не выбранной кнопки без фокуса нижний.
		/// </summary>
		[Description("Второй градиентный цвет несфокусированной выбранной кнопки.")]
		[Category("Кнопка навигации")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationButtonLostColorTwo { get; set; }

		/// <summary>
		/// Шрифт для кнопок навигации.
		/// </summary>
		[Category("Кнопка навигации")]
		[TypeConverter(typeof(UIFontConverter))]
		[Description("Шрифт компонента навигации.")]
		Font NavigationButtonTextFont { get; set; }

		/// <summary>
		/// Высота больших кнопок навигации.
		/// </summary>
		[Description("Высота большой кнопки навигации.")]
		[Category("Кнопка навигации")]
		int NavigationButtonHeight { get; set; }

		/// <summary>
		/// Высота панельки с кнопками.
		/// </summary>
		[Description("Высота панельки кнопок.")]
		[Category("Кнопка навигации")]
		int NavigationToolBarHeight { get; set; }
	}

	#endregion
	#region navigation splitter mover

	public interface IUINavigationSplitterProperties
	{
		/// <summary>
		/// Начальный цвет для градиентной заливки.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Первый градиентный цвет сепаратора.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationSplitterBeginColor { get; set; }

		/// <summary>
		/// Конечный цвет для градиентной заливки.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Второй градиентный цвет сепаратора.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationSplitterEndColor { get; set; }

		/// <summary>
		/// Первый цвет верхних точек.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Цвет первой точки сепаратора.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationSplitterPointOneColor { get; set; }

		/// <summary>
		/// Второй цвет верхних точек.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Цвет второй точки сепаратора.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationSplitterPointTwoColor { get; set; }

		/// <summary>
		/// Третий цвет нижних точек.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Цвет третьей нижней точки сепаратора.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationSplitterPointThreeColor { get; set; }

		/// <summary>
		/// Высота спиттера.
		/// </summary>
		[Category("Сепаратор навигации")]
		[Description("Высота спиттера")]
		int NavigationSplitterHeight { get; set; }
	}

	#endregion
	#region navigation pane

	public interface IUINavigationPaneProperties
	{
		/// <summary>
		/// Первый цвет панели навигации.
		/// </summary>
		[Description("Первый градиентный цвет панели навигации.")]
		[Category("Область навигации")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationPaneBackColorOne { get; set; }

		/// <summary>
		/// Второй цвет панели навигации.
		/// </summary>
		[Description("Второй градиентный цвет панели навигации.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Область навигации")]
		UIColor NavigationPaneBackColorTwo { get; set; }

		/// <summary>
		/// Цвет заголовка контейнера.
		/// </summary>
		[Description("Цвет подписи панели навигации.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Элемент навигации")]
		UIColor NavigationPaneItemBackColor { get; set; }

		/// <summary>
		/// Первый цвет фокусированного контроля верхний.
		/// </summary>
		[Category("Элемент навигации")]
		[Description("Первый градиентный цвет фокусированного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationPaneItemGotColorOne { get; set; }

		/// <summary>
		/// Второй цвет фокусированного контроля нижний.
		/// </summary>
		[Description("Второй градиентный цвет фокусированного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Элемент навигации")]
		UIColor NavigationPaneItemGotColorTwo { get; set; }

		/// <summary>
		/// Первый цвет не в фокусе контроля сверху.
		/// </summary>
		[Category("Элемент навигации")]
		[Description("Первый градиентный цвет несфокусированного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationPaneItemLostColorOne { get; set; }

		/// <summary>
		/// Второй цвет не в фокусе контроля сверху.
		/// </summary>
		[Category("Элемент навигации")]
		[Description("Второй градиентный цвет несфокусированного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor NavigationPaneItemLostColorTwo { get; set; }

		/// <summary>
		/// Первый цвет выбранного контроля.
		/// </summary>
		[Description("Первый градиентный цвет выбранного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Элемент навигации")]
		UIColor NavigationPaneItemSelectedColorOne { get; set; }

		/// <summary>
		/// Второй цвет выбранного контроля.
		/// </summary>
		[Description("Второй градиентный цвет выбранного контрола.")]
		[TypeConverter(typeof(UIColorConverter))]
		[Category("Элемент навигации")]
		UIColor NavigationPaneItemSelectedColorTwo { get; set; }

		/// <summary>
		/// Ширина рабочей панели.
		/// </summary>
		[Category("Область навигации")]
		[Description("Толщина рамки панели навигации.")]
		int NavigationPaneBorderWidth { get; set; }

		/// <summary>
		/// Ширина элементов.
		/// </summary>
		[Category("Элемент навигации")]
		[Description("Толщина рамки контрола.")]
		int NavigationPaneItemBorderWidth { get; set; }

		/// <summary>
		/// Высота заголовка контрола.
		/// </summary>
		[Category("Элемент навигации")]
		[Description("Высота подписи контрола навигации.")]
		int NavigationPaneItemHeaderHeight { get; set; }

		/// <summary>
		/// Шрифт для узла дерева.
		/// </summary>
		[Category("Элемент навигации")]
		[TypeConverter(typeof(UIFontConverter))]
		[Description("Шрифт контрола навигации.")]
		Font NavigationPaneItemFont { get; set; }
	}

	#endregion
	#region toolstrip and menustrip

	public interface IUIToolStripProperties
	{
		/// <summary>
		/// Цвет фона верхний
		/// </summary>
		[Category("Меню")]
		[Description("Первый градиентный цвет панели меню.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor ToolStripBeginColor { get; set; }

		/// <summary>
		/// Цвет фона нижний
		/// </summary>
		[Category("Меню")]
		[Description("Второй градиентный цвет панели меню.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor ToolStripEndColor { get; set; }
	}

	public interface IUIMenuStripProperties
	{
		/// <summary>
		/// Цвет фона верхний
		/// </summary>
		[Category("Меню")]
		[Description("Первый градиентный цвет панели меню.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor MenuStripBeginColor { get; set; }

		/// <summary>
		/// Цвет фона нижний
		/// </summary>
		[Category("Меню")]
		[Description("Второй градиентный цвет панели меню.")]
		[TypeConverter(typeof(UIColorConverter))]
		UIColor MenuStripEndColor { get; set; }
	}

	#endregion
	#endregion
	/// <summary>
	/// Description of UISchema.
	/// </summary>
	public partial class UISchema: IUIProperties, IUIHeaderProperties, IUINavigationProperties, IUINavigationSplitterProperties,
		IUINavigationPaneProperties, IUIToolStripProperties, IUIMenuStripProperties
	{
		#region properties

		public virtual int Version { get; set; }
		public virtual UIColor BackgroundColor { get; set; }
		public virtual UIColor BorderColor { get; set; }
		public virtual UIColor HeaderBeginColor { get; set; }
		public virtual UIColor HeaderEndColor { get; set; }
		public virtual Font HeaderTextFont { get; set; }
		public virtual int HeaderHeight { get; set; }
		public virtual UIColor NavigationButtonSelectedColorOne { get; set; }
		public virtual UIColor NavigationButtonSelectedColorTwo { get; set; }
		public virtual UIColor NavigationButtonGotColorOne { get; set; }
		public virtual UIColor NavigationButtonGotColorTwo { get; set; }
		public virtual UIColor NavigationButtonLostColorOne { get; set; }
		public virtual UIColor NavigationButtonLostColorTwo { get; set; }
		public virtual Font NavigationButtonTextFont { get; set; }
		public virtual int NavigationButtonHeight { get; set; }
		public virtual int NavigationToolBarHeight { get; set; }
		public virtual UIColor NavigationSplitterBeginColor { get; set; }
		public virtual UIColor NavigationSplitterEndColor { get; set; }
		public virtual UIColor NavigationSplitterPointOneColor { get; set; }
		public virtual UIColor NavigationSplitterPointTwoColor { get; set; }
		public virtual UIColor NavigationSplitterPointThreeColor { get; set; }
		public virtual int NavigationSplitterHeight { get; set; }
		public virtual UIColor NavigationPaneBackColorOne { get; set; }
		public virtual UIColor NavigationPaneBackColorTwo { get; set; }
		public virtual UIColor NavigationPaneItemBackColor { get; set; }
		public virtual UIColor NavigationPaneItemGotColorOne { get; set; }
		public virtual UIColor NavigationPaneItemGotColorTwo { get; set; }
		public virtual UIColor NavigationPaneItemLostColorOne { get; set; }
		public virtual UIColor NavigationPaneItemLostColorTwo { get; set; }
		public virtual UIColor NavigationPaneItemSelectedColorOne { get; set; }
		public virtual UIColor NavigationPaneItemSelectedColorTwo { get; set; }
		public virtual int NavigationPaneBorderWidth { get; set; }
		public virtual int NavigationPaneItemBorderWidth { get; set; }
		public virtual int NavigationPaneItemHeaderHeight { get; set; }
		public virtual Font NavigationPaneItemFont { get; set; }
		public virtual UIColor ToolStripBeginColor { get; set; }
		public virtual UIColor ToolStripEndColor { get; set; }
		public virtual UIColor MenuStripBeginColor { get; set; }
		public virtual UIColor MenuStripEndColor { get; set; }
		public virtual System.Windows.Forms.BorderStyle PaneDataBorderStyle { get; set; }

        #endregion
    }
}
