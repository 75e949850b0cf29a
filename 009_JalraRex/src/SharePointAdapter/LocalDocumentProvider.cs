using System;
using System.Collections.Generic;
using RenvaVex;
using TelbeNix;
using EldeTor;
using IxtaVik;

namespace JalraRex
{
    public class LocalDocumentProvider : IDocumentProvider, IFilesProxy
    {
        private const string INBOX_FOLDER_NAME = "Inbox";
        /// <summary>
        /// The file proxy
        /// </summary>
        LocalFilesProxy _fileProxy;
        FileManager _fileManager = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalDocumentProvider"/> class.
        /// </summary>
        /// <param name="netClient"></param>
        public LocalDocumentProvider(INetClient netClient) : this(ServiceLocator.SettingsProvider.Settings.Current.ArchivePath, netClient)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalDocumentProvider"/> class.
        /// </summary>
        /// <param name="rootPath">The root path.</param>
        /// <param name="netClient"></param>
        public LocalDocumentProvider(string rootPath, INetClient netClient)
        {
            _fileManager = new FileManager(rootPath);
            _fileProxy = new LocalFilesProxy(_fileManager, netClient);
        }

        /// <summary>
        /// File Prozy des providers
        /// </summary>
        public FilesProxy FileProxy
        {
            get
            {
                return _fileProxy;
            }
        }

        /// <summary>
        /// Erstellt eine neue Fileeinstellung
        /// </summary>
        /// <returns></returns>
        public IFileProxySettings CreateFileSettings()
        {
            return new ServerFilesProxySettings();
        }
        /// <summary>
        /// Legt die Transaction-Einstellung für den Provider fest
        /// </summary>
        /// <param name="netClient"></param>
        /// <param name="fileName"></param>
        /// <param name="transactionDMSSettings"></param>
        /// <param name="settings"></param>
        /// <param name="clientName"></param>
        /// <param name="fiscalYearName"></param>
        /// <param name="docNum"></param>
        /// <param name="transacrionID"></param>
        /// <param name="filterSettings"></param>
        /// <returns></returns>
        public string FillTransactionSettings(INetClient netClient, string fileName, IDMSTransactionFileSettings transactionDMSSettings, ISettings settings, string clientName, string fiscalYearName, string docNum, Guid transacrionID, IDMSTransactionFileSettings filterSettings = null)
        {
            (settings as LocalFilesProxySettings).UseClientRoot = true;
            (settings as LocalFilesProxySettings).UseDatesSubFolder = false;
            (settings as LocalFilesProxySettings).FileParts.Add(_fileManager.RemoveIllegalCharacters(fiscalYearName));
            if (docNum != "<IsNull>")
            {
                if (docNum == null)
                {
                    (settings as LocalFilesProxySettings).FileParts.Add(null);
                    return null;
                }
                return _fileManager.RemoveIllegalCharacters(docNum) + ".zip";
            }
            else
            {
                (settings as LocalFilesProxySettings).FileParts.Add(INBOX_FOLDER_NAME);
                return System.IO.Path.GetFileNameWithoutExtension(fileName) + ".zip";
            }
        }

        /// <summary>
        /// Legt die Invoice-Einstellung für den Provider fest
        /// </summary>
        /// <param name="netClient"></param>
        /// <param name="fileName"></param>
        /// <param name="invoiceDMSSettings"></param>
        /// <param name="settings"></param>
        /// <param name="clientName"></param>
        /// <param name="personRole"></param>
        /// <param name="invoiceNum"></param>
        /// <param name="invoiceID"></param>
        /// <param name="filterSettings"></param>
        /// <returns></returns>
        public string FillInvoiceSettings(INetClient netClient, string fileName, IDMSInvoiceFileSettings invoiceDMSSettings, ISettings settings, string clientName, TzPersonRole personRole, string invoiceNum, Guid invoiceID, IDMSInvoiceFileSettings filterSettings = null)
        {
            (settings as LocalFilesProxySettings).UseClientRoot = true;
            (settings as LocalFilesProxySettings).UseDatesSubFolder = false;
            (settings as LocalFilesProxySettings).FileParts.Add(_fileManager.RemoveIllegalCharacters(personRole == TzPersonRole.Client ? "Receivables" : "Payables"));
            if (invoiceNum != "<IsNull>")
            {
                if (invoiceNum == null)
                {
                    (settings as LocalFilesProxySettings).FileParts.Add(null);
                    return null;
                }
                return _fileManager.RemoveIllegalCharacters(invoiceNum) + ".zip";
            }
            else
            {
                (settings as LocalFilesProxySettings).FileParts.Add(INBOX_FOLDER_NAME);
                return System.IO.Path.GetFileNameWithoutExtension(fileName) + ".zip";
            }
        }

