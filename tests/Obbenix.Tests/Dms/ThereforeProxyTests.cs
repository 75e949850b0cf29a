using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
	/// Startet den Therefore-Stand-in (stubs/Therefore) auf einem freien Port mit einem eigenen Datenordner, einmal pro Testklasse.
	/// </summary>
	public sealed class ThereforeStandIn : IDisposable
	{
		public const string CategoryGuid = "7d1f3a52-3c2b-4f0e-9a41-5b6c7d8e9f01";

		private readonly StandInProcess _process;

		public ThereforeStandIn()
		{
			Data = Path.Combine(Path.GetTempPath(), "obbenix-therefore-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Data);
			// Kategorie "Belege" mit den Feldern Belegnummer und Mandant
			File.WriteAllText(Path.Combine(Data, "therefore.json"), @"{
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""Categories"": [{ ""ID"": 12, ""Name"": ""Belege"", ""FolderNo"": 3, ""Guid"": """ + CategoryGuid + @""",
    ""Fields"": [{ ""FieldNo"": 1, ""FieldID"": ""BELEGNR"", ""Caption"": ""Belegnummer"", ""FieldType"": 1 },
                 { ""FieldNo"": 2, ""FieldID"": ""MANDANT"", ""Caption"": ""Mandant"", ""FieldType"": 1 }] }]
}");
			_process = new StandInProcess("stubs/Therefore/bin/Debug/ThereforeServer.exe", $"--data \"{Data}\"");
			Url = $"http://127.0.0.1:{_process.Port}/theservice/v0001/restun";
		}

		public string Data { get; }

		public string Url { get; }

		public ThereforeLoginSettings Login => new ThereforeLoginSettings { Url = Url, UserName = "archiv", Password = "geheim" };

		public void Dispose()
		{
			_process.Dispose();
			try { Directory.Delete(Data, true); } catch { }
		}
	}

	public class ThereforeProxyTests : IClassFixture<ThereforeStandIn>
	{
		private readonly ThereforeStandIn _server;

		public ThereforeProxyTests(ThereforeStandIn server)
		{
			_server = server;
		}

		// wie die BaseList-Einstellungen: Kategorie über ihre GUID, Felder über ihre Beschriftung
		private static ThereforeProxySettings Settings(string belegnummer, string listId = ThereforeStandIn.CategoryGuid)
		{
			var settings = new ThereforeProxySettings { ListID = listId, ListName = "Belege" };
			settings.FieldValues.Add(new FieldValue { FieldName = "Belegnummer", Value = belegnummer });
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
			upload.FieldValues.Add(new FieldValue { FieldName = "Mandant", Value = "Muster AG" });
			Assert.True(new ThereforeProxy(_server.Login, null).UploadFile(NewFile("B-2024-17.pdf", "%PDF Beleg 17"), "B-2024-17.pdf", false, _server.Login, upload, null));

			var proxy = new ThereforeProxy(_server.Login, null);
			var hit = Assert.Single(proxy.FindFiles(null, _server.Login, Settings("B-2024-17"), null));
			Assert.Equal("B-2024-17.pdf", hit.FileName);
			Assert.Contains(hit.FieldValues, f => f.FieldID == "MANDANT" && f.Value == "Muster AG");

			var target = Path.Combine(_server.Data, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			Assert.True(proxy.DownloadFile(target, null, _server.Login, hit, null));
			Assert.Equal("%PDF Beleg 17", File.ReadAllText(Path.Combine(target, "B-2024-17.pdf")));
		}

		[Fact]
		public void ReplacingUpload_ReplacesTheDocumentOfTheSameNameAndKeepsTheOthers()
		{
			var proxy = new ThereforeProxy(_server.Login, null);
			Assert.True(proxy.UploadFile(NewFile("B-2024-30.pdf", "%PDF alt"), "B-2024-30.pdf", true, _server.Login, Settings("B-2024-30"), null));
			Assert.True(proxy.UploadFile(NewFile("Anhang.pdf", "%PDF Anhang"), "Anhang.pdf", true, _server.Login, Settings("B-2024-30"), null));
			Assert.True(proxy.UploadFile(NewFile("B-2024-30.pdf", "%PDF neu"), "B-2024-30.pdf", true, _server.Login, Settings("B-2024-30"), null));

			var hits = proxy.FindFiles(null, _server.Login, Settings("B-2024-30"), null);
			Assert.Equal(new[] { "Anhang.pdf", "B-2024-30.pdf" }, hits.Select(h => h.FileName).OrderBy(n => n));
			var target = Path.Combine(_server.Data, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			Assert.True(proxy.DownloadFile(target, null, _server.Login, hits.Single(h => h.FileName == "B-2024-30.pdf"), null));
			Assert.Equal("%PDF neu", File.ReadAllText(Path.Combine(target, "B-2024-30.pdf")));
		}

		[Fact]
		public void UnknownDocument_IsNotFoundAndNotDownloaded()
		{
			var proxy = new ThereforeProxy(_server.Login, null);
			Assert.Empty(proxy.FindFiles(null, _server.Login, Settings("gibt-es-nicht"), null));
			Assert.False(proxy.DownloadFile(_server.Data, null, _server.Login, Settings("gibt-es-nicht"), null));
		}

		[Fact]
		public void UnknownCategory_IsRefused()
		{
			var proxy = new ThereforeProxy(_server.Login, null);
			var ex = Assert.Throws<ObbenixException>(() => proxy.FindFiles(null, _server.Login, Settings("B-1", Guid.NewGuid().ToString()), null));
			Assert.Equal("Category not found", ex.Message);
		}

		[Fact]
		public void WrongPassword_IsRefusedWithTheServersMessage()
		{
			var login = _server.Login;
			login.Password = "falsch";
			var ex = Assert.Throws<ObbenixException>(() => new ThereforeProxy(login, null).FindFiles(null, login, Settings("B-1"), null));
			Assert.Contains("Invalid user name or password", ex.Message);
		}
	}
}
