/*
 * Declares the invoice balance table's columns, numbered 0 (invoiceBalanceID) to 11
 * (transactionFID): a Guid key, Guid links to invoice and transaction, an integer fiscal-year
 * link, and debit and credit amounts split into confirmed and not confirmed, each with and without
 * the FC suffix. Aliases give callers' names for the same values.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable(TzTable.InvoiceBalance)]
    public enum TzInvoiceBalanceFilter
    {
        [TzField("invoiceBalanceID", TzFieldType.Guid)]
        invoiceBalanceID,
        [TzField("invoiceFID", TzFieldType.Guid)]
        [TzJoin(TzInvoiceFilter.invoiceID, TzRemoveConstraint.Auto)]
        invoiceFID,
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        fiscalYearFID,
        [TzField("debitAmount", TzFieldType.Decimal0)]
        debitAmount,
        [TzField("creditAmount", TzFieldType.Decimal0)]
        creditAmount,
        [TzField("notConfirmedDebitAmount", TzFieldType.Decimal0)]
        notConfirmedDebitAmount,
        [TzField("notConfirmedCreditAmount", TzFieldType.Decimal0)]
        notConfirmedCreditAmount,
        [TzField("debitAmountFC", TzFieldType.Decimal0)]
        debitAmountFC,
        [TzField("creditAmountFC", TzFieldType.Decimal0)]
        creditAmountFC,
        [TzField("notConfirmedDebitAmountFC", TzFieldType.Decimal0)]
        notConfirmedDebitAmountFC,
        [TzField("notConfirmedCreditAmountFC", TzFieldType.Decimal0)]
        notConfirmedCreditAmountFC,
        [TzField("transactionFID", TzFieldType.Guid)]
        [TzJoin(TzTransactionFilter.transactionID)]
        transactionFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AmountDueBalance = creditAmount,
        /// <summary>
        /// The aliases follow one pattern: Due and CR names resolve to credit columns, others to
        /// debit; Open and Unconfirm names resolve to the notConfirmed columns; FC names resolve to
        /// the FC twin. For example, AmountDueOpenFC resolves to notConfirmedCreditAmountFC, value
        /// 10.
        /// </summary>
        ConfirmXCURRCR = creditAmount,
        AmountDueBalanceFC = creditAmountFC,
        ConfirmTotalFCCR = creditAmountFC,
        AmountBalance = debitAmount,
        ConfirmBalance = debitAmount,
        AmountBalanceFC = debitAmountFC,
        ConfirmTotalFC = debitAmountFC,
        SourceFiscalYearFID = fiscalYearFID,
        Guid = invoiceBalanceID,
        ID = invoiceBalanceID,
        InvoiceFID = invoiceFID,
        tzinbInvoiceGuid = invoiceFID,
        AmountDueOpen = notConfirmedCreditAmount,
        UnconfirmXCURRCR = notConfirmedCreditAmount,
        AmountDueOpenFC = notConfirmedCreditAmountFC,
        UnconfirmTotalFCCR = notConfirmedCreditAmountFC,
        AmountOpen = notConfirmedDebitAmount,
        UnconfirmXCURRDR = notConfirmedDebitAmount,
        AmountOpenFC = notConfirmedDebitAmountFC,
        UnconfirmTotalFCDR = notConfirmedDebitAmountFC,
        /// <summary>
        /// Three aliases, including TransactionFIDLast, resolve to the single transactionFID column
        /// (11).
        /// </summary>
        InvoicePostingFID = transactionFID,
        TransactionFID = transactionFID,
        TransactionFIDLast = transactionFID,
    }
}