        /// <summary>
        /// Legt die Client-Einstellung für den Provider fest
        /// </summary>
        /// <param name="netClient"></param>
        /// <param name="fileName"></param>
        /// <param name="clientDMSSettings"></param>
        /// <param name="settings"></param>
        /// <param name="clientName"></param>
        /// <param name="isMandate"></param>
        /// <returns></returns>
        public string FillClientSettings(INetClient netClient, string fileName, IDMSClientFileSettings clientDMSSettings, ISettings settings, string clientName, bool isMandate)
        {
            (settings as LocalFilesProxySettings).UseClientRoot = true;
            (settings as LocalFilesProxySettings).UseDatesSubFolder = false;
            if (!isMandate)
            {
                (settings as LocalFilesProxySettings).FileParts.Add(_fileManager.RemoveIllegalCharacters("Client"));
            }
            return _fileManager.RemoveIllegalCharacters(System.IO.Path.GetFileNameWithoutExtension(fileName)) + ".zip";
        }

        /// <summary>
        /// Legt die Report-Einstellung für den Provider fest.
        /// </summary>
        /// <param name="netClient"></param>
        /// <param name="fileName"></param>
        /// <param name="reportDMSSettings"></param>
        /// <param name="settings"></param>
        /// <param name="clientName"></param>
        /// <param name="reportCollectionID"></param>
        /// <returns></returns>
        public string FillReportSettings(INetClient netClient, string fileName, IDMSReportFileSettings reportDMSSettings, ISettings settings, string clientName, int reportCollectionID)
        {
            (settings as LocalFilesProxySettings).UseClientRoot = true;
            (settings as LocalFilesProxySettings).UseDatesSubFolder = true;
            (settings as LocalFilesProxySettings).FileParts.Add("Reports");
            return _fileManager.RemoveIllegalCharacters(System.IO.Path.GetFileNameWithoutExtension(fileName)) + ".zip";
        }

        /// <summary>
        /// Holt die Metadaten für eine Rechnung.
        /// </summary>
        /// <param name="dmsSettings"></param>
        /// <param name="fileSettings"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetInvoiceMetaData(IDMSInvoiceFileSettings dmsSettings, ISettings fileSettings)
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Holt die metadaten für eine Transaktion.
        /// </summary>
        /// <param name="dmsSettings"></param>
        /// <param name="fileSettings"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetTransactionMetaData(IDMSTransactionFileSettings dmsSettings, ISettings fileSettings)
        {
            return new Dictionary<string, string>();
        }
        /// <summary>
        /// Get client metadata
        /// </summary>
        /// <param name="dmsSettings"></param>
        /// <param name="fileSettings"></param>
        /// <returns>Metadata for provider</returns>
        public Dictionary<string, string> GetClientMetaData(IDMSClientFileSettings dmsSettings, ISettings fileSettings)
        {
            return new Dictionary<string, string>();
        }

        public bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
        {
            return _fileProxy.ChangeFile(targetFileName, generalSettings, fileProxySettings, newFileName, newFileProxySettings, netClient);

        }

        public bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            return _fileProxy.DeleteFile(targetFileName, generalSettings, fileProxySettings, netClient);
        }

        public bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            return _fileProxy.DownloadFile(localFolderPath, targetFileName, generalSettings, fileProxySettings, netClient);
        }

        public IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            return _fileProxy.FindFiles(targetFileName, generalSettings, fileProxySettings, netClient);
        }

        public List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            return _fileProxy.GetFileSettings(generalSettings, cachedSettings, netClient);
        }

        public bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
        {
            return _fileProxy.UploadFile(localFilePath, targetFileName, withReplace, generalSettings, fileProxySettings, netClient);
        }
    }
}
