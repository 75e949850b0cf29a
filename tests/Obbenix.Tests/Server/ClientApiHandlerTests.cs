using System;
using System.Data.SqlClient;
using System.Linq;
using DradaVel;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Handler der Client-API, die aus Dateien ausserhalb des Builds kamen: Saldo eines Kontos an einem Datum
	/// (CMD_GET_ACCOUNT_CUSTOM_BALANCE), Buchung mit einem Eintrag des Bankauszugs verbinden (CMD_BANK_LINK_SET), Beträge einer
	/// Kostenstelle (CMD_CC_AMOUNTS_GET) und eine Kennzahl (CMD_FR_TREE_GET, CMD_FR_TREE_GET_DATA), über 024 TzClientManager an den
	/// TzServer der Testsammlung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ClientApiHandlerTests
	{
		readonly TzServerFixture fixture;

		public ClientApiHandlerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Neuer Mandant mit Geschäftsjahr 2026, Hauptkontenplan und den Konten Kasse (1000), Bank (1020) und Aufwand (6000),
		/// wie 024 TzClientManager.NewAccount sie anlegt; angemeldet über 024 im Mandanten (prepare: was die Verbindung vorher darin tut)</summary>
		TzClientManager ClientWithAccounts(string name, string code, out int clientID, out int cashID, out int bankID, out int costID, Action<Connection> prepare = null)
		{
			Guid clientGuid;
			var ids = new int[3];
			using (Connection c = fixture.Connect())
			{
				clientGuid = TzChartOfAccountsTests.OpenNewClient(c, name, code, out clientID);
				int i = 0;
				foreach (var (account, accountName, type) in new[] { ("1000", "Kasse", TzAccountTypeEnum.Assets), ("1020", "Bank", TzAccountTypeEnum.Assets), ("6000", "Miete", TzAccountTypeEnum.Cost) })
					using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, TzChartOfAccountsTests.NewAccountQuery(account, accountName, type, 0m, null)))
					{
						Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
						ids[i++] = (int)answer.DS.Tables["Account"].Rows[0]["accountID"];
					}
				prepare?.Invoke(c);
			}
			cashID = ids[0];
			bankID = ids[1];
			costID = ids[2];
			var manager = new TzClientManager(true, false);
			manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
			manager.LoginName = "TopUser";
			manager.Password = string.Empty;
			string message;
			Assert.True(manager.Connect(out message), message);
			Assert.True(manager.Login(out message), message);
			Assert.Equal(TzCommandError.OK, manager.LoadClients());
			Assert.Equal(TzCommandError.OK, manager.SetGlobalClient(manager.Clients.Single(c => c.GUID == clientGuid)));
			return manager;
		}

		static Transaction Save(TzClientManager manager, DateTime docDate, int debit, int credit, decimal amount, int costCenter = 0)
		{
			var transaction = new Transaction();
			transaction.TransactionType = TzTransactionType.Simple;
			transaction.DocDate = docDate;
			transaction.DocNum = -1;
			transaction.IsConfirmed = true;
			var posting = new Posting { AccountFID = debit, Amount = amount, IsDebit = true };
			if (costCenter > 0)
				posting.CostCenterFID = costCenter;
			transaction.AddPosting(posting);
			transaction.AddPosting(new Posting { AccountFID = credit, Amount = amount, IsDebit = false });
			Assert.Equal(TzCommandError.OK, manager.SaveTransaction(transaction));
			return transaction;
		}

		[Fact]
		public void AccountBalanceAtADate()
		{
			using (TzClientManager manager = ClientWithAccounts("Saldo Stichtag AG", "SS", out _, out int cashID, out int bankID, out _))
			{
				Save(manager, new DateTime(2026, 3, 15), cashID, bankID, 300m);
				Save(manager, new DateTime(2026, 6, 1), bankID, cashID, 120m);

				Assert.Equal(TzCommandError.OK, manager.GetAccountBalanceByDate(new Account { ID = cashID }, new DateTime(2026, 4, 30), out decimal balance, out _));
				Assert.Equal(300m, balance);
				Assert.Equal(TzCommandError.OK, manager.GetAccountBalanceByDate(new Account { ID = cashID }, new DateTime(2026, 12, 31), out balance, out _));
				Assert.Equal(180m, balance);
			}
		}

		[Fact]
		public void BankStatementEntryLinkedToATransaction()
		{
			using (TzClientManager manager = ClientWithAccounts("Bankabgleich AG", "BL", out _, out int cashID, out int bankID, out _))
			{
				Transaction first = Save(manager, new DateTime(2026, 3, 15), bankID, cashID, 300m);
				Transaction second = Save(manager, new DateTime(2026, 3, 16), bankID, cashID, 40m);

				Assert.True(manager.LinkBankTransaction("E-0315-1", first.ID).Result);
				// derselbe Eintrag an einen anderen Beleg: die Verbindung wird ersetzt
				Assert.True(manager.LinkBankTransaction("E-0315-1", second.ID).Result);
				using (var db = fixture.OpenDatabase())
				{
					var linked = new SqlCommand("SELECT transactionFID FROM [BankLink] WHERE entryID = 'E-0315-1'", db).ExecuteScalar();
					Assert.Equal(second.ID, linked);
					Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [BankLink] WHERE entryID = 'E-0315-1'", db).ExecuteScalar()));
				}
			}
		}

		[Fact]
		public void CostCenterAmountsOfAnAccount()
		{
			using (TzClientManager manager = ClientWithAccounts("Kostenstellen Beträge AG", "KB", out int clientID, out _, out int bankID, out int costID))
			{
				int k1;
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive, groupFID, parentFID) VALUES (" + clientID + ", 'K1', 'Verwaltung', 0, 0, 0, 0, 0)", db).ExecuteNonQuery();
					k1 = Convert.ToInt32(new SqlCommand("SELECT costcenterID FROM [CostCenter] WHERE code = 'K1' AND clientFID = " + clientID, db).ExecuteScalar());
				}
				Save(manager, new DateTime(2026, 2, 1), costID, bankID, 1500m, k1);
				Save(manager, new DateTime(2026, 3, 1), costID, bankID, 200m);

				CCDataAmount amount = manager.GetCCAmounts("Kostenstellen Beträge AG", "6000", "K1", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), out string message);
				Assert.True(amount != null, message);
				Assert.Equal(1500m, amount.balAmount);
			}
		}

		[Fact]
		public void FinancialRatioOfTheClient()
		{
			// der Kennzahlenbaum, wie ihn 015 TzMISNavPane und TzFCRFormulasTree speichern
			Action<Connection> tree = c => FRTreeCommandTests.SaveItem(c, FRTreeCommandTests.SaveTree(c, "Kennzahlen", TzFRTreeType.frtFR, 0), -1,
				TzFRFormulaItemTreeType.Formula, "Liquide Mittel", "balance[1000] + balance[1020]");
			using (TzClientManager manager = ClientWithAccounts("Kennzahl API AG", "KA", out _, out int cashID, out int bankID, out int costID, tree))
			{
				Save(manager, new DateTime(2026, 3, 15), cashID, costID, 300m);
				Save(manager, new DateTime(2026, 4, 1), bankID, cashID, 120m);

				Assert.Equal(TzCommandError.OK, manager.GetFrValueByNameDatesAndClient("Kennzahlen", "Liquide Mittel",
					new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), out decimal value, out string message));
				Assert.Equal(string.Empty, message);
				Assert.Equal(300m, value);
			}
		}
	}
}
