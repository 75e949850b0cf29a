/*
 * Holds the cells of a grid row. Each cell keeps a raw value plus display flags and colours, and
 * reads that value back as bool, int, decimal, date or trimmed text. Cells are created by the
 * collection's Add, which gives them the collection's current owner row, and setting OwnerRow
 * later updates every cell already held. A cell with an owner reports each changed value to that
 * row's CellValueChanged, while Visible and Editable changes go out through the cell's own event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace PelriDor
{
	public class TzCell
	{
		/// <summary>
		/// Set by the collection, not by the cell; while it is null, value changes are reported to
		/// nobody.
		/// </summary>
		internal TzRow m_ownerRow;

		private object m_Value;
		private bool visible = true;
		private bool editable = true;
		private bool readOnly = false;
		private bool hasBorder = false;

		private Color foreColor = Color.Empty;
		private Color backColor = Color.Empty;

		public event EventHandler VisibleEditableChanged;

		public TzRow ParentRow
		{
			get
			{
				return m_ownerRow;
			}
		}

		public object Value
		{
			get
			{
				return m_Value;
			}

			set
			{
				// Assigning the same value is ignored, so the row hears only real changes.
				if (value != m_Value)
				{
					m_Value = value;
					if (m_ownerRow != null)
						m_ownerRow.CellValueChanged(this);
				}
			}
		}

		public bool BoolValue
		{
			get
			{
				// A check-box state counts as true only when it is Checked; Indeterminate gives
				// false.
				if (m_Value is System.Windows.Forms.CheckState)
					return ((System.Windows.Forms.CheckState)m_Value == System.Windows.Forms.CheckState.Checked);
				else
				{
					// Other values are read from their trimmed text, so " True " counts as true
					// and anything unparsable as false.
					bool result = false;
					Boolean.TryParse(StringTrimValue, out result);
					return result;
				}
			}
		}

		public int IntValue
		{
			get
			{
				int result = -1;
				Int32.TryParse(StringTrimValue, out result);
				return result;
			}
		}

		public DateTime DateValue
		{
			get
			{
				// eine leere Zelle (neue Zeile des Rasters) wie IxtaVik.TzDataColumn.DateValue: das kleinste SQL-Datum
				return this.Value is DateTime ? ((DateTime) this.Value).Date : IxtaVik.TzDataColumn.SqlMinDateTime.Date;
			}
		}

		public DateTime DateTimeValue
		{
			get
			{
				// Any value that is not a DateTime, null included, yields SqlMinDateTime with its
				// time part, unlike DateValue, which keeps only the date.
				return this.Value is DateTime ? (DateTime) this.Value : IxtaVik.TzDataColumn.SqlMinDateTime;
			}
		}

		public decimal DecimalValue
		{
			get
			{
				decimal result = Decimal.MinusOne;
				Decimal.TryParse(StringTrimValue, out result);
				return result;
			}
		}

		public string StringValue
		{
			get
			{
				// A null value reads as an empty string, so the typed getters parse empty text
				// rather than null.
				return (m_Value != null ? m_Value.ToString() : string.Empty);
			}
		}

		public string StringTrimValue
		{
			get
			{
				return (StringValue != null ? StringValue.Trim() : null);
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}

			set
			{
				// Only a real change raises VisibleEditableChanged, and Editable below follows the
				// same rule.
				if (value != visible)
				{
					visible = value;
					if (VisibleEditableChanged != null)
						VisibleEditableChanged(this, EventArgs.Empty);
				}
			}
		}

		public bool Editable
		{
			set
			{
				if (value != editable)
				{
					editable = value;
					if (VisibleEditableChanged != null)
						VisibleEditableChanged(this, EventArgs.Empty);
				}
			}

			get
			{
				return editable;
			}
		}

		/// <summary>
		/// Unlike Visible and Editable, ReadOnly, the colours and the border change without raising
		/// any event.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				if (value != readOnly)
				{
					readOnly = value;
				}
			}

			get
			{
				return readOnly;
			}
		}

		public bool Enabled { get; set; } = true;

		public Color ForeColor
		{
			set
			{
				if (value != foreColor)
				{
					foreColor = value;
				}
			}
			get
			{
				return foreColor;
			}
		}

		public Color BackColor
		{
			set
			{
				if (value != backColor)
				{
					backColor = value;
				}
			}

			get
			{
				return backColor;
			}
		}

		public bool HasBorder
		{
			set
			{
				if (value != hasBorder)
				{
					hasBorder = value;
				}
			}

			get
			{
				return hasBorder;
			}
		}

		/// <summary>
		/// The constructor is internal, so outside this assembly cells come only from
		/// TzCellCollection.Add.
		/// </summary>
		internal TzCell()
		{
		}

	}

	public class TzCellCollection : System.Collections.CollectionBase
	{
		private TzRow ownerRow;

		public TzCell this[int index]
		{
			get
			{
				// An out-of-range index raises ArgumentException here, before the list is read.
				if (index < 0 || index >= this.Count)
					throw new ArgumentException("There is no cell with such index");
				return (TzCell)this.List[index];
			}
			// Assignment goes through List, so OnSet rejects anything that is not exactly a
			// TzCell.
			set {List[index] = value;}
		}

		public TzRow OwnerRow
		{
			get
			{
				return ownerRow;
			}
			set
			{
				ownerRow = value;
				foreach(TzCell c in this)
				{
					c.m_ownerRow = value;
				}
			}
		}

		public TzCellCollection()
		{
		}


		public int Add(object value)
		{
			TzCell cell = new TzCell();
			// The value is set before the owner is attached, so creating a cell does not call the
			// row's CellValueChanged.
			cell.Value = value;
			cell.m_ownerRow = ownerRow;
			return this.List.Add(cell);
		}

		public int IndexOf(TzCell value)
		{
			return this.List.IndexOf(value);
		}


		public void Remove(TzCell value)
		{
			this.List.Remove(value);
		}

		public bool Contains(TzCell value)
		{
			return this.List.Contains(value);
		}

		protected override void OnClear()
		{
			base.OnClear ();
		}

		protected override void OnInsert(int index, Object value)
		{
			// The check compares exact types, so a subclass of TzCell is rejected too.
			if (value.GetType() != typeof(TzCell))
				throw (new ArgumentException("1value must be of type TzGridCell.", "value"));
		}

		protected override void OnRemove(int index, Object value)
		{
			if (value.GetType() != typeof(TzCell))
				throw (new ArgumentException("2value must be of type TzGridCell.", "value"));
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			if (newValue.GetType() != typeof(TzCell))
				throw (new ArgumentException("3newValue must be of type TzGridCell.", "newValue"));
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete ();
		}

		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete(index, value);
		}

	}
}
