using System;
using System.Linq;
using System.Threading;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using PelvaTor.Controls.SearchBox.Model;
using PelvaTor.Controls.SearchBox.Services;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Datenquelle des Suchfelds der Parteien (PartySearchBox in Rechnungsmaske und Abgleich): die Parteien des
	/// geöffneten Mandanten von einem im Test gestarteten TzServer, gesucht, sortiert und nach Kennung gefunden.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PartySearchServiceTests
	{
		readonly TzServerFixture fixture;

		public PartySearchServiceTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Legt eine Partei über die SAPI an (wie ein Fremdprogramm).</summary>
		internal static void SaveParties(string address, params string[] names)
		{
			IManager manager = new ManagerNoGUI();
			try
			{
				manager.UseSSL = false;
				string msg = null;
				for (int i = 0; i < 50 && !manager.Login(address, "TopUser", string.Empty, out msg); i++)
					Thread.Sleep(200);
				Assert.True(manager.IsLogined, msg);
				IClient client = manager.Clients.Cast<IClient>().First(c => c.Name == TzServerFixture.ClientName);
				Assert.Equal(0, manager.SetGlobalClient(client));
				foreach (string name in names)
					Assert.Equal(0, manager.SaveParty(new Party { Name = name, ShortName = name.Substring(name.Length - 3) }));
				manager.Logout();
			}
			finally
			{
				((IDisposable)manager).Dispose();
			}
		}

		[Fact]
		public void TheSearchTextFindsThePartiesOfTheOpenClientInTheChosenOrder()
		{
			string address = "127.0.0.1:" + fixture.Server.Port;
			string prefix = "Suchfeld " + Guid.NewGuid().ToString("N").Substring(0, 6);
			SaveParties(address, prefix + " Meier", prefix + " Müller");

			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, address);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				ISearchService service = new PartyTableSearchService(() => TzPersonRole.Undefined);

				// Gross-/Kleinschreibung egal, absteigend nach Name: Müller vor Meier
				ItemsResult found = service.SelectPage(prefix.ToUpperInvariant(), "name DESC", 1000, 0, CancellationToken.None).Result;
				Assert.Equal(2, found.TotalItemsCount);
				Assert.Equal(prefix + " Müller", found.Items[0].GetValue("name"));
				Assert.Equal(1, found.Items[1].Index);

				// die Seite mit einer Partei nach ihrer Kennung (ohne Suchtext: alle Parteien)
				int id = found.Items[1].Id;
				ItemsResult page = service.SelectById(string.Empty, 1000, id, CancellationToken.None).Result;
				Assert.Equal(prefix + " Meier", page.Items.Single(i => i.Id == id).GetValue("name"));
				Assert.True(page.TotalItemsCount >= 2);

				// ein Text, den keine Partei hat
				Assert.Equal(0, service.SelectPage(prefix + " Zzz", string.Empty, 1000, 0, CancellationToken.None).Result.TotalItemsCount);
				client.Disconnect();
			}
		}
	}
}
