using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Bankkonto löschen wie 028 IxvaLia BankAccountController über 024 TzClientManager.DeleteBankAccount (CMD_BANKACCOUNT_DEL),
	/// über TCP an den TzServer der Testsammlung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class BankAccountDeleteTests
	{
		readonly TzServerFixture fixture;

		public BankAccountDeleteTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ABankAccountIsDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Konto löschen AG", "KL", new DateTime(2026, 1, 1)), out int clientID);
				int bankAccountID;
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [BankAccount] (clientFID, bankFID, name, iban, isInactive) VALUES (" + clientID + ", -1, 'Konto weg', 'CH9300762011623852957', 0)", db).ExecuteNonQuery();
					bankAccountID = Convert.ToInt32(new SqlCommand("SELECT bankAccountID FROM [BankAccount] WHERE clientFID = " + clientID, db).ExecuteScalar());
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				TzDataRow account = new TzDataRow(TzTable.BankAccount);
				account[TzBankAccountFilter.bankAccountID].Value = bankAccountID;
				var ds = new DataSet("DS");
				ds.Tables.Add(account.ExportToDataTable(TzFilter.EmptyFilter | TzBankAccountFilter.bankAccountID));
				using (TzQuery answer = c.Ask(TzCommand.CMD_BANKACCOUNT_DEL, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [BankAccount] WHERE bankAccountID = " + bankAccountID, db).ExecuteScalar()));
			}
		}

		[Fact]
		public void AListWithAnAccountThatIsGoneDeletesNone()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Konten löschen AG", "KX", new DateTime(2026, 1, 1)), out int clientID);
				int kept, gone;
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [BankAccount] (clientFID, bankFID, name, iban, isInactive) VALUES (" + clientID + ", -1, 'Konto bleibt', 'CH9300762011623852957', 0)", db).ExecuteNonQuery();
					kept = Convert.ToInt32(new SqlCommand("SELECT bankAccountID FROM [BankAccount] WHERE clientFID = " + clientID, db).ExecuteScalar());
					// ein zweites Konto, das inzwischen gelöscht ist
					new SqlCommand("INSERT INTO [BankAccount] (clientFID, bankFID, name, iban, isInactive) VALUES (" + clientID + ", -1, 'Konto weg', 'CH5604835012345678009', 0)", db).ExecuteNonQuery();
					gone = Convert.ToInt32(new SqlCommand("SELECT MAX(bankAccountID) FROM [BankAccount] WHERE clientFID = " + clientID, db).ExecuteScalar());
					new SqlCommand("DELETE FROM [BankAccount] WHERE bankAccountID = " + gone, db).ExecuteNonQuery();
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				var ds = new DataSet("DS");
				DataTable accounts = ds.Tables.Add("BankAccount");
				accounts.Columns.Add("bankAccountID", typeof(int));
				accounts.Rows.Add(kept);
				accounts.Rows.Add(gone);
				using (TzQuery answer = c.Ask(TzCommand.CMD_BANKACCOUNT_DEL, ds))
					Assert.Equal(TzCommandError.S_INVALID_BINDING_INFO, answer.Result);
				using (var db = fixture.OpenDatabase())
					Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [BankAccount] WHERE bankAccountID = " + kept, db).ExecuteScalar()));
			}
		}
	}
}
