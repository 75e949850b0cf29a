using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using IxtaVik;

namespace TelneZa
{
	/// <summary>
	/// Methoden der Formeln des Finanzberichts (FCR) über den Daten des Kontenplanbaums, die CMD_FR_GET liefert
	/// (Tabelle "COATreeView"): je Zahlenspalte der Tabelle eine Methode gleichen Namens, deren Parameter der Code
	/// (oder der Name) einer Zeile ist, z.B. <c>balance[1000]</c>. Mehrere Codes werden addiert.
	/// </summary>
	internal class MethodsProvider_FCR : IMethodsProvider
	{
		#region Fields

		private readonly DataTable table;
		private readonly List<object> variables = new List<object>();

		#endregion

		#region Constructors

		public MethodsProvider_FCR(DataTable table)
		{
			this.table = table;
		}

		#endregion

		#region IMethodsProvider

		public IMethod[] GetMethods()
		{
			List<IMethod> methods = new List<IMethod>();
			if (table == null)
				return methods.ToArray();

			foreach (DataColumn column in table.Columns)
			{
				if (IsNumeric(column.DataType))
					methods.Add(new ColumnMethod(table, column.ColumnName));
			}

			return methods.ToArray();
		}

		public List<object> Variables
		{
			get { return variables; }
		}

		public void Dispose()
		{
		}

		#endregion

		#region Private

		private static bool IsNumeric(Type type)
		{
			return type == typeof(decimal) || type == typeof(double) || type == typeof(float) ||
				   type == typeof(int) || type == typeof(long) || type == typeof(short);
		}

		/// <summary>
		/// Summe einer Spalte über die Zeilen mit den angegebenen Codes.
		/// </summary>
		private class ColumnMethod : IMethod
		{
			private readonly DataTable table;
			private readonly string column;

			public ColumnMethod(DataTable table, string column)
			{
				this.table = table;
				this.column = column;
			}

			public List<object> Variables
			{
				get { return new List<object>(); }
			}

			public string Name
			{
				get { return column; }
			}

			public object Execute(params object[] parameters)
			{
				decimal sum = 0M;
				foreach (object parameter in parameters)
				{
					string key = Convert.ToString(parameter, CultureInfo.InvariantCulture).Trim();
					foreach (DataRow row in table.Rows)
					{
						if (row[column] == DBNull.Value)
							continue;
						if (Matches(row, "code", key) || Matches(row, "name", key))
							sum += Convert.ToDecimal(row[column], CultureInfo.InvariantCulture);
					}
				}
				return sum;
			}

			private bool Matches(DataRow row, string keyColumn, string key)
			{
				return table.Columns.Contains(keyColumn) && row[keyColumn] != DBNull.Value &&
					   string.Equals(row[keyColumn].ToString().Trim(), key, StringComparison.OrdinalIgnoreCase);
			}
		}

		#endregion
	}
}
