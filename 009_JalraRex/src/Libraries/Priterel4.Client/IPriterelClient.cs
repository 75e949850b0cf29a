/*
 * Declares a disposable client whose operations all take PriterelLoginSettings, and most also take
 * PriterelFilesProxySettings. Unlike IFilesProxy, no method takes an INetClient. Because the
 * interface extends IDisposable, callers are responsible for disposing it.
 */
using System;
using System.Collections.Generic;
using TelbeNix;

namespace RenvaVex
{
    public interface IPriterelClient : IDisposable
    {
        string GetProtectionDomain(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        string CreateService(PriterelLoginSettings settings);
        List<IFileProxySettings> GetFileSettings(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, string categoryName);

        IFileProxySettings[] FindDocuments(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);

        bool UploadFile(string localFilePath, string targetFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        /// <summary>
        /// Like DeleteDocument, this takes no file name argument, unlike UploadFile.
        /// </summary>
        bool DownloadFile(string localFolderPath, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        bool DeleteDocument(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        bool ChangeFile(string newFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, PriterelFilesProxySettings newFileSettings);

        /// <summary>
        /// Because the method is generic over T, a method that returns T can end with return
        /// HandleAndThrowException&lt;T&gt;(source, ex).
        /// </summary>
        T HandleAndThrowException<T>(string source, Exception ex);
    }
}
