/*
 * Presents a UIStatusBar's items as UIStatusBarItem entries and forwards indexing, removal, count,
 * clearing and enumeration to the bar, which keeps them in the UIBarBase collection. Add also sets
 * the item's Parent to the bar, re-lays out and repaints it. Inserts into the inherited
 * CollectionBase list are passed on to the bar through Add.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PelriDor
{
    [ Serializable ]
    public class UIStatusBarItemsCollection : CollectionBase
    {
        private UIStatusBar m_parent;
		
        public UIStatusBarItemsCollection( UIStatusBar parent )
        {
            m_parent = parent;
        }

		public UIStatusBarItem this[ int index ]
		{
			get
			{
				return m_parent.GetItem( index );
			}
		}
		
        public int Add( UIStatusBarItem item )
        {
            int index = m_parent.AddItem( item );
            item.Parent = m_parent;
            // Layout first, then Invalidate, so the new item shows in its measured place.
            m_parent.ResizeItems();
            m_parent.Invalidate();
            return index;
        }
			
		public void RemoveAt( int index )
		{
			m_parent.RemoveAtItem( index );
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

        protected override void OnInsertComplete(int index, object value)
        {
            // Runs after an insert into the inherited list, for example through IList.Add, and
            // passes the value on to the bar through Add.
            this.Add(value as UIStatusBarItem);
            base.OnInsertComplete (index, value);
        }
    }
}
