using System;
using System.Data;
using IxtaVik;
using JalraRex;
using PelvaTor;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Mandant ▸ Set Defaults ▸ OK (015 TzFormDefaults.Save): SaveESRSettings (CMD_ESR_DETAIL_SAVE) mit den Vorgaben (IsDefault,
	/// wie COMCMD_LOAD_DEFAULTS sie lieferte) und der Mandantenkonfiguration mit den ESR-Einstellungen (ClientConfig).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class SaveDefaultsTests
	{
		readonly TzServerFixture fixture;
		public SaveDefaultsTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void SaveESRSettingsStoresDefaultsAndEsrSettings()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Vorgaben Speichern AG", "VSP", new DateTime(2025, 1, 1)));
				var ds = new DataSet("DS");
				using (TzQuery answer = Ask(c, TzCommand.COMCMD_LOAD_DEFAULTS))
					ds.Tables.Add(answer.DS.Tables["IsDefault"].Copy());
				ds.Tables["IsDefault"].Rows[0]["useDebtorFreePartyNum"] = true;
				var config = new TzClientConfig();
				Open(c);
				JalraRex.Utils.ConfigHelper.GetConfig(c, out string stored, "", cl);
				Done(c);
				config.Version = JalraRex.Utils.ConfigHelper.GetClientConfigVersion(stored) + 1;
				config.ESRSettings.PartyNumLength = 4;
				DataTable cfg = ds.Tables.Add("ClientConfig");
				cfg.Columns.Add("value", typeof(string));
				cfg.Columns.Add("returnVersionError", typeof(bool));
				cfg.Rows.Add(TzConfigManager.Serialize(config), true);

				using (TzQuery answer = Ask(c, TzCommand.SaveESRSettings, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Open(c);
				Assert.True((bool)Scalar(c, $"SELECT [useDebtorFreePartyNum] FROM [IsDefault] WHERE [clientFID] = {cl}"));
				JalraRex.Utils.ConfigHelper.GetConfig(c, out stored, "", cl);
				Done(c);
				var saved = new TzClientConfig();
				TzConfigManager.Deserialize(saved, stored);
				Assert.Equal(4, saved.ESRSettings.PartyNumLength);

				// ohne Vorgaben (IsDefault) weist der Server die Anfrage ab
				ds.Tables.Remove("IsDefault");
				using (TzQuery answer = Ask(c, TzCommand.SaveESRSettings, ds))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
