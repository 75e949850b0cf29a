/*
 * Describes the payment table twice. TzPaymentFilter lists its stored columns with types, joins
 * and descriptions. TzPaymentFrnFilter lists the same table flattened: most members are
 * TzReference entries that start from one key of TzPaymentFilter (paymentID, accountFID or
 * partyFID) and end at a column of another table. paymentID joins both the transaction and the
 * payment-run table, so one key reaches both. TzPaymentJokers adds numbered placeholders that
 * point at invoice columns.
 */
namespace IxtaVik
{
    #region Payments
    /// <summary>
    /// Without the second argument true, this is the table's stored column set. The flattened enum
    /// below passes true for the same table.
    /// </summary>
    [TzSetupTable(TzTable.Payment)]
    public enum TzPaymentFilter
    {
        #region Primaries
        /// <summary>
        /// This one key joins two targets, the transaction ID and the payment-run ID. That is why
        /// TzPaymentFrnFilter can reach columns of both tables from paymentID alone. It is the only
        /// member of this enum marked always exportable.
        /// </summary>
        [TzDescription("Payment unique identifier (same as transaction)", TzRequieredState.requiered)]
        [TzField("paymentID", TzFieldType.Guid)]
        [TzJoin(TzTransactionFilter.transactionID, TzPaymentRunFilter.paymentRunID)]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        paymentID,
        #endregion

