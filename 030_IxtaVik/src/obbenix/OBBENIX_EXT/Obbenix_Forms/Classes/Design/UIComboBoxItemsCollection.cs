/*
 * Wraps each value given to a UIToolComboBox in a UIComboBoxItem tied to that owner and hands
 * values back through their Tag. It asks the owner to relocate its items after each add or remove.
 */
using System;
using System.Collections;


namespace PelriDor
{
	/// <summary>
	/// Represents a collection of items of a UIToolComboBox.
	/// </summary>
	[Serializable]
	public class UIComboBoxItemsCollection : System.Collections.CollectionBase
	{
		private UIToolComboBox m_owner;

		public UIComboBoxItemsCollection(UIToolComboBox owner)
		{			
			m_owner = owner;
		}

		/// <summary>
		/// Reads return the stored value rather than the wrapper; writes put a new wrapper in the
		/// slot without relocating.
		/// </summary>
		public object this[int index]
		{
			get 
			{

				UIComboBoxItem item = List[index] as UIComboBoxItem;
				return item.Tag;
			
			}
			set
			{
				List[index] = new UIComboBoxItem(m_owner,value);
			}
		}
		public int Add(object obj)
		{
			int index = List.Add(new UIComboBoxItem( m_owner, obj ));
			m_owner.RelocateItems();
			return index;        
		}
		public void AddRange(object[] objs)
		{
			for (int i=0;i<objs.Length;i++)
				Add(objs[i]);        
		}
		/// <summary>
		/// Removes only the first item whose Tag equals obj, and relocates even when nothing
		/// matched.
		/// </summary>
		public void Remove(object obj)
		{
			for(int i=0;i<List.Count;i++)
			{
				if((List[i] as UIComboBoxItem).Tag.Equals(obj))
				{
					List.Remove(List[i]);            
					break;
				}
			}
			m_owner.RelocateItems();
		}
		public int IndexOf(object obj)
		{
			for(int i=0;i<List.Count;i++)
			{
				// Matches either a wrapper reference or a stored value.
				if(List[i] == obj || Equals((List[i] as UIComboBoxItem).Tag, obj))
				{
					return i;
				}
			}
			return -1;        
		}
		public UIComboBoxItem GetComboBoxItem(int index)
		{
			if(index<0)
			{
				return null;
			}
			return List[index] as UIComboBoxItem;
		}
		protected override void OnClear()
		{
			base.OnClear ();
			m_owner.SelectedIndex =-1;
		}
		protected override void OnInsertComplete(int index, object value)
		{
			
			base.OnInsertComplete (index, value);
		}
	}
}
