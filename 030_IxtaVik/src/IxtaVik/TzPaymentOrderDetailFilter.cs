/*
 * Describes the payment-order detail table, whose rows link a payment order to a payment through
 * paymentOrderFID and paymentRunFID. The flattened enum's members each follow one of those two
 * keys. Order-side fields such as orderType, clientFID and orderNum come through paymentOrderFID.
 * Dates, confirmation and bank connection settings come through paymentRunFID into
 * TzPaymentFrnFilter. Both enums end with aliases sharing existing values.
 */
namespace IxtaVik
{
    #region PaymentOrderDetail
    [TzSetupTable(TzTable.PaymentOrderDetail)]
    public enum TzPaymentOrderDetailFilter
    {
        #region Primaries
        [TzField("paymentOrderDetailID", TzFieldType.Guid)]
        paymentOrderDetailID,
        #endregion

        #region References
        /// <summary>
        /// This key joins with TzRemoveConstraint.Auto, whereas paymentRunFID below uses Abort.
        /// Only this key is marked always exportable.
        /// </summary>
        [TzField("paymentOrderFID", TzFieldType.Guid)]
        [TzJoin(TzPaymentOrderFilter.paymentOrderID, TzRemoveConstraint.Auto)]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        paymentOrderFID,
        /// <summary>
        /// This key joins TzPaymentFilter.paymentID, so it holds the key of a payment row.
        /// </summary>
        [TzField("paymentRunFID", TzFieldType.Guid)]
        [TzJoin(TzPaymentFilter.paymentID, TzRemoveConstraint.Abort)]
        paymentRunFID
        #endregion

        #region Attributes
        , [TzField("paymentNum", TzFieldType.Integer1)]
        paymentNum,
        [TzField("state", TzFieldType.Integer1m)]
        state
        #endregion

        #region Others
        , [TzDescription("Mesasge from bank", TzRequieredState.optional)]
        [TzField("bankMessage", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        bankMessage,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        StatusReason = bankMessage,
        /// <summary>
        /// F_ORDER, PaymentOrderFID and PaymentOrderID share paymentOrderFID's value. PaymentFID
        /// and PaymentID share paymentRunFID's value.
        /// </summary>
        F_ORDER = paymentOrderFID,
        PaymentOrderFID = paymentOrderFID,
        PaymentOrderID = paymentOrderFID,
        F_PAYMENTRUN = paymentRunFID,
        PaymentFID = paymentRunFID,
        PaymentID = paymentRunFID,
        Status = state,
        ItemNum = paymentNum,
        Number = paymentNum,
        Pos = paymentNum,
        IncrementalNo = paymentNum,
        #endregion
    }
    #endregion

    #region PaymentOrderDetail Flattened
    [TzSetupTable(TzTable.PaymentOrderDetail, true)]
    public enum TzPaymentOrderDetailFrnFilter
    {

        // infrom fr.paymentOrderFID
        [TzReference("orderType", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFilter.orderType)]
        orderType,
        /// <summary>
        /// The client is two joins away. paymentOrderFID leads to
        /// TzPaymentOrderFrnFilter.clientFID, which in turn follows the order's fiscalYearFID to
        /// TzFiscalYearFilter.clientFID.
        /// </summary>
        [TzReference("clientFID", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFilter.fiscalYearFID)]
        fiscalYearFID,
        [TzReference("creationDate", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFilter.creationDate)]
        creationDate,
        [TzReference("sendDate", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFilter.sendDate)]
        sendDate,
        [TzReference("orderNum", TzPaymentOrderDetailFilter.paymentOrderFID, TzPaymentOrderFilter.orderNum)]
        orderNum,
        // inom fr.paymentRunFID
        [TzReference("docDate", TzPaymentOrderDetailFilter.paymentRunFID, TzPaymentFrnFilter.docDate)]
        docDate,
        /// <summary>
        /// These read flattened payment fields. docDate and isConfirmed therefore end in the
        /// transaction and valueDate in the payment run, each reached through
        /// TzPaymentFilter.paymentID.
        /// </summary>
        [TzReference("valueDate", TzPaymentOrderDetailFilter.paymentRunFID, TzPaymentFrnFilter.valueDate)]
        valueDate,
        [TzReference("isConfirmed", TzPaymentOrderDetailFilter.paymentRunFID, TzPaymentFrnFilter.isConfirmed)]
        isConfirmed,
        [TzReference("bankConnectionSettingsFID", TzPaymentOrderDetailFilter.paymentRunFID, TzPaymentFrnFilter.bankConnectionSettingsFID)]
        bankConnectionSettingsFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        BankConnectionSettingsFID = bankConnectionSettingsFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        DATE = docDate,
        DateBooking = docDate,
        FISCALYEAR_CODE = fiscalYearFID,
        OrderTyp = orderType,
        // verbucht: die Zahlung (Transaktion) des Zahlungslaufs ist bestätigt
        PostingIsAppllied = isConfirmed,
    }
    #endregion
}
