using System;
using System.Collections.Generic;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    // Die Schnittstelle der Dokumentenanbieter, aus DTA/IDocumentProvider.cs hierher verschoben: jene Datei ist nicht im
    // Build, weil ihre Aufzählung TzInternalReportTypes alle Berichtsklassen nennt (gebaut ist Reports/TzInternalReportTypes.cs).
    public interface IDocumentProvider
        : IFilesProxy
    {
        IFileProxySettings CreateFileSettings();

        string FillTransactionSettings(
            INetClient netClient,
            string fileName,
            IDMSTransactionFileSettings transactionDMSSettings,
            ISettings transactionFileSettings,
            string clientName,
            string fiscalYearName,
            string docNum,
            Guid transactionID,
            IDMSTransactionFileSettings filterSettings = null);

        string FillInvoiceSettings(
            INetClient netClient,
            string fileName,
            IDMSInvoiceFileSettings invoiceDMSSettings,
            ISettings invoiceFileSettings,
            string clientName,
            TzPersonRole personRole,
            string invoiceNum,
            Guid invoiceID,
            IDMSInvoiceFileSettings filterSettings = null);

        string FillReportSettings(
            INetClient netClient,
            string fileName,
            IDMSReportFileSettings reportDMSSettings,
            ISettings reportFileSettings,
            string clientName,
            int reportCollectionID);

        string FillClientSettings(
            INetClient netClient,
            string fileName,
            IDMSClientFileSettings clientDMSSettings,
            ISettings clientFileSettings,
            string clientName,
            bool isMandate);

        Dictionary<string, string> GetInvoiceMetaData(
            IDMSInvoiceFileSettings dmsSettings,
            ISettings fileSettings);

        Dictionary<string, string> GetTransactionMetaData(
            IDMSTransactionFileSettings dmsSettings,
            ISettings fileSettings);
        Dictionary<string, string> GetClientMetaData(
            IDMSClientFileSettings dmsSettings,
            ISettings fileSettings);
    }
}
