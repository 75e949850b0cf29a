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
	/// Die Stammdaten-, Partei-, Mandanten- und Dokumentberichte aus den Daten des Tests: Druck über den Befehl des
	/// Clients (CMD_REPORT_EXPORT_FILE, der List &amp; Label-Stand-in schreibt die Berichtsdaten als XML), in-process auf einem
	/// TzNetClient des im Test gestarteten TzServer; Stammdaten und Parteien legt der Test über SQL an.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class MasterDataReportTests
	{
		readonly TzServerFixture fixture;
		public MasterDataReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public int ClientID;
			public void Dispose() => Client.Close();
		}

		// Mandant mit Geschäftsjahr 2025, als aktueller Mandant gewählt; die Daten schreibt der Test in einer Sitzung des Mandanten
		Books Open(string name, string code)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);
			books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));
			CommandSession.Open(books.Client);
			return books;
		}

		// Druck wie 024 TzClientManager.PrintReport(Filter): die genannten Tabellen der Berichtsdaten
		static DataTable[] Print(Books books, Guid report, DataTable filter, params string[] tables)
		{
			DataSet printed = BalanceSheetReportTests.Printed(books.Client, BalanceSheetReportTests.ReportQuery(report, filter));
			return tables.Select(t => Assert.IsType<DataTable>(printed.Tables["_Report_" + t])).ToArray();
		}

		static Guid Report(Books books, TzReportType type) => VatReportTests.Report(books.Client, books.ClientID, type, type.ToString());

		static string[] Column(DataTable table, string column) =>
			table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column]).Trim()).ToArray();

		[Fact]
		public void MasterDataReportsListTheCodesRatesAndTermsOfTheClient()
		{
			using (Books books = Open("Stammdaten Bericht AG", "SB"))
			{
				TzNetClient c = books.Client;
				int cl = books.ClientID;
				// MWST-Codes mit ihrem Satz in der Periode des Mandanten (Umsatzsteuer, Vorsteuer)
				int period = Convert.ToInt32(Scalar(c, $"SELECT [vatPeriodID] FROM [VATPeriod] WHERE [clientFID] = {cl}"));
				foreach (var (code, percent, isInput) in new[] { ("USt", 8.1m, 0), ("VSt", 2.6m, 1) })
				{
					int vat = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl}, '{code}', '{code} Satz', 0)");
					Scalar(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({vat}, {period}, {isInput}, {percent}, 100)");
				}
				Insert(c, "INSERT INTO [ZipCode] ([country], [zip], [city]) VALUES ('CH', '3999', 'Berichtsdorf')");
				Insert(c, $"INSERT INTO [Partner] ([clientFID], [name], [description], [participation], [partType]) VALUES ({cl}, 'Meier', 'Teilhaber', 40, 0)");
				int term = Insert(c, $"INSERT INTO [PayTerm] ([clientFID], [code], [description], [dueDays]) VALUES ({cl}, 'T30', '30 Tage netto', 30)");
				Insert(c, $"INSERT INTO [PayTermDetail] ([payTermFID], [discount], [withinDays]) VALUES ({term}, 2, 10)");
				Insert(c, $"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({cl}, 2, 20, 30)");
				Insert(c, $"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({cl}, 1, 10, 0)");
				int interest = Insert(c, $"INSERT INTO [Interest] ([clientFID], [name]) VALUES ({cl}, 'Kontokorrent')");
				Insert(c, $"INSERT INTO [InterestRate] ([interestFID], [debitInterest], [creditInterest], [fromDate]) VALUES ({interest}, 5, 0.5, '2025-01-01')");
				var reports = new[] { TzReportType.MD_VAT_CODE, TzReportType.MD_ZIP_CODE, TzReportType.MD_PARTNER, TzReportType.MD_PAYMENT_TERM,
					TzReportType.MD_REMINDER_FEE, TzReportType.MD_INTEREST_RATE }.ToDictionary(t => t, t => Report(books, t));
				CommandSession.Done(c);

				DataTable vats = Print(books, reports[TzReportType.MD_VAT_CODE], null, "VAT")[0];
				Assert.Equal(new[] { "USt", "VSt" }, Column(vats, "code").OrderBy(x => x));
				DataRow input = vats.Rows.Cast<DataRow>().Single(r => (string)r["code"] == "VSt");
				Assert.Equal(2.6m, Convert.ToDecimal(input["rate"]));
				Assert.True(Convert.ToBoolean(input["isInputTax"]));

				// PLZ gehören keinem Mandanten
				DataTable zips = Print(books, reports[TzReportType.MD_ZIP_CODE], null, "ZipCode")[0];
				Assert.Equal("Berichtsdorf", (string)zips.Rows.Cast<DataRow>().Single(r => (string)r["zip"] == "3999")["city"]);

				DataRow partner = Print(books, reports[TzReportType.MD_PARTNER], null, "Partner")[0].Rows.Cast<DataRow>().Single();
				Assert.Equal(("Meier", 40m), ((string)partner["name"], Convert.ToDecimal(partner["participation"])));

				// die Zahlungsbedingung mit ihren Skontostufen, verbunden über payTermRel
				DataTable[] terms = Print(books, reports[TzReportType.MD_PAYMENT_TERM], null, "PayTerm", "PayTermDetail", "Relation");
				DataRow payTerm = terms[0].Rows.Cast<DataRow>().Single();
				Assert.Equal(("T30", 30), ((string)payTerm["code"], Convert.ToInt32(payTerm["dueDays"])));
				DataRow detail = terms[1].Rows.Cast<DataRow>().Single();
				Assert.Equal((payTerm["payTermRel"], 2m, 10), (detail["payTermRel"], Convert.ToDecimal(detail["discount"]), Convert.ToInt32(detail["withinDays"])));
				Assert.Equal(new[] { "PayTerm", "PayTermDetail" }, new[] { (string)terms[2].Rows[0]["parentTable"], (string)terms[2].Rows[0]["childTable"] });

				DataTable fees = Print(books, reports[TzReportType.MD_REMINDER_FEE], null, "ReminderFee")[0];
				Assert.Equal(new[] { ("1", 0m), ("2", 30m) }, fees.Rows.Cast<DataRow>().Select(r => (Convert.ToString(r["dayorder"]), Convert.ToDecimal(r["fee"]))).OrderBy(x => x.Item1));

				DataRow rate = Print(books, reports[TzReportType.MD_INTEREST_RATE], null, "Interest")[0].Rows.Cast<DataRow>().Single();
				Assert.Equal(("Kontokorrent", 5m, 0.5m), ((string)rate["name"], Convert.ToDecimal(rate["debitInterest"]), Convert.ToDecimal(rate["creditInterest"])));
			}
		}

		[Fact]
		public void PartyReportsListTheClientsPartiesByTheirRole()
		{
			using (Books books = Open("Parteien Bericht AG", "PB"))
			{
				TzNetClient c = books.Client;
				int cl = books.ClientID;
				int customer = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city], [address1], [address2]) " +
					$"VALUES ({cl}, 100, 'Kunde', 'Kunde AG', '3000', 'Bern', 'Weg 1', 'Postfach 7')");
				int supplier = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city], [address1]) " +
					$"VALUES ({cl}, 101, 'Lieferant', 'Lieferant AG', '8000', 'Zürich', 'Gasse 2')");
				Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city]) VALUES ({cl}, 102, 'Privat', 'Privat Person', '9000', 'St. Gallen')");
				Insert(c, $"INSERT INTO [Debtor] ([partyFID], [noReminders], [maxReminderLevel]) VALUES ({customer}, 0, 0)");
				Insert(c, $"INSERT INTO [Creditor] ([partyFID]) VALUES ({supplier})");
				// die Kontaktperson der Partei (Rolle 1)
				Insert(c, $"INSERT INTO [Person] ([partyFID], [personRoleFID], [firstName], [lastName]) VALUES ({customer}, {(int)TzPersonRole.PartyPerson}, 'Hans', 'Muster')");
				var reports = new[] { TzReportType.PARTY_ADDRESS_LIST, TzReportType.PARTY_ADDRESS_LABELS, TzReportType.PARTY_DEBTORS,
					TzReportType.PARTY_CREDITORS, TzReportType.CLIENTS }.ToDictionary(t => t, t => Report(books, t));
				CommandSession.Done(c);

				// die Adressliste: alle Parteien des Mandanten, die Kontaktperson über partyRel an ihrer Partei
				DataTable[] list = Print(books, reports[TzReportType.PARTY_ADDRESS_LIST], null, "Party", "PartyPerson", "Debtor", "Creditor");
				Assert.Equal(new[] { "Kunde AG", "Lieferant AG", "Privat Person" }, Column(list[0], "name").OrderBy(x => x));
				DataRow person = list[1].Rows.Cast<DataRow>().Single();
				Assert.Equal((customer, "Hans", "Muster"), ((int)person["partyRel"], (string)person["firstName"], (string)person["lastName"]));
				Assert.Equal(new[] { customer }, list[2].Rows.Cast<DataRow>().Select(r => (int)r["partyRel"]));
				Assert.Equal(new[] { supplier }, list[3].Rows.Cast<DataRow>().Select(r => (int)r["partyRel"]));

				DataTable labels = Print(books, reports[TzReportType.PARTY_ADDRESS_LABELS], null, "Party")[0];
				DataRow label = labels.Rows.Cast<DataRow>().Single(r => (int)r["partyID"] == customer);
				Assert.Equal(new[] { "Weg 1", "Postfach 7", "3000", "Bern" }, new[] { "address1", "address2", "zip", "city" }.Select(x => (string)label[x]));
				Assert.Equal(3, labels.Rows.Count);

				// die Debitoren- und die Kreditorenliste: nur die Parteien der Rolle, mit ihrem Debitor bzw. Kreditor
				DataTable[] debtors = Print(books, reports[TzReportType.PARTY_DEBTORS], null, "Party", "Debtor", "Creditor");
				Assert.Equal(new[] { "Kunde AG" }, Column(debtors[0], "name"));
				Assert.Equal(new[] { customer }, debtors[1].Rows.Cast<DataRow>().Select(r => (int)r["partyRel"]));
				Assert.Empty(debtors[2].Rows);
				DataTable[] creditors = Print(books, reports[TzReportType.PARTY_CREDITORS], null, "Party", "Debtor", "Creditor");
				Assert.Equal(new[] { "Lieferant AG" }, Column(creditors[0], "name"));
				Assert.Empty(creditors[1].Rows);
				Assert.Equal(new[] { supplier }, creditors[2].Rows.Cast<DataRow>().Select(r => (int)r["partyRel"]));

				// die Mandanten des Benutzers
				Assert.Contains("Parteien Bericht AG", Column(Print(books, reports[TzReportType.CLIENTS], null, "Clients")[0], "name"));
			}
		}

		// Beleg und Zeile, wie der Server sie schreibt (Rechnung: die erste Zeile ist die der Partei, ihr Beleg hat die ID der Rechnung)
		static Guid Transaction(TzNetClient c, int fiscalYear, int num, DateTime date, TzTransactionType type, Guid? id = null)
		{
			Guid t = id ?? Guid.NewGuid();
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [docNum], [docDate], [modifyDate], [isConfirmed], [isDeleted]) " +
				"VALUES (@t, @fy, @type, @num, @date, @date, 1, 0)", new SqlParameter("@t", t), new SqlParameter("@fy", fiscalYear),
				new SqlParameter("@type", (int)type), new SqlParameter("@num", num), new SqlParameter("@date", date));
			return t;
		}

		static void Line(TzNetClient c, Guid transaction, Guid? invoice, int account, int contra, TzPostingType type, decimal amount, decimal vat, bool isDebit, int index) =>
			Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [contraAccountFID], [costCenterFID], [vatFID], [vatAccountFID], " +
				"[postingTypeFID], [amount], [fcAmount], [exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [isDebit], [isInclusive], [isInvisible], [postingIndex]) " +
				"VALUES (@p, @t, @i, @acc, @contra, -1, -1, -1, @type, @amount, @amount, 1, @vat, @vat, 8.1, 100, 'Holz', @debit, 0, 0, @index)",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@i", (object)invoice ?? DBNull.Value),
				new SqlParameter("@acc", account), new SqlParameter("@contra", contra), new SqlParameter("@type", (int)type), new SqlParameter("@amount", amount),
				new SqlParameter("@vat", vat), new SqlParameter("@debit", isDebit), new SqlParameter("@index", index));

		[Fact]
		public void DebtorStatementRunsTheBalanceOfTheInvoicesAndPaymentsAndTheTurnoverSumsTheRevenue()
		{
			using (Books books = Open("Kontoauszug Bericht AG", "KB"))
			{
				TzNetClient c = books.Client;
				int cl = books.ClientID;
				int fy = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
				int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
				int debtors = Insert(c, $"INSERT INTO [Account] ([currencyFID], [accTypeFID]) VALUES ({chf}, 1)");
				int revenue = Insert(c, $"INSERT INTO [Account] ([currencyFID], [accTypeFID]) VALUES ({chf}, 4)");
				int bank = Insert(c, $"INSERT INTO [Account] ([currencyFID], [accTypeFID]) VALUES ({chf}, 1)");
				int customer = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'Kunde', 'Kunde AG')");
				int payMethod = Insert(c, $"INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) VALUES ({customer}, 1, {debtors}, 2, '', 'Kunde AG')");
				Insert(c, $"INSERT INTO [Debtor] ([partyFID], [accountFID], [payMethodFID], [noReminders], [isInactiv], [maxReminderLevel]) VALUES ({customer}, {debtors}, {payMethod}, 0, 0, 0)");
				// zwei Rechnungen (1081 im Februar, 540.50 im Mai, je mit 8.1 % MWST auf dem Ertrag) und eine Zahlung von 500 im März
				Guid first = Guid.Empty;
				foreach (var (num, date, total) in new[] { (1, new DateTime(2025, 2, 10), 1081m), (2, new DateTime(2025, 5, 10), 540.5m) })
				{
					Guid invoice = Transaction(c, fy, num, date, TzTransactionType.Invoice);
					Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [payTermFID], [payMethodFID], [vatFID], [invoiceNum], [invoiceDate], " +
						"[dueDate], [totalAmount], [totalAmountFC], [exchangeRate], [isDeleted], [paymentAccountFID]) VALUES (@i, @cl, @party, 2, -1, @pm, -1, @num, @date, @date, @total, @total, 1, 0, -1)",
						new SqlParameter("@i", invoice), new SqlParameter("@cl", cl), new SqlParameter("@party", customer), new SqlParameter("@pm", payMethod),
						new SqlParameter("@num", num), new SqlParameter("@date", date), new SqlParameter("@total", total));
					decimal net = Math.Round(total / 1.081m, 2);
					Line(c, invoice, invoice, debtors, revenue, TzPostingType.Invoice, total, 0, true, 1);
					Line(c, invoice, invoice, revenue, debtors, TzPostingType.Invoice, net, total - net, false, 2);
					if (num == 1) first = invoice;
				}
				Guid payment = Transaction(c, fy, 10, new DateTime(2025, 3, 1), TzTransactionType.Payment);
				Line(c, payment, null, bank, debtors, TzPostingType.Payment, 500m, 0, true, 1);
				Line(c, payment, first, debtors, bank, TzPostingType.Payment, 500m, 0, false, 2);
				Guid statement = Report(books, TzReportType.DEBTOR_STATEMENT), turnover = Report(books, TzReportType.DEBTOR_TURNOVER);
				CommandSession.Done(c);

				// ab April: Vortrag 581 (1081 - 500), dann die Rechnung vom Mai
				var filter = new DataTable("ReportFilter");
				filter.Columns.Add("dateFrom", typeof(DateTime));
				filter.Columns.Add("dateUntil", typeof(DateTime));
				filter.Rows.Add(new DateTime(2025, 4, 1), new DateTime(2025, 12, 31));
				DataTable[] april = Print(books, statement, filter, "Party", "Posting");
				Assert.Equal((customer, "CHF"), ((int)april[0].Rows[0]["partyRel"], (string)april[0].Rows[0]["currencyCode"]));
				Assert.Equal(new[] { (true, 581m), (false, 1121.5m) },
					april[1].Rows.Cast<DataRow>().Select(r => (Convert.ToBoolean(r["isCFPosting"]), Convert.ToDecimal(r["balance"]))));

				// das ganze Jahr: Rechnung, Zahlung (im Haben), Rechnung
				DataTable year = Print(books, statement, null, "Posting")[0];
				Assert.Equal(new[] { (0m, 0m, 0m), (1081m, 0m, 1081m), (0m, 500m, 581m), (540.5m, 0m, 1121.5m) }, year.Rows.Cast<DataRow>()
					.Select(r => (Convert.ToDecimal(r["debitAmount"] is DBNull ? 0m : r["debitAmount"]), Convert.ToDecimal(r["creditAmount"] is DBNull ? 0m : r["creditAmount"]), Convert.ToDecimal(r["balance"]))));

				// der Umsatz je Ertragskonto im Geschäftsjahr: die Nettobeträge der beiden Rechnungen; die Rechnungen der Parteien
				// selbst liest die Demo-Lizenz nicht (Debitorenrechnungen), die Parteien bleiben ohne Umsatz weg
				DataTable[] sales = Print(books, turnover, null, "AccountRecap", "Party");
				DataRow recap = sales[0].Rows.Cast<DataRow>().Single();
				Assert.Equal(("CHF", 1500m), ((string)recap["currencyCode"], Convert.ToDecimal(recap["amountFirstPeriod"])));
				Assert.Empty(sales[1].Rows);
			}
		}

		[Fact]
		public void DocumentReportPrintsTheDocumentOfItsFilter()
		{
			using (Books books = Open("Dokument Bericht AG", "DB"))
			{
				Guid report = Report(books, TzReportType.DOCUMENT);
				CommandSession.Done(books.Client);

				// das Dokument steht im Filter (Pfad oder Bild, als Verweis); die Daten sind leer
				var filter = new DataTable("ReportFilter");
				filter.Columns.Add("filePath", typeof(string));
				filter.Columns.Add("isLink", typeof(bool));
				filter.Rows.Add("/ablage/beleg-4711.pdf", true);
				DataTable[] printed = Print(books, report, filter, "ReportFilter", "Empty");
				DataRow row = printed[0].Rows.Cast<DataRow>().Single();
				Assert.Equal(("/ablage/beleg-4711.pdf", true), ((string)row["filePath"], Convert.ToBoolean(row["isLink"])));
				Assert.Empty(printed[1].Rows);
			}
		}
	}
}
