using System;
using System.IO;
using System.Linq;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Dms
{
	// Archiv des DocuWare-Stand-ins (stubs/DocuWare) in einem Ordner, eines pro Testklasse.
	public class DocuwareArchiveFolder : IDisposable
	{
		public const string CabinetId = "7d3a5b0e-1c2f-4e6a-9b8d-0f1e2d3c4b5a";

		public DocuwareArchiveFolder()
		{
			Root = Path.Combine(Path.GetTempPath(), "obbenix-docuware-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
			// Organisation "Muster" mit dem Archiv "Buchhaltung": Belegnummer (Text), Belegdatum (Datum), Betrag (Zahl)
			File.WriteAllText(Path.Combine(Root, "organizations.json"), @"[{
  ""Name"": ""Muster"",
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""FileCabinets"": [
    { ""Id"": """ + CabinetId + @""", ""Name"": ""Buchhaltung"", ""IsBasket"": false, ""Fields"": [
      { ""DBFieldName"": ""BELEGNR"", ""DisplayName"": ""Belegnummer"", ""DWFieldType"": ""Text"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""BELEGDATUM"", ""DisplayName"": ""Belegdatum"", ""DWFieldType"": ""Date"", ""Scope"": ""User"" },
      { ""DBFieldName"": ""BETRAG"", ""DisplayName"": ""Betrag"", ""DWFieldType"": ""Numeric"", ""Scope"": ""User"" }] },
    { ""Id"": ""b-1"", ""Name"": ""Briefkorb"", ""IsBasket"": true, ""Fields"": [] }]
}]");
		}

		public string Root { get; }

		public DocuwareLoginSettings Login => new DocuwareLoginSettings { Url = Root, User = "archiv", Password = "geheim", Organization = "Muster" };

		public void Dispose()
		{
			try { Directory.Delete(Root, true); } catch { }
		}
	}

	public class DocuwareProxyTests : IClassFixture<DocuwareArchiveFolder>
	{
		private readonly DocuwareArchiveFolder _archive;

		public DocuwareProxyTests(DocuwareArchiveFolder archive)
		{
			_archive = archive;
		}

		private static DocuwareFilesProxySettings Settings(params FieldValue[] fields)
		{
			var settings = new DocuwareFilesProxySettings { ListID = DocuwareArchiveFolder.CabinetId, ListName = "Buchhaltung" };
			settings.FieldValues.AddRange(fields);
			return settings;
		}

		private static FieldValue Field(string name, string value, FilterEnum filter = FilterEnum.equal, Type type = null)
		{
			return new FieldValue { FieldName = name, Value = value, FilterCondition = filter, FieldType = type?.FullName };
		}

		private string NewFile(string name, string text)
		{
			var dir = Path.Combine(_archive.Root, "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		private string NewFolder()
		{
			var dir = Path.Combine(_archive.Root, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void PostingDocument_IsFoundByItsIndexFieldAndDownloaded()
		{
			var upload = Settings(Field("BELEGNR", "B-2024-17"), Field("BELEGDATUM", "2024-03-17"), Field("BETRAG", "1250.50"));
			Assert.True(new DocuwareFilesProxy(_archive.Login, null).UploadFile(NewFile("B-2024-17.pdf", "%PDF Beleg 17"), "B-2024-17.pdf", false, _archive.Login, upload, null));
			Assert.NotEqual("-1", upload.FileID);

			// neue Verbindung: gefunden über den Indexwert
			var proxy = new DocuwareFilesProxy(_archive.Login, null);
			var hit = Assert.Single(proxy.FindFiles(null, _archive.Login, Settings(Field("BELEGNR", "B-2024-17")), null));
			Assert.Equal(upload.FileID, hit.FileID);
			Assert.Contains(hit.FieldValues, f => f.FieldName == "BETRAG" && decimal.Parse(f.Value) == 1250.50m);

			// geladen über die Dokument-ID des Treffers
			var target = NewFolder();
			Assert.True(proxy.DownloadFile(target, null, _archive.Login, hit, null));
			Assert.Equal("%PDF Beleg 17", File.ReadAllText(Path.Combine(target, "B-2024-17.pdf")));
		}

		[Fact]
		public void DateRange_FindsOnlyTheDocumentsOfThePeriod()
		{
			var proxy = new DocuwareFilesProxy(_archive.Login, null);
			foreach (var (number, date) in new[] { ("R-1", "2025-01-05"), ("R-2", "2025-02-20"), ("R-3", "2025-04-10") })
				Assert.True(proxy.UploadFile(NewFile(number + ".pdf", number), number + ".pdf", false, _archive.Login, Settings(Field("BELEGNR", number), Field("BELEGDATUM", date)), null));

			var february = Settings(Field("BELEGNR", "R-*"),
				Field("BELEGDATUM", "2025-02-01", FilterEnum.From, typeof(DateTime)), Field("BELEGDATUM", "2025-03-31", FilterEnum.To, typeof(DateTime)));

			var found = proxy.FindFiles(null, _archive.Login, february, null);
			var hit = Assert.Single(found);
			Assert.Contains(hit.FieldValues, f => f.FieldName == "BELEGNR" && f.Value == "R-2");
		}

		[Fact]
		public void ChangedIndexValue_FindsTheDocumentUnderTheNewValueOnly()
		{
			var proxy = new DocuwareFilesProxy(_archive.Login, null);
			var upload = Settings(Field("BELEGNR", "B-2024-30"));
			Assert.True(proxy.UploadFile(NewFile("B-2024-30.pdf", "Beleg 30"), "B-2024-30.pdf", false, _archive.Login, upload, null));

			Assert.True(proxy.ChangeFile(null, _archive.Login, Settings(Field("BELEGNR", "B-2024-30")), null, Settings(Field("BELEGNR", "B-2024-31")), null));

			Assert.Empty(proxy.FindFiles(null, _archive.Login, Settings(Field("BELEGNR", "B-2024-30")), null));
			Assert.Equal(upload.FileID, Assert.Single(proxy.FindFiles(null, _archive.Login, Settings(Field("BELEGNR", "B-2024-31")), null)).FileID);
		}

		[Fact]
		public void UnknownDocument_IsNotFoundAndItsDownloadIsRefused()
		{
			var proxy = new DocuwareFilesProxy(_archive.Login, null);
			var unknown = Settings(Field("BELEGNR", "gibt-es-nicht"));
			Assert.Empty(proxy.FindFiles(null, _archive.Login, unknown, null));
			Assert.False(proxy.DownloadFile(NewFolder(), null, _archive.Login, unknown, null));

			// über eine Dokument-ID, die das Archiv nicht kennt: der Server antwortet mit 404, der Proxy meldet false
			var byId = Settings(Field("docuwareID_4facfbed-ad04-44d0-b2e9-071e9551c74c", "9999"));
			var target = NewFolder();
			Assert.False(proxy.DownloadFile(target, null, _archive.Login, byId, null));
			Assert.Empty(Directory.GetFiles(target));
		}
	}
}
