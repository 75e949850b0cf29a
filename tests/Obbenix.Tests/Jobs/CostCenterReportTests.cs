using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;
using Books = Obbenix.Tests.Server.BalanceSheetReportTests.Books;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Kostenstellen und Projekte: die Kostenstellen-Spalten des Kontenplans (TzCostCenterReport über TzCOABaseReport) und die
	/// Auszüge der Kostenstellen und Projekte (TzCostCenterStatementReport, TzProjectStatementReport) aus Belegen mit
	/// Kostenstellen, in den Büchern der Bilanz (BalanceSheetReportTests); gedruckt über CMD_REPORT_EXPORT_FILE (XML).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class CostCenterReportTests
	{
		readonly TzServerFixture fixture;
		public CostCenterReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		static int CostCenter(TzNetClient c, int client, string code, string name, bool isProject) =>
			Insert(c, "INSERT INTO [CostCenter] ([clientFID], [code], [name], [isProject], [isGroup], [isInactive], [groupFID], [parentFID]) " +
				"VALUES (@cl, @code, @name, @project, 0, 0, 0, 0)",
				new SqlParameter("@cl", client), new SqlParameter("@code", code), new SqlParameter("@name", name), new SqlParameter("@project", isProject));

		// Druck wie 024 TzClientManager.PrintReport mit den Werten des Filters (die übrigen gibt der Server vor): die Berichtsdaten
		internal static DataSet Printed(Books books, Guid report, params (string column, object value)[] filter) =>
			BalanceSheetReportTests.Printed(books.Client, BalanceSheetReportTests.ReportQuery(report, ManagementReportTests.Filter(filter)));

		static DataRow Row(DataSet printed, string table, string column, string code) =>
			printed.Tables[table].Rows.Cast<DataRow>().First(r => ((string)r[column]).Trim() == code);

		[Fact]
		public void CostCenterColumnsAndStatementsShowTheAmountsPostedOnEachCostCenter()
		{
			using (Books books = new BalanceSheetReportTests(fixture).CreateBooks("Kostenstellen Bericht AG", "KB"))
			{
				// K1 und K2, die Methode K3 (verteilt die Hälfte auf K1) und das Projekt P1
				TzNetClient c = books.Client;
				CommandSession.Open(c);
				int k1 = CostCenter(c, books.ClientID, "K1", "Verwaltung", false);
				int k2 = CostCenter(c, books.ClientID, "K2", "Werkstatt", false);
				int k3 = CostCenter(c, books.ClientID, "K3", "Umlage", false);
				int p1 = CostCenter(c, books.ClientID, "P1", "Neubau", true);
				Scalar(c, $"INSERT INTO [CostCenterMethod] ([costCenterMasterFID], [costCenterChildFID], [percentage]) VALUES ({k3}, {k1}, 50)");
				Guid costCenters = VatReportTests.Report(c, books.ClientID, TzReportType.COSTCENTERS, "Kostenstellen");
				Guid statement = VatReportTests.Report(c, books.ClientID, TzReportType.GL_COST_CENTER_STATEMENT, "Kostenstellen-Auszug");
				Guid project = VatReportTests.Report(c, books.ClientID, TzReportType.GL_PROJECT_STATEMENT, "Projekt-Auszug");
				CommandSession.Done(c);

				// Kasse (K1) an Bank (K2) 150, Kasse (K3) an Bank (P1) 200, Kasse (K1) an Bank 40
				BalanceSheetReportTests.Post(c, new DateTime(2025, 4, 1), (books.Cash, 150m, true, k1), (books.Bank, 150m, false, k2));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 4, 2), (books.Cash, 200m, true, k3), (books.Bank, 200m, false, p1));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 5, 3), (books.Cash, 40m, true, k1), (books.Bank, 40m, false, -1));

				// die Spalten je Kostenstelle: K1 auf der Kasse 150 + 40 (die Methode K3 zählt hier nicht mit), K2 auf der Bank im Haben
				DataSet printed = Printed(books, costCenters, ("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)),
					("costCenter1", k1), ("costCenter2", k2));
				Assert.Equal(190m, Convert.ToDecimal(Row(printed, "_Report_COATreeView", "code", "1000")["costCenter1"]));
				Assert.Equal(-150m, Convert.ToDecimal(Row(printed, "_Report_COATreeView", "code", "1020")["costCenter2"]));
				Assert.Equal(0m, Convert.ToDecimal(Row(printed, "_Report_COATreeView", "code", "1020")["costCenter1"]));
				Assert.Equal(190m, Convert.ToDecimal(Row(printed, "_Report_COATreeView", "code", "A")["costCenter1"]));
				// mehrere Kostenstellen (hinter der Lizenzprüfung, Gruppe Reporting): K1 bis K2 als Spalte
				DataTable multi = ManagementReportTests.BehindTheCheck(c, TzReportType.MULTI_COSTCENTER, ManagementReportTests.Filter(
					("columnType1", (int)TzAmountReportColumnType.CostCenter), ("columnFrom1", "K1"), ("columnTo1", "K2")));
				Assert.Equal(190m, Convert.ToDecimal(multi.Rows.Cast<DataRow>().First(r => ((string)r["code"]).Trim() == "1000")["amount1"]));
				Assert.Equal(-150m, Convert.ToDecimal(multi.Rows.Cast<DataRow>().First(r => ((string)r["code"]).Trim() == "1020")["amount1"]));

				// Auszug: K1 mit seinen Buchungen und der Hälfte der Buchung auf K3, laufender Saldo; K2 im Haben; die Methode
				// selbst und das Projekt ohne eigenen Auszug
				printed = Printed(books, statement, ("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)));
				Assert.Equal(new[] { "K1", "K2" }, printed.Tables["_Report_CostCenter"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
				DataRow[] k1Postings = printed.Tables["_Report_Posting"].Select("costCenterRel = " + k1);
				Assert.Equal(new[] { 150m, 100m, 40m }, k1Postings.Select(r => Convert.ToDecimal(r["debitAmount"])));
				Assert.Equal(new[] { 150m, 250m, 290m }, k1Postings.Select(r => Convert.ToDecimal(r["balance"])));
				DataRow k2Posting = Assert.Single(printed.Tables["_Report_Posting"].Select("costCenterRel = " + k2));
				Assert.Equal(150m, Convert.ToDecimal(k2Posting["creditAmount"]));
				Assert.Equal(-150m, Convert.ToDecimal(k2Posting["balance"]));

				// Projekt-Auszug: nur das Projekt
				printed = Printed(books, project, ("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)));
				Assert.Equal("P1", ((string)Assert.Single(printed.Tables["_Report_CostCenter"].Rows.Cast<DataRow>())["code"]).Trim());
				Assert.Equal(-200m, Convert.ToDecimal(Assert.Single(printed.Tables["_Report_Posting"].Rows.Cast<DataRow>())["balance"]));

				// K1 inaktiv in der ersten Spalte: die Spalte danach (K2) zeigt ihren Betrag weiter
				CommandSession.Open(c);
				Scalar(c, $"UPDATE [CostCenter] SET [isInactive] = 1 WHERE [costcenterID] = {k1}");
				CommandSession.Done(c);
				printed = Printed(books, costCenters, ("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)),
					("costCenter1", k1), ("costCenter2", k2));
				Assert.Equal(-150m, Convert.ToDecimal(Row(printed, "_Report_COATreeView", "code", "1020")["costCenter2"]));
			}
		}

		[Fact]
		public void StatementStartsWithTheBalanceBeforeThePeriodAndWithoutDetailSumsEachAccount()
		{
			using (Books books = new BalanceSheetReportTests(fixture).CreateBooks("Kostenstellen Vortrag AG", "KV"))
			{
				TzNetClient c = books.Client;
				CommandSession.Open(c);
				int k1 = CostCenter(c, books.ClientID, "K1", "Verwaltung", false);
				int k2 = CostCenter(c, books.ClientID, "K2", "Werkstatt", false);
				int k3 = CostCenter(c, books.ClientID, "K3", "Umlage", false);
				Scalar(c, $"INSERT INTO [CostCenterMethod] ([costCenterMasterFID], [costCenterChildFID], [percentage]) VALUES ({k3}, {k1}, 50)");
				Guid statement = VatReportTests.Report(c, books.ClientID, TzReportType.GL_COST_CENTER_STATEMENT, "Kostenstellen-Auszug");
				CommandSession.Done(c);

				// vor April: K1 150 im Soll und 40 im Haben, K2 150 im Haben; ab April: K1 30 und K3 200 (die Hälfte für K1) im Soll
				BalanceSheetReportTests.Post(c, new DateTime(2025, 2, 1), (books.Cash, 150m, true, k1), (books.Bank, 150m, false, k2));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 2, 2), (books.Cash, 40m, false, k1), (books.Bank, 40m, true, -1));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 4, 1), (books.Cash, 30m, true, k1), (books.Bank, 30m, false, -1));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 4, 2), (books.Cash, 200m, true, k3), (books.Bank, 200m, false, -1));

				// der Saldo läuft ab dem Vortrag 110; K2 mit nur einem Vortrag bleibt im Auszug
				DataSet printed = Printed(books, statement, ("dateFrom", new DateTime(2025, 4, 1)), ("dateUntil", new DateTime(2025, 12, 31)));
				Assert.Equal(new[] { "K1", "K2" }, printed.Tables["_Report_CostCenter"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
				Assert.Equal(new[] { 140m, 240m }, printed.Tables["_Report_Posting"].Select("costCenterRel = " + k1).Select(r => Convert.ToDecimal(r["balance"])));

				// ohne Einzelbuchungen eine Zeile je Konto, mit dem Anteil der Methode
				printed = Printed(books, statement, ("dateFrom", new DateTime(2025, 4, 1)), ("dateUntil", new DateTime(2025, 12, 31)), ("withDetail", false));
				DataRow cash = Assert.Single(printed.Tables["_Report_Posting"].Select("costCenterRel = " + k1));
				Assert.Equal((130m, 240m), (Convert.ToDecimal(cash["debitAmount"]), Convert.ToDecimal(cash["balance"])));
			}
		}
	}
}
