using System;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Liste der Seite Party Address (015 TzPartyNavPane, TzPartyDVManager): ihre Abfrage (UpdatePartyDataView =
	/// CMD_PARTIES_GET mit Tabelle DataView) kommt über die Datenansicht des Servers zurück, mit den Parteien des Mandanten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzPartyDVManagerTests
	{
		readonly TzServerFixture fixture;

		public TzPartyDVManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ThePartyAddressListShowsThePartiesOfTheClient()
		{
			string address = "127.0.0.1:" + fixture.Server.Port;
			string prefix = "Adressliste " + Guid.NewGuid().ToString("N").Substring(0, 6);
			PartySearchServiceTests.SaveParties(address, prefix + " Huber", prefix + " Keller");

			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, address);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				using (var dvm = new PelvaTor.TzPartyDVManager(null, TzDataViewMode.View))
				{
					Assert.Equal(TzDataViewEnum.Party, dvm.DataView.DataViewEnum);
					var names = dvm.Grid.Rows.Cast<TzRow>().Select(r => Convert.ToString(r["name"].Value).Trim()).ToList();
					Assert.Contains(prefix + " Huber", names);
					Assert.Contains(prefix + " Keller", names);
				}
				client.Disconnect();
			}
		}
	}
}
