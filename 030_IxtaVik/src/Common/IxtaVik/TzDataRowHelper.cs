/*
 * Extension methods for reading typed values from a DataRow. GetValue unboxes directly, so the
 * type must match exactly (an int column read as long throws). GetSafeValue returns the default
 * for a null row, a missing column or DBNull. The Enum overloads use the enum value's name as the
 * column name.
 */
using System;
using System.Data;

namespace IxtaVik {
	public static class DataRowHelper {

		#region GetSafeValue
		public static T GetSafeValue<T>(this DataRow row, string columnName, T defValue = default(T)) {
			if (row != null && row.Table.Columns.Contains(columnName) && !row.IsNull(columnName))
				return GetValue<T>(row, columnName);
			else
				return defValue;
		}
		public static T GetValue<T>(this DataRow row, string columnName) {
			return (T)row[columnName];
		}
		public static T GetSafeValue<T>(this DataRow row, Enum columnEnum, T defValue = default(T))
			=> GetSafeValue<T>(row, string.Format("{0}", columnEnum), defValue);
		public static T GetValue<T>(this DataRow row, Enum columnEnum) 
			=> GetValue<T>(row, string.Format("{0}", columnEnum));
		#endregion
	}
}
