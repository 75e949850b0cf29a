/*
 * Menu bar built on UIBarBase that keeps its own hover button, drag flag and click event, paints
 * through the draw manager's menu bar routine and follows its container's width or height. Items
 * live in the base collection; UIMenuItemsCollection reaches them through the AddItem, GetItem and
 * related wrappers here. While a button's popup is open, moving over another button or calling
 * SelectNextButton or SelectPrevButton closes that menu and opens the new one. The bar registers
 * itself as an application message filter in the constructor and removes it on dispose.
 * Alt+character messages open a button by its HotKey, and key-up messages become Shortcut values
 * searched through every nested menu item.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using IxtaVik;

namespace PelriDor
{
    public class UIMenuBar : UIBarBase, IMessageFilter
    {
        /// <summary>
        /// Windows message ids and virtual key codes read by PreFilterMessage and passed to
        /// GetKeyState.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_SYSCHAR = 0x0106;
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;

        /// <summary>
        /// Wrapper exposed as Items; it stores nothing and forwards to the UIBarBase collection.
        /// </summary>
        private UIMenuItemsCollection       m_itemsCollection;
        /// <summary>
        /// This class's own drag flag, separate from the private one in UIBarBase.
        /// </summary>
        private bool                        m_bBarMoved = false;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Hovered or open button; FindItem results that are not UIMenuButton become null here.
        /// </summary>
        private UIMenuButton m_currentItem = null;

        /// <summary>
        /// Screen coordinates of the bar and the mouse when a drag starts, used like the base
        /// class's drag anchor.
        /// </summary>
        private Point m_startLocation;
        private Point m_startPoint;

        /// <summary>
        /// Last point seen by OnMouseMove; while a popup is open, a move to the same point does
        /// nothing.
        /// </summary>
        private Point m_lastPosition;
		
        // messagefilter is used to process alt + <key> combinations
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern ushort GetKeyState(int virtKey);

        /// <summary>
        /// Raised by this class's OnClick with this class's hover button.
        /// </summary>
        public event UIBarItemClickEventHandler OnItemClick;

        public UIMenuBar()
        {
            // The base constructor has already created the real item storage; this only wraps it.
            m_itemsCollection = new UIMenuItemsCollection(this);
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.Text = "Main Menu";

            // From here on PreFilterMessage sees every message of the thread's message loop until
            // Dispose removes the filter.
            Application.AddMessageFilter(this);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #region novo 1 (properties)
        /// <summary>
        /// Hides the base Items for code using UIMenuBar; setting it replaces only the wrapper, not
        /// the stored items.
        /// </summary>
        public UIMenuItemsCollection Items
        {
            get
            {
                return m_itemsCollection;
            }
            set
            {
                m_itemsCollection = value;
            }
        }
        #endregion
        #region novo 2
        /// <summary>
        /// Disposes the control.
        /// </summary>
        /// <param name="disposing">is true if the control should be disposed</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Removing the filter stops PreFilterMessage from being called on the disposed
                // bar.
                Application.RemoveMessageFilter(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region novo3 (Resize Items)
        public override void ResizeItems()
        {
            base.ResizeItems();
        }

        #endregion
        #region Parent_SizeChanged
        /// <summary>
        /// Sizes the MenuBar depending on the parent size.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            // The base call runs first so it cancels any drag and records a UIBarContainer parent.
            base.OnParentChanged(e);

            if (Parent == null) 
                return;

            // In a container the bar stretches to its full length and then tracks its size; a new
            // SizeChanged subscription is added each time the bar is parented to a container.
            if (Parent.GetType().Equals(typeof(UIBarContainer)))
            {
                if (this.IsVertical)
                    this.Height = Parent.Height;
                else
                    this.Width = Parent.Width;
                this.Parent.SizeChanged += new System.EventHandler(this.Parent_SizeChanged);
            }
            else
            {
                // IS Floating with parent set
                if (Parent.GetType().Equals(typeof(UIFloatWindow)))
                {
                    // On a floating window the bar sizes itself from its content through
                    // ResizeItems.
                    this.ResizeItems();
                }
            }
        }
        #endregion
        #region novo 4 (overriten events)
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws the menubar
            TzUIDrawManager.DrawManager.DrawMenuBar(this, e);
            // Every item is drawn here, whether or not it is Visible.
            for(int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].Draw(e.Graphics);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // base.OnClick raises Click and runs UIBarBase's forwarding with that class's hover
            // item; this class's hover button and event follow.
            base.OnClick(e);

            if (m_currentItem != null)
            {
                m_currentItem.PerformClick(e);
            }
            if (OnItemClick != null)
            {
                UIBarItemEventsArgs ea = new UIBarItemEventsArgs(m_currentItem);
                OnItemClick(this, ea);
            }
        }

		
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Same drag-start rule as the base: no hovered button, SizeAll cursor, left button.
            if (m_currentItem == null && Cursor == Cursors.SizeAll && e.Button == MouseButtons.Left)
            {
                m_bBarMoved = true;
                this.Capture = true;

                m_startPoint = Control.MousePosition;
                m_startLocation = this.Parent.PointToScreen(this.Location);
            }

			
            if (m_currentItem != null)
            {
                m_currentItem.OnMouseDown(e);
            }

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Current cursor position in client coordinates, since EventArgs carries none.
            Point pt = PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            m_currentItem = FindItem(pt.X, pt.Y) as UIMenuButton;
            if (m_currentItem != null)
            {
                m_currentItem.OnMouseEnter(e);
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (m_currentItem != null)
            {
                m_currentItem.OnMouseLeave(e);
            }
            m_currentItem = null;

            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_bBarMoved)
            {
                Point pt = m_startLocation;
                pt.Offset(-(m_startPoint.X - Control.MousePosition.X), -(m_startPoint.Y - Control.MousePosition.Y));
                pt = this.Parent.PointToClient(pt);

                // Here any UIBarContainer subclass counts as a container.
                if ((this.Parent != null) && (this.Parent is UIBarContainer))
                {
                    UIBarContainer PreviousContainer = (this.Parent as UIBarContainer);
                    PreviousContainer.BeginUpdate();
                    PreviousContainer.BarChangeLocation(this, m_startLocation, pt);
                    if (IsVertical)
                        PreviousContainer.DeleteVoidDockLineVertical();
                    else
                        PreviousContainer.DeleteVoidDockLine();
                    PreviousContainer.EndUpdate();
                }
            }
            // FindSelection also sets m_currentItem to the button with an open popup; normal hover
            // tracking runs only when no popup is open.
            if (!FindSelection())
            {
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
                    m_currentItem = FindItem(e.X, e.Y) as UIMenuButton;
                    if (m_currentItem != null)
                    {
                        m_currentItem.OnMouseEnter(EventArgs.Empty);
                        this.Cursor = Cursors.Default;
                    }
                    else
                    {
                        if (!this.IsVertical)
                        {
                            if (ClientRectangle.Left + 4 >= e.X)
                            {
                                this.Cursor = Cursors.SizeAll;
                            }
                        }
                        else
                        {
                            if (ClientRectangle.Top + 4 >= e.Y)
                            {
                                this.Cursor = Cursors.SizeAll;
                            }
                        }
                    }
                }
            }
            else
            {
                // Special case. Parent menu item has popup and has focus because it is opened (one of the submenus on any level)
                // We should test voher it we are over another parent menuitem (neighbour of another). If we are over we should close any
                // opened submenu (by calling new parent OnMouseLeave).
                if (m_lastPosition != new Point(e.X, e.Y))
                {
                    // Moving onto a different button closes the old button's menu and opens the
                    // new one by a simulated press; over the same button only the position is
                    // stored, and over no button nothing changes.
                    UIMenuButton newCurrentItem = FindItem(e.X, e.Y) as UIMenuButton;
                    if (newCurrentItem != null)
                    {
                        if (newCurrentItem.Equals(m_currentItem))
                        {
                            m_lastPosition = new Point(e.X, e.Y);
                            return;
                        }
						
                        m_currentItem.OnMouseLeave(EventArgs.Empty);
                        m_currentItem.CloseMenu();
                        m_currentItem = newCurrentItem;
                        m_currentItem.OnMouseEnter(EventArgs.Empty);
                        m_currentItem.OnMouseDown(e);
                        m_currentItem.JustOpen = false;
                    }
                }
            }
            // Stored after each move except the same-button case, which stores it before
            // returning.
            m_lastPosition = new Point(e.X, e.Y);
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Mouse up ends any drag and releases the capture.
            if (this.Capture || m_bBarMoved)
            {
                this.Capture = false;
                this.m_bBarMoved = false;                
            }

            if (m_currentItem != null)
            {
                m_currentItem.OnMouseUp(e);
            }

            base.OnMouseUp(e);		
        }

        #endregion
        #region novo 5 (methods that map to collection methods)
        /// <summary>
        /// These wrappers act on the UIBarBase collection and back UIMenuItemsCollection.
        /// </summary>
        public int AddItem(UIButtonBase item)
        {
            return base.Items.Add(item);
        }

        public void RemoveAtItem(int index)
        {
            base.Items.RemoveAt(index);
        }

        public int CountItems()
        {
            return base.Items.Count;
        }

        public void ClearItems()
        {
            base.Items.Clear();
        }

        public IEnumerator GetEnumeratorItems()
        {
            return base.Items.GetEnumerator();
        }
        #endregion
        #region novo 6 (items indexers)
        public UIMenuButton GetItem(int index)
        {
            // Returns null for an item that is not a UIMenuButton.
            return base.Items[index] as UIMenuButton;
        }
        #endregion
        #region novo 7 (shortcuts, hotkeys, selections)

        /// <summary>
        /// Selects next item
        /// </summary>
        public void SelectNextButton()
        {
            // Without a hovered button the one with an open popup is taken; with no popup open
            // nothing happens.
            if (m_currentItem == null)
            {
                if (!this.FindSelection())
                {
                    return;
                }
            }
            // Wraps past the end: with 3 items, index 2 becomes 3, which is more than 2, so it
            // goes to 0.
            int index = base.Items.IndexOf(m_currentItem);
            index++;
            if (index > base.Items.Count - 1)
            {
                index = 0;
            }
            // The open menu is closed first, then a simulated left press at (0,0) opens the next
            // button's menu.
            m_currentItem.CloseMenu();
            m_currentItem = base.Items[index] as UIMenuButton;
            m_currentItem.OnMouseEnter(EventArgs.Empty);
            m_currentItem.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Selects previous item
        /// </summary>
        public void SelectPrevButton()
        {
            if (m_currentItem == null)
            {
                if (!this.FindSelection())
                {
                    return;
                }
            }
            // Wraps before the start: index 0 becomes -1, so it goes to Count - 1.
            int index = base.Items.IndexOf(m_currentItem);
            index--;
            if (index < 0)
            {
                index = this.Items.Count - 1;
            }
            m_currentItem.CloseMenu();
            m_currentItem = base.Items[index] as UIMenuButton;
            m_currentItem.OnMouseEnter(EventArgs.Empty);
            m_currentItem.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Find if exist menu in menubar that has any submenu opened 
        /// </summary>
        /// <returns></returns>
        public bool FindSelection()
        {
            // First button in order with IsPopup set wins and becomes m_currentItem; when none
            // matches, m_currentItem is left unchanged.
            for (int i = 0; i < base.Items.Count; i++)
            {
                if (this.Items[i].IsPopup)
                {
                    m_currentItem = this.Items[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets a message that was processed by IMessageFilter
        /// </summary>
        /// <param name="m">
        /// Message received
        /// </param>
        /// <returns>
        /// True if the message was handled, false otherwise
        /// </returns>
        public bool HandleKeys(Message m)
        {
            // WParam holds the typed character, compared case-insensitively with the first
            // character of each non-empty HotKey, so "File" matches 'f' or 'F'. The loop does not
            // stop at a match, and the method returns false, so the message still goes on to
            // normal dispatch.
            for (int i = 0; i < this.Items.Count; i++)
            {
                UIMenuButton item = this.Items[i];
                if (item.HotKey.Length > 0)
                {
                    if ((ushort)m.WParam.ToInt32() == item.HotKey.ToLower()[0] || ((ushort)m.WParam.ToInt32()) == item.HotKey.ToUpper()[0])
                    {
                        // If a different button already has its menu open, that menu is closed
                        // before this one opens.
                        if(this.FindSelection())
                        {
                            if (!item.Equals(this.m_currentItem))
                            {
                                m_currentItem.CloseMenu();
                            }
                        }
                        item.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
                        this.m_currentItem = item;
                        m_currentItem.OnMouseEnter(EventArgs.Empty);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Executes the shortcut
        /// </summary>
        /// <param name="sc">Shortcut</param>
        /// <returns>true if the shortcut is handled, false otherwise.</returns>
        public bool ExecuteShortcut(Shortcut sc)
        {
            // Searches each top-level button's submenu depth first and stops at the first item
            // that handles the shortcut.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (ExecuteShortcut(this.Items[i].Items, sc))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Executes the shortcut
        /// </summary>
        /// <param name="items">The collection of items to scan through</param>
        /// <param name="sc">The shortcut</param>
        /// <returns>true if the shortcut is handled, false otherwise.</returns>
        public bool ExecuteShortcut(UIContextMenuItemsCollection items, Shortcut sc)
        {
            for (int i = 0; i < items.Count; i++)
            {
                UIMenuItem item = items[i];
                // Items whose Shortcut is zero never match; the first match is clicked and ends
                // the whole search.
                if ((int)item.Shortcut != 0 && item.Shortcut == sc) // comparing the int value is faster
                {
                    item.OnClick(EventArgs.Empty);
                    return true;
                }
                // Nested menus are searched before the next sibling.
                if (item.HasInnerMenu)
                {
                    if (this.ExecuteShortcut(item.Items, sc))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #region static missing code
		
        /// <summary>
        /// Forwards keyboard messages to the appropriate shortcut handler, if any.
        /// </summary>
        /// <param name="msg">Message received</param>
        /// <returns>True if the message was handled, false otherwise.</returns>
        public bool PreFilterMessage(ref System.Windows.Forms.Message msg) 
        {
            // Returning true removes the message from further processing; only handled shortcuts
            // do that.
            switch(msg.Msg)
            {
                case WM_SYSCHAR:				
                {
                    return this.HandleKeys(msg);
                }
                case WM_KEYUP:
                {
                    // The high bit 0x8000 of GetKeyState means the key is down; modifier flags are
                    // added to the key code as the Shortcut values expect, so Ctrl+S gives
                    // Keys.Control + Keys.S, which is Shortcut.CtrlS.
                    ushort shiftState = GetKeyState(VK_SHIFT);
                    ushort ctrlState = GetKeyState(VK_CONTROL);
                    int keyData = (int)msg.WParam;
                    if ((shiftState & 0x8000) != 0)
                    {
                        keyData += (int)Keys.Shift;
                    }
                    if ((ctrlState & 0x8000) != 0)
                    {
                        keyData += (int)Keys.Control;
                    }
                    Shortcut sc = (Shortcut)keyData;
                    return this.ExecuteShortcut(sc);
                }
                case WM_SYSKEYUP:
                {
                    // Alt combinations come as system key-up messages; Alt+F4 gives Keys.Alt +
                    // Keys.F4, which is Shortcut.AltF4.
                    Shortcut sc = (Shortcut)((int)Keys.Alt + (int)msg.WParam);
                    return this.ExecuteShortcut(sc);
                }
                // Shortcuts run on key release, so key-down messages are passed through.
                case WM_KEYDOWN:
                {
                    return false;
                }
                default:
                {
                    return false;
                }
            }
        }

        #endregion
        private void Parent_SizeChanged(object sender, System.EventArgs e)
        {
            // Size events from containers the bar has since left are ignored.
            if (!sender.Equals(Parent)) 
                return;

            if (this.Parent == null || !this.Parent.GetType().Equals(typeof(UIBarContainer))) 
                return;

            // Only the dimension along the bar follows the container.
            if (this.IsVertical)
                this.Height = this.Parent.Height;
            else
                this.Width = this.Parent.Width;
        }

    }
}
