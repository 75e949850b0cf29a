using System;
using System.Data;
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
	/// Die Kontenplan-Berichte mit Vorjahr (TzBalanceSheetWithPYReport, TzProfitLossWithPYReport ... über TzCOABaseReport):
	/// die Bücher der Bilanz (BalanceSheetReportTests) im Jahr 2025, dann das Jahr 2026 (CMD_FISCALYEAR_NEW, Salden
	/// vorgetragen) als aktuelles Jahr mit eigenen Belegen; gedruckt über CMD_REPORT_EXPORT_FILE (List &amp; Label-Stand-in, XML).
	/// Hinter der Lizenzprüfung (Reporting) die Berichte mit mehreren Beträgen und der Eigenkapitalnachweis.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PreviousYearReportTests
	{
		readonly TzServerFixture fixture;
		public PreviousYearReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		// das Jahr 2026 wie TzFormFiscalYear (Salden vorgetragen), als aktuelles Jahr der Sitzung gewählt (C_APPLY_FISCAL_YEAR)
		static void NextYear(TzNetClient c)
		{
			int year;
			using (TzQuery answer = Ask(c, TzCommand.NewFiscalYear, FiscalYearCommandTests.NewYearQuery(new DateTime(2026, 1, 1))))
			{
				Assert.True(answer.Result == TzCommandError.OK, BalanceSheetReportTests.ErrorText(answer));
				year = (int)answer.DS.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
			}
			var ds = new DataSet("DS");
			DataTable current = ds.Tables.Add("Current");
			current.Columns.Add("currFiscalYearFID", typeof(int));
			current.Columns.Add("currFiscalYearDateFrom", typeof(DateTime));
			current.Rows.Add(year, new DateTime(2026, 1, 1));
			using (TzQuery answer = Ask(c, TzCommand.C_APPLY_FISCAL_YEAR, ds))
				Assert.True(answer.Result == TzCommandError.OK, BalanceSheetReportTests.ErrorText(answer));
		}

		[Fact]
		public void BalanceSheetWithPreviousYearShowsTheBalancesOfBothYears()
		{
			using (Books books = new BalanceSheetReportTests(fixture).CreateBooks("Vorjahr AG", "VJ"))
			{
				TzNetClient c = books.Client;
				NextYear(c);
				// 2026: Bank an Kasse 300 (2.2.)
				BalanceSheetReportTests.Post(c, new DateTime(2026, 2, 2), (books.Bank, 300m, true), (books.Cash, 300m, false));
				CommandSession.Open(c);
				Guid report = VatReportTests.Report(c, books.ClientID, TzReportType.BALANCE_SHEET_WITH_PY, "Bilanz mit Vorjahr");
				CommandSession.Done(c);

				// 2026 mit den vorgetragenen Salden, daneben das Jahr 2025 (Kasse 800, Bank 5400)
				DataRow[] rows = BalanceSheetReportTests.Print(books, report, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));
				decimal Prev(string code) => Convert.ToDecimal(rows.First(r => ((string)r["code"]).Trim() == code)["prevBalance"]);
				Assert.Equal(BalanceSheetReportTests.PostedBalance(c, books.Cash, new DateTime(2026, 12, 31)), BalanceSheetReportTests.Balance(rows, "1000"));
				Assert.Equal(500m, BalanceSheetReportTests.Balance(rows, "1000"));
				Assert.Equal(5700m, BalanceSheetReportTests.Balance(rows, "1020"));
				Assert.Equal(BalanceSheetReportTests.PostedBalance(c, books.Cash, new DateTime(2025, 12, 31)), Prev("1000"));
				Assert.Equal(800m, Prev("1000"));
				Assert.Equal(5400m, Prev("1020"));
				Assert.Equal(6200m, Prev("A"));
				// die Passiven im Haben positiv, im Vorjahr wie im Jahr
				Assert.Equal(1200m, BalanceSheetReportTests.Balance(rows, "2000"));
				Assert.Equal(1200m, Prev("2000"));
				Assert.Equal(6200m, Prev("P"));

				// mehrere Beträge (hinter der Lizenzprüfung, Gruppe Reporting): der Saldo des Geschäftsjahrs (Joker "</</<" bis
				// ">/>/>") und eine Formel über ihm
				DataTable multi = ManagementReportTests.BehindTheCheck(c, TzReportType.MULTI_AMOUNT, ManagementReportTests.Filter(
					("columnType1", (int)TzAmountReportColumnType.Balance), ("columnType2", (int)TzAmountReportColumnType.NetAmountScript),
					("columnFormula2", "[1] - 500")));
				DataRow cash = multi.Rows.Cast<DataRow>().First(r => ((string)r["code"]).Trim() == "1000");
				Assert.Equal(500m, Convert.ToDecimal(cash["amount1"]));
				Assert.Equal(0m, Convert.ToDecimal(cash["amount2"]));

				// Eigenkapitalnachweis: Teilhaber Meier, sein Kapital die Gruppe KM (das Eigenkapital aus den Passiven dorthin gelegt),
				// sein Privat die Gruppe PM; 2026 Einlage Bank an Eigenkapital 2000, Bezug Privat an Kasse 300
				CommandSession.Open(c);
				int partner = Insert(c, $"INSERT INTO [Partner] ([clientFID], [name], [description], [participation], [partType]) VALUES ({books.ClientID}, 'Meier', 'Teilhaber', 100, 0)");
				int passiven = Convert.ToInt32(Scalar(c, $"SELECT [coaTreeViewID] FROM [COATreeView] WHERE [coaFID] = {books.Coa} AND [code] = 'P'"));
				int capitalGroup = BalanceSheetReportTests.Group(c, books, "KM", "Kapital Meier", true, passiven);
				int privateGroup = BalanceSheetReportTests.Group(c, books, "PM", "Privat Meier", true, capitalGroup);
				Scalar(c, $"UPDATE [COATreeView] SET [groupID] = {capitalGroup}, [parentID] = NULL WHERE [accountFID] = {books.Equity}");
				Scalar(c, $"INSERT INTO [Assignment] ([coaTreeViewFID], [capitalPartnerFID]) VALUES ({capitalGroup}, {partner})");
				Scalar(c, $"INSERT INTO [Assignment] ([coaTreeViewFID], [privatePartnerFID]) VALUES ({privateGroup}, {partner})");
				CommandSession.Done(c);
				int privat = BalanceSheetReportTests.NewAccount(c, "2850", "Privat Meier", TzAccountTypeEnum.Liabilities, 0m, "PM", true);
				BalanceSheetReportTests.Post(c, new DateTime(2026, 3, 3), (books.Bank, 2000m, true), (books.Equity, 2000m, false));
				BalanceSheetReportTests.Post(c, new DateTime(2026, 4, 4), (privat, 300m, true), (books.Cash, 300m, false));
				DataRow[] capital = ManagementReportTests.BehindTheCheck(c, TzReportType.CAPITAL_STATEMENT, ManagementReportTests.Filter(("partnerFID", partner)))
					.Rows.Cast<DataRow>().ToArray();
				// Kapital, Privat, dann das Eigenkapital (die Gruppe KM), im Haben positiv; daneben das Jahr 2025
				Assert.Equal(new[] { "2800", "2850", "KM" }, capital.Select(r => ((string)r["accountCode"]).Trim()));
				Assert.All(capital, r => Assert.Equal("Meier", ((string)r["name"]).Trim()));
				Assert.Equal(new[] { 7000m, -300m, 7000m }, capital.Select(r => Convert.ToDecimal(r["balance"])));
				Assert.Equal(new[] { 5000m, 0m, 5000m }, capital.Select(r => Convert.ToDecimal(r["prevBalance"])));
			}
		}
	}
}
