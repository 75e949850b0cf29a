/*
 * Wraps a DataRowView and, when constructed, builds one TzCellReadOnly per table column, keyed by
 * column name. Each cell reads its value from the shared row.
 */
using System.Data;
using System.Collections.Generic;
using System.Drawing;

namespace PelriDor
{
	#region Helper classes for read-only

	/// <summary>
	/// Summary description for TzRowReadOnly.
	/// </summary>
	public class TzRowReadOnly
	{
		#region Declarations

		private Dictionary<string, TzCellReadOnly> hash = new Dictionary<string, TzCellReadOnly>();

		#endregion
        
		#region Properties       
		public DataRowView Row { get; }
		
		public bool Enabled
		{
			get
			{
				// A row counts as enabled unless the table has a column named exactly "enabled",
				// matched case-sensitively; that column's value is then cast to bool.
				if (!hash.ContainsKey("enabled"))
					return true;
				else
					return ((bool)hash["enabled"].Value);
			}
		}

		public Color BackColor { get; set; } = Color.Empty;

		public TzCellReadOnly this[string name]
		{
			get{ return hash[name]; }
		}	
		#endregion

		#region Constructors
		internal TzRowReadOnly(DataRowView row)
		{
			Row = row;

			foreach (DataColumn dc in Row.DataView.Table.Columns)
				hash.Add(dc.ColumnName, new TzCellReadOnly(this.Row, dc.ColumnName));
		}


		#endregion
	}
	#endregion
}
