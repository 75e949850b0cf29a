using System.IO;
using IxtaVik;
using EldeTor;

namespace JalraRex
{
	/// <summary>
	/// Der Belegordner eines Mandanten als ZIP für die XML-Sicherung (bllXMLBackup), aus OnTransaction_FileManager.cs
	/// hierher verschoben; der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	internal static partial class OnTransactionFileManager
	{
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

        private static FileManager GetFileManager(string path)
        {
            return new FileManager(path);
        }
	}
}
