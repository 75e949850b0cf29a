using System;
using System.IO;
using System.Linq;
using IxtaVik;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Dms
{
	// Tresor des M-Files-Stand-ins (stubs/MFiles) in einem Ordner, einer pro Testklasse.
	public class MFilesVaultFolder : IDisposable
	{
		public const string VaultGuid = "{5C2F1F6A-0B7E-4C57-9D3B-7A1E2B3C4D5E}";

		public MFilesVaultFolder()
		{
			Root = Path.Combine(Path.GetTempPath(), "obbenix-mfiles-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
			// Tresor "Buchhaltung": Objekttyp Dokument, Klasse Beleg, Eigenschaften Belegnummer (Text) und Art (Liste)
			File.WriteAllText(Path.Combine(Root, "vaults.json"), @"[{
  ""Name"": ""Buchhaltung"", ""GUID"": """ + VaultGuid + @""",
  ""Users"": [{ ""Name"": ""archiv"", ""Password"": ""geheim"" }],
  ""ObjectTypes"": [{ ""ID"": 0, ""Name"": ""Dokument"", ""CanHaveFiles"": true }, { ""ID"": 101, ""Name"": ""Kunde"", ""CanHaveFiles"": false }],
  ""Classes"": [{ ""ID"": 1, ""Name"": ""Beleg"", ""ObjType"": 0, ""AssociatedPropertyDefs"": [{ ""PropertyDef"": 1001 }, { ""PropertyDef"": 1002 }] }],
  ""PropertyDefs"": [
    { ""ID"": 1001, ""Name"": ""Belegnummer"", ""DataType"": 1 },
    { ""ID"": 1002, ""Name"": ""Art"", ""DataType"": 9, ""ValueList"": 201 }],
  ""ValueLists"": [{ ""ID"": 201, ""Items"": [{ ""ID"": 1, ""Name"": ""Buchung"" }, { ""ID"": 2, ""Name"": ""Rechnung"" }] }]
}]");
		}

		public string Root { get; }

		public MFilesLoginSettings Login => new MFilesLoginSettings { Url = Root, User = "archiv", Password = "geheim" };

		public void Dispose()
		{
			try { Directory.Delete(Root, true); } catch { }
		}
	}

	public class MFilesProxyTests : IClassFixture<MFilesVaultFolder>
	{
		private readonly MFilesVaultFolder _vault;

		public MFilesProxyTests(MFilesVaultFolder vault)
		{
			_vault = vault;
		}

		private static MFilesProxySettings Settings(params FieldValue[] fields)
		{
			var settings = new MFilesProxySettings
			{
				ListName = "Buchhaltung",
				SubItems = new[] { new SubListItem { Value = "Dokument" }, new SubListItem { Value = "Beleg" } },
			};
			settings.FieldValues.AddRange(fields);
			return settings;
		}

		private string NewFile(string name, string text)
		{
			var dir = Path.Combine(_vault.Root, "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void PostingDocument_IsFoundByItsIndexFieldAndDownloaded()
		{
			var proxy = new MFilesProxy(_vault.Login, null);
			var upload = Settings(new FieldValue { FieldID = "1001", Value = "B-2024-17" }, new FieldValue { FieldID = "1002", Value = "Buchung" });
			Assert.True(proxy.UploadFile(NewFile("B-2024-17.pdf", "%PDF Beleg 17"), "B-2024-17.pdf", false, _vault.Login, upload, null));
			Assert.False(string.IsNullOrEmpty(upload.FileID));

			// neue Verbindung: gefunden wird über den Indexwert, nicht über den Zwischenspeicher
			var finder = new MFilesProxy(_vault.Login, null);
			var found = finder.FindFiles(null, _vault.Login, Settings(new FieldValue { FieldID = "1001", Value = "B-2024-17" }), null);
			var hit = Assert.Single(found);
			Assert.Equal("B-2024-17.pdf", hit.FileName);
			Assert.Equal(upload.FileID, hit.FileID);
			Assert.Contains(((MFilesProxySettings)hit).FieldValues, f => f.FieldName == "1001" && f.Value == "B-2024-17");

			var target = Path.Combine(_vault.Root, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			Assert.True(finder.DownloadFile(target, null, _vault.Login, Settings(new FieldValue { FieldID = "1001", Value = "B-2024-17" }), null));
			Assert.Equal("%PDF Beleg 17", File.ReadAllText(Path.Combine(target, "B-2024-17.pdf")));
		}

		[Fact]
		public void ChangedIndexValue_FindsTheDocumentUnderTheNewValueOnly()
		{
			var proxy = new MFilesProxy(_vault.Login, null);
			var upload = Settings(new FieldValue { FieldID = "1001", Value = "B-2024-30" }, new FieldValue { FieldID = "1002", Value = "Buchung" });
			Assert.True(proxy.UploadFile(NewFile("B-2024-30.pdf", "%PDF Beleg 30"), "B-2024-30.pdf", false, _vault.Login, upload, null));

			var changed = Settings(new FieldValue { FieldID = "1001", Value = "B-2024-31" });
			Assert.True(proxy.ChangeFile(null, _vault.Login, Settings(new FieldValue { FieldID = "1001", Value = "B-2024-30" }), null, changed, null));

			var finder = new MFilesProxy(_vault.Login, null);
			Assert.Empty(finder.FindFiles(null, _vault.Login, Settings(new FieldValue { FieldID = "1001", Value = "B-2024-30" }), null));
			Assert.Equal(upload.FileID, Assert.Single(finder.FindFiles(null, _vault.Login, Settings(new FieldValue { FieldID = "1001", Value = "B-2024-31" }), null)).FileID);
		}

		[Fact]
		public void UnknownDocument_IsNotFoundAndNotDownloaded()
		{
			var proxy = new MFilesProxy(_vault.Login, null);
			var unknown = Settings(new FieldValue { FieldID = "1001", Value = "gibt-es-nicht" });
			Assert.Empty(proxy.FindFiles(null, _vault.Login, unknown, null));
			Assert.False(proxy.DownloadFile(_vault.Root, null, _vault.Login, unknown, null));
		}

		[Fact]
		public void LookupValueOutsideTheValueList_IsRefused()
		{
			var proxy = new MFilesProxy(_vault.Login, null);
			var settings = Settings(new FieldValue { FieldID = "1001", Value = "B-9" }, new FieldValue { FieldID = "1002", Value = "Quittung" });
			var ex = Assert.Throws<ObbenixException>(() => proxy.UploadFile(NewFile("B-9.pdf", "x"), "B-9.pdf", false, _vault.Login, settings, null));
			Assert.Contains("Invalid lookup value: 'Quittung'", ex.Message);
		}

		[Fact]
		public void UnknownVault_IsRefused()
		{
			var proxy = new MFilesProxy(_vault.Login, null);
			var settings = Settings();
			settings.ListName = "Lohn";
			var ex = Assert.Throws<ObbenixException>(() => proxy.FindFiles(null, _vault.Login, settings, null));
			Assert.Contains("Vault not found: 'Lohn'", ex.Message);
		}
	}
}
