/*
 * Wraps one column of a DataRowView as a cell. It holds its own Visible and ForeColor display
 * settings, and its Value is read from the row.
 */
using System.Data;
using System.Drawing;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzCellReadOnly
	/// </summary>
	public class TzCellReadOnly
	{
		#region Properties
		public DataRowView Row { get; }

		public string ColumnName { get; }

		public object Value
		{
			// The value is looked up in the row on every read, so it always reflects the row's
			// current contents.
			get{ return Row[ColumnName]; }
		}

		public bool Visible { get; set; } = true;
		public Color ForeColor { get; set; } = Color.Empty;

		#endregion

		#region Constructors
		internal TzCellReadOnly(DataRowView row, string columnName)
		{
			Row = row;
			ColumnName	= columnName;
		}
		#endregion
	}
}
