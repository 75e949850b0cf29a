using System;
using System.Collections.Generic;
using System.Data;


namespace IxtaVik
{
	/// <summary>
	/// Basis der Tz*Info-Klassen: eine Datenzeile ohne Tabelle, deren Felder die abgeleitete Klasse
	/// in InitFields mit AddField anlegt und deren Schlüssel sie mit SetID bestimmt.
	/// </summary>
	public class TzInfo : IComparable
	{
		#region Fields
		private readonly List<TzDataCell> m_fields = new List<TzDataCell>();
		private readonly Dictionary<string, TzDataCell> m_htFields = new Dictionary<string, TzDataCell>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, object> m_defValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private string m_idName;
		/// <summary>Tabelle, deren Zeilen die Info abbildet (CreateDataTable ohne Namen).</summary>
		protected string tableName = string.Empty;
		#endregion

		#region Constructors
		public TzInfo()
		{
			InitFields();
		}
		#endregion

		#region Properties
		public TzDataCell this[string name]
		{
			get { return m_htFields[name]; }
		}

		public TzDataCell this[Enum field]
		{
			get { return m_htFields[field.ToString()]; }
		}

		/// <summary>
		/// Schlüsselfeld (SetID).
		/// </summary>
		public TzDataCell ID
		{
			get { return m_idName == null ? null : m_htFields[m_idName]; }
		}

		public Guid Guid
		{
			get { return ID.GuidValue; }
		}

		public bool IsNew
		{
			get
			{
				object value = ID.Value;
				return value == null || value.Equals(Guid.Empty) || value.Equals(-1);
			}
		}

		public IEnumerable<TzDataCell> Fields
		{
			get { return m_fields; }
		}
		#endregion

		#region InitFields
		protected virtual void InitFields()
		{
		}

		protected void AddField(string name, Type type, object defValue)
		{
			// das Feld nach seinem Typ (TzIntItem, TzStringItem, TzBoolItem), sonst ein allgemeines Feld
			TzDataColumn column = new TzDataColumn(name, type, m_fields.Count);
			TzDataCell cell;
			if (type == typeof(int))
				cell = new TzIntItem(column);
			else if (type == typeof(string))
				cell = new TzStringItem(column);
			else if (type == typeof(bool))
				cell = new TzBoolItem(column);
			else
				cell = new TzDataCell(column);
			if (defValue != null && defValue.GetType() != type && defValue is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				defValue = Convert.ChangeType(defValue, type);
			m_defValues[name] = defValue;
			cell.Value = defValue;
			m_fields.Add(cell);
			m_htFields[name] = cell;
		}

		protected void SetID(string name)
		{
			m_idName = name;
		}
		#endregion

		#region Import / Export
		public void Reset()
		{
			foreach (TzDataCell cell in m_fields)
				cell.Value = m_defValues[cell.Column.Name];
		}

		public virtual void Import(DataRow row, bool allowExceptions = false)
		{
			foreach (TzDataCell cell in m_fields)
			{
				if (!row.Table.Columns.Contains(cell.Column.Name))
					continue;
				try
				{
					object value = row[cell.Column.Name];
					cell.Value = value is DBNull ? m_defValues[cell.Column.Name] : value;
				}
				catch (Exception)
				{
					if (allowExceptions)
						throw;
				}
			}
		}

		/// <summary>Überträgt die Werte der gleichnamigen Felder in eine andere Info.</summary>
		public void CopyTo(TzInfo target)
		{
			foreach (TzDataCell cell in m_fields)
			{
				TzDataCell targetCell;
				if (target.m_htFields.TryGetValue(cell.Column.Name, out targetCell))
					targetCell.Value = cell.Value;
			}
		}

		public void Import(DataTable table, DataRow row)
		{
			if (row.Table != table)
				throw new ArgumentException("row");
			Import(row);
		}

		public DataTable CreateDataTable()
		{
			return CreateDataTable(this.tableName);
		}

		public DataTable CreateDataTable(string tableName)
		{
			DataTable table = new DataTable(tableName);
			foreach (TzDataCell cell in m_fields)
				table.Columns.Add(cell.Column.Name, cell.Column.Type);
			return table;
		}

		public DataRow Export(DataTable table)
		{
			DataRow row = table.NewRow();
			foreach (TzDataCell cell in m_fields)
				if (table.Columns.Contains(cell.Column.Name))
					row[cell.Column.Name] = cell.Value ?? DBNull.Value;
			return row;
		}
		#endregion

		public virtual int CompareTo(object obj)
		{
			TzInfo other = obj as TzInfo;
			if (other == null || ID == null || other.ID == null)
				return 0;
			return string.Compare(ID.StringValue, other.ID.StringValue, StringComparison.Ordinal);
		}
	}
}
