/*
 * Declares the invoice table as an enum whose first 29 members are its columns, numbered in
 * declaration order from invoiceID 0 to remarks 28. The attributes on each give the stored field
 * name and type, a description with its required state, the key member of another table it joins
 * to, and markers for coincidence, localization, anonymization, date replacement and validation.
 * Every later member is an alias set to one of those columns, so a caller's spelling such as
 * InvoiceNo or IV08_InvoiceNum converts to the same integer, 8, and so to the same column.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable(TzTable.Invoice)]
    public enum TzInvoiceFilter
    {
        /// <summary>
        /// The key is a Guid, and its join attribute names TzTransactionFilter.transactionID, so an
        /// invoice with a posting shares that row's identifier; the aliases TransactionFID and
        /// transactionFID resolve here as well.
        /// </summary>
        [TzDescription("Invoice unique identifier (same as transaction if exists)", TzRequieredState.requiered)]
        [TzField("invoiceID", TzFieldType.Guid)]
        [TzJoin(TzTransactionFilter.transactionID)]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        invoiceID,

        /// <summary>
        /// Optional client link joined to TzClientFilter.clientID with TzRemoveConstraint.Auto; it
        /// has value 1 and is the target of many aliases such as CompanyFID, TenantFID and
        /// agencyFID.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID,

        /// <summary>
        /// Required party link, value 2; its join passes false, as do the payTermFID, payMethodFID
        /// and vatFID joins, and it carries its own party validation attribute.
        /// </summary>
        [TzDescription("Link to Party", TzRequieredState.requiered)]
        [TzField("partyFID", TzFieldType.Integer1m)]
        [TzJoin(TzPartyFilter.partyID, false)]
        [TzInvoicePartyValidationInfo]
        partyFID,

        /// <summary>
        /// Per its description, 2 marks a debtor (sales) invoice and 3 a creditor (purchase)
        /// invoice; the member itself is value 3 in this enum and is also reached through
        /// InvoiceType, Receivable, PosSoll and BooleanPrint.
        /// </summary>
        [TzDescription("Show type of invoice (2 = Debtor (Sales), 3 = Creditor (Purchase) ", TzRequieredState.requiered)]
        [TzField("personRoleFID", TzFieldType.Integer1m)]
        [TzJoin(TzPersonRoleFilter.personRoleID)]
        [TzCoincedenceField]
        personRoleFID,

        /// <summary>
        /// payTermFID (4) and payMethodFID (5) are required links, each with its own validation
        /// attribute, unlike the optional vatFID below.
        /// </summary>
        [TzDescription("Link to payTerm", TzRequieredState.requiered)]
        [TzField("payTermFID", TzFieldType.Integer1m)]
        [TzJoin(TzPayTermFilter.payTermID, false)]
        [TzInvoicePaytermValidationInfo]
        payTermFID,

        [TzDescription("Link to payMethod", TzRequieredState.requiered)]
        [TzField("payMethodFID", TzFieldType.Integer1m)]
        [TzJoin(TzPayMethodFilter.payMethodID, false)]
        [TzInvoicePaymethodValidationInfo]
        payMethodFID,

        /// <summary>
        /// Optional VAT link, value 6, without a coincidence marker; VatFID, VAT_ID and
        /// inv_VATCurrencyFID resolve here.
        /// </summary>
        [TzDescription("Link to VAT", TzRequieredState.optional)]
        [TzField("vatFID", TzFieldType.Integer1m)]
        [TzJoin(TzVATFilter.vatID, false)]
        vatFID,

        /// <summary>
        /// Of the three links to TzUserAccountFilter.userID (authorizerFID, userFID, creatorFID),
        /// only this join passes the extra name AuthUser; all three use TzRemoveConstraint.Resolve.
        /// </summary>
        [TzDescription("Link to user authorizer", TzRequieredState.optional)]
        [TzField("authorizerFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, "AuthUser", TzRemoveConstraint.Resolve)]
        authorizerFID,

        /// <summary>
        /// Integer number, value 8, localized with the fallback text Invoice#; InvoiceNumber
        /// resolves here, but INVOICE_NUMBER, Invoice_Cust_ID and JournalAccountCode resolve to
        /// freeInvoiceNum.
        /// </summary>
        [TzDescription("Invoice number (handled by server), unique within client and invoice type(person role)", TzRequieredState.requiered)]
        [TzField("invoiceNum", TzFieldType.Integer1m)]
        [TzCoincedenceField]
        [TzLocalization(TzLanguageID.InvoiceNumber, "Invoice#")]
        invoiceNum,

        /// <summary>
        /// User-defined string number, value 9; freeInvoiceNum, text, barCode and remarks are the
        /// four columns marked for anonymization.
        /// </summary>
        [TzDescription("Free Invoice number defined by user", TzRequieredState.optional)]
        [TzField("freeInvoiceNum", TzFieldType.String, 0, 64)]
        [TzCoincedenceField]
        [TzLocalization(TzLanguageID.FilterName_FreeInvoiceNum, "Free#")]
        [TzAnonymizedField]
        freeInvoiceNum,

        /// <summary>
        /// reminderLevel (10) and payslipCode (11) carry no join or marker beyond their field type;
        /// payslipCode also answers to ESRRefNo, PayRef and Reference.
        /// </summary>
        [TzDescription("Reminder level with which invoice created (start level)", TzRequieredState.optional)]
        [TzField("reminderLevel", TzFieldType.Integer0)] 
        reminderLevel,

        [TzDescription("Invoice Payslip Code", TzRequieredState.optional)]
        [TzField("payslipCode", TzFieldType.String, 0, 64)] 
        payslipCode,

        [TzDescription("Invoice text", TzRequieredState.optional)]
        [TzField("text", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        text,

        /// <summary>
        /// Both dates name themselves in TzXmlDateReplaceField; invoiceDate (13) is a plain Date,
        /// while dueDate (14) uses SqlDateMin.
        /// </summary>
        [TzDescription("Date of invoice creation", TzRequieredState.requiered)]
        [TzField("invoiceDate", TzFieldType.Date)]
        [TzXmlDateReplaceField(TzInvoiceFilter.invoiceDate)]
        [TzLocalization(TzLanguageID.Table_InvoiceDate2Letter, "inv. date")]
        invoiceDate,

        [TzDescription("Date due when invoice has to be paid", TzRequieredState.requiered)]
        [TzField("dueDate", TzFieldType.SqlDateMin)]
        [TzXmlDateReplaceField(TzInvoiceFilter.dueDate)]
        dueDate,

        /// <summary>
        /// totalAmount (15) and totalAmountFC (16) are both required Decimal0 columns; the ATM
        /// aliases Loc_Wert and Frn_Wert map to them in that order.
        /// </summary>
        [TzDescription("Invoice amount", TzRequieredState.requiered)]
        [TzField("totalAmount", TzFieldType.Decimal0)]
        totalAmount,

        [TzDescription("Invoice amount in foreign currency", TzRequieredState.requiered)]
        [TzField("totalAmountFC", TzFieldType.Decimal0)]
        totalAmountFC,

        /// <summary>
        /// Uses Decimal1 where the amounts use Decimal0, and is the only column here with
        /// TzRequieredState.both; value 17.
        /// </summary>
        [TzDescription("Invoice exchange rate, if invoice in foreign currency else = 1", TzRequieredState.both)]
        [TzField("exchangeRate", TzFieldType.Decimal1)]
        exchangeRate,

        /// <summary>
        /// noReminders (18) also answers to KeineMahnungErstellen and invoiceNoRemind.
        /// </summary>
        [TzDescription("If set to true, invoice will not be proposed to reminders", TzRequieredState.optional)] 
        [TzField("noReminders", TzFieldType.False)]
        noReminders,

        /// <summary>
        /// isAuthorized (19) is typed TzFieldType.True, where the other flags use False;
        /// authorizationReqFID and IS_APPROVED resolve here.
        /// </summary>
        [TzDescription("Shows is invoice authorized(true = 1)", TzRequieredState.optional)]
        [TzField("isAuthorized", TzFieldType.True)]
        isAuthorized,

        /// <summary>
        /// modifyDate (20) and creationDate (21) are DateTime columns, each marked
        /// TzDateFieldIncrease(false).
        /// </summary>
        [TzDescription("Date when invoice was modified last time", TzRequieredState.optional)]
        [TzField("modifyDate", TzFieldType.DateTime)]
        [TzDateFieldIncrease(false)]
        modifyDate,

        [TzDescription("Date when invoice was created", TzRequieredState.optional)]
        [TzField("creationDate", TzFieldType.DateTime)]
        [TzDateFieldIncrease(false)]
        creationDate,

        /// <summary>
        /// userFID (22) is the last editor and creatorFID (23) the creator; personID resolves to
        /// userFID, while PersonID resolves to partyFID.
        /// </summary>
        [TzDescription("Link to user which edit invoice last time", TzRequieredState.optional)]
        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        userFID,

        [TzDescription("Link to user which created invoice", TzRequieredState.optional)]
        [TzField("creatorFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        creatorFID,

        /// <summary>
        /// barCode, value 24, is the last column with a localized label; BARCODE, BarCode,
        /// Strichcode and invBarCode resolve here.
        /// </summary>
        [TzDescription("Invoice barcode", TzRequieredState.optional)]
        [TzField("barCode", TzFieldType.String, 0, 64)] 
        [TzLocalization(TzLanguageID.FilterName_BarCode, "Bar Code")]
        [TzAnonymizedField]
        barCode,

        /// <summary>
        /// Per its description, a value other than -1 makes the invoice a prepayment; value 25,
        /// also reached as prePaymentAccountFID.
        /// </summary>
        [TzDescription("Link to prepayment account. If not -1 then invoice is prepayment", TzRequieredState.optional)]
        [TzField("paymentAccountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID)]
        paymentAccountFID,

        /// <summary>
        /// isDeleted (26) answers to many names, among them Geloescht, IV26_IsDeleted and the mask
        /// names further below.
        /// </summary>
        [TzDescription("Shows is invoice deleted (true = 1) or modified, duplicated to transaction is deleted for invoices without transaction", TzRequieredState.optional)]
        [TzField("isDeleted", TzFieldType.False)]
        isDeleted,

        /// <summary>
        /// hasDocument (27) also answers to Attachment, hasDMSdoc and HatDMSDokument.
        /// </summary>
        [TzDescription("Whether invoice is linked to document in DMS", TzRequieredState.optional)]
        [TzField("hasDocument", TzFieldType.False)]
        hasDocument,

        /// <summary>
        /// remarks is the last column, value 28. A new column appended after it takes 29 and leaves
        /// every earlier value unchanged, whereas inserting one higher up shifts all later values;
        /// the aliases follow because they are set by name.
        /// </summary>
        [TzDescription("Invoice remarks", TzRequieredState.optional)]
        [TzField("remarks", TzFieldType.String, 0, 255)]
        [TzAnonymizedField]
        remarks,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        /// <summary>
        /// Aliases share their target's integer, so Enum.Parse of ClientID or clientID gives 1 just
        /// like clientFID, and ToString on a value with several names may return any one of them.
        /// </summary>
        ClientID = clientFID,
        clientID = clientFID,
        DueDate = dueDate,
        fldDUEDATE = dueDate,
        ExchangeRate = exchangeRate,
        FreeInvoiceNum = freeInvoiceNum,
        InvoiceDate = invoiceDate,
        /// <summary>
        /// InvoiceFID and InvoiceID both resolve to the key invoiceID (0), not to a separate link
        /// column.
        /// </summary>
        InvoiceFID = invoiceID,
        InvoiceID = invoiceID,
        InvoiceNo = invoiceNum,
        InvoiceNum = invoiceNum,
        InvoiceNumber = invoiceNum,
        party = partyFID,
        PartyFID = partyFID,
        PartyID = partyFID,
        PayMethodFID = payMethodFID,
        payMethodID = payMethodFID,
        PayslipCode = payslipCode,
        payTermID = payTermFID,
        PersonRole = personRoleFID,
        PersonRoleFID = personRoleFID,
        PersonRoleID = personRoleFID,
        TotalAmount = totalAmount,
        fldTOTALAMOUNTFC = totalAmountFC,
        TotalAmountFC = totalAmountFC,
        /// <summary>
        /// Both authorizerUserFID and visaUserFID name the authorizer link (7); AuthorizerFID
        /// further below is a third name for it.
        /// </summary>
        authorizerUserFID = authorizerFID,
        visaUserFID = authorizerFID,
        agencyFID = clientFID,
        CompanyFID = clientFID,
        iInvoiceCy = clientFID,
        invClientCode = clientFID,
        personFID = clientFID,
        TenantFID = clientFID,
        tzinvClientID = clientFID,
        /// <summary>
        /// createDateTime and DateCreated resolve to creationDate (21), and createUserFID resolves
        /// to creatorFID (23).
        /// </summary>
        createDateTime = creationDate,
        DateCreated = creationDate,
        createUserFID = creatorFID,
        invDueDate = dueDate,
        currencyFrnFactor = exchangeRate,
        DocRate = exchangeRate,
        Invc_CurrencyFactor = exchangeRate,
        freeNum = freeInvoiceNum,
        FreeNumber = freeInvoiceNum,
        fTheir = freeInvoiceNum,
        invoiceFreeNum = freeInvoiceNum,
        Attachment = hasDocument,
        hasDMSdoc = hasDocument,
        InvoiceFlag_HasDocument = hasDocument,
        /// <summary>
        /// The ten aliases from Date to tzinvDocDate, including postingDate and DatePost, all
        /// resolve to invoiceDate (13); dueDate has its own set.
        /// </summary>
        Date = invoiceDate,
        Date_ = invoiceDate,
        DatePost = invoiceDate,
        docDat = invoiceDate,
        fldDATE = invoiceDate,
        invInvoiceDate = invoiceDate,
        issueDate = invoiceDate,
        IV13_date = invoiceDate,
        postingDate = invoiceDate,
        tzinvDocDate = invoiceDate,
        /// <summary>
        /// Names that differ only in case, such as GUID, Guid and guid or ID and id, are separate
        /// members in C#; here all of them resolve to invoiceID (0).
        /// </summary>
        fldINVOICEID = invoiceID,
        GID = invoiceID,
        GUID = invoiceID,
        Guid = invoiceID,
        guid = invoiceID,
        ID = invoiceID,
        id = invoiceID,
        invInvoiceFID = invoiceID,
        /// <summary>
        /// Both spellings of TransactionFID resolve to invoiceID, while the balance table declares
        /// its own transactionFID column.
        /// </summary>
        TransactionFID = invoiceID,
        transactionFID = invoiceID,
        TzID = invoiceID,
        tzinvGuid = invoiceID,
        DocNumber = invoiceNum,
        IV08_InvoiceNum = invoiceNum,
        Num = invoiceNum,
        Number = invoiceNum,
        Authorized = isAuthorized,
        invAuthorized = isAuthorized,
        Deleted = isDeleted,
        deleted = isDeleted,
        InvFlag_DeleteFlag = isDeleted,
        IV26_IsDeleted = isDeleted,
        TzIsDeleted = isDeleted,
        changeDateTime = modifyDate,
        TimeModified = modifyDate,
        /// <summary>
        /// CreditorFID and DebitorFID name the same partyFID column; per its description, the role
        /// comes from personRoleFID.
        /// </summary>
        CreditorFID = partyFID,
        DebitorFID = partyFID,
        invYourPersonRoleFID = partyFID,
        IV02_cli_no = partyFID,
        PersonFID = partyFID,
        PersonID = partyFID,
        prePaymentAccountFID = paymentAccountFID,
        IV25_PayMethodFID = payMethodFID,
        ESRRefNo = payslipCode,
        PayRef = payslipCode,
        Reference = payslipCode,
        reference = payslipCode,
        ReferenceNumber = payslipCode,
        PaymentConditionFID = payTermFID,
        payTerms = payTermFID,
        iftPersonRoleFID = personRoleFID,
        invInvoicePersonRoleFID = personRoleFID,
        /// <summary>
        /// Role names such as InvoiceDirection, kind and Type resolve to personRoleFID (3).
        /// </summary>
        InvoiceDirection = personRoleFID,
        InvoiceType = personRoleFID,
        IV03_inv_type = personRoleFID,
        kind = personRoleFID,
        Role = personRoleFID,
        role = personRoleFID,
        Type = personRoleFID,
        TzPersonRole = personRoleFID,
        DescrString = text,
        invoiceText = text,
        /// <summary>
        /// AmountIncVat, docAmt and OriginalAmount resolve to totalAmount (15); FcAmount and
        /// totalFrnAmount below resolve to totalAmountFC (16).
        /// </summary>
        AmountIncVat = totalAmount,
        docAmt = totalAmount,
        invoiceAmount = totalAmount,
        IV15_InvAmount = totalAmount,
        OriginalAmount = totalAmount,
        FcAmount = totalAmountFC,
        invoiceAmountFC = totalAmountFC,
        totalFrnAmount = totalAmountFC,
        changeUserFID = userFID,
        /// <summary>
        /// personID resolves to userFID (22), whereas PersonID above resolves to partyFID (2);
        /// case-sensitive parsing keeps them apart.
        /// </summary>
        personID = userFID,
        UserModified = userFID,
        vatCodeFID = vatFID,
        AuthorizerFID = authorizerFID,
        BARCODE = barCode,
        BarCode = barCode,
        invoiceBarCode = barCode,
        Strichcode = barCode,
        dtDueDate = dueDate,
        DUE_DATE = dueDate,
        /// <summary>
        /// German aliases such as Faelligkeit and FaelligkeitDatum resolve to dueDate (14).
        /// </summary>
        Faelligkeit = dueDate,
        FaelligkeitDatum = dueDate,
        invoiceDueDate = dueDate,
        EXCHANGE_RATE = exchangeRate,
        fcExchangeRate = exchangeRate,
        invoiceExchangeRate = exchangeRate,
        Rate = exchangeRate,
        /// <summary>
        /// WaehrungsKurs and Rate resolve to exchangeRate (17).
        /// </summary>
        WaehrungsKurs = exchangeRate,
        FreieRNrnLNr_BelegNummer = freeInvoiceNum,
        /// <summary>
        /// INVOICE_NUMBER resolves to freeInvoiceNum (9), not to invoiceNum as InvoiceNumber does.
        /// </summary>
        INVOICE_NUMBER = freeInvoiceNum,
        sFreeInvoiceNum = freeInvoiceNum,
        HasDocument = hasDocument,
        HatDMSDokument = hasDocument,
        DdDatum = invoiceDate,
        dtInvoiceDate = invoiceDate,
        Fibudatum = invoiceDate,
        INVOICE_DATE = invoiceDate,
        RNrnBelegDatum = invoiceDate,
        GuidInvoiceID = invoiceID,
        RNrnLNr_RID = invoiceID,
        iInvoiceNum = invoiceNum,
        RNrnLNrnBelegNr = invoiceNum,
        TZ_INVOICE_INVOICE_NUM = invoiceNum,
        IS_APPROVED = isAuthorized,
        IsAuthorized = isAuthorized,
        IstFreigegeben = isAuthorized,
        Geloescht = isDeleted,
        IsDeleted = isDeleted,
        AenderungsDatumZeit = modifyDate,
        ModifyDate = modifyDate,
        invoiceNoRemind = noReminders,
        KeineMahnungErstellen = noReminders,
        NoReminders = noReminders,
        /// <summary>
        /// Adresse resolves to the party link (2), and Kontoverbindung below resolves to
        /// payMethodFID (5).
        /// </summary>
        Adresse = partyFID,
        PARTY_ID = partyFID,
        Kontoverbindung = payMethodFID,
        PAY_METHOD_ID = payMethodFID,
        ECZahlscheinCode = payslipCode,
        /// <summary>
        /// FREIE_KFZ_NUMMER resolves to payslipCode (11), along with the other payslip names.
        /// </summary>
        FREIE_KFZ_NUMMER = payslipCode,
        invoicePayslipCode = payslipCode,
        PaySlipCode = payslipCode,
        sPayslipCode = payslipCode,
        PAY_TERM_ID = payTermFID,
        PayTermFID = payTermFID,
        TermID = payTermFID,
        Zahlungsziel = payTermFID,
        PartyRole = personRoleFID,
        PERSON_ROLE = personRoleFID,
        /// <summary>
        /// Bemerkung, invoiceRemark and Remarks resolve to remarks (28); Buchungstext and docText
        /// below resolve to text (12).
        /// </summary>
        Bemerkung = remarks,
        invoiceRemark = remarks,
        Remarks = remarks,
        REMIND_LEVEL_ID = reminderLevel,
        ReminderLevel = reminderLevel,
        Buchungstext = text,
        docText = text,
        TEXT = text,
        Text = text,
        amount = totalAmount,
        /// <summary>
        /// GesamtBetragFW resolves to totalAmount (15), and GesamtBetragBW resolves to
        /// totalAmountFC (16).
        /// </summary>
        GesamtBetragFW = totalAmount,
        TOTAL_AMOUNT = totalAmount,
        amountFC = totalAmountFC,
        fcTotalAmountFC = totalAmountFC,
        GesamtBetragBW = totalAmountFC,
        TOTAL_AMOUNT_FC = totalAmountFC,
        invoiceVATFID = vatFID,
        VAT_ID = vatFID,
        VatFID = vatFID,
        // Feld der Rolle (Debitor/Kreditor), nach dem die Rechnungsansichten filtern (009 TzReceivablesInvoiceDVManager)
        Receivable = personRoleFID,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Invoice_Cust_Amount = totalAmount,
        Invoice_Cust_ForeignValue = totalAmountFC,
        Invoice_Cust_ID = freeInvoiceNum,
        Invoice_Cust_InvoiceNumber = invoiceNum,
        Invoice_Cust_Description = text,
        Invoice_Cust_InvoiceDate = invoiceDate,
        Invoice_Cust_PaymentDueDate = dueDate,
        /// <summary>
        /// Loc_Wert and Frn_Wert resolve to totalAmount and totalAmountFC, and PosSoll resolves to
        /// personRoleFID (3).
        /// </summary>
        Loc_Wert = totalAmount,
        Frn_Wert = totalAmountFC,
        PosSoll = personRoleFID,
        DdBetrag = totalAmount,
        DdMwStBetrag = totalAmountFC,
        DdSystemBetrag = exchangeRate,
        #endregion
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
        RNrnLNrfw_ID = partyFID,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Rechnung liest (Gesamtbetrag in Buchungs- und Fremdwährung)
        invoiceKeyTotalDuty = totalAmount,
        invoiceTotalCHF = totalAmountFC,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (MWST-Code, Strichcode, Bemerkung)
        inv_VATCurrencyFID = vatFID,
        invBarCode = barCode,
        invRemarks = remarks,
        // Namen, unter denen die Rechnungsmasken (015 TzInvoiceTransactionEditor) die Werte verwenden: Rechnung gelöscht (Kopie/Speichern setzt zurück), als freigegeben gelesen (Freigeber vorwählen)
        BlockInvoice = isDeleted,
        isInvoiceClosed = isDeleted,
        authorizationReqFID = isAuthorized,
        // Namen, unter denen der BizBus-Mapper der Rechnungen (009 InvoiceMapper) die Werte verwendet: Rechnungsnummer des
        // Absenders, Rolle (2 = Debitor)
        JournalAccountCode = freeInvoiceNum,
        /// <summary>
        /// By value, JournalAccountCode is 9 (freeInvoiceNum) and BooleanPrint is 3
        /// (personRoleFID).
        /// </summary>
        BooleanPrint = personRoleFID,
    }
}
