using System;
using System.Collections.Generic;
using IxtaVik;
using RenvaVex;
using TelbeNix;

namespace JalraRex.Action.DMS.FileProxy.SharePoint
{
    /// <summary>
    /// Dateiproxy des SharePoint-Dokumentenanbieters (SharePointDocumentProvider), geschrieben aus seinem Aufruf
    /// (BaseListDocumentProvider erzeugt ihn mit den Anmeldeeinstellungen und dem Netzclient).
    /// Die Proxies, zwischen denen er nach der Anmeldeart wählen würde (PnP: SharePointPnpFilesProxy; lokal und
    /// App-Kennwort: SharePointLegacyFilesProxy über CSOM), brauchen PnP.Core und SharePoint CSOM, die nicht geliefert
    /// werden, und sind nicht im Build: die Ablage in SharePoint meldet deshalb, wie ein Anbieter ohne diese Funktion
    /// (AgorumDocumentProvider), StorageNotSupportedFunctionException.
    /// </summary>
    public class SharePointFilesProxy : FilesProxy
    {
        public SharePointFilesProxy(ISettings generalSettings, INetClient netClient) : base(generalSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            throw new StorageNotSupportedFunctionException();
        }
    }
}
