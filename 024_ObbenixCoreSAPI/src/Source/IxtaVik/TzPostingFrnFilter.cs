namespace IxtaVik
{
    /// <summary>
    /// Defines filter for view <see cref="TzView.PostingFrn"/>
    /// </summary>
    [TzSetupTable(TzTable.Posting, true)]
    public enum TzPostingFrnFilter
    {
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'fiscalYearFID' of type Integer1m
        /// </summary>
        [TzReference("fiscalYearFID", TzPostingFilter.transactionFID, TzTransactionFilter.fiscalYearFID)]
        fiscalYearFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'clientFID' of type Integer0
        /// </summary>
        [TzReference("clientFID", TzPostingFilter.transactionFID, TzTransactionFrnFilter.clientFID)]
        clientFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isConfirmed' of type True
        /// </summary>
        [TzReference("isConfirmed", TzPostingFilter.transactionFID, TzTransactionFilter.isConfirmed)]
        isConfirmed,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isDeleted' of type True
        /// </summary>
        [TzReference("isDeleted", TzPostingFilter.transactionFID, TzTransactionFilter.isDeleted)]
        isDeleted,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'docNum' of type String
        /// </summary>
        [TzReference("docNum", TzPostingFilter.transactionFID, TzTransactionFilter.docNum)]
        [TzDescription("Number of linked transaction")]
        [TzValidationField]
        [TzLocalization(34601, "Doc#")]
        docNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'docDate' of type Integer1
        /// </summary>
        [TzReference("docDate", TzPostingFilter.transactionFID, TzTransactionFilter.docDate)]
        docDate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'docType' of type Integer1m
        /// </summary>
        [TzReference("docType", TzPostingFilter.transactionFID, TzTransactionFilter.docType)]
        docType,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'paymentTransactionTypeFID' of type Integer1m
        /// </summary>
        [TzField("paymentTransactionTypeFID", TzFieldType.Integer1m, TzCriteriaFilter.posting_paymentTransactionTypeFID)]
        paymentTransactionTypeFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'modifyDate' of type Date
        /// </summary>
        [TzReference("modifyDate", TzPostingFilter.transactionFID, TzTransactionFilter.modifyDate)]
        [TzValidationSettings(false)]
        modifyDate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'userName' of type String
        /// </summary>
        [TzReference("userName", TzPostingFilter.transactionFID, TzTransactionFrnFilter.userName)]
        [TzDescription("Name of linked user")]
        userName,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'userFID' of type Integer0
        /// </summary>
        [TzReference("userFID", TzPostingFilter.transactionFID, TzTransactionFilter.userFID)]
        [TzDescription("ID of linked user")]
        userFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'transactionTypeFID' of type Integer1m
        /// </summary>
        [TzReference("transactionTypeFID", TzPostingFilter.transactionFID, TzTransactionFilter.transactionTypeFID)]
        transactionTypeFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceNum' of type String
        /// </summary>
        [TzReference("invoiceNum", TzPostingFilter.invoiceFID, TzInvoiceFilter.invoiceNum)]
        [TzDescription("Number of linked invoice")]
        [TzValidationField]
        invoiceNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceText' of type String
        /// </summary>
        [TzReference("invoiceText", TzPostingFilter.invoiceFID, TzInvoiceFilter.text)]
        invoiceText,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceAmount' of type Decimal
        /// </summary>
        [TzReference("invoiceAmount", TzPostingFilter.invoiceFID, TzInvoiceFilter.totalAmount)]
        invoiceAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceAmountFC' of type Decimal
        /// </summary>
        [TzReference("invoiceAmountFC", TzPostingFilter.invoiceFID, TzInvoiceFilter.totalAmountFC)]
        invoiceAmountFC,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceCustomBalance' of type Decimal
        /// </summary>
        [TzReference("invoiceCustomBalance", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.customBalance)]
        invoiceCustomBalance,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceCustomBalanceNoValuation' of type Decimal
        /// </summary>
        [TzReference("invoiceCustomBalanceNoValuation", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.customBalanceNoValuation)]
        invoiceCustomBalanceNoValuation,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePeriodBalance' of type Decimal
        /// </summary>
        [TzReference("invoicePeriodBalance", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.periodBalance)]
        invoicePeriodBalance,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePeriodBalanceNoValuation' of type Decimal
        /// </summary>
        [TzReference("invoicePeriodBalanceNoValuation", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.periodBalanceNoValuation)]
        invoicePeriodBalanceNoValuation,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceDate' of type Integer3
        /// </summary>
        [TzReference("invoiceDate", TzPostingFilter.invoiceFID, TzInvoiceFilter.invoiceDate)]
        invoiceDate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceDueDate' of type Integer3
        /// </summary>
        [TzReference("invoiceDueDate", TzPostingFilter.invoiceFID, TzInvoiceFilter.dueDate)]
        invoiceDueDate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceRate' of type Decimal
        /// </summary>
        [TzReference("invoiceRate", TzPostingFilter.invoiceFID, TzInvoiceFilter.exchangeRate)]
        invoiceRate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceCurrencyUnit' of type Integer0
        /// </summary>
        [TzReference("invoiceCurrencyUnit", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyUnit)]
        invoiceCurrencyUnit,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceCurrencyCode' of type String
        /// </summary>
        [TzReference("invoiceCurrencyCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyCode)]
        invoiceCurrencyCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceCurrencyFID' of type Integer0
        /// </summary>
        [TzReference("invoiceCurrencyFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyFID)]
        invoiceCurrencyFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceVATFID' of type Integer1
        /// </summary>
        [TzReference("invoiceVATFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.vatFID)]
        invoiceVATFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'partyFID' of type Integer1m
        /// </summary>
        [TzReference("partyFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.partyFID)]
        partyFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'partyName' of type String
        /// </summary>
        [TzReference("partyName", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyName)]
        partyName,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'partyShortName' of type String
        /// </summary>
        [TzReference("partyShortName", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyShortName)]
        partyShortName,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'partyNum' of type String
        /// </summary>
        [TzReference("partyNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyNum)]
        [TzDescription("Number of linked party")]
        [TzValidationField]
        partyNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'freePartyNum' of type String
        /// </summary>
        [TzReference("freePartyNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.freePartyNum)]
        [TzDescription("Free Number of linked party")]
        [TzValidationField]
        freePartyNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'personRoleFID' of type Integer1m
        /// </summary>
        [TzReference("personRoleFID", "IsNull(<?>, -1)", TzPostingFilter.invoiceFID, TzInvoiceFilter.personRoleFID)]
        personRoleFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invocieAccountFID' of type Integer1
        /// </summary>
        [TzReference("invocieAccountFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.accountFID)]
        invocieAccountFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invocieAccountCode' of type String
        /// </summary>
        [TzReference("invocieAccountCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.accountCode)]
        invocieAccountCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'freeInvoiceNum' of type String
        /// </summary>
        [TzReference("freeInvoiceNum", TzPostingFilter.invoiceFID, TzInvoiceFilter.freeInvoiceNum)]
        [TzDescription("Free number of linked transaction")]
        [TzValidationField]
        freeInvoiceNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoiceBarCode' of type String
        /// </summary>
        [TzReference("invoiceBarCode", TzPostingFilter.invoiceFID, TzInvoiceFilter.barCode)]
        invoiceBarCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'ourCustomerNum' of type String
        /// </summary>
        [TzReference("ourCustomerNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.ourCustomerNum)]
        ourCustomerNum,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'payslipCode' of type String
        /// </summary>
        [TzReference("payslipCode", TzPostingFilter.invoiceFID, TzInvoiceFilter.payslipCode)]
        payslipCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'payMethodFID' of type Integer1
        /// </summary>
        [TzReference("payMethodFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.payMethodFID)]
        payMethodFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'payTypeFID' of type Integer1
        /// </summary>
        [TzReference("payTypeFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.payTypeFID)]
        payTypeFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'hasValuation' of type True
        /// </summary>
        [TzReference("hasValuation", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.hasValuation)]
        hasValuation,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isAuthorized' of type True
        /// </summary>
        [TzReference("isAuthorized", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFilter.isAuthorized)]
        isAuthorized,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'costCenterCode' of type String
        /// </summary>
        [TzReference("costCenterCode", TzPostingFilter.costCenterFID, TzCostCenterFilter.code)]
        [TzDescription("Code of linked cost center/project")]
        [TzValidationField]
        costCenterCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'costCenterName' of type String
        /// </summary>
        [TzReference("costCenterName", TzPostingFilter.costCenterFID, TzCostCenterFilter.name)]
        costCenterName,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'currencyFID' of type Integer0
        /// </summary>
        [TzReference("currencyFID", TzPostingFilter.accountFID, TzAccountFilter.currencyFID)]
        currencyFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'currencyCode' of type String
        /// </summary>
        [TzReference("currencyCode", TzPostingFilter.accountFID, TzAccountFrnFilter.currencyCode)]
        currencyCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'accountCode' of type String
        /// </summary>
        [TzReference("accountCode", TzPostingFilter.accountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked account")]
        [TzValidationField]
        [TzLocalization(510134,"account code")]
        accountCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'accountName' of type String
        /// </summary>
        [TzReference("accountName", TzPostingFilter.accountFID, TzAccountFrnFilter.name)]
        accountName,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'accountName2' of type String
        /// </summary>
        [TzReference("accountName2", TzPostingFilter.accountFID, TzAccountFrnFilter.name2)]
        accountName2,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'contraAccount' of type String
        /// </summary>
        [TzReference("contraAccount", "IsNull(<?>, 'Div.')", TzPostingFilter.contraAccountFID, TzAccountFrnFilter.code)]
        [TzValidationField]
        contraAccount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'vatAccountCode' of type String
        /// </summary>
        [TzReference("vatAccountCode", TzPostingFilter.vatAccountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked VAT account")]
        [TzValidationField]
        vatAccountCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isMoneyAcc' of type True
        /// </summary>
        [TzReference("isMoneyAcc", TzPostingFilter.accountFID, TzAccountFilter.isMoneyAcc)]
        isMoneyAcc,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'currencyUnit' of type Integer0
        /// </summary>
        [TzReference("currencyUnit", TzPostingFilter.accountFID, TzAccountFrnFilter.currencyUnit)]
        currencyUnit,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isKCAccount' of type True
        /// </summary>
        [TzReference("isKCAccount", TzPostingFilter.accountFID, TzAccountFrnFilter.isKCAccount)]
        isKCAccount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'vatCode' of type String
        /// </summary>
        [TzReference("vatCode", TzPostingFilter.vatFID, TzVATFilter.code)]
        [TzDescription("Code of linked VAT")]
        [TzValidationField]
        vatCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'debitGrossAmount' of type Decimal
        /// </summary>
        [TzField("debitGrossAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitGrossAmount)]
        debitGrossAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'creditGrossAmount' of type Decimal
        /// </summary>
        [TzField("creditGrossAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditGrossAmount)]
        creditGrossAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'debitGrossFCAmount' of type Decimal
        /// </summary>
        [TzField("debitGrossFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitGrossFcAmount)]
        debitGrossFCAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'creditGrossFCAmount' of type Decimal
        /// </summary>
        [TzField("creditGrossFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditGrossFcAmount)]
        creditGrossFCAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'debitAmount' of type Decimal
        /// </summary>
        [TzField("debitAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitAmount)]
        debitAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'creditAmount' of type Decimal
        /// </summary>
        [TzField("creditAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditAmount)]
        creditAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'debitFcAmount' of type Decimal
        /// </summary>
        [TzField("debitFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitFcAmount)]
        debitFcAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'creditFcAmount' of type Decimal
        /// </summary>
        [TzField("creditFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditFcAmount)]
        creditFcAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'grossFcAmount' of type Decimal
        /// </summary>
        [TzField("grossFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.grossFcAmount)]
        grossFcAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'grossAmount' of type Decimal
        /// </summary>
        [TzField("grossAmount", TzFieldType.Decimal0, TzCriteriaFilter.grossAmount)]
        grossAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'followingCostCenterCode' of type String
        /// </summary>
        [TzField("followingCostCenterCode", TzFieldType.String, TzCriteriaFilter.posting_FollowingCostCenter)]
        followingCostCenterCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'bankLinked' of type False
        /// </summary>
        [TzField("bankLinked", TzFieldType.False, TzCriteriaFilter.posting_bankLinked)]
        bankLinked,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePostingsVatFID' of type Integer1m
        /// </summary>
        [TzReference("invoicePostingsVatFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatFID)]
        invoicePostingsVatFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePostingsVatPercent' of type Decimal
        /// </summary>
        [TzReference("invoicePostingsVatPercent", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatPercent)]
        invoicePostingsVatPercent,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePostingsVatQuote' of type Integer1
        /// </summary>
        [TzReference("invoicePostingsVatQuote", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatQuote)]
        invoicePostingsVatQuote,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePostingsVatAmount' of type Decimal
        /// </summary>
        [TzReference("invoicePostingsVatAmount", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatAmount)]
        invoicePostingsVatAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePostingsVatFcAmount' of type Decimal
        /// </summary>
        [TzReference("invoicePostingsVatFcAmount", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatFcAmount)]
        invoicePostingsVatFcAmount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'invoicePaymentAccountFID' of type Integer1m
        /// </summary>
        [TzReference("invoicePaymentAccountFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.paymentAccountFID)]
        invoicePaymentAccountFID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isLinked' of type False
        /// </summary>
        [TzField("isLinked", TzFieldType.False, TzCriteriaFilter.posting_isLinked)]
        isLinked,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isOrigin' of type False
        /// </summary>
        [TzField("isOrigin", TzFieldType.False, TzCriteriaFilter.posting_isOrigin)]
        isOrigin,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'orginDate' of type String
        /// </summary>
        [TzField("orginDate", TzFieldType.String, TzCriteriaFilter.posting_orginDate)]
        orginDate,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'hasAccrual' of type False
        /// </summary>
        [TzField("hasAccrual", TzFieldType.False, TzCriteriaFilter.posting_hasAccrual)]
        hasAccrual,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'contraAccountCode' of type String
        /// </summary>
        [TzReference("contraAccountCode", "IsNull(<?>, 'Div.')", TzPostingFilter.contraAccountFID, TzAccountFrnFilter.code)]
        [TzValidationField]
        [TzDescription("Code of linked contra account")]
        contraAccountCode,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'hasAnyDocument' of type True
        /// </summary>
        [TzReference("hasAnyDocument", TzPostingFilter.transactionFID, TzTransactionFrnFilter.hasAnyDocument)]
        hasAnyDocument,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'balance' of type Decimal
        /// </summary>
        [TzField("balance", TzFieldType.Decimal0)]
        balance,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'balanceFC' of type Decimal
        /// </summary>
        [TzField("balanceFC", TzFieldType.Decimal0)]
        balanceFC,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isCFPosting' of type False
        /// </summary>
        [TzField("isCFPosting", TzFieldType.False)]
        isCFPosting,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isBalancePosting' of type False
        /// </summary>
        [TzField("isBalancePosting", TzFieldType.False)]
        isBalancePosting,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isCollected' of type False
        /// </summary>
        [TzField("isCollected", TzFieldType.False)]
        isCollected,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isDefaultText' of type False
        /// </summary>
        [TzField("isDefaultText", TzFieldType.False)]
        isDefaultText,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isMarkedAccount' of type False
        /// </summary>
        [TzField("isMarkedAccount", TzFieldType.False)]
        isMarkedAccount,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'eInvoicePostingType' of type Integer0
        /// </summary>
        [TzField("eInvoicePostingType", TzFieldType.Integer0)]
        eInvoicePostingType,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'paymentOrderTransactionID' of type String
        /// </summary>
        [TzField("paymentOrderTransactionID", TzFieldType.String)]
        paymentOrderTransactionID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'paymentOrderDetailID' of type String
        /// </summary>
        [TzField("paymentOrderDetailID", TzFieldType.String)]
        paymentOrderDetailID,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'isVatGenerated' of type False
        /// </summary>
        [TzField("isVatGenerated", TzFieldType.False)]
        isVatGenerated,
        /// <summary>
        /// <see cref="TzView.PostingFrn"/> field 'generatedVatRate' of type Decimal
        /// </summary>
        [TzField("generatedVatRate", TzFieldType.Decimal0)]
        generatedVatRate
    }
}
