/*
 * Keeps the bars docked in a bar container. On each add it registers a menu or status bar with the
 * container's bar manager, sizes the bar to one dock line, makes it a child control and places it
 * at the end of its dock line. Removing or clearing detaches the controls, drops empty dock lines
 * and unregisters the menu or status bar. Inserts made through the base list are sent to Add so
 * they get the same layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PelriDor
{
    [Serializable]
    public class UIBarCollection : System.Collections.CollectionBase
    {
        private UIBarContainer m_parent;
        public UIBarCollection(UIBarContainer parent)
        {
            m_parent = parent;
        }
        public int Add(UIBarBase bar)
        {
            // The type must match exactly, so a subclass of UIMenuBar or UIStatusBar is not
            // registered.
            if (bar.GetType().Equals(typeof(UIMenuBar)))
                m_parent.BarManager.SetMenuBar(bar as UIMenuBar);
            if (bar.GetType().Equals(typeof(UIStatusBar)))
                m_parent.BarManager.SetStatusBar(bar as UIStatusBar);
            // The bar's thickness across the dock line is set to the line height: a vertical bar
            // gets it as width, a horizontal one as height.
            if (bar.IsVertical)
                bar.Width = m_parent.DockLineHeight;
            else
                bar.Height = m_parent.DockLineHeight;
            if (!m_parent.Controls.Contains(bar))
                m_parent.Controls.Add(bar);
            // Stays -1 when the bar is already listed, which is the case when Add runs from
            // OnInsertComplete.
            int index = -1;
            if (!List.Contains(bar))
                index = List.Add(bar);
            if (!bar.IsVertical)
            {
                bar.Top = bar.DockLine * m_parent.DockLineHeight;
                int location = m_parent.GetMaxWidthDockLine(bar);

                // Tries to place the bar one pixel past the furthest bar on its line; if that
                // fails, the bar goes to the start of the next line.
                if (!m_parent.MoveBar(bar, new Point(location + 1, bar.Top)))
                {
                    bar.DockLine++;
                    m_parent.BarChangeLocation(bar, new Point(0, 0), new Point(0, bar.Top));
                }
                m_parent.DeleteVoidDockLine();
            }
            else
            {
                bar.Left = bar.DockLine * m_parent.DockLineHeight;
                int location = m_parent.GetMaxHeightDockLine(bar);

                if (!m_parent.MoveBar(bar, new Point(bar.Left, location + 1)))
                {
                    bar.DockLine++;
                    m_parent.BarChangeLocation(bar, new Point(0, 0), new Point(bar.Left, 0));
                }
                m_parent.DeleteVoidDockLineVertical();
                m_parent.BringToFront();
            }

            return index;
        }
        public void AddRange(UIBarBase[] bars)
        {
            for (int i = 0; i < bars.Length; i++)
                Add(bars[i]);
        }
        public bool Contains(UIBarBase bar)
        {
            return List.Contains(bar);
        }
        public void Remove(UIBarBase bar)
        {
            List.Remove(bar);
            m_parent.Controls.Remove(bar);
            if (bar.IsVertical)
                m_parent.DeleteVoidDockLineVertical();
            else
                m_parent.DeleteVoidDockLine();
        }
        public UIBarBase this[int index]
        {
            get { return List[index] as UIBarBase; }
        }
        private void bar_LocationChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The base insert has already stored the item, so Add only does the docking, and its
        /// Contains check keeps the bar from being listed twice.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            Add(value as UIBarBase);
            base.OnInsertComplete(index, value);
        }
        protected override void OnClear()
        {
            // Runs before the base empties the list, while the bars can still be enumerated.
            foreach (UIBarBase bar in List)
                m_parent.Controls.Remove(bar);
            base.OnClear();
        }
        protected override void OnClearComplete()
        {
            m_parent.BarManager.RemoveMenuBar();
            m_parent.BarManager.RemoveStatusBar();
            base.OnClearComplete();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            if (value.GetType().Equals(typeof(UIMenuBar)))
                m_parent.BarManager.RemoveMenuBar();
            if (value.GetType().Equals(typeof(UIStatusBar)))
                m_parent.BarManager.RemoveStatusBar();
            base.OnRemoveComplete(index, value);
        }
    }
}
