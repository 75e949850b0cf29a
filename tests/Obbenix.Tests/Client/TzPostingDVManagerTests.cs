using System;
using System.Linq;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Die Buchungsliste der Hauptbuch-Seite (TzGeneralLedgerNavPane, "Alle Buchungen"): ihr TzPostingDVManager liest die
	/// Buchungen des Geschäftsjahrs mit CMD_TRANSACTIONS_GET und zeigt je Buchungszeile Konto, Gegenkonto, Text und Betrag;
	/// gegen einen im Test gestarteten TzServer (unter Xvfb). Die Seite selbst prüft vorher die Lizenz (Journal), die der
	/// Demo-Lizenz fehlt: der Test beginnt hinter dieser Prüfung mit dem Manager, den die Seite anlegt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzPostingDVManagerTests
	{
		readonly TzServerFixture fixture;

		public TzPostingDVManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Mandant mit Geschäftsjahr 2026, Kasse (1000) und Bank (1020); meldet den Client an und wählt ihn.</summary>
		int LoginToNewClient(TzClient client, string name, string code)
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			}
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int coaID = TzBooksTests.InsertChart(info, clientID);
				TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
				TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
			}
			client.UseSSL = false;
			string message = null;
			for (int i = 0; ; i++)
			{
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				if (client.Login(out message))
					break;
				TzCommandError error = client.CmdError;
				client.Disconnect();
				Assert.True(error == TzCommandError.AccountLockedTryLater && i < 20, message);
				System.Threading.Thread.Sleep(1000);
			}
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));
			return clientID;
		}

		/// <summary>Einfache Buchung Soll an Haben über den Client (CMD_TRANSACTION_SAVE).</summary>
		static void Post(TzClient client, string debit, string credit, decimal amount, string text)
		{
			// die Konten des Geschäftsjahrs, wie sie der Client mit dem Geschäftsjahr liest
			System.Data.DataTable accounts;
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_FISCALYEAR_LOAD))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				accounts = answer.DS.Tables["Account"].Copy();
			}
			Func<string, int> id = code => (int)accounts.Rows.Cast<System.Data.DataRow>().Single(r => ((string)r["code"]).Trim() == code)["accountID"];
			var transaction = new Transaction { TransactionType = TzTransactionType.Simple, DocDate = new DateTime(2026, 3, 10), IsConfirmed = true };
			transaction.AddPosting(new Posting { AccountFID = id(debit), Amount = amount, IsDebit = true, Text = text });
			transaction.AddPosting(new Posting { AccountFID = id(credit), Amount = amount, IsDebit = false, Text = text });
			Assert.Equal(TzCommandError.OK, client.SaveTransaction(transaction));
		}

		[Fact]
		public void ThePostingListOfTheGeneralLedgerShowsAPostedTransaction()
		{
			using (TzClient client = new TzClient())
			{
				LoginToNewClient(client, "Hauptbuch AG", "HB1");
				Post(client, "1000", "1020", 300m, "Einlage");

				// wie TzGeneralLedgerNavPane.InitDVManager bei "Alle Buchungen"
				using (var dvManager = new TzPostingDVManager(null, TzDataViewMode.TransactionReport | TzDataViewMode.SelectionGridMode, TzDVStateEnum.ALLDATA, false, true))
				{
					var rows = dvManager.Grid.Rows.Cast<TzRow>().ToList();
					TzRow debit = rows.Single(r => Convert.ToString(r["accountCode"].Value).Trim() == "1000");
					Assert.Equal("Einlage", Convert.ToString(debit["text"].Value).Trim());
					Assert.Equal(300m, Convert.ToDecimal(debit["debitDisplayAmount"].Value));
					Assert.Contains(rows, r => Convert.ToString(r["accountCode"].Value).Trim() == "1020" && Convert.ToDecimal(r["creditDisplayAmount"].Value) == 300m);
				}
			}
		}
	}
}
