using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Seite Stammdaten ▸ MWST-Code (015 TzVATDVManager, von TzMasterDataNavPane geöffnet): die Antwort auf SelectVAT
	/// (CMD_MD_VATCODES_GET) trägt mit dem Schema die Konten (Tabelle Account, 009 TzVATDVManager.FillSchema).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzVATDVManagerTests
	{
		readonly TzServerFixture fixture;

		public TzVATDVManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ThePageListsTheVatCodesOfTheClient()
		{
			Guid clientGuid;
			using (Connection c = fixture.Connect())
			{
				clientGuid = DataViewTests.LoginWithClient(c);
				using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, DataViewTests.In(MasterDataTests.VatRow(-1, "VK30", 7.7m))))
					Assert.Equal(TzCommandError.OK, answer.Result);
			}
			using (TzClient client = new TzClient())
			{
				new TzFiscalYearDVManagerTests(fixture).Login(client, clientGuid);
				using (var dvm = new TzVATDVManager(null, TzDataViewMode.List))
					Assert.Contains("VK30", dvm.Grid.Rows.Cast<TzRow>().Select(r => (string)r["code"].Value));
			}
		}
	}
}
