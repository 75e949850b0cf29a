using System;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Löschen in der Liste der Zahlungsläufe (015 TzPayablesPaymentRunDVManager, Seite Kreditoren ▸ Zahlungsläufe): die
	/// Zeile geht mit CMD_PAYMENT_RUN_DELETE an einen im Test gestarteten TzServer (unter Xvfb), der Beleg des Laufs ist
	/// danach gelöscht. Die Demo-Lizenz blendet die Seite aus und liest keine Zahlungen: der Test beginnt hinter dieser
	/// Prüfung mit dem Manager, den die Seite anlegt, und einer Zeile des Laufs, der so in der Datenbank steht, wie der
	/// Server ihn schreibt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzPaymentRunDVManagerTests
	{
		readonly TzServerFixture fixture;

		public TzPaymentRunDVManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void DeletingARowOfThePaymentRunListDeletesTheRun()
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Zahlungslauf Liste Löschen AG", "ZLL", new DateTime(2026, 1, 1)), out clientID);
			}
			// ein Zahlungslauf der Kreditoren (Beleg, Zahlung, Lauf) mit Soll- und Habenbuchung auf der Bank
			Guid run = Guid.NewGuid();
			using (SqlConnection db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int bank = TzBooksTests.InsertAccount(info, TzBooksTests.InsertChart(info, clientID), "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
				int fiscalYear = Convert.ToInt32(new SqlCommand($"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}", db).ExecuteScalar());
				var insert = new SqlCommand(
					$"INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@t, {fiscalYear}, 1, '2026-03-10', 0, 0); " +
					$"INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) VALUES (@t, {bank}, 3, -1, 3, 500, 500, 1); " +
					"INSERT INTO [PaymentRun] ([paymentRunID], [bankAccountFID], [valueDate], [isPrinted], [isSent], [isInFile], [isInstant]) VALUES (@t, -1, '2026-03-12', 0, 0, 0, 0); " +
					"INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], [vatAmount], [vatFcAmount], [isDebit], [postingIndex]) " +
					$"VALUES (NEWID(), @t, {bank}, {(int)TzPostingType.Payment}, 500, 500, 1, 0, 0, 1, 0), (NEWID(), @t, {bank}, {(int)TzPostingType.Payment}, 500, 500, 1, 0, 0, 0, 1)", db);
				insert.Parameters.AddWithValue("@t", run);
				insert.ExecuteNonQuery();
			}

			using (TzClient client = new TzClient())
			{
				client.UseSSL = false;
				string message;
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				Assert.True(client.Login(out message), message);
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));

				// wie TzPaymentRunNavPane bei den Kreditoren; die Zeile wie GetGridRows sie anlegt
				using (var dvManager = new TzPayablesPaymentRunDVManager(null, TzDataViewMode.List, TzDVStateEnum.PaymentRunNotConfirmed))
				{
					TzRow row = dvManager.Grid.NewRow();
					row.Tag = new TzDataRow(TzTable.Payment) { Guid = run };
					var args = new GridRowsEventArgs();
					dvManager.DeleteRows(args, new[] { row });
					Assert.False(args.Cancel);
				}
			}
			using (SqlConnection db = fixture.OpenDatabase())
				Assert.True((bool)new SqlCommand($"SELECT [isDeleted] FROM [Transaction] WHERE [transactionID] = '{run}'", db).ExecuteScalar());
		}
	}
}
