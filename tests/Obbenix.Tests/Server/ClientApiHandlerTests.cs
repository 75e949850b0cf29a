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
	/// Kostenstelle (CMD_CC_AMOUNTS_GET) und eine Kennzahl (CMD_FR_TREE_GET, CMD_FR_TREE_GET_DATA); Bankkonto speichern
	/// (CMD_MD_BANKACCOUNT_SAVE), Buchungen eines Kontos (CMD_GET_ACCOUNT_POSTINGS) und Partei über ihre freie Nummer
	/// (CMD_PARTY_FIND_FREE), über 024 TzClientManager an den TzServer der Testsammlung.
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
		internal TzClientManager ClientWithAccounts(string name, string code, out int clientID, out int cashID, out int bankID, out int costID, Action<Connection> prepare = null)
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
			TzClientManager manager = Login();
			Assert.Equal(TzCommandError.OK, manager.LoadClients());
			Assert.Equal(TzCommandError.OK, manager.SetGlobalClient(manager.Clients.Single(c => c.GUID == clientGuid)));
			return manager;
		}

		/// <summary>Als TopUser über 024 angemeldet</summary>
		TzClientManager Login()
		{
			var manager = new TzClientManager(true, false);
			manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
			manager.LoginName = "TopUser";
			manager.Password = string.Empty;
			string message;
			Assert.True(manager.Connect(out message), message);
			Assert.True(manager.Login(out message), message);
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

		// Berichtssprache des Benutzers im Mandanten (024 ClientSAPIWrp SetRepLanguage): eine unbekannte wird verweigert, die
		// gesetzte zeigt eine neue Anmeldung im Mandanten nach der Abmeldung als currRepLanguageFID
		[Fact]
		public void ReportLanguageOfTheUserInTheClient()
		{
			using (TzClientManager manager = ClientWithAccounts("Berichtssprache AG", "BS", out _, out _, out _, out _))
			{
				var language = new RepLanguage();
				using (var db = fixture.OpenDatabase())
					language[TzRepLanguageFilter.repLanguageID].Value = Convert.ToInt32(new SqlCommand(
						"INSERT INTO [RepLanguage] ([code], [name], [isSystem]) VALUES ('BS', 'Berichtssprache', 0); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
				var unknown = new RepLanguage();
				unknown[TzRepLanguageFilter.repLanguageID].Value = 987654;

				Assert.Equal(TzCommandError.OK, manager.SetRepLanguage(language));
				Assert.Equal(TzCommandError.IntegrityFailure, manager.SetRepLanguage(unknown));
				Guid clientGuid = manager.Client.GUID;
				Assert.Equal(TzCommandError.OK, manager.Logout());
				using (Connection c = fixture.Connect())
				{
					using (TzQuery answer = c.Login("TopUser", string.Empty))
						Assert.Equal(TzCommandError.OK, answer.Result);
					using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
						Assert.Equal(language.ID, (int)answer.DS.Tables["Current"].Rows[0]["currRepLanguageFID"]);
				}
			}
		}

		// Berichtssprachen der Datenbank in der Antwort der Mandantenwahl und der Anmeldung (Tabelle RepLanguage, 024
		// OnLoadGlobalClientsCore): eine Sprache der Liste gesetzt, ist sie nach der nächsten Anmeldung die aktuelle
		[Fact]
		public void ReportLanguagesOfTheDatabaseInTheLoginAnswer()
		{
			using (var db = fixture.OpenDatabase())
				new SqlCommand("INSERT INTO [RepLanguage] ([code], [name], [isSystem]) VALUES ('EN', 'English', 0); " +
					"INSERT INTO [RepLanguage] ([code], [name], [isSystem]) VALUES ('FR', 'Français', 0)", db).ExecuteNonQuery();
			RepLanguage english;
			using (TzClientManager manager = ClientWithAccounts("Berichtssprachen AG", "RL", out _, out _, out _, out _))
			{
				Assert.Contains(manager.RepLanguages, l => l.Code == "FR");
				english = manager.RepLanguages.Single(l => l.Code == "EN");
				Assert.Equal(TzCommandError.OK, manager.SetRepLanguage(english));
			}
			using (TzClientManager manager = Login())
			{
				Assert.Equal(english.ID, manager.RepLanguage.ID);
				Assert.Equal("English", manager.RepLanguage.Name);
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

		[Fact]
		public void BankAccountSavedAndReadBack()
		{
			using (TzClientManager manager = ClientWithAccounts("Bankkonto API AG", "BK", out _, out _, out int bankID, out _))
			{
				var account = new BankAccount { Name = "Hausbank", Iban = "ch60 0070 0000 1100 0020 4", AccountFID = bankID, BankAccountType = TzBankAccountType.BankAccount };
				TzCommandError saved = manager.SaveBankAccount(account);
				Assert.True(saved == TzCommandError.OK, saved + ": " + manager.ErrorMessage);
				Assert.True(account.ID > 0);

				Assert.Equal(TzCommandError.OK, manager.LoadBankAccounts());
				BankAccount read = Assert.Single(manager.BankAccounts);
				Assert.Equal(account.ID, read.ID);
				Assert.Equal("Hausbank", read.Name);
				// die IBAN ohne Leerzeichen, gross
				Assert.Equal("CH6000700000110000204", read.Iban);
				Assert.Equal("1020", read.AccountCode);
			}
		}

		[Fact]
		public void PostingsOfAnAccountAsTheyWereMade()
		{
			using (TzClientManager manager = ClientWithAccounts("Kontoauszug API AG", "KZ", out _, out int cashID, out int bankID, out int costID))
			{
				Save(manager, new DateTime(2026, 3, 15), cashID, bankID, 300m);
				Save(manager, new DateTime(2026, 6, 1), bankID, cashID, 120m);
				// später erfasst, früher datiert
				Save(manager, new DateTime(2026, 2, 1), costID, cashID, 50m);

				Assert.Equal(TzCommandError.OK, manager.GetAccountPostings(cashID, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), out IData data));
				var postings = data.Cast<BalancePosting>().ToList();
				Assert.True(postings[0].IsCFPosting);
				Assert.Equal(0m, postings[0].Balance);
				// nach Datum: Beleg 3 (Miete an Kasse), 1 (Kasse an Bank), 2 (Bank an Kasse), mit laufendem Saldo
				Assert.Equal(new[] { "3 2026-02-01 0 50 -50", "1 2026-03-15 300 0 250", "2 2026-06-01 0 120 130" },
					postings.Skip(1).Select(p => $"{p.DocNum} {p.DocDate:yyyy-MM-dd} {p.DebitAmount:0.##} {p.CreditAmount:0.##} {p.Balance:0.##}"));

				// die Periode ab April: was davor liegt, steht im Saldovortrag
				Assert.Equal(TzCommandError.OK, manager.GetAccountPostings(cashID, new DateTime(2026, 4, 1), new DateTime(2026, 12, 31), out data));
				postings = data.Cast<BalancePosting>().ToList();
				Assert.Equal(2, postings.Count);
				Assert.Equal(250m, postings[0].Balance);
				Assert.Equal(130m, postings[1].Balance);
				// ein Konto, das der Mandant nicht hat
				Assert.Equal(TzCommandError.UNDEFINED_ACCOUNT, manager.GetAccountPostings(999999, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), out data));
			}
		}

		[Fact]
		public void PartyFoundByItsFreeNumber()
		{
			using (TzClientManager manager = ClientWithAccounts("Freie Nummer AG", "FN", out _, out _, out _, out _))
			{
				var party = new Party { Name = "Lieferant Frei", FreePartyNum = "L-4711" };
				Assert.Equal(TzCommandError.OK, manager.SaveParty(party));

				Assert.Equal(TzCommandError.OK, manager.FindFreeParty("L-4711", out Party found));
				Assert.Equal(party.ID, found.ID);
				Assert.Equal("Lieferant Frei", found.Name);
				Assert.Equal(TzCommandError.PARTY_NOT_FOUND, manager.FindFreeParty("L-0000", out _));
			}
		}
	}
}
