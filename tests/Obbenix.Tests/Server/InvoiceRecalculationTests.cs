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
	/// Rechnungsbeträge neu berechnen (015 Recalculate ▸ "Recalculate invoice amounts": GetConvertReceivablesInvoicesParams,
	/// dann InvoiceRecalculateAmount mit den gewählten Rechnungen, wie TzFormInvoiceConvert sie sendet). Die Auswahl liest die
	/// Debitorenrechnungen mit der Rolle als Kriterium: unter der Demo-Lizenz bleibt die Liste leer (die Rechnung mit
	/// abweichender Buchung steht an der Lizenz vorbei in der Datenbank) und ihr Betrag unverändert.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceRecalculationTests
	{
		readonly TzServerFixture fixture;
		public InvoiceRecalculationTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void SalesInvoicesToRecalculateStayHiddenUnderDemo()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Neuberechnung AG", "NBR", new DateTime(2025, 1, 1)));
				Open(c);
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'K', 'Kunde AG')");
				Guid invoice = Guid.NewGuid();
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [totalAmount], [totalAmountFC], " +
					$"[exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 2, 1, '2025-03-01', 500, 500, 1, 0)", new SqlParameter("@id", invoice));
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.GetConvertReceivablesInvoicesParams))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataTable list = answer.DS.Tables["Invoice"];
					Assert.True(list.Columns.Contains("newTotalAmount"));
					Assert.Empty(list.Rows);
				}

				var ds = new DataSet("DS");
				ds.Tables.Add("Invoice").Columns.Add("invoiceID", typeof(Guid));
				ds.Tables["Invoice"].Rows.Add(invoice);
				using (TzQuery answer = Ask(c, TzCommand.InvoiceRecalculateAmount, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Open(c);
				Assert.Equal(500m, Convert.ToDecimal(Scalar(c, "SELECT [totalAmount] FROM [Invoice] WHERE [invoiceID] = @id", new SqlParameter("@id", invoice))));
				Done(c);

				// ohne die Tabelle der gewählten Rechnungen fehlt die Eingabe
				using (TzQuery answer = Ask(c, TzCommand.InvoiceRecalculateAmount))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
