using System;
using System.IO;
using EldeTor;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.Dms
{
	// Lokales DMS (RenvaVex.LocalFilesProxy über EldeTor.FileManager): ein Archivordner pro Testklasse.
	public class LocalArchiveFolder : IDisposable
	{
		public LocalArchiveFolder()
		{
			Root = Path.Combine(Path.GetTempPath(), "obbenix-dms-local-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
		}

		public string Root { get; }

		public string NewFile(string name, string text)
		{
			var dir = Root + "-in";
			Directory.CreateDirectory(dir);
			var path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		public void Dispose()
		{
			try { Directory.Delete(Root, true); } catch { }
			try { Directory.Delete(Root + "-in", true); } catch { }
		}
	}

	public class LocalFilesProxyTests : IClassFixture<LocalArchiveFolder>
	{
		private readonly LocalArchiveFolder _folder;
		private readonly LocalFilesProxy _proxy;

		public LocalFilesProxyTests(LocalArchiveFolder folder)
		{
			_folder = folder;
			_proxy = new LocalFilesProxy(new FileManager(folder.Root), null);
		}

		// wie LocalDocumentProvider.FillTransactionSettings: Geschäftsjahr als Ordner, Belegnummer als Name
		private static ServerFilesProxySettings PostingSettings(string fiscalYear)
		{
			var settings = new ServerFilesProxySettings { UseClientRoot = false, UseDatesSubFolder = false };
			settings.FileParts.Add(fiscalYear);
			return settings;
		}

		[Fact]
		public void PostingDocument_IsStoredFoundAndDownloaded()
		{
			var source = _folder.NewFile("beleg-17.zip", "Beleg 17");
			var settings = PostingSettings("2024");

			Assert.True(_proxy.UploadFile(source, "17.zip", false, null, settings, null));

			var found = _proxy.FindFiles(null, null, PostingSettings("2024"), null);
			var hit = Assert.Single(found);
			Assert.Equal("17.zip", hit.FileName);

			var target = Path.Combine(_folder.Root + "-in", "download");
			Assert.True(_proxy.DownloadFile(target, hit.FileName, null, hit, null));
			Assert.Equal("Beleg 17", File.ReadAllText(Path.Combine(target, "17.zip")));
		}

		[Fact]
		public void ExistingDocument_IsReplacedOnlyWhenAsked()
		{
			var first = _folder.NewFile("a.zip", "erste Fassung");
			var second = _folder.NewFile("b.zip", "zweite Fassung");

			Assert.True(_proxy.UploadFile(first, "18.zip", false, null, PostingSettings("2025"), null));
			Assert.False(_proxy.UploadFile(second, "18.zip", false, null, PostingSettings("2025"), null));
			Assert.True(_proxy.UploadFile(second, "18.zip", true, null, PostingSettings("2025"), null));

			var target = Path.Combine(_folder.Root + "-in", "replaced");
			Assert.True(_proxy.DownloadFile(target, "18.zip", null, PostingSettings("2025"), null));
			Assert.Equal("zweite Fassung", File.ReadAllText(Path.Combine(target, "18.zip")));
		}

		[Fact]
		public void RenamedDocument_IsFoundUnderItsNewNumberOnly()
		{
			Assert.True(_proxy.UploadFile(_folder.NewFile("d.zip", "Beleg 20"), "20.zip", false, null, PostingSettings("2026"), null));

			Assert.True(_proxy.ChangeFile("20.zip", null, PostingSettings("2026"), "21.zip", PostingSettings("2026"), null));

			Assert.Empty(_proxy.FindFiles("20.zip", null, PostingSettings("2026"), null));
			Assert.Equal("21.zip", Assert.Single(_proxy.FindFiles("21.zip", null, PostingSettings("2026"), null)).FileName);
			Assert.False(_proxy.ChangeFile("20.zip", null, PostingSettings("2026"), "22.zip", PostingSettings("2026"), null));
		}

		[Fact]
		public void UnknownDocument_IsNotDownloaded()
		{
			Assert.False(_proxy.DownloadFile(Path.Combine(_folder.Root + "-in", "none"), "999.zip", null, PostingSettings("2024"), null));
			Assert.False(_proxy.DeleteFile("999.zip", null, PostingSettings("2024"), null));
		}

		[Fact]
		public void ClientFolder_WithoutClient_IsRefused()
		{
			var settings = new ServerFilesProxySettings { UseClientRoot = true };
			Assert.Throws<InvalidOperationException>(() =>
				_proxy.UploadFile(_folder.NewFile("c.zip", "x"), "c.zip", false, null, settings, null));
		}
	}
}
