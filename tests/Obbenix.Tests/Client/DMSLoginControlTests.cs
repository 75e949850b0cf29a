using System;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Dms;
using Obbenix.Tests.Server;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Anmeldung eines DMS-Profils im Client (026 DMSEditorProviderItem → MFilesLoginControl): der Server meldet sich
	/// mit den Anmeldedaten des Profils beim M-Files-Stand-in (Tresor-Ordner) an und gibt dessen Ablagen zurück.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class DMSLoginControlTests : IClassFixture<MFilesVaultFolder>
	{
		const string ClientName = "DMS Anmeldung AG";

		readonly TzServerFixture fixture;
		readonly MFilesVaultFolder vault;

		public DMSLoginControlTests(TzServerFixture fixture, MFilesVaultFolder vault)
		{
			this.fixture = fixture;
			this.vault = vault;
		}

		// Mandant, für den der Benutzer das DMS hat (UserClient.useDMS: der Weg durch die Lizenzprüfung der Ablage)
		void EnsureClientWithDms()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				using (SqlConnection db = fixture.OpenDatabase())
				{
					using (var cmd = new SqlCommand("SELECT COUNT(*) FROM [Client] WHERE [name] = @name", db))
					{
						cmd.Parameters.AddWithValue("@name", ClientName);
						if ((int)cmd.ExecuteScalar() > 0)
							return;
					}
					int clientID;
					TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(ClientName, "DMSANM", new DateTime(2026, 1, 1)), out clientID);
					using (var cmd = new SqlCommand("UPDATE [UserClient] SET [useDMS] = 1 WHERE [clientFID] = @id AND [userFID] = (SELECT [userID] FROM [UserAccount] WHERE [login] = 'TopUser')", db))
					{
						cmd.Parameters.AddWithValue("@id", clientID);
						Assert.Equal(1, cmd.ExecuteNonQuery());
					}
				}
			}
		}

		TzClientManager LoginTo(string clientName)
		{
			var manager = new TzClientManager(true, false);
			manager.Settings.IsReadOnly = true;
			manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
			manager.UseSSL = false;
			manager.LoginName = "TopUser";
			manager.Password = string.Empty;
			string message;
			Assert.True(manager.Connect(out message), message);
			Assert.True(manager.Login(out message), message);
			Assert.Equal(TzCommandError.OK, manager.LoadClients());
			Assert.Equal(TzCommandError.OK, manager.SetGlobalClientByName(clientName));
			return manager;
		}

		MFilesDMSSettings Profile(string password)
		{
			var profile = new MFilesDMSSettings();
			var login = (MFilesLoginSettings)profile.GeneralSettings;
			login.Name = "M-Files Buchhaltung";
			login.Url = vault.Root;
			login.User = "archiv";
			login.Password = password;
			return profile;
		}

		[Fact]
		public void Relogin_ListsTheVaultOfTheStandIn()
		{
			EnsureClientWithDms();
			using (TzClientManager manager = LoginTo(ClientName))
			{
				DMSEditorProviderItem editor = DMSEditorProviderItem.GetByType(manager, DMSType.MFiles);
				Assert.IsType<MFilesDMSEditorProviderItem>(editor);

				MFilesDMSSettings profile = Profile("geheim");
				using (var control = (DMSBaseListLoginControl)editor.GetGeneralLoginControl(profile))
				{
					Assert.IsType<MFilesLoginControl>(control);
					bool relogined = false;
					control.OnRelogin += (s, e) => relogined = true;

					control.Relogin(true);

					Assert.True(relogined);
					Assert.True(control.Logined);
					BaseListDMSFileSettingsBase list = Assert.Single(control.GetLists(), l => l.ListName == "Buchhaltung");
					Assert.Equal(profile.ID, list.ProfileID);
					// die Einstellungen, die der Server nach der Anmeldung zurückgibt, gehören zum selben Profil
					Assert.Equal(profile.ID, control.Settings.ID);
				}
				manager.Logout();
			}
		}

		[Fact]
		public void Relogin_WithWrongPassword_IsNotLoginedAndHasNoLists()
		{
			EnsureClientWithDms();
			using (TzClientManager manager = LoginTo(ClientName))
			{
				DMSEditorProviderItem editor = DMSEditorProviderItem.GetByType(manager, DMSType.MFiles);
				using (var control = (DMSBaseListLoginControl)editor.GetGeneralLoginControl(Profile("falsch")))
				{
					control.Relogin(true);

					Assert.False(control.Logined);
					Assert.Empty(control.GetLists());
				}
				manager.Logout();
			}
		}
	}
}
