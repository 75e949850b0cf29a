/*
 * Base for file proxies that keeps construction-time settings, a logging flag and a dispose hook,
 * while leaving upload, download, delete, search, change and settings retrieval abstract; each
 * operation receives its settings and network client per call.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
    public abstract class FilesProxy : IDisposable, IFilesProxy
    {
        /// <summary>
        /// The settings are stored as given and are not checked for null here.
        /// </summary>
        public FilesProxy(ISettings generalSettings)
        {
            this.GeneralSettings = generalSettings;
        }

        protected ISettings GeneralSettings
        {
            get;
        }

        public bool EnableLogging
        {
            get;
            set;
        }

        public void Dispose()
        {
            // Dispose does no other work, so a derived proxy releases its resources by overriding
            // OnDispose.
            this.OnDispose();
        }

        protected virtual void OnDispose()
        { }

        public abstract bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient);

        public abstract bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient);

        public abstract bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient);

        public abstract IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient);

        public abstract bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient);

        /// <summary>
        /// Unlike the other operations, this one takes a list from the caller and returns a list
        /// rather than a success flag.
        /// </summary>
        public abstract List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient);
    }
}
