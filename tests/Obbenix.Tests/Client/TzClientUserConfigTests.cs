using System;
using System.IO;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Die Benutzerkonfiguration des PelvaTor (TzClient.UserConfig, Datei ClientSettings.ConfigName im
	/// Anwendungsdatenordner): was beim Beenden gespeichert wird, ist nach der nächsten Anmeldung wieder da.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzClientUserConfigTests
	{
		readonly TzServerFixture fixture;

		public TzClientUserConfigTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ATemplateShortcutSavedAtTheEndIsBackAfterTheNextLogin()
		{
			string address = "127.0.0.1:" + fixture.Server.Port;
			Guid shortcut = Guid.NewGuid();
			try
			{
				using (TzClient client = new TzClient())
				{
					TzFormClientSelectionTests.LoginTopUser(client, address);
					TzClient.UserConfig.TemplateShortcuts.Add(shortcut);
					client.SaveUserConfig();
					client.Disconnect();
				}
				using (TzClient client = new TzClient())
				{
					TzFormClientSelectionTests.LoginTopUser(client, address);
					Assert.True(TzClient.UserConfig.TemplateShortcuts.Contains(shortcut));
					client.Disconnect();
				}
			}
			finally
			{
				File.Delete(Path.Combine(TzTypesSettings.AppDataDirectory, TzClient.ClientSettings.ConfigName));
			}
		}
	}
}
