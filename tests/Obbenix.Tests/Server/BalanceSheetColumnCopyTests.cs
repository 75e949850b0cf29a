using System;
using System.Data;
using System.Linq;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Spalten der Bilanz-Seite aus einem Bericht (015 TzBalanceSheet "Spalten kopieren von": COA_BALANCE_SHEET_COPY_COLUMN mit
	/// der Zeile Report; 009 OnAT.CopyCOAGridColumnFromReport): die Spalten im gespeicherten Filter eines Berichts mit mehreren
	/// Beträgen (MULTI_AMOUNT, die Berichte, die das Menü anbietet; columnType1..) kommen hinter die Spalten des Mandanten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class BalanceSheetColumnCopyTests
	{
		readonly TzServerFixture fixture;
		public BalanceSheetColumnCopyTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataSet ReportRow(Guid report)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("Report");
			table.Columns.Add("reportID", typeof(Guid));
			table.Rows.Add(report);
			return ds;
		}

		/// <summary>Hauptkontenplan und Kontenbereich wie 024 TzClientManager.SaveCOA/SaveAccountArea (der Filter der Bilanz nennt sie)</summary>
		internal static void MasterChart(TzNetClient c)
		{
			var coa = new TzDataRow(TzTable.COA);
			coa[TzCOAFilter.name].Value = "KMU";
			coa[TzCOAFilter.isMaster].Value = true;
			var area = new TzDataRow(TzTable.AccountArea);
			area[TzAccountAreaFilter.name].Value = "Bilanz";
			area[TzAccountAreaFilter.balanceOrNominal].Value = true;
			foreach (var (command, row) in new[] { (TzCommand.CMD_COA_SAVE, coa), (TzCommand.CMD_COA_ACCOUNTAREA_SAVE, area) })
				using (TzQuery answer = Ask(c, command, DataViewTests.In(row.ExportToDataTable())))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
		}

		[Fact]
		public void TheColumnsOfAReportsFilterFollowTheClientsColumns()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Spalten AG", "SPA", new DateTime(2025, 1, 1)));
				MasterChart(c);
				Open(c);
				Guid report = Jobs.VatReportTests.Report(c, cl, TzReportType.Free, "Mehrere Beträge");
				Done(c);
				using (TzQuery answer = Ask(c, TzCommand.COA_GL_BALANCE_SHEET_RESET_COLUMN))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				// der Filter des Berichts mit zwei Spalten: Vorjahr und Differenz
				DataSet ds = ReportRow(report);
				using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_SETTINGS_GET, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataTable filter = answer.DS.Tables["ReportFilter"].Copy();
					foreach (var (i, type, title, joker) in new[] { (1, TzAmountReportColumnType.Database, "Vorjahr", "[<d.<m.<yyyy-1]"), (2, TzAmountReportColumnType.formula, "Differenz", "") })
					{
						filter.Rows[0]["columnType" + i] = (int)type;
						filter.Rows[0]["columnBalanceTitle" + i] = title;
						filter.Rows[0]["dateFromJoker" + i] = joker;
					}
					ds.Tables.Add(filter);
				}
				using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_SETTINGS_SET, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				using (TzQuery answer = Ask(c, TzCommand.COA_BALANCE_SHEET_COPY_COLUMN, ReportRow(report)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				Open(c);
				var columns = new DataTable();
				using (var cmd = new System.Data.SqlClient.SqlCommand($"SELECT [columnOrder], [columnType], [balanceTitle], [dateFromJoker] FROM [COAGridColumn] WHERE [clientFID] = {cl} ORDER BY [columnOrder]", c.SQLConnection, c.SQLTransaction))
					columns.Load(cmd.ExecuteReader());
				Done(c);
				// die drei Standardspalten, dann die beiden des Berichts
				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, columns.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["columnOrder"])));
				Assert.Equal("Vorjahr", columns.Rows[3]["balanceTitle"]);
				Assert.Equal("[<d.<m.<yyyy-1]", columns.Rows[3]["dateFromJoker"]);
				Assert.Equal((int)TzAmountReportColumnType.formula, Convert.ToInt32(columns.Rows[4]["columnType"]));
				Assert.Equal("Differenz", columns.Rows[4]["balanceTitle"]);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
