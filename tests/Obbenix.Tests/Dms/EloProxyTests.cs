using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using IxtaVik;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Dms
{
	/// <summary>
	/// Startet den ELO-Stand-in (stubs/Elo) auf einem freien Port mit einem eigenen Datenordner, einmal pro Testklasse.
	/// </summary>
	public sealed class EloStandIn : IDisposable
	{
		private readonly StandInProcess _process;

		public EloStandIn()
		{
			Data = Path.Combine(Path.GetTempPath(), "obbenix-elo-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Data);
			// Maske "Beleg" mit Belegnummer und Mandant, Ordner /Buchhaltung/Belege
			File.WriteAllText(Path.Combine(Data, "elo.json"), @"{
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""Masks"": [{ ""id"": 5, ""guid"": ""(8C2E1B4A-6D3F-4A5B-9C7D-1E2F3A4B5C6D)"", ""originalName"": ""Beleg"", ""forDocs"": true, ""forSearch"": true,
    ""fields"": [{ ""key"": ""BELEGNR"", ""label"": ""Belegnummer"", ""type"": ""string"" }, { ""key"": ""MANDANT"", ""label"": ""Mandant"", ""type"": ""string"" }] }],
  ""Folders"": [""Buchhaltung/Belege""]
}");
			_process = new StandInProcess("stubs/Elo/bin/Debug/EloServer.exe", $"--data \"{Data}\"");
			Url = $"http://127.0.0.1:{_process.Port}/";
		}

		public string Data { get; }

		public string Url { get; }

		public EloLoginSettings Login => new EloLoginSettings { Url = Url, UserName = "archiv", Password = "geheim" };

		public void Dispose()
		{
			_process.Dispose();
			try { Directory.Delete(Data, true); } catch { }
		}
	}

	public class EloProxyTests : IClassFixture<EloStandIn>
	{
		private readonly EloStandIn _server;

		public EloProxyTests(EloStandIn server)
		{
			_server = server;
		}

		// Maske über ihren Namen, Ablageordner über die Ordnerauswahl (SubItems), Felder über ihren Schlüssel
		private static EloProxySettings Settings(string belegnummer, params string[] folders)
		{
			var settings = new EloProxySettings { ListName = "Beleg" };
			settings.SubItems = Array.ConvertAll(folders.Length == 0 ? new[] { "Buchhaltung", "Belege" } : folders, f => new SubListItem { Value = f });
			settings.FieldValues.Add(new FieldValue { FieldName = "BELEGNR", Value = belegnummer });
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

		[Fact]
		public void PostingDocument_IsFoundByItsIndexFieldAndDownloaded()
		{
			var upload = Settings("B-2024-17");
			upload.FieldValues.Add(new FieldValue { FieldName = "MANDANT", Value = "Muster AG" });
			Assert.True(new EloProxy(_server.Login, null).UploadFile(NewFile("B-2024-17.pdf", "%PDF Beleg 17"), "B-2024-17.pdf", false, _server.Login, upload, null));
			Assert.False(string.IsNullOrEmpty(upload.FileID));

			var proxy = new EloProxy(_server.Login, null);
			var hit = Assert.Single(proxy.FindFiles(null, _server.Login, Settings("B-2024-17"), null));
			Assert.Equal("B-2024-17.pdf", hit.FileName);
			Assert.Equal(upload.FileID, hit.FileID);

			var target = Path.Combine(_server.Data, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			Assert.True(proxy.DownloadFile(target, null, _server.Login, Settings("B-2024-17"), null));
			Assert.Equal("%PDF Beleg 17", File.ReadAllText(Path.Combine(target, "B-2024-17.pdf")));
		}

		[Fact]
		public void ChangeFile_OnANewProxy_WritesTheNewIndexValues()
		{
			var upload = Settings("B-2024-21");
			upload.FieldValues.Add(new FieldValue { FieldName = "MANDANT", Value = "Muster AG" });
			Assert.True(new EloProxy(_server.Login, null).UploadFile(NewFile("B-2024-21.pdf", "%PDF Beleg 21"), "B-2024-21.pdf", false, _server.Login, upload, null));

			var changed = Settings("B-2024-21");
			changed.FieldValues.Add(new FieldValue { FieldName = "MANDANT", Value = "Beispiel GmbH" });
			Assert.True(new EloProxy(_server.Login, null).ChangeFile(null, _server.Login, upload, null, changed, null));

			var hit = Assert.Single(new EloProxy(_server.Login, null).FindFiles(null, _server.Login, changed, null));
			Assert.Equal(upload.FileID, hit.FileID);
		}

		[Fact]
		public void MoveFile_OnANewClient_MovesTheDocumentIntoTheFolder()
		{
			var upload = Settings("B-2024-33");
			Assert.True(new EloProxy(_server.Login, null).UploadFile(NewFile("B-2024-33.pdf", "%PDF Beleg 33"), "B-2024-33.pdf", false, _server.Login, upload, null));
			var folder = new EloClient().GetFilesStructure(_server.Login, "/Buchhaltung").Info;

			new EloClient().MoveFile(_server.Login, new EloFile { Id = int.Parse(upload.FileID) }, new EloMask { Id = folder.Id });

			Assert.Contains(new EloClient().GetFilesStructure(_server.Login, "/Buchhaltung").Children, c => c.Name == "B-2024-33");
		}

		[Fact]
		public void UnknownDocument_IsNotDownloaded()
		{
			var proxy = new EloProxy(_server.Login, null);
			Assert.Empty(proxy.FindFiles(null, _server.Login, Settings("gibt-es-nicht"), null));
			Assert.False(proxy.DownloadFile(_server.Data, null, _server.Login, Settings("gibt-es-nicht"), null));
		}

		[Fact]
		public void UnknownFolder_IsRefusedWithTheServersMessage()
		{
			var proxy = new EloProxy(_server.Login, null);
			var ex = Assert.Throws<ObbenixException>(() =>
				proxy.UploadFile(NewFile("B-9.pdf", "x"), "B-9.pdf", false, _server.Login, Settings("B-9", "Lohn"), null));
			Assert.Contains("Path '/Lohn' not found", ex.Message);
		}
	}
}
