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
	/// Buchungen einer Rechnung (CMD_PARTY_GET_INVOICES mit der Tabelle "Party" und invoiceID, wie 015 TzGridInvoiceDetail
	/// sie sendet): die Buchungen mit dieser Rechnung, mit Belegnummer und Bruttobetrag. Beleg und Buchungen stehen
	/// an der Lizenz vorbei in der Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoicePostingsTests
	{
		readonly TzServerFixture fixture;
		public InvoicePostingsTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void PostingsOfTheInvoiceAreRead()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Rechnungsbuchungen AG", "RBU", new DateTime(2025, 1, 1)));
				Open(c);
				int fy = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
				Guid invoice = Guid.NewGuid(), other = Guid.NewGuid();
				foreach (var (id, num, amount) in new[] { (invoice, 7, 500m), (other, 8, 90m) })
				{
					Scalar(c, $"INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@id, {fy}, {num}, '2025-03-01', 1, 0)",
						new SqlParameter("@id", id));
					Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [amount], [fcAmount], [vatAmount], [vatFcAmount], [vatPercent], [isDebit], [postingIndex]) " +
						$"VALUES (NEWID(), @id, @id, {amount}, {amount}, 0, 0, 0, 1, 0)", new SqlParameter("@id", id));
				}
				Done(c);

				var ds = new DataSet("DS");
				ds.Tables.Add("Party").Columns.Add("invoiceID", typeof(Guid));
				ds.Tables["Party"].Rows.Add(invoice);
				using (TzQuery answer = Ask(c, TzCommand.GetPostedJournalForInvoiceId, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow posting = Assert.Single(answer.DS.Tables["Posting"].Rows.Cast<DataRow>());
					Assert.Equal(invoice, (Guid)posting["transactionFID"]);
					Assert.Equal(7, Convert.ToInt32(posting["docNum"]));
					Assert.Equal(500m, Convert.ToDecimal(posting["debitGrossAmount"]));
				}
				// ohne die Rechnung fehlt die Eingabe
				using (TzQuery answer = Ask(c, TzCommand.GetPostedJournalForInvoiceId, new DataSet("DS")))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
