using System;
using System.Collections.Generic;
using System.Data;

using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls.Reports.ReportPropertiesControls.Custom
{
	/// <summary>
	/// Auswahl eines Elements des Kontenplans (Zeile der Kontenplan-Ansicht, TzCOATreeViewDataRow) über seinen Code:
	/// Felder und Tabellenspalten der Jahresrechnung (TzFinancialStatementControl), die einen Code speichern und
	/// Name und Saldo des Elements zeigen.
	/// </summary>
	public class TzCoaItemButtonEdit : TzButtonEdit
	{
		protected override void InitControl()
		{
			base.InitControl();

			TzColumn ctcCode = new TzColumn("code", "Code");
			ctcCode.Width = 60;
			Columns.Add(ctcCode, -1);
			AddSearchColumn(ctcCode);

			TzColumn ctcName = new TzColumn("name", "Name");
			ctcName.Width = 160;
			Columns.Add(ctcName, -1);
			AddSearchColumn(ctcName);

			DefaultColumnIndex = 0;
		}

		/// <summary>Die Zeilen der Kontenplan-Ansicht als TzCOATreeViewDataRow (Tag der Auswahlzeile).</summary>
		public override void ImportFromTable(DataTable dt)
		{
			BeginUpdate();
			Clear();
			List<TzRow> rows = new List<TzRow>();
			foreach (DataRow dr in dt.Rows)
				rows.Add(NewItem(new TzCOATreeViewDataRow(dr)));
			Grid.Rows.AddRange(rows);
			EndUpdate();
		}

		/// <summary>Die Auswahlzeile des Elements mit dem Code (ohne Leerzeichen verglichen); null, wenn es keines gibt.</summary>
		private TzRow FindByCode(string code)
		{
			string trimmed = (code ?? string.Empty).Trim();
			if (trimmed.Length == 0)
				return null;
			foreach (TzRow row in Items)
			{
				TzDataRow dataRow = row.Tag as TzDataRow;
				if (dataRow != null && string.Equals(dataRow[TzCOATreeViewFilter.code].StringTrimValue, trimmed, StringComparison.OrdinalIgnoreCase))
					return row;
			}
			return null;
		}

		/// <summary>Wählt das Element mit dem Code; ohne Treffer ist nichts gewählt.</summary>
		public void SelectRowByCode(string code)
		{
			SelectedItem = FindByCode(code);
		}

		/// <summary>Wählt das Element mit dem Code und gibt seine Auswahlzeile zurück (null ohne Treffer).</summary>
		public TzRow SetValue(string code)
		{
			TzRow row = FindByCode(code);
			SelectedItem = row;
			return row;
		}
	}
}
