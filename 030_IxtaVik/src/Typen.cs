/*
 * Declares the enum vocabularies for posting list fields, posting kinds, prepayment text
 * placeholders, query message kinds and a receivables payment view, plus one attachment callback
 * delegate. The primary members carry attributes that describe each value's data. That is a link
 * column and target field, an own field type with an optional criteria filter, or a view item with
 * select, criteria and order settings. Most enums then add alias members that reuse a primary
 * member's value, so names from other schemas turn into the same number through Enum.Parse or a
 * cast. Every alias is a bare name with no attributes of its own.
 */
using System;
using System.Reflection.Emit;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.IO;
using System.Security;


namespace IxtaVik
{
    #region TzPostingListViewFilter

    /// <summary>
    /// Primary values are implicit and run on from fiscalYearFID = 0, so each one equals its
    /// position: docNum is 4, accountCode 50, grossAmount 72 and generatedVatRate 101. Inserting or
    /// reordering a primary member shifts every later value and every alias bound to it, so a
    /// stored number would then name a different field. default(TzPostingFrnFilter) is
    /// fiscalYearFID.
    /// </summary>
    [TzSetupTable(TzTable.Posting, true)]
    public enum TzPostingFrnFilter
    {
        /// <summary>
        /// Each TzReference gives the exposed name, the posting's link column and the field reached
        /// through that link. Every member from here through transactionTypeFID, except
        /// paymentTransactionTypeFID, follows transactionFID.
        /// </summary>
        [TzReference("fiscalYearFID", TzPostingFilter.transactionFID, TzTransactionFilter.fiscalYearFID)]
        fiscalYearFID = 0,
        /// <summary>
        /// The target here comes from TzTransactionFrnFilter, while fiscalYearFID's comes from
        /// TzTransactionFilter; invoice and account targets mix the two kinds of enum the same way,
        /// so check which enum holds a field before adding a reference.
        /// </summary>
        [TzReference("clientFID", TzPostingFilter.transactionFID, TzTransactionFrnFilter.clientFID)]
        clientFID,
        [TzReference("isConfirmed", TzPostingFilter.transactionFID, TzTransactionFilter.isConfirmed)]
        isConfirmed,
        [TzReference("isDeleted", TzPostingFilter.transactionFID, TzTransactionFilter.isDeleted)]
        isDeleted,
        /// <summary>
        /// docNum is the first member with TzValidationField. The eleven flagged members are
        /// docNum, invoiceNum, partyNum, freePartyNum, freeInvoiceNum, costCenterCode, accountCode,
        /// contraAccount, vatAccountCode, vatCode and contraAccountCode, and none of them is an
        /// FID.
        /// </summary>
        [TzReference("docNum", TzPostingFilter.transactionFID, TzTransactionFilter.docNum)]
        [TzValidationField()]
        [TzDescription("Number of linked transaction", TzRequieredState.optional)]
        [TzLocalization(34601, "Doc#")]
        docNum,
        [TzReference("docDate", TzPostingFilter.transactionFID, TzTransactionFilter.docDate)]
        docDate,
        [TzReference("docType", TzPostingFilter.transactionFID, TzTransactionFilter.docType)]
        docType,
        [TzReference("barCode", TzPostingFilter.transactionFID, TzTransactionFilter.barCode)]
        barCode,
        /// <summary>
        /// This member sits among the transaction references but is a TzField with its own criteria
        /// filter, so it is not read through transactionFID. Its value is 8, between barCode (7)
        /// and modifyDate (9).
        /// </summary>
        [TzField("paymentTransactionTypeFID", TzFieldType.Integer1m, TzCriteriaFilter.posting_paymentTransactionTypeFID)]
        paymentTransactionTypeFID,
        /// <summary>
        /// modifyDate (9) is the only member carrying TzValidationSettings, here with false; the
        /// aliases ModifiedDate, ModifyDate and tzptModifyDate all resolve to 9.
        /// </summary>
        [TzReference("modifyDate", TzPostingFilter.transactionFID, TzTransactionFilter.modifyDate)]
        [TzValidationSettings(false)]
        modifyDate,
        /// <summary>
        /// userName (10) and userFID (11) both follow transactionFID but take their targets from
        /// different enums, TzTransactionFrnFilter and TzTransactionFilter.
        /// </summary>
        [TzReference("userName", TzPostingFilter.transactionFID, TzTransactionFrnFilter.userName)]
        [TzDescription("Name of linked user", TzRequieredState.optional)]
        userName,
        [TzReference("userFID", TzPostingFilter.transactionFID, TzTransactionFilter.userFID)]
        [TzDescription("ID of linked user", TzRequieredState.optional)]
        userFID,
        [TzReference("transactionTypeFID", TzPostingFilter.transactionFID, TzTransactionFilter.transactionTypeFID)]
        transactionTypeFID,
        //Posting.invoiceFID
        [TzReference("invoiceNum", TzPostingFilter.invoiceFID, TzInvoiceFilter.invoiceNum)]
        [TzDescription("Number of linked invoice", TzRequieredState.optional)]
        [TzValidationField()]
        invoiceNum,
        /// <summary>
        /// From invoiceNum (13) through isAuthorized (45), every member follows the posting's
        /// invoiceFID link, and the target field is the one named after the last comma.
        /// </summary>
        [TzReference("invoiceText", TzPostingFilter.invoiceFID, TzInvoiceFilter.text)]
        invoiceText,
        [TzReference("invoiceAmount", TzPostingFilter.invoiceFID, TzInvoiceFilter.totalAmount)]
        invoiceAmount,
        [TzReference("invoiceAmountFC", TzPostingFilter.invoiceFID, TzInvoiceFilter.totalAmountFC)]
        invoiceAmountFC,
        /// <summary>
        /// This overload adds an expression string between name and link: the placeholder is
        /// wrapped in SQL IsNull with 0, so the balance reads as 0 where the linked value is NULL.
        /// The same template wraps all four balance references (values 17 to 20) and isAuthorized.
        /// </summary>
        [TzReference("invoiceCustomBalance", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.customBalance)]
        invoiceCustomBalance,
        [TzReference("invoiceCustomBalanceNoValuation", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.customBalanceNoValuation)]
        invoiceCustomBalanceNoValuation,
        /// <summary>
        /// Period balances (19, 20) pair with the custom balances (17, 18) above; each pair has a
        /// valued and a NoValuation variant, and each comes from TzInvoiceFrnFilter.
        /// </summary>
        [TzReference("invoicePeriodBalance", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.periodBalance)]
        invoicePeriodBalance,
        [TzReference("invoicePeriodBalanceNoValuation", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.periodBalanceNoValuation)]
        invoicePeriodBalanceNoValuation,
        [TzReference("invoiceDate", TzPostingFilter.invoiceFID, TzInvoiceFilter.invoiceDate)]
        invoiceDate,
        [TzReference("invoiceDueDate", TzPostingFilter.invoiceFID, TzInvoiceFilter.dueDate)]
        invoiceDueDate,
        [TzReference("invoiceRate", TzPostingFilter.invoiceFID, TzInvoiceFilter.exchangeRate)]
        invoiceRate,
        [TzReference("invoiceCurrencyUnit", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyUnit)]
        invoiceCurrencyUnit,
        [TzReference("invoiceCurrencyCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyCode)]
        invoiceCurrencyCode,
        [TzReference("invoiceCurrencyFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.currencyFID)]
        invoiceCurrencyFID,
        [TzReference("invoiceVATFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.vatFID)]
        invoiceVATFID,
        [TzReference("invoiceVATCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.vatCode)]
        invoiceVATCode,
        /// <summary>
        /// Party data (partyFID 29 through freePartyNum 33) is reached through the invoice link,
        /// not through a link column of the posting itself.
        /// </summary>
        [TzReference("partyFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.partyFID)]
        partyFID,
        [TzReference("partyName", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyName)]
        partyName,
        [TzReference("partyShortName", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyShortName)]
        partyShortName,
        [TzReference("partyNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyNum)]
        [TzDescription("Number of linked party", TzRequieredState.optional)]
        [TzValidationField()]
        partyNum,
        [TzReference("freePartyNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.freePartyNum)]
        [TzDescription("Free Number of linked party", TzRequieredState.optional)]
        [TzValidationField()]
        freePartyNum,
        /// <summary>
        /// Unlike the balances, personRoleFID's IsNull template substitutes -1. Value 34 is also
        /// reached through FrnPersonRole_FID, personRole, PersonRoleFID, invoicePersonRoleFID,
        /// PersonTypeFID, POS_ROLE and ClientCommercialRoleFID.
        /// </summary>
        [TzReference("personRoleFID", "IsNull(<?>, -1)", TzPostingFilter.invoiceFID, TzInvoiceFilter.personRoleFID)]
        personRoleFID,
        /// <summary>
        /// The aliases invoiceAccountFID and invoiceAccountNumber further down resolve to these two
        /// members, 35 and 36.
        /// </summary>
        [TzReference("invocieAccountFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.accountFID)]
        invocieAccountFID,
        [TzReference("invocieAccountCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.accountCode)]
        invocieAccountCode,
        [TzReference("freeInvoiceNum", TzPostingFilter.invoiceFID, TzInvoiceFilter.freeInvoiceNum)]
        [TzDescription("Free number of linked transaction", TzRequieredState.optional)]
        [TzValidationField()]
        freeInvoiceNum,
        [TzReference("invoiceBarCode", TzPostingFilter.invoiceFID, TzInvoiceFilter.barCode)]
        invoiceBarCode,
        [TzReference("invoiceRemarks", TzPostingFilter.invoiceFID, TzInvoiceFilter.remarks)]
        invoiceRemarks,
        [TzReference("ourCustomerNum", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.ourCustomerNum)]
        ourCustomerNum,
        [TzReference("payslipCode", TzPostingFilter.invoiceFID, TzInvoiceFilter.payslipCode)]
        payslipCode,
        [TzReference("payMethodFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.payMethodFID)]
        payMethodFID,
        [TzReference("payTypeFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.payTypeFID)]
        payTypeFID,
        [TzReference("hasValuation", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.hasValuation)]
        hasValuation,
        /// <summary>
        /// isAuthorized (45) closes the invoice-linked block, and its IsNull template turns a
        /// missing value into 0.
        /// </summary>
        [TzReference("isAuthorized", "IsNull(<?>, 0)", TzPostingFilter.invoiceFID, TzInvoiceFilter.isAuthorized)]
        isAuthorized,
        //Posting.costCenterFID
        [TzReference("costCenterCode", TzPostingFilter.costCenterFID, TzCostCenterFilter.code)]
        [TzDescription("Code of linked cost center/project", TzRequieredState.optional)]
        [TzValidationField()]
        costCenterCode,
        /// <summary>
        /// costCenterName (47) and costCenterCode (46) both follow costCenterFID; aliases such as
        /// Kostenstelle, CodeKSTr and costCenter all resolve to 46.
        /// </summary>
        [TzReference("costCenterName", TzPostingFilter.costCenterFID, TzCostCenterFilter.name)]
        costCenterName,
        //Posting.accountFID
        [TzReference("currencyFID", TzPostingFilter.accountFID, TzAccountFilter.currencyFID)]
        currencyFID,
        /// <summary>
        /// currencyCode (49) is the account's currency, reached through accountFID, and is a
        /// different value from invoiceCurrencyCode (25), which comes through invoiceFID.
        /// </summary>
        [TzReference("currencyCode", TzPostingFilter.accountFID, TzAccountFrnFilter.currencyCode)]
        currencyCode,
        /// <summary>
        /// accountCode (50) is the most aliased value in the enum. Its TzLocalization takes a third
        /// argument, null, where docNum's takes two.
        /// </summary>
        [TzReference("accountCode", TzPostingFilter.accountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked account", TzRequieredState.optional)]
        [TzValidationField()]
        [TzLocalization(510134, "account code", null)]
        accountCode,
        /// <summary>
        /// accountName (51) and accountName2 (52) both come from the account link;
        /// pfrnAccountDescription resolves to 52, not 51.
        /// </summary>
        [TzReference("accountName", TzPostingFilter.accountFID, TzAccountFrnFilter.name)]
        accountName,
        [TzReference("accountName2", TzPostingFilter.accountFID, TzAccountFrnFilter.name2)]
        accountName2,
        //Posting.contraAccountFID
        [TzReference("contraAccount", "IsNull(<?>, 'Div.')", TzPostingFilter.contraAccountFID, TzAccountFrnFilter.code)]
        [TzValidationField()]
        contraAccount,
        //Posting.vatAccountFID
        [TzReference("vatAccountCode", TzPostingFilter.vatAccountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked VAT account", TzRequieredState.optional)]
        [TzValidationField()]
        vatAccountCode,
        /// <summary>
        /// isMoneyAcc (55) takes its target from TzAccountFilter, while currencyUnit (56) and
        /// isKCAccount (57) use TzAccountFrnFilter.
        /// </summary>
        [TzReference("isMoneyAcc", TzPostingFilter.accountFID, TzAccountFilter.isMoneyAcc)]
        isMoneyAcc,
        /// <summary>
        /// currencyUnit (56) belongs to the account currency; invoiceCurrencyUnit (24) is the
        /// invoice's and has its own aliases.
        /// </summary>
        [TzReference("currencyUnit", TzPostingFilter.accountFID, TzAccountFrnFilter.currencyUnit)]
        currencyUnit,
        [TzReference("isKCAccount", TzPostingFilter.accountFID, TzAccountFrnFilter.isKCAccount)]
        isKCAccount,
        //Posting.vatFID
        [TzReference("vatCode", TzPostingFilter.vatFID, TzVATFilter.code)]
        [TzDescription("Code of linked VAT", TzRequieredState.optional)]
        [TzValidationField()]
        vatCode,
        //Posting
        [TzField("debitGrossAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitGrossAmount)]
        debitGrossAmount,
        /// <summary>
        /// Amounts are TzField entries of type Decimal0, each with its own criteria filter, in
        /// debit/credit pairs: gross 59–60, gross FC 61–62, display 63–64, display FC 65–66, plain
        /// 67–68 and plain FC 69–70, followed by grossFcAmount 71 and grossAmount 72.
        /// </summary>
        [TzField("creditGrossAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditGrossAmount)]
        creditGrossAmount,
        [TzField("debitGrossFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitGrossFcAmount)]
        debitGrossFCAmount,
        [TzField("creditGrossFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditGrossFcAmount)]
        creditGrossFCAmount,
        [TzField("debitDisplayAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitDisplayAmount)]
        debitDisplayAmount,
        [TzField("creditDisplayAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditDisplayAmount)]
        creditDisplayAmount,
        [TzField("debitDisplayFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitDisplayFcAmount)]
        debitDisplayFCAmount,
        [TzField("creditDisplayFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditDisplayFcAmount)]
        creditDisplayFCAmount,
        [TzField("debitAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitAmount)]
        debitAmount,
        [TzField("creditAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditAmount)]
        creditAmount,
        [TzField("debitFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.debitFcAmount)]
        debitFcAmount,
        [TzField("creditFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.creditFcAmount)]
        creditFcAmount,
        [TzField("grossFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.grossFcAmount)]
        grossFcAmount,
        [TzField("grossAmount", TzFieldType.Decimal0, TzCriteriaFilter.grossAmount)]
        grossAmount,
        /// <summary>
        /// followingCostCenterCode (73) is typed String, while the flags that follow use
        /// TzFieldType.False.
        /// </summary>
        [TzField("followingCostCenterCode", TzFieldType.String, TzCriteriaFilter.posting_FollowingCostCenter)]
        followingCostCenterCode,
        /// <summary>
        /// isInCostCenterTransaction (74) and bankLinked (75) are flag fields backed by criteria
        /// filters rather than by a link.
        /// </summary>
        [TzField("isInCostCenterTransaction", TzFieldType.False, TzCriteriaFilter.posting_isCcTransaction)]
        isInCostCenterTransaction,
        [TzField("bankLinked", TzFieldType.False, TzCriteriaFilter.posting_bankLinked)]
        bankLinked,
        //Posting.invoiceFID
        [TzReference("invoicePostingsVatFID", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatFID)]
        invoicePostingsVatFID,
        /// <summary>
        /// The invoice VAT summary members (76 to 80) go back to the invoiceFID link after the
        /// posting's own fields and take their targets from TzInvoiceFrnFilter.
        /// </summary>
        [TzReference("invoicePostingsVatPercent", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatPercent)]
        invoicePostingsVatPercent,
        [TzReference("invoicePostingsVatQuote", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatQuote)]
        invoicePostingsVatQuote,
        [TzReference("invoicePostingsVatAmount", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatAmount)]
        invoicePostingsVatAmount,
        [TzReference("invoicePostingsVatFcAmount", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.postingsVatFcAmount)]
        invoicePostingsVatFcAmount,
        /// <summary>
        /// invoicePaymentAccountFID (81) takes its target from TzInvoiceFilter, and
        /// invoicePaymentAccountCode (82) takes its from TzInvoiceFrnFilter.
        /// </summary>
        [TzReference("invoicePaymentAccountFID", TzPostingFilter.invoiceFID, TzInvoiceFilter.paymentAccountFID )]
        invoicePaymentAccountFID,
        [TzReference("invoicePaymentAccountCode", TzPostingFilter.invoiceFID, TzInvoiceFrnFilter.paymentAccountCode)]
        invoicePaymentAccountCode,

        /// <summary>
        /// isLinked (83), isOrigin (84), orginDate (85) and hasAccrual (86) are TzFields with
        /// criteria filters; only orginDate is typed String.
        /// </summary>
        [TzField("isLinked", TzFieldType.False, TzCriteriaFilter.posting_isLinked)]
        isLinked,
        [TzField("isOrigin", TzFieldType.False, TzCriteriaFilter.posting_isOrigin)]
        isOrigin,
        [TzField("orginDate", TzFieldType.String, TzCriteriaFilter.posting_orginDate)]
        orginDate,
        [TzField("hasAccrual", TzFieldType.False, TzCriteriaFilter.posting_hasAccrual)]
        hasAccrual,
        [TzReference("contraAccountCode", "IsNull(<?>, 'Div.')", TzPostingFilter.contraAccountFID, TzAccountFrnFilter.code)]
        [TzValidationField()]
        [TzDescription("Code of linked contra account", TzRequieredState.optional)]
        contraAccountCode,
        /// <summary>
        /// hasAnyDocument (88) and anyBarCode (89) return to the transaction link; HasDocument
        /// resolves to 88.
        /// </summary>
        [TzReference("hasAnyDocument", TzPostingFilter.transactionFID, TzTransactionFrnFilter.hasAnyDocument)]
        hasAnyDocument,
        [TzReference("anyBarcode", TzPostingFilter.transactionFID, TzTransactionFrnFilter.anyBarcode)]
        anyBarCode,

        //Own Fields
        [TzField("balance", TzFieldType.Decimal0, false)]
        balance,
        /// <summary>
        /// From balance (90) on, every TzField passes false in place of a criteria filter,
        /// including FinancialAccount further down, so none of these values has a criteria filter.
        /// </summary>
        [TzField("balanceFC", TzFieldType.Decimal0, false)]
        balanceFC,
        //CFPosting
        [TzField("isCFPosting", TzFieldType.False, false)]
        isCFPosting,
        //Balance Posting
        [TzField("isBalancePosting", TzFieldType.False, false)]
        isBalancePosting,
        /// <summary>
        /// isCollected (94) has no aliases, while the next member, isDefaultText (95), is reached
        /// through NeedSetText, isCustomPostingText, TextOverride and FOREIGN.
        /// </summary>
        [TzField("isCollected", TzFieldType.False, false)]
        isCollected,
        /// <summary>
        /// isDefaultText is 95.
        /// </summary>
        [TzField("isDefaultText", TzFieldType.False, false)]
        isDefaultText,
        /// <summary>
        /// isMarkedAccount (96) has no aliases.
        /// </summary>
        [TzField("isMarkedAccount", TzFieldType.False, false)]
        isMarkedAccount,

        //E-Invoice
        [TzField("eInvoicePostingType", TzFieldType.Integer0, false)]
        eInvoicePostingType,
        //HBCI
        [TzField("paymentOrderTransactionID", TzFieldType.String, false)]
        paymentOrderTransactionID,
        /// <summary>
        /// paymentOrderTransactionID (98) and paymentOrderDetailID (99) are String own fields with
        /// no aliases.
        /// </summary>
        [TzField("paymentOrderDetailID", TzFieldType.String, false)]
        paymentOrderDetailID,
        //Steuer
        [TzField("isVatGenerated", TzFieldType.False, false)]
        isVatGenerated,
        /// <summary>
        /// generatedVatRate (101) is the last implicitly numbered member; dbl_VATRateFC and VATRate
        /// resolve to it, and FinancialAccount is set explicitly to 102.
        /// </summary>
        [TzField("generatedVatRate", TzFieldType.Decimal0, false)]
        generatedVatRate,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        account_code = accountCode,
        /// <summary>
        /// From here on, members are aliases with explicit values. A member added after an alias
        /// without an initializer would take that alias's value plus one: after account_code (50)
        /// it would get 51 and collide with accountName.
        /// </summary>
        AccountCode = accountCode,
        fldACCOUNTCODE = accountCode,
        Accn_Name = accountName,
        AccountName = accountName,
        Balance = balance,
        /// <summary>
        /// Value 1 has eight names: clientFID, ClientFID, ClientID, clientID, fldCLIENTFID,
        /// POS_CLIENT_ID, tzptClientID and TenantFID. Enum.ToString on 1 returns one of them, and
        /// .NET does not specify which, so do not rely on ToString giving the primary name.
        /// </summary>
        ClientFID = clientFID,
        /// <summary>
        /// Because names that differ only in case, such as ClientID and clientID, share a value, a
        /// case-insensitive Enum.Parse still yields 1.
        /// </summary>
        ClientID = clientFID,
        clientID = clientFID,
        fldCLIENTFID = clientFID,
        POS_CLIENT_ID = clientFID,
        tzptClientID = clientFID,
        costCenter_code = costCenterCode,
        CostCenterCode = costCenterCode,
        fldCOSTCENTERCODE = costCenterCode,
        CreditAmount = creditAmount,
        CreditFCAmount = creditFcAmount,
        CurrencyCode = currencyCode,
        fldCURRENCYCODE = currencyCode,
        FrnCurrencyCode = currencyCode,
        CurrencyFID = currencyFID,
        CurrencyID = currencyFID,
        fldCURRENCYFID = currencyFID,
        CurrencyUnit = currencyUnit,
        DebitAmount = debitAmount,
        DebitFCAmount = debitFcAmount,
        DocDate = docDate,
        txDocDate = docDate,
        tzptDocDate = docDate,
        DocNr = docNum,
        FrnDocNum = docNum,
        FrnDocType = docType,
        FiscalYear = fiscalYearFID,
        FiscalYearFID = fiscalYearFID,
        FiscalYearID = fiscalYearFID,
        fiscalYearID = fiscalYearFID,
        FreeInvoiceNum = freeInvoiceNum,
        FreePartyNum = freePartyNum,
        /// <summary>
        /// Invoice_Amount, InvoiceAmount and FrnTotalAmount resolve to invoiceAmount (15), while
        /// POS_INVAMOUNT further down resolves to invoiceAmountFC (16).
        /// </summary>
        Invoice_Amount = invoiceAmount,
        InvoiceAmount = invoiceAmount,
        InvoiceCurrencyCode = invoiceCurrencyCode,
        InvoiceCurrencyFID = invoiceCurrencyFID,
        invoiceCurrencyID = invoiceCurrencyFID,
        InvoiceCurrencyUnit = invoiceCurrencyUnit,
        InvoiceDate = invoiceDate,
        PosInvoiceDate = invoiceDate,
        InvoiceDueDate = invoiceDueDate,
        FrnInvoiceNum = invoiceNum,
        Invoice_Number = invoiceNum,
        InvoiceNr = invoiceNum,
        InvoiceNum = invoiceNum,
        InvoicePaymentAccountFID = invoicePaymentAccountFID,
        InvoiceRate = invoiceRate,
        FrnInvoiceText = invoiceText,
        InvoiceText = invoiceText,
        IsConfirmed = isConfirmed,
        IsKCAccount = isKCAccount,
        tzptModifyDate = modifyDate,
        PartyFID = partyFID,
        FrnPartyName = partyName,
        PartyName = partyName,
        FrnPartyNum = partyNum,
        PartyNum = partyNum,
        partyNumber = partyNum,
        FrnPartyShortName = partyShortName,
        PartyShortName = partyShortName,
        PayMethodFID = payMethodFID,
        PayslipCode = payslipCode,
        FrnPersonRole_FID = personRoleFID,
        personRole = personRoleFID,
        PersonRoleFID = personRoleFID,
        j21tabTransactionType = transactionTypeFID,
        TransactionType = transactionTypeFID,
        TransactionTypeFID = transactionTypeFID,
        UserFID = userFID,
        userID = userFID,
        UserName = userName,
        vatAccount_code = vatAccountCode,
        PosVatCode = vatCode,
        VATCode = vatCode,
        VatCode = vatCode,
        /// <summary>
        /// These account-number names all resolve to accountCode, value 50, the same as the
        /// account_code group above.
        /// </summary>
        Accn_Number = accountCode,
        AccNum = accountCode,
        AccountNr = accountCode,
        AccountNum = accountCode,
        accountNum = accountCode,
        AccountNumber = accountCode,
        accountNumber = accountCode,
        GlAccountCode = accountCode,
        POS_ACCNO = accountCode,
        AccountTitle = accountName,
        POS_ACCNAME = accountName,
        TenantFID = clientFID,
        CostCenterNr = costCenterCode,
        CostCenterNum = costCenterCode,
        costCenterNumber = costCenterCode,
        CostCentreNum = costCenterCode,
        TCostCenterCode = costCenterCode,
        CostCenterShortName = costCenterName,
        AccountCurrencyIsoCode = currencyCode,
        accountDefaultCur = currencyCode,
        POS_ACCCURRENCYCODE = currencyCode,
        AccountCurrencyFID = currencyFID,
        accountDefaultCurFID = currencyFID,
        POS_ACCCURRENCYID = currencyFID,
        TAccountCurrencyFID = currencyFID,
        /// <summary>
        /// Date, PostingDate, TransactionDate and the other date names resolve to docDate (5), not
        /// to invoiceDate (21).
        /// </summary>
        Date = docDate,
        date = docDate,
        DatePost = docDate,
        DocumentDate = docDate,
        flPOST_DATE = docDate,
        j20tabTransactionDate = docDate,
        POS_ACCDATE = docDate,
        PosDate = docDate,
        postingDate = docDate,
        TransactionDate = docDate,
        transactionDate = docDate,
        DocumentNum = docNum,
        TransactionNum = docNum,
        TransactionNumber = docNum,
        transactionNumber = docNum,
        flFIS_ID = fiscalYearFID,
        PostingFiscalYearFID = fiscalYearFID,
        tPostingFrnFiscalYear = fiscalYearFID,
        FRN_BL13_FreeInvoiceNr = freeInvoiceNum,
        partyFreeCode = freePartyNum,
        HasDocument = hasAnyDocument,
        invoiceAccountNumber = invocieAccountCode,
        invoiceAccountFID = invocieAccountFID,
        FrnTotalAmount = invoiceAmount,
        POS_INVCUR_CURCODE = invoiceCurrencyCode,
        POS_INVCUR_ID = invoiceCurrencyFID,
        POS_INVDATE = invoiceDate,
        /// <summary>
        /// StatusIsPosted resolves to isConfirmed (2), and DeletedYN and POS_DAT_DELETED resolve to
        /// isDeleted (3).
        /// </summary>
        StatusIsPosted = isConfirmed,
        DeletedYN = isDeleted,
        POS_DAT_DELETED = isDeleted,
        ModifiedDate = modifyDate,
        TransactionModifyDate = modifyDate,
        invoicePartyFID = partyFID,
        invoicePartyLegalName = partyName,
        invoicePartyLocalName = partyName,
        partyLegalName = partyName,
        partyLocalName = partyName,
        invoicePartyNumber = partyNum,
        invoicePartyLocalAbr = partyShortName,
        partyLocalAbbreviatedName = partyShortName,
        invoicePersonRoleFID = personRoleFID,
        PersonTypeFID = personRoleFID,
        POS_ROLE = personRoleFID,
        TVATCode = vatCode,
        vatRate_code = vatCode,
        AccID = accountCode,
        account = accountCode,
        Account = accountCode,
        AccountNo = accountCode,
        Posting_AccountCode = accountCode,
        psfrnACCOUNTCODE = accountCode,
        pfrnAccountName = accountName,
        /// <summary>
        /// ContraAccount resolves to contraAccount (53), while ContraAccountCode and
        /// ContraAccountNum resolve to contraAccountCode (87). Both primaries reference the same
        /// contra account code with the 'Div.' default, but they are distinct values.
        /// </summary>
        ContraAccount = contraAccount,
        ContraAccountCode = contraAccountCode,
        ContraAccountNum = contraAccountCode,
        /// <summary>
        /// These four names resolve to costCenterCode (46).
        /// </summary>
        CodeKSTr = costCenterCode,
        costCenter = costCenterCode,
        Kostenstelle = costCenterCode,
        psfrnP_COSTCENTERCODE = costCenterCode,
        Credit = creditAmount,
        CreditGrossAmount = creditGrossAmount,
        CreditGrossFcAmount = creditGrossFCAmount,
        AccountCurrencyStringCode = currencyCode,
        Currencycode = currencyCode,
        CurrencyTransCode = currencyCode,
        ForeignCurrencyCode = currencyCode,
        psfrnCURRENCYCODE = currencyCode,
        Currency = currencyCode,
        CURRENCY_FID = currencyFID,
        iFIDCurrency = currencyFID,
        Posting_Account_CurrencyFID = currencyFID,
        Posting_Account_Unit = currencyUnit,
        Debit = debitAmount,
        DebitFC = debitFcAmount,
        DebitGrossAmount = debitGrossAmount,
        DebitGrossFcAmount = debitGrossFCAmount,
        PostingDate = docDate,
        AccountingNum = docNum,
        BlgNr = docNum,
        DocumentNo = docNum,
        DocumentNumber = docNum,
        Number = docNum,
        /// <summary>
        /// invoicePostingType resolves to eInvoicePostingType (97).
        /// </summary>
        invoicePostingType = eInvoicePostingType,
        ReceiptNum = freeInvoiceNum,
        GrossAmount = grossAmount,
        GrossFCAmount = grossFcAmount,
        InvoiceNumber = invoiceNum,
        OriginalInvoiceNum = invoiceNum,
        psfrnINVOICEID = invoiceNum,
        ModifyDate = modifyDate,
        SubTotalModifyDate = modifyDate,
        PartyCompanyName = partyName,
        psfrnP_BILLPARTY_NAME = partyName,
        SearchName = partyName,
        PartyNumber = partyNum,
        psfrnPARTYNUM = partyNum,
        PaymentTransactionType = paymentTransactionTypeFID,
        Login = userName,
        pfrnVATCode = vatCode,
        Posting_Vat_Code = vatCode,
        psfrnP_VATCODE = vatCode,
        VAT_Code = vatCode,
        VATCODE = vatCode,
        vatcode = vatCode,
        /// <summary>
        /// SubTotalAmount resolves to balance (90), an own field without a criteria filter.
        /// </summary>
        SubTotalAmount = balance,
        Posting_OC_Credit = creditAmount,
        Posting_FC_Credit = creditFcAmount,
        Posting_OC_Debit = debitAmount,
        Posting_FC_Debit = debitFcAmount,
        Posting_Amount_Including_Vat = grossAmount,
        Posting_Amount_Including_Vat_FC = grossFcAmount,
        dueDate = invoiceDueDate,
        PersonFID = partyFID,
        PersonName = partyName,
        PersonNr = partyNum,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        TargetAccount = accountCode,
        /// <summary>
        /// In this group, TargetAccount and DebitAccNoION resolve to accountCode (50), while
        /// SourceAccount, CostAcc and CreditAccNoION resolve to contraAccountCode (87).
        /// </summary>
        SourceAccount = contraAccountCode,
        VATTaxID = vatCode,
        VATCoa = vatAccountCode,
        CostAcc = contraAccountCode,
        DebitAccNoION = accountCode,
        CreditAccNoION = contraAccountCode,
        TaxID = vatCode,
        /// <summary>
        /// Enum.Parse of ID returns docNum (4), and OpID and InvoiceNoION return invoiceNum (13).
        /// </summary>
        ID = docNum,
        OpID = invoiceNum,
        InvoiceNoION = invoiceNum,
        ValueBT = grossAmount,
        ValueBTFW = grossFcAmount,
        VATIdION = vatCode,
        VATIFAcctIDION = vatAccountCode,
        CompanyAddressID = partyFID,
        UnknownIION = costCenterCode,
        #endregion

        #region Aliasnamen (009 PostingFinder der MWST-Rechner)
        // Bedeutung aus PostingFinder.MapPostings/MapInvoice: Vat(Id, Code), Posting(..., docNum),
        // Invoice(Id, Nummer, freie Nummer, Text, Rolle, Party(Nummer, freie Nummer), Datum, Total, Total FW,
        // Currency(Id, Code, Einheit), Kurs, Vat(Id, Code)), Currency des Kontos (Id, Code, Einheit)
        POS_VATNAME = vatCode,
        /// <summary>
        /// Go by the right-hand side, not the alias name: POS_BIT_PriceIncl is docNum (4),
        /// POS_INVTYPE is invoiceNum (13) and POS_INVNO is invoiceText (14).
        /// </summary>
        POS_BIT_PriceIncl = docNum,
        POS_INVTYPE = invoiceNum,
        POS_INVVAT_NR = freeInvoiceNum,
        POS_INVNO = invoiceText,
        /// <summary>
        /// POS_CASEACCSTATUS resolves to partyNum (32) and POS_CASEACCDATE to freePartyNum (33).
        /// </summary>
        POS_CASEACCSTATUS = partyNum,
        POS_CASEACCDATE = freePartyNum,
        POS_INVAMOUNT_BASIS = invoiceAmount,
        POS_INVAMOUNT = invoiceAmountFC,
        /// <summary>
        /// POS_INVEXCH is invoiceCurrencyUnit (24), POS_INVCURRENCY_TO_BASE is invoiceRate (23),
        /// and the two credit names are invoiceVATFID (27) and invoiceVATCode (28).
        /// </summary>
        POS_INVEXCH = invoiceCurrencyUnit,
        POS_INVCURRENCY_TO_BASE = invoiceRate,
        POS_INVCREDIT_FROM = invoiceVATFID,
        POS_INVCREDIT_TO = invoiceVATCode,
        /// <summary>
        /// POS_ACCCURRENCYFACT resolves to the account's currencyUnit (56), not to
        /// invoiceCurrencyUnit (24).
        /// </summary>
        POS_ACCCURRENCYFACT = currencyUnit,
        #endregion
        // Konto der Buchungszeile (015 ReconciliationManager)
        SK_paccount = accountCode,
        // Namen der Fremdwährungsbewertung und der Fehlbuchungs-Masken von 015
        AmountTC = debitAmount,
        /// <summary>
        /// AmountTC resolves to debitAmount (67) and NewConverted to creditAmount (68), while Text
        /// and ValuationText resolve to invoiceText (14).
        /// </summary>
        NewConverted = creditAmount,
        Text = invoiceText,
        ValuationText = invoiceText,
        /// <summary>
        /// CurrencyType and CompanyCurrencyID both resolve to the account's currencyFID (48).
        /// </summary>
        CurrencyType = currencyFID,
        CompanyCurrencyID = currencyFID,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): Bezugsbetrag der Abgrenzung (ohne MWST gleich dem Betrag)
        pfrnReferenceAmount = grossAmount,
        /// <summary>
        /// pfrnReferenceAmount is grossAmount (72) and pfrnReferenceFCAmount is grossFcAmount (71).
        /// </summary>
        pfrnReferenceFCAmount = grossFcAmount,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): Zusatzname des Kontos
        pfrnAccountDescription = accountName2,
        // Namen der Rückbuchungen (015 TzFormBackPostingsCF): Bruttobetrag in Fremdwährung der Zeile
        Amount = grossFcAmount,
        // Namen der Rückbuchungen (015 TzFormBackPostings): Bruttobetrag Soll und Haben
        GrossAmount1 = debitGrossAmount,
        /// <summary>
        /// GrossAmount1 is debitGrossAmount (59) and GrossAmount2 is creditGrossAmount (60);
        /// Amount, just above, is grossFcAmount (71).
        /// </summary>
        GrossAmount2 = creditGrossAmount,
        // Namen, unter denen die Buchungsliste einer Rechnung (015 TzGridInvoiceDetail) die Fremdwährungsbeträge liest
        ForeignCurDebitAmount = debitGrossFCAmount,
        /// <summary>
        /// ForeignCurDebitAmount is 61 and ForeignCurCreditAmount is 62, the gross FC pair rather
        /// than the plain FC pair (69, 70).
        /// </summary>
        ForeignCurCreditAmount = creditGrossFCAmount,
        /// <summary>
        /// ClientCommercialRoleFID resolves to personRoleFID (34), the reference whose template
        /// substitutes -1.
        /// </summary>
        ClientCommercialRoleFID = personRoleFID,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet (Bruttobetrag einer Buchung mit MWST aus dem Code, Einheit der Währung)
        XNettoBetrag = isVatGenerated,
        fNettoBetrag = grossAmount,
        /// <summary>
        /// fExchangeUnit is currencyUnit (56).
        /// </summary>
        fExchangeUnit = currencyUnit,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (erzeugte MWST-Buchung und ihr Satz)
        isVATPosting = isVatGenerated,
        /// <summary>
        /// isVATPosting is 100, and dbl_VATRateFC is 101.
        /// </summary>
        dbl_VATRateFC = generatedVatRate,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Rechnungsnummer, Parteinummer, Vorgabetext)
        InvoiceType = invoiceNum,
        /// <summary>
        /// InvoiceType resolves to invoiceNum (13), and PayTermNum resolves to partyNum (32).
        /// </summary>
        PayTermNum = partyNum,
        NeedSetText = isDefaultText,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Buchungen liest (Bruttobeträge, Satz der erzeugten MWST)
        ConvAmount = grossAmount,
        ConvFCAmount = grossFcAmount,
        /// <summary>
        /// VATRate is 101, the last implicit value. The next member, FinancialAccount, is
        /// explicitly generatedVatRate + 1 = 102, the only non-alias value above 101, and it
        /// carries its own TzField with false.
        /// </summary>
        VATRate = generatedVatRate,
        // Name, unter dem die Rechnungsmaske (015) markiert, dass der Buchungstext der Vorgabetext ist
        isCustomPostingText = isDefaultText,
        // Name, unter dem die Kostenstellen-Auszüge (015 TzGridCCStatement) die Saldo- und Zwischensummenzeilen erkennen
        SubTotal = isBalancePosting,
        // Fremdwährungsbewertung (015 TzValuationFCAccountsNavPane): Finanzkonto (Code) der erzeugten Bewertungsbuchung;
        // keine Spalte, nur in den Buchungen, die der Client für die Bewertung erzeugt
        [TzField("financialAccount", TzFieldType.String, false)]
        FinancialAccount = generatedVatRate + 1,
        // Namen, unter denen die Rechnungsmasken (015 TzInvoiceTransactionEditor) die Werte verwenden: Buchungstext ist der Vorgabetext (folgt dem Rechnungstext), MWST der Buchung erzeugt (Satz prüfen), Produktcode einer E-Rechnungszeile ohne Konto
        TextOverride = isDefaultText,
        /// <summary>
        /// FOREIGN resolves to isDefaultText (95), IsForeignCurrency to isVatGenerated (100) and
        /// prodCategory to accountCode (50).
        /// </summary>
        FOREIGN = isDefaultText,
        IsForeignCurrency = isVatGenerated,
        prodCategory = accountCode,
        // Namen, unter denen die BizBus-Mapper (009 PaymentMapper, InvoicePaymentsQueryMsgHandler) die Buchungen lesen:
        // Nummer der Rechnung (die des Absenders), Konto der Zahlung
        JournalAccountCode = freeInvoiceNum,
        /// <summary>
        /// CustomerAccount is accountCode (50), and JournalAccountCode, just above, is
        /// freeInvoiceNum (37).
        /// </summary>
        CustomerAccount = accountCode,
    }



    #endregion

    #region TzPostingType

    /// <summary>
    /// Primary values are implicit: None 0, Compound 1, Invoice 2, Payment 3, WriteOff 4, Discount
    /// 5, Fee 6, Difference 7, SubPosting 8. The rest are aliases, except START_VALUE, which is
    /// SubPosting + 1 = 9 and the only value outside 0–8.
    /// </summary>
    public enum TzPostingType
    {
        /// <summary>
        /// None is 0 and therefore default(TzPostingType); Normal, Posting and Journal share it.
        /// </summary>
        None,
        Compound,
        /// <summary>
        /// Value 2 also answers to ptInvoiceFrCA, ptInvoiceFrDO, OpPayment and MAINPOSTING.
        /// </summary>
        Invoice,
        /// <summary>
        /// Value 3 also answers to Cash and SettlePayment.
        /// </summary>
        Payment,
        WriteOff,
        Discount,
        /// <summary>
        /// Fee (6) is the only primary member with no alias.
        /// </summary>
        Fee,
        /// <summary>
        /// Value 7 also answers to ExchangeRate, ExchangeRatePosting, Currency and
        /// ExchangeDifferenceSettlement.
        /// </summary>
        Difference,
        /// <summary>
        /// SubPosting (8) carries ten names: TAX, VAT, VatTotals, CCPosting,
        /// RemainingAmountResidualPosting, CostSeparation, independentCosts, TEXTPOSTING and Credit
        /// besides itself. ToString on 8 may return any of them.
        /// </summary>
        SubPosting,
        /// <summary>
        /// TAX has an explicit value, so it takes no new number; an uninitialized member here would
        /// have become 9.
        /// </summary>
        TAX = SubPosting,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        ptInvoiceFrCA = Invoice,
        ptInvoiceFrDO = Invoice,
        Cash = Payment,
        SettlePayment = Payment,
        WriteOffs = WriteOff,
        /// <summary>
        /// CashDiscount and PaymentDiscount both resolve to Discount (5), and WriteOffs resolves to
        /// WriteOff (4).
        /// </summary>
        CashDiscount = Discount,
        ExchangeRate = Difference,
        ExchangeRatePosting = Difference,
        Currency = Difference,
        ExchangeDifferenceSettlement = Difference,
        VAT = SubPosting,
        VatTotals = SubPosting,
        // Folgebuchung auf eine Kostenstelle (TzCriteriaFilter.posting_FollowingCostCenter: Art 8); 009 TzInvoiceSingleReport
        CCPosting = SubPosting,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Normal = None,
        // Sesam-Migration (TransactionParser): Buchung eines Rechnungsbelegs (erste Buchung des offenen Postens)
        OpPayment = Invoice,
        /// <summary>
        /// PaymentDiscount is 5.
        /// </summary>
        PaymentDiscount = Discount,
        // Buchungsmasken (015): gewöhnliche Buchung
        Posting = None,
        #endregion
        // Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Zeile mit dem Restbetrag (MWST-Zeilen, TzRecurrentTransaction.GetPostings)
        RemainingAmountResidualPosting = SubPosting,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet (Kostenstellenbuchung)
        CostSeparation = SubPosting,
        // Name, unter dem der Saldovortrag der Parteien (009 SqlQueries.Party) die Kostenstellenzeilen ausschliesst (wie der Saldo der
        // Rechnung, invoice_CustomBalance, die Typen 4, 5, 7 und 8)
        independentCosts = SubPosting,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Hauptbuchung der Rechnung)
        MAINPOSTING = Invoice,
        // Namen, unter denen die Rechnungsmasken (015 TzInvoiceTransactionEditor) die Werte verwenden: Buchung ohne Rechnungsbezug, Teilbuchungen (Kostenstellenzeilen) einer Buchung mit deren Konto
        SARG = Compound,
        /// <summary>
        /// TEXTPOSTING and Credit resolve to 8, while SARG, just above, resolves to Compound (1).
        /// </summary>
        TEXTPOSTING = SubPosting,
        Credit = SubPosting,
        // Massenänderung (015 TzFormMassChange): Startwert (Eröffnungsbuchung), deren Beträge grau erscheinen; ohne Gegenstück
        // in diesem Schema (Anfangssalden stehen am Konto): neuer Wert nach dem letzten
        START_VALUE = SubPosting + 1,
        // Namen des BizBus-Mappers der Zahlungen (009 PaymentMapper): Geldbuchungen ohne Rechnungsbezug (eine Zahlung
        // dieses Schemas bucht auf die Rechnung mit Payment, Cash)
        Bank = Compound,
        /// <summary>
        /// Journal is 0 and Bank, just above, is 1, so both land on existing kinds, and parsing
        /// them never yields START_VALUE.
        /// </summary>
        Journal = None,
    }

    #endregion

    #region TzPrePaymentJokers

    /// <summary>
    /// Each TzFieldJoker gives a numeric id, a "$n" token, a label and the invoice field it draws
    /// from. The values are 1, 2 and 3, and since 1 | 2 equals 3, the members can only be told
    /// apart when used one at a time.
    /// </summary>
    public enum TzPrePaymentJokers {
        /// <summary>
        /// Token $1 maps to partyShortName, value 1.
        /// </summary>
        [TzFieldJoker(530001, "$1", "Party Short Name", TzInvoiceFrnFilter.partyShortName)]
        partyShortName = 0x0001,
        /// <summary>
        /// Token $2 maps to partyName, value 2.
        /// </summary>
        [TzFieldJoker(530002, "$2", "Party Name", TzInvoiceFrnFilter.partyName)]
        partyName = 0x0002,
        /// <summary>
        /// Token $3 maps to docNum, value 3, which equals partyShortName | partyName.
        /// </summary>
        [TzFieldJoker(530008, "$3", "Doc-No", TzInvoiceFrnFilter.docNum)]
        docNum = 0x0003
    }

    #endregion

    #region TzQueryAttachment

    /// <summary>
    /// A handler receives the attachment together with a Stream; it returns nothing, so any result
    /// has to go through those two arguments.
    /// </summary>
    public delegate void TzQueryAttachmentEventHandler(TzQueryAttachment attachment, System.IO.Stream stream);

    #endregion

    #region TzQueryStateEnum

    #endregion

    #region TzQueryType

    /// <summary>
    /// The byte base keeps each value to one byte, and only 0, 1 and 2 are defined. A cast from any
    /// other byte yields a value that Enum.IsDefined rejects.
    /// </summary>
    public enum TzQueryType : byte
    {
        // Namen der Aufrufer (009 TcpNetClient, SQL/TzNetClient): Anfrage des Clients mit einer Antwort
        Only = Data,
        // Systemanfrage (CheckNetwork), die der Server wie Only selbst beantwortet
        Sync = System,
        // Liste der Befehle, die der Server nach der Anmeldung von sich aus schickt: beim Client eine Systemanfrage
        Transaction = System,
        // Mitteilung des Servers während eines Befehls (QueryProgressInfo: Sperre), beim Client eine Systemanfrage
        Define = System,
        // Rundsendung des Servers an die Systemclients ohne Antwort (OnServerSettingsChanged): eine Systemanfrage
        ExecuteNonQuery = System,
        // Fortschrittsmeldungen der Tabellenmanager während eines Imports (TzDataManager, TzBaseManager): Systemanfragen
        Report = System,
        // Fortschritt des Servers während der Sicherung der Datenbanken (bllDBBackupBatch): Systemanfragen
        Message = System,
        // Fortschritt des Servers beim Abgleich der Dokumente (OnTransactionFileManager.DocumentsProcess): Systemanfragen
        Notification = System,
        /// <summary>
        /// Empty is 2, like every other alias here that points at System.
        /// </summary>
        Empty = System,
        // Mitteilung des Servers während der Aktualisierung einer Datenbank (UpdateDatabase: das ausgeführte Skript): Systemanfrage
        TABLE = System,
        // Anfrage der Aufgaben-Liste (026 AutomationControl) über QueryWithCallback: eine Anfrage mit Antwort, ohne zu warten
        ManagerNonBlocking = Data,
        // Anfrage mit Antwort der Aufgaben der Automatisierung (RenvaVex SleepAction, PrintReportAction)
        UpdateDataTable = Data,
        /// <summary>
        /// Data is set to 0 after aliases that already refer to it; C# resolves enum initializers
        /// by name, so the order does not matter. Data is also default(TzQueryType).
        /// </summary>
        Data = 0,
        /// <summary>
        /// Abort (1) is the only value with no alias.
        /// </summary>
        Abort = 1,
        /// <summary>
        /// System (2) carries most of the aliases: Sync, Transaction, Define, ExecuteNonQuery,
        /// Report, Message, Notification, Empty and TABLE.
        /// </summary>
        System = 2,
        /// <summary>
        /// QUERY is 0, like Only, ManagerNonBlocking and UpdateDataTable.
        /// </summary>
        QUERY = Data
    }

    #endregion

    #region TzReceivablesESRPaymentDataView

    /// <summary>
    /// Values run implicitly from paymentID = 0 to isDeleted = 19 and are independent of
    /// TzPostingFrnFilter: accountCode is 7 here but 50 there, so do not cast between the two
    /// enums.
    /// </summary>
    public enum TzReceivablesESRPaymentDataView
    {
        /// <summary>
        /// Each TzItem names its source field in TzPaymentFilter or TzPaymentFrnFilter; paymentID
        /// and currencyFID both pass (true, false) to TzSelectField.
        /// </summary>
        [TzItem(TzPaymentFilter.paymentID)]
        [TzSelectField(true, false)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        paymentID,
        [TzItem(TzPaymentFrnFilter.currencyFID)]
        [TzSelectField(true, false)]
        currencyFID,
        /// <summary>
        /// personRoleFID (2) and paymentTransactionTypeFID (3) have no TzSelectField and pass 2 as
        /// the extra TzCriteriaField argument.
        /// </summary>
        [TzItem(TzPaymentFilter.personRoleFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 2)]
        personRoleFID,
        [TzItem(TzPaymentFilter.paymentTransactionTypeFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 2)]
        paymentTransactionTypeFID,
        /// <summary>
        /// paymentNum is the only member whose criteria depend on FiscalYear rather than Client.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.paymentNum)]
        [TzSelectField(true, 0)]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        [TzOrderField()]
        paymentNum,
        /// <summary>
        /// docDate (5) and modifyDate (14) use TzDateTimeJockerCriteria instead of TzCriteriaField.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.docDate)]
        [TzSelectField(true, 1)]
        [TzDateTimeJockerCriteria()]
        [TzOrderField()]
        docDate,
        /// <summary>
        /// text (6) and userName (15) use TzTextCriteria.
        /// </summary>
        [TzItem(TzPaymentFilter.text)]
        [TzSelectField(true, 3)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField()]
        text,
        /// <summary>
        /// From accountCode (7) through invoiceCount (12), each member has TzSelectField with an
        /// integer argument, a Client criteria field and TzOrderField.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.accountCode)]
        [TzSelectField(true, 4)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        accountCode,
        [TzItem(TzPaymentFilter.amount)]
        [TzSelectField(true, 5)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        amount,
        /// <summary>
        /// currencyCode, fcAmount and paymentRate pass false as their first TzSelectField argument,
        /// where amount and accountCode pass true.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.currencyCode)]
        [TzSelectField(false, 6)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        currencyCode,
        [TzItem(TzPaymentFilter.fcAmount)]
        [TzSelectField(false, 7)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        fcAmount,
        [TzItem(TzPaymentFilter.paymentRate)]
        [TzSelectField(false, 8)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        paymentRate,
        /// <summary>
        /// invoiceCount (12) is the last integer-positioned field before partyName (13).
        /// </summary>
        [TzItem(TzPaymentFrnFilter.invoiceCount)]
        [TzSelectField(true, 9)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        invoiceCount,
        /// <summary>
        /// partyName has only TzSelectField(false, false), with no criteria or order attribute.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.partyName)]
        [TzSelectField(false, false)]
        partyName,
        [TzItem(TzPaymentFrnFilter.modifyDate)]
        [TzSelectField(false, 10)]
        [TzDateTimeJockerCriteria()]
        [TzOrderField()]
        modifyDate,
        [TzItem(TzPaymentFrnFilter.userName)]
        [TzSelectField(false, 11)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField()]
        userName,
        /// <summary>
        /// isKCAccount (16) is selected with (true, false) and has no criteria.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isKCAccount)]
        [TzSelectField(true, false)]
        isKCAccount,
        /// <summary>
        /// freePartyNum (17) is searchable and orderable but passes (false, false) to
        /// TzSelectField.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.freePartyNum)]
        [TzSelectField(false, false)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField()]
        freePartyNum,
        /// <summary>
        /// isConfirmed (18) passes true as its criteria argument and has no select or order
        /// attribute. The alias Confirmed resolves to 18.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isConfirmed)]
        [TzCriteriaField(TzFilterDependentType.Client, true)]
        isConfirmed,
        /// <summary>
        /// isDeleted (19) passes false as its criteria argument and is the last implicitly numbered
        /// member.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isDeleted)]
        [TzSelectField(false, false)]
        [TzCriteriaField(TzFilterDependentType.Client, false)]
        [TzOrderField()]
        isDeleted,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Confirmed = isConfirmed,
    }

    #endregion
}
