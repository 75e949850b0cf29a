/*
 * Lays out the bars docked on one side of a form in numbered dock lines, each DockLineHeight + 1
 * pixels apart. BarChangeLocation turns a drag target into a dock line and snaps the bar to it; it
 * hands bars whose IsVertical is set to its vertical twin. It resolves an overlap by recursively
 * pushing the intersected bar along, opening a new line or sending the bar to a float window.
 * MoveBar does the final bounds-checked placement and resizes the container to fit its highest
 * dock line, while DeleteVoidDockLine closes gaps. BeginUpdate and EndUpdate nest around bulk
 * changes to suspend layout of the container and its bars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace PelriDor
{
    public class UIBarContainer : System.Windows.Forms.Control
    {
        #region Fields

        private UIBarCollection m_barCollection;
        private UIBarManager m_owner;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; layout stays suspended only while it is above zero.
        /// </summary>
        private int m_updateCount =0 ;
        /// <summary>
        /// Used by MovetBarToFloatWindow for the float window and its design-mode check; it is
        /// separate from m_owner, which only the Owner property exposes.
        /// </summary>
        private UIBarManager m_barManager;
        private UIBarPosition m_barPosition;
        /// <summary>
        /// The line pitch is this value plus one, so the default 24 places dock lines at Y (or X) =
        /// 0, 25, 50 and so on.
        /// </summary>
        private int m_dockLineHeight = 24;

        #endregion
        #region Ctors

        public UIBarContainer()
        {
            components = new Container();
            // The bar collection is built with this container as its owner.
            m_barCollection = new UIBarCollection(this);

            // ResizeRedraw makes any size change repaint the whole background drawn in
            // OnPaintBackground.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Required by the Windows Form Designer
            InitializeComponent();
            this.m_barPosition = UIBarPosition.Top;

            this.TabStop = false;
            this.Name = "m_BarContainer";
        }
        public UIBarContainer( UIBarPosition barpos)
        {
            components = new Container();
            m_barCollection = new UIBarCollection(this);

            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Required by the Windows Form Designer
            InitializeComponent();
            this.m_barPosition = barpos;

            this.TabStop = false;
            this.Name = "m_BarContainer";
        }

        #endregion
        #region Designer generated code

        private void InitializeComponent()
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// The designer serializes the bars themselves rather than the property, and edits them
        /// with TracedBarsCollectionEditor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(TracedBarsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public UIBarCollection Items
        {
            get { return m_barCollection; }
        }
        public UIBarManager Owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }
        public int DockLineHeight
        {
            get { return m_dockLineHeight; }
            set { m_dockLineHeight = value; }
        }
        public UIBarManager BarManager
        {
            get { return m_barManager; }
            set { m_barManager = value; }
        }
        public UIBarPosition Position
        {
            get { return m_barPosition; }
            set 
            { 
                m_barPosition = value;
                // Refresh repaints at once so the background drawing reflects the new side.
                this.Refresh();
            }
        }

        #endregion
        #region Overridden methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bars are disposed together with the container, before the base Control is
                // disposed.
                foreach (UIBarBase bar in Items)
                    bar.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Base background painting is not called, so the draw manager paints the whole
            // background.
            TzUIDrawManager.DrawManager.DrawBarContainer( this, pevent);
        }

        #endregion
        #region Public Methods

        public bool BarChangeLocation(UIBarBase bar, Point startPoint, Point newLocation)
        {
            if (bar == null)
                return false;

            if (bar.IsVertical)
                return BarChangeLocationVartical(bar, startPoint, newLocation);

            int dockLine;
            int k;
            int maxDockLine = GetMaxDockLine(bar);
            dockLine = newLocation.Y / DockLineHeight;
            if (dockLine > maxDockLine + 1 && !DesignMode)
            {
                MovetBarToFloatWindow(bar);
                return false;
            }
            // k records how many lines the drag moved; it is used later to shift the bar again if
            // pushing a neighbour fails.
            k = dockLine - bar.DockLine;
            newLocation.Y = dockLine * (DockLineHeight + 1);


            if (bar.DockLine != dockLine)
            {
                int maxWidthDockLine;
                // The bar is alone on its current line, so it can leave that line without
                // splitting it; otherwise the else branch gives it a line of its own.
                if (!IsBarInDockLine(bar, bar.DockLine))
                {
                    bar.DockLine = dockLine;
                    // Rightmost edge of the other bars already on the target line, used to append
                    // the bar after them.
                    maxWidthDockLine = GetMaxWidthDockLine(bar);
                    Rectangle newBounds = new Rectangle(newLocation, bar.Bounds.Size);
                    UIBarBase intersectBar = FindIntersectBar(bar, newBounds);
                    if (intersectBar != null && intersectBar.GetType().Equals(typeof(UIStatusBar)))
                    {
                        if (dockLine == 0)
                        {
                            intersectBar.DockLine++;
                            MoveBarToNewDockLine(intersectBar);
                        }
                        else
                        {
                            bar.DockLine--;
                            return false;
                        }
                    }
                    if (intersectBar != null)
                    {
                        
                            // First tries to place the bar one pixel right of the last bar on the
                            // target line; MoveBar refuses this when the bar would pass the
                            // container's right edge.
                            newLocation.X = maxWidthDockLine + 1;
                            if (MoveBar(bar, newLocation))
                            {
                                return true;
                            }
                            else
                            {
                                // Otherwise the overlapped bar is shifted right by the same
                                // distance the dragged bar moved. If that lands at 0, it goes just
                                // after the dragged bar, and if it still overlaps, it is pushed
                                // further by the line's rightmost edge.
                                int intersectBarNewLocation = intersectBar.Left + newLocation.X - bar.Location.X;
                                if (intersectBarNewLocation == 0)
                                    intersectBarNewLocation = newBounds.Left + bar.Width ;
                                if ((new Rectangle(intersectBarNewLocation, intersectBar.Location.Y, intersectBar.Width, intersectBar.Height)).IntersectsWith(newBounds))
                                    intersectBarNewLocation += GetMaxWidthDockLine(bar);
                                // The recursive call may push further bars along the line; only
                                // when it succeeds is the dragged bar placed at its snapped
                                // bounds.
                                if (BarChangeLocation(intersectBar, startPoint, new Point(intersectBarNewLocation, intersectBar.Location.Y)))
                                    return MoveBar(bar, newBounds.Location);
                                else
                                {
                                    // When the neighbour cannot move, the line index is shifted by
                                    // k again and MoveBarToNewDockLine pushes the other bars on
                                    // that line or later down one line.
                                    bar.DockLine += k;
                                    MoveBarToNewDockLine(bar);
                                }
                            }
                        
                    }
                    else
                        return MoveBar(bar, newBounds.Location);
                }
                else
                {   
                    // The bar shares its current line, so it takes the target line and every other
                    // bar from that line on moves one line lower, giving it the line to itself.
                    bar.DockLine = dockLine;
                    MoveBarToNewDockLine(bar);
                    return true;
                }
            }
            else
            {
                // Same-line drag: the bar is placed directly if nothing overlaps; otherwise the
                // overlapped bar is pushed along first.
                Rectangle newBounds = new Rectangle(newLocation, bar.Bounds.Size);
                UIBarBase intersectBar = FindIntersectBar(bar, newBounds);
                if (intersectBar == null)
                    return MoveBar(bar, newBounds.Location);
                else
                {
                    int intersectBarNewLocation = intersectBar.Left + newLocation.X - bar.Location.X;
                    // When there is no horizontal drag distance, the overlapped bar is placed
                    // right after the dragged bar's new bounds.
                    if (startPoint.X - newLocation.X == 0)
                        intersectBarNewLocation = newBounds.Left + newBounds.Width;
                    if (intersectBarNewLocation == 0)
                        intersectBarNewLocation = newBounds.Left + bar.Width ;
                    if ((new Rectangle(intersectBarNewLocation, intersectBar.Location.Y, intersectBar.Width, intersectBar.Height)).IntersectsWith(newBounds))
                        intersectBarNewLocation += GetMaxWidthDockLine(bar);
                    if (BarChangeLocation(intersectBar, startPoint, new Point(intersectBarNewLocation,
                        intersectBar.Location.Y)))
                        return MoveBar(bar, newBounds.Location);
                }
            }
            return false;
        }

        /// <summary>
        /// Vertical counterpart of BarChangeLocation with X and Y swapped: the dock line comes from
        /// X, bars stack by their Bottom edges, and there is no status-bar case. Its recursive call
        /// goes through BarChangeLocation, which routes vertical bars back here.
        /// </summary>
        public bool BarChangeLocationVartical(UIBarBase bar, Point startPoint, Point newLocation)
        {
            int dockLine;
            int k;
            int maxDockLine = GetMaxDockLine(bar);
            
            dockLine = newLocation.X / DockLineHeight;
            if (dockLine > maxDockLine + 1 && !DesignMode)
            {
                MovetBarToFloatWindow(bar);
                return false;
            }
            k = dockLine - bar.DockLine;
            newLocation.X = dockLine * (DockLineHeight + 1);


            if (bar.DockLine != dockLine)
            {
                int maxHeightDockLine;
                if (!IsBarInDockLine(bar, bar.DockLine))
                {
                    bar.DockLine = dockLine;
                    maxHeightDockLine = GetMaxHeightDockLine(bar);
                    Rectangle newBounds = new Rectangle(newLocation, bar.Bounds.Size);
                    UIBarBase intersectBar = FindIntersectBar(bar, newBounds);
                    if (intersectBar != null)
                    {
                        // Tries to place the bar one pixel below the lowest bar already on the
                        // target line.
                        newLocation.Y = maxHeightDockLine + 1;
                        if (MoveBar(bar, newLocation))
                        {
                            return true;
                        }
                        else
                        {
                            int intersectBarNewLocation = intersectBar.Top + newLocation.Y - bar.Location.Y;
                            if (intersectBarNewLocation == 0)
                                intersectBarNewLocation = newBounds.Top + bar.Height;
                            if ((new Rectangle(intersectBar.Location.X, intersectBarNewLocation, 
                                intersectBar.Width, intersectBar.Height)).IntersectsWith(newBounds))
                                intersectBarNewLocation += GetMaxHeightDockLine(bar);
                            if (BarChangeLocation(intersectBar, startPoint, new Point(intersectBar.Location.X, intersectBarNewLocation)))
                                return MoveBar(bar, newBounds.Location);
                            else
                            {
                                bar.DockLine += k;
                                MoveBarToNewDockLineVertical(bar);
                            }
                        }

                    }
                    else
                        return MoveBar(bar, newBounds.Location);
                }
                else
                {
                    bar.DockLine = dockLine;
                    MoveBarToNewDockLineVertical(bar);
                    return true;
                }
            }
            else
            {
                Rectangle newBounds = new Rectangle(newLocation, bar.Bounds.Size);
                UIBarBase intersectBar = FindIntersectBar(bar, newBounds);
                if (intersectBar == null)
                    return MoveBar(bar, newBounds.Location);
                else
                {
                    int intersectBarNewLocation = intersectBar.Top + newLocation.Y - bar.Location.Y;
                    if (intersectBarNewLocation == 0)
                        intersectBarNewLocation = newBounds.Top + bar.Height;
                    if ((new Rectangle(intersectBar.Location.X, intersectBarNewLocation,
                        intersectBar.Width, intersectBar.Height)).IntersectsWith(newBounds))
                        intersectBarNewLocation += GetMaxHeightDockLine(bar);
                    if (BarChangeLocation(intersectBar, startPoint, new Point(intersectBar.Location.X, intersectBarNewLocation)))
                    {
                        return MoveBar(bar, newBounds.Location);
                    }
                }
            }
            return false;

        }

        public void DeleteVoidDockLine()
        {
            int dockLines = this.GetMaxDockLine(null);
            // Scans up to one line past the highest used line; the bound is taken before any bar
            // is shifted.
            for (int i = 0; i < dockLines + 2; i++)
            {
                bool hasFound = true;
                for (int j = 0; j < m_barCollection.Count; j++)
                {
                    if (m_barCollection[j].DockLine == i)
                    {
                        hasFound = false;
                        break;
                    }
                }

                if (hasFound)
                {
                    for (int j = 0; j < m_barCollection.Count; j++)
                    {
                        if (m_barCollection[j].DockLine >= i)
                        {
                            m_barCollection[j].DockLine--;
                            m_barCollection[j].Top = m_barCollection[j].DockLine * (DockLineHeight + 1);
                        }
                    }
                }
            }
            // The height is the highest line times the pitch plus one more pitch, which gives 0
            // when no bars remain because GetMaxDockLine returns -1.
            this.Height = GetMaxDockLine(null) * (DockLineHeight + 1) + DockLineHeight + 1;
        }
        /// <summary>
        /// Same compaction for vertical containers, re-snapping Left and resizing Width instead.
        /// </summary>
        public void DeleteVoidDockLineVertical()
        {
            int dockLines = this.GetMaxDockLine(null);
            for (int i = 0; i < dockLines + 2; i++)
            {
                bool hasFound = true;
                for (int j = 0; j < m_barCollection.Count; j++)
                {
                    if (m_barCollection[j].DockLine == i)
                    {
                        hasFound = false;
                        break;
                    }
                }

                if (hasFound)
                {
                    for (int j = 0; j < m_barCollection.Count; j++)
                    {
                        if (m_barCollection[j].DockLine >= i)
                        {
                            m_barCollection[j].DockLine--;
                            m_barCollection[j].Left = m_barCollection[j].DockLine * (DockLineHeight + 1);
                        }
                    }
                }
            }
            this.Width = GetMaxDockLine(null) * (DockLineHeight + 1) + DockLineHeight + 1;
        }

        #endregion
        #region Private Methods

        private void MoveBarToNewDockLine(UIBarBase bar)
        {
            bar.Top = bar.DockLine * (DockLineHeight + 1);
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (m_barCollection[i].DockLine >= bar.DockLine && !m_barCollection[i].Equals(bar))
                {
                    m_barCollection[i].DockLine++;
                    m_barCollection[i].Top = m_barCollection[i].DockLine * (DockLineHeight + 1);
                }
            }
        }
        private void MoveBarToNewDockLineVertical(UIBarBase bar)
        {
            bar.Left = bar.DockLine * (DockLineHeight + 1);
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (m_barCollection[i].DockLine >= bar.DockLine && !m_barCollection[i].Equals(bar))
                {
                    m_barCollection[i].DockLine++;
                    m_barCollection[i].Left = m_barCollection[i].DockLine * (DockLineHeight + 1);
                }
            }
        }
        /// <summary>
        /// True when a bar other than the given one sits on dockLine; with a null bar, any bar on
        /// the line counts.
        /// </summary>
        private bool IsBarInDockLine(UIBarBase bar, int dockLine)
        {
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (bar == null)
                {
                    if (m_barCollection[i].DockLine == dockLine)
                        return true;
                }
                else
                {
                    if (!m_barCollection[i].Equals(bar) && dockLine == m_barCollection[i].DockLine)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Places a bar only if it fits inside the container and returns whether it did. Each
        /// success resizes the container's Height or Width to fit the highest dock line.
        /// </summary>
        public bool MoveBar(UIBarBase bar, Point newLocation)
        {
            switch (bar.Position)
            {
                case UIBarPosition.Top:
                case UIBarPosition.Bottom:
                    // Outside design mode, a bar alone on its line in a bottom container that is
                    // dragged above the top edge is floated. The bounds check that follows then
                    // fails on the negative Y, so false is returned.
                    if (bar.Position == UIBarPosition.Bottom && !IsBarInDockLine(bar, bar.DockLine) && newLocation.Y < 0 && !DesignMode)
                        MovetBarToFloatWindow(bar);
                    // The bar's right edge must not exceed the container's Right, and both
                    // coordinates must be non-negative.
                    if (newLocation.X + bar.Width <= this.Right && newLocation.X >= 0 && newLocation.Y >= 0)
                    {
                        bar.Location = newLocation;
                        this.Height = GetMaxDockLine(null) * (DockLineHeight + 1) + DockLineHeight + 1;
                        return true;
                    }
                    break;
                case UIBarPosition.Left:
                case UIBarPosition.Right:
                    
                    if (bar.Position == UIBarPosition.Right && !IsBarInDockLine(bar, bar.DockLine) && newLocation.X < 0 && !DesignMode)
                        MovetBarToFloatWindow(bar);
                    // Vertical containers check against their own Height instead.
                    if (newLocation.Y + bar.Height <= this.Height && newLocation.X >= 0  && newLocation.Y >= 0 )
                    {
                        bar.Location = newLocation;
                        this.Width = GetMaxDockLine(null) * (DockLineHeight + 1) + DockLineHeight + 1;              
                        return true;
                    }
                    break;
            }
            return false;

        }
        /// <summary>
        /// Nothing happens while the bar manager is sited in design mode. Otherwise the bar is
        /// first removed from this container and then shown in a float window tied to the bar
        /// manager and the containing form.
        /// </summary>
        private void MovetBarToFloatWindow(UIBarBase bar)
        {
            if (this.BarManager.Site != null && this.BarManager.Site.DesignMode)
                return;
            Items.Remove(bar);
            UIFloatWindow.Show(bar, BarManager,FindForm() );
        }
        public int GetMaxDockLine(UIBarBase bar)
        {
            int barMaxDockLine = -1;
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (bar == null)
                {
                    if (m_barCollection[i].DockLine > barMaxDockLine)
                        barMaxDockLine = m_barCollection[i].DockLine;
                }
                else
                {
                    if (m_barCollection[i].DockLine > barMaxDockLine && !m_barCollection[i].Equals(bar))
                        barMaxDockLine = m_barCollection[i].DockLine;
                }
            }
            return barMaxDockLine;
        }
        /// <summary>
        /// Largest Right among the other bars on the bar's current line, or 0 when that line holds
        /// no other bar.
        /// </summary>
        public int GetMaxWidthDockLine(UIBarBase bar)
        {
            int maxDockLine = bar.DockLine;
            int maxWidthDockLine = 0;
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (m_barCollection[i].DockLine == maxDockLine && !m_barCollection[i].Equals(bar))
                {
                    if (m_barCollection[i].Right > maxWidthDockLine)
                        maxWidthDockLine = m_barCollection[i].Right;
                }
            }
            return maxWidthDockLine;
        }
        /// <summary>
        /// Largest Bottom among the other bars on the bar's current line, or 0 when there are none.
        /// </summary>
        public int GetMaxHeightDockLine(UIBarBase bar)
        {
            int maxDockLine = bar.DockLine;
            int maxHeightDockLine = 0;
            for (int i = 0; i < m_barCollection.Count; i++)
            {
                if (m_barCollection[i].DockLine == maxDockLine && !m_barCollection[i].Equals(bar))
                {
                    if (m_barCollection[i].Bottom > maxHeightDockLine)
                        maxHeightDockLine = m_barCollection[i].Bottom;
                }
            }
            return maxHeightDockLine;
        }
        /// <summary>
        /// Returns the first bar in collection order, other than bar, whose bounds overlap rect, or
        /// null if there is none; later overlapping bars are not reported.
        /// </summary>
        private UIBarBase FindIntersectBar(UIBarBase bar, Rectangle rect)
        {
            UIBarBase localBar = null;
            for (int i = 0; i < m_barCollection.Count; i++)
            {

                if (m_barCollection[i].Bounds.IntersectsWith(rect) && !m_barCollection[i].Equals(bar))
                {
                    localBar = m_barCollection[i];
                    break;
                }
            }
            return localBar;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Only the outermost BeginUpdate suspends layout of the container and of each bar
        /// currently in the collection; nested calls just count.
        /// </summary>
        public void BeginUpdate()
        {
            m_updateCount++;
            if (m_updateCount == 1)
            {
                this.SuspendLayout();
                for (int i = 0; i < this.m_barCollection.Count; i++)
                    this.m_barCollection[i].SuspendLayout();
            }
        }
        public void EndUpdate()
        {
            // Layout resumes only when the count returns to zero. An extra EndUpdate drops the
            // count below zero, and it is reset to 0 without resuming anything.
            m_updateCount--;
            if (m_updateCount == 0)
            {
                this.ResumeLayout();
                for (int i = 0; i < this.m_barCollection.Count; i++)
                    this.m_barCollection[i].ResumeLayout();
            }
            if (m_updateCount < 0)
                m_updateCount = 0;

        }

        #endregion
    }
}
