using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	#region SchemaManager

	/// <summary>
	/// Verwaltet das aktive Farbschema der Oberfläche und meldet dessen Wechsel.
	/// </summary>
	public static class SchemaManager
	{
		public delegate void SchemaChangedEventHandler();

		private static UISchemaType m_Type = UISchemaType.Outlook2003;
		private static UISchema m_Current = UISchema.Create(UISchemaType.Outlook2003);

		/// <summary>Wird nach jedem Schemawechsel ausgelöst.</summary>
		public static event SchemaChangedEventHandler SchemaChanged;

		/// <summary>Das aktive Schema.</summary>
		public static UISchema Current
		{
			get { return m_Current; }
		}
		/// <summary>Art des aktiven Schemas; setzen wechselt das Schema.</summary>
		public static UISchemaType Type
		{
			get { return m_Type; }
			set
			{
				if (m_Type == value)
					return;
				m_Type = value;
				m_Current = UISchema.Create(value);
				if (SchemaChanged != null)
					SchemaChanged();
				UISchema.OnSchemaChanged();
			}
		}
	}

	#endregion
	#region UISchema (Schemawerte)

	public partial class UISchema : IUIBarManagerProperties, IUIBarProperties, IUIToolBarProperties, IUIStatusBarProperties,
		IUIBarButtonProperties, IUIBarItemProperties, IUIComboBoxProperties, IUIFloatWindowProperties, IUIContextMenuProperties, IUIPaneMenuProperties
	{
		public delegate void SchemaChangedEventHandler();

		/// <summary>Wird nach jedem Schemawechsel ausgelöst (wie SchemaManager.SchemaChanged).</summary>
		public static event SchemaChangedEventHandler SchemaChanged;

		/// <summary>Das aktive Schema (siehe SchemaManager).</summary>
		public static UISchema Current
		{
			get { return SchemaManager.Current; }
		}
		internal static void OnSchemaChanged()
		{
			if (SchemaChanged != null)
				SchemaChanged();
		}

		public virtual UIColor BarManagerBeginColor { get; set; }
		public virtual UIColor BarManagerEndColor { get; set; }
		public virtual UIColor BarBeginColor { get; set; }
		public virtual UIColor BarEndColor { get; set; }
		public virtual UIColor BarPointsColor { get; set; }
		public virtual UIColor BarPointsShadowColor { get; set; }
		public virtual UIColor ToolBarCustomButtonColor { get; set; }
		public virtual UIColor ToolBarCustomButtonShadowColor { get; set; }
		public virtual UIColor ToolBarCustomButtonBeginColor { get; set; }
		public virtual UIColor ToolBarCustomButtonEndColor { get; set; }
		public virtual UIColor StatusBarFirstLineColor { get; set; }
		public virtual UIColor StatusBarSecondLineColor { get; set; }
		public virtual UIColor StatusBarThirdColor { get; set; }
		public virtual UIColor StatusBarBeginColor { get; set; }
		public virtual UIColor StatusBarMiddleColor { get; set; }
		public virtual UIColor StatusBarEndColor { get; set; }
		public virtual UIColor StatusBarItemLightColor { get; set; }
		public virtual UIColor StatusBarItemDarkColor { get; set; }
		public virtual UIColor BarButtonSealedBeginColor { get; set; }
		public virtual UIColor BarButtonSealedEndColor { get; set; }
		public virtual UIColor BarButtonNormalTextColor { get; set; }
		public virtual UIColor BarButtonDisabledTextColor { get; set; }
		public virtual UIColor BarItemBorderColor { get; set; }
		public virtual UIColor BarItemBeginSelectColor { get; set; }
		public virtual UIColor BarItemEndSelectColor { get; set; }
		public virtual UIColor BarItemBeginColor { get; set; }
		public virtual UIColor BarItemEndColor { get; set; }
		public virtual UIColor BarItemPushedBeginColor { get; set; }
		public virtual UIColor BarItemPushedEndColor { get; set; }
		public virtual UIColor ComboBoxButtonBeginColor { get; set; }
		public virtual UIColor ComboBoxButtonEndColor { get; set; }
		public virtual UIColor ComboBoxItemNormalTextColor { get; set; }
		public virtual UIColor ComboBoxItemNormalBackgroundColor { get; set; }
		public virtual UIColor ComboBoxItemSelectedTextColor { get; set; }
		public virtual UIColor ComboBoxItemSelectedBackgroundColor { get; set; }
		public virtual UIColor ComboBoxBorderColor { get; set; }
		public virtual UIColor ComboBoxShadowBorderColor { get; set; }
		public virtual UIColor FLoatWindowLightColor { get; set; }
		public virtual UIColor FloatWindowDarkColor { get; set; }
		public virtual UIColor ContextMenuBackgroundColor { get; set; }
		public virtual UIColor ContextMenuBorderColor { get; set; }
		public virtual UIColor ContextMenuSelectionBorderColor { get; set; }
		public virtual UIColor ContextMenuSelectedTextColor { get; set; }
		public virtual UIColor ContextMenuSelectionBackgroundColor { get; set; }
		public virtual UIColor ContextMenuNormalTextColor { get; set; }
		public virtual UIColor ContextMenuDisabledTextColor { get; set; }
		public virtual UIColor ContextMenuBeginGlyphColor { get; set; }
		public virtual UIColor ContextMenuEndGlyphColor { get; set; }
		public virtual UIColor ContextMenuSeparatorColor { get; set; }
		public virtual Font ContextMenuTextFont { get; set; }
		public virtual int ContextMenuGlyphWidth { get; set; }
		public virtual int ContextMenuTextIdent { get; set; }
		public virtual int ContextMenuTextPostIdent { get; set; }
		public virtual UIColor PaneMenuSplitterColor { get; set; }
		public virtual UIColor PaneMenuPaneMenulColor { get; set; }
		public virtual UIColor PaneMenuContainerColor { get; set; }

		/// <summary>Höhe eines Kontextmenüeintrags für die gegebene Texthöhe.</summary>
		public virtual int GetContextMenuItemHeight(int textHeight)
		{
			return Math.Max(textHeight + 6, 22);
		}

		/// <summary>
		/// Erstellt die Werte eines Schemas: Outlook2003 blau, Silver grau; Default und Custom wie Outlook2003.
		/// </summary>
		public static UISchema Create(UISchemaType type)
		{
			bool silver = type == UISchemaType.Silver;
			// hell, mittel, dunkel und Rahmen des Schemas
			Color light = silver ? Color.FromArgb(243, 243, 247) : Color.FromArgb(221, 236, 254);
			Color middle = silver ? Color.FromArgb(215, 215, 229) : Color.FromArgb(158, 190, 245);
			Color dark = silver ? Color.FromArgb(147, 145, 176) : Color.FromArgb(59, 97, 156);
			Color border = silver ? Color.FromArgb(124, 124, 148) : Color.FromArgb(0, 45, 150);
			Color hotOne = Color.FromArgb(255, 244, 204), hotTwo = Color.FromArgb(255, 208, 145);
			Color selOne = Color.FromArgb(254, 149, 82), selTwo = Color.FromArgb(255, 211, 142);
			Font font = SystemFonts.MenuFont ?? Control.DefaultFont;

			UISchema s = new UISchema();
			s.Version = 1;
			s.BackgroundColor = middle;
			s.BorderColor = border;
			s.HeaderBeginColor = middle;
			s.HeaderEndColor = dark;
			s.HeaderTextFont = new Font(font.FontFamily, 12f, FontStyle.Bold);
			s.HeaderHeight = 27;
			s.NavigationButtonSelectedColorOne = selOne;
			s.NavigationButtonSelectedColorTwo = selTwo;
			s.NavigationButtonGotColorOne = hotOne;
			s.NavigationButtonGotColorTwo = hotTwo;
			s.NavigationButtonLostColorOne = light;
			s.NavigationButtonLostColorTwo = middle;
			s.NavigationButtonTextFont = new Font(font, FontStyle.Bold);
			s.NavigationButtonHeight = 32;
			s.NavigationToolBarHeight = 32;
			s.NavigationSplitterBeginColor = middle;
			s.NavigationSplitterEndColor = dark;
			s.NavigationSplitterPointOneColor = Color.White;
			s.NavigationSplitterPointTwoColor = dark;
			s.NavigationSplitterPointThreeColor = border;
			s.NavigationSplitterHeight = 7;
			s.NavigationPaneBackColorOne = light;
			s.NavigationPaneBackColorTwo = middle;
			s.NavigationPaneItemBackColor = light;
			s.NavigationPaneItemGotColorOne = hotOne;
			s.NavigationPaneItemGotColorTwo = hotTwo;
			s.NavigationPaneItemLostColorOne = light;
			s.NavigationPaneItemLostColorTwo = middle;
			s.NavigationPaneItemSelectedColorOne = selOne;
			s.NavigationPaneItemSelectedColorTwo = selTwo;
			s.NavigationPaneBorderWidth = 1;
			s.NavigationPaneItemBorderWidth = 1;
			s.NavigationPaneItemHeaderHeight = 22;
			s.NavigationPaneItemFont = font;
			s.ToolStripBeginColor = light;
			s.ToolStripEndColor = middle;
			s.MenuStripBeginColor = light;
			s.MenuStripEndColor = middle;
			s.PaneDataBorderStyle = BorderStyle.FixedSingle;

			s.BarManagerBeginColor = light;
			s.BarManagerEndColor = middle;
			s.BarBeginColor = light;
			s.BarEndColor = middle;
			s.BarPointsColor = dark;
			s.BarPointsShadowColor = Color.White;
			s.ToolBarCustomButtonColor = dark;
			s.ToolBarCustomButtonShadowColor = Color.White;
			s.ToolBarCustomButtonBeginColor = middle;
			s.ToolBarCustomButtonEndColor = dark;
			s.StatusBarFirstLineColor = border;
			s.StatusBarSecondLineColor = dark;
			s.StatusBarThirdColor = light;
			s.StatusBarBeginColor = light;
			s.StatusBarMiddleColor = middle;
			s.StatusBarEndColor = dark;
			s.StatusBarItemLightColor = Color.White;
			s.StatusBarItemDarkColor = dark;
			s.BarButtonSealedBeginColor = middle;
			s.BarButtonSealedEndColor = dark;
			s.BarButtonNormalTextColor = SystemColors.ControlText;
			s.BarButtonDisabledTextColor = SystemColors.GrayText;
			s.BarItemBorderColor = border;
			s.BarItemBeginSelectColor = hotOne;
			s.BarItemEndSelectColor = hotTwo;
			s.BarItemBeginColor = light;
			s.BarItemEndColor = middle;
			s.BarItemPushedBeginColor = selOne;
			s.BarItemPushedEndColor = selTwo;
			s.ComboBoxButtonBeginColor = light;
			s.ComboBoxButtonEndColor = middle;
			s.ComboBoxItemNormalTextColor = SystemColors.WindowText;
			s.ComboBoxItemNormalBackgroundColor = SystemColors.Window;
			s.ComboBoxItemSelectedTextColor = SystemColors.HighlightText;
			s.ComboBoxItemSelectedBackgroundColor = SystemColors.Highlight;
			s.ComboBoxBorderColor = border;
			s.ComboBoxShadowBorderColor = dark;
			s.FLoatWindowLightColor = light;
			s.FloatWindowDarkColor = dark;
			s.ContextMenuBackgroundColor = Color.FromArgb(246, 246, 246);
			s.ContextMenuBorderColor = dark;
			s.ContextMenuSelectionBorderColor = border;
			s.ContextMenuSelectedTextColor = SystemColors.MenuText;
			s.ContextMenuSelectionBackgroundColor = hotOne;
			s.ContextMenuNormalTextColor = SystemColors.MenuText;
			s.ContextMenuDisabledTextColor = SystemColors.GrayText;
			s.ContextMenuBeginGlyphColor = light;
			s.ContextMenuEndGlyphColor = middle;
			s.ContextMenuSeparatorColor = middle;
			s.ContextMenuTextFont = font;
			s.ContextMenuGlyphWidth = 24;
			s.ContextMenuTextIdent = 30;
			s.ContextMenuTextPostIdent = 20;
			s.PaneMenuSplitterColor = dark;
			s.PaneMenuPaneMenulColor = light;
			s.PaneMenuContainerColor = middle;
			return s;
		}
	}

	#endregion
}
