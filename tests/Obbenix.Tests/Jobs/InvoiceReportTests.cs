using System;
using System.Data;
using System.Data.SqlClient;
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
	/// Die Debitoren- und Kreditorenberichte (009 TzInvoiceBaseReport, TzPaymentBaseReport, TzOrderReportBase) und die Liste
	/// aller Rechnungen (CMD_INVOICES_LOAD, 024 LoadInvoices). Die Demo-Lizenz sperrt die Berichte (TzReportBase.GetAccessError)
	/// und das Lesen der Rechnungen und Zahlungen je Rolle (TzDBManager); Rechnungen und Zahlungen stehen so in der Datenbank,
	/// wie der Server sie schreibt (SQL über die Sitzung des Tests). Die Berichte laufen hinter der Prüfung: der Test ruft
	/// ihre Daten (GetDataMember) mit einem eigenen Datenbankzugriff ohne Lizenzprüfung, wie VatCalculatorTests.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceReportTests
	{
		readonly TzServerFixture fixture;
		public InvoiceReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public void Dispose() => Client.Close();
			public int ClientID, FiscalYear, Customer, Supplier, Account, BankAccount;
		}

		// Mandant mit Geschäftsjahr 2025, Franken, Bankkonto, ein Kunde (Debitor) und ein Lieferant (Kreditor)
		Books CreateBooks(string name, string code)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);
			books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));

			CommandSession.Open(books.Client);
			TzNetClient c = books.Client;
			int cl = books.ClientID;
			books.FiscalYear = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
			int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
			books.Account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
			books.BankAccount = Insert(c, $"INSERT INTO [BankAccount] ([clientFID], [accountFID], [name], [iban], [isInactive]) " +
				$"VALUES ({cl}, {books.Account}, 'Geschäftskonto', 'CH93 0076 2011 6238 5295 7', 0)");
			books.Customer = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [city]) VALUES ({cl}, 200, 'Kunde', 'Kunde Bau AG', 'Bern')");
			Insert(c, $"INSERT INTO [Debtor] ([partyFID], [noReminders], [maxReminderLevel]) VALUES ({books.Customer}, 0, 0)");
			books.Supplier = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [city]) VALUES ({cl}, 100, 'Muster', 'Muster Holz AG', 'Zürich')");
			Insert(c, $"INSERT INTO [Creditor] ([partyFID], [isInactiv]) VALUES ({books.Supplier}, 0)");
			return books;
		}

		// Rechnung mit ihrem Beleg (derselben ID)
		static Guid Invoice(Books books, TzPersonRole role, int num, DateTime date, DateTime due, decimal amount)
		{
			Guid id = Guid.NewGuid();
			TzNetClient c = books.Client;
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@t, @fy, @num, @date, 1, 0)",
				new SqlParameter("@t", id), new SqlParameter("@fy", books.FiscalYear), new SqlParameter("@num", num), new SqlParameter("@date", date));
			Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
				"[totalAmount], [totalAmountFC], [exchangeRate], [isAuthorized], [isDeleted]) VALUES (@id, @cl, @party, @role, @num, @date, @due, @amount, @amount, 1, 1, 0)",
				new SqlParameter("@id", id), new SqlParameter("@cl", books.ClientID), new SqlParameter("@role", (int)role),
				new SqlParameter("@party", role == TzPersonRole.CreditorPerson ? books.Supplier : books.Customer),
				new SqlParameter("@num", num), new SqlParameter("@date", date), new SqlParameter("@due", due), new SqlParameter("@amount", amount));
			return id;
		}

		// Zahlung (Beleg, Payment, beim Lauf PaymentRun) mit einer Buchung auf die Rechnung: bei Debitoren im Haben, bei Kreditoren im Soll
		static Guid Payment(Books books, TzPersonRole role, TzPaymentTransactionType type, int num, DateTime date, bool confirmed, Guid invoice, decimal amount)
		{
			Guid id = Guid.NewGuid();
			TzNetClient c = books.Client;
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@t, @fy, @num, @date, @conf, 0)",
				new SqlParameter("@t", id), new SqlParameter("@fy", books.FiscalYear), new SqlParameter("@num", num), new SqlParameter("@date", date),
				new SqlParameter("@conf", confirmed));
			Scalar(c, "INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) " +
				"VALUES (@t, @acc, @role, @party, @type, @amount, @amount, 1)", new SqlParameter("@t", id), new SqlParameter("@acc", books.Account),
				new SqlParameter("@role", (int)role), new SqlParameter("@party", type == TzPaymentTransactionType.PaymentRun ? -1 : role == TzPersonRole.CreditorPerson ? books.Supplier : books.Customer),
				new SqlParameter("@type", (int)type), new SqlParameter("@amount", amount));
			if (type == TzPaymentTransactionType.PaymentRun)
				Scalar(c, "INSERT INTO [PaymentRun] ([paymentRunID], [bankAccountFID], [valueDate], [isPrinted], [isSent], [isInFile], [isInstant]) VALUES (@t, @ba, @value, 0, 0, 0, 0)",
					new SqlParameter("@t", id), new SqlParameter("@ba", books.BankAccount), new SqlParameter("@value", date.AddDays(2)));
			Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
				"[vatAmount], [vatFcAmount], [isDebit], [postingIndex]) VALUES (@p, @t, @i, @acc, @type, @amount, @amount, 1, 0, 0, @debit, 0)",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", id), new SqlParameter("@i", invoice), new SqlParameter("@acc", books.Account),
				new SqlParameter("@type", (int)TzPostingType.Payment), new SqlParameter("@amount", amount), new SqlParameter("@debit", role == TzPersonRole.CreditorPerson));
			return id;
		}

		// der Bericht eines Typs, wie ihn der Server druckt (TzReportsManager.GetReportByType), mit seinem Vorgabefilter
		static object Report(Books books, TzReportType type)
		{
			object report = typeof(TzNetClient).Assembly.GetType("JalraRex.TzReportsManager")
				.GetMethod("GetReportByType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { type });
			Assert.Equal(TzCommandError.OK, (TzCommandError)report.GetType().GetMethod("CreateFilter", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(report, new object[] { books.Client }));
			return report;
		}

		static DataRow Filter(object report) =>
			((DataTable)report.GetType().GetProperty("ReportFilter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report)).Rows[0];

		// die Daten des Berichts hinter der Lizenzprüfung: über einen Datenbankzugriff des Tests ohne Lizenzprüfung
		static DataTable Data(Books books, object report)
		{
			var dbm = new TzDBManager(books.Client) { CheckLicense = false, AutoResetCheckLicense = false };
			MethodInfo get = report.GetType().GetMethod("GetDataMember", BindingFlags.Instance | BindingFlags.NonPublic, null,
				new[] { typeof(TzNetClient), typeof(TzDBManager) }, null);
			Assert.Equal(TzCommandError.OK, (TzCommandError)get.Invoke(report, new object[] { books.Client, dbm }));
			return (DataTable)report.GetType().GetProperty("DataMember", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);
		}

		static DataTable Out(Books books, string table) => books.Client.ds_out.Tables["_Report_" + table];

		[Fact]
		public void ReceivablesReportsShowTheOpenAmountsAndThePaymentsOfTheInvoices()
		{
			using (Books books = CreateBooks("Debitorenberichte AG", "DB"))
			{
				TzPersonRole debtor = TzPersonRole.DebtorPerson;
				Guid a = Invoice(books, debtor, 1, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), 1000m);
				Invoice(books, debtor, 2, new DateTime(2025, 3, 20), new DateTime(2025, 4, 25), 500m);
				Guid c = Invoice(books, debtor, 3, new DateTime(2025, 3, 5), new DateTime(2025, 4, 4), 200m);
				Payment(books, debtor, TzPaymentTransactionType.Manual, 10, new DateTime(2025, 3, 15), true, a, 300m);
				Payment(books, debtor, TzPaymentTransactionType.Manual, 11, new DateTime(2025, 3, 10), true, c, 200m);
				Guid printed = VatReportTests.Report(books.Client, books.ClientID, TzReportType.RECEIVABLES_OPEN_INVOICES, "Offene Posten");
				Done(books.Client);

				// gedruckt über den Befehl des Clients: die Demo-Lizenz verweigert den Bericht
				DataSet ds = BalanceSheetReportTests.ReportQuery(printed, null);
				using (TzQuery answer = AskWithFiles(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE, ds))
					Assert.Equal(TzCommandError.ActionNotLicensed, answer.Result);

				// hinter der Prüfung: offen am 31.3. sind die erste Rechnung nach der Teilzahlung und die zweite, die dritte ist bezahlt
				CommandSession.Open(books.Client);
				object open = Report(books, TzReportType.RECEIVABLES_OPEN_INVOICES);
				Filter(open)["reportDate"] = new DateTime(2025, 3, 31);
				Filter(open)["withDetails"] = true;
				DataTable invoices = Data(books, open);
				Assert.Equal(new[] { 1, 2 }, invoices.Rows.Cast<DataRow>().Select(r => (int)r["invoiceNum"]));
				Assert.Equal(new[] { 700m, 500m }, invoices.Rows.Cast<DataRow>().Select(r => (decimal)r["customBalance"]));
				Assert.Equal("Kunde Bau AG", ((string)invoices.Rows[0]["partyName"]).Trim());
				DataRow partial = Assert.Single(Out(books, "Posting").Rows.Cast<DataRow>());
				Assert.Equal(a, (Guid)partial["invoiceRel"]);
				Assert.Equal(300m, (decimal)partial["amount"]);

				// der Parteibereich 200 bis 200 schliesst seine Grenzen ein: der Kunde mit beiden offenen Rechnungen
				object range = Report(books, TzReportType.RECEIVABLES_OPEN_INVOICES);
				Filter(range)["reportDate"] = new DateTime(2025, 3, 31);
				Filter(range)["partyNumFrom"] = 200;
				Filter(range)["partyNumTo"] = 200;
				Assert.Equal(2, Data(books, range).Rows.Count);

				// nach Fälligkeit am 15.4.: die erste seit 15 Tagen fällig, die zweite in 10 Tagen
				object due = Report(books, TzReportType.RECEIVABLES_OPEN_INVOICES_DUE_DATE);
				Filter(due)["reportDate"] = new DateTime(2025, 4, 15);
				invoices = Data(books, due);
				Assert.Equal(700m, (decimal)invoices.Rows[0]["dueSince1"]);
				Assert.Equal(500m, (decimal)invoices.Rows[1]["dueWithin1"]);
				Assert.True(invoices.Rows[0].IsNull("dueSince2") && invoices.Rows[1].IsNull("dueSince1"));

				// Zahlungsjournal des März mit den bezahlten Rechnungen
				object journal = Report(books, TzReportType.RECEIVABLES_PAIMENT_JOURNAL);
				Filter(journal)["dateFrom"] = new DateTime(2025, 3, 1);
				Filter(journal)["dateUntil"] = new DateTime(2025, 3, 31);
				Filter(journal)["withDetails"] = true;
				DataTable payments = Data(books, journal);
				Assert.Equal(new[] { 200m, 300m }, payments.Rows.Cast<DataRow>().Select(r => (decimal)r["amount"]));
				Assert.Equal(new[] { 3, 1 }, Out(books, "PaymentDetail").Rows.Cast<DataRow>().OrderBy(r => (decimal)r["amount"]).Select(r => (int)r["invoiceNum"]));
			}
		}

		[Fact]
		public void PayablesReportsSeparateTheInvoiceOfThePaymentRunAndShowTheRunPerSupplier()
		{
			using (Books books = CreateBooks("Kreditorenberichte AG", "KB"))
			{
				TzPersonRole creditor = TzPersonRole.CreditorPerson;
				Guid d = Invoice(books, creditor, 1, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), 1081m);
				Invoice(books, creditor, 2, new DateTime(2025, 3, 10), new DateTime(2025, 4, 10), 400m);
				Guid run = Payment(books, creditor, TzPaymentTransactionType.PaymentRun, 20, new DateTime(2025, 3, 12), false, d, 1081m);

				// offen ohne die Rechnungen im (unbestätigten) Zahlungslauf: nur die zweite; mit ihnen beide
				object open = Report(books, TzReportType.PAYABLES_OPEN_INVOICES);
				Filter(open)["reportDate"] = new DateTime(2025, 3, 31);
				Assert.Equal(new[] { 2 }, Data(books, open).Rows.Cast<DataRow>().Select(r => (int)r["invoiceNum"]));
				Filter(open)["openStatus"] = (int)TzInvoiceSelectEnum.AlsoInPaymentRun;
				Assert.Equal(new[] { 1081m, 400m }, Data(books, open).Rows.Cast<DataRow>().Select(r => (decimal)r["customBalance"]));

				// der Zahlungslauf mit seiner Rechnung
				object runs = Report(books, TzReportType.PAYABLES_PAIMENT_RUN);
				Filter(runs)["withDetails"] = true;
				DataRow payment = Assert.Single(Data(books, runs).Rows.Cast<DataRow>());
				Assert.Equal(1081m, (decimal)payment["amount"]);
				Assert.Equal("Geschäftskonto", ((string)payment["bankAccountName"]).Trim());
				Assert.Equal(1, (int)Assert.Single(Out(books, "PaymentDetail").Rows.Cast<DataRow>())["invoiceNum"]);

				// das Avis an den Lieferanten: seine Zeile zum Lauf und die bezahlte Rechnung
				object advice = Report(books, TzReportType.PAYABLES_ADVICE_OF_SETTLEMENT);
				Filter(advice)["paymentFID"] = run;
				DataRow party = Assert.Single(Data(books, advice).Rows.Cast<DataRow>());
				Assert.Equal("Muster Holz AG", ((string)party["name"]).Trim());
				Assert.Equal(20, (int)party["paymentNum"]);
				DataRow paid = Assert.Single(Out(books, "PaymentPartyDetail").Rows.Cast<DataRow>());
				Assert.Equal(1081m, (decimal)paid["payAmount"]);
				Assert.Equal(books.Supplier, (int)paid["partyRel"]);
			}
		}

		// die Liste aller Rechnungen, wie 024 TzClientManager.LoadInvoices sie holt: ohne Rolle als Kriterium lässt die
		// Demo-Lizenz die Rechnungen beider Rollen lesen
		[Fact]
		public void LoadInvoicesListsTheSalesAndPurchaseInvoicesOfTheClient()
		{
			using (Books books = CreateBooks("Rechnungsliste AG", "RL"))
			{
				Invoice(books, TzPersonRole.DebtorPerson, 1, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), 1000m);
				Invoice(books, TzPersonRole.CreditorPerson, 2, new DateTime(2025, 3, 2), new DateTime(2025, 4, 1), 400m);
				Done(books.Client);

				using (TzQuery answer = Ask(books.Client, TzCommand.MD_TRX_Invoice_LOAD))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow[] rows = answer.DS.Tables["Invoice"].Rows.Cast<DataRow>().ToArray();
					Assert.Equal(new[] { 1, 2 }, rows.Select(r => (int)r["invoiceNum"]));
					Assert.Equal(new[] { "Kunde Bau AG", "Muster Holz AG" }, rows.Select(r => ((string)r["partyName"]).Trim()));
					Assert.Equal(new[] { (int)TzPersonRole.DebtorPerson, (int)TzPersonRole.CreditorPerson }, rows.Select(r => (int)r["personRoleFID"]));
					Assert.Equal(new[] { 1000m, 400m }, rows.Select(r => (decimal)r["totalAmount"]));
				}
			}
		}
	}
}
