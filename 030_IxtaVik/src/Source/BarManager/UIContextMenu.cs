/*
 * Shows a list of menu items in a borderless, top-most tool window that can open child menus and
 * belongs to a main menu bar. While it exists it sits in the application's message filter chain,
 * so keyboard, mouse-down and left-button-up messages for any window pass through PreFilterMessage
 * first. There, keys drive selection, hot keys and navigation to the main bar, and clicks outside
 * hide the menu. Open menus form a chain through ParentMenu and OpenChildMenu, which FindMainMenu
 * and CascadeClose walk upward. Items are measured and stacked by MeasureItem, ResizeMenu and
 * Relocate, and are painted entirely in OnPaintBackground.
 */
#region USINGS

using System;
using System.Drawing;
using System.Windows.Forms;
using static PelriDor.TzUIDrawManager;
using System.Drawing.Drawing2D;
using System.ComponentModel;

#endregion 


namespace PelriDor
{
    public class UIContextMenu : Form, IMessageFilter
    {
        #region USE_WIN32

        // Style constants
        public const int WS_CHILDWINDOW = 0x40000000;
        public const int WS_VISIBLE = 0x10000000;
        public const int WS_CLIPSIBLINGS = 0x04000000;
        public const int WS_CLIPCHILDREN = 0x02000000;
        // ExStyle constants
        public const int WS_EX_TOOLWINDOW = 0x00000080;
        public const int WS_EX_TOPMOST = 0x00000008;
        public const int CS_DBLCLKS = 0x0008;
        public const int WS_EX_CONTROLPARENT = 0x10000;

        #endregion

        #region VARIABLES

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Items shown, in display order; the collection is created with this menu passed in.
        /// </summary>
        private UIContextMenuItemsCollection m_items;
        /// <summary>
        /// Item under the mouse or the keyboard selection; null when none, and cleared when the
        /// menu hides.
        /// </summary>
        private UIMenuItem m_currentItem;
        /// <summary>
        /// Menu this one was opened from; null for a root menu.
        /// </summary>
        private UIContextMenu m_parentMenu;
        /// <summary>
        /// Submenu currently open from one of the items; while it is visible, keys and clicks are
        /// left to it.
        /// </summary>
        private UIContextMenu m_openChildMenu;
        private UIMenuBar m_mainMenu;
        private int m_itemsHeight = 22;
        /// <summary>
        /// Last mouse position seen by OnMouseMove, used to ignore moves that don't change the
        /// point.
        /// </summary>
        private Point m_lastPosition;
        private System.Windows.Forms.ToolTip m_Tooltip;
        /// <summary>
        /// When true, clicking an item without a submenu closes the whole menu chain.
        /// </summary>
        private bool m_clickClose = true;

        #endregion 

        #region CONSTRUCTORS

        public UIContextMenu(string name)
        {
            this.Name = name;
            this.Init();
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// The setter discards the value, so assignments through this property, including Init's,
        /// have no effect.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {

            }
        }

