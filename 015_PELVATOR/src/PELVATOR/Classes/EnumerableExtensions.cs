using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace PelvaTor.Classes
{
	/// <summary>
	/// Tabellen aus Objektlisten für die Bindungsgitter (Firmensuche): je öffentliche Eigenschaft eine Spalte.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>Eine Tabelle mit einer Spalte je Eigenschaft von T und einer Zeile je Objekt.</summary>
		public static DataTable ToDataTable<T>(this IEnumerable<T> items)
		{
			PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
			DataTable table = new DataTable(typeof(T).Name);
			foreach (PropertyInfo property in properties)
			{
				if (property.GetIndexParameters().Length > 0)
					continue;
				Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				table.Columns.Add(property.Name, type);
			}
			if (items == null)
				return table;
			foreach (T item in items)
			{
				DataRow row = table.NewRow();
				foreach (DataColumn column in table.Columns)
				{
					object value = typeof(T).GetProperty(column.ColumnName).GetValue(item, null);
					row[column] = value ?? DBNull.Value;
				}
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
