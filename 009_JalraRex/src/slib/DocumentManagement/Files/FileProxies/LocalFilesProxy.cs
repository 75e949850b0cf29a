using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EldeTor;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
    /// <summary>
    /// Ablage der Dokumente im lokalen Archivordner des Servers (DMS-Typ "lokal").
    /// Der Pfad eines Dokuments: [Mandant]\[Jahr\Monat]\FileParts...\Dateiname, je nach LocalFilesProxySettings.
    /// </summary>
    public class LocalFilesProxy : FilesProxy
    {
        #region Fields

        private readonly FileManager _fileManager;

        private readonly INetClient _netClient;

        #endregion

        #region Initialization

        public LocalFilesProxy(FileManager fileManager, INetClient netClient)
            : base(null)
        {
            _fileManager = fileManager;
            _netClient = netClient;
        }

        #endregion

        #region IFilesProxy Members

        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = GetSettings(fileProxySettings);
            if (string.IsNullOrEmpty(targetFileName))
            {
                targetFileName = Path.GetFileName(localFilePath);
            }

            if (settings.UseDatesSubFolder && settings.ModifyDate == DateTime.MinValue)
            {
                settings.ModifyDate = DateTime.Now;
            }

            var parts = GetPathParts(settings, targetFileName, netClient);
            _fileManager.CreatePath(parts);

            // bestehende Datei nur ersetzen, wenn verlangt
            if (_fileManager.FindFilePath(parts) != null)
            {
                if (!withReplace)
                {
                    return false;
                }

                _fileManager.DeleteFile(parts);
            }

            var savedPath = _fileManager.SaveFile(localFilePath, parts);
            settings.FileName = Path.GetFileName(savedPath);
            settings.FileID = GetRelativePath(savedPath);
            return true;
        }

        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = GetSettings(fileProxySettings);
            var sourcePath = _fileManager.FindFilePath(GetPathParts(settings, targetFileName ?? settings.FileName, netClient));
            if (sourcePath == null)
            {
                return false;
            }

            Directory.CreateDirectory(localFolderPath);
            File.Copy(sourcePath, Path.Combine(localFolderPath, Path.GetFileName(sourcePath)), true);
            return true;
        }

        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = GetSettings(fileProxySettings);
            var parts = GetPathParts(settings, targetFileName ?? settings.FileName, netClient);
            if (_fileManager.FindFilePath(parts) == null)
            {
                return false;
            }

            _fileManager.DeleteFile(parts);
            return true;
        }

        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            var settings = GetSettings(fileProxySettings);
            var result = new List<IFileProxySettings>();

            if (!string.IsNullOrEmpty(targetFileName))
            {
                // ein bestimmtes Dokument
                var path = _fileManager.FindFilePath(GetPathParts(settings, targetFileName, netClient));
                if (path != null)
                {
                    result.Add(CreateFoundSettings(path));
                }
            }
            else
            {
                // alle Archive (*.zip) des Ordners
                foreach (var relativeParts in _fileManager.FindFiles(GetPathParts(settings, null, netClient)))
                {
                    result.Add(CreateFoundSettings(_fileManager.GenerateFullPath(relativeParts)));
                }
            }

            return result.ToArray();
        }

        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            var oldParts = GetPathParts(GetSettings(fileProxySettings), targetFileName, netClient);
            var newParts = GetPathParts(GetSettings(newFileProxySettings ?? fileProxySettings), newFileName, netClient);
            if (_fileManager.FindFilePath(oldParts) == null)
            {
                return false;
            }

            _fileManager.CreatePath(newParts);
            var newPath = _fileManager.RenameFile(newParts, oldParts);
            return newPath != null || _fileManager.FindFilePath(newParts) != null;
        }

        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            // Der lokale Ordner hat keine Listen und keine Indexfelder: eine Einstellung für den Archivordner
            var result = new List<IFileProxySettings>();
            if (cachedSettings != null)
            {
                result.AddRange(cachedSettings.OfType<LocalFilesProxySettings>());
            }

            if (result.Count == 0)
            {
                result.Add(new ServerFilesProxySettings());
            }

            return result;
        }

        #endregion

        #region Private Members

        private static LocalFilesProxySettings GetSettings(IFileProxySettings fileProxySettings)
        {
            var settings = fileProxySettings as LocalFilesProxySettings;
            if (settings == null)
            {
                throw new ArgumentException("Local file settings expected", nameof(fileProxySettings));
            }

            return settings;
        }

        /// <summary>
        /// Pfadteile unterhalb des Archivordners: Mandant, Datum, FileParts, Dateiname (ohne leere Teile)
        /// </summary>
        private string[] GetPathParts(LocalFilesProxySettings settings, string fileName, INetClient netClient)
        {
            var parts = new List<string>();
            if (settings.UseClientRoot)
            {
                var clientName = (netClient ?? _netClient)?.ClientName;
                if (string.IsNullOrEmpty(clientName))
                {
                    throw new InvalidOperationException("No client selected for the client archive folder");
                }

                parts.Add(_fileManager.RemoveIllegalCharacters(clientName));
            }

            if (settings.UseDatesSubFolder)
            {
                var date = settings.ModifyDate == DateTime.MinValue ? DateTime.Now : settings.ModifyDate;
                parts.Add(date.ToString("yyyy"));
                parts.Add(date.ToString("MM"));
            }

            parts.AddRange(settings.FileParts.Where(p => !string.IsNullOrEmpty(p)));
            // ein gefundenes Dokument trägt seinen ganzen Pfad (mit dem Dateinamen) in FileParts
            if (!string.IsNullOrEmpty(fileName) && !(settings.FileName == fileName && parts.LastOrDefault() == fileName))
            {
                parts.Add(_fileManager.RemoveIllegalCharacters(fileName));
            }

            return parts.ToArray();
        }

        private string GetRelativePath(string fullPath)
        {
            return fullPath.Substring(_fileManager.MappedPath.Length).TrimStart(Path.DirectorySeparatorChar, '\\');
        }

        /// <summary>
        /// Einstellung eines gefundenen Dokuments: der ganze Pfad (Mandant, Jahr, ..., Dateiname) steht in FileParts,
        /// wie ihn die Ablage-Einstellungen (LocalDMSTransactionFileSettings ...) lesen, damit sie es wieder findet
        /// </summary>
        private IFileProxySettings CreateFoundSettings(string fullPath)
        {
            var relative = GetRelativePath(fullPath);
            var parts = relative.Split(new[] { Path.DirectorySeparatorChar, '\\' }, StringSplitOptions.RemoveEmptyEntries);
            var found = new ServerFilesProxySettings
            {
                UseClientRoot = false,
                UseDatesSubFolder = false,
                FileID = relative,
                FileName = parts.Last(),
                ModifyDate = File.GetLastWriteTime(fullPath),
            };
            found.FileParts.AddRange(parts);
            return found;
        }

        #endregion
    }
}
