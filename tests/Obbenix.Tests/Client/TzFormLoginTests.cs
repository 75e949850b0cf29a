using System;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Anmeldung des PelvaTor (TzFormLogin, TzClient) an einem im Test gestarteten TzServer (unter Xvfb).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormLoginTests
	{
		readonly TzServerFixture fixture;

		public TzFormLoginTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		string Address => "127.0.0.1:" + fixture.Server.Port;

		[Fact]
		public void TheLoginWindowLogsTheDefaultUserInAndTheClientTakesTheGroupsRights()
		{
			TzClient.ClientSettings.Ip = Address;
			TzClient.ClientSettings.Login = "TopUser";
			TzClient.ClientSettings.Password = string.Empty;
			TzClient.ClientSettings.PassKey = string.Empty;

			bool updated = false;
			NullEventHandler onUpdate = () => updated = true;
			TzAccessManager.Instance.AccessUpdated += onUpdate;
			try
			{
				using (TzClient client = new TzClient())
				{
					using (TzFormLogin login = new TzFormLogin(client))
					using (Timer guard = new Timer { Interval = 60000 })
					{
						// eine Meldung statt der Anmeldung hielte den Test an: nach einer Minute schliessen
						guard.Tick += (s, e) =>
						{
							guard.Stop();
							for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
								Application.OpenForms[i].Close();
						};
						guard.Start();
						login.isAutoLogin = true;
						Assert.Equal(DialogResult.OK, login.ShowDialog());
						Assert.True(login.IsLogined);
					}
					Assert.True(client.IsLogined);
					Assert.Equal("TopUser", client.LoginName);

					// die Rechte kamen mit der Anmeldung; TzAccessManager blendet damit Menüs und Seiten ein und aus
					client.UpdateAccess();
					Assert.True(updated);
					Assert.True(client.SaR.Access(TzAccessArea.GROUP_ACCOUNTS));

					client.Disconnect();
				}
			}
			finally
			{
				TzAccessManager.Instance.AccessUpdated -= onUpdate;
				TzAccessManager.Instance.UpdateAccess(new TzSarInfo[0]);
			}
		}

		[Fact]
		public void AWrongLoginIsRefusedWithTheTextOfTheError()
		{
			using (TzClient client = new TzClient())
			{
				string message;
				Assert.True(client.Connect(Address, out message), message);
				// ein Benutzer, den es nicht gibt: ein falsches Passwort des TopUser sperrte ihn für die anderen Tests einige Sekunden
				client.LoginName = "Niemand";
				client.Password = "falsch";
				Assert.False(client.Login(out message));
				Assert.Equal(TzCommandError.GLOBAL_LOGIN_FAILED, client.CmdError);
				// der Text der Meldung, nicht der Name des Fehlers
				Assert.Equal(TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_FAILED), message);
				Assert.Equal("Invalid user login and/or password", message);
			}
		}
	}
}
