/*
 * Keeps the menu items of one context menu. Every add goes through Insert, which sets the item's
 * parent and has the menu measure it before storing it, then has the menu relocate its items;
 * Remove also triggers relocation.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// A collection that stores <see cref='UIMenuItem'/> objects.
    /// </summary>
    public class UIContextMenuItemsCollection : System.Collections.CollectionBase
    {
        private UIContextMenu	m_parent;
		
		public UIContextMenuItemsCollection( UIContextMenu parent )
        {
			m_parent =parent;
        }

		public UIMenuItem this[int index]
		{
			get { return (UIMenuItem)List[index]; }
			// Assigning through the indexer replaces the slot directly, without setting Parent,
			// measuring or relocating.
			set { List[index] = value; }

		}

		public int Add(UIMenuItem item)
		{
			int i = Count;
			Insert(i, item);
			return i;
		}

		public UIMenuItem Add(string text)
		{
			UIMenuItem item = new UIMenuItem(text);
			Add(item);
			return item;
		}

		public UIMenuItem Add(string text, EventHandler handler)
		{
			UIMenuItem item = new UIMenuItem(text, handler);
			Add(item);
			return item;
		}

		public void AddRange(UIMenuItem[] items)
		{
			for(int i = 0; i < items.Length; i++) Add(items[i]);
		}

		/// <summary>
		/// An index past the end is clamped to Count, so Insert(10, x) on three items appends at
		/// position 3.
		/// </summary>
		public void Insert(int index, UIMenuItem item)
		{
			if (Count == 0) index = 0;
			if (index>Count) index = Count;

			item.Parent = m_parent;
			m_parent.MeasureItem(item);
			List.Insert(index, item);
			m_parent.Relocate();

		}

		public void Remove(UIMenuItem item)
		{			
			List.Remove(item);
			m_parent.Relocate();
		}

		public int IndexOf(UIMenuItem item)
		{		
			return (List.IndexOf(item));        
		}
    }

}
