using System;
using System.Data.SqlClient;
using System.IO;
using EldeTor;
using Obbenix.Tests.Automation;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using RenvaVex;
using Xunit;
using TzNetClient = JalraRex.TzNetClient;

namespace Obbenix.Tests.Dms
{
	/// <summary>
	/// Lokales DMS mit Mandantenordner: der Beleg einer Buchung liegt unter dem Mandanten, den der Client des im Test
	/// gestarteten TzServer gewählt hat.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class LocalClientArchiveTests : IClassFixture<LocalArchiveFolder>
	{
		readonly TzServerFixture fixture;
		readonly LocalArchiveFolder folder;

		public LocalClientArchiveTests(TzServerFixture fixture, LocalArchiveFolder folder)
		{
			this.fixture = fixture;
			this.folder = folder;
		}

		// wie LocalDocumentProvider: im Ordner des Mandanten das Geschäftsjahr, die Belegnummer als Name
		static ServerFilesProxySettings ClientSettings(string fiscalYear)
		{
			var settings = new ServerFilesProxySettings { UseClientRoot = true, UseDatesSubFolder = false };
			settings.FileParts.Add(fiscalYear);
			return settings;
		}

		[Fact]
		public void PostingDocument_IsArchivedUnderTheClientOfTheServerSessionAndFoundThere()
		{
			Guid clientGuid;
			using (SqlConnection db = fixture.OpenDatabase())
				clientGuid = (Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]");

			using (TzNetClient session = CurrencySyncTests.NetClientOf(fixture, clientGuid))
			{
				var proxy = new LocalFilesProxy(new FileManager(folder.Root), session);
				Assert.True(proxy.UploadFile(folder.NewFile("beleg-41.pdf", "%PDF Beleg 41"), "41.pdf", false, null, ClientSettings(TzServerFixture.FiscalYearName), null));

				Assert.True(File.Exists(Path.Combine(folder.Root, TzServerFixture.ClientName, TzServerFixture.FiscalYearName, "41.pdf")));
				var hit = Assert.Single(proxy.FindFiles("41.pdf", null, ClientSettings(TzServerFixture.FiscalYearName), null));
				var target = Path.Combine(folder.Root + "-in", "client-download");
				Assert.True(proxy.DownloadFile(target, null, null, hit, null));
				Assert.Equal("%PDF Beleg 41", File.ReadAllText(Path.Combine(target, "41.pdf")));

				// ein Beleg, den es im Mandantenordner nicht gibt
				Assert.False(proxy.DownloadFile(target, "42.pdf", null, ClientSettings(TzServerFixture.FiscalYearName), null));
			}
		}
	}
}
