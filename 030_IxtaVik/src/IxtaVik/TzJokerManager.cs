using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace IxtaVik
{
	/// <summary>
	/// Ersetzt die "Joker" (z.B. "$1") eines Textes durch die Werte aus einer Zeile oder Tabelle.
	/// Die Joker eines Bereichs stehen als TzJokerAttribute an den Membern seines Enums (TzInvoiceJokers, TzESRJokers, ...).
	/// </summary>
	public static class TzJokerManager
	{
		public static List<TzJokerAttribute> GetJokerAttributes(Type jokerType)
		{
			List<TzJokerAttribute> list = new List<TzJokerAttribute>();
			foreach (FieldInfo field in jokerType.GetFields(BindingFlags.Public | BindingFlags.Static))
				foreach (TzJokerAttribute joker in field.GetCustomAttributes(typeof(TzJokerAttribute), false))
					list.Add(joker);
			return list;
		}

		public static string GetString(string text, Type jokerType, DataRow row)
		{
			return Replace(text, jokerType, row, null);
		}

		/// <summary>Joker aus einem Datensatz (alle Felder der Tabelle und die Fremdfelder).</summary>
		public static string GetString(string text, Type jokerType, TzDataRow row)
		{
			DataTable table = row == null ? null : row.ExportToFullDataTable();
			return Replace(text, jokerType, table == null || table.Rows.Count == 0 ? null : table.Rows[0], null);
		}

		public static string GetString(string text, Type jokerType, DataTable table)
		{
			return Replace(text, jokerType, null, table);
		}

		private static string Replace(string text, Type jokerType, DataRow row, DataTable table)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			List<TzJokerAttribute> jokers = GetJokerAttributes(jokerType);
			// längere Codes zuerst, damit "$10" nicht als "$1" + "0" ersetzt wird
			jokers.Sort((a, b) => b.Code.Length.CompareTo(a.Code.Length));
			foreach (TzJokerAttribute joker in jokers)
			{
				if (text.IndexOf(joker.Code, StringComparison.Ordinal) < 0)
					continue;
				joker.SearchDataRow = row;
				joker.SearchDataTable = table;
				text = text.Replace(joker.Code, joker.GetValue());
			}
			return text;
		}
	}
}
