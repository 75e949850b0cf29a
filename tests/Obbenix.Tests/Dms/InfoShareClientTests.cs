using System;
using System.IO;
using System.Linq;
using Com.Priterel.InfoShareService.Json;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Dms
{
	/// <summary>
	/// Startet den InfoShare-Stand-in (stubs/InfoShare, JSON-Schnittstelle) auf einem freien Port mit eigenem Datenordner,
	/// einmal pro Testklasse.
	/// </summary>
	public sealed class InfoShareStandIn : IDisposable
	{
		private readonly StandInProcess _process;

		public InfoShareStandIn()
		{
			Data = Path.Combine(Path.GetTempPath(), "obbenix-infoshare-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Data);
			// Ablage "Belege" im Schutzbereich "Buchhaltung", Eigenschaften Belegnummer (Text) und Belegdatum (Datum)
			File.WriteAllText(Path.Combine(Data, "infoshare.json"), @"{
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""ProtectionDomains"": [{ ""Id"": ""pd-1"", ""Name"": ""Buchhaltung"" }],
  ""InfoStores"": [{ ""Id"": ""is-1"", ""Name"": ""Belege"" }],
  ""Categories"": [{ ""Id"": ""cat-1"", ""Name"": ""Finanzen"" }],
  ""PropertyTypes"": [
    { ""Id"": ""5a1e2f3c-0b4d-4e6f-8a9b-1c2d3e4f5a6b"", ""Name"": ""Belegnummer"", ""Type"": ""String"", ""CategoryId"": ""cat-1"" },
    { ""Id"": ""6b2f3a4d-1c5e-4f7a-9b0c-2d3e4f5a6b7c"", ""Name"": ""Belegdatum"", ""Type"": ""Date"", ""CategoryId"": ""cat-1"" }]
}");
			_process = new StandInProcess("stubs/InfoShare/bin/Debug/InfoShareServer.exe", $"--data \"{Data}\"");
		}

		public string Data { get; }

		/// <summary>URL auf .../json: PriterelFilesProxy wählt damit den JSON-Client</summary>
		public PriterelLoginSettings Login => new PriterelLoginSettings { Url = _process.Url + "json", Login = "archiv", Password = "geheim", ProtectionDomain = "Buchhaltung" };

		public void Dispose()
		{
			_process.Dispose();
			try { Directory.Delete(Data, true); } catch { }
		}
	}

	/// <summary>
	/// InfoShare über den JSON-Client des Produkts (009 PriterelJsonClient, den PriterelFilesProxy für URLs auf "json" nimmt)
	/// gegen den Stand-in.
	/// </summary>
	public class InfoShareClientTests : IClassFixture<InfoShareStandIn>
	{
		private readonly InfoShareStandIn _server;

		public InfoShareClientTests(InfoShareStandIn server)
		{
			_server = server;
		}

		private IPriterelClient Connect()
		{
			// die Klasse ist intern; Aufrufe gehen über ihre öffentliche Schnittstelle IPriterelClient
			var type = typeof(PriterelBaseClient).Assembly.GetType("RenvaVex.PriterelJsonClient", true);
			var client = (IPriterelClient)Activator.CreateInstance(type, true);
			Assert.False(string.IsNullOrEmpty(client.CreateService(_server.Login)));
			return client;
		}

		private static PriterelFilesProxySettings Settings(params FieldValue[] fields)
		{
			var settings = new PriterelFilesProxySettings { ListID = "is-1", ListName = "Belege" };
			settings.FieldValues.AddRange(fields);
			return settings;
		}

		private string NewFile(string name, string text)
		{
			var dir = Path.Combine(_server.Data, "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		private string NewFolder()
		{
			var dir = Path.Combine(_server.Data, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void PostingDocument_IsFoundByItsIndexFieldAndDownloaded()
		{
			var upload = Settings(new FieldValue("Belegnummer", "B-2024-17"), new FieldValue("Belegdatum", "2024-03-17"));
			using (var client = Connect())
				Assert.True(client.UploadFile(NewFile("B-2024-17.pdf", "%PDF Beleg 17"), "B-2024-17.pdf", _server.Login, upload));
			Assert.False(string.IsNullOrEmpty(upload.FileID));

			using (var client = Connect())
			{
				var hit = Assert.Single(client.FindDocuments(_server.Login, Settings(new FieldValue("Belegnummer", "B-2024-17"))));
				Assert.Equal(upload.FileID, hit.FileID);
				Assert.Equal("B-2024-17.pdf", hit.FileName);
				Assert.Contains(hit.FieldValues, f => f.FieldName == "Belegnummer" && f.Value == "B-2024-17");
				Assert.Equal(DateTime.Today, hit.ModifyDate.Date);

				var target = NewFolder();
				Assert.True(client.DownloadFile(target, _server.Login, (PriterelFilesProxySettings)hit));
				Assert.Equal("%PDF Beleg 17", File.ReadAllText(Path.Combine(target, "B-2024-17.pdf")));
			}
		}

		[Fact]
		public void ChangedIndexValue_FindsTheDocumentUnderTheNewValueOnly()
		{
			using (var client = Connect())
			{
				var upload = Settings(new FieldValue("Belegnummer", "B-2024-30"));
				Assert.True(client.UploadFile(NewFile("B-2024-30.txt", "Beleg 30"), "B-2024-30.txt", _server.Login, upload));

				Assert.True(client.ChangeFile(null, _server.Login, Settings(new FieldValue("Belegnummer", "B-2024-30")), Settings(new FieldValue("Belegnummer", "B-2024-31"))));

				Assert.Empty(client.FindDocuments(_server.Login, Settings(new FieldValue("Belegnummer", "B-2024-30"))));
				Assert.Equal(upload.FileID, Assert.Single(client.FindDocuments(_server.Login, Settings(new FieldValue("Belegnummer", "B-2024-31")))).FileID);
			}
		}

		[Fact]
		public void UnknownDocument_IsNotFoundAndItsDownloadIsRefused()
		{
			using (var client = Connect())
			{
				Assert.Empty(client.FindDocuments(_server.Login, Settings(new FieldValue("Belegnummer", "gibt-es-nicht"))));
				Assert.False(client.DownloadFile(NewFolder(), _server.Login, Settings(new FieldValue("Belegnummer", "gibt-es-nicht"))));

				// über eine Dokument-ID, die der Server nicht kennt: seine Fehlermeldung kommt als ServiceException
				var byId = Settings(new FieldValue(PriterelBaseClient.priterelDocumentIDColumnName, Guid.NewGuid().ToString()));
				var ex = Assert.Throws<ServiceException>(() => client.DownloadFile(NewFolder(), _server.Login, byId));
				Assert.Contains("not found", ex.Message);
			}
		}

		[Fact]
		public void UnknownProperty_AndUnknownProtectionDomain_AreRefused()
		{
			using (var client = Connect())
			{
				var ex = Assert.Throws<Exception>(() => client.UploadFile(NewFile("x.txt", "x"), "x.txt", _server.Login, Settings(new FieldValue("Kostenstelle", "4711"))));
				Assert.Equal("Unknown DMS property: Kostenstelle", ex.Message);

				var elsewhere = _server.Login;
				elsewhere.ProtectionDomain = "Personal";
				ex = Assert.Throws<Exception>(() => client.FindDocuments(elsewhere, Settings(new FieldValue("Belegnummer", "B-2024-17"))));
				Assert.Equal("Protection domain 'Personal' not found", ex.Message);
			}
		}
	}
}
