using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace PelriDor
{
    /// <summary>
    /// Determines drawing service for floating window
    /// </summary>
    internal interface ITZUIDrawFloatWindow
    {
        /// <summary>
        /// This function is responsible for drawing floater windows borders
        /// </summary>
        /// <param name="form">Form to be painted</param>
        /// <param name="e">Form graphics</param>
        void DrawFloatWindowBorder(UIFloatWindow form, Graphics e);

        /// <summary>
        /// This function is responsible for drawing completed custom frame of a floater 
        /// window.
        /// </summary>
        /// <param name="text">Window text</param>
        /// <param name="panel">Panel to paint</param>
        /// <param name="e">Panel graphics</param>
        void DrawTopPanel(string text, Panel panel, Graphics e);
    }
 
    /// <summary>
    /// Determines drawing service for context menus
    /// </summary>
    internal interface ITZUIDrawMenuBar
    {
        /// <summary>
        /// This function is responsible for drawing concrete item of a context menu
        /// </summary>
        /// <param name="menuItem">Item to be drawed</param>
        /// <param name="e">Item graphics</param>
        void DrawContextMenuBarItem(UIMenuItem menuItem, Graphics e);

        /// <summary>
        /// This function is responsible for drawing context menu border
        /// </summary>
        /// <param name="menu">Menu to be drawed</param>
        /// <param name="e">Menu graphics</param>
        void DrawContextMenuBar(UIContextMenu menu, Graphics e);
    }

    /// <summary>
    /// Defines an interface to draw bar and bar item.
    /// </summary>
    public interface IUIBarManagerProperties
    {
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor BarManagerBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradient rectangle
        /// </summary>
        UIColor BarManagerEndColor { get; }
    }
    /// <summary>
    /// Defines an interface to draw bar and bar item.
    /// </summary>
    public interface IUIBarProperties
    {
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor BarBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradient rectangle
        /// </summary>
        UIColor BarEndColor { get; }
        /// <summary>
        /// Color to draw bar points
        /// </summary>
        UIColor BarPointsColor { get; }
        /// <summary>
        /// Shadow color of bar points
        /// </summary>
        UIColor BarPointsShadowColor { get; }
    }
    /// <summary>
    /// Determines drawing service for bar, bars's container and statusbar
    /// </summary>
    internal interface ITzUIDrawBar
    {
        /// <summary>
        /// This function draws bar container.
        /// </summary>
        /// <param name="bar">The container which should be painted</param>
        /// <param name="pe">The container's graphics</param>
        void DrawBarContainer(UIBarContainer bar, PaintEventArgs pe);

        /// <summary>
        /// This function draws the bar.
        /// </summary>
        /// <param name="bar">The bar which should be painted</param>
        /// <param name="pe">The bar graphics</param>
        void DrawBar(UIBarBase bar, PaintEventArgs pe);

        /// <summary>
        /// This function draws the menu bar.
        /// </summary>
        /// <param name="bar">The bar which should be painted</param>
        /// <param name="pe">The bar's graphics</param>
        void DrawMenuBar(UIBarBase bar, PaintEventArgs pe);

        /// <summary>
        /// This function draws a toolbar.
        /// </summary>
        /// <param name="toolbar">The toolbar which should be painted</param>
        /// <param name="pe">The toolbar graphics</param>
        void DrawToolBar(UIToolBar toolbar, PaintEventArgs pe);

        /// <summary>
        /// The function draws the statusbar.
        /// </summary>
        /// <param name="bar">the statusbar which should be painted</param>
        /// <param name="pe">The statusbar graphics</param>
        void DrawStatusBar(UIStatusBar bar, PaintEventArgs pe);
    }
    /// <summary>
    /// Defines an interface for toolbar properties
    /// </summary>
    public interface IUIToolBarProperties
    {
        /// <summary>
        /// Color to draw performing custom toolbar button
        /// </summary>
        UIColor ToolBarCustomButtonColor { get; }
        /// <summary>
        /// Shadow color to draw performing custom toolbar button
        /// </summary>
        UIColor ToolBarCustomButtonShadowColor { get; }
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor ToolBarCustomButtonBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle
        /// </summary>
        UIColor ToolBarCustomButtonEndColor { get; }
    }
    /// <summary>
    /// Defines an interface to draw statusbar.
    /// </summary>
    public interface IUIStatusBarProperties
    {
        /// <summary>
        /// Color to draw first statusbar header line
        /// </summary>
        UIColor StatusBarFirstLineColor { get; }
        /// <summary>
        /// Color to draw second statusbar header line
        /// </summary>
        UIColor StatusBarSecondLineColor { get; }
        /// <summary>
        /// Color to draw third statusbar header line
        /// </summary>
        UIColor StatusBarThirdColor { get; }
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor StatusBarBeginColor { get; }
        /// <summary>
        /// Color to draw at middle point of gradit rectangle
        /// </summary>
        UIColor StatusBarMiddleColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle
        /// </summary>
        UIColor StatusBarEndColor { get; }
        /// <summary>
        /// Color to draw at light part of a statusbar item 
        /// </summary>
        UIColor StatusBarItemLightColor { get; }
        /// <summary>
        /// Color to draw at dark part of a statusbar item 
        /// </summary>
        UIColor StatusBarItemDarkColor { get; }
    }

    /// <summary>
    /// Handler for clicks on bar items. The sender is typed as UIBarBase rather than object, so
    /// handlers get the bar without a cast. Because of that typing, the delegate does not match the
    /// EventHandler or EventHandler&lt;T&gt; signature and cannot be used where those are expected.
    /// </summary>
    public delegate void UIBarItemClickEventHandler(UIBarBase sender, UIBarItemEventsArgs e);
    /// <summary>
    /// Drawing service for the individual items inside a bar. Like the other drawing services in
    /// this file it is internal, so only this assembly can implement or call it, while the color
    /// interfaces it reads from are public. Every method takes a bare Graphics rather than the
    /// PaintEventArgs used by ITzUIDrawBar, so an item can be painted onto whatever surface the
    /// caller hands in. The clip area and bounds must then come from the item itself or from the
    /// Graphics. DrawBarComboBoxBorder accepts any Form, so the window whose border is drawn is not
    /// tied to one form type.
    /// </summary>
    internal interface ITzUIDrawBarItem
    {
        /// <summary>
        /// This function is responsible for drawing base bar item prperties, that are common for the 
        /// all other control items
        /// </summary>
        /// <param name="item">The base to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarItemBase(UIButtonBase item, Graphics g);

        /// <summary>
        /// This function is responsible for drawing button control
        /// </summary>
        /// <param name="button">The button to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarButtonBase(UIToolButton button, Graphics g);
        /// <summary>
        /// This function is responsible for drawing combobox field
        /// </summary>
        /// <param name="combobox">The combobox to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarComboBox(UIToolComboBox combobox, Graphics g);
        /// <summary>
        /// This function is responsible for drawing combobox item
        /// </summary>
        /// <param name="item">The combobox item to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarComboBoxItem(UIComboBoxItem item, Graphics g);
        /// <summary>
        /// This function is responsible for combobox border
        /// </summary>
        /// <param name="form">The form whose border should be drawn</param>
        /// <param name="g">The graphics object where the border should be drawn</param>
        void DrawBarComboBoxBorder(Form form, Graphics g);
        /// <summary>
        /// This function is responsible for drawing drop down button base
        /// </summary>
        /// <param name="dropbtn">Drop down button to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarDropDownButtonBase(UIDropDownButtonBase dropbtn, Graphics g);

        /// <summary>
        /// This function is responsible for drawing drop down button
        /// </summary>
        /// <param name="dropbtn">Drop down button to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarDropDownButton(UIDropDownButton dropbtn, Graphics g);
        /// <summary>
        /// This function is responsible for drawing menu item
        /// </summary>
        /// <param name="button">Menu item to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawBarMenuButton(UIMenuButton button, Graphics g);
        /// <summary>
        /// This function is responsible for drawing separator inside bar
        /// </summary>
        /// <param name="separator">The separator to draw</param>
        /// <param name="g">The graphics object where the separator should be drawn</param>
        void DrawBarSeparator(UIToolSeparator separator, Graphics g);
        /// <summary>
        /// This function is responsible for drawing status bar item
        /// </summary>
        /// <param name="item">Status bar item to draw</param>
        /// <param name="g">The graphics object where the item should be drawn</param>
        void DrawStatusBarItem(UIStatusBarItem item, Graphics g);
    }
    /// <summary>
    /// Defines an interface for toolbar properties
    /// </summary>
    public interface IUIBarButtonProperties
    {
         /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor BarButtonSealedBeginColor
        {
            // Getter only: implementers supply the color and callers cannot assign it through this
            // interface.
            get;
        }
        /// <summary>
        /// Color to draw at end point of gradit rectangle
        /// </summary>
        UIColor BarButtonSealedEndColor
        {
            // Getter only, like the begin color above; the two form the ends of one gradient.
            get;
        }
        /// <summary>
        /// Color to draw button text when the button is enabled.
        /// </summary>
        UIColor BarButtonNormalTextColor
        {
            // Getter only: the text color is read from the implementer and cannot be set through
            // this interface.
            get;
        }
        /// <summary>
        /// Color to draw button text when the button is disabled.
        /// </summary>
        UIColor BarButtonDisabledTextColor { get; }
    }
    /// <summary>
    /// Defines an interface for bar item properties
    /// </summary>
    public interface IUIBarItemProperties
    {
        /// <summary>
        /// Color to draw bar item border
        /// </summary>
        UIColor BarItemBorderColor { get; }
        /// <summary>
        /// Color to draw at start point of gradit rectangle when overed by mouse
        /// </summary>
        UIColor BarItemBeginSelectColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle when overed by mouse
        /// </summary>
        UIColor BarItemEndSelectColor { get; }
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor BarItemBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle
        /// </summary>
        UIColor BarItemEndColor { get; }
        /// <summary>
        /// Color to draw at start point of gradit rectangle when pressed
        /// </summary>
        UIColor BarItemPushedBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle when pushed
        /// </summary>
        UIColor BarItemPushedEndColor { get; }
    }
    /// <summary>
    /// Defines an interface for combobox properties
    /// </summary>
    public interface IUIComboBoxProperties
    {
        /// <summary>
        /// Color to draw at start point of gradit rectangle
        /// </summary>
        UIColor ComboBoxButtonBeginColor { get; }
        /// <summary>
        /// Color to draw at end point of gradit rectangle
        /// </summary>
        UIColor ComboBoxButtonEndColor { get; }
        /// <summary>
        /// Color to draw combo item text
        /// </summary>
        UIColor ComboBoxItemNormalTextColor { get; }
        /// <summary>
        /// Color to background of combobox  item when still
        /// </summary>
        UIColor ComboBoxItemNormalBackgroundColor { get; }
        /// <summary>
        /// Color to draw seclected combobox item text
        /// </summary>
        UIColor ComboBoxItemSelectedTextColor { get; }
        /// <summary>
        /// Color to draw background of combobox item overed by mouse
        /// </summary>
        UIColor ComboBoxItemSelectedBackgroundColor { get; }
        /// <summary>
        /// Color to draw border of combobox item overed by mouse
        /// </summary>
        UIColor ComboBoxBorderColor { get; }
        /// <summary>
        /// Shadow color to draw border of combobox item overed by mouse
        /// </summary>
        UIColor ComboBoxShadowBorderColor { get; }
    }

    /// <summary>
    /// Handler for combobox clicks. The sender is typed as UIToolComboBox rather than object, so
    /// handlers reach the combobox without a cast. It does not fit the EventHandler&lt;T&gt;
    /// signature either.
    /// </summary>
    public delegate void UIToolComboBoxClickEventHandler(UIToolComboBox sender, UIToolComboBoxEventsArgs e);
    /// <summary>
    /// Defines bar container placement constants
    /// </summary>
    public enum UIBarPosition
    {
        /// <summary>
        /// Left bar container placement
        /// </summary>
        Left,
        /// <summary>
        /// Right bar container placement
        /// </summary>
        Right,
        /// <summary>
        /// Top bar container placement
        /// </summary>		
        Top,
        /// <summary>
        /// Bottom bar container placement
        /// </summary>		
        Bottom,
        /// <summary>
        /// Undefined position
        /// </summary>
        None
    }
    /// <summary>
    /// Determines drawing service for float window
    /// </summary>
    public interface IUIFloatWindowProperties
    {
        /// <summary>
        /// The light color
        /// </summary>
        UIColor FLoatWindowLightColor { get; }
        /// <summary>
        /// The dark color
        /// </summary>
        UIColor FloatWindowDarkColor { get; }
    }
    /// <summary>
    /// Defines an interface for context menu properties
    /// </summary>
    public interface IUIContextMenuProperties
    {
        /// <summary>
        /// Background color
        /// </summary>
        UIColor ContextMenuBackgroundColor { get; }
        /// <summary>
        /// Border color
        /// </summary>
        UIColor ContextMenuBorderColor { get; }
        /// <summary>
        /// Selection border color
        /// </summary>
        UIColor ContextMenuSelectionBorderColor { get; }
        /// <summary>
        /// Selected text color
        /// </summary>
        UIColor ContextMenuSelectedTextColor { get; }
        /// <summary>
        /// Selected background color
        /// </summary>
        UIColor ContextMenuSelectionBackgroundColor { get; }
        /// <summary>
        /// Normal text color
        /// </summary>
        UIColor ContextMenuNormalTextColor { get; }
        /// <summary>
        /// Disabled text color
        /// </summary>
        UIColor ContextMenuDisabledTextColor { get; }
        /// <summary>
        /// Begin glyph color
        /// </summary>
        UIColor ContextMenuBeginGlyphColor { get; }
        /// <summary>
        /// End glyph color
        /// </summary>
        UIColor ContextMenuEndGlyphColor { get; }
        /// <summary>
        /// Separator color
        /// </summary>
        UIColor ContextMenuSeparatorColor { get; }
        /// <summary>
        /// Text font
        /// </summary>
        Font ContextMenuTextFont { get; }
        /// <summary>
        /// Item height
        /// </summary>
        int GetContextMenuItemHeight(int textHeight);
        /// <summary>
        /// Glyph width
        /// </summary>
        int ContextMenuGlyphWidth { get; }
        /// <summary>
        /// Text ident
        /// </summary>
        int ContextMenuTextIdent { get; }
        /// <summary>
        /// Counterpart of ContextMenuTextIdent, given in the same int units as the other context
        /// menu sizes. The interface sets no range, so whether zero or negative values are allowed
        /// is left to each implementation and to the code that lays out the menu.
        /// </summary>
        int ContextMenuTextPostIdent { get; }
    }
    /// <summary>
    /// Defines an interfase for pane menu properties
    /// </summary>
    public interface IUIPaneMenuProperties
    {
        /// <summary>
        /// Splitter color
        /// </summary>
        UIColor PaneMenuSplitterColor { get; }
        /// <summary>
        /// Pane menu color
        /// </summary>
        UIColor PaneMenuPaneMenulColor { get; }
        /// <summary>
        /// Container color
        /// </summary>
        UIColor PaneMenuContainerColor { get; }
    }
    
    
}