        #region References
        [TzDescription("Link to account", TzRequieredState.requiered)]
        [TzField("accountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID)]
        accountFID,
        [TzDescription("Show type of payment (1 = Debtor (Sales), 2 = Creditor (Purchase))", TzRequieredState.requiered)]
        [TzField("personRoleFID", TzFieldType.Integer1m)]
        [TzJoin(TzPersonRoleFilter.personRoleID)]
        personRoleFID,
        [TzDescription("Link to party, in case of payment run = -1", TzRequieredState.both)]
        [TzField("partyFID", TzFieldType.Integer1m)]
        [TzJoin(TzPartyFilter.partyID)]
        partyFID,
        /// <summary>
        /// Unlike the other three references, paymentTransactionTypeFID has no TzJoin and is
        /// declared as a plain integer field.
        /// </summary>
        [TzDescription("Type of payment (1 = Manual, 2 = ESR, 2 = Payment Run", TzRequieredState.requiered)]
        [TzField("paymentTransactionTypeFID", TzFieldType.Integer1m)]
        paymentTransactionTypeFID
        #endregion
        #region Attributes
        , [TzDescription("Payment text", TzRequieredState.optional)]
        [TzField("text", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        text
        #endregion

        #region Amounts
        , [TzDescription("Payment amount", TzRequieredState.requiered)]
        [TzField("amount", TzFieldType.Decimal0)]
        amount,
        /// <summary>
        /// amount and fcAmount use Decimal0, while paymentRate uses Decimal1. None of the three
        /// carries a join.
        /// </summary>
        [TzDescription("Payment amount in foreign currency", TzRequieredState.requiered)]
        [TzField("fcAmount", TzFieldType.Decimal0)]
        fcAmount,
        [TzDescription("Payment exchange rate", TzRequieredState.both)]
        [TzField("paymentRate", TzFieldType.Decimal1)]
        paymentRate,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AccountFID = accountFID,
        /// <summary>
        /// Each alias takes the value of the member it names. AccountFID, AccountID and
        /// MoneyAccountFID are therefore equal to accountFID and to each other, and they carry none
        /// of its attributes.
        /// </summary>
        AccountID = accountFID,
        MoneyAccountFID = accountFID,
        Amount = amount,
        FcAmount = fcAmount,
        CreditorFID = partyFID,
        PartyFID = partyFID,
        PartyID = partyFID,
        Guid = paymentID,
        ID = paymentID,
        PaymentID = paymentID,
        TransactionFID = paymentID,
        transactionFID = paymentID,
        CurrencyRate = paymentRate,
        ExchangeRate = paymentRate,
        PaymentTransactionType = paymentTransactionTypeFID,
        PaymentTransactionTypeFID = paymentTransactionTypeFID,
        PaymentType = paymentTransactionTypeFID,
        TransactionType = paymentTransactionTypeFID,
        /// <summary>
        /// Enum names are case-sensitive. paymentType here maps to personRoleFID, while PaymentType
        /// two lines up maps to paymentTransactionTypeFID. Likewise transactionFID and
        /// TransactionFID are separate names, both for paymentID.
        /// </summary>
        paymentType = personRoleFID,
        PersonRole = personRoleFID,
        PersonRoleFID = personRoleFID,
        PersonType = personRoleFID,
        Role = personRoleFID,
        Text = text,
        AmountFC = fcAmount,
        fcAmountFC = fcAmount,
        PARTY_ID = partyFID,
        PaymentRate = paymentRate,
        PAYMENT_TRANSACTION_TYPE = paymentTransactionTypeFID,
        tPaymentTransType = paymentTransactionTypeFID,
        PERSON_ROLE = personRoleFID,
        personRole = personRoleFID,
        /// <summary>
        /// The last entry, currencyAmount, equals fcAmount (7, counting paymentID as 0). A member
        /// appended after it without an explicit value would get 8, which is paymentRate's value.
        /// </summary>
        tPersonRole = personRoleFID,
        #endregion
        // Betrag in der Währung der Zahlung (015 FormPaymentOrder)
        currencyAmount = fcAmount,
    }
    #endregion

    #region Payments flattened
    /// <summary>
    /// Passing true marks this as the flattened form of the payment table. Its members are mostly
    /// TzReference entries rather than TzField columns.
    /// </summary>
    [TzSetupTable(TzTable.Payment, true)]
    public enum TzPaymentFrnFilter
    {
        #region Inherited
        /// <summary>
        /// Each TzReference takes a column name, a TzPaymentFilter key to start from and a field of
        /// another table. clientFID goes through paymentID to TzTransactionFrnFilter.clientFID,
        /// which is itself a flattened field, so one lookup can span more than one join.
        /// </summary>
        [TzReference("clientFID", TzPaymentFilter.paymentID, TzTransactionFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzPaymentFilter.paymentID, TzTransactionFilter.fiscalYearFID)]
        fiscalYearFID,
        [TzReference("isConfirmed", TzPaymentFilter.paymentID, TzTransactionFilter.isConfirmed)]
        isConfirmed,
        [TzReference("isDeleted", TzPaymentFilter.paymentID, TzTransactionFilter.isDeleted)]
        isDeleted,
        [TzReference("docDate", TzPaymentFilter.paymentID, TzTransactionFilter.docDate)]
        docDate
        #endregion

        #region References
        , [TzReference("paymentNum", TzPaymentFilter.paymentID, TzTransactionFilter.docNum)]
        [TzDescription("Number of linked transaction", TzRequieredState.optional)]
        [TzValidationField]
        paymentNum,
        /// <summary>
        /// The bank columns come from TzPaymentRunFrnFilter, reached through paymentID's join to
        /// the payment-run ID.
        /// </summary>
        [TzReference("bankName", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankName)]
        [TzDescription("Name of linked bank", TzRequieredState.optional)]
        [TzValidationField]
        bankName,
        [TzReference("bankAccountName", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankAccountName)]
        [TzDescription("Name of linked bank account", TzRequieredState.optional)]
        [TzValidationField]
        bankAccountName,
        [TzReference("bankConnectionSettingsFID", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankConnectionSettingsFID)]
        bankConnectionSettingsFID,
        [TzReference("isPrinted", TzPaymentFilter.paymentID, TzPaymentRunFilter.isPrinted)]
        isPrinted,
        /// <summary>
        /// isSent reads the payment run's latestIsSent, not a field of the same name.
        /// </summary>
        [TzReference("isSent", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.latestIsSent)]
        isSent,
        [TzReference("isInFile", TzPaymentFilter.paymentID, TzPaymentRunFilter.isInFile)]
        isInFile,
        [TzReference("sentDate", TzPaymentFilter.paymentID, TzPaymentRunFilter.sentDate)]
        sentDate,
        [TzReference("valueDate", TzPaymentFilter.paymentID, TzPaymentRunFilter.valueDate)]
        valueDate,
        /// <summary>
        /// accountCode, accountName, isKCAccount, currencyCode and later currencyFID start from
        /// accountFID instead of paymentID and end in the account table.
        /// </summary>
        [TzReference("accountCode", TzPaymentFilter.accountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked account", TzRequieredState.optional)]
        [TzValidationField]
        accountCode,
        [TzReference("accountName", TzPaymentFilter.accountFID, TzAccountFrnFilter.name)]
        accountName,
        [TzReference("isKCAccount", TzPaymentFilter.accountFID, TzAccountFrnFilter.isKCAccount)]
        isKCAccount,
        [TzReference("currencyCode", TzPaymentFilter.accountFID, TzAccountFrnFilter.currencyCode)]
        [TzValidationField]
        currencyCode,
        // from Party
        [TzReference("partyNum", TzPaymentFilter.partyFID, TzPartyFilter.partyNum)]
        [TzDescription("Number of linked party", TzRequieredState.optional)]
        [TzValidationField]
        partyNum,
        [TzReference("partyShortName", TzPaymentFilter.partyFID, TzPartyFilter.shortName)]
        partyShortName,
        /// <summary>
        /// This is not a reference. It is declared with TzField and bound to
        /// TzCriteriaFilter.payment_InvoiceCount instead of following a key.
        /// </summary>
        [TzField("invoiceCount", TzFieldType.Integer0, TzCriteriaFilter.payment_InvoiceCount)]
        invoiceCount,
        [TzReference("partyName", TzPaymentFilter.partyFID, TzPartyFilter.name)]
        partyName,
        [TzReference("freePartyNum", TzPaymentFilter.partyFID, TzPartyFilter.freePartyNum)]
        [TzValidationField]
        freePartyNum
        #endregion

        #region Not included in objects
        , [TzReference("modifyDate", TzPaymentFilter.paymentID, TzTransactionFilter.modifyDate)]
        modifyDate,
        [TzReference("bankAccountIban", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankAccountIban)]
        bankAccountIban,
        [TzReference("bankAccountFID", TzPaymentFilter.paymentID, TzPaymentRunFilter.bankAccountFID)]
        bankAccountFID,
        [TzReference("bankAccountTypeFID", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankAccountTypeFID)]
        bankAccountTypeFID,
        [TzReference("bankAddress", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankAddress)]
        bankAddress,
        [TzReference("bankCity", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankCity)]
        bankCity,
        [TzReference("bankZipCode", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankZipCode)]
        bankZipCode,
        [TzReference("bankAccountAccountNumber", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.bankAccountAccountNumber)]
        bankAccountAccountNumber,
        [TzReference("latestState", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.latestState)]
        latestState,
        [TzReference("latestBankMessage", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.latestBankMessage)]
        latestBankMessage,
        [TzReference("isAccepted", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.isAccepted)]
        isAccepted,
        [TzReference("currencyFID", TzPaymentFilter.accountFID, TzAccountFilter.currencyFID)]
        currencyFID,
        [TzReference("userName", TzPaymentFilter.paymentID, TzTransactionFrnFilter.userName)]
        userName,
        /// <summary>
        /// valutaDatum is distinct from valueDate. valueDate reads TzPaymentRunFilter.valueDate,
        /// while valutaDatum reads TzPaymentRunFrnFilter.valutaDatum.
        /// </summary>
        [TzReference("valutaDatum", TzPaymentFilter.paymentID, TzPaymentRunFrnFilter.valutaDatum)]
        valutaDatum,
        /// <summary>
        /// isGenerateOriginalID and fee are the only members of this enum that pass false as a
        /// third TzField argument. The column string given for isGenerateOriginalID is not the same
        /// as its member name.
        /// </summary>
        [TzField("isGeneratedOriginalID", TzFieldType.False, false)]
        isGenerateOriginalID,
        [TzField("fee", TzFieldType.Decimal0, false)]
        fee,
        [TzReference("isInstant", TzPaymentFilter.paymentID, TzPaymentRunFilter.isInstant)]
        isInstant,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AccountCode = accountCode,
        CredtorCode = accountCode,
        BankAccountFID = bankAccountFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        clientID = clientFID,
        FcCode = currencyCode,
        Currency = currencyFID,
        /// <summary>
        /// BookingDate, Date, PayDate and PaymentDate all equal docDate, which is the transaction's
        /// docDate reached through paymentID.
        /// </summary>
        BookingDate = docDate,
        Date = docDate,
        PayDate = docDate,
        PaymentDate = docDate,
        FiscalYear = fiscalYearFID,
        FiscalYearID = fiscalYearFID,
        fiscalYearID = fiscalYearFID,
        IsInstant = isInstant,
        DocumentNumber = paymentNum,
        PaymentNum = paymentNum,
        ValueDate = valueDate,
        AccountName = accountName,
        CurrencyCode = currencyCode,
        CurrencyFID = currencyFID,
        FreePartyNum = freePartyNum,
        InvoiceCount = invoiceCount,
        IsDeleted = isDeleted,
        instantPayment = isInstant,
        PartyName = partyName,
        PartyNum = partyNum,
        PartyShortName = partyShortName,
        #endregion 
        // Gebühren der Zahlung (015 TzFormReconcilationPaymentRun)
        totalFee = fee,
    }
    #endregion

    /// <summary>
    /// Values start at 1, so each member's value matches the digit in its placeholder:
    /// partyShortName is 1 with "$1", and docNum is 5 with "$5". Every joker points at an invoice
    /// column, not a payment column.
    /// </summary>
    public enum TzPaymentJokers
    {
        [TzFieldJoker(530100, "$1", "Party Short Name", TzInvoiceFrnFilter.partyShortName)]
        partyShortName = 1,
        [TzFieldJoker(530101, "$2", "Invoice#", TzInvoiceFilter.invoiceNum)]
        invoiceNum,
        [TzFieldJoker(530102, "$3", "Party Name", TzInvoiceFrnFilter.partyName)]
        partyName,
        [TzFieldJoker(530103, "$4", "Free Invoice#", TzInvoiceFilter.freeInvoiceNum)]
        freeInvoiceNum,
        [TzFieldJoker(530008, "$5", "Doc-No", TzInvoiceFrnFilter.docNum)]
        docNum
    }
}
