/*
 * Describes the payment-order table. TzPaymentOrderFilter holds its stored columns, including a
 * fiscal-year key and a user key. TzPaymentOrderFrnFilter adds the client and the user name
 * through those keys, three members bound to TzCriteriaFilter entries, and two TzField members
 * that pass false. Most stored columns are marked TzCoincedenceField. Aliases at the end of each
 * enum give existing values extra names.
 */
namespace IxtaVik
{
    #region PaymentOrder
    [TzSetupTable(TzTable.PaymentOrder)]
    public enum TzPaymentOrderFilter
    {
        #region Primaries
        [TzField("paymentOrderID", TzFieldType.Guid)]
        paymentOrderID,
        #endregion

        #region References
        /// <summary>
        /// Both keys join with TzRemoveConstraint.Auto. fiscalYearFID is also the path
        /// TzPaymentOrderFrnFilter uses to reach the client.
        /// </summary>
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        fiscalYearFID,
        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
        userFID
        #endregion

        #region Attributes
        , [TzField("creationDate", TzFieldType.DateTime)]
        [TzCoincedenceField]
        [TzXmlDateOffsetReplaceField(TzPaymentOrderFilter.creationDate)]
        creationDate,
        /// <summary>
        /// creationDate and sendDate each name themselves in TzXmlDateOffsetReplaceField. sendDate
        /// is typed SqlDateMin, while creationDate is DateTime.
        /// </summary>
        [TzField("sendDate", TzFieldType.SqlDateMin)]
        [TzCoincedenceField]
        [TzXmlDateOffsetReplaceField(TzPaymentOrderFilter.sendDate)]
        sendDate,
        [TzField("orderNum", TzFieldType.Integer1)]
        [TzCoincedenceField]
        orderNum,
        [TzField("orderType", TzFieldType.Integer1m)]
        [TzCoincedenceField]
        orderType,
        [TzField("state", TzFieldType.Integer1m)]
        [TzCoincedenceField]
        state
        #endregion

        #region Others
        , [TzDescription("Payment order text", TzRequieredState.optional)]
        [TzField("text", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        text,
        /// <summary>
        /// This string has no length bounds, unlike text and bankMessage, which pass 0 and 255.
        /// </summary>
        [TzField("orderSettings", TzFieldType.String)]
        [TzAnonymizedField]
        orderSettings,
        [TzDescription("Mesasge from bank", TzRequieredState.optional)]
        [TzField("bankMessage", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        bankMessage,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        BankMessage = bankMessage,
        DATE = creationDate,
        Date = creationDate,
        DateCreated = creationDate,
        FiscalYearID = fiscalYearFID,
        CODE = orderNum,
        Number = orderNum,
        OrderNr = orderNum,
        OrderSettings = orderSettings,
        Settings = orderSettings,
        OrderTyp = orderType,
        PaymentOrderType = orderType,
        TYPE = orderType,
        Type = orderType,
        /// <summary>
        /// Durable, ID, PaymentOrderID and Guid all equal paymentOrderID. Five names equal
        /// creationDate: DATE, Date, DateCreated, orderDate and OrderDate.
        /// </summary>
        Durable = paymentOrderID,
        ID = paymentOrderID,
        PaymentOrderID = paymentOrderID,
        SentToRecordsSupplierDate = sendDate,
        State = state,
        Status = state,
        Text = text,
        F_CREATOR = userFID,
        orderDate = creationDate,
        Guid = paymentOrderID,
        orderState = state,
        OrderNumber = orderNum,
        OrderDate = creationDate,
        #endregion
    }
    #endregion

    #region PaymentOrder Flattened
    [TzSetupTable(TzTable.PaymentOrder, true)]
    public enum TzPaymentOrderFrnFilter
    {
        #region Extended Attributes
        // inom fr.FiscalYearFID
        [TzReference("clientFID", TzPaymentOrderFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
        clientFID,
        /// <summary>
        /// Follows userFID to the user account's name.
        /// </summary>
        [TzReference("userName", TzPaymentOrderFilter.userFID, TzUserAccountFilter.name)]
        userName
        #endregion

        #region Additional Calculations
        , [TzField("invoiceCount", TzFieldType.Integer0, TzCriteriaFilter.paymentOrder_InvoiceCount)]
        invoiceCount,
        /// <summary>
        /// invoiceCount, totalAmount and isPending are declared with TzField and bound to
        /// TzCriteriaFilter entries instead of following a key.
        /// </summary>
        [TzField("totalAmount", TzFieldType.Decimal0, TzCriteriaFilter.paymentOrder_totalAmount)]
        totalAmount,
        [TzField("isPending", TzFieldType.Decimal0, TzCriteriaFilter.paymentOrder_isPending)]
        isPending
        #endregion

        #region Extractions
        , [TzField("bankConnectionSettingsFID", TzFieldType.Integer1m, false)]
        bankConnectionSettingsFID,
        /// <summary>
        /// bankConnectionSettingsFID and orderString pass false as a third TzField argument, and
        /// orderString uses StringNoTrim.
        /// </summary>
        [TzField("orderString", TzFieldType.StringNoTrim, false)]
        orderString,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        BankConnectionSettingsFID = bankConnectionSettingsFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        F_CLIENT = clientFID,
        PersonFID = clientFID,
        orderBCSettingsFID = bankConnectionSettingsFID,
        #endregion
    }
    #endregion
}
