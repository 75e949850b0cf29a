using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Rechnungen speichern (CMD_INVOICE_SAVE) und Kreditorenrechnung aus einem QR-Beleg (CMD_INVOICE_CREATE_FROM_QRBILL),
	/// im Prozess auf einem Server-Client. Die Demo-Lizenz sperrt das Schreiben der Rechnung (TzDBManager): eine gültige
	/// Rechnung kommt bis dorthin und wird von der Lizenz abgewiesen, eine ungültige vorher mit dem Fehler der Prüfung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceCommandTests
	{
		readonly TzServerFixture fixture;
		public InvoiceCommandTests(TzServerFixture fixture) { this.fixture = fixture; }

		const string QrIban = "CH4431999123000889012";
		// QR-Referenz mit Prüfziffer (Modulo 10 rekursiv)
		const string QrReference = "210000000003139471430009017";

		// Mandant mit Kunde (Zahlungsweg Einzahlung) und Lieferant (Zahlungsweg QR auf seine QR-IBAN)
		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public int Customer, Supplier, CustomerPayMethod, SupplierPayMethod;
			public void Dispose() => Client.Close();
		}

		Books CreateBooks(string name, string code)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);
			var ds = new DataSet("DS");
			var client = new TzDataRow(TzTable.Client);
			client[TzClientFilter.name].Value = name;
			client[TzClientFilter.code].Value = code;
			ds.Tables.Add(client.ExportToDataTable());
			var fy = new TzDataRow(TzTable.FiscalYear);
			fy[TzFiscalYearFilter.name].Value = "2025";
			fy[TzFiscalYearFilter.dateFrom].Value = new DateTime(2025, 1, 1);
			fy[TzFiscalYearFilter.dateUntil].Value = new DateTime(2025, 12, 31);
			fy[TzFiscalYearFilter.docdateFrom].Value = new DateTime(2025, 1, 1);
			fy[TzFiscalYearFilter.docdateUntil].Value = new DateTime(2025, 12, 31);
			ds.Tables.Add(fy.ExportToDataTable());
			Guid clientGuid;
			int cl;
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_CLIENT_NEW, ds))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				cl = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
			}
			ds = new DataSet("DS");
			ds.Tables.Add("Current").Columns.Add("currClientGUID", typeof(Guid));
			ds.Tables["Current"].Rows.Add(clientGuid);
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
				Assert.Equal(TzCommandError.OK, answer.Result);

			CommandSession.Open(books.Client);
			TzNetClient c = books.Client;
			int country = Insert(c, $"INSERT INTO [Country] ([clientFID], [code], [name]) VALUES ({cl}, 'CH', 'Schweiz')");
			int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
			int account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
			books.Customer = Insert(c, $"INSERT INTO [Party] ([clientFID], [countryFID], [partyNum], [shortName], [name], [zip], [city]) " +
				$"VALUES ({cl}, {country}, 200, 'Kunde', 'Kunde AG', '3000', 'Bern')");
			books.Supplier = Insert(c, $"INSERT INTO [Party] ([clientFID], [countryFID], [partyNum], [shortName], [name], [zip], [city]) " +
				$"VALUES ({cl}, {country}, 100, 'Muster', 'Muster Holz AG', '8000', 'Zürich')");
			books.CustomerPayMethod = Insert(c, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
				$"VALUES ({books.Customer}, {(int)TzPaymentType.ESR}, {account}, 2, '', 'Kunde AG')");
			books.SupplierPayMethod = Insert(c, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
				$"VALUES ({books.Supplier}, {(int)TzPaymentType.QR}, {account}, 3, 'CH44 3199 9123 0008 8901 2', 'Muster Holz AG')");
			Done(c);
			return books;
		}

		// Rechnung mit ihrem Beleg und zwei Buchungen, wie 024 TzClientManager.SaveInvoice sie sendet
		static DataSet Invoice(TzPersonRole role, int party, int payMethod, decimal amount, string reference)
		{
			var invoice = new TzDataRow(TzTable.Invoice);
			invoice[TzInvoiceFilter.personRoleFID].Value = (int)role;
			invoice[TzInvoiceFilter.partyFID].Value = party;
			invoice[TzInvoiceFilter.payMethodFID].Value = payMethod;
			invoice[TzInvoiceFilter.invoiceDate].Value = new DateTime(2025, 3, 1);
			invoice[TzInvoiceFilter.dueDate].Value = new DateTime(2025, 3, 31);
			invoice[TzInvoiceFilter.totalAmount].Value = amount;
			invoice[TzInvoiceFilter.payslipCode].Value = reference;
			var transaction = new TzDataRow(TzTable.Transaction);
			transaction[TzTransactionFilter.docDate].Value = new DateTime(2025, 3, 1);
			var ds = new DataSet("DS");
			ds.Tables.Add(invoice.ExportToDataTable());
			ds.Tables.Add(transaction.ExportToDataTable());
			DataTable postings = new TzDataRow(TzTable.Posting).ExportToDataTable();
			postings.Rows.Clear();
			ds.Tables.Add(postings);
			return ds;
		}

		static TzCommandError Save(Books books, DataSet invoice)
		{
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_INVOICE_SAVE, invoice))
				return answer.Result;
		}

		// QR-Beleg (Swiss Payments Code 2.0, Rechnungsinformationen Swico S1: Nummer, Datum, 30 Tage netto)
		static string QrBill(string account, string reference, string amount = "1081.00") => string.Join("\n",
			"SPC", "0200", "1", account,
			"S", "Muster Holz AG", "Sägestrasse", "1", "8000", "Zürich", "CH",
			"", "", "", "", "", "", "",
			amount, "CHF",
			"S", "QR-Rechnungen AG", "Bahnhofstrasse", "10", "8001", "Zürich", "CH",
			"QRR", reference, "Holz März", "EPD", "//S1/10/4711/11/250301/40/0:30");

		static TzQuery FromQrBill(Books books, string content)
		{
			var ds = new DataSet("DS");
			ds.Tables.Add("QrBill").Columns.Add("content", typeof(string));
			ds.Tables["QrBill"].Rows.Add(content);
			return Ask(books.Client, TzCommand.CMD_INVOICE_CREATE_FROM_QRBILL, ds);
		}

		int Invoices(Books books)
		{
			CommandSession.Open(books.Client);
			int n = Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [Invoice] WHERE [clientFID] = @c", new SqlParameter("@c", books.Client.ClientID)));
			Done(books.Client);
			return n;
		}

		[Fact]
		public void SalesInvoiceIsCheckedAndThenRefusedByTheDemoLicence()
		{
			using (Books books = CreateBooks("Rechnung Debitor AG", "RD"))
			{
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, Save(books, Invoice(TzPersonRole.DebtorPerson, books.Customer, books.CustomerPayMethod, 540m, "")));
				Assert.Equal(0, Invoices(books));
			}
		}

		[Fact]
		public void PurchaseInvoiceFromAQrBillFindsTheSupplierByItsQrIbanAndIsRefusedByTheDemoLicence()
		{
			using (Books books = CreateBooks("QR-Rechnungen AG", "QR"))
			{
				using (TzQuery answer = FromQrBill(books, QrBill(QrIban, QrReference)))
					Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, answer.Result);
				Assert.Equal(0, Invoices(books));
			}
		}

		[Fact]
		public void InvoiceOfAnUnknownPartyIsRefused()
		{
			using (Books books = CreateBooks("Rechnung Partei AG", "RP"))
			{
				// eine Partei, die es im Mandanten nicht gibt
				Assert.Equal(TzCommandError.INVOICE_LINK_PARTY, Save(books, Invoice(TzPersonRole.DebtorPerson, 999999, -1, 540m, "")));
				// der Kunde hat keinen Zahlungsweg als Kreditor
				Assert.Equal(TzCommandError.TransactionPaymethodNotFound, Save(books, Invoice(TzPersonRole.CreditorPerson, books.Customer, -1, 540m, "")));
				// ein QR-Beleg auf ein Konto, das kein Lieferant hat
				using (TzQuery answer = FromQrBill(books, QrBill("CH4431999123000889099", QrReference)))
					Assert.Equal(TzCommandError.err_QrBillIANKeyNotFound, answer.Result);
			}
		}

		[Fact]
		public void InvoiceOnAQrIbanWithAWrongReferenceIsRefused()
		{
			using (Books books = CreateBooks("Rechnung Referenz AG", "RR"))
			{
				string wrongDigit = QrReference.Substring(0, 26) + "8";
				Assert.Equal(TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM,
					Save(books, Invoice(TzPersonRole.CreditorPerson, books.Supplier, books.SupplierPayMethod, 1081m, wrongDigit)));
				// QR-IBAN ohne QR-Referenz
				Assert.Equal(TzCommandError.PAYMENT_ORDER_INVOICE_REFERENCE_NUM,
					Save(books, Invoice(TzPersonRole.CreditorPerson, books.Supplier, books.SupplierPayMethod, 1081m, "")));
				using (TzQuery answer = FromQrBill(books, QrBill(QrIban, wrongDigit)))
					Assert.Equal(TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM, answer.Result);
				// Beleg ohne Betrag
				using (TzQuery answer = FromQrBill(books, QrBill(QrIban, QrReference, amount: "")))
					Assert.Equal(TzCommandError.CHECK_DIGIT_INVALID_AMOUNT, answer.Result);
			}
		}

		[Fact]
		public void QrBillThatIsNoQrBillComesBackWithTheParsersMessage()
		{
			using (Books books = CreateBooks("Rechnung Beleg AG", "RB"))
			using (TzQuery answer = FromQrBill(books, QrBill(QrIban, QrReference).Replace("SPC", "BCD")))
			{
				Assert.Equal(TzCommandError.ERROR_MESSAGE, answer.Result);
				Assert.Contains("only SPC is supported", (string)answer.DS.Tables["ErrorMessage"].Rows[0]["message"]);
			}
		}
	}
}
