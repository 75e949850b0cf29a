/*
 * Describes the payment-order transaction table, whose rows each belong to one payment-order
 * detail through paymentOrderDetailFID. A flattened enum reads order, payment, numbering, client,
 * fiscal-year and date columns through that single key. The stored attributes are a transaction
 * number, an integer state, and a bank message bounded by 0 and 255. Each enum ends in aliases for
 * existing values.
 */
namespace IxtaVik
{
    #region PaymentOrderTransaction
    [TzSetupTable(TzTable.PaymentOrderTransaction)]
    public enum TzPaymentOrderTransactionFilter
    {
        #region Primaries
        [TzField("paymentOrderTransactionID", TzFieldType.Guid)]
        paymentOrderTransactionID,
        #endregion

        #region References
        /// <summary>
        /// This is the table's only key to another table. It is joined with
        /// TzRemoveConstraint.Auto, marked TzCoincedenceField and always exportable.
        /// </summary>
        [TzField("paymentOrderDetailFID", TzFieldType.Guid)]
        [TzJoin(TzPaymentOrderDetailFilter.paymentOrderDetailID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        paymentOrderDetailFID
        #endregion

        #region Attributes
        , [TzField("transactionNum", TzFieldType.Integer1)]
        transactionNum,
        [TzField("state", TzFieldType.Integer1m)]
        state
        #endregion

        #region Others
        , [TzDescription("Message from bank", TzRequieredState.optional)]
        [TzField("bankMessage", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        bankMessage,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        StatusReason = bankMessage,
        F_ORDER_DETAIL = paymentOrderDetailFID,
        OrderDetailID = paymentOrderDetailFID,
        PaymentOrderDetailFID = paymentOrderDetailFID,
        Status = state,
        /// <summary>
        /// PaymentOrderTransactionPosID, Pos, TransactionNum and Number all equal transactionNum.
        /// </summary>
        PaymentOrderTransactionPosID = transactionNum,
        Pos = transactionNum,
        TransactionNum = transactionNum,
        Number = transactionNum,
        /// <summary>
        /// Durable equals paymentOrderTransactionID here. TzPaymentOrderFilter uses the same alias
        /// name for the order key.
        /// </summary>
        Durable = paymentOrderTransactionID,
        #endregion
    }
    #endregion

    #region PaymentOrderTransaction Flattened
    [TzSetupTable(TzTable.PaymentOrderTransaction, true)]
    public enum TzPaymentOrderTransactionFrnFilter
    {
        // inom fr.paymentOrderDetailFID
        [TzReference("paymentOrderFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentOrderFID)]
        paymentOrderFID,
        /// <summary>
        /// paymentOrderFID, paymentRunFID and paymentNum read stored detail columns. clientFID and
        /// the fields after it read the flattened detail enum, which itself follows
        /// paymentOrderFID.
        /// </summary>
        [TzReference("paymentRunFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentRunFID)]
        paymentRunFID,
        [TzReference("paymentNum", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentNum)]
        paymentNum,
        [TzReference("clientFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.fiscalYearFID)]
        fiscalYearFID,
        /// <summary>
        /// creationDate goes from detail to order: TzPaymentOrderDetailFrnFilter.creationDate
        /// follows paymentOrderFID to TzPaymentOrderFilter.creationDate.
        /// </summary>
        [TzReference("creationDate", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.creationDate)]
        creationDate,
        [TzReference("sendDate", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.sendDate)]
        sendDate,
        [TzReference("orderNum", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.orderNum)]
        orderNum,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        DATE = creationDate,
        OrderDate = creationDate,
        FISCALYEAR_CODE = fiscalYearFID,
        /// <summary>
        /// F_ORDER_DETAILS and F_PAYMENTORDER both equal paymentOrderFID, not
        /// paymentOrderDetailFID.
        /// </summary>
        F_ORDER_DETAILS = paymentOrderFID,
        PaymentOrderFID = paymentOrderFID,
        PaymentOrderID = paymentOrderFID,
        PaymentFID = paymentRunFID,
        F_PAYMENTORDER = paymentOrderFID,
    }
    #endregion
}
