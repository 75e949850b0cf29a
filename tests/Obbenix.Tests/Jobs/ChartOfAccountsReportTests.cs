using System;
using System.Data;
using System.Linq;
using System.Reflection;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Kontenplan-Berichte über den Bilanz-Büchern (BalanceSheetReportTests: Aktiven mit Kasse und Bank, Passiven mit
	/// Kreditoren und Eigenkapital, Eröffnungssalden 5000, Kasse an Bank 800 am 10.2., Bank an Kreditoren 1200 am 5.3.): der
	/// Kontenplan (COA, TzCOAReport) und der technische Kontenplan (COA_TECHNICAL) über den Befehl des Clients; der
	/// Kontenplan mit Perioden (COA_PERIODS, Lizenzgruppe Berichtswesen) wird unter der Demo-Lizenz abgewiesen, sein Code
	/// läuft hinter der Prüfung im Prozess.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ChartOfAccountsReportTests
	{
		readonly TzServerFixture fixture;
		public ChartOfAccountsReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		static string Code(DataRow r) => ((string)r["code"]).Trim();

		[Fact]
		public void ChartOfAccountsPrintsTheTreeAndThePeriodsReportIsRefusedByTheLicenceButRunsBehindIt()
		{
			using (BalanceSheetReportTests.Books books = new BalanceSheetReportTests(fixture).CreateBooks("Kontenplan AG", "KP"))
			{
				TzNetClient c = books.Client;
				Open(c);
				Guid coa = VatReportTests.Report(c, books.ClientID, TzReportType.COA, "Kontenplan");
				Guid technical = VatReportTests.Report(c, books.ClientID, TzReportType.COA_TECHNICAL, "Technischer Kontenplan");
				Guid periods = VatReportTests.Report(c, books.ClientID, TzReportType.COA_PERIODS, "Kontenplan mit Perioden");
				Done(c);
				var filter = new TzReportFilter_Coa(-1, string.Empty) { CoaFID = books.Coa, DateFrom = new DateTime(2025, 1, 1), DateUntil = new DateTime(2025, 12, 31) };

				// der Baum: Gruppen als Titel und Summe, darin die Konten mit Namen; ohne Beträge
				DataRow[] tree = GeneralLedgerReportTests.Print(c, coa, filter).Tables["_Report_COATreeView"].Rows.Cast<DataRow>().ToArray();
				Assert.Equal(new[] { "A", "1000", "1020", "A", "P", "2000", "2800", "P" }, tree.Select(Code));
				Assert.Equal("Bank", ((string)tree.Single(r => Code(r) == "1020")["name"]).Trim());
				Assert.Equal(new[] { "group", "account", "account", "group" }, tree.Take(4).Select(r => (string)r["typeName"]));

				// der technische Kontenplan: je Konto Kontoart und Eröffnungssaldo
				DataRow[] accounts = GeneralLedgerReportTests.Print(c, technical, filter).Tables["_Report_COATreeView"].Rows.Cast<DataRow>()
					.Where(r => (string)r["typeName"] == "account").ToArray();
				Assert.Equal(new[] { "1000 1 0", "1020 1 5000", "2000 2 0", "2800 2 5000" },
					accounts.Select(r => Code(r) + " " + r["accTypeFID"] + " " + Convert.ToDecimal(r["startingBalance"]).ToString("0")));

				// die Perioden: die Lizenz weist den Bericht ab
				using (TzQuery answer = AskWithFiles(c, TzCommand.CMD_REPORT_EXPORT_FILE, PeriodsQuery(periods, books.Coa)))
					Assert.Equal(TzCommandError.ActionNotLicensed, answer.Result);

				// hinter der Prüfung: Saldo bis Ende Februar, Bewegung im März (ohne Saldovortrag), Saldo des Jahres
				Type reportType = typeof(TzNetClient).Assembly.GetType("JalraRex.TzCOAPeriodsReprot");
				object report = Activator.CreateInstance(reportType, true);
				BindingFlags internals = BindingFlags.Instance | BindingFlags.NonPublic;
				Open(c);
				try
				{
					Assert.Equal(TzCommandError.OK, reportType.GetMethod("GetFilter", internals).Invoke(report, new object[] { c, PeriodsQuery(periods, books.Coa).Tables["ReportFilter"] }));
					Assert.Equal(TzCommandError.OK, reportType.GetMethod("GetDataMember", internals).Invoke(report, new object[] { c }));
				}
				finally
				{
					Done(c);
				}
				DataRow[] rows = ((DataTable)reportType.GetProperty("DataMember", internals).GetValue(report)).Rows.Cast<DataRow>().ToArray();
				string Periods(string code) => string.Join(" ", Enumerable.Range(1, 3).Select(i => rows.Where(r => Code(r) == code)
					.Select(r => Convert.ToDecimal(r["balance" + i])).Distinct().Single().ToString("0")));
				Assert.Equal("4200 1200 5400", Periods("1020"));
				Assert.Equal("800 0 800", Periods("1000"));
				Assert.Equal("5000 1200 6200", Periods("A"));
				Assert.Equal("0 1200 1200", Periods("2000"));
			}
		}

		// Filter der Perioden (TzCOAPeriodsReportFilterInfo wie 015 TzReportCOAPeriodsPropertiesControl): Jahresbeginn bis
		// Ende Februar, der März ohne Saldovortrag, das ganze Jahr; im Kontenplan der Bücher
		static DataSet PeriodsQuery(Guid report, int coa)
		{
			var filter = new TzCOAPeriodsReportFilterInfo();
			filter["coaFID"].Value = coa;
			filter["dateFrom1"].Value = new DateTime(2025, 1, 1);
			filter["dateUntil1"].Value = new DateTime(2025, 2, 28);
			filter["dateFrom2"].Value = new DateTime(2025, 3, 1);
			filter["dateUntil2"].Value = new DateTime(2025, 3, 31);
			filter["isBalanceCF2"].Value = false;
			filter["dateFrom3"].Value = new DateTime(2025, 1, 1);
			filter["dateUntil3"].Value = new DateTime(2025, 12, 31);
			DataTable dtFilter = filter.CreateDataTable("ReportFilter");
			dtFilter.Rows.Add(filter.Export(dtFilter));
			return BalanceSheetReportTests.ReportQuery(report, dtFilter);
		}
	}
}
