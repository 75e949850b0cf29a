/*
 * Provides the shared behaviour of a dockable bar that owns a collection of button items, lays
 * them out in a row or column, paints them and routes mouse input to the item under the cursor.
 * The hovered item is kept in m_currentItem. Mouse enter, move, leave, down, up and click all read
 * or update it, so item callbacks follow the hover state. A left press on the grip edge, where the
 * cursor is SizeAll, while no item is hovered starts a drag: mouse moves ask a parent
 * UIBarContainer to relocate the bar and drop empty dock lines, and mouse up ends the drag.
 * ResizeItems places items inside ItemsRectangle, resizes the bar, reports it to its container
 * and, for tool bars, clips the control to a rounded region.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using IxtaVik;

namespace PelriDor
{
    public abstract class UIBarBase : Control
    {
        /// <summary>
        /// Created by InitializeComponent and disposed, then nulled, in DoneControl.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Real storage for the bar's items, created with this bar as owner; layout, painting and
        /// hit testing all walk it in index order.
        /// </summary>
        private UIBarBaseItemCollection m_itemCollection;
        /// <summary>
        /// Item currently under the mouse, or null; OnClick, OnMouseDown and OnMouseUp forward to
        /// it, and OnMouseLeave clears it.
        /// </summary>
        private UIButtonBase            m_currentItem;
        /// <summary>
        /// Drag anchor: the mouse position in screen coordinates when the drag began.
        /// </summary>
        private System.Drawing.Point    m_startPoint = System.Drawing.Point.Empty;
        /// <summary>
        /// Drag anchor: the bar's own top-left corner in screen coordinates when the drag began,
        /// offset by the mouse delta during OnMouseMove.
        /// </summary>
        private System.Drawing.Point    m_startLocation = System.Drawing.Point.Empty;

        /// <summary>
        /// Drives IsVertical; only Left and Right count as vertical.
        /// </summary>
        private UIBarPosition       m_position = UIBarPosition.Top;

        /// <summary>
        /// True from a drag-starting press until mouse up or a parent change.
        /// </summary>
        private bool                m_bBarMoved = false;

        /// <summary>
        /// Dock line index, kept non-negative by the DockLine setter.
        /// </summary>
        private int m_dockLine = 0;

        /// <summary>
        /// Last UIBarContainer this bar was parented to; it is kept after the bar moves elsewhere,
        /// and OnResize still reports size changes to it.
        /// </summary>
        private UIBarContainer m_prevBarContainer = null;
        /// <summary>
        /// Tooltip
        /// </summary>
        private ToolTip m_Tooltip = null;
        
        /// <summary>
        /// Localized text source; its events push translated text into Text and ask for the bar's
        /// screen bounds.
        /// </summary>
        private TzLocalizationString m_Text = null;
		
        /// <summary>
        /// Raised on every click on the bar with m_currentItem, which is null when the click is
        /// outside every item.
        /// </summary>
        public event UIBarItemClickEventHandler OnItemClick;

        public UIBarBase()
        {
            InitControl();
        }

        /// <summary>
        /// Initializes control
        /// </summary>
        private void InitControl()
        {
            InitializeComponent();

            this.SetStyle( ControlStyles.ResizeRedraw, true );
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            this.SetStyle( ControlStyles.DoubleBuffer, true );
            this.SetStyle( ControlStyles.UserPaint, true );

            // The collection must exist before Height and Width are set below, because each size
            // change runs OnResize, which calls ResizeItems over this collection.
            m_itemCollection = new UIBarBaseItemCollection(this);

            // Each size assignment triggers ResizeItems, which can replace the width with a
            // content-based one.
            this.Height = 25;
            this.Width = 25;
            // Keeps the bar out of keyboard Tab navigation.
            this.TabStop = false;
            this.Name = "BarBase";

            // One ToolTip per bar, shared by SetTooltip and DelTooltip and disposed in
            // DoneControl.
            m_Tooltip = new ToolTip();

            // Built from the Text value at construction; TextID later sets its localization id.
            m_Text = new TzLocalizationString(Text);
            // These two handlers are detached again in DoneControl before m_Text is disposed.
            m_Text.LocalizeString += new IxtaVik.TzLocalizeStringEventHandler(Text_LocalizeString);
            m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
        }

        /// <summary>
        /// CLeaning after control
        /// </summary>
        private void DoneControl()
        {
            // Each resource is disposed and nulled, so a second call to DoneControl skips it.
            if (m_Tooltip != null)
            {
                m_Tooltip.Dispose();
                m_Tooltip = null;
            }


			// Handlers are removed first so the disposed string can no longer call back into this
			// control.
			if( m_Text != null )
			{
				m_Text.LocalizeString -= new IxtaVik.TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler( Text_UpdateBoundsRequired );
				m_Text.Dispose();
				m_Text = null;
			}
            // free the collection
            while (this.Items.Count > 0)
            {
                // Always removes index 0 and disposes the item after taking it out of the
                // collection, which empties the list whatever its size.
                UIButtonBase item = this.Items[0];
                this.Items.RemoveAt(0);
                item.Dispose();
            }
			
            if (components != null)
            {
                components.Dispose();
				components = null;
            }
        }


        /// <summary>
        /// Sets position of toolbar without resizing of contrl. Is used on loadiing.
        /// </summary>
        /// <param name="pos"></param>
        public void SetPosWithoutResizoing(UIBarPosition pos)
        {
            // Stores the value without running ResizeItems, unlike the Position setter.
            m_position = pos;
        }


        /// <summary>
        /// Finds a button with specified coordinates
        /// </summary>
        /// <param name="x">x-coord</param>
        /// <param name="y">y-coord</param>
        /// <returns>Button at the specified location</returns>
        public UIButtonBase FindItem(int x, int y)
        {
            // Takes client coordinates. The scan stops at the first visible item whose Bounds
            // contains the point, so overlapping items resolve to the lowest index, and null means
            // no item was hit.
            UIButtonBase result = null;
            for (int i = 0; i < m_itemCollection.Count && result == null; i++)
            {
                if ((m_itemCollection[i].Bounds.Contains(x, y)) && m_itemCollection[i].Visible == true)
                {
                    result = m_itemCollection[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Adds vertical bar separatror
        /// </summary>
        public void AddSeparator()
        {
            // The separator goes through Items like any button, so it takes part in layout and hit
            // testing.
            UIToolSeparator sep = new UIToolSeparator();
            this.Items.Add(sep);
        }


        /// <summary>
        /// Changes current item
        /// </summary>
        /// <param name="e"></param>
        internal void ChangeCurrentItem(EventArgs e)
        {
            // No mouse position comes with EventArgs, so the current screen cursor position is
            // converted to client coordinates.
            Point pt = PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            // The previous item gets no OnMouseLeave here; only the newly found item is notified.
            m_currentItem = FindItem(pt.X, pt.Y);
            if (m_currentItem != null)
            {
                m_currentItem.OnMouseEnter(e);
            }
        }

        /// <summary>
        /// Sets button tool tip.
        /// </summary>
        /// <param name="text"></param>
        public void SetTooltip(string text)
        {
            // The tip is attached to the whole bar, not to a single item.
            m_Tooltip.SetToolTip(this, text);
        }

        /// <summary>
        /// Clears tooltip info
        /// </summary>
        public void DelTooltip()
        {
            // Clears every tip this bar's ToolTip holds.
            m_Tooltip.RemoveAll();
        }

		#region novo
        /// <summary>
        /// Disposes control
        /// </summary>
        /// <param name="disposing">
        /// True if the control should be disposed
        /// </param>
        protected override void Dispose(bool disposing)
        {
			// Managed cleanup runs only for explicit disposal; the finalizer path goes straight to
			// the base.
			if (disposing)
			{
				DoneControl();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region novo 2 (overriden events)
        // draws itself
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Background first, then visible items on top in collection order, so a later item
            // paints over an earlier one where they overlap.
            TzUIDrawManager.DrawManager.DrawBar(this, pe);

            UIButtonBase button = null;
            for (int i = 0; i < m_itemCollection.Count; i++)
            {
                button = m_itemCollection[i];
                if (button.Visible)
                {
                    button.Draw(pe.Graphics);
                }
            }
        }


        /// <summary>
        /// ResizeItems may change the bar's size again. Afterwards, unless the bar sits on a
        /// UIFloatWindow, the recorded container gets the same location as old and new so it can
        /// re-lay out around the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // layout 
            ResizeItems();

            if (!(FindForm() is UIFloatWindow) && m_prevBarContainer != null)
            {
                m_prevBarContainer.BarChangeLocation(this, Location, Location);
            }
            base.OnResize(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Order: the Click event, then the hovered item's PerformClick, then OnItemClick.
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
            // A drag starts only with no hovered item, the SizeAll cursor that OnMouseMove sets
            // near the leading edge, and the left button.
            if (m_currentItem == null && Cursor == Cursors.SizeAll && e.Button == MouseButtons.Left)
            {
                m_bBarMoved = true;
                // Capture keeps mouse moves arriving after the cursor leaves the bar during the
                // drag.
                this.Capture = true;

                m_startPoint = Control.MousePosition;
                // Location is in parent client coordinates, so it is converted to screen
                // coordinates to match m_startPoint.
                m_startLocation = this.Parent.PointToScreen(this.Location);

            }

            if (m_currentItem != null)
            {
                m_currentItem.OnMouseDown(e);
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ChangeCurrentItem(e);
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
            // Bar moving
            if (m_bBarMoved)
            {
                // New screen position = start location + mouse delta; start location (100,50),
                // press at (110,55), mouse now at (130,60) gives (120,55).
                Point pt = m_startLocation;
                pt.Offset(-(m_startPoint.X - Control.MousePosition.X), -(m_startPoint.Y - Control.MousePosition.Y));

                // Converted back to the parent's client coordinates, which BarChangeLocation
                // receives as the target.
                pt = this.Parent.PointToClient(pt);

                // Exact type match: a subclass of UIBarContainer is not treated as a container
                // here.
                if (this.Parent != null && this.Parent.GetType().Equals(typeof(UIBarContainer)))
                {
                    (this.Parent as UIBarContainer).BeginUpdate();
                    (this.Parent as UIBarContainer).BarChangeLocation(this, m_startLocation, pt);
                    // BarChangeLocation can move the bar under a different parent; then the method
                    // returns at once, before the cleanup and EndUpdate below.
                    if (!this.Parent.GetType().Equals(typeof(UIBarContainer)))
                        return;
                    // Only dock lines of the bar's own orientation are pruned.
                    if (IsVertical)
                        (this.Parent as UIBarContainer).DeleteVoidDockLineVertical();
                    else
                        (this.Parent as UIBarContainer).DeleteVoidDockLine();
                    (this.Parent as UIBarContainer).EndUpdate();
                }
            }

            // Change item on mouse enter
            if (m_currentItem != null)
            {
                // Leaving the hovered item's bounds notifies it and clears the hover, so the
                // lookup below can pick up the next item in the same move.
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

            // With no hovered item, the item under the point is looked up; off every item, the
            // cursor becomes SizeAll within 4 pixels of the leading edge (left when horizontal,
            // top when vertical), for example at e.X = 3 since 0 + 4 >= 3. Elsewhere the cursor is
            // left as it was.
            if (m_currentItem == null)
            {
                m_currentItem = FindItem(e.X, e.Y);
                if (m_currentItem != null)
                {
                    m_currentItem.OnMouseEnter(EventArgs.Empty);
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    if (!IsVertical)
                    {
                        if (this.ClientRectangle.Left + 4 >= e.X)
                        {
                            this.Cursor = Cursors.SizeAll;
                        }
                    }
                    else
                    {
                        if (this.ClientRectangle.Top + 4 >= e.Y)
                        {
                            this.Cursor = Cursors.SizeAll;
                        }
                    }
                }
            }

            base.OnMouseMove(e);		
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Mouse up ends any drag and releases the capture taken in OnMouseDown.
            if(Capture || m_bBarMoved)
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
        /// <summary>
        /// OnLocationChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Refresh repaints at once after every move.
            Refresh();
        }

        /// <summary>
        /// OnParentChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentChanged(EventArgs e)
        {
            // A parent change cancels any drag in progress.
            this.Capture = false;
            this.m_bBarMoved = false;

            // Exact type match; moving to another kind of parent leaves the previous container
            // recorded.
            if (Parent != null && Parent.GetType().Equals(typeof(UIBarContainer)))
            {
                m_prevBarContainer = Parent as UIBarContainer;
            }

            base.OnParentChanged(e);
        }
        #endregion

        #region novo 3 (properties)
        /// <summary>
        /// Write-only; the id goes to m_Text.
        /// </summary>
        public int TextID
        {
            set { m_Text.LocalizationID = value; }
        }

        public UIBarContainer PrevBarContainer
        {
            get
            {
                return m_prevBarContainer;
            }
        }

        /// <summary>
        /// Kept out of designer-generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIBarPosition Position
        {
            get
            {
                return m_position;
            }
            set
            {
                m_position = value;
                ResizeItems();
            }
        }

        /// <summary>
        /// Client area minus one pixel, then an 8-pixel grip margin on the leading side; a 200x25
        /// horizontal bar gives rect1 (0,0,199,24) and items area (8,1,189,21), and a 25x200
        /// vertical bar gives (1,8,21,189).
        /// </summary>
        public virtual Rectangle ItemsRectangle
        {
            get
            {
                Rectangle rect1 = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                if (IsVertical)
                    return new Rectangle(rect1.X + 1, rect1.Y + 8, rect1.Width - 3, rect1.Height - 10);
                else
                    return new Rectangle(rect1.X + 8, rect1.Y + 1, rect1.Width - 10, rect1.Height - 3);
            }
        }

        /// <summary>
        /// Items collection
        /// </summary>
        [Editor(typeof(TracedBarItemsCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), RefreshProperties(RefreshProperties.All)]
        public UIBarBaseItemCollection Items
        {
            get
            {
                return m_itemCollection;
            }
        }

        /// <summary>
        /// DokLine
        /// </summary>
        public int DockLine
        {
            get
            {
                return m_dockLine;
            }
            set
            {
                // Negative values are clamped to 0.
                m_dockLine = value;
                if (m_dockLine < 0)
                    m_dockLine = 0;
            }
        }
        /// <summary>
        /// Specifies whether the control is vertically docked
        /// </summary>
        public bool IsVertical
        {
            get
            {
                // Only Left and Right are vertical; every other position is laid out horizontally.
                if (this.Position == UIBarPosition.Left || this.Position == UIBarPosition.Right)
                    return true;
                else
                    return false;
            }
        }

        #endregion
        #region novo4 (ResizeItems)
        /// <summary>
        /// Resizes all child items
        /// </summary>
        public virtual void ResizeItems()
        {
            // measure and layout items
            Rectangle rect = ItemsRectangle;
            // Running position along the bar; only visible items move it forward.
            int xpos = rect.X, ypos = rect.Y;
            for (int i = 0; i < m_itemCollection.Count; i++)
            {
                if (m_itemCollection[i].Visible)
                {
                    UIButtonBase item = m_itemCollection[i];
                    // MeasureItem sets the natural size; then the cross dimension is stretched to
                    // the items area minus 2, two pixels in from its edge.
                    item.MeasureItem();
                    if (IsVertical)
                    {
                        item.Location = new Point(rect.X + 2, ypos);
                        item.Width = rect.Width - 2;

                        ypos = ypos + item.Height;
                    }
                    else
                    {
                        // Horizontal trace: items area (8,1,189,21), item widths 30 and 40 are
                        // placed at (8,3) and (38,3), each 19 high, and xpos ends at 78.
                        item.Location = new Point(xpos, rect.Y + 2);
                        item.Height = rect.Height - 2;

                        xpos = xpos + item.Width;
                    }
                }
            }

            // Exact-type checks: a UIMenuBar in a UIBarContainer takes the container's length;
            // other bars fit their content plus 10 pixels, so the trace above gives Width 88, and
            // an empty horizontal bar gives 8 + 10 = 18.
            if (IsVertical)
            {
                if (this.GetType().Equals(typeof(UIMenuBar)))
                {
                    if (this.Parent != null && this.Parent.GetType().Equals(typeof(UIBarContainer)))
                    {
                        this.Height = this.Parent.Height;
                    }
                }
                else
                {
                    this.Height = ypos + 10;
                }
            }
            else   // horizontal
            {
                if (!this.GetType().Equals(typeof(UIMenuBar)))
                {
                    this.Width = xpos + 10;
                }
                else
                {
                    if (this.Parent != null && this.Parent.GetType().Equals(typeof(UIBarContainer)))
                    {
                        this.Width = this.Parent.Width;
                    }
                    else
                    {
                        this.Width = xpos + 10;
                    }
                }
            }

            // Relocate this bar if it is placed on BarContainer
            if (this.Parent != null && this.Parent.GetType().Equals(typeof(UIBarContainer)))
            {
                (this.Parent as UIBarContainer).BeginUpdate();
                (this.Parent as UIBarContainer).BarChangeLocation(this, this.Location, this.Location);
                // As in OnMouseMove, if BarChangeLocation moved the bar out of a UIBarContainer
                // the method returns here, so no region is set in this call.
                if (!this.Parent.GetType().Equals(typeof(UIBarContainer)))
                    return;
                if (IsVertical)
                    (this.Parent as UIBarContainer).DeleteVoidDockLineVertical();
                else
                    (this.Parent as UIBarContainer).DeleteVoidDockLine();
                (this.Parent as UIBarContainer).EndUpdate();
            }

            // placing a region
            if (this.GetType().Equals(typeof(UIToolBar)))
            {
                // Only an exact UIToolBar gets a region, rounded unless Position is None.
                if (this.Position != UIBarPosition.None)
                {
                    System.Drawing.Drawing2D.GraphicsPath gpth = new System.Drawing.Drawing2D.GraphicsPath();
					
                    // Rounded rectangle over the whole control with corner radius 4, built
                    // clockwise from the top edge; for W = 88 the top line runs from x 4 to 80
                    // before the first 8x8 arc.
                    int X = 0;
                    int Y = 0;
                    int W = this.Width;
                    int H = this.Height;
                    int Rad = 4;
					
                    gpth.AddLine(X + Rad, Y, X + W - Rad * 2, Y);
                    gpth.AddArc(X + W - Rad * 2 - 1, Y, Rad * 2, Rad * 2, 270, 90);
                    gpth.AddLine(X + W, Y + Rad, X + W, Y + H - Rad * 2);
                    gpth.AddArc(X + W - Rad * 2 - 1, Y + H - Rad * 2, Rad * 2, Rad * 2, 0, 90);
                    gpth.AddLine(X + W - Rad * 2, Y + H, X + Rad, Y + H);
                    gpth.AddArc(X, Y + H - Rad * 2, Rad * 2, Rad * 2, 90, 90);
                    gpth.AddLine(X, Y + H - Rad * 2, X, Y + Rad);
                    gpth.AddArc(X, Y, Rad * 2, Rad * 2, 180, 90);
                    gpth.CloseFigure();
                    this.Region = new Region(gpth);
                    gpth.Dispose();
                }
                else
                {
                    // With Position None the region is the plain client rectangle.
                    this.Region = new Region(this.ClientRectangle);
                }
            }
        }
        #endregion
        #region Coom
        /// <summary>
        /// U nekim formama osvezavanje labela kasnilo je i nastavalo da pisu na ostalim sa kojih su pozivane (dugme za arhiviranje).
        /// Zato je dodata ova provera 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            // The localization event can arrive off the UI thread; BeginInvoke sets Text later on
            // the control's thread without blocking the caller.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { Text = args.Text; }));
                return;
            }

            Text = args.Text;
        }

        private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
        {
            // Reports the bar's screen rectangle: client origin in screen coordinates plus the
            // current size.
            args.Bounds = new Rectangle(PointToScreen(Point.Empty), Size);
        }
        #endregion
        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
