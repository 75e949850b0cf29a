using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Geschäftsjahre des Mandanten (015 TzFiscalYearDVManager, die Liste der Seite TzFiscalYearNavPane): die Liste liest
	/// sich selbst neu, wenn der Mandant wechselt (TzClient.AfterChangeClient); die Seite selbst tut dabei nichts
	/// (TzFiscalYearNavPane.OnClientChanged ist leer).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFiscalYearDVManagerTests
	{
		readonly TzServerFixture fixture;

		public TzFiscalYearDVManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		internal void Login(TzClient client, Guid clientGuid)
		{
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
		}

		[Fact]
		public void TheListFollowsTheClientChange()
		{
			Guid first, second;
			int id;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				first = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Jahre Eins AG", "FYA", new DateTime(2026, 1, 1)), out id);
				second = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Jahre Zwei AG", "FYB", new DateTime(2025, 1, 1)), out id);
			}
			using (TzClient client = new TzClient())
			{
				Login(client, first);
				using (var dvm = new TzFiscalYearDVManager(null, TzDataViewMode.Tree, TzHelpTopic.tzHelpFiscalYearList))
				{
					Assert.Equal(new[] { "2026" }, dvm.Grid.Rows.Cast<TzRow>().Select(r => ((string)r["name"].Value).Trim()));

					// wie das Hauptfenster nach dem Lesen der Mandantenliste (TzClientUI.OnGlobalGetClients)
					client.Generate_BeforeChangeClient();
					Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == second)));
					client.Generate_ChangeClient();
					client.Generate_AfterChangeClient();
					Assert.Equal(new[] { "2025" }, dvm.Grid.Rows.Cast<TzRow>().Select(r => ((string)r["name"].Value).Trim()));
				}
			}
		}
	}
}
