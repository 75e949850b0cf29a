using System;
using System.Data.SqlClient;
using System.IO;
using EldeTor;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Automation;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using RenvaVex;
using TelbeNix;
using Xunit;
using TzNetClient = JalraRex.TzNetClient;

namespace Obbenix.Tests.Dms
{
	/// <summary>
	/// Beleg einer Buchung im lokalen DMS über den DocumentManager des Servers (Profil wie
	/// OnTransactionFileManager.GetLocalDocumentProvider), mit der Sitzung eines im Test gestarteten TzServer:
	/// abgelegt als Archiv unter Mandant\Geschäftsjahr\Belegnummer.zip, über die Belegnummer gefunden und geladen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class DocumentManagerLocalTests : IClassFixture<LocalArchiveFolder>
	{
		readonly TzServerFixture fixture;
		readonly LocalArchiveFolder folder;

		public DocumentManagerLocalTests(TzServerFixture fixture, LocalArchiveFolder folder)
		{
			this.fixture = fixture;
			this.folder = folder;
		}

		DocumentManager NewManager(TzNetClient session)
		{
			var dmsSettings = new ObbenixDMSSettings();
			dmsSettings.GeneralSettings = dmsSettings.CreateGeneralSettings();
			dmsSettings.TransactionSettings = dmsSettings.CreateTransactionSettings();
			dmsSettings.TransactionSettings.ProfileID = dmsSettings.GeneralSettings.ID;
			return new DocumentManager(new LocalDocumentProvider(folder.Root, session), dmsSettings);
		}

		TzNetClient NewSession()
		{
			Guid clientGuid;
			using (SqlConnection db = fixture.OpenDatabase())
				clientGuid = (Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]");
			return CurrencySyncTests.NetClientOf(fixture, clientGuid);
		}

		static string Unzip(string zipPath)
		{
			var dir = zipPath + "-x";
			return File.ReadAllText(TzUtils.UnZipFile(zipPath, dir));
		}

		[Fact]
		public void PostingDocument_IsArchivedFoundByItsNumberAndDownloadedFromItsSettings()
		{
			string fy = TzServerFixture.FiscalYearName;
			using (TzNetClient session = NewSession())
			using (DocumentManager manager = NewManager(session))
			{
				IDMSTransactionFileSettings linked;
				Assert.True(manager.LinkTransactionDocument(session, folder.NewFile("Beleg-61.pdf", "%PDF Beleg 61"), "Beleg-61.pdf",
					TzServerFixture.ClientName, fy, "61", Guid.Empty, out linked));
				Assert.True(File.Exists(Path.Combine(folder.Root, TzServerFixture.ClientName, fy, "61.zip")));

				// von einer neuen Sitzung über die Belegnummer gefunden
				using (TzNetClient other = NewSession())
				using (DocumentManager again = NewManager(other))
				{
					var found = again.GetTransaction(other, TzServerFixture.ClientName, fy, "61");
					Assert.NotNull(found);
					Assert.Equal(61, found.DocNum);
					Assert.Equal(fy, found.FiscalYearName);

					var byNumber = Path.Combine(folder.Root + "-in", "by-number");
					Assert.True(again.GetTransactionDocument(other, byNumber, null, TzServerFixture.ClientName, fy, "61"));
					Assert.Equal("%PDF Beleg 61", Unzip(Path.Combine(byNumber, "61.zip")));

					// die Dateieinstellungen, wie sie der Client als Kennung des Dokuments zurückbekommt
					var id = Settings.Serialize<ISettings>(found);
					var bySettings = Path.Combine(folder.Root + "-in", "by-settings");
					Assert.True(again.GetDocument(other, bySettings, Settings.Deserialize<ISettings>(id) as IDMSFileSettings));
					Assert.Equal("%PDF Beleg 61", Unzip(Path.Combine(bySettings, "61.zip")));
				}
			}
		}

		[Fact]
		public void UnknownDocument_IsNotFoundAndItsDownloadRefused()
		{
			using (TzNetClient session = NewSession())
			using (DocumentManager manager = NewManager(session))
			{
				string fy = TzServerFixture.FiscalYearName;
				Assert.Null(manager.GetTransaction(session, TzServerFixture.ClientName, fy, "999"));
				Assert.False(manager.IsTransactionDocumentExists(session, TzServerFixture.ClientName, fy, "999"));
				Assert.False(manager.GetTransactionDocument(session, Path.Combine(folder.Root + "-in", "none"), null,
					TzServerFixture.ClientName, fy, "999"));
				Assert.False(manager.DeleteTransactionDocument(session, null, TzServerFixture.ClientName, fy, "999"));
			}
		}

		[Fact]
		public void RenumberedPosting_MovesItsDocumentToTheNewNumber()
		{
			string fy = TzServerFixture.FiscalYearName;
			using (TzNetClient session = NewSession())
			using (DocumentManager manager = NewManager(session))
			{
				IDMSTransactionFileSettings linked;
				Assert.True(manager.LinkTransactionDocument(session, folder.NewFile("Beleg-71.pdf", "%PDF Beleg 71"), "Beleg-71.pdf",
					TzServerFixture.ClientName, fy, "71", Guid.Empty, out linked));

				var old = manager.GetTransaction(session, TzServerFixture.ClientName, fy, "71");
				Assert.True(manager.LinkTransactionDocument(session, old, TzServerFixture.ClientName, fy, "72", Guid.Empty));

				Assert.Null(manager.GetTransaction(session, TzServerFixture.ClientName, fy, "71"));
				Assert.Equal(72, manager.GetTransaction(session, TzServerFixture.ClientName, fy, "72").DocNum);
			}
		}
	}
}
