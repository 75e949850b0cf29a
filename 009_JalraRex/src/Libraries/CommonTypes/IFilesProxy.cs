/*
 * Declares file-storage operations for upload, download, delete, find, change and settings
 * listing. Every method receives ISettings and an INetClient per call, so the interface holds no
 * connection state of its own. The change, find and settings methods hand back IFileProxySettings,
 * which a caller can pass into later calls.
 */
using System.Collections.Generic;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
    public interface IFilesProxy
    {
        // 1) Upload / Download / Delete / Find / Change
        bool UploadFile(
            string localFilePath,
            string targetFileName,
            bool withReplace,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient
        );

        bool DownloadFile(
            string localFolderPath,
            string targetFileName,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient
        );

        bool DeleteFile(
            string targetFileName,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient
        );

        /// <summary>
        /// Unlike the bool operations, this returns its results as IFileProxySettings entries
        /// rather than a success flag.
        /// </summary>
        IFileProxySettings[] FindFiles(
            string targetFileName,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient
        );

        /// <summary>
        /// Takes both the current and the new name together with both settings objects, so one call
        /// can change the name and the proxy settings together.
        /// </summary>
        bool ChangeFile(
            string targetFileName,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            string newFileName,
            IFileProxySettings newFileProxySettings,
            INetClient netClient
        );

        /// <summary>
        /// The only method without a per-file IFileProxySettings; it takes a list of cached
        /// settings and returns a List of the same element type.
        /// </summary>
        List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient);
    }
}
