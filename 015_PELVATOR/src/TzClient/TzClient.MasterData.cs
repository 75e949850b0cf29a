#region Using directives

using System;
using System.Data;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Stammdaten im Client: Eigenschaften und Archivierung der Geschäftsjahre, Zugriffsrechte der Listen.
	/// </summary>
	public partial class TzClient
	{
		#region Fiscal years

		/// <summary>
		/// Zeigt die Eigenschaften des gewählten Geschäftsjahres (CMD_FISCALYEAR_GET liefert die Daten des Dialogs).
		/// </summary>
		public void FiscalYearProperties()
		{
			TzDataRow fiscalYear = FiscalYear;
			if (fiscalYear == null)
				return;
			using (TzQuery query = new TzQuery(this, TzCommand.FiscalYearGetDialog))
			{
				query.DS.Tables.Add(fiscalYear.ExportToDataTable());
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
					using (TzFormFiscalYearDetail dlg = new TzFormFiscalYearDetail())
					{
						dlg.Name = "FormFiscalYearDetail";
						dlg.FillData(answer.DS);
						dlg.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Archiviert die Geschäftsjahre bis zum angegebenen (CMD_FISCALYEAR_ARCHIVE mit fiscalYearID); true, wenn der
		/// Server es ausgeführt hat, sonst erscheint seine Meldung.
		/// </summary>
		public bool ArchiveFiscalYear(int fiscalYearID)
		{
			if (fiscalYearID <= 0)
				return false;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_FISCALYEAR_ARCHIVE))
			{
				DataTable table = query.DS.Tables.Add("FiscalYear");
				table.Columns.Add("fiscalYearID", typeof(int));
				DataRow row = table.NewRow();
				row["fiscalYearID"] = fiscalYearID;
				table.Rows.Add(row);
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return false;
					}
					return true;
				}
			}
		}

		#endregion

		#region Access rights

		/// <summary>True, wenn die Benutzergruppe im Bereich das Recht hat (TzAccessManager).</summary>
		public bool Access(TzAccessArea area, TzAccessMethod method)
		{
			return TzAccessManager.Accessed(area, method);
		}

		#endregion
	}
}
