using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DradaVel;
using IxtaVik;
using JalraRex;
using PelvaTor;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Rechnung und Zahlung der Client-API (CMD_INVOICE_GET, _FIND, _FIND_FREE, CMD_PAYMENT_GET) über 024 TzClientManager an
	/// den TzServer der Testsammlung. Die Demo-Lizenz weist das Schreiben von Rechnungen und Zahlungen ab: sie stehen an der
	/// Lizenz vorbei in der Datenbank. Mit der Rolle als Kriterium verbirgt die Lizenz die Rechnung; hinter der Prüfung (ein
	/// Datenzugriff ohne Lizenzprüfung) finden die Handler sie.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoicePaymentApiTests
	{
		readonly TzServerFixture fixture;
		public InvoicePaymentApiTests(TzServerFixture fixture) { this.fixture = fixture; }

		internal sealed class Books
		{
			public TzClientManager Manager;
			public int ClientID;
			public Guid Invoice, Payment;
		}

		// Debitorenrechnung 7 (Nummer des Absenders R-7) über 1000 an den Kunden, ihr Beleg (Kasse an Miete, beide mit der
		// Rechnung) und eine manuelle Zahlung über 400 (Bank an Kasse, die Buchung auf die Rechnung im Haben), wie
		// CMD_INVOICE_SAVE und CMD_MANUAL_PAYMENT_SAVE sie schreiben (die Zahlungsbuchungen als Art Zahlung)
		internal Books CreateBooks(string name, string code)
		{
			var books = new Books { Invoice = Guid.NewGuid(), Payment = Guid.NewGuid() };
			books.Manager = new ClientApiHandlerTests(fixture).ClientWithAccounts(name, code, out books.ClientID, out int cash, out int bank, out int rent);
			using (SqlConnection db = fixture.OpenDatabase())
			{
				void Exec(string sql) => SqlStandInFixture.Exec(db, sql, null, new SqlParameter("@i", books.Invoice), new SqlParameter("@p", books.Payment));
				int fy = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {books.ClientID}"));
				int party = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [freePartyNum], [shortName], [name]) VALUES ({books.ClientID}, 200, 'K-200', 'Kunde', 'Kunde AG'); SELECT SCOPE_IDENTITY()"));
				Exec($"INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [freeInvoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@i, {books.ClientID}, {party}, 2, 7, 'R-7', '2026-03-01', '2026-03-31', 1000, 1000, 1, 0)");
				foreach (var (t, type, num) in new[] { ("@i", TzTransactionType.Invoice, 7), ("@p", TzTransactionType.Payment, 8) })
					Exec($"INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
						$"VALUES ({t}, {fy}, {(int)type}, {num}, '2026-03-{num:00}', 1, 0)");
				Exec($"INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) " +
					$"VALUES (@p, {bank}, 2, {party}, {(int)TzPaymentTransactionType.Manual}, 400, 400, 1)");
				foreach (var (t, account, amount, debit, index, onInvoice) in new[] { ("@i", cash, 1000, 1, 1, true), ("@i", rent, 1000, 0, 2, true),
					("@p", cash, 400, 0, 1, true), ("@p", bank, 400, 1, 2, false) })
					Exec("INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
						$"[vatAmount], [vatFcAmount], [isDebit], [postingIndex]) VALUES (NEWID(), {t}, {(onInvoice ? "@i" : "NULL")}, {account}, " +
						$"{(int)(t == "@i" ? TzPostingType.Invoice : TzPostingType.Payment)}, {amount}, {amount}, 1, 0, 0, {debit}, {index})");
			}
			return books;
		}

		// ein Handler des Servers, wie TzNetClient ihn für den Befehl aufruft (Eingabe, Sitzung des Mandanten), mit einem
		// Datenzugriff ohne Lizenzprüfung; zurück sein Ergebnis und die Tabelle "Invoice" der Antwort
		TzCommandError BehindTheCheck(Books books, string handler, DataTable input, out DataTable invoices)
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				CommandSession.LoginTopUser(c);
				Guid clientGuid;
				using (SqlConnection db = fixture.OpenDatabase())
					clientGuid = (Guid)SqlStandInFixture.Exec(db, $"SELECT [GUID] FROM [Client] WHERE [clientID] = {books.ClientID}");
				using (TzQuery answer = CommandSession.Ask(c, TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.Equal(TzCommandError.OK, answer.Result);
				var ds = new DataSet("DS");
				ds.Tables.Add(input);
				typeof(TzNetClient).GetField("m_ds_in", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, ds);
				typeof(TzNetClient).GetField("m_ds_out", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, new DataSet("DS"));
				CommandSession.Open(c);
				var dbm = new TzDBManager(c) { CheckLicense = false, AutoResetCheckLicense = false };
				var result = (TzCommandError)typeof(TzNetClient).Assembly.GetType("JalraRex.OnInvoice")
					.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c, dbm });
				invoices = c.ds_out.Tables["Invoice"]?.Copy();
				CommandSession.Done(c);
				return result;
			}
			finally
			{
				c.Close();
			}
		}

		// die Anfragen von 024 FindInvoice und FindFreeInvoices (Kunde)
		static DataTable Find(string column, object number)
		{
			var table = new DataTable("Invoice");
			table.Columns.Add(column, number.GetType());
			table.Columns.Add("personRoleFID", typeof(int));
			table.Columns.Add("withPaymentPostings", typeof(bool));
			table.Rows.Add(number, (int)TzPersonRole.Debtor, true);
			return table;
		}

		[Fact]
		public void InvoiceIsLoadedWithItsPostingsAndFoundBehindTheDemoLicence()
		{
			Books books = CreateBooks("Rechnung API AG", "RA");
			using (TzClientManager manager = books.Manager)
			{
				// über ihre ID (wie LoadInvoiceByPosting, ohne Rolle): die Rechnung, ihr Beleg mit zwei Buchungen, die Zahlung
				var invoice = new Invoice { ID = books.Invoice };
				Assert.Equal(TzCommandError.OK, manager.LoadInvoice(invoice));
				Assert.Equal(7, invoice.InvoiceNum);
				Assert.Equal("R-7", invoice.FreeInvoiceNum.Trim());
				Assert.Equal(1000m, invoice.TotalAmount);
				Assert.Equal(7, invoice.Transaction.DocNum);
				Assert.Equal(2, invoice.Transaction.Postings.Count);
				Assert.Equal(400m, Assert.Single(invoice.PaymentPostings.Cast<Posting>()).Amount);
				Assert.Equal(TzCommandError.NoInvoiceFound, manager.LoadInvoice(new Invoice { ID = Guid.NewGuid() }));

				// mit der Rolle verbirgt die Demo-Lizenz die Rechnung
				Assert.Equal(TzCommandError.NoInvoiceFound, manager.LoadInvoice(new Invoice { ID = books.Invoice, PersonRole = TzPersonRole.Debtor }));
				Assert.Equal(TzCommandError.NoInvoiceFound, manager.FindInvoice(7, true, out _));
				Assert.Equal(TzCommandError.NoInvoiceFound, manager.FindFreeInvoices("R-7", true, out IList<Invoice> _));
			}

			// hinter der Prüfung: über die Nummer und die Nummer des Absenders gefunden, eine unbekannte Nummer abgewiesen
			Assert.Equal(TzCommandError.OK, BehindTheCheck(books, "bllFindInvoice", Find("invoiceNum", 7), out DataTable found));
			Assert.Equal(books.Invoice, (Guid)Assert.Single(found.Rows.Cast<DataRow>())["invoiceID"]);
			Assert.Equal(TzCommandError.OK, BehindTheCheck(books, "bllFindFreeInvoice", Find("freeInvoiceNum", "R-7"), out found));
			Assert.Equal(books.Invoice, (Guid)Assert.Single(found.Rows.Cast<DataRow>())["invoiceID"]);
			Assert.Equal(TzCommandError.NoInvoiceFound, BehindTheCheck(books, "bllFindInvoice", Find("invoiceNum", 99), out _));
		}

		[Fact]
		public void ManualPaymentIsLoadedWithItsInvoiceAndPostings()
		{
			Books books = CreateBooks("Zahlung API AG", "ZA");
			using (TzClientManager manager = books.Manager)
			{
				var payment = new Payment { ID = books.Payment, PersonRole = TzPersonRole.Debtor };
				Assert.Equal(TzCommandError.OK, manager.LoadManualPayment(payment));
				Assert.Equal(400m, payment.Amount);
				// die Partei der Zahlung und die Zahl ihrer Rechnungen (Fremdspalten von Payment)
				Assert.Equal((200, "Kunde AG", "K-200", 1), (payment.PartyNum, payment.PartyName, payment.FreePartyNum.Trim(), payment.InvoiceCount));
				PaymentDetail detail = Assert.Single(payment.PaymentDetails.Cast<PaymentDetail>());
				Assert.Equal(400m, detail.PayAmount);
				Assert.Equal(7, detail.Invoice.InvoiceNum);
				Assert.Equal(8, payment.Transaction.DocNum);
				Assert.Equal(2, payment.Transaction.Postings.Count);
				Assert.Equal(TzCommandError.PAYMENT_NOT_FOUND, manager.LoadManualPayment(new Payment { ID = Guid.NewGuid() }));
			}
		}
	}
}
