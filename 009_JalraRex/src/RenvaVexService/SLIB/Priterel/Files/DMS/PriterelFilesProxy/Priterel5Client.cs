using System;
using System.Collections.Generic;
using TelbeNix;

namespace RenvaVex
{
    /// <summary>
    /// Client des WCF-Dienstes v5 von InfoShare (Kendox), den PriterelFilesProxy für Adressen ohne "json" und ohne
    /// "KXWebservice40" wählt; geschrieben aus diesem Aufruf. Die Vertragstypen des v5-Dienstes (JalraRex.Priterel5)
    /// fehlen zum grössten Teil und sind nicht im Build: eine Verbindung über v5 meldet deshalb, wie ein Anbieter ohne
    /// diese Funktion, StorageNotSupportedFunctionException. Über JSON (PriterelJsonClient) und SOAP v4
    /// (Priterel4Client) läuft die Ablage.
    /// </summary>
    public class Priterel5Client : PriterelBaseClient
    {
        public override string CreateService(PriterelLoginSettings settings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override List<IFileProxySettings> GetFileSettings(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, string categoryName)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override IFileProxySettings[] FindDocuments(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool UploadFile(string localFilePath, string targetFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool DownloadFile(string localFolderPath, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool DeleteDocument(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }

        public override bool ChangeFile(string newFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, PriterelFilesProxySettings newFileSettings)
        {
            throw new StorageNotSupportedFunctionException();
        }
    }
}
