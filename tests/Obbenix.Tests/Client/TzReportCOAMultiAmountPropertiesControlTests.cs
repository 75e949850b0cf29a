using System;
using System.Data;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Eigenschaften der Bilanz mit mehreren Betragsspalten (015 TzReportCOAMultiAmountPropertiesControl): die Spalten des
	/// gelesenen Filters (CMD_REPORT_SETTINGS_GET) stehen in der Liste, Speichern schreibt sie mit ihrem Zeitraum zurück.
	/// </summary>
	public class TzReportCOAMultiAmountPropertiesControlTests
	{
		[Fact]
		public void SavedColumnKeepsItsPeriod()
		{
			DataSet ds = new DataSet();
			DataTable filter = ds.Tables.Add("ReportFilter");
			filter.Columns.Add("dataViewFID", typeof(Guid));
			filter.Columns.Add("printCurrentDate", typeof(bool));
			for (int i = 1; i < 6; i++)
			{
				filter.Columns.Add("titleBefore" + i, typeof(bool));
				filter.Columns.Add("titleAfter" + i, typeof(bool));
			}
			foreach (string name in new[] { "inclAccountCode", "inclEmptyItem", "inclZeroAccount", "inclZeroCounterResult", "inclZeroGroup", "inclInvisibleItem", "includeInactive", "showAccPercentage", "columnIsCF1", "columnInclCompare1" })
				filter.Columns.Add(name, typeof(bool));
			filter.Columns.Add("columnType1", typeof(int));
			filter.Columns.Add("fiscalYearFID1", typeof(int));
			foreach (string name in new[] { "dateFromJoker1", "dateUntilJoker1", "columnBalanceTitle1", "columnPLTitle1" })
				filter.Columns.Add(name, typeof(string));
			filter.Columns.Add("dateFrom1", typeof(DateTime));
			filter.Columns.Add("dateUntil1", typeof(DateTime));
			DataRow row = filter.NewRow();
			foreach (DataColumn column in filter.Columns)
				if (column.DataType == typeof(bool))
					row[column] = false;
			row["dataViewFID"] = Guid.Empty;
			row["columnType1"] = (int)TzAmountReportColumnType.BalanceHistory;
			row["fiscalYearFID1"] = 1;
			row["dateFromJoker1"] = row["dateUntilJoker1"] = row["columnBalanceTitle1"] = row["columnPLTitle1"] = string.Empty;
			row["dateFrom1"] = new DateTime(2026, 1, 1);
			row["dateUntil1"] = new DateTime(2026, 6, 30);
			filter.Rows.Add(row);
			ds.Tables.Add("Coa");
			ds.Tables.Add("CoaView");
			ds.Tables.Add("AccountArea");

			using (var control = new TzReportCOAMultiAmountPropertiesControl(TzReportSettingsType.BalanceSheet))
			{
				control.Fill(ds);
				DataTable saved = control.Save().Tables["ReportFilter"];
				Assert.Equal(new DateTime(2026, 1, 1), saved.Rows[0]["dateFrom1"]);
				Assert.Equal(new DateTime(2026, 6, 30), saved.Rows[0]["dateUntil1"]);
			}
		}
	}
}
