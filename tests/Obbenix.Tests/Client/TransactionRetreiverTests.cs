using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Dokumentenliste der Buchungen aus dem DMS (015 TransactionRetreiver über den DMSManager der Mandantenkonfiguration):
	/// die noch nicht verknüpften Belege im DocuWare-Stand-in (Ordner) des Mandanten, wie FormDMSDocuments sie zeigt.
	/// </summary>
	public sealed class DocuwareInboxFolder : IDisposable
	{
		public const string CabinetId = "5e1b7c2a-3d4f-4a6b-8c9d-1e2f3a4b5c6d";

		public DocuwareInboxFolder()
		{
			Root = Path.Combine(Path.GetTempPath(), "obbenix-docuware-inbox-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
			File.WriteAllText(Path.Combine(Root, "organizations.json"), @"[{
  ""Name"": ""Muster"",
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""FileCabinets"": [
    { ""Id"": """ + CabinetId + @""", ""Name"": ""Buchhaltung"", ""IsBasket"": false, ""Fields"": [
      { ""DBFieldName"": ""MANDANT"", ""DisplayName"": ""Mandant"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""GJAHR"", ""DisplayName"": ""Geschäftsjahr"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""BELEGNR"", ""DisplayName"": ""Belegnummer"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" }] }]
}]");
		}

		public string Root { get; }

		public DocuwareLoginSettings Login => new DocuwareLoginSettings { Url = Root, User = "archiv", Password = "geheim", Organization = "Muster" };

		public void Dispose()
		{
			try { Directory.Delete(Root, true); } catch { }
		}
	}

	[Collection(TzServerCollection.Name)]
	public class TransactionRetreiverTests : IClassFixture<DocuwareInboxFolder>
	{
		const string ClientName = "DMS Eingang AG";

		readonly TzServerFixture fixture;
		readonly DocuwareInboxFolder archive;

		public TransactionRetreiverTests(TzServerFixture fixture, DocuwareInboxFolder archive)
		{
			this.fixture = fixture;
			this.archive = archive;
		}

		// DocuWare-Profil: Buchungsablage im Schrank "Buchhaltung" mit Belegnummer als Indexfeld
		DocuwareDMSSettings Profile()
		{
			var profile = new DocuwareDMSSettings();
			var login = (DocuwareLoginSettings)profile.GeneralSettings;
			login.Url = archive.Root;
			login.User = "archiv";
			login.Password = "geheim";
			login.Organization = "Muster";
			var storage = (BaseListTransactionDMSSettings<DocuwareFilesProxySettings>)profile.CreateTransactionSettings();
			storage.ProfileID = login.ID;
			storage.ListID = DocuwareInboxFolder.CabinetId;
			storage.ListName = "Buchhaltung";
			storage.ClientFieldName = "MANDANT";
			storage.FiscalYearFieldName = "GJAHR";
			storage.DocNumFieldName = "BELEGNR";
			profile.TransactionSettings = storage;
			return profile;
		}

		/// <summary>Neuer Mandant, dessen DMS DocuWare ist (der Benutzer hat das DMS); gibt die Mandantenkonfiguration zurück</summary>
		string ClientWithDocuware(out Guid clientGuid)
		{
			var manager = new DMSManager();
			manager.Activate(DMSType.DocuWare, Profile());
			string config = "<ObbenixConfig><PelvaTor.TzClientConfig><Version value=\"1\" /><DMSManagerSettings value=\""
				+ System.Security.SecurityElement.Escape(manager.GetDMSManagerSettings()) + "\" /></PelvaTor.TzClientConfig></ObbenixConfig>";
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(ClientName, "DMSEIN", new DateTime(2026, 1, 1)), out clientID);
			}
			using (SqlConnection db = fixture.OpenDatabase())
			using (var cmd = new SqlCommand("UPDATE [Client] SET [dmsProvider] = @type WHERE [clientID] = @id; " +
				"UPDATE [IsDefault] SET [clientConfig] = @config WHERE [clientFID] = @id; " +
				"UPDATE [UserClient] SET [useDMS] = 1 WHERE [clientFID] = @id AND [userFID] = (SELECT [userID] FROM [UserAccount] WHERE [login] = 'TopUser')", db))
			{
				cmd.Parameters.AddWithValue("@type", (int)DMSType.DocuWare);
				cmd.Parameters.AddWithValue("@id", clientID);
				cmd.Parameters.AddWithValue("@config", JalraRex.Utils.ConfigHelper.ZipDefaultConfigString(config));
				Assert.Equal(3, cmd.ExecuteNonQuery());
			}
			return config;
		}

		void Upload(string number, string fileName)
		{
			var dir = Path.Combine(archive.Root, "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, fileName), "%PDF " + fileName);
			var settings = new DocuwareFilesProxySettings { ListID = DocuwareInboxFolder.CabinetId, ListName = "Buchhaltung" };
			settings.FieldValues.Add(new FieldValue { FieldName = "MANDANT", Value = ClientName });
			settings.FieldValues.Add(new FieldValue { FieldName = "GJAHR", Value = TzServerFixture.FiscalYearName });
			settings.FieldValues.Add(new FieldValue { FieldName = "BELEGNR", Value = number });
			Assert.True(new DocuwareFilesProxy(archive.Login, null).UploadFile(Path.Combine(dir, fileName), fileName, false, archive.Login, settings, null));
		}

		// wartet auf die Antwort; das Fenster arbeitet dabei im Nachrichten-Loop weiter
		static T Wait<T>(Task<T> task)
		{
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!task.IsCompleted)
			{
				Application.DoEvents();
				Assert.True(DateTime.Now < end, "keine Antwort");
				Thread.Sleep(10);
			}
			return task.Result;
		}

		[Fact]
		public void GetDocuments_ListsTheNotLinkedPostingDocumentsOfTheClientsDms()
		{
			using var ui = new ThreadUiContext();
			// ein Eingangsbeleg ohne Belegnummer (noch keine Buchung) und ein schon verbuchter (Belegnummer 7)
			Upload(string.Empty, "Eingang-Quittung.pdf");
			Upload("7", "Beleg-7.pdf");
			string config = ClientWithDocuware(out Guid clientGuid);

			SynchronizationContext previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			try
			{
				using (TzClient client = new TzClient())
				{
					client.UseSSL = false;
					string message;
					Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
					client.LoginName = "TopUser";
					client.Password = string.Empty;
					Assert.True(client.Login(out message), message);
					Assert.Equal(TzCommandError.OK, client.LoadClients());
					Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));
					client.LoadClientConfig(config);

					using (var form = new Form())
					using (var grid = new TzGrid())
					using (var retreiver = new TransactionRetreiver())
					{
						form.Controls.Add(grid);
						retreiver.InitGrid(grid);
						// Meldungen (Fehler des Servers) schliesst der Test wie der Benutzer und zählt sie
						int messages = 0;
						var closer = new System.Windows.Forms.Timer { Interval = 300 };
						closer.Tick += (o, e) =>
						{
							foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
							{
								messages++;
								dialog.Close();
							}
						};
						closer.Start();
						PelvaTor.Classes.DMSDocuments.Document[] documents = Wait(retreiver.GetDocumentsAsync());

						Assert.Equal(0, messages);
						var document = Assert.Single(documents);
						Assert.StartsWith("Eingang-Quittung.pdf", document.Settings.FileName);
						Assert.Equal(1, grid.Rows.Count);

						// der Beleg wird über seine Datei-Einstellungen geladen
						Assert.True(Wait(document.GetDocumentAsync(retreiver)));
						Assert.Equal("%PDF Eingang-Quittung.pdf", File.ReadAllText(document.FilePath));
						closer.Dispose();
					}
				}
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}
	}
}
