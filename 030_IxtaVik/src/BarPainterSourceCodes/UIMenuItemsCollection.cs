/*
 * Presents a UIMenuBar's items as UIMenuButton entries without storing any itself: each member
 * here forwards to the bar's wrapper methods, which act on the UIBarBase item collection. The
 * CollectionBase storage this class inherits is not used by these members.
 */
using System.Collections;

using IxtaVik;

namespace PelriDor
{
    public class UIMenuItemsCollection : CollectionBase
    {
        private UIMenuBar m_parent;

        public UIMenuItemsCollection(UIMenuBar parent)
        {
            m_parent = parent;
        }

        public UIMenuButton this[int index]
        {
            get
            {
                return m_parent.GetItem(index);
            }
        }

        public int Add(UIMenuButton btn)
        {
            return m_parent.AddItem(btn);
        }

        public void RemoveAt(int index)
        {
            m_parent.RemoveAtItem(index);
        }

        public int Count
        {
            get
            {
                return m_parent.CountItems();
            }
        }

        public void Clear()
        {
            m_parent.ClearItems();
        }

        public IEnumerator GetEnumerator()
        {
            return m_parent.GetEnumeratorItems();
        }

    }
}
