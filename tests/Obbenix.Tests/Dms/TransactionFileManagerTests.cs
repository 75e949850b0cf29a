using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using DradaVel;
using IxtaVik;
using JalraRex;
using JalraRex.Utils;
using Obbenix.Tests.Automation;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Dms
{
	/// <summary>
	/// Die Ablagen der Testklasse: lokales Archiv des Servers, DocuWare-Stand-in (Ordner) und InfoShare-Stand-in
	/// (Prozess, JSON); die Indexfelder heissen in beiden Mandant, Geschäftsjahr und Belegnummer.
	/// </summary>
	public sealed class ArchiveStandIns : IDisposable
	{
		public const string CabinetId = "3f6c1d2e-8a9b-4c0d-9e1f-2a3b4c5d6e7f";

		readonly StandInProcess infoShare;

		public ArchiveStandIns()
		{
			Root = Path.Combine(Path.GetTempPath(), "obbenix-dms-server-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(Root, "archive"));
			Directory.CreateDirectory(Path.Combine(Root, "docuware"));
			Directory.CreateDirectory(Path.Combine(Root, "infoshare"));
			File.WriteAllText(Path.Combine(Root, "docuware", "organizations.json"), @"[{
  ""Name"": ""Muster"",
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""FileCabinets"": [
    { ""Id"": """ + CabinetId + @""", ""Name"": ""Buchhaltung"", ""IsBasket"": false, ""Fields"": [
      { ""DBFieldName"": ""MANDANT"", ""DisplayName"": ""Mandant"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""GJAHR"", ""DisplayName"": ""Geschäftsjahr"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""BELEGNR"", ""DisplayName"": ""Belegnummer"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" }] }]
}]");
			File.WriteAllText(Path.Combine(Root, "infoshare", "infoshare.json"), @"{
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""ProtectionDomains"": [{ ""Id"": ""pd-1"", ""Name"": ""Buchhaltung"" }],
  ""InfoStores"": [{ ""Id"": ""is-1"", ""Name"": ""Belege"" }],
  ""Categories"": [{ ""Id"": ""cat-1"", ""Name"": ""Finanzen"" }],
  ""PropertyTypes"": [
    { ""Id"": ""0c1d2e3f-4a5b-4c6d-8e7f-9a0b1c2d3e4f"", ""Name"": ""Mandant"", ""Type"": ""String"", ""CategoryId"": ""cat-1"" },
    { ""Id"": ""1d2e3f4a-5b6c-4d7e-9f8a-0b1c2d3e4f5a"", ""Name"": ""Geschaeftsjahr"", ""Type"": ""String"", ""CategoryId"": ""cat-1"" },
    { ""Id"": ""2e3f4a5b-6c7d-4e8f-a09b-1c2d3e4f5a6b"", ""Name"": ""Belegnummer"", ""Type"": ""String"", ""CategoryId"": ""cat-1"" }]
}");
			infoShare = new StandInProcess("stubs/InfoShare/bin/Debug/InfoShareServer.exe", $"--data \"{Path.Combine(Root, "infoshare")}\"");
		}

		public string Root { get; }

		public string ArchivePath => Path.Combine(Root, "archive");

		public string InfoShareUrl => infoShare.Url + "json";

		public string NewFile(string name, string text)
		{
			var dir = Path.Combine(Root, "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		public void Dispose()
		{
			infoShare.Dispose();
			try { Directory.Delete(Root, true); } catch { }
		}
	}

	/// <summary>
	/// Beleg einer Buchung im DMS des Mandanten über die Befehle der Dokumentablage des Servers
	/// (OnTransactionFileManager), wie 024 TzClientManager sie schickt: abgelegt (LinkDocument), in der Liste der
	/// Belege des Geschäftsjahres über das Indexfeld Belegnummer gefunden (GetTransactionDocuments) und geladen
	/// (DownloadDocument) – im lokalen Archiv, in InfoShare und in DocuWare (Stand-ins).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TransactionFileManagerTests : IClassFixture<ArchiveStandIns>
	{
		readonly TzServerFixture fixture;
		readonly ArchiveStandIns archives;

		public TransactionFileManagerTests(TzServerFixture fixture, ArchiveStandIns archives)
		{
			this.fixture = fixture;
			this.archives = archives;
			TzServer.Settings.Current.ArchivePath = archives.ArchivePath;
		}

		#region Mandant mit Buchung und DMS

		/// <summary>Neuer Mandant mit Kasse und Bank und der Buchung Kasse an Bank 300 (Beleg 1); gibt ihre ID zurück</summary>
		Guid ClientWithPosting(string name, string code, DMSType type, DMSProfileSettings profile, bool withDmsUser = true)
		{
			return ClientWithPosting(name, code, type, profile, out Guid clientGuid, withDmsUser);
		}

		Guid ClientWithPosting(string name, string code, DMSType type, DMSProfileSettings profile, out Guid clientGuid, bool withDmsUser = true)
		{
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
				int cashID, bankID;
				using (SqlConnection db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int coaID = TzBooksTests.InsertChart(info, clientID);
					cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
					bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);

					// das DMS des Mandanten: sein Anbieter (Client.dmsProvider) und die Einstellungen des DMSManagers in
					// der Mandantenkonfiguration, wie der Client sie speichert
					var manager = new DMSManager();
					manager.Activate(type, profile);
					string config = "<ObbenixConfig><PelvaTor.TzClientConfig><Version value=\"1\" /><DMSManagerSettings value=\""
						+ System.Security.SecurityElement.Escape(manager.GetDMSManagerSettings()) + "\" /></PelvaTor.TzClientConfig></ObbenixConfig>";
					using (var cmd = new SqlCommand("UPDATE [Client] SET [dmsProvider] = @type WHERE [clientID] = @id; " +
						"UPDATE [IsDefault] SET [clientConfig] = @config WHERE [clientFID] = @id", db))
					{
						cmd.Parameters.AddWithValue("@type", (int)type);
						cmd.Parameters.AddWithValue("@id", clientID);
						cmd.Parameters.AddWithValue("@config", ConfigHelper.ZipDefaultConfigString(config));
						Assert.Equal(2, cmd.ExecuteNonQuery());
					}
					// der Benutzer hat für den Mandanten das DMS (ohne Lizenz der Instanz der einzige Weg durch die
					// Lizenzprüfung der Ablage, OnTransactionFileManager.IsLicensed)
					if (withDmsUser)
						using (var cmd = new SqlCommand("UPDATE [UserClient] SET [useDMS] = 1 WHERE [clientFID] = @id AND [userFID] = (SELECT [userID] FROM [UserAccount] WHERE [login] = 'TopUser')", db))
						{
							cmd.Parameters.AddWithValue("@id", clientID);
							Assert.Equal(1, cmd.ExecuteNonQuery());
						}
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 15), (cashID, 300m, true), (bankID, 300m, false))))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow transaction = answer.DS.Tables["Transaction"].Rows[0];
					Assert.Equal(1, (int)transaction["docNum"]);
					return (Guid)transaction["transactionID"];
				}
			}
		}

		static T ListProfile<T, TFile>(T profile, IDMSGeneralSettings login, string listID, string listName,
			string clientField, string fiscalYearField, string docNumField)
			where T : BaseListDMSSettings<TFile>
			where TFile : class, IBaseListFileProxySettings, new()
		{
			profile.GeneralSettings = login;
			var storage = (BaseListTransactionDMSSettings<TFile>)profile.CreateTransactionSettings();
			storage.ProfileID = login.ID;
			storage.ListID = listID;
			storage.ListName = listName;
			storage.ClientFieldName = clientField;
			storage.FiscalYearFieldName = fiscalYearField;
			storage.DocNumFieldName = docNumField;
			profile.TransactionSettings = storage;
			return profile;
		}

		static ObbenixDMSSettings LocalProfile()
		{
			var profile = new ObbenixDMSSettings();
			profile.GeneralSettings = profile.CreateGeneralSettings();
			profile.TransactionSettings = profile.CreateTransactionSettings();
			profile.TransactionSettings.ProfileID = profile.GeneralSettings.ID;
			return profile;
		}

		DocuwareDMSSettings DocuwareProfile()
		{
			var profile = new DocuwareDMSSettings();
			var login = (DocuwareLoginSettings)profile.CreateGeneralSettings();
			login.Url = Path.Combine(archives.Root, "docuware");
			login.User = "archiv";
			login.Password = "geheim";
			login.Organization = "Muster";
			return ListProfile<DocuwareDMSSettings, DocuwareFilesProxySettings>(profile, login, ArchiveStandIns.CabinetId, "Buchhaltung",
				"MANDANT", "GJAHR", "BELEGNR");
		}

		PriterelDMSSettings InfoShareProfile()
		{
			var profile = new PriterelDMSSettings();
			var login = (PriterelLoginSettings)profile.CreateGeneralSettings();
			login.Url = archives.InfoShareUrl;
			login.Login = "archiv";
			login.Password = "geheim";
			login.ProtectionDomain = "Buchhaltung";
			return ListProfile<PriterelDMSSettings, PriterelFilesProxySettings>(profile, login, "is-1", "Belege",
				"Mandant", "Geschaeftsjahr", "Belegnummer");
		}

		#endregion

		#region Client (024)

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
			Assert.Equal(TzServerFixture.FiscalYearName, manager.FiscalYear.Name.Trim());
			return manager;
		}

		/// <summary>
		/// Der Beleg der Buchung wird abgelegt, von einer neuen Anmeldung in der Liste der Belege über seine Belegnummer
		/// gefunden und mit seinem Inhalt geladen
		/// </summary>
		void ArchiveFindAndDownload(string clientName, Guid transactionID, string fileName)
		{
			string content = "%PDF " + fileName;
			using (TzClientManager manager = LoginTo(clientName))
			{
				Document linked;
				TzCommandError result = manager.LinkDocument(transactionID, Guid.Empty, archives.NewFile(fileName, content), out linked);
				Assert.True(result == TzCommandError.OK, result + ": " + manager.ErrorMessage);
				Assert.Equal(1, ((IDMSTransactionFileSettings)Settings.Deserialize<ISettings>(linked.Id)).DocNum);
				manager.Logout();
			}

			using (TzClientManager manager = LoginTo(clientName))
			{
				IList<Document> documents;
				Assert.Equal(TzCommandError.OK, manager.GetTransactionDocuments(false, out documents));
				Document found = Assert.Single(documents, d => ((IDMSTransactionFileSettings)Settings.Deserialize<ISettings>(d.Id)).DocNum == 1);
				Assert.Equal(TzServerFixture.FiscalYearName, ((IDMSTransactionFileSettings)Settings.Deserialize<ISettings>(found.Id)).FiscalYearName);

				string downloaded;
				Assert.Equal(TzCommandError.OK, manager.DownloadDocument(found, out downloaded));
				Assert.Equal(content, File.ReadAllText(downloaded));
				manager.Logout();
			}
		}

		#endregion

		[Fact]
		public void PostingDocument_LocalArchive_IsArchivedFoundByItsNumberAndDownloaded()
		{
			Guid transactionID = ClientWithPosting("Archiv Lokal AG", "AL", DMSType.Obbenix, LocalProfile());
			ArchiveFindAndDownload("Archiv Lokal AG", transactionID, "Beleg-Lokal.pdf");
			Assert.True(File.Exists(Path.Combine(archives.ArchivePath, "Archiv Lokal AG", TzServerFixture.FiscalYearName, "1.zip")));
		}

		[Fact]
		public void PostingDocument_InfoShare_IsArchivedFoundByItsNumberAndDownloaded()
		{
			Guid transactionID = ClientWithPosting("Archiv InfoShare AG", "AI", DMSType.Priterel, InfoShareProfile());
			ArchiveFindAndDownload("Archiv InfoShare AG", transactionID, "Beleg-InfoShare.pdf");
		}

		[Fact]
		public void PostingDocument_DocuWare_IsArchivedFoundByItsNumberAndDownloaded()
		{
			Guid transactionID = ClientWithPosting("Archiv DocuWare AG", "AD", DMSType.DocuWare, DocuwareProfile());
			ArchiveFindAndDownload("Archiv DocuWare AG", transactionID, "Beleg-DocuWare.pdf");
		}

		[Fact]
		public void PostingDocument_UploadedToTheTransaction_ComesBackThroughItsTransaction()
		{
			// 024 FenvaVik.SAPI DownloadDocument(Guid): der Beleg über die Buchung (0x1BF3, CMD_FILE_MANAGER_DOWNLOAD_FILE)
			Guid transactionID = ClientWithPosting("Archiv Download AG", "AW", DMSType.Obbenix, LocalProfile());
			using (TzClientManager manager = LoginTo("Archiv Download AG"))
			{
				Document linked;
				Assert.Equal(TzCommandError.OK, manager.LinkDocument(transactionID, Guid.Empty, archives.NewFile("Beleg-Download.pdf", "%PDF Download"), out linked));
				string downloaded;
				Assert.Equal(TzCommandError.OK, manager.DownloadDocument(transactionID, out downloaded));
				Assert.Equal("%PDF Download", File.ReadAllText(downloaded));
				manager.Logout();
			}
		}

		static bool HasDocument(SqlConnection db, Guid transactionID)
		{
			using (var cmd = new SqlCommand("SELECT [hasDocument] FROM [Transaction] WHERE [transactionID] = @id", db))
			{
				cmd.Parameters.AddWithValue("@id", transactionID);
				return Convert.ToBoolean(cmd.ExecuteScalar());
			}
		}

		[Fact]
		public void ScheduledDmsSync_MarksThePostingWhoseDocumentIsInTheDms()
		{
			ObbenixDMSSettings profile = LocalProfile();
			Guid transactionID = ClientWithPosting("Archiv Abgleich AG", "AA", DMSType.Obbenix, profile, out Guid clientGuid);
			// der Beleg kommt ohne die Befehle ins Archiv (z.B. zurückgespielt): die Buchung weiss nichts davon
			using (TzNetClient session = CurrencySyncTests.NetClientOf(fixture, clientGuid))
			using (var manager = new EldeTor.DocumentManager(new LocalDocumentProvider(session), profile))
			{
				IDMSTransactionFileSettings stored;
				Assert.True(manager.LinkTransactionDocument(session, archives.NewFile("Beleg-Abgleich.pdf", "%PDF"), "Beleg-Abgleich.pdf",
					"Archiv Abgleich AG", TzServerFixture.FiscalYearName, "1", Guid.Empty, out stored));
			}
			using (SqlConnection db = fixture.OpenDatabase())
				Assert.False(HasDocument(db, transactionID));

			// die Aufgabe "DMS-Abgleich" der Automatisierung, fällig nach ihren Einstellungen
			var task = new AutomationTask(new DmsTransactionSynchronizationSettings { SyncPayables = false, SyncReceivables = false })
			{ Name = "DMS", Frequency = TaskFrequency.Daily, ValueDate = DateTime.Now.AddMinutes(-5) };
			var automation = new AutomationManager(() => CurrencySyncTests.NetClientOf(fixture, clientGuid));
			automation.Tasks.Add(task);
			int done = automation.RunDueTasks(DateTime.Now, System.Threading.CancellationToken.None).GetAwaiter().GetResult();
			Assert.True(task.IsLastSuccessfull, task.LastError);
			Assert.Equal(1, done);
			using (SqlConnection db = fixture.OpenDatabase())
				Assert.True(HasDocument(db, transactionID));
		}

		[Fact]
		public void UserWithoutDms_IsRefusedByTheLicenceCheck()
		{
			// ohne Lizenz der Instanz (Demo) und ohne DMS des Benutzers für den Mandanten legt der Server nichts ab
			Guid transactionID = ClientWithPosting("Archiv Ohne AG", "AO", DMSType.Obbenix, LocalProfile(), withDmsUser: false);
			using (TzClientManager manager = LoginTo("Archiv Ohne AG"))
			{
				Document linked;
				Assert.Equal(TzCommandError.LICENSE_DMS_NOT_LICENSED, manager.LinkDocument(transactionID, Guid.Empty, archives.NewFile("Beleg-Ohne.pdf", "%PDF"), out linked));
				Assert.Null(linked);
				manager.Logout();
			}
			Assert.False(Directory.Exists(Path.Combine(archives.ArchivePath, "Archiv Ohne AG")));
		}

		[Fact]
		public void UnknownDocument_DownloadIsRefusedWithDocFileNotFound()
		{
			ObbenixDMSSettings profile = LocalProfile();
			ClientWithPosting("Archiv Leer AG", "AX", DMSType.Obbenix, profile);
			using (TzClientManager manager = LoginTo("Archiv Leer AG"))
			{
				// Dateieinstellungen der Ablage des Mandanten für einen Beleg 999, der nie abgelegt wurde
				IDMSTransactionFileSettings unknown = profile.CreateTransactionSettings();
				unknown.ProfileID = profile.GeneralSettings.ID;
				unknown.FileName = Path.Combine("Archiv Leer AG", TzServerFixture.FiscalYearName, "999.zip");
				IList<Document> documents;
				Assert.Equal(TzCommandError.OK, manager.GetTransactionDocuments(false, out documents));
				Assert.Empty(documents);

				string downloaded;
				var document = new Document { FileName = "Beleg-999.pdf", Id = Settings.Serialize<ISettings>(unknown) };
				Assert.Equal(TzCommandError.e_7451_DOCFILE_NOT_FOUND, manager.DownloadDocument(document, out downloaded));
				Assert.Null(downloaded);
				manager.Logout();
			}
		}
	}
}
