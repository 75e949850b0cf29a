/*
 * Stores objects as JSON strings in row 0 of the JsonObjects table, one string column per type
 * name, and reads them back by that same name.
 */
using System;
using System.Data;
using Newtonsoft.Json;

namespace IxtaVik {
	public static class DataSetExtensions {
		public const string JsonObjectsTableName = "JsonObjects";

		/// <summary>
		/// For example, int[] maps to "Int32_Array". Generic arguments are not part of Type.Name,
		/// so List&lt;int&gt; and List&lt;string&gt; share the column "List`1".
		/// </summary>
		static string GetTypeName(Type type) {
			string result = type.Name;
			if(type.IsArray)
				result = result.Replace("[", "").Replace("]", "") + "_Array";
			return result;
		}
		/// <summary>
		/// Creates the table, column and single row when they are missing. A second call with the
		/// same T overwrites the earlier value.
		/// </summary>
		public static void AddObject<T>(this DataSet ds, T value) {
			DataTable table;
			if(ds.Tables.Contains(JsonObjectsTableName))
				table = ds.Tables[JsonObjectsTableName];
			else
				table = ds.Tables.Add(JsonObjectsTableName);
			string name = GetTypeName(typeof(T));
			if(!table.Columns.Contains(name))
				table.Columns.Add(name, typeof(string));
			if(table.Rows.Count == 0)
				table.Rows.Add(table.NewRow());
			table.Rows[0][name] = JsonConvert.SerializeObject(value);
		}
		/// <summary>Legt das Objekt (als JSON) in die Daten der Anfrage.</summary>
		public static void AddObject<T>(this TzQuery query, T value) {
			query.DS.AddObject(value);
		}
		public static DataTable GetObjectsTable(this DataSet ds) {
			return ds.Tables[JsonObjectsTableName];
		}
		/// <summary>
		/// Returns default(T) when the table, its row or the type's column is absent.
		/// </summary>
		public static T GetObject<T>(this DataSet ds, JsonSerializerSettings settings = null) {
			string name = GetTypeName(typeof(T));
			DataTable table = ds.Tables[JsonObjectsTableName];
			if(table == null || table.Rows.Count == 0 || !table.Columns.Contains(name))
				return default(T);
			return GetObject<T>(table, settings);
		}
		public static T GetObject<T>(this DataTable dt, JsonSerializerSettings settings = null) {
			string name = GetTypeName(typeof(T));
			if(dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains(name))
				return default(T);
			return JsonConvert.DeserializeObject<T>(dt.Rows[0][name].ToString(), settings);
		}
	}
}
