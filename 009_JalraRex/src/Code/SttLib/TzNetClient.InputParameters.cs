using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient
	{
		/// <summary>
		/// Prüft die Eingabetabelle wie CheckOnInputValues, die Spalten als TzParameter (Name, Typ, Länge) angegeben;
		/// eine Zeichenkette ohne Länge (0) wird nicht auf ihre Länge geprüft
		/// </summary>
		internal TzCommandError CheckInputValues(DataSet ds, string tableName, int minRows, params TzParameter[] parameters)
		{
			var columns = new List<object>();
			foreach (TzParameter parameter in parameters)
			{
				columns.Add(parameter.name);
				columns.Add(parameter.type.FullName);
				if (parameter.type == typeof(string))
					columns.Add(parameter.length > 0 ? parameter.length : -1);
			}
			return CheckOnInputValues(ds, tableName, minRows, columns.ToArray());
		}
	}
}
