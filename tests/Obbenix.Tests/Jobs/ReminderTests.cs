using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Mahnlauf auf eine unbezahlte Debitorenrechnung (CMD_REMINDER_SAVE, 009 OnReminder). Die Demo-Lizenz sperrt das
	/// Schreiben der Rechnungen: die Rechnung steht so in der Datenbank, wie der Server sie schreibt (SQL über die Sitzung des
	/// Tests); Mahnungen selbst haben keine Lizenzposition.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ReminderTests
	{
		readonly TzServerFixture fixture;
		public ReminderTests(TzServerFixture fixture) { this.fixture = fixture; }

		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public void Dispose() => Client.Close();
			public int ClientID, Customer;
			public Guid Invoice;
		}

		// Mandant mit Geschäftsjahr 2025 und zwei Mahnstufen (nach 10 Tagen ohne, dann mit 20.00 Gebühr), Kunde mit
		// Debitorenkarte und eine Debitorenrechnung über den Betrag, fällig am 31.3.2025
		Books CreateBooks(string name, string code, decimal amount)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);

			books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));

			CommandSession.Open(books.Client);
			TzNetClient c = books.Client;
			int cl = books.ClientID;
			Insert(c, $"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({cl}, 1, 10, 0)");
			Insert(c, $"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({cl}, 2, 10, 20)");
			books.Customer = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city], [address1]) " +
				$"VALUES ({cl}, 200, 'Kunde', 'Kunde Bau AG', '3000', 'Bern', 'Marktgasse 5')");
			Insert(c, $"INSERT INTO [Debtor] ([partyFID], [noReminders], [maxReminderLevel]) VALUES ({books.Customer}, 0, 0)");
			// der Zahlungsweg der Rechnung (Einzahlung auf das Bankkonto in CHF) gibt ihre Währung
			int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
			int account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
			int payMethod = Insert(c, $"INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [name]) " +
				$"VALUES ({books.Customer}, {(int)TzPaymentType.QR}, {account}, 2, 'Kunde Bau AG')");
			books.Invoice = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [payMethodFID], [invoiceNum], [invoiceDate], [dueDate], " +
				$"[totalAmount], [totalAmountFC], [exchangeRate], [reminderLevel], [noReminders], [isDeleted]) " +
				$"VALUES (@id, {cl}, {books.Customer}, 2, {payMethod}, 1, '2025-03-01', '2025-03-31', @amount, @amount, 1, 0, 0, 0)",
				new SqlParameter("@id", books.Invoice), new SqlParameter("@amount", amount));
			Done(c);
			return books;
		}

		static TzQuery RunReminder(Books books, DateTime date)
		{
			var ds = new DataSet("DS");
			DataTable reminder = ds.Tables.Add("Reminder");
			reminder.Columns.Add("reminderID", typeof(Guid));
			reminder.Columns.Add("isPrinted", typeof(bool));
			reminder.Columns.Add("reminderDate", typeof(DateTime));
			reminder.Columns.Add("valueDate", typeof(DateTime));
			reminder.Columns.Add("consideredDate", typeof(DateTime));
			reminder.Rows.Add(Guid.Empty, false, date, date, date);
			DataTable detail = ds.Tables.Add("ReminderDetail");
			detail.Columns.Add("invoiceFID", typeof(Guid));
			detail.Rows.Add(books.Invoice);
			return Ask(books.Client, TzCommand.CMD_REMINDER_SAVE, ds);
		}

		[Fact]
		public void OverdueSalesInvoiceGetsTheFirstReminder()
		{
			using (Books books = CreateBooks("Reminder Mahnlauf AG", "ML", 1081m))
			{
				using (TzQuery answer = RunReminder(books, new DateTime(2025, 4, 15)))
					Assert.Equal(TzCommandError.OK, answer.Result);

				CommandSession.Open(books.Client);
				TzNetClient c = books.Client;
				var reminders = new DataTable();
				using (var cmd = new SqlCommand("SELECT [reminderID], [reminderLevel], [reminderDate], [currencyFID] FROM [Reminder] WHERE [partyFID] = @p",
					c.SQLConnection, c.SQLTransaction))
				{
					cmd.Parameters.AddWithValue("@p", books.Customer);
					new SqlDataAdapter(cmd).Fill(reminders);
				}
				Assert.Equal(1, reminders.Rows.Count);
				Assert.Equal(1, Convert.ToInt32(reminders.Rows[0]["reminderLevel"]));
				Assert.Equal(new DateTime(2025, 4, 15), (DateTime)reminders.Rows[0]["reminderDate"]);
				// die Rechnung steht mit ihrer Mahnstufe in der Mahnung: fällig am 31.3., am 15.4. überfällig
				Assert.Equal(1, Convert.ToInt32(Scalar(c, "SELECT [reminderLevel] FROM [ReminderDetail] WHERE [reminderFID] = @r AND [invoiceFID] = @i",
					new SqlParameter("@r", (Guid)reminders.Rows[0]["reminderID"]), new SqlParameter("@i", books.Invoice))));
			}
		}

		// eine Gutschrift (negativer Betrag) hat nichts zu mahnen
		[Fact]
		public void CreditNoteIsNotReminded()
		{
			using (Books books = CreateBooks("Reminder Gutschrift AG", "MG", -200m))
			{
				using (TzQuery answer = RunReminder(books, new DateTime(2025, 4, 15)))
					Assert.Equal(TzCommandError.OpenAmountCannotBeNull, answer.Result);

				CommandSession.Open(books.Client);
				Assert.Equal(0, Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [Reminder] WHERE [partyFID] = @p",
					new SqlParameter("@p", books.Customer))));
			}
		}

		// eine bezahlte Rechnung (offener Betrag 0, ihr Betrag bleibt) hat nichts zu mahnen
		[Fact]
		public void PaidInvoiceIsNotReminded()
		{
			using (Books books = CreateBooks("Reminder Bezahlt AG", "MB", 1081m))
			{
				CommandSession.Open(books.Client);
				TzNetClient c = books.Client;
				int fy = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {books.ClientID}"));
				Scalar(c, "INSERT INTO [InvoiceBalance] ([invoiceBalanceID], [invoiceFID], [fiscalYearFID], [debitAmount], [creditAmount], [notConfirmedDebitAmount], " +
					"[notConfirmedCreditAmount], [debitAmountFC], [creditAmountFC], [notConfirmedDebitAmountFC], [notConfirmedCreditAmountFC]) " +
					$"VALUES (@id, @i, {fy}, 0, 1081, 0, 0, 0, 1081, 0, 0)", new SqlParameter("@id", Guid.NewGuid()), new SqlParameter("@i", books.Invoice));
				Done(c);

				using (TzQuery answer = RunReminder(books, new DateTime(2025, 4, 15)))
					Assert.Equal(TzCommandError.OpenAmountCannotBeNull, answer.Result);
			}
		}
	}
}
