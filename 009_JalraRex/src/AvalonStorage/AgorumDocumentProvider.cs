/*
 * A storage provider that takes on both the document-provider and file-proxy contracts but carries
 * out almost none of them. Every file operation, settings fill and metadata lookup throws
 * StorageNotSupportedFunctionException before reading any argument, so callers must catch that
 * exception to tell this backend apart from a failed call. GetFileSettings is the one member that
 * returns normally: it yields an empty list, so code that lists configured files sees this backend
 * as having none. No state is kept, and no call order matters.
 */
using System;
using System.Collections.Generic;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
   internal class AgorumDocumentProvider : IDocumentProvider, IFilesProxy
  {
    /// <summary>
    /// Like the other operations here, it throws at once. The bool result is never returned, and
    /// null or invalid arguments are never looked at.
    /// </summary>
    public bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings,
      INetClient netClient)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public IFileProxySettings CreateFileSettings()
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public string FillClientSettings(INetClient netClient, string fileName, IDMSClientFileSettings clientDMSSettings, ISettings clientFileSettings, string clientName,
      bool isMandate)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    /// <summary>
    /// The optional filterSettings changes nothing, since the call throws whether it is null or
    /// not.
    /// </summary>
    public string FillInvoiceSettings(INetClient netClient, string fileName, IDMSInvoiceFileSettings invoiceDMSSettings, ISettings invoiceFileSettings, string clientName,
      TzPersonRole personRole, string invoiceNum, Guid invoiceID, IDMSInvoiceFileSettings filterSettings = null)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public string FillReportSettings(INetClient netClient, string fileName, IDMSReportFileSettings reportDMSSettings, ISettings reportFileSettings, string clientName,
      int reportCollectionID)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public string FillTransactionSettings(INetClient netClient, string fileName, IDMSTransactionFileSettings transactionDMSSettings, ISettings transactionFileSettings,
      string clientName, string fiscalYearName, string docNum, Guid transactionID, IDMSTransactionFileSettings filterSettings = null)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    /// <summary>
    /// This throws rather than returning an empty array, unlike GetFileSettings. A search against
    /// this backend is therefore reported as unsupported, not as finding no match.
    /// </summary>
    public IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public Dictionary<string, string> GetClientMetaData(IDMSClientFileSettings dmsSettings, ISettings fileSettings)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    /// <summary>
    /// Each call builds a fresh empty list and ignores cachedSettings. Entries the caller passes in
    /// are not handed back, so merging results adds nothing from this backend.
    /// </summary>
    public List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettings, INetClient netClient)
    {
      return new List<IFileProxySettings>();
    }

    public Dictionary<string, string> GetInvoiceMetaData(IDMSInvoiceFileSettings dmsSettings, ISettings fileSettings)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public Dictionary<string, string> GetTransactionMetaData(IDMSTransactionFileSettings dmsSettings, ISettings fileSettings)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }

    public bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
    {
      throw new TelbeNix.StorageNotSupportedFunctionException();
    }
  }
}
