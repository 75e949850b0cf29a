using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Journal und Konten: das Buchungsjournal (GL_TRANSACTION_LIST, TzTransactionListReport), das Belegprotokoll
	/// (GL_TRANSACTION_LOG, TzTransactionLogReport) und die Kontoauszüge
	/// (GL_ACCOUNT_STATEMENTS, TzAccountStatementReport) aus den Buchungen der Bilanz-Bücher (BalanceSheetReportTests:
	/// Bank mit Eröffnungssaldo 5000, Kasse an Bank 800 am 10.2., Bank an Kreditoren 1200 am 5.3.), gedruckt über den Befehl
	/// des Clients (CMD_REPORT_EXPORT_FILE, der List &amp; Label-Stand-in schreibt die Berichtsdaten als XML) mit den
	/// Filtern von 024 (TzReportFilter_TransactionList, TzReportFilter_AccountStatement).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class GeneralLedgerReportTests
	{
		readonly TzServerFixture fixture;
		public GeneralLedgerReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		// Druck wie 024 TzClientManager.PrintReportFilter: Bericht, Ausgabeziel XML, Filter
		internal static DataSet Print(TzNetClient c, Guid report, TzReportFilter_Base filter) =>
			BalanceSheetReportTests.Printed(c, BalanceSheetReportTests.ReportQuery(report, filter.GetReportFilter()));

		static DataRow[] Rows(DataSet printed, string table) => printed.Tables["_Report_" + table].Rows.Cast<DataRow>().ToArray();

		[Fact]
		public void JournalListsThePostingsOfThePeriodAndTheStatementRunsTheBalanceOfEachAccount()
		{
			using (BalanceSheetReportTests.Books books = new BalanceSheetReportTests(fixture).CreateBooks("Journal AG", "JO"))
			{
				TzNetClient c = books.Client;
				Open(c);
				Guid journal = VatReportTests.Report(c, books.ClientID, TzReportType.GL_TRANSACTION_LIST, "Journal");
				Guid statement = VatReportTests.Report(c, books.ClientID, TzReportType.GL_ACCOUNT_STATEMENTS, "Kontoauszug");
				Done(c);
				DateTime yearStart = new DateTime(2025, 1, 1), yearEnd = new DateTime(2025, 12, 31), march = new DateTime(2025, 3, 1);

				// das Journal des Jahres: die vier Buchungen der zwei Belege, mit Konto, Betrag und Seite
				DataRow[] year = Rows(Print(c, journal, new TzReportFilter_TransactionList(-1, string.Empty) { DateFrom = yearStart, DateUntil = yearEnd }), "Posting");
				Assert.Equal(new[] { "1000 800.0000 True", "1020 800.0000 False", "1020 1200.0000 True", "2000 1200.0000 False" },
					year.OrderBy(r => (DateTime)r["docDate"]).ThenBy(r => ((string)r["accountCode"]).Trim())
						.Select(r => ((string)r["accountCode"]).Trim() + " " + r["amount"] + " " + r["isDebit"]));
				// ab März nur der Beleg vom 5.3.
				DataRow[] fromMarch = Rows(Print(c, journal, new TzReportFilter_TransactionList(-1, string.Empty) { DateFrom = march, DateUntil = yearEnd }), "Posting");
				Assert.Equal(new[] { 1200m, 1200m }, fromMarch.Select(r => Convert.ToDecimal(r["amount"])));

				// der Auszug der Bank: Saldovortrag 5000, Kasse 800 im Haben, Kreditoren 1200 im Soll, laufender Saldo
				var filter = new TzReportFilter_AccountStatement(-1, string.Empty)
				{
					DateFrom = yearStart, DateUntil = yearEnd, AccCodeFrom = TzUtils.SerializeStrings(new[] { "1020" }), AccCodeTo = TzUtils.SerializeStrings(new[] { "1020" })
				};
				DataRow[] bank = Rows(Print(c, statement, filter), "Posting");
				Assert.Equal(new[] { "True 0 0 5000", "False 0 800 4200", "False 1200 0 5400" },
					bank.Select(r => r["isCFPosting"] + " " + Convert.ToDecimal(r["debitAmount"]).ToString("0") + " " +
						Convert.ToDecimal(r["creditAmount"]).ToString("0") + " " + Convert.ToDecimal(r["balance"]).ToString("0")));
				Assert.All(bank, r => Assert.Equal("1020", ((string)r["accountCode"]).Trim()));
				Assert.Equal(BalanceSheetReportTests.PostedBalance(c, books.Bank, yearEnd), Convert.ToDecimal(bank.Last()["balance"]));

				// ab März: der Saldovortrag enthält die Buchung vom Februar; alle Konten, ohne leere
				filter.DateFrom = march;
				filter.AccCodeFrom = filter.AccCodeTo = string.Empty;
				DataRow[] all = Rows(Print(c, statement, filter), "Posting");
				Assert.Equal(BalanceSheetReportTests.PostedBalance(c, books.Bank, march.AddDays(-1)), Convert.ToDecimal(all.Single(r => (bool)r["isCFPosting"] && ((string)r["accountCode"]).Trim() == "1020")["balance"]));
				Assert.Equal(new[] { "1000", "1020", "1020", "2000", "2000", "2800" }, all.Select(r => ((string)r["accountCode"]).Trim()));
				Assert.Equal(-1200m, Convert.ToDecimal(all.Last(r => ((string)r["accountCode"]).Trim() == "2000")["balance"]));
			}
		}

		[Fact]
		public void TransactionLogListsTheDocumentsOfTheYearAlsoOneWithoutPostings()
		{
			using (BalanceSheetReportTests.Books books = new BalanceSheetReportTests(fixture).CreateBooks("Belegprotokoll AG", "BP"))
			{
				TzNetClient c = books.Client;
				Open(c);
				Guid log = VatReportTests.Report(c, books.ClientID, TzReportType.GL_TRANSACTION_LOG, "Belegprotokoll");
				// ein Beleg ohne Buchungen
				Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [docNum], [docDate], [modifyDate], [isConfirmed], [isDeleted]) " +
					$"SELECT @t, [fiscalYearID], 1, 99, '2025-04-01', '2025-04-01', 1, 0 FROM [FiscalYear] WHERE [clientFID] = {books.ClientID}",
					new SqlParameter("@t", Guid.NewGuid()));
				Done(c);

				// die Belege mit ihrem Betrag (Summe der Soll-Buchungen), der ohne Buchungen ohne Betrag
				DataRow[] rows = Rows(BalanceSheetReportTests.Printed(c, BalanceSheetReportTests.ReportQuery(log, ManagementReportTests.Filter(
					("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)), ("showOnlyModified", false)))), "Transaction");
				Assert.Equal(new[] { "800", "1200", "" }, rows.OrderBy(r => (int)r["docNum"]).Select(r => r["amount"] is DBNull ? "" : Convert.ToDecimal(r["amount"]).ToString("0")));
			}
		}
	}
}
