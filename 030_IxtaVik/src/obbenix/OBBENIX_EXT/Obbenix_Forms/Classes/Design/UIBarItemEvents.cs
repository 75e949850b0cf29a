/*
 * Event data carrying one button, exposed read-only through Item.
 */
using System;

namespace PelriDor
{
    public class UIBarItemEventsArgs : EventArgs
    {
        private UIButtonBase m_item;
        public UIBarItemEventsArgs(UIButtonBase item)
        {
            m_item = item;
        }
        public UIButtonBase Item
        {
            get { return m_item; }
        }
    }
}
