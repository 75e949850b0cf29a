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
	/// Doppelte Rechnungsbuchungen (015 Recalculate ▸ "Recalculate invoice postings": GetConvertPayablesInvoicesParams, dann
	/// InvoiceRecalculateText ohne Tabelle, wie TzFormInvoiceConvert(false) sie sendet; 009 OnInvoice.Recalculate): eine
	/// Rechnung, deren Hauptbuchung im Beleg zweimal steht, wird gelistet; das Neuschreiben lässt ihr eine, der Beleg
	/// bleibt ausgeglichen. Rechnung und Beleg stehen an der Lizenz vorbei in der Datenbank (die Auswahl liest ohne Rolle).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceDuplicatePostingsTests
	{
		readonly TzServerFixture fixture;
		public InvoiceDuplicatePostingsTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void AnInvoicePostedTwiceIsListedAndKeepsOneMainPosting()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Doppelt AG", "DOP", new DateTime(2025, 1, 1)));
				int debtors, revenue;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int coa = TzBooksTests.InsertChart(info, cl);
					debtors = TzBooksTests.InsertAccount(info, coa, "1100", "Debitoren", TzAccountTypeEnum.Assets, 0);
					revenue = TzBooksTests.InsertAccount(info, coa, "3200", "Ertrag", TzAccountTypeEnum.Revenue, 0);
				}
				Open(c);
				int fy = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'K', 'Kunde AG')");
				Guid invoice = Guid.NewGuid();
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [totalAmount], [totalAmountFC], " +
					$"[exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 2, 1, '2025-03-01', 500, 500, 1, 0)", new SqlParameter("@id", invoice));
				Scalar(c, $"INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@id, {fy}, 1, '2025-03-01', 1, 0)",
					new SqlParameter("@id", invoice));
				int index = 0;
				// die Hauptbuchung Debitoren an Ertrag, zweimal
				foreach (var (account, type, isDebit) in new[] { (debtors, TzPostingType.Invoice, true), (revenue, TzPostingType.None, false),
					(debtors, TzPostingType.Invoice, true), (revenue, TzPostingType.None, false) })
					Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
						$"[vatAmount], [vatFcAmount], [vatPercent], [isDebit], [postingIndex]) VALUES (NEWID(), @id, {(type == TzPostingType.Invoice ? "@id" : "NULL")}, {account}, {(int)type}, " +
						$"500, 500, 1, 0, 0, 0, {(isDebit ? 1 : 0)}, {index++})", new SqlParameter("@id", invoice));
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.GetConvertPayablesInvoicesParams))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(invoice, (Guid)Assert.Single(answer.DS.Tables["Invoice"].Rows.Cast<DataRow>())["invoiceID"]);
				}
				using (TzQuery answer = Ask(c, TzCommand.InvoiceRecalculateText))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				Open(c);
				Assert.Equal(1, Convert.ToInt32(Scalar(c, "SELECT COUNT(*) FROM [Posting] WHERE [invoiceFID] = @id", new SqlParameter("@id", invoice))));
				Assert.Equal(4, Convert.ToInt32(Scalar(c, "SELECT COUNT(*) FROM [Posting] WHERE [transactionFID] = @id", new SqlParameter("@id", invoice))));
				Done(c);
				using (TzQuery answer = Ask(c, TzCommand.GetConvertPayablesInvoicesParams))
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
