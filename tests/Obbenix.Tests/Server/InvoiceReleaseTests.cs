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
	/// Kreditorenrechnungen freigeben (CMD_INVOICE_RELEASE mit den Tabellen "Settings" und "Invoice" wie 015
	/// TzPayablesInvoiceDVManager.Release sie sendet). Die Rechnungen stehen an der Lizenz vorbei in der Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceReleaseTests
	{
		readonly TzServerFixture fixture;
		public InvoiceReleaseTests(TzServerFixture fixture) { this.fixture = fixture; }

		static TzCommandError Release(TzNetClient c, bool release, Guid invoice)
		{
			var ds = new DataSet("DS");
			ds.Tables.Add("Settings").Columns.Add("release", typeof(bool));
			ds.Tables["Settings"].Rows.Add(release);
			ds.Tables.Add("Invoice").Columns.Add("invoiceID", typeof(Guid));
			ds.Tables["Invoice"].Rows.Add(invoice);
			using (TzQuery answer = Ask(c, TzCommand.TZ_CMD_RELEASE_PAYABLE_INVOICE, ds))
				return answer.Result;
		}

		static bool Authorized(TzNetClient c, Guid invoice)
		{
			Open(c);
			bool authorized = Convert.ToBoolean(Scalar(c, "SELECT [isAuthorized] FROM [Invoice] WHERE [invoiceID] = @id", new SqlParameter("@id", invoice)));
			Done(c);
			return authorized;
		}

		[Fact]
		public void PurchaseInvoiceIsReleasedAndUnreleased()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Freigabe AG", "FRG", new DateTime(2025, 1, 1)));
				Open(c);
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'L', 'Lieferant AG')");
				Guid purchase = Guid.NewGuid(), sales = Guid.NewGuid();
				foreach (var (id, role) in new[] { (purchase, 3), (sales, 2) })
					Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [totalAmount], " +
						$"[isAuthorized], [hasDocument], [isDeleted]) VALUES (@id, {cl}, {party}, {role}, 1, '2025-03-01', 500, 0, 0, 0)", new SqlParameter("@id", id));
				Done(c);

				Assert.Equal(TzCommandError.OK, Release(c, true, purchase));
				Assert.True(Authorized(c, purchase));
				Assert.Equal(TzCommandError.OK, Release(c, false, purchase));
				Assert.False(Authorized(c, purchase));
				// eine Debitorenrechnung oder eine unbekannte Rechnung wird nicht freigegeben
				Assert.Equal(TzCommandError.InvoiceNotFound, Release(c, true, sales));
				Assert.Equal(TzCommandError.InvoiceNotFound, Release(c, true, Guid.NewGuid()));
			}
			finally
			{
				c.Close();
			}
		}
	}
}
