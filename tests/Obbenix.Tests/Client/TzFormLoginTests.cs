using System;
using System.Linq;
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

		/// <summary>
		/// Nach einem falschen Passwort (andere Tests des Servers) sperrt der Server den TopUser einige Sekunden
		/// (TzCommandError.AccountLockedTryLater, "Wait N sec"): so lange warten, dann wieder abmelden.
		/// </summary>
		void WaitForTopUserUnlocked()
		{
			using (TzClient probe = new TzClient())
			{
				probe.UseSSL = false;
				string message;
				for (int i = 0; i < 20; i++)
				{
					Assert.True(probe.Connect(Address, out message), message);
					probe.LoginName = "TopUser";
					probe.Password = string.Empty;
					bool logined = probe.Login(out message);
					TzCommandError error = probe.CmdError;
					probe.Disconnect();
					if (logined || error != TzCommandError.AccountLockedTryLater)
						return;
					System.Threading.Thread.Sleep(1000);
				}
			}
		}

		[Fact]
		public void TheLoginWindowLogsTheDefaultUserInAndTheClientTakesTheGroupsRights()
		{
			TzClient.ClientSettings.Ip = Address;
			TzClient.ClientSettings.Login = "TopUser";
			TzClient.ClientSettings.Password = string.Empty;
			TzClient.ClientSettings.PassKey = string.Empty;
			// der Server des Tests hat kein Zertifikat
			TzClient.ClientSettings.UseSSL = false;
			WaitForTopUserUnlocked();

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

		/// <summary>
		/// Eine abgelehnte Anmeldung über OK zeigt die Meldung, danach steht das Anmeldefenster wieder da (unter Mono schloss
		/// das DialogResult des Knopfs OK das modale Fenster, auch nachdem Login() es auf None zurückgesetzt hatte).
		/// </summary>
		[Fact]
		public void ARefusedLoginLeavesTheLoginWindowOpenForTheNextTry()
		{
			TzClient.ClientSettings.Ip = Address;
			// ein Benutzer, den es nicht gibt: ein falsches Passwort des TopUser sperrte ihn für die anderen Tests einige Sekunden
			TzClient.ClientSettings.Login = "Niemand";
			TzClient.ClientSettings.Password = "falsch";
			TzClient.ClientSettings.PassKey = string.Empty;
			TzClient.ClientSettings.UseSSL = false;
			int messages = 0;
			bool openAfterRefusal = false;
			using (TzClient client = new TzClient())
			using (TzFormLogin login = new TzFormLogin(client))
			using (Timer closer = new Timer { Interval = 200 })
			using (Timer user = new Timer { Interval = 500 })
			{
				// die Meldung schliesst der Test wie der Benutzer
				closer.Tick += (s, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						messages++;
						box.Close();
					}
				};
				int step = 0;
				user.Tick += (s, e) =>
				{
					user.Stop();
					if (step++ == 0)
					{
						// OK wie mit der Maus (Enter: derselbe Knopf)
						((Button)login.AcceptButton).PerformClick();
						user.Start();
						return;
					}
					openAfterRefusal = login.Visible && !login.IsLogined;
					login.DialogResult = DialogResult.Cancel;
				};
				login.Shown += (s, e) => user.Start();
				closer.Start();
				Assert.Equal(DialogResult.Cancel, login.ShowDialog());
			}
			Assert.Equal(1, messages);
			Assert.True(openAfterRefusal);
		}

		[Fact]
		public void AWrongLoginIsRefusedWithTheTextOfTheError()
		{
			using (TzClient client = new TzClient())
			{
				string message;
				client.UseSSL = false;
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
