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
	/// TzPaymentRunEditor.GetInvoices). Die Kreditorenrechnung steht an der Lizenz vorbei in der Datenbank (wie in
	/// Jobs/PaymentRunTests); mit der Rolle als Kriterium verbirgt die Demo-Lizenz sie, ohne Rolle liest der Handler sie.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PaymentRunInvoiceTests
	{
		readonly TzServerFixture fixture;
		public PaymentRunInvoiceTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataSet Filter(bool withRole)
		{
			var ds = new DataSet("DS");
			DataTable filter = ds.Tables.Add("InvoiceFilter");
			filter.Columns.Add("openStatus", typeof(int));
			filter.Columns.Add("discDate", typeof(DateTime));
			filter.Columns.Add("personRoleFID", typeof(int));
			filter.Rows.Add((int)TzInvoiceOpenStatus.ShowOpen, new DateTime(2025, 3, 10), withRole ? (object)(int)TzPersonRole.Creditor : DBNull.Value);
			return ds;
		}

		[Fact]
		public void OpenPurchaseInvoiceIsOfferedToThePaymentRun()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Zahlungslauf Auswahl AG", "ZW", new DateTime(2025, 1, 1)));
				Open(c);
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'Muster', 'Muster Holz AG')");
				Guid invoice = Guid.NewGuid();
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 3, 1, '2025-03-01', '2025-03-31', 500, 500, 1, 0)",
					new SqlParameter("@id", invoice));
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.GetInvoicesForPaymentRun, Filter(true)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
				}
				using (TzQuery answer = Ask(c, TzCommand.GetInvoicesForPaymentRun, Filter(false)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = Assert.Single(answer.DS.Tables["Invoice"].Rows.Cast<DataRow>());
					Assert.Equal(invoice, (Guid)row["invoiceID"]);
					Assert.Equal("Muster Holz AG", ((string)row["partyName"]).Trim());
					Assert.Equal(500m, Convert.ToDecimal(row["notConfirmedBalance"]));
					Assert.True(Convert.ToBoolean(row["isOpen"]));
				}
			}
			finally
			{
				c.Close();
			}
		}
	}
}
