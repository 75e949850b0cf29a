using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Offene Rechnungen der Zahlungslauf-Maske (CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN mit dem Filter von 015
	/// TzPaymentRunEditor.GetInvoices) und der manuellen Zahlung (CMD_PAYMENT_INVOICE_LIST_GET, Filter von 015
	/// TzManualPaymentEditor). Die Kreditorenrechnungen stehen an der Lizenz vorbei in der Datenbank (wie in
	/// Jobs/PaymentRunTests); mit der Rolle als Kriterium verbirgt die Demo-Lizenz sie, ohne Rolle liest der Handler sie.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PaymentRunInvoiceTests
	{
		readonly TzServerFixture fixture;
		public PaymentRunInvoiceTests(TzServerFixture fixture) { this.fixture = fixture; }

		// Mandant mit Geschäftsjahr 2025 und je Lieferant eine offene Rechnung über 500 (Partei-ID, Rechnungs-ID)
		static (int party, Guid invoice)[] Books(TzNetClient c, string name, string code, int suppliers)
		{
			LoginTopUser(c);
			int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));
			Open(c);
			var books = Enumerable.Range(1, suppliers).Select(n =>
			{
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, {99 + n}, 'L{n}', 'Lieferant {n} AG')");
				Guid invoice = Guid.NewGuid();
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 3, {n}, '2025-03-01', '2025-03-31', 500, 500, 1, 0)",
					new SqlParameter("@id", invoice));
				return (party, invoice);
			}).ToArray();
			Done(c);
			return books;
		}

		static DataTable Ask(TzNetClient c, TzCommand command, bool withRole, int? party = null)
		{
			var ds = new DataSet("DS");
			DataTable filter = ds.Tables.Add("InvoiceFilter");
			filter.Columns.Add("openStatus", typeof(int));
			filter.Columns.Add("discDate", typeof(DateTime));
			filter.Columns.Add("personRoleFID", typeof(int));
			filter.Columns.Add("partyFID", typeof(int));
			filter.Rows.Add((int)TzInvoiceOpenStatus.ShowOpen, new DateTime(2025, 3, 10),
				withRole ? (object)(int)TzPersonRole.Creditor : DBNull.Value, (object)party ?? DBNull.Value);
			using (TzQuery answer = CommandSession.Ask(c, command, ds))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				return answer.DS.Tables["Invoice"].Copy();
			}
		}

		[Fact]
		public void OpenPurchaseInvoiceIsOfferedToThePaymentRun()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				var books = Books(c, "Zahlungslauf Auswahl AG", "ZLA", 1);
				Assert.Empty(Ask(c, TzCommand.GetInvoicesForPaymentRun, true).Rows);
				DataRow row = Assert.Single(Ask(c, TzCommand.GetInvoicesForPaymentRun, false).Rows.Cast<DataRow>());
				Assert.Equal(books[0].invoice, (Guid)row["invoiceID"]);
				Assert.Equal("Lieferant 1 AG", ((string)row["partyName"]).Trim());
				Assert.Equal(500m, Convert.ToDecimal(row["notConfirmedBalance"]));
				Assert.True(Convert.ToBoolean(row["isOpen"]));
			}
			finally
			{
				c.Close();
			}
		}

		[Fact]
		public void ManualPaymentGetsTheOpenInvoicesOfItsParty()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				var books = Books(c, "Manuelle Zahlung AG", "MZ", 2);
				Assert.Empty(Ask(c, TzCommand.Invoice_OpenedListEx, true, books[1].party).Rows);
				DataRow row = Assert.Single(Ask(c, TzCommand.Invoice_OpenedListEx, false, books[1].party).Rows.Cast<DataRow>());
				Assert.Equal(books[1].invoice, (Guid)row["invoiceID"]);
			}
			finally
			{
				c.Close();
			}
		}

		[Fact]
		public void ReconciliationPaymentReadsItsChosenInvoices()
		{
			// wie 015 TzFormReconcilationPaymentRun.OnSelectInvoices: die gewählten Rechnungen voll vom Server (CMD_INVOICE_LIST_GET)
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				var books = Books(c, "Abgleich Rechnungen AG", "ABR", 2);
				var ds = new DataSet("DS");
				ds.Tables.Add("Invoice").Columns.Add("invoiceID", typeof(Guid));
				ds.Tables["Invoice"].Rows.Add(books[1].invoice);
				using (TzQuery answer = CommandSession.Ask(c, TzCommand.FillReconciliationInvoices, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = Assert.Single(answer.DS.Tables["Invoice"].Rows.Cast<DataRow>());
					Assert.Equal("Lieferant 2 AG", ((string)row["partyName"]).Trim());
					Assert.Equal(500m, Convert.ToDecimal(row["notConfirmedBalance"]));
				}
			}
			finally
			{
				c.Close();
			}
		}
	}
}
