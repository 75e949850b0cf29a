using System.IO;
using IxtaVik;
using EldeTor;

namespace JalraRex
{
	/// <summary>
	/// Der Belegordner eines Mandanten als ZIP für die XML-Sicherung (bllXMLBackup), aus OnTransaction_FileManager.cs
	/// hierher verschoben, dazu der ganze Belegordner (ArchiveRootFolder, UnArchiveRootFolder) für die Sicherung einer
	/// Datenbank mit Belegen (bllDBBackup, bllDBRestore); der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	internal static partial class OnTransactionFileManager
	{
        private const string archiveFileName = "Archive.zip";

        internal static string ArchiveClientFolder(IxtaVik.INetClient TZ_CI, string clientName)
        {
            FileManager _fileMgr = GetFileManager(TZ_CI.Server.Settings.Current.ArchivePath);
            var clientPath = _fileMgr.RemoveIllegalCharacters(clientName);

            var realClientPath = _fileMgr.GenerateFullPath(clientPath);

            if (!Directory.Exists(realClientPath))
                return null;

            string archivePath = TzTypesSettings.GetTempFileFullPath(clientPath + ".zip");
            TzUtils.ZipAll(TzZipCompression.Default, Directory.GetDirectories(realClientPath), archivePath);

            return archivePath;
        }

        internal static string ArchiveRootFolder(string path)
        {
            if (!Directory.Exists(path) ||
                (Directory.GetDirectories(path).Length == 0 && Directory.GetFiles(path).Length == 0))
            {
                return null;
            }

            string archivePath = TzTypesSettings.GetTempFileFullPath(archiveFileName);
            TzUtils.ZipAll(TzZipCompression.Default, Directory.GetDirectories(path), archivePath);

            return archivePath;
        }

        internal static string UnArchiveRootFolder(string path, string archivePath)
        {
            FileManager _fileMgr = GetFileManager(path);

            TzUtils.UnZipAll(archivePath, path);

            return path;
        }

        private static FileManager GetFileManager(string path)
        {
            return new FileManager(path);
        }
	}
}
