using System;
using System.Collections.Generic;
using System.IO;
using EvriFen;
using ICSharpCode.SharpZipLib.Zip;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.EvriFen
{
    /// <summary>
    /// Update-Manager (022): Update-Konfiguration aus einem lokalen Ordner, Sicherung als .tzbackup,
    /// Installation und Rücknahme, wie TzInstallAction sie nacheinander aufruft.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "evrifen-" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly string target;

        public UpdateTests()
        {
            source = Path.Combine(root, "source");
            target = Path.Combine(root, "target");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private static void WriteConfig(string dir, params string[] fileAndVersion)
        {
            var xml = "<ObbenixUpdateConfig>";
            for (int i = 0; i < fileAndVersion.Length; i += 2)
                xml += "<UpdateItems><name>" + fileAndVersion[i] + "</name><description /><fileName>" + fileAndVersion[i]
                    + "</fileName><fileVersion>" + fileAndVersion[i + 1] + "</fileVersion></UpdateItems>";
            File.WriteAllText(Path.Combine(dir, "OBBENIX Update Configuration.xml"), xml + "</ObbenixUpdateConfig>");
        }

        private static TzUpdateConfig Config(string dir)
        {
            var settings = new TzFileProviderSettings { ProviderType = TzFileProviderType.Local, Directory = dir };
            return new TzUpdateConfig(settings);
        }

        private static List<string> Names(TzUpdateItemCollection items)
        {
            var names = new List<string>();
            foreach (TzUpdateItem item in items)
                names.Add(item.FileName);
            names.Sort();
            return names;
        }

        [Fact]
        public void UpdateReplacesFileAndRollbackRestoresBackup()
        {
            File.WriteAllText(Path.Combine(source, "data.txt"), "neu");
            WriteConfig(source, "data.txt", "2.0.0.0");
            File.WriteAllText(Path.Combine(target, "data.txt"), "alt");

            // wie die Aktion: je ein Anbieter für Quelle und Ziel
            ITzUpdateFileProvider sourceProvider = TzUpdateManager.GetProvider(new TzFileProviderSettings { ProviderType = TzFileProviderType.Local, Directory = source });
            ITzUpdateFileProvider provider = new TzLocalUpdateFileProvider();
            TzUpdateConfig update = Config(source);
            TzUpdateConfig installed = Config(target);
            update.EvaluateConfig(installed);
            Assert.Equal(new[] { "data.txt" }, Names(update.UpdateItems));
            Assert.Equal(new Version(2, 0, 0, 0), update.UpdateItems[0].FileVersion);

            // Sicherung der installierten Datei, dann Installation
            foreach (TzUpdateItem item in installed.UpdateItems)
                item.BackUp(provider, target, provider, target);
            Assert.True(File.Exists(Path.Combine(target, "data.txt.tzbackup")));
            foreach (TzUpdateItem item in update.UpdateItems)
                item.Copy(TzItemActionKind.Install, sourceProvider, source, provider, target);
            Assert.Equal("neu", File.ReadAllText(Path.Combine(target, "data.txt")));

            // Rücknahme: die gesicherten Dateien zurückschreiben
            foreach (TzUpdateItem backup in TzUpdateConfig.GetItems(target, provider))
                if (backup.FileInfo.Archived)
                    backup.Restore(provider, target, provider, target);
            Assert.Equal("alt", File.ReadAllText(Path.Combine(target, "data.txt")));
        }

        [Fact]
        public void UpToDateFilesAreDroppedFromTheUpdate()
        {
            foreach (var name in new[] { "a.txt", "b.txt" })
            {
                File.WriteAllText(Path.Combine(source, name), "neu");
                File.WriteAllText(Path.Combine(target, name), "alt");
            }
            WriteConfig(source, "a.txt", "2.0.0.0", "b.txt", "1.5.0.0");
            WriteConfig(target, "a.txt", "1.0.0.0", "b.txt", "1.5.0.0");

            TzUpdateConfig update = Config(source);
            update.EvaluateConfig(Config(target));

            Assert.Equal(new[] { "a.txt" }, Names(update.UpdateItems));
            Assert.Equal("OBBENIX Update Configuration.xml", update.ConfigItem.FileName);
        }

        [Fact]
        public void FileInSubfolderIsInstalledIntoTheSameSubfolder()
        {
            Directory.CreateDirectory(Path.Combine(source, "Reports"));
            File.WriteAllText(Path.Combine(source, "Reports", "esr.rpt"), "neu");
            foreach (TzUpdateItem item in Config(source).UpdateItems)
                item.Copy(TzItemActionKind.Install, new TzLocalUpdateFileProvider(), source, new TzLocalUpdateFileProvider(), target);

            Assert.Equal("neu", File.ReadAllText(Path.Combine(target, "Reports", "esr.rpt")));
        }

        [Fact]
        public void RestoreRefusesBackupEntriesOutsideTheFolder()
        {
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(target, "data.txt.tzbackup"))))
            {
                zip.PutNextEntry(new ZipEntry("../data.txt"));
                zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
            }
            ITzUpdateFileProvider provider = new TzLocalUpdateFileProvider();
            TzUpdateItem backup = TzUpdateConfig.GetItems(target, provider)[0];

            Assert.Throws<InvalidDataException>(() => backup.Restore(provider, target, provider, target));
            Assert.False(File.Exists(Path.Combine(root, "data.txt")));
        }
    }
}
