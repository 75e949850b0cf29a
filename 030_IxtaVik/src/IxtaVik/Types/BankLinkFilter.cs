/*
 * Declares the bank link table, whose rows pair a transaction with an entryID string.
 * TzBankLinkFrnFilter adds the client, fiscal year and document date, read through the transaction
 * link.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    #region TzBankLinkFilter
    [TzSetupTable(TzTable.BankLink)]
    public enum TzBankLinkFilter
    {
        [TzField("bankLinkID", TzFieldType.Integer1m)]
        bankLinkID,
        /// <summary>
        /// Typed TzFieldType.Guid, whereas the other link columns in these enums are Integer1m. The
        /// join uses TzRemoveConstraint.Auto.
        /// </summary>
        [TzDescription("Link transaction", TzRequieredState.optional)]
        [TzField("transactionFID", TzFieldType.Guid)]
        [TzJoin(TzTransactionFilter.transactionID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        transactionFID,
        [TzField("entryID", TzFieldType.String, 1, 35)]
        [TzCoincedenceField]
        entryID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        EntryID = entryID,
        Transaction = transactionFID,
        TransactionFID = transactionFID,
        EntryId = entryID,
        EntryReference = entryID,
        TransactionID = transactionFID,
        // Zahlung (Buchung) der Verknüpfung (015 TzPaymentBuilder)
        PaymentGuid = transactionFID,
    }
    #endregion

    #region TzBankLinkFrnFilter
    [TzSetupTable(TzTable.BankLink, true)]
    public enum TzBankLinkFrnFilter
    {
        /// <summary>
        /// clientFID comes from TzTransactionFrnFilter, while fiscalYearFID and docDate come from
        /// TzTransactionFilter. The alias timestamp below equals docDate.
        /// </summary>
        [TzReference("clientFID", TzBankLinkFilter.transactionFID, TzTransactionFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzBankLinkFilter.transactionFID, TzTransactionFilter.fiscalYearFID)]
        fiscalYearFID,
        [TzReference("docDate", TzBankLinkFilter.transactionFID, TzTransactionFilter.docDate)]
        docDate,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Client = clientFID,
        ClientFID = clientFID,
        clientID = clientFID,
        timestamp = docDate,
        FiscalYear = fiscalYearFID,
        fiscalYearID = fiscalYearFID,
    }
    #endregion
}
