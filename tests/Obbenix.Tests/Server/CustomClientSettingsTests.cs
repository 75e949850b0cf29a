using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Eigene Einstellungen des Mandanten (028 IxvaLia ClientSettingsController über 024 TzClientManager): speichern, Namen,
	/// lesen, löschen (CMD_CUSTOM_CLIENT_SETTINGS_*), über TCP an den TzServer der Testsammlung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class CustomClientSettingsTests
	{
		readonly TzServerFixture fixture;

		public CustomClientSettingsTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet Settings(string name, string value = null)
		{
			var ds = new DataSet("DS");
			DataTable t = ds.Tables.Add("ClientConfig");
			t.Columns.Add("settingsName", typeof(string));
			if (value != null)
				t.Columns.Add("value", typeof(string));
			DataRow r = t.Rows.Add(name);
			if (value != null)
				r["value"] = value;
			return ds;
		}

		[Fact]
		public void ASettingIsSavedListedReadAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Einstellungen AG", "EA", new DateTime(2026, 1, 1)), out _);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				using (TzQuery answer = c.Ask(TzCommand.SAVE_CLIENT_CUSTOM_SETTINGS, Settings("addin", "<a>1</a>")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.READ_CLIENT_CUSTOM_SETTINGS_NAMES, new DataSet("DS")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal("addin", answer.DS.Tables["ClientConfig"].Rows[0]["settingsName"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.READ_CLIENT_CUSTOM_SETTINGS, Settings("addin")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal("<a>1</a>", answer.DS.Tables["ClientConfig"].Rows[0]["value"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.CLIENT_DELETE_SETTINGS, Settings("addin")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.READ_CLIENT_CUSTOM_SETTINGS, Settings("addin")))
					Assert.Equal(TzCommandError.ClientSettingsNotFound, answer.Result);
			}
		}
	}
}