        /// <summary>
        /// Creates the window with no parent handle as a top-most tool window, so it floats above
        /// other windows without a taskbar button; CS_DBLCLKS lets it receive double-click
        /// messages.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = CS_DBLCLKS;
                cp.Style = unchecked((int)(WS_CHILDWINDOW | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN));
                cp.ExStyle = WS_EX_TOOLWINDOW | WS_EX_CONTROLPARENT | WS_EX_TOPMOST;
                cp.Parent = System.IntPtr.Zero;
                return cp;
            }
        }
        #endregion

        #region PROPERTIES

        public UIContextMenuItemsCollection Items
        {
            get { return m_items; }
        }

        public UIContextMenu ParentMenu
        {
            get { return m_parentMenu; }
            set { m_parentMenu = value; }
        }

        public int ItemsHeight
        {
            get
            {
                return m_itemsHeight;
            }
            set
            {
                m_itemsHeight = value;
            }
        }

        public UIContextMenu OpenChildMenu
        {
            get { return m_openChildMenu; }
            set { m_openChildMenu = value; }
        }

        public UIMenuBar MainMenu
        {
            get { return m_mainMenu; }
            set { m_mainMenu = value; }
        }

        public bool ClickClose
        {
            get
            {
                return m_clickClose;
            }
            set 
            {
                m_clickClose = value;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Sets up a borderless form with no caption buttons, 30 wide and 3 high, with manual
        /// positioning. It then registers the menu as an application message filter, which Done
        /// removes on dispose.
        /// </summary>
        private void Init()
        {
            this.components = new System.ComponentModel.Container();
            this.m_Tooltip = new System.Windows.Forms.ToolTip();
            m_items = new UIContextMenuItemsCollection(this);
            this.Height = 3;
            this.Width = 30;
            this.Text = String.Empty;
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.Manual;

            Application.AddMessageFilter(this);
        }

        private void Done()
        {
            m_Tooltip = null;
            Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// Handles a key-down for PreFilterMessage; returning true swallows the message. It
        /// declines when this menu is hidden or a child menu is open, leaving the key to the
        /// child's filter. Every other key is swallowed here, even one that matches nothing.
        /// </summary>
        private bool HandleKeys(ref Message m)
        {
            if (!this.Visible || (m_openChildMenu != null && m_openChildMenu.Visible))
                return false;

            int key = m.WParam.ToInt32();
            switch (key)
            {
                case (int)Keys.Escape:
                    Hide();
                    break;

                case (int)Keys.Down:
                    SelectNextItem();
                    break;

                case (int)Keys.Up:
                    SelectPrevItem();
                    break;

                case (int)Keys.Left:
                    // Left moves to the main bar's previous button; Right opens the current item's
                    // submenu or, without one, moves to the next button.
                    if (FindMainMenu() != null)
                        FindMainMenu().SelectPrevButton();
                    break;

                case (int)Keys.Right:
                    if (!ShowInnerMenu())
                        if (FindMainMenu() != null)
                            FindMainMenu().SelectNextButton();
                    break;

                case (int)Keys.Enter:
                    if (m_currentItem != null)
                        m_currentItem.OnClick(EventArgs.Empty);
                    break;

                default:
                    // WParam holds the virtual-key code, which for letters equals the upper-case
                    // character, so each item's first hot key character is compared in both cases:
                    // hot key "f" matches the F key.
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        UIMenuItem item = this.Items[i];
                        if (item.HotKey.Length > 0)
                        {
                            if ((ushort)m.WParam.ToInt32() == item.HotKey.ToLower()[0] || (ushort)m.WParam.ToInt32() == item.HotKey.ToUpper()[0])
                            {
                                m_currentItem = item;
                                m_currentItem.OnMouseEnter(EventArgs.Empty);
                                m_currentItem.OnClick(EventArgs.Empty);
                                return true;
                            }
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// True when no item is enabled, which includes an empty menu; PreFilterMessage then
        /// swallows keys without handling them, so HandleKeys never indexes an empty list.
        /// </summary>
        private bool CheckIsDisabled()
        {
            foreach (UIMenuItem item in this.Items)
            {
                if (item.Enabled)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Separator items, whose trimmed text is "-" or "_", are never selectable, nor are
        /// disabled or hidden ones.
        /// </summary>
        private bool IsSelectable(UIMenuItem item)
        {
            string text = item.Text.Trim();
            return text != "-" && text != "_" && item.Enabled && item.Visible;
        }

        private bool HasSelectableItem()
        {
            foreach (UIMenuItem item in this.Items)
            {
                if (IsSelectable(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the selection forward, wrapping from the last item to the first, and starts at the
        /// first when nothing is selected. Unselectable items are skipped by recursing from them,
        /// but only when a selectable item exists. A menu of separators therefore stops on one
        /// instead of recursing without end.
        /// </summary>
        private void SelectNextItem()
        {
            int index = 0;
            if (m_currentItem != null)
            {
                index = m_items.IndexOf(m_currentItem) + 1;
                m_currentItem.OnMouseLeave(EventArgs.Empty);
            }

            if (index > m_items.Count - 1)
                index = 0;

            m_currentItem = m_items[index];

            if (!IsSelectable(m_currentItem))
            {
                if (HasSelectableItem())
                    SelectNextItem();
            }

            m_currentItem.OnMouseEnter(EventArgs.Empty);
        }

        /// <summary>
        /// Mirror of SelectNextItem: moves back, wrapping from the first item to the last, and
        /// starts at the last when nothing is selected.
        /// </summary>
        private void SelectPrevItem()
        {
            int index = m_items.Count - 1;
            if (m_currentItem != null)
            {
                index = m_items.IndexOf(m_currentItem) - 1;
                m_currentItem.OnMouseLeave(EventArgs.Empty);
            }
            if (index < 0)
                index = m_items.Count - 1;

            m_currentItem = m_items[index];

            if (!IsSelectable(m_currentItem))
            {
                if (HasSelectableItem())
                    SelectPrevItem();
            }

            m_currentItem.OnMouseEnter(EventArgs.Empty);
        }

        /// <summary>
        /// Opens the current item's submenu; returns false when there is none so Right can move on
        /// to the main bar.
        /// </summary>
        private bool ShowInnerMenu()
        {
            if (m_currentItem != null && m_currentItem.HasInnerMenu)
            {
                m_currentItem.ShowInnerMenu();
                return true;
            }
            return false;
        }

        private void HideInnerMenu()
        {
            if (m_currentItem != null && m_currentItem.HasInnerMenu)
                m_currentItem.HideInnerMenu();
        }

        /// <summary>
        /// Returns without showing when the menu has no items. The location is first kept inside
        /// the main menu's form, unless that form is a UIFloatWindow. It is then kept inside the
        /// screen that holds the location.
        /// </summary>
        public virtual void Show(Point location)
        {
            if (this.Items.Count <= 0)
                return;

            Form parentForm = null;
            if (FindMainMenu() != null)
                parentForm = FindMainMenu().FindForm();

            if (parentForm != null && !parentForm.GetType().Equals(typeof(UIFloatWindow)))
            {
                // A submenu that would pass the form's right edge flips to the left of its parent
                // menu with a 3-pixel overlap, and one passing the bottom moves up by its own
                // height; a root menu is instead pushed back against those edges.
                if (m_parentMenu != null)
                {
                    if (location.X + this.Width > parentForm.Right)
                        location.X = ParentMenu.Left - this.Width + 3;
                    if (location.Y + this.Height > parentForm.Bottom)
                        location.Y -= this.Height;
                }
                else
                {
                    if (location.X + this.Width > parentForm.Right)
                        location.X = parentForm.Right - this.Width;
                    if (location.Y + this.Height > parentForm.Bottom)
                        location.Y = parentForm.Bottom - this.Height;
                }
            }

            // E.g. a 200-wide root menu at x 1800 on a screen whose right is 1920 moves to x 1720.
            // The left clamp comes after the right one, so a menu wider than the screen ends up at
            // its left edge.
            Rectangle r = Screen.FromPoint(location).Bounds;
            if (location.X + this.Width > r.Right)
            {
                if (this.ParentMenu != null)
                    location.X = ParentMenu.Left - this.Width + 3;
                else
                    location.X = r.Right - this.Width;
            }

            if (location.X < r.Left)
                location.X = r.Left;

            if (location.Y < r.Top)
                location.Y = r.Top;

            if (location.Y + this.Height > r.Bottom)
                location.Y = r.Bottom - this.Height;

            Location = location;

            base.Show();

            this.BringToFront();
        }

        public void Popup()
        {
            Show(Cursor.Position);
        }

        /// <summary>
        /// Returns the first visible item whose bounds contain the client point, or null.
        /// </summary>
        internal UIMenuItem FindItem(int x, int y)
        {
            UIMenuItem item = null;
            for (int i = 0; i < m_items.Count && item == null; i++)
                if (m_items[i].Bounds.Contains(x, y) && m_items[i].Visible)
                {
                    item = m_items[i];
                }
            return item;
        }

        /// <summary>
        /// Measures item and keeps every item as wide as the widest, with the menu 5 pixels wider.
        /// A menu 30 wide that measures a 100-wide item becomes 105 wide, and all its items become
        /// 100. A narrower item is stretched to the menu width minus 5.
        /// </summary>
        internal void MeasureItem(UIMenuItem item)
        {
            DrawManager.MeasureContextMenuItem(item);            
            if (item.Width > this.Width - 5)
            {
                this.Width = item.Width + 5;
                for (int i = 0; i < m_items.Count; i++)
                    m_items[i].Width = item.Width;
            }
            else
                item.Width = this.Width - 5;
        }

        /// <summary>
        /// Sets the window region to the client rectangle.
        /// </summary>
        internal void CreateRegion()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(this.ClientRectangle);
            Region = new Region(path);
            path.Dispose();
        }

        /// <summary>
        /// Stacks visible items at x 3 from y 3, each starting at the previous one's bottom, and
        /// makes the menu 3 pixels taller than the last: two 22-pixel items sit at 3 and 25, giving
        /// a height of 50.
        /// </summary>
        internal void Relocate()
        {
            int top = 3;
            foreach (UIMenuItem item in Items)
            {
                if (item.Visible)
                {
                    item.Location = new Point(3, top);
                    top = item.Bounds.Bottom;
                }
            }
            this.Height = top + 3;
            CreateRegion();
        }

        internal void ResizeMenu()
        {
            // Starting from zero lets the menu shrink to the widest visible item measured below.
            this.Width = 0;
            foreach (UIMenuItem item in Items)
            {
                if (item.Visible)
                {
                    MeasureItem(item);
                }

            }
            CreateRegion();
        }

        internal void SetTooltip(string text)
        {
            if (m_Tooltip != null)
                m_Tooltip.SetToolTip(this, text);
        }

        internal void DelTooltip()
        {
            if (m_Tooltip != null)
                m_Tooltip.RemoveAll();
        }

        /// <summary>
        /// Hides this menu and raises HideMenu, then does the same for each parent up to the root.
        /// </summary>
        internal void CascadeClose()
        {
            this.Hide();
            if (HideMenu != null)
                HideMenu(this, EventArgs.Empty);
            if (m_parentMenu != null)
                m_parentMenu.CascadeClose();
        }

        /// <summary>
        /// Walks up ParentMenu until a menu with MainMenu set is found; returns null when none in
        /// the chain has one.
        /// </summary>
        internal UIMenuBar FindMainMenu()
        {
            if (m_mainMenu != null)
                return m_mainMenu;
            else
            {
                if (m_parentMenu != null)
                    return m_parentMenu.FindMainMenu();
            }
            return null;
        }
        #endregion

        #region EVENTS

        public event System.EventHandler HideMenu;

        /// <summary>
        /// All painting happens here: the menu background first, then each visible item in
        /// collection order.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            DrawManager.DrawContextMenuBar(this, pevent.Graphics);

            for (int i = 0; i < m_items.Count; i++)
                if (m_items[i].Visible)
                    m_items[i].Draw(pevent.Graphics);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A move to the same point as the last one is ignored, so hover state is not
            // recalculated.
            if (m_lastPosition == new Point(e.X, e.Y))
                return;

            // Leaving the current item's bounds ends its hover, and staying inside forwards the
            // move. With no current item, the item under the mouse becomes current, though only
            // enabled items get OnMouseEnter.
            if (m_currentItem != null)
            {
                if (!m_currentItem.Bounds.Contains(e.X, e.Y))
                {
                    m_currentItem.OnMouseLeave(EventArgs.Empty);
                    m_currentItem = null;
                }
            }

            if (m_currentItem != null)
            {
                if (m_currentItem.Bounds.Contains(e.X, e.Y))
                {
                    m_currentItem.OnMouseMove(e);
                }
            }

            if (m_currentItem == null)
            {
                m_currentItem = FindItem(e.X, e.Y);
                if (m_currentItem != null && m_currentItem.Enabled == true)
                    m_currentItem.OnMouseEnter(EventArgs.Empty);
            }

            m_lastPosition = new Point(e.X, e.Y);

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_currentItem != null)
                m_currentItem.OnMouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_currentItem != null)
                m_currentItem.OnMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (m_currentItem != null)
            {
                m_currentItem.OnClick(e);

                // Checked again because the item's click handler can hide this menu, and
                // OnVisibleChanged then clears m_currentItem.
                if (m_currentItem != null)
                {
                    // Items with a submenu keep the chain open so the submenu stays usable.
                    if (!m_currentItem.HasInnerMenu && m_clickClose)
                        CascadeClose();
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// On hide, the current item loses its Selected state and any open submenu is hidden and
        /// forgotten, so the next showing starts with no selection.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!this.Visible)
            {
                if (m_currentItem != null)
                {
                    m_currentItem.State = m_currentItem.State & ~DrawItemState.Selected;
                    m_currentItem = null;
                }

                if (m_openChildMenu != null)
                {
                    m_openChildMenu.Hide();
                    m_openChildMenu = null;
                }
            }
        }

        #endregion

        #region DISPOSE

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Done removes the message filter so the application stops routing messages to
                // this menu once disposed.
                Done();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IMessageFilter Members

        /// <summary>
        /// Sees messages for every window in the application while this menu is visible; returning
        /// true drops the message. Mouse-down and key-down are handled here so the menu can close
        /// on outside clicks and take keys without having focus.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (!this.Visible)
                return false;

            switch (m.Msg)
            {
                case 0x00A1:
                // WM_NCLBUTTONDOWN
                case 0x00A4:
                //WM_NCRBUTTONDOWN
                case 0x0201:
                // WM_LBUTTONDOWN
                case 0x0204:
                // WM_RBUTTONDOWN
                case 0xC09A:
                    // WM_NCRBUTTONDOWN in Message Box

                    // if mouse is over inner menu, send message to it
                    if (m_currentItem != null && m_currentItem.HasInnerMenu)
                    {
                        // A click over the current item while it owns a submenu is swallowed.
                        Point p = PointToClient(Cursor.Position);
                        if (m_currentItem.Bounds.Contains(p))
                            return Visible;
                    }

                    // Only the innermost open menu acts; while a visible child exists, this menu
                    // leaves the click to the child's filter. Clicks on this menu are swallowed,
                    // and clicks on the main bar pass through untouched. Any other click hides
                    // this menu, its parent and its child, and still reaches its target.
                    if (m_openChildMenu == null || !m_openChildMenu.Visible)
                    {
                        if (m.HWnd == this.Handle)
                            return Visible;

                        if (FindMainMenu() != null)
                            if (FindMainMenu().Handle == m.HWnd)
                                return false;

                        if (m.HWnd != this.Handle)
                        {
                            this.Hide();
                            if (m_parentMenu != null)
                                m_parentMenu.Hide();
                            if (m_openChildMenu != null)
                                m_openChildMenu.Hide();
                        }
                    }
                    break;

                // Keys go to HandleKeys unless every item is disabled, in which case they are
                // swallowed.
                case 0x0100:
                // WM_KEYDOWN
                case 0x0106:
                    // WM_SYSKEYDOWN
                    if (!CheckIsDisabled())
                        return (HandleKeys(ref m));

                    return Visible;

                /* WM_LBUTTONUP */
                case 0x0202:
                    // A left-button release on any window clicks the current item and is
                    // swallowed, unless a visible submenu should receive it.
                    if (m_openChildMenu != null && m_openChildMenu.Visible)
                        return false;
                    if (m_currentItem != null)
                    {
                        m_currentItem.OnClick(EventArgs.Empty);

                        return true;
                    }
                    break;
            }
            return false;
        }

        #endregion
    }
}
