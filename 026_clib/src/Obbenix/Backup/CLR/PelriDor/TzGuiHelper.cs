using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	
	public class CellOverEventArgs : EventArgs
	{
		public TzCell Cell { get; set; }
		public TzColumn Column { get; set; }
		public string TooltipText { get; set; }
	}

	public class TzRowsComparer : IComparer<TzRow>
	{
		private readonly TzRowCollection _rows;

		public TzRowsComparer(TzRowCollection rows)
		{
			_rows = rows;
		}

		public int Compare(TzRow x, TzRow y)
		{
			// Orders rows by their current display position. Each comparison is a linear scan
			// through IndexOf.
			return _rows.IndexOf(x).CompareTo(_rows.IndexOf(y));
		}
	}

	public class ExportValueEventArgs : EventArgs
	{
		/// <summary>
		/// Type of current export
		/// </summary>
		public ExportValueKind ExportKind { get; }

		/// <summary>
		/// Row of gridt to export
		/// </summary>
		public TzRow Row { get; }

		/// <summary>
		/// Current column of grid to export
		/// </summary>
		public TzColumn Column { get; }

		/// <summary>
		/// Value of current cell, can be a formated value.
		/// </summary>
		public Object Value { get; set; }

		/// <summary>
		///  Value of current cell, not necessarily the value to export
		/// </summary>
		public Object CellValue
		{
			get
			{
				// Goes through the row's column indexers, so the row must still have its row
				// builder and grid.
				return Row[Column].Value;
			}
		}

		/// <summary>
		/// Constructor of ExportValueEventArgs
		/// </summary>
		/// <param name="exportKind">Type of current export</param>
		/// <param name="row">Row of table</param>
		/// <param name="column">Column of table</param>
		/// <param name="value">cell value</param>
		public ExportValueEventArgs(ExportValueKind exportKind, TzRow row, TzColumn column, Object value)
		{
			ExportKind = exportKind;
			Row = row;
			Column = column;
			Value = value;
		}
	}

	/// <summary>
	/// Row class of grid
	/// </summary>
	public class TzRow : IDisposable
	{
		/// <summary>
		/// Constructor of TzGridRow.
		/// </summary>
		/// <param name="rowBuilder">Row builder whose columns are used to create the cells of the row</param>
		internal TzRow(TzRowBuilder rowBuilder)
		{
			this.rowBuilder = rowBuilder;
			// Subscribe first, then create one cell per existing column. Later column changes keep
			// Cells aligned with the column list by index.
			this.rowBuilder.AddColumn += new ColumnEventHandler(rowBuilder_OnAddColumn);
			this.rowBuilder.RemoveColumn += new ColumnDeleteEventHandler(rowBuilder_OnRemoveColumn);
			this.rowBuilder.ClearColumns += new EventHandler(rowBuilder_OnClearColumns);

			cells = new TzCellCollection();
			foreach(TzColumn column in this.rowBuilder.Columns)
			{
				rowBuilder_OnAddColumn(column);
			}

			cells.OwnerRow = this;
		}

		private TzRowBuilder rowBuilder;
		private TzCellCollection cells;

		private object tag;
		private bool selected;
		private bool hasBorder;

		public Font font;

		/// <summary>
		/// Indicates that grid row has border
		/// </summary>
		public bool HasBorder
		{
			get
			{
				return hasBorder;
			}
			set
			{
				if (value != this.hasBorder)
				{
					this.hasBorder = value;
				}
			}
		}

		/// <summary>
		/// Gets the cell at a specified column index within the grid row.
		/// </summary>
		/// <param name="index">index column of row to find</param>
		/// <returns>Cell of grid row with your column</returns>
		public TzCell this[int index]
		{
			get
			{
				TzColumnCollection columns = rowBuilder.Grid.Columns;
				// The index is a position in the grid's Columns and is translated with RealIndex
				// before indexing Cells.
				return Cells[columns.RealIndex(columns[index])];
			}
		}

		/// <summary>
		/// Gets the cell with the specified name.
		/// </summary>
		/// <param name="name">name of column to find</param>
		/// <returns>Cell of grid row with your column</returns>
		public TzCell this[string name]
		{
			get
			{
				TzColumnCollection columns = rowBuilder.Grid.Columns;
				return this[columns.IndexOf(columns[name])];
			}
		}

		/// <summary>
		/// Gets the cell in the specified column.
		/// </summary>
		/// <param name="column">column reference</param>
		/// <returns>Cell of grid row with your column</returns>
		public TzCell this[TzColumn column]
		{
			get
			{
				return this[rowBuilder.Grid.Columns.IndexOf(column)];
			}
		}

		/// <summary>
		/// Gets all the cells in the row.
		/// </summary>
		public TzCellCollection Cells
		{
			get
			{
				return cells;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user can edit the row's data grid view cells.
		/// </summary>
		private bool editable = true;
		public bool Editable
		{
			get
			{
				return editable;
			}
			set
			{
				// Only cells present at this moment are updated. Cells created later by a column
				// add take their editability from the column instead.
				if (value != this.editable)
				{
					this.editable = value;
					foreach (TzCell cell in this.cells)
					{
						cell.Editable = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the row's cells are enabled.
		/// </summary>
		private bool enabled = true;
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				if (value != this.enabled)
				{
					this.enabled = value;
					foreach (TzCell cell in this.cells)
					{
						cell.Enabled = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a user-defined object that contains data about the TzGridRow.
		/// You may use this property to store a hashtable, for instance
		/// </summary>
		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				if (value != this.tag)
				{
					this.tag = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color for the row's cells.
		/// </summary>
		private Color backColor = Color.Empty;
		public Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				// Color.Empty is ignored, so once a color is set it cannot be reset to Empty
				// through this setter.
				if (value != this.backColor && value != Color.Empty)
				{
					this.backColor = value;
					if (rowBuilder != null && rowBuilder.Grid != null)
					{
						rowBuilder.Grid.Row_BackColorChanged(this);
					}
				}
			}
		}

		private TzGrid grid
		{
			get { return rowBuilder.Grid; }
		}

		public bool IsSelected
		{
			get
			{
				return selected;
			}
		}

		internal bool Selected
		{
			get
			{
				return selected;
			}
			// Notifies the grid even when the value is unchanged.
			set
			{
				selected = value;
				if (rowBuilder != null && rowBuilder.Grid != null)
				{
					rowBuilder.Grid.Row_BackColorChanged(this);
				}
			}
		}

		/// <summary>
		/// Find a cell's index in the grid's Collection
		/// </summary>
		/// <param name="value">the cell which index we're trying to find</param>
		/// <returns>the cell's index using it's name</returns>
		internal int IndexOf(TzCell value)
		{
			return this.cells.IndexOf(value);
		}

		/// <summary>
		/// Method which is called when engine detects a change of value at a cell located in this row
		/// </summary>
		/// <param name="cell">calling cell</param>
		internal void CellValueChanged(TzCell cell)
		{
			//	Stop if there's no parent
			if (rowBuilder != null && rowBuilder.Grid != null)
			{
				//	Throw the call to the RowValueChanged of the parent
				//	since there can only be one grid per row, there's no need to
				//	iterate over and over
				if (this.grid.Rows.Contains(this) || this.grid.RowNew == this || this.grid.RowSearch == this)
				{
					rowBuilder.Grid.Cell_ValueChanged(cell);
				}
			}
		}

		/// <summary>
		/// Remove Grid row from grid
		/// </summary>
		public void Remove()
		{
			this.grid.Rows.Remove(this);
		}

		/// <summary>
		/// The row is treated as the owner of a disposable Tag and disposes it. Handlers are
		/// removed with new delegate instances, which works because delegate removal matches by
		/// target and method.
		/// </summary>
		private void Dispose(bool disposable)
		{
			if (disposable)
			{
				if (this.rowBuilder != null)
				{
					this.rowBuilder.AddColumn -= new ColumnEventHandler(rowBuilder_OnAddColumn);
					this.rowBuilder.RemoveColumn -= new ColumnDeleteEventHandler(rowBuilder_OnRemoveColumn);
					this.rowBuilder.ClearColumns -= new EventHandler(rowBuilder_OnClearColumns);
					this.rowBuilder = null;
				}

				if (this.cells != null)
				{
					// The owner link is cut before the cells are cleared.
					this.cells.OwnerRow = null;
					this.cells.Clear();
					this.cells = null;
				}

				if (this.Tag != null)
				{
					if (this.Tag is IDisposable)
					{
						((IDisposable)this.Tag).Dispose();
					}
					this.Tag = null;
				}
			}
		}

		private void rowBuilder_OnAddColumn(TzColumn column)
		{
			IControlsInfo info = column.IEditInfo;

			int newIndex = cells.Add(info.DefaultValue);
			// Editability comes only from the column, not from the row's Editable value. In the
			// search row it follows AllowFiltering instead of AllowEdit.
			cells[newIndex].Editable = this == grid.RowSearch ? column.AllowFiltering : column.AllowEdit ;
		}

		private void rowBuilder_OnRemoveColumn(TzColumn column, int index)
		{
			cells.RemoveAt(index);
		}

		private void rowBuilder_OnClearColumns(object sender, EventArgs e)
		{
			cells.Clear();
		}

		
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}

	}

	internal class TzRowBuilder
	{
		private TzGrid grid;

		internal event ColumnDeleteEventHandler RemoveColumn;
		internal event ColumnEventHandler AddColumn;
		internal event EventHandler ClearColumns;

		public TzGrid Grid
		{
			get { return grid; }
		}

		public TzColumnCollection Columns
		{ 
			get { return grid.Columns; }
		}
		
		public TzRowBuilder(TzGrid grid)
		{
			this.grid = grid;
		}

		internal void InvokeColumnClearEvent()
		{
			if(ClearColumns != null)
			{
				ClearColumns(null, EventArgs.Empty);
			}
		}

		internal void InvokeColumnAddEvent(TzColumn column)
		{
			if (AddColumn != null)
			{
				AddColumn(column);
			}
		}

		internal void InvokeColumnDeleteEvent(TzColumn column, int index)
		{
			if(RemoveColumn != null)
			{
				RemoveColumn(column, index);
			}
		}
	}

	public class TzRowCollection : CollectionBase
	{
		#region Fields

		private TzGrid grid;
		private bool toSelect = false;
		private bool isSingleAdd = true;
		private bool clearSelected = false;
		/// <summary>
		/// Maps each display position (key) to the row's position in the underlying List (value).
		/// Keys must stay exactly 0..Count-1 and values a permutation of the same range, because
		/// the indexer, IndexOf and ToArray read every key in that range.
		/// </summary>
		private Dictionary<int, int> hashIndex = new Dictionary<int, int>();

		#endregion

		#region Properties

		internal TzGrid Grid
		{
			get
			{
				return grid;
			}
		}

		public TzRow this[int index]
		{
			get
			{
				return (TzRow)List[hashIndex[index]];
			}
		}

		internal TzRowCollection(TzGrid grid)
		{
			this.grid = grid;
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// Find the index of row considering only contained rows.
		/// </summary>
		/// <param name="value">row to find his index</param>
		/// <returns></returns>
		internal int RealIndex(TzRow value)
		{
			// Storage position, which ignores the current sort order.
			return List.IndexOf(value);
		}

		internal void Sort(TzColumn column)
		{
			// With no sort order, hashIndex keeps its current mapping and the grid is only
			// notified.
			if (column.SortType == SortOrder.None)
			{
				if(Grid != null)
				{
					Grid.Rows_Sorted();
				}
				return;
			}

			ArrayList unsortedValue = new ArrayList();

			for (int i = 0; i < Count; i++)
			{
				unsortedValue.Add((List[i] as TzRow)[column].Value);
			}

			Comparer comparer = Comparer.Default;
			bool isObjCompare = true;

			TzGridPictureButton edtB = column.EditControl as TzGridPictureButton;
			if (edtB != null)
			{
				// The edit control's sort has to leave the cell values themselves in the list.
				// Each sorted entry is later looked up in dicValues by equality, so a substituted
				// or missing value would fail that lookup.
				edtB.Sort(unsortedValue);
			}
			else
			{
				TzGridPicture edt = column.EditControl as TzGridPicture;
				if (edt != null)
				{
					edt.Sort(unsortedValue);
				}
				else
				{
					TzGridTreeNodeControl edtT = column.EditControl as TzGridTreeNodeControl;
					if (edtT != null)
					{
						edtT.Sort(unsortedValue);
					}
					else
					{
						// use objects comparer
						if (unsortedValue.Contains(null))
						{
							isObjCompare = false;
						}

						if (isObjCompare)
						{
							try
							{
								unsortedValue.Sort(comparer);
							}
							catch (System.Threading.ThreadAbortException)
							{
								throw;
							}
							catch (Exception)
							{
								// pure object compare failed, use sting compare
								isObjCompare = false;
							}
						}
					}
				}
			}

			if (!isObjCompare)
			{
				// use string compare
				unsortedValue.Clear();
				for (int i = 0; i < Count; i++)
				{
					object value = (List[i] as TzRow)[column].Value;
					if (value == null)
					{
						value = "";
					}

					unsortedValue.Add(value.ToString());
				}

				unsortedValue.Sort(comparer);
			}

			if (column.SortType == SortOrder.Descending)
			{
				ArrayList tmp = new ArrayList();
				for (int i = unsortedValue.Count - 1; i > -1; i--)
				{
					tmp.Add(unsortedValue[i]);
				}

				unsortedValue = tmp;
			}

			hashIndex.Clear();

			// Fill Dictionary
			Dictionary<Object, List<int>> dicValues = new Dictionary<Object, List<int>>();
			for (int i = 0; i < Count; i++)
			{
				Object value = (List[i] as TzRow)[column].Value;
				// These keys must equal the entries of unsortedValue exactly. In the string
				// fallback both sides are ToString() results, and a null cell becomes "" on both
				// sides (see the key built from the sorted value below).
				Object key = isObjCompare && value != null ? value : (value != null ? value.ToString() : "");
				if (!dicValues.ContainsKey(key))
					dicValues.Add(key, new List<int>());

				dicValues[key].Add(i);
			}

			// Hashtable for gouping value
			Hashtable hasDonePart = new Hashtable();

			for (int i = 0; i < unsortedValue.Count; i++)
			{
				Object key = unsortedValue[i] != null ? unsortedValue[i] : String.Empty;

				int count = 0;
				if (hasDonePart.ContainsKey(key))
				{
					count = ((int)hasDonePart[key]) + 1;
					hasDonePart[key] = count;
				}
				else
				{
					hasDonePart.Add(key, 0);
				}

				// Equal values take their storage indices in ascending order, one per occurrence.
				// Example: storage values [b, a, b] sort to [a, b, b]; dicValues gives a->[1] and
				// b->[0,2], so hashIndex becomes {0:1, 1:0, 2:2}. With a descending sort the order
				// is [b, b, a] and the map is {0:0, 1:2, 2:1}.
				int realIndex = dicValues[key][count];
				hashIndex.Add(i, realIndex);
			}

			if (Grid != null)
			{
				Grid.Rows_Sorted();
			}
		}

		#endregion

		/// <summary>
		/// Add a row in the gridrow collection after it was 
		/// assigned specific columns
		/// </summary>
		/// <param name="row">row to add</param>
		public void Add(TzRow row)
		{
			if (Contains(row))
			{
				throw new Exception("You insert row which already exists !");
			}

			isSingleAdd = true;

			List.Add(row);

			if (grid != null)
			{
				grid.OnAddRow(row);
			}
		}

		/// <summary>
		/// Add a range of rows into the gridrow Collection after it was assigned specific Columns
		/// </summary>
		/// <param name="rows">rows to add</param>
		public void AddRange(TzRow[] rows)
		{
			isSingleAdd = false;

			foreach (TzRow row in rows)
			{
				// This compares by reference to the last element. The flag turns true just before
				// that row is added, so only its insert raises CountChanged.
				if (row == rows.GetValue(rows.Length - 1))
				{
					isSingleAdd = true;
				}

				List.Add(row);
			}

			if (grid != null)
			{
				grid.OnAddRows(rows);
			}
		}

		public void AddRange(IList listRows)
		{
			if (listRows.Count == 0)
				return;

			isSingleAdd = false;

			TzRow[] rows = new TzRow[listRows.Count];
			int index = 0;

			foreach (TzRow row in listRows)
			{
				if (row == listRows[listRows.Count - 1])
				{
					isSingleAdd = true;
				}

				List.Add(row);
				
				rows[index++] = row;
			}

			if (grid != null)
			{
				grid.OnAddRows(rows);
			}
		}

		public void InsertAt(int index, IList listRows)
		{
			isSingleAdd = false;

			TzRow[] rows = new TzRow[listRows.Count];
			int indexOfRow = 0;

			if (index > Count)
			{
				index = Count;
			}

			if(listRows.Count > 0)
			{
				foreach (TzRow row in listRows)
				{
					if (row == listRows[listRows.Count - 1])
					{
						isSingleAdd = true;
					}
						
					List.Insert(index,row);

					++index;

					rows[indexOfRow++] = row;
				}
			}

			if (grid != null)
			{
				grid.OnAddRows(rows);
			}
		}

		/// <summary>
		/// Get the index of a specific row in the row collection
		/// </summary>
		/// <param name="value">row of which we are trying to find the index</param>
		/// <returns>the index of the row passed as a parameter</returns>
		public int IndexOf(TzRow value)
		{
			// Returns the display position. A row that is not in the list gives -1, because
			// List.IndexOf's -1 never matches a stored value.
			int realIndex = List.IndexOf(value);
			
			for (int i = 0; i < Count; i++)
			{
				if (hashIndex[i] == realIndex)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Remove a list of rows
		/// </summary>
		/// <param name="listRows"></param>
		public void Remove(IList listRows)
		{
			isSingleAdd = false;

			TzRow[] rows = new TzRow[listRows.Count];
			int index = 0;

			foreach (TzRow row in listRows)
			{
				if (row == listRows[listRows.Count - 1])
				{
					isSingleAdd = true;
				}
				if(List.Contains(row))
				{
					List.Remove(row);
				}

				rows[index++] = row;
			}

			if (grid != null)
			{
				grid.OnRemoveRows(rows);
			}
		}

		/// <summary>
		/// Remove a specific row from the row Collection 
		/// </summary>
		/// <param name="row">the row we want to remove</param>
		public void Remove(TzRow row)
		{
			isSingleAdd = true;

			List.Remove(row);
			if (grid != null)
			{
				grid.OnRemoveRows(new TzRow[] { row });
			}
		}

		/// <summary>
		/// Search Method for a specific row in the row collection
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(TzRow value)
		{
			return List.Contains(value);
		}

		private void CountChanged(bool added)
		{
			// During batch operations isSingleAdd is only true for the last row, so the grid gets
			// a single count notification per batch.
			if (Grid != null && isSingleAdd)
			{
				Grid.Rows_CountChanged(added);
			}
		}

		public TzRow[] ToArray()
		{
			TzRow[] arr = new TzRow[Count];

			for (int i = 0; i < Count; i++)
			{
				arr[i] = this[i];
			}

			return arr;
		}

		#region Collection Methods

		protected override void OnClear()
		{
			// This must be computed before the clear runs, because Contains is always false
			// afterwards.
			clearSelected = grid != null && grid.SelectedRow != null && Contains(grid.SelectedRow);
			base.OnClear();

			if (grid != null)
			{
				grid.OnClearRows();
			}
		}

		protected override void OnInsert(int index, object value)
		{
			// This is an exact type check, so subclasses of TzRow are rejected too.
			if (value.GetType() != typeof(TzRow))
			{
				throw new ArgumentException("1value must be of type TzGridRow.", "value");
			}

			base.OnInsert(index, value);
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != typeof(TzRow))
			{
				throw new ArgumentException("2value must be of type TRow.", "value");
			}
		}

		protected override void OnClearComplete()
		{
			hashIndex.Clear();
			if (grid != null)
			{
				if(Grid.SelectedRow != null && clearSelected)
					Grid.SelectedRow = null;
				clearSelected = false;

				CountChanged(false);
			}

			base.OnClearComplete();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			// Appending at the end adds an identity entry for the new last position. Inserting at
			// an existing position resets the whole map to identity, which drops any sort order.
			// Example: with keys 0..2, an Add at index 3 only adds 3->3, but an insert at index 1
			// rebuilds 0..3 as identity.
			if (hashIndex.ContainsKey(index))
			{
				hashIndex.Clear();
				for (int i = 0; i < Count; i++)
				{
					hashIndex.Add(i, i);
				}
			}
			else
			{
				hashIndex.Add(index, index);
			}

			CountChanged(true);

			base.OnInsertComplete(index, value);
		}

		/// <summary>
		/// Method when a row is deleted
		/// </summary>
		/// <param name="index">the row's position in the collection represented soon to be deleted</param>
		/// <param name="value">the row to delete</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			TzRow row = (value as TzRow);
			int newIndex = -1;

			// Finds the display position that pointed at the removed storage index. The remaining
			// entries are then shifted so keys and values stay dense.
			foreach (int key in hashIndex.Keys)
			{
				if (hashIndex[key] == index)
				{
					newIndex = key;
					break;
				}
			}

			if (newIndex == -1)
			{
				throw new Exception("Internal Exception, removing row from grid");
			}

			hashIndex.Remove(newIndex);

			// Example: {0:2, 1:0, 2:1} with storage index 0 removed gives newIndex 1, and the
			// remaining {0:2, 2:1} become {0:1, 1:0}.
			Dictionary<int, int> hashTemp = new Dictionary<int, int>();
			foreach (int key in hashIndex.Keys)
			{
				int val = hashIndex[key];
				if (val >= index)
				{
					--val;
				}

				if (key >= newIndex)
				{
					hashTemp.Add(key - 1, val);
				}
				else
				{
					hashTemp.Add(key, val);
				}
			}

			hashIndex = hashTemp;

			base.OnRemoveComplete(index, value);

			if (row == this.Grid.SelectedRow)
			{
				this.Grid.SelectedRow = null;
				toSelect = true;
			}

			CountChanged(false);

			// toSelect is a field that persists between calls. A selected row removed in the
			// middle of a batch is therefore only replaced when the last row of the batch is
			// removed. The replacement is the row now at the same display position, or the last
			// row if none is left there.
			if (toSelect && isSingleAdd)
			{
				// set selected row to the next row in the grid after delete an old one
				if (Count > newIndex)
				{
					grid.SelectedRow = this[newIndex];
				}
				else if (Count > 0)
				{
					grid.SelectedRow = this[Count - 1];
				}

				toSelect = false;
			}
		}

		#endregion
	}

	internal class TzRows : ArrayList
	{

		public new TzRow this[int index]
		{
			get { return (TzRow)base[index]; }
			set { base[index] = value; }
		}

		#region Constructor

		public TzRows()
		{
		}
		#endregion

	}

	/// <summary>
	    /// Custom VScrollBar with the scroll action doesn't stop the code execution.
	    /// </summary>
	    public class TzVScrollBar : VScrollBar
	    {
	        private bool afterScroll;
	        private bool locked;

	        /// <summary>
	        /// Constructor of TzVScrollBar.
	        /// </summary>
	        public TzVScrollBar()
	        {
	        }

	        /// <summary>
	        /// Specifies whether is locked.
	        /// </summary>
	        public bool Locked
	        {
	            get { return this.locked; }
	            set { this.locked = value; }
	        }

	        /// <summary>
	        /// Gets or sets value.
	        /// </summary>
	        public new int Value
	        {
	            get { return base.Value; }
	            set
	            {
	                // Out-of-range values and changes made while locked are ignored silently.
	                // ValueChanged is raised through the base class because this class's own
	                // OnValueChanged does nothing.
	                if (base.Value != value && !this.locked && value >= Minimum && value <= Maximum)
	                {
	                    base.Value = value;
	                    base.OnValueChanged(EventArgs.Empty);
	                }
	            }
	        }

	        protected override void OnScroll(ScrollEventArgs se)
	        {
	            // The first scroll event sets Locked and afterScroll together, so later events of
	            // the same scroll still pass. Only when Locked was set from outside (afterScroll
	            // false) is the thumb held at its old value.
	            if (!Locked || afterScroll)
	            {
	                afterScroll = Locked = true;

	                // EndScroll and small steps release the lock and raise ValueChanged. During a
	                // drag, ValueChanged is raised only when the scroll ends.
	                if (se.Type == ScrollEventType.EndScroll || se.Type == ScrollEventType.SmallDecrement ||
	                    se.Type == ScrollEventType.SmallIncrement)
	                {
	                    afterScroll = Locked = false;
	                    base.OnValueChanged(EventArgs.Empty);
	                }

	                base.OnScroll(se);
	            }
	            else
	            {
	                se.NewValue = se.OldValue;
	            }
	        }

	        /// <summary>
	        /// Override this method for maintaining synchronization with child controls.
	        /// </summary>
	        /// <param name="e"></param>
	        protected override void OnValueChanged(EventArgs e)
	        {
	        }
	    }
	
	/// <summary>
	/// Summary description for TextBoxButton.
	/// </summary>
	public class TzTextBoxButton : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		public PelriDor.TzButton Button;
		private PelriDor.TzTextBox TextBox;

		private IxtaVik.TzEventLocker locker = new IxtaVik.TzEventLocker(true, null);

		public TzTextBoxButton()
		{
			InitializeComponent();

			this.TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
		}

		/// <summary>
		/// Gets or sets whether the text box is read-only.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return this.TextBox.ReadOnly;
			}
			set
			{
				this.TextBox.ReadOnly = value;
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			// Focus always goes to the inner text box rather than the button.
			this.TextBox.Focus();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			// The locker stops the two TextChanged handlers from echoing text back and forth
			// between this control and the inner text box.
			if (locker.Unlocked)
			{
				locker.Lock();
				this.TextBox.Text = this.Text;
				locker.Unlock();
			}
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}
			locker.Lock();
			if (this.Text != this.TextBox.Text)
			{
				this.Text = this.TextBox.Text;
			}
			locker.Unlock();
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Button = new PelriDor.TzButton();
			this.TextBox = new PelriDor.TzTextBox();
			this.SuspendLayout();
			// 
			// Button
			// 
			this.Button.BackColor = System.Drawing.SystemColors.Control;
			this.Button.Dock = System.Windows.Forms.DockStyle.Right;
			this.Button.Location = new System.Drawing.Point(268, 0);
			this.Button.Name = "Button";
			this.Button.Padding = new Padding(2,0,0,0);
			this.Button.Size = new System.Drawing.Size(30, 20);
			this.Button.TabIndex = 1;
			this.Button.Text = "...";
            this.Button.TextID = 0;
			this.Button.TooltipText = "";
			this.Button.UseVisualStyleBackColor = false;
			// 
			// TextBox
			// 
			this.TextBox.AllowPaste = true;
			this.TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBox.Location = new System.Drawing.Point(0, 0);
			this.TextBox.Name = "TextBox";
			this.TextBox.Size = new System.Drawing.Size(268, 20);
			this.TextBox.TabIndex = 0;
			// 
			// TextBoxButton
			// 
			this.Controls.Add(this.TextBox);
			this.Controls.Add(this.Button);
			this.Name = "TzTextBoxButton";
			this.Size = new System.Drawing.Size(298, 20);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
