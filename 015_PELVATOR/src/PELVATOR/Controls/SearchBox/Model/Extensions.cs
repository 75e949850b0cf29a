/*
 * Copies a sequence into a DataTable with one column per public property of T and one row per
 * element, with values in the same property order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PelvaTor.Controls.SearchBox.Model
{
	internal static class Extensions
	{
		public static DataTable ToDataTable<T>(this IEnumerable<T> self, string tableName)
		{
			var properties = typeof(T).GetProperties();
			var dataTable = new DataTable(tableName);
			foreach (var info in properties)
			{
				// A nullable property gets its underlying type, because a DataColumn cannot be
				// typed as Nullable.
				dataTable.Columns.Add(info.Name, System.Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
			}

			foreach (var entity in self)
			{
				dataTable.Rows.Add(properties.Select(p => p.GetValue(entity)).ToArray());
			}

			return dataTable;
		}
	}
}
