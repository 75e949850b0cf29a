/*
 * Describes the table that links a payment-order transaction to an invoice. Each row holds one key
 * to each, both joined with TzRemoveConstraint.Auto and marked TzCoincedenceField. The flattened
 * enum reads order, payment, client, fiscal-year, date and number columns through
 * paymentOrderTransactionFID. It relies on TzPaymentOrderTransactionFrnFilter for all of them
 * except transactionNum.
 */
namespace IxtaVik
{
    #region PaymentOrderInvoice
    [TzSetupTable(TzTable.PaymentOrderInvoice)]
    public enum TzPaymentOrderInvoiceFilter
    {
        #region Primaries
        [TzField("paymentOrderInvoiceID", TzFieldType.Guid)]
        paymentOrderInvoiceID,
        #endregion

        #region References
        /// <summary>
        /// Only this key is marked always exportable.
        /// </summary>
        [TzField("paymentOrderTransactionFID", TzFieldType.Guid)]
        [TzJoin(TzPaymentOrderTransactionFilter.paymentOrderTransactionID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        paymentOrderTransactionFID,
        [TzField("invoiceFID", TzFieldType.Guid)]
        [TzJoin(TzInvoiceFilter.invoiceID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        invoiceFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        F_INVOICE = invoiceFID,
        InvoiceFID = invoiceFID,
        F_ORDER_TRANSACTION = paymentOrderTransactionFID,
        // 009 OnPayment: der Schlüssel der Zuordnung aus PreparePostings ist die Rechnung, die Gruppe die Transaktion des Auftrags
        PostingID = invoiceFID,
        /// <summary>
        /// TransactionID and PostingFID both equal paymentOrderTransactionFID, while PostingID
        /// above equals invoiceFID. The names starting with Posting do not all point at the same
        /// key.
        /// </summary>
        TransactionID = paymentOrderTransactionFID,
        PostingFID = paymentOrderTransactionFID,
        #endregion
    }
    #endregion

    #region PaymentOrderInvoice Flattened
    [TzSetupTable(TzTable.PaymentOrderInvoice, true)]
    public enum TzPaymentOrderInvoiceFrnFilter
    {
        // inom fr.paymentOrderTransactionFID
        [TzReference("paymentOrderFID", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.paymentOrderFID)]
        paymentOrderFID,
        [TzReference("paymentRunFID", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.paymentRunFID)]
        paymentRunFID,
        /// <summary>
        /// clientFID resolves through four hops: from this row's transaction to
        /// TzPaymentOrderTransactionFrnFilter.clientFID, then to
        /// TzPaymentOrderDetailFrnFilter.clientFID, then to TzPaymentOrderFrnFilter.clientFID, and
        /// finally through the order's fiscal year to TzFiscalYearFilter.clientFID.
        /// </summary>
        [TzReference("clientFID", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.fiscalYearFID)]
        fiscalYearFID,
        [TzReference("creationDate", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.creationDate)]
        creationDate,
        [TzReference("orderNum", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.orderNum)]
        orderNum,
        [TzReference("paymentNum", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFrnFilter.paymentNum)]
        paymentNum,
        /// <summary>
        /// This reads the unflattened transaction enum, where transactionNum is a stored column.
        /// The column string passed is spelled differently from the member name.
        /// </summary>
        [TzReference("transcationNum", TzPaymentOrderInvoiceFilter.paymentOrderTransactionFID, TzPaymentOrderTransactionFilter.transactionNum)]
        transactionNum,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        DATE = creationDate,
        FISCALYEAR_CODE = fiscalYearFID,
        F_ORDER = paymentOrderFID,
        PaymentOrderFID = paymentOrderFID,
        PaymentOrderID = paymentOrderFID,
        PaymentFID = paymentRunFID,
    }
    #endregion
}
