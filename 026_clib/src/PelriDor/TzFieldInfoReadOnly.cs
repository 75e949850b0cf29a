/*
 * Describes a column that can be dragged between the grid and the field list box. These
 * descriptions are kept in a typed CollectionBase that holds its owning
 * TzGridFieldListBoxReadOnly. After every add, insert or remove, the collection asks that owner to
 * recompute scrolling. Its On* overrides reject any element whose exact runtime type is not
 * TzFieldInfoReadOnly.
 */
using System;
using System.Collections;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzFieldInfoReadOnly
	/// </summary>
	internal class TzFieldInfoReadOnly
	{
		public string Name = string.Empty;
		public string Description = string.Empty;
		public int Width;
		/// <summary>
		/// Drop targets compare this with their own grid, so a field is accepted only where it
		/// originated.
		/// </summary>
		public TzGridReadOnly Grid;
		/// <summary>
		/// A drop target sets this; the drag source checks it after DoDragDrop returns to decide
		/// whether to drop the entry from its list.
		/// </summary>
		public bool IsMoved;

   		public TzFieldInfoReadOnly(string name, string description, int width, TzGridReadOnly grid)
   		{
			this.Name = name;
			this.Description = description;
			this.Width = width;
			this.Grid = grid;
   		}
  	}

  	/// <summary>
  	/// exposed
  	/// </summary>
  	internal class TzFieldInfoReadOnlyCollection : CollectionBase 
  	{
		private TzGridFieldListBoxReadOnly owner;

		public TzFieldInfoReadOnlyCollection(TzGridFieldListBoxReadOnly listBox) 
		{
			owner = listBox;
		}
      
		/// <summary>
		/// Setting through the indexer still runs OnSet and OnValidate, but it does not call
		/// FieldResize on the owner.
		/// </summary>
		public TzFieldInfoReadOnly this[int index] 
		{
			get { return (TzFieldInfoReadOnly)List[index]; }
	  		set { List[index] = value; }
		}

		public void Add(TzFieldInfoReadOnly fieldInfo) 
		{
			List.Add(fieldInfo);
			owner.FieldResize();
		}

		/// <summary>
		/// A null array is ignored. Each element goes through Add, so FieldResize runs once per
		/// element rather than once in total.
		/// </summary>
		public void AddRange(TzFieldInfoReadOnly[] values) 
		{
			if (values != null) 
			{
				for (int i = 0; i < values.Length; i++) 
				{
					this.Add(values[i]);
				}
			}
		}
      
		public int IndexOf(TzFieldInfoReadOnly value) 
		{
			return List.IndexOf(value);
		}
      
		public void Insert(int index, TzFieldInfoReadOnly value) 
		{
			List.Insert(index, value);
			owner.FieldResize();
		}
      
		public void RemoveAt(int index) 
		{
			List.RemoveAt(index);
			owner.FieldResize();
		}

		public void Remove(TzFieldInfoReadOnly value) 
		{
			List.Remove(value);
			owner.FieldResize();
		}

		public bool Contains(TzFieldInfoReadOnly value) 
		{
			return List.Contains(value);
		}

		protected override void OnInsert(int index, object value) 
		{
			// Compares exact types, so even subclasses of TzFieldInfoReadOnly are rejected.
			if (value.GetType() != typeof(TzFieldInfoReadOnly))
			throw new ArgumentException("1value must be of type TzFieldInfo.", "value");
		}

		protected override void OnRemove(int index, object value) 
		{
			if (value.GetType() != typeof(TzFieldInfoReadOnly))
			throw new ArgumentException("2value must be of type TzFieldInfo.", "value");
		}

		protected override void OnSet(int index, object oldValue,
		 object newValue) 
		{
			if (newValue.GetType() != typeof(TzFieldInfoReadOnly))
			throw new ArgumentException("3newValue must be of type TzFieldInfo.",
			"newValue");
		}

		protected override void OnValidate(object value) 
		{
			if (value.GetType() != typeof(TzFieldInfoReadOnly))
			throw new ArgumentException("4value must be of type TzFieldInfo.");
		}
	}
}
