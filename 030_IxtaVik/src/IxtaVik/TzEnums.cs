namespace IxtaVik {
    
    
    #region TzTemplateClientFilter

    /// <summary>
    /// This enum is used as filter for GetTemplateClientTable function. 
    /// </summary>
    [TzSetupTableAttribute(TzTable.TemplateClient)]
    public enum TzTemplateClientFilter {
        
        /// <summary>
        /// Template client short name
        /// </summary>
        [TzFieldAttribute("code", TzFieldType.String, 0, 10)]
        code,
        
        /// <summary>
        /// Template client full name
        /// </summary>
        [TzFieldAttribute("name", TzFieldType.String, 1, 100)]
        name,
        
        /// <summary>
        /// Template client GUID
        /// </summary>
        [TzFieldAttribute("clientGUID", TzFieldType.Guid)]
        clientGUID,
        
        /// <summary>
        /// Template client fiscal year from
        /// </summary>
        [TzFieldAttribute("fiscalYearFrom", TzFieldType.Date)]
        fiscalYearFrom,
        
        /// <summary>
        /// Template client fiscal year until
        /// </summary>
        [TzFieldAttribute("fiscalYearUntil", TzFieldType.Date)]
        fiscalYearUntil,
        
        /// <summary>
        /// Whether the client is imported from Central Database or not.
        /// </summary>
        [TzFieldAttribute("isDBClient", TzFieldType.False)]
        isDBClient,
        
        /// <summary>
        /// Serialized TzClient object of the client
        /// </summary>
        [TzFieldAttribute("xmlClient", TzFieldType.String)]
        xmlClient,
        
        /// <summary>
        /// Central Database identifier
        /// </summary>
        [TzFieldAttribute("dbID", TzFieldType.String)]
        db,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        clientCode = code,
        clientName = name,
        dataXML = xmlClient,
        fiscalPeriodFrom = fiscalYearFrom,
        fiscalPeriodTo = fiscalYearUntil,
        tmplGUID = clientGUID,
        #endregion
    }
    #endregion

    #region TzTemplateFilter

    /// <summary>
    /// This enum is used as filter for the tables for transaction templates.
    /// </summary>
    [TzSetupTableAttribute(TzTable.Template)]
    public enum TzTemplateFilter {
        
        /// <summary>
        /// Unique identifier.
        /// </summary>
        [TzFieldAttribute("templateID", TzFieldType.Guid)]
        templateID,
        
        /// <summary>
        /// Template transaction type 
        /// </summary>
        [TzFieldAttribute("transactionTypeFID", TzFieldType.Integer1m)]
        [TzCoincedenceFieldAttribute()]
        transactionTypeFID,
        
        /// <summary>
        /// Link to template client
        /// </summary>
        [TzFieldAttribute("clientFID", TzFieldType.Integer1m)]
        [TzCoincedenceFieldAttribute()]
        [TzJoinAttribute(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,
        
        /// <summary>
        /// Template short name.
        /// </summary>
        [TzFieldAttribute("code", TzFieldType.String, 1, 22)]
        [TzCoincedenceFieldAttribute()]
        code,
        
        /// <summary>
        /// Template full name.
        /// </summary>
        [TzFieldAttribute("description", TzFieldType.String, 0, 128)]
        description,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = templateID,
        Name = description,
        ClientFID = clientFID,
        Description = description,
        Code = code,
        TransactionTypeFID = transactionTypeFID,
        EditorTypeFID = transactionTypeFID,
        #endregion

        #region Aliasnamen (015 TzTemplateManager)
        IndexID = templateID,
        EditorID = transactionTypeFID,
        #endregion
        // Namen der Buchungsvorlagen (015 TzFormTemplate): Art der Maske der Vorlage
        transactionEditorType = transactionTypeFID,
    }
    #endregion

    #region TzTemplateRecordFilter

    /// <summary>
    /// This enum is used as filter for the tables for transaction template records.
    /// </summary>
    [TzSetupTableAttribute(TzTable.TemplateRecord)]
    public enum TzTemplateRecordFilter {
        
        /// <summary>
        /// Template record unique identifier.
        /// </summary>
        [TzFieldAttribute("templateRecordID", TzFieldType.Guid)]
        templateRecordID,
        
        /// <summary>
        /// Link to template.
        /// </summary>
        [TzFieldAttribute("templateFID", TzFieldType.Guid)]
        [TzJoinAttribute(TzTemplateFilter.templateID, TzRemoveConstraint.Auto)]
        [TzExportFieldAttribute(TzExportFieldKind.AlwaysExportable)]
        [TzCoincedenceFieldAttribute()]
        templateFID,
        
        /// <summary>
        /// Session index which determines html tag like &lt;div id="cSession1"&gt;&lt;/div&gt; where template items belongs to. 
        /// </summary>
        [TzFieldAttribute("sessionIndex", TzFieldType.Integer1m)]
        sessionIndex,
        
        /// <summary>
        /// Order ID determines the order in which template items have to process. 
        /// </summary>
        [TzFieldAttribute("orderID", TzFieldType.Integer1m)]
        [TzCoincedenceFieldAttribute()]
        orderID,
        
        /// <summary>
        /// Control ID determines the html control (checkbox, edit, combobox) for those the template record is referred. See enum TzTemplateControls.  
        /// </summary>
        [TzFieldAttribute("controlID", TzFieldType.Integer1m)]
        controlID,
        
        /// <summary>
        /// A string which depends on control type. Could be html string or any data. 
        /// </summary>
        [TzFieldAttribute("controlValue", TzFieldType.String, 1, 128)]
        controlValue,
        
        /// <summary>
        /// The action ID decribes what should be done with the line or column where the template record belongs to. 
        /// </summary>
        [TzFieldAttribute("actionID", TzFieldType.Integer1m)]
        actionID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        TemplateFID = templateFID,
        OrderID = orderID,
        #endregion
    }
    #endregion

    #region TzTemplateRecordFrnFilter

    /// <summary>
    /// This enum defines foreign fields for TzTemplateRecordFilter
    /// </summary>
    [TzSetupTableAttribute(TzTable.TemplateRecord, true)]
    public enum TzTemplateRecordFrnFilter {
        
        /// <summary>
        /// Template client, forein key
        /// </summary>
        [TzReferenceAttribute("clientFID", TzTemplateRecordFilter.templateFID,
         TzTemplateFilter.clientFID)]
        clientFID,
        
        /// <summary>
        /// Template transaction type, foreign key
        /// </summary>
        [TzReferenceAttribute("tempalteTypeFID", TzTemplateRecordFilter.templateFID,
         TzTemplateFilter.transactionTypeFID)]
        tempalteTypeFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        TransactionTypeFID = tempalteTypeFID,
        #endregion
    }
    #endregion

    #region TzTemplateSettingsFilter

    /// <summary>
    /// The filter for TzTemplateSettings table. 
    /// </summary>
    [TzSetupTableAttribute(TzTable.TemplateSettings)]
    public enum TzTemplateSettingsFilter {
        
        /// <summary>
        /// TzTemplateSettings unique identifier. 
        /// </summary>
        [TzFieldAttribute("templateSettingsID", TzFieldType.Guid)]
        templateSettingsID,
        
        /// <summary>
        /// Finds templates of the particular user. 
        /// </summary>
        [TzFieldAttribute("userFID", TzFieldType.Integer1m)]
        [TzJoinAttribute(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
        userFID,
        
        /// <summary>
        /// Template client. 
        /// </summary>
        [TzFieldAttribute("clientFID", TzFieldType.Integer1m)]
        [TzCoincedenceFieldAttribute()]
        [TzJoinAttribute(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,
        
        /// <summary>
        /// Template type. 
        /// </summary>
        [TzFieldAttribute("typeFID", TzFieldType.Integer0)]
        typeFID,
        
        /// <summary>
        /// Template short name. 
        /// </summary>
        [TzFieldAttribute("name", TzFieldType.String, 1, 128)]
        [TzCoincedenceFieldAttribute()]
        name,
        
        /// <summary>
        /// Sort information. Key value pairs, newline separated. The key is the Obbenix Class name, the value is a boolean flag that indicates, if the field is sortable. 
        /// </summary>
        [TzFieldAttribute("body", TzFieldType.String)]
        body,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        Name = name,
        OwnerFID = userFID,
        RowGUID = templateSettingsID,
        Data = body,
        SettingsType = typeFID,
        settingsXML = body,
        UserFID = userFID,
        templateName = name,
        Settings = body,
        Type = typeFID,
        templateType = typeFID,
        type = typeFID,
        FormatName = name,
        KeyName = name,
        #endregion

        // Vorlagen-Reparatur (015)
        ClientID = clientFID,
        // Name, unter dem die Beam-Einstellungen (015 TzFormBeamSettings) den Inhalt der Vorlage schreiben
        Body = body,
    }
    #endregion

    #region TzTestTable1Filter

    [TzSetupTableAttribute(TzTable.TestTable1)]
    public enum TzTestTable1Filter {
        
        [TzFieldAttribute("testTable1ID", TzFieldType.Integer1m)]
        testTable1ID,
        
        [TzFieldAttribute("clientFID", TzFieldType.Integer1m)]
        clientFID,
        
        [TzFieldAttribute("settingsField1", TzFieldType.String)]
        [IxtaVik.Encryption.EncryptedField(TzTestTable1Filter.clientFID)]
        settingsField1,
        
        [TzFieldAttribute("settingsField2", TzFieldType.String)]
        [IxtaVik.Encryption.EncryptedField(TzTestTable1Filter.clientFID)]
        settingsField2,
    }
    #endregion

    #region TzTestTable2Filter

    [TzSetupTableAttribute(TzTable.TestTable2)]
    public enum TzTestTable2Filter {
        
        [TzFieldAttribute("testTable2ID", TzFieldType.Integer1m)]
        testTable2ID,
        
        [TzFieldAttribute("clientFID", TzFieldType.Integer1m)]
        clientFID,
        
        [TzFieldAttribute("settingsField1", TzFieldType.String)]
        [IxtaVik.Encryption.EncryptedField(TzTestTable2Filter.clientFID)]
        settingsField1,
        
        [TzFieldAttribute("settingsField2", TzFieldType.String)]
        [IxtaVik.Encryption.EncryptedField(TzTestTable2Filter.clientFID)]
        settingsField2,
    }
    #endregion

    #region TzTransactionEditorType

    /// <summary>
    /// This enum determines certain transaction editor modal window types. 
    /// </summary>
    public enum TzTransactionEditorType {
        None = 0,
        SimpleTransaction = 1,
        CompoundTransaction = 2,
        MoneyTransaction = 3,
        SalesInvoice = 4,
        PurchaseInvoice = 5,
        DebitNote = 6,
        CreditNote = 7,
        DebtorPayment = 8,
        CreditorPayment = 9,
        DebtorPaymentRun = 10,
        CreditorPaymentRun = 11,
        PaymentESR = 12,
        DebtorPrepayment = 13,
        CreditorPrepayment = 14,
        RecurrentTransaction = 15,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        OnDebitSlip = DebitNote,
        OnCreditSlip = CreditNote,
        PaymentTransferDebtor = DebtorPayment,
        PaymentTransferCreditor = CreditorPayment,
        // Namen, unter denen das Hauptfenster und die Navigationsseiten (015) die Buchungsformulare öffnen
        Default = None,
        Order = None,
        Header = None,
        General = SimpleTransaction,
        GeneralFree = SimpleTransaction,
        Ledger = SimpleTransaction,
        GeneralScheme = CompoundTransaction,
        DataCapture = CompoundTransaction,
        Cashbook = MoneyTransaction,
        TransactionEditorMoney = MoneyTransaction,
        DebtorInvoice = SalesInvoice,
        ReceivablesInvoice = SalesInvoice,
        CreditorInvoice = PurchaseInvoice,
        PayablesInvoice = PurchaseInvoice,
        DebtorCreditNote = CreditNote,
        CreditorCreditNote = DebitNote,
        DebtorManualPayment = DebtorPayment,
        ReceivablesManualPayment = DebtorPayment,
        CreditorManualPayment = CreditorPayment,
        PayablesManualPayment = CreditorPayment,
        ReceivablesPaymentRunWithPayment = DebtorPaymentRun,
        PayablesPaymentRunWithPayment = CreditorPaymentRun,
        DebtorBESR = PaymentESR,
        ReceivablesESRPaymentRunWithPayment = PaymentESR,
        ReceivablesPrepayment = DebtorPrepayment,
        PayablesPrepayment = CreditorPrepayment,
        // Namen der Buchungsmasken (015): Wechsel der einfachen zur Sammelbuchung
        Simple = SimpleTransaction,
        Compound = CompoundTransaction,
        // Namen der Zahlungsmasken (015): die Rechnung der Partei öffnen (Debitor: Verkauf, Kreditor: Einkauf)
        Unknown = None,
        Debtor = SalesInvoice,
        Creditor = PurchaseInvoice,
        // Namen der Zahlungs- und Abgleichsmasken (015 ReconciliationManager, TzFormReconcilationPaymentRun, ReconciliationGrid, Zahlungsläufe, Daueraufträge): Rechnung Einkauf/Verkauf, Zahlung Kreditor/Debitor, Zahlungslauf, ESR
        StandardTransaction = SimpleTransaction,
        CollectiveTransaction = CompoundTransaction,
        IncomingInvoice = PurchaseInvoice,
        OutgoingInvoice = SalesInvoice,
        OutgoingCreditNote = CreditNote,
        OutgoingPayment = CreditorPayment,
        IncomingPayment = DebtorPayment,
        ForeignPaymentSent = CreditorPaymentRun,
        ForeignPaymentReceived = DebtorPaymentRun,
        SalaryAccountEntry = PaymentESR,
        Payment = DebtorPaymentRun,
        SalesTransaction = SalesInvoice,
        PurchaseTransaction = PurchaseInvoice,
        SalesPayment = DebtorPayment,
        PurchasePayment = CreditorPayment,
        Receivables_Run = DebtorPaymentRun,
        DEBTOR_PAYMENTRUN = DebtorPaymentRun,
        CREDITOR_PAYMENTRUN = CreditorPaymentRun,
        InvoiceFakturaBezDPH = SalesInvoice,
        InvoiceProdejSluzBezDPH = PurchaseInvoice,

        // Debitoren-Listen (015)
        receivableInvoice = SalesInvoice,
        receivablePayment = DebtorPayment,
        receivablePrepayment = DebtorPrepayment,

        // Konsolidierung (015): in die Hauptbuch-Ansicht wechseln
        HaveDebitCredit = SimpleTransaction,
        // Namen der Buchungsvorlagen (015 TzFormTemplate): Kassenbuch
        Money = MoneyTransaction,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType)
        gridTransaction = SimpleTransaction,
        gridMultidimensional = CompoundTransaction,
        moneyTransaction = MoneyTransaction,
        invoice = SalesInvoice,
        invoice_sales_prepayment = DebtorPrepayment,
        manualPaymentOneToOne = DebtorPayment,
        eBankingOtherPaymentRun = DebtorPaymentRun,
        creditCardPayment = PaymentESR,
        bill = PurchaseInvoice,
        bill_purchase_prepayment = CreditorPrepayment,
        manualBillPaymentOneToOne = CreditorPayment,
        eBankingBillPaymentRun = CreditorPaymentRun,
        recurrentTransaction = RecurrentTransaction,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (VCInvoice: Einkaufsrechnungen mit Freigabe)
        VCInvoice = PurchaseInvoice,
        VCReceiptRefund = CreditorPayment,
        VCPaymentRefund = DebtorPayment,
        PAYABLE_INVOICES = PurchaseInvoice,
        SUPPLIER_PREPAYMENT = CreditorPrepayment,
        PAYMENT_T = CreditorPaymentRun,
        Invoice_Creditor = PurchaseInvoice,
        Invoice_Debtor = SalesInvoice,
        FinIncomingInvoice = PurchaseInvoice,
        FinIncomingCashPayment = DebtorPayment,
        FinOutgoingCashPayment = CreditorPayment,
        FinIncomingBankSettlement = DebtorPaymentRun,
        FinOutgoingBankSettlement = CreditorPaymentRun,
        FinIncomingCreditCardPayment = PaymentESR,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Zahlung der Rechnung öffnen)
        CustomerPayment = DebtorPayment,
        SupplierPayment = CreditorPayment,
        // Namen der Kostenstellen-Auszüge (015 TzGridCCStatement): einfache Buchung, Sammelbuchung (Aufwand auf Kostenstellen), Einkaufsrechnung
        Generic = SimpleTransaction,
        Expenses = CompoundTransaction,
        Purchase = PurchaseInvoice,
    }
    #endregion

    #region TzTransactionFilter

    /// <summary>
    /// This enum defines fields for the accounting transaction object. 
    /// </summary>
    [TzSetupTableAttribute(TzTable.Transaction)]
    public enum TzTransactionFilter {
        
        /// <summary>
        /// Transaction unique identifier. 
        /// </summary>
        [TzDescriptionAttribute("Transaction unique identifier", TzRequieredState.requiered)]
        [TzFieldAttribute("transactionID", TzFieldType.Guid)]
        [TzJoinAttribute(TzInvoiceFilter.invoiceID, TzPaymentFilter.paymentID, TzPaymentRunFilter.paymentRunID)]
        transactionID,
        
        /// <summary>
        /// Link to fiscal year
        /// </summary>
        [TzDescriptionAttribute("Link to fiscal year", TzRequieredState.optional)]
        [TzFieldAttribute("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoinAttribute(TzFiscalYearFilter.fiscalYearID)]
        [TzExportFieldAttribute(TzExportFieldKind.AutoExportable)]
        fiscalYearFID,
        
        /// <summary>
        /// Type of transaction(Simple = 1, Compound = 2, Invoice = 3, Payment = 4)
        /// </summary>
        [TzDescriptionAttribute("Type of transaction(Simple = 1, Compound = 2, Invoice = 3, Payment = 4)", TzRequieredState.requiered)]
        [TzFieldAttribute("transactionTypeFID", TzFieldType.Integer0)]
        transactionTypeFID,
        
        /// <summary>
        /// Link to user which edit transaction last time
        /// </summary>
        [TzDescriptionAttribute("Link to user which edit transaction last time", TzRequieredState.optional)]
        [TzFieldAttribute("userFID", TzFieldType.Integer1m)]
        [TzJoinAttribute(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        [TzTransactionUserValidationInfoAttribute()]
        userFID,
        
        /// <summary>
        /// Link to user which created transaction
        /// </summary>
        [TzDescriptionAttribute("Link to user which created transaction", TzRequieredState.optional)]
        [TzFieldAttribute("creatorFID", TzFieldType.Integer1m)]
        [TzJoinAttribute(TzUserAccountFilter.userID, "Creator", TzRemoveConstraint.Resolve)]
        [TzTransactionUserValidationInfoAttribute()]
        creatorFID,
        
        /// <summary>
        /// Transaction document number
        /// </summary>
        [TzDescriptionAttribute("Transaction document number", TzRequieredState.requiered)]
        [TzLocalizationAttribute(34601, "Doc#")]
        [TzFieldAttribute("docNum", TzFieldType.Integer1m)]
        docNum,
        
        /// <summary>
        /// Transaction Document Type
        /// </summary>
        [TzDescriptionAttribute("Transaction Document Type", TzRequieredState.optional)]
        [TzFieldAttribute("docType", TzFieldType.String, 0, 2)]
        docType,
        
        /// <summary>
        /// Date of transaction
        /// </summary>
        [TzDescriptionAttribute("Date of transaction", TzRequieredState.requiered)]
        [TzFieldAttribute("docDate", TzFieldType.Date)]
        [TzXmlDateReplaceFieldAttribute(TzTransactionFilter.docDate)]
        [TzLocalizationAttribute(34602, "Doc. date")]
        docDate,
        
        /// <summary>
        /// Date of last transaction modifying
        /// </summary>
        [TzDescriptionAttribute("Date of last transaction modifying", TzRequieredState.optional)]
        [TzFieldAttribute("modifyDate", TzFieldType.DateTime)]
        [TzDateFieldIncreaseAttribute(false)]
        modifyDate,
        
        /// <summary>
        /// Date of transaction creation
        /// </summary>
        [TzDescriptionAttribute("Date of transaction creation", TzRequieredState.optional)]
        [TzFieldAttribute("creationDate", TzFieldType.DateTime)]
        [TzDateFieldIncreaseAttribute(false)]
        creationDate,
        
        /// <summary>
        /// Shows is transaction confirmed (true = 1) Used for Payment Run 
        /// </summary>
        [TzDescriptionAttribute("Shows is transaction confirmed (true = 1) Used for Payment Run", TzRequieredState.optional)]
        [TzFieldAttribute("isConfirmed", TzFieldType.True)]
        isConfirmed,
        
        /// <summary>
        /// Shows is transaction deleted (true = 1) or modified
        /// </summary>
        [TzDescriptionAttribute("Shows is transaction deleted (true = 1) or modified", TzRequieredState.optional)]
        [TzFieldAttribute("isDeleted", TzFieldType.False)]
        isDeleted,
        
        /// <summary>
        /// Transaction barcode
        /// </summary>
        [TzDescriptionAttribute("Transaction barcode", TzRequieredState.optional)]
        [TzFieldAttribute("barCode", TzFieldType.String, 0, 64)]
        [TzAnonymizedFieldAttribute()]
        [TzLocalizationAttribute(46571, "Bar Code")]
        barCode,
        
        /// <summary>
        /// Whether transaction is linked to document in DMS
        /// </summary>
        [TzDescriptionAttribute("Whether transaction is linked to document in DMS", TzRequieredState.optional)]
        [TzFieldAttribute("hasDocument", TzFieldType.False)]
        hasDocument,
        
        /// <summary>
        /// RawId from camt file or other sources 
        /// </summary>
        [TzDescriptionAttribute("RawId from camt file or other sources", TzRequieredState.requiered)]
        [TzFieldAttribute("rawId", TzFieldType.String, 0, 32)]
        rawId,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        TZ_IVOU_BARCODE = barCode,
        CreationDate = creationDate,
        dateOfCreation = creationDate,
        rawEntryDate = creationDate,
        TimeCreated = creationDate,
        tr08_FirstModifyDate = creationDate,
        TZ_IVOU_CREATDATE = creationDate,
        tr03_AuthorOfKind = creatorFID,
        Date = docDate,
        date = docDate,
        DocDate = docDate,
        DocumentDate = docDate,
        postingDate = docDate,
        tr07_DocDate = docDate,
        TransactionDate = docDate,
        transactionDate = docDate,
        transactionDateTime = docDate,
        txDocDate = docDate,
        TZ_IVOU_DATE = docDate,
        DocNum = docNum,
        DocNumber = docNum,
        fldDOCUMENTNUMBER = docNum,
        Number = docNum,
        tr05_DocNum = docNum,
        transactionNum = docNum,
        TZ_IVOU_NUM = docNum,
        TZ_IVOU_IDTYPE = docType,
        FiscalYear = fiscalYearFID,
        FiscalYearFID = fiscalYearFID,
        fiscalYearID = fiscalYearFID,
        fldFISCALYEARstFID = fiscalYearFID,
        FYID = fiscalYearFID,
        tr01_FiscalYearFID = fiscalYearFID,
        hasDMSdoc = hasDocument,
        HasDocument = hasDocument,
        TZ_IVOU_DOCUMENT = hasDocument,
        Confirmed = isConfirmed,
        TZ_IVOU_ICONFIRM = isConfirmed,
        deleted = isDeleted,
        Flag_DeleteFlag = isDeleted,
        HasBeenDeleted = isDeleted,
        tr11_IsDeleted = isDeleted,
        TZ_IVOU_IDELETE = isDeleted,
        TzIsDeleted = isDeleted,
        WasDeleted = isDeleted,
        TimeModified = modifyDate,
        tr09_LastModifyDate = modifyDate,
        TZ_IVOU_MODIFYDATE = modifyDate,
        AID = transactionID,
        GUID = transactionID,
        Guid = transactionID,
        guid = transactionID,
        ID = transactionID,
        Tran_ID = transactionID,
        TransactionID = transactionID,
        TZ_IVOU_GUID = transactionID,
        tzaGuid = transactionID,
        TzID = transactionID,
        BookType = transactionTypeFID,
        FIDTransactionTypeID = transactionTypeFID,
        tr02_TrType = transactionTypeFID,
        TransactionType = transactionTypeFID,
        TransactionTypeFID = transactionTypeFID,
        Type = transactionTypeFID,
        TZ_IVOU_TYPE = transactionTypeFID,
        ChangeUser = userFID,
        tr04_AuthorOfLastModify = userFID,
        UserModified = userFID,
        BARCODE = barCode,
        BarCode = barCode,
        Transaction_BarCode = barCode,
        CreateDate = creationDate,
        BelegDatum = docDate,
        DOC_DATE = docDate,
        dtDocDate = docDate,
        PaymentTransactionDate = docDate,
        PostingDate = docDate,
        Transaction_DocumentDate = docDate,
        BelegNr = docNum,
        DOC_NUM = docNum,
        DocNr = docNum,
        docText = docNum,
        iDocNum = docNum,
        Transaction_Number = docNum,
        DocType = docType,
        sDocType = docType,
        Transaction_DocumentType = docType,
        FISCAL_YEAR_ID = fiscalYearFID,
        Approved = isConfirmed,
        Committed = isConfirmed,
        IS_CONFIRMED = isConfirmed,
        RawId = rawId,
        PostingID = docNum,
        BelegTyp = transactionTypeFID,
        Transaction_Type = transactionTypeFID,
        transactionType = transactionTypeFID,
        transType = transactionTypeFID,
        tTransactionType = transactionTypeFID,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        ValueDate = docDate,
        #endregion
        // Buchung bestätigt (gebucht) in der Zahlung aus dem Auszug (015 TzFormReconcilationPaymentRun)
        isPosted = isConfirmed,
        // Namen der Rückbuchungen (015 TzFormBackPostingsCF): Belegart
        DocGroup = docType,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Belegart, Belegdatum, Art, bestätigt)
        descriptionCode = docType,
        dateCompletion = docDate,
        trn_Type = transactionTypeFID,
        trn_IsClosed = isConfirmed,
        // Konsolidierungslauf (009 TransactionSQL_consolidation.Generate.cs): Beleg abgeschlossen (gebucht)
        state = isConfirmed,
        // BizBus-Mapper der Rechnungen (009 InvoiceMapper): Art des Belegs (3 = Rechnung)
        BooleanSplitDebitCredit = transactionTypeFID,
    }
    #endregion

    #region TzTransactionFrnFilter

    /// <summary>
    /// This enum defines foreign fields for TzTransaction table.
    /// </summary>
    [TzSetupTableAttribute(TzTable.Transaction, true)]
    public enum TzTransactionFrnFilter {
        
        /// <summary>
        /// Link to client
        /// </summary>
        [TzReferenceAttribute("clientFID", TzTransactionFilter.fiscalYearFID,
         TzFiscalYearFilter.clientFID)]
        clientFID,
        
        /// <summary>
        /// Client name
        /// </summary>
        [TzReferenceAttribute("clientName", TzTransactionFilter.fiscalYearFID,
         TzFiscalYearFrnFilter.clientName)]
        clientName,
        
        /// <summary>
        /// Fiscal year name
        /// </summary>
        [TzReferenceAttribute("fiscalYearName", TzTransactionFilter.fiscalYearFID,
         TzFiscalYearFilter.name)]
        fiscalYearName,
        
        /// <summary>
        /// Name of user, which modified transaction
        /// </summary>
        [TzDescriptionAttribute("Name of linked user", TzRequieredState.optional)]
        [TzReferenceAttribute("userName", TzTransactionFilter.userFID,
         TzUserAccountFilter.name)]
        [TzValidationFieldAttribute()]
        userName,
        
        /// <summary>
        /// Name of user, which created transaction
        /// </summary>
        [TzDescriptionAttribute("Name of user who created transaction", TzRequieredState.optional)]
        [TzReferenceAttribute("creatorName", TzTransactionFilter.creatorFID,
         TzUserAccountFilter.name)]
        [TzValidationFieldAttribute()]
        creatorName,
        
        /// <summary>
        /// Document number range which is used by Import of electronic invoice, e-Invoice.
        /// </summary>
        [TzReferenceAttribute("numRangeFID", TzTransactionFilter.fiscalYearFID,
         TzFiscalYearFilter.defDocumentNumberFID)]
        numRangeFID,
        
        /// <summary>
        /// Invoice number
        /// </summary>
        [TzReferenceAttribute("invoiceNum", TzTransactionFilter.transactionID,
         TzInvoiceFilter.invoiceNum)]
        invoiceNum,
        
        /// <summary>
        /// Shows invoice Number, which was filled by accountmant
        /// </summary>
        [TzReferenceAttribute("freeInvoiceNum", TzTransactionFilter.transactionID,
         TzInvoiceFilter.freeInvoiceNum)]
        freeInvoiceNum,
        [TzReferenceAttribute("personRoleFID", TzTransactionFilter.transactionID,
         TzInvoiceFilter.personRoleFID)]
        personRoleFID,
        
        /// <summary>
        /// This virtual field is used by the client side to find out, whether the transaction has any document linked to or not. 
        /// </summary>
        [TzFieldAttribute("hasAnyDocument", TzFieldType.False,
         TzCriteriaFilter.transaction_HasAnyDocument)]
        hasAnyDocument,
        
        /// <summary>
        /// Virtual just for sorting for DMS lookup 
        /// </summary>
        [TzFieldAttribute("anyBarcode", TzFieldType.String,
         TzCriteriaFilter.transaction_AnyBarcode)]
        anyBarcode,
        
        /// <summary>
        /// Virtual field to indicate Back Posting 
        /// </summary>
        [TzFieldAttribute("hasBackPosting", TzFieldType.False, 
         TzCriteriaFilter.transaction_hasBackPosting)]
        hasBackPosting,
        
        /// <summary>
        /// Transaction editors fille that determines the type of the editor. 
        /// </summary>
        [TzFieldAttribute("transactionEditorTypeFID", TzFieldType.Integer0, false)]
        transactionEditorTypeFID,
        
        /// <summary>
        /// Transaction payment types (bank, cash, post). 
        /// </summary>
        [TzFieldAttribute("paymentTransactionTypeFID", TzFieldType.Integer0, false)]
        paymentTransactionTypeFID,
        
        /// <summary>
        /// Warning all editors set, if document date is invalid. 
        /// </summary>
        [TzFieldAttribute("warningDocDate", TzFieldType.True, false)]
        warningDocDate,
        
        /// <summary>
        /// Warning all editors set, if the document number is invalid. 
        /// </summary>
        [TzFieldAttribute("warningDocNum", TzFieldType.True, false)]
        warningDocNum,
        
        /// <summary>
        /// Warning indicates that the fiscal year is already closed and user is allowed to enter transactions in the close fiscal year. 
        /// </summary>
        [TzFieldAttribute("warningDocNumLess", TzFieldType.True, false)]
        warningDocNumLess,
        
        /// <summary>
        /// Error indiates that muber zero is not allowed for amounts. 
        /// </summary>
        [TzFieldAttribute("errorZeroPosting", TzFieldType.False, false)]
        errorZeroPosting,
        
        /// <summary>
        /// Will indicate if Contra Account will be set automatically or we should show a statement 
        /// </summary>
        [TzFieldAttribute("autoSetContraAccount", TzFieldType.True, false)]
        autoSetContraAccount,
        
        /// <summary>
        /// Shows original number of transaction
        /// </summary>
        [TzFieldAttribute("originalNum", TzFieldType.Integer1m, false)]
        [TzLocalizationAttribute(150334, "Original Doc#")]
        originalNum,
        
        [TzFieldAttribute("withAdditionalData", TzFieldType.False, false)]
        withAdditionalData,
        
        /// <summary>
        /// Report used for transaction layout
        /// </summary>
        [TzFieldAttribute("reportFID", TzFieldType.Guid, false)]
        reportFID,
        
        /// <summary>
        /// Switches whether Automatically find VAT code and rate for transaction or not
        /// </summary>
        [TzFieldAttribute("vatAutoDefault", TzFieldType.True, false)]
        vatAutoDefault,
        
        /// <summary>
        /// Amount of transaction in base currency. Virtual
        /// </summary>
        [TzFieldAttribute("amount", TzFieldType.Decimal0, false)]
        amount,
        
        /// <summary>
        /// Amount of transaction in foreign currency. Virtual
        /// </summary>
        [TzFieldAttribute("fcAmount", TzFieldType.Decimal0, false)]
        fcAmount,
        
        /// <summary>
        /// Indicates changing Currencies
        /// </summary>
        [TzFieldAttribute("exchangeRate", TzFieldType.Decimal1, false)]
        exchangeRate,
        
        /// <summary>
        /// Account number of debit account. Virtual
        /// </summary>
        [TzFieldAttribute("debitAccount", TzFieldType.String, false)]
        debitAccount,
        
        /// <summary>
        /// Account number of credit account. Virtual
        /// </summary>
        [TzFieldAttribute("creditAccount", TzFieldType.String, false)]
        creditAccount,
        
        /// <summary>
        /// VAT code of transaction. Virtual 
        /// </summary>
        [TzFieldAttribute("vatCode", TzFieldType.String, false)]
        vatCode,
        
        /// <summary>
        /// VAT Rate of transaction. 
        /// </summary>
        [TzFieldAttribute("vatRate", TzFieldType.Decimal0, false)]
        vatRate,
        
        /// <summary>
        /// Text of transaction. Virtual 
        /// </summary>
        [TzFieldAttribute("text", TzFieldType.String, false)]
        text,
        
        /// <summary>
        /// Free code of transaction. Virtual
        /// </summary>
        [TzFieldAttribute("freeCode", TzFieldType.String, false)]
        freeCode,
        
        /// <summary>
        /// Document of transaction, if any link to document. Virual 
        /// </summary>
        [TzFieldAttribute("document", TzFieldType.String, false)]
        document,
        
        /// <summary>
        /// Flag that indicated, if financial year is closed. Virtual
        /// </summary>
        [TzFieldAttribute("isClosedFY", TzFieldType.False, false)]
        isClosedFY,
        
        /// <summary>
        /// Shows if the transaction Editor can allow closedFY being entered. 
        /// Depends on  cloased FY flag and close date.
        /// </summary>
        [TzFieldAttribute("allowBookClosedFY", TzFieldType.False, false)]
        allowBookClosedFY,
        
        /// <summary>
        /// Shows whether the logged in user has rights to change closed FY.
        /// </summary>
        [TzFieldAttribute("hasFYRights", TzFieldType.False, false)]
        hasFYRights,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Amount = amount,
        businessKindFID = clientFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        OwningClientFID = clientFID,
        owningClientID = clientFID,
        personFID = clientFID,
        User = clientFID,
        Fiye_Name = fiscalYearName,
        FRN_tr06_DocNum = invoiceNum,
        FRN_tr15_IsClosed = isClosedFY,
        NumRangeFID = numRangeFID,
        NumRangeFID_Frn = numRangeFID,
        PaymentTransactionType = paymentTransactionTypeFID,
        personRole = personRoleFID,
        creatingReportFID = reportFID,
        ReportProcFID = reportFID,
        EditorTypeFID = transactionEditorTypeFID,
        transactionTypeEditorFID = transactionEditorTypeFID,
        j73tabUserName = userName,
        modifyUserName = userName,
        WarningDocDate = warningDocDate,
        PostPaymentDrawUp = withAdditionalData,
        dmsFileInfo = document,
        CreditAccount = creditAccount,
        DebitAccount = debitAccount,
        ExchangeRate = exchangeRate,
        FcAmount = fcAmount,
        FreeCode = freeCode,
        CounterID = numRangeFID,
        GuidNumRangeFID = numRangeFID,
        NumRangeID = numRangeFID,
        Transaction_NumRangeFID = numRangeFID,
        Text = text,
        EditorEinstellung_ID = transactionEditorTypeFID,
        editorType = transactionEditorTypeFID,
        VatCode = vatCode,
        VatRate = vatRate,
        // Buchungsmaske der Saldobuchung (015 ReconciliationManager)
        SK_transType = transactionEditorTypeFID,
        // Namen der Rückbuchungen (015 TzFormBackPostings): Buchen im abgeschlossenen Geschäftsjahr erlaubt
        AllowEdit = allowBookClosedFY,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Nummernkreis des Belegs)
        lastNumRangeID = numRangeFID,
        // Kennzeichen der Quellbuchung, das die Zahlung aus dem Abgleich (015 TzFormReconcilationPaymentRun) mitschickt; keine Spalte
        [TzFieldAttribute("srcTransType", TzFieldType.False, false)]
        srcTransType = hasFYRights + 1,
    }
    #endregion

    #region TzTransactionLinkFilter

    /// <summary>
    /// This enum defines fields for the Transaction Link object. 
    /// Transaction Link object is used, when the transaction is linked to another transaction (think of payment).
    /// </summary>
    [TzSetupTableAttribute(TzTable.TransactionLink)]
    public enum TzTransactionLinkFilter {
        
        /// <summary>
        /// Transaction link unique identifier. 
        /// </summary>
        [TzDescriptionAttribute("Transaction link unique identifier", TzRequieredState.requiered)]
        [TzFieldAttribute("transactionLinkID", TzFieldType.Guid)]
        transactionLinkID,
        
        /// <summary>
        /// Link to origin transaction 
        /// </summary>
        [TzDescriptionAttribute("Link to origin transaction", TzRequieredState.requiered)]
        [TzFieldAttribute("originTransactionFID", TzFieldType.Guid)]
        [TzJoinAttribute(TzTransactionFilter.transactionID, TzRemoveConstraint.Auto)]
        originTransactionFID,
        
        /// <summary>
        /// Link to linked transaction 
        /// </summary>
        [TzDescriptionAttribute("Link to linked transaction", TzRequieredState.requiered)]
        [TzFieldAttribute("linkedTransactionFID", TzFieldType.Guid)]
        [TzJoinAttribute(TzTransactionFilter.transactionID, "LinkedTran", TzRemoveConstraint.Auto)]
        linkedTransactionFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        DestID = linkedTransactionFID,
        LinkedTransactionFID = linkedTransactionFID,
        NewTransactionFID = linkedTransactionFID,
        SubTransactionGuidFID = linkedTransactionFID,
        TransactionFIDB = linkedTransactionFID,
        TzLinkedTransaction = linkedTransactionFID,
        OrigTransactionFID = originTransactionFID,
        SourceID = originTransactionFID,
        TransactionFIDA = originTransactionFID,
        TransactionGuidFID = originTransactionFID,
        TzOriginTransaction = originTransactionFID,
        Guid = transactionLinkID,
        BackPostingTransactionID = linkedTransactionFID,
        TransactionLink_OriginTransactionFID = originTransactionFID,
    }
    #endregion

    #region TzTransactionLinkFrnFilter

    /// <summary>
    /// This enum defines foreign fields of the transaction link table.
    /// </summary>
    [TzSetupTableAttribute(TzTable.TransactionLink, true)]
    public enum TzTransactionLinkFrnFilter {
        
        /// <summary>
        /// Link to the client which the origin transaction belongs to 
        /// </summary>
        [TzReferenceAttribute("clientFID", TzTransactionLinkFilter.originTransactionFID,
         TzTransactionFrnFilter.clientFID)]
        clientFID,
        
        /// <summary>
        /// Link to the client which the linked transaction belongs to 
        /// </summary>
        [TzReferenceAttribute("clientFID2", TzTransactionLinkFilter.linkedTransactionFID,
         TzTransactionFrnFilter.clientFID)]
        clientFID2,
        
        /// <summary>
        /// Link to the fiscal year which the origin transaction belongs to 
        /// </summary>
        [TzReferenceAttribute("originFiscalYearFID", TzTransactionLinkFilter.originTransactionFID,
         TzTransactionFilter.fiscalYearFID)]
        originFiscalYearFID,
        
        /// <summary>
        /// Link to the fiscal year which the linked transaction belongs to 
        /// </summary>
        [TzReferenceAttribute("linkedFiscalYearFID", TzTransactionLinkFilter.linkedTransactionFID,
         TzTransactionFilter.fiscalYearFID)]
        linkedFiscalYearFID,
        
        /// <summary>
        /// Date of the origin transaction 
        /// </summary>
        [TzReferenceAttribute("originDocDate", TzTransactionLinkFilter.originTransactionFID,
         TzTransactionFilter.docDate)]
        originDocDate,
        
        /// <summary>
        /// Date of the linked transaction 
        /// </summary>
        [TzReferenceAttribute("linkedDocDate", TzTransactionLinkFilter.linkedTransactionFID,
         TzTransactionFilter.docDate)]
        linkedDocDate,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        clientID = clientFID,
        clientId_TransactionCheck = clientFID2,
        destinationClientFID = clientFID2,
        timestampCheck = linkedDocDate,
        DestFY = linkedFiscalYearFID,
        fiscalYearID_TransactionCheck = linkedFiscalYearFID,
        timestampLink = originDocDate,
        fiscalYearID = originFiscalYearFID,
        SourceFY = originFiscalYearFID,
    }
    #endregion

    #region TzTransactionStringAliases

    public enum TzTransactionStringAliases {
        
        [TzAliasLocNameAttribute(537250, "DocNum")]
        [TzLocalizationAttribute(537251, "Doc#")]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.docNum, TzTransactionFilter.docNum, "DocNum", "Dokument - Nr.")]
        docNum,
        
        [TzAliasLocNameAttribute(537252, "DocDate")]
        [TzLocalizationAttribute(537253, "Document Date")]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.docDate, TzTransactionFilter.docDate, "DocDate")]
        docDate,
        
        [TzAliasLocNameAttribute(537254, "BarCode")]
        [TzLocalizationAttribute(537255, "Barcode")]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.barCode, TzTransactionFilter.barCode, "BarCode")]
        barCode,
        
        [TzAliasLocNameAttribute(537256, "DocType")]
        [TzLocalizationAttribute(537257, "Document Type")]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.docType, TzTransactionFilter.docType, "DocType")]
        docType,
        
        [TzAliasLocNameAttribute(537102, "FiscalYearName")]
        [TzLocalizationAttribute(537103, "Current fiscal year name")]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.fiscalYearName, TzTransactionFrnFilter.fiscalYearName, "FiscalYearName")]
        fiscalYearName,
        
        [TzAliasLocNameAttribute("Amount", "ALN")]
        [TzLocalizationAttribute("Amount", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.amount, TzTransactionFrnFilter.amount, "Amount")]
        amount,
        
        [TzAliasLocNameAttribute("FcAmount", "ALN")]
        [TzLocalizationAttribute("FcAmount", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.fcAmount, TzTransactionFrnFilter.fcAmount, "FcAmount")]
        fcAmount,
        
        [TzAliasLocNameAttribute("ExchangeRate", "ALN")]
        [TzLocalizationAttribute("ExchangeRate", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.exchangeRate, TzTransactionFrnFilter.exchangeRate, "ExchangeRate")]
        exchangeRate,
        
        [TzAliasLocNameAttribute("DebitAccount", "ALN")]
        [TzLocalizationAttribute("DebitAccount", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.debitAccount, TzTransactionFrnFilter.debitAccount, "DebitAccount")]
        debitAccount,
        
        [TzAliasLocNameAttribute("CreditAccount", "ALN")]
        [TzLocalizationAttribute("CreditAccount", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.creditAccount, TzTransactionFrnFilter.creditAccount, "CreditAccount")]
        creditAccount,
        
        [TzAliasLocNameAttribute("VatCode", "ALN")]
        [TzLocalizationAttribute("VatCode", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.vatCode, TzTransactionFrnFilter.vatCode, "VatCode")]
        vatCode,
        
        [TzAliasLocNameAttribute("VatRate", "ALN")]
        [TzLocalizationAttribute("VatRate", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.vatRate, TzTransactionFrnFilter.vatRate, "VatRate")]
        vatRate,
        
        [TzAliasLocNameAttribute("Text", "ALN")]
        [TzLocalizationAttribute("Text", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.text, TzTransactionFrnFilter.text, "Text")]
        text,
        
        [TzAliasLocNameAttribute("FreeCode", "ALN")]
        [TzLocalizationAttribute("FreeCode", null, "ALD", null)]
        [TzDSStringAliasAttribute(TzTransactionStringAliases.freeCode, TzTransactionFrnFilter.freeCode, "FreeCode")]
        freeCode,
    }
    #endregion

    #region TzTransactionType

    /// <summary>
    /// Enum to determine transaction types
    /// </summary>
    public enum TzTransactionType {
        None = 0,
        Simple = 1,
        Compound = 2,
        Invoice = 3,
        Payment = 4,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Unknown = None,
        Voucher = Simple,
        Traffic = Simple,
        GeneralTransaction = Simple,
        GeneralJournal = Simple,
        Composite = Compound,
        CollectiveTraffic = Compound,
        Collective = Compound,
        SalesInvoice = Invoice,
        TrsTypeInvoice = Invoice,
        InvoicingReceipt = Invoice,
        CCashLend = Payment,
        CashPosting = Payment,
        // Namen, unter denen die Aufrufer (024 TzClientManager) die Werte verwenden
        Standard = Simple,
        // Buchung (015 TransactionRetreiver: Beleg aus einem DMS-Dokument mit Soll- und Habenbuchung)
        B = Simple,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        BatchEntered = Simple,
        BatchEnteredVAT = Compound,
        Unkown = None,
        einfache_Buchung = Simple,
        Multi = Compound,
        Korrekturposition_OP = Payment,
        PL_Div = Compound,
        Glgeneral = Compound,
        BillEntry = Simple,
        // Sesam-Migration (TransactionParser): die erste Buchung eines offenen Postens ist der Beleg der Rechnung
        OpPayment = Invoice,
        #endregion
        // Namen, unter denen die Navigationsseiten (015) die Art der neuen Buchung angeben (Zahlungen, Kassabuch, Zahlungsläufe)
        GenericPayment = Payment,
        Money = Payment,
        Transaction = Payment,
        // Name, unter dem die einfache Buchungsmaske (015 TzSimpleTransactionEditor) ihre Belegart angibt
        SimpleTransaction = Simple,
        // Name, unter dem die Zahlungslauf-Maske (015 TzPaymentRunEditor) ihre Belegart angibt (Zahlungen des Laufs)
        PaymentRun = Payment,
        // Namen der Zahlungsmasken (015 manuelle Zahlungen, Abgleich, Daueraufträge): Zahlung; bestehende Buchung ohne bestimmte Art
        ManualPayment = Payment,
        IncomingPayment = Payment,
        PAYMENT = Payment,
        Existing = None,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): wiederkehrende Buchungen erzeugen Sammelbuchungen
        ttRecurrentTransaction = Compound,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType)
        SalesPayment = Payment,
        // Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): erzeugte Buchungen sind Sammelbuchungen
        Recurrent = Compound,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (neue Rechnung, Zahlungslauf ansehen, Rechnung ohne Registerkarten)
        Input = Invoice,
        View = Payment,
        TabsNone = Invoice,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Beleg einer Rechnung)
        Document = Invoice,
        // Name, unter dem 009 OnRecurrentTransaction (Befehl CMD_RECURRENT_TRANSACTION_GET) die Kontentabelle der wiederkehrenden Buchung liest: Sammelbuchung
        RecurrentTransaction = Compound,
        // Namen der Kostenstellen-Auszüge (015 TzGridCCStatement): einfache Buchung, Sammelbuchung (Aufwand), Einkaufsbeleg (Rechnung), übrige Kostenbuchungen (Zahlung)
        Generic = Simple,
        Expenses = Compound,
        Receipt = Invoice,
        Cost = Payment,
    }
    #endregion

    #region TzTreeItemState

    public enum TzTreeItemState {
        Sub = 0,
        Add = 1,
        None = 2,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        NegativeType = Sub,
        PositiveType = Add,
        // Zustände eines Eintrags im Kontenplan-Baum (015 TzCOATreeView): Anzeige (normal, geöffnet, gewählt)
        // und Vorgabe eines Zählers für den Benutzer (ohne, verlangt, nicht erlaubt)
        cNormal = 3,
        cOpen = 4,
        cSelected = 5,
        UserIgnored = 6,
        UserRequired = 7,
        UserNotAllowed = 8,
    }
    #endregion

    #region TzTreeItemType

    public enum TzTreeItemType {
        None = 0,
        
        [TzLocalizationAttribute(22001, "Account")]
        Account = 1,
        
        [TzLocalizationAttribute(22003, "Account Group")]
        AccountGroup = 2,
        
        [TzLocalizationAttribute(22005, "Counter")]
        Counter = 3,
        
        [TzLocalizationAttribute(22006, "Mirror Account")]
        AccountMirror = 4,
        
        [TzLocalizationAttribute(22002, "Account Copy")]
        AccountCopy = 5,
        
        [TzLocalizationAttribute(22007, "Result")]
        Result = 6,
        
        [TzLocalizationAttribute(22004, "Commentary Line")]
        Comment = 7,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        tcItem = Account,
        Type_Account = Account,
        COAAccount = Account,
        tcGroup = AccountGroup,
        Type_Group = AccountGroup,
        ACCOUNTGROUP = AccountGroup,
        AccGroup = AccountGroup,
        Group = AccountGroup,
        COAGroup = AccountGroup,
        tcCounter = Counter,
        // Name, unter dem der Editor des Kontenplan-Elements (015 TzCOAElementEditor) den Zähler anspricht
        Tally = Counter,
        COUNTER = Counter,
        CounterGroup = Counter,
        Formula = Counter,
        tcMirror = AccountMirror,
        COAContraAccount = AccountMirror,
        AccountBridge = AccountMirror,
        tcCopy = AccountCopy,
        AccountAdvanced = AccountCopy,
        tcResult = Result,
        RESULTGROUP = Result,
        tcComment = Comment,
        Type_Note = Comment,
        Remark = Comment,
        // Namen, unter denen der Kontenplan-Baum (015 TzCOATreeView) die Werte verwendet
        No = None,
        cAccount = Account,
        cGroup = AccountGroup,
        cCounter = Counter,
        cMirrorAccount = AccountMirror,
        AccMirror = AccountMirror,
        cAccountCopy = AccountCopy,
        AccCopy = AccountCopy,
        cResult = Result,
        cComment = Comment,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Item = Account,
        Aggregate = Result,
        Total = Counter,
        eAccount = Account,
        eAccountCopy = AccountCopy,
        eAccountMirror = AccountMirror,
        eComment = Comment,
        eCounter = Counter,
        eGroup = AccountGroup,
        eResult = Result,
        #endregion
        // Bilanz mit mehreren Beträgen (015 TzBalanceSheet): Gruppe (GRPA), Kopie (ALIA), Spiegelkonto (DRAU)
        TreeNode = AccountGroup,
        Alias = AccountCopy,
        Mirror = AccountMirror,
    }
    #endregion

    #region TzTreeViewType

    /// <summary>
    /// Enum to determine the type of tree view.  
    /// </summary>
    public enum TzTreeViewType {
        Report = 0,
    }
    #endregion

    #region TzUpdateResult

    public enum TzUpdateResult {
        error = -1,
        none = 0,
        updateExists = 1,
        upatesNotExists = 2,
        // Namen des Update-Managers (022 EvriFen.Program.UpdateResult)
        Error = error,
        NotCompleted = updateExists,
        NoUpdates = upatesNotExists,
    }
    #endregion

    #region TzUserAccountFilter

    /// <summary>
    /// This enum defines fields of the user account table.
    /// </summary>
    [TzSetupTableAttribute(TzTable.UserAccount)]
    public enum TzUserAccountFilter {
        
        /// <summary>
        /// Unique identifier.
        /// </summary>
        [TzFieldAttribute("userID", TzFieldType.Integer1m)]
        userID,
        
        /// <summary>
        /// Link to user group
        /// </summary>
        [TzFieldAttribute("userGroupFID", TzFieldType.Integer1m)]
        [TzJoinAttribute(TzUserGroupFilter.userGroupID)]
        userGroupFID,
        
        /// <summary>
        /// User's current language. 
        /// </summary>
        [TzFieldAttribute("currLocLanguageFID", TzFieldType.Integer1m)]
        currLocLanguageFID,
        
        /// <summary>
        /// User's first name.
        /// </summary>
        [TzFieldAttribute("name", TzFieldType.String, 1, 30)]
        [TzLocalizationAttribute(510139, "name")]
        name,
        
        /// <summary>
        /// Unique user login used for loggig in
        /// </summary>
        [TzFieldAttribute("login", TzFieldType.String, 1, 30)]
        [TzCoincedenceFieldAttribute()]
        login,
        
        /// <summary>
        /// Hashed user password, which is necessary for login. The original password is unknow.
        /// </summary>
        [TzFieldAttribute("passHash", TzFieldType.String, 64, 64)]
        [TzSecurityFieldAttribute()]
        passHash,
        
        /// <summary>
        /// Salt used for hashing password. It is array of random hash values. Salt will be regeneratet by each new password.
        /// </summary>
        [TzFieldAttribute("salt", TzFieldType.VarBinary, 20, 0)]
        [TzSecurityFieldAttribute()]
        salt,
        
        /// <summary>
        /// Store user specific settings inside XML array, like as printer etc...
        /// </summary>
        [TzFieldAttribute("config", TzFieldType.Array)]
        [TzSecurityFieldAttribute()]
        config,
        
        /// <summary>
        /// Switches wether user is using sspi login or not
        /// </summary>
        [TzFieldAttribute("sspi", TzFieldType.False)]
        sspi,
        
        /// <summary>
        /// Switches using group license for or not
        /// </summary>
        [TzFieldAttribute("useGroupLicense", TzFieldType.False)]
        useGroupLicense,
        
        /// <summary>
        /// Switches whether user is Mobile or not.
        /// </summary>
        [TzFieldAttribute("isMobileUser", TzFieldType.False)]
        isMobileUser,
        
        /// <summary>
        /// Switch whether the user is inactive or not.
        /// </summary>
        [TzFieldAttribute("isInactive", TzFieldType.False)]
        isInactive,
        
        /// <summary>
        /// Switches, if license sholud be auto assigned or not. 
        /// </summary>
        [TzFieldAttribute("isAutoAssign", TzFieldType.False)]
        isAutoAssign,
        
        /// <summary>
        /// Installed obbenix license code
        /// </summary>
        [TzFieldAttribute("installCode", TzFieldType.String, 0, 60)]
        [TzSecurityFieldAttribute()]
        installCode,
        
        /// <summary>
        /// Machine name in Terminal Server Environment. 
        /// </summary>
        [TzFieldAttribute("computerName", TzFieldType.String, 0, 256)]
        [TzSecurityFieldAttribute()]
        computerName,
        
        /// <summary>
        /// License Key in case the user is using the self administrated license.  
        /// </summary>
        [TzFieldAttribute("licenseKey", TzFieldType.String, 0, 60)]
        [TzSecurityFieldAttribute()]
        licenseKey,
        
        /// <summary>
        /// License Number in case the user is using the self administrated license. 
        /// </summary>
        [TzFieldAttribute("licenseName", TzFieldType.String, 0, 256)]
        [TzSecurityFieldAttribute()]
        licenseName,
        
        /// <summary>
        /// Switches, if user is API user, just for statistic purpose. .
        /// </summary>
        [TzFieldAttribute("isAPIUser", TzFieldType.False)]
        isAPIUser,
        
        /// <summary>
        /// DateTime value, which will be null while user is logged in. 
        /// </summary>
        [TzFieldAttribute("loginTime", TzFieldType.SqlDateMin)]
        loginTime,
        
        /// <summary>
        /// Current thumbprint of user cert
        /// </summary>
        [TzFieldAttribute("certThumbprint", TzFieldType.String)]
        [TzSecurityFieldAttribute()]
        certThumbprint,
        
        /// <summary>
        /// Business street
        /// </summary>
        [TzFieldAttribute("street", TzFieldType.String, 0, 36)]
        street,
        
        /// <summary>
        /// Business zip code
        /// </summary>
        [TzFieldAttribute("zipCode", TzFieldType.String, 0, 22)]
        zipCode,
        
        /// <summary>
        /// Business city
        /// </summary>
        [TzFieldAttribute("city", TzFieldType.String, 0, 22)]
        city,
        
        /// <summary>
        /// Business country
        /// </summary>
        [TzFieldAttribute("country", TzFieldType.String, 0, 30)]
        country,
        
        /// <summary>
        /// Business EMail address
        /// </summary>
        [TzFieldAttribute("businessEMail", TzFieldType.String, 0, 60)]
        businessEMail,
        
        /// <summary>
        /// Business EMail address 2
        /// </summary>
        [TzFieldAttribute("businessEMail2", TzFieldType.String, 0, 60)]
        businessEMail2,
        
        /// <summary>
        /// Private EMail address
        /// </summary>
        [TzFieldAttribute("privateEMail", TzFieldType.String, 0, 60)]
        privateEMail,
        
        /// <summary>
        /// Business phone number 
        /// </summary>
        [TzFieldAttribute("businessPhone", TzFieldType.String, 0, 24)]
        businessPhone,
        
        /// <summary>
        /// Mobile phone number
        /// </summary>
        [TzFieldAttribute("mobilePhone", TzFieldType.String, 0, 24)]
        mobilePhone,
        
        /// <summary>
        /// Array of UserClientConfigurationType pairs serialized to XML 
        /// </summary>
        [TzFieldAttribute("customUserSettings", TzFieldType.String)]
        [TzSecurityFieldAttribute()]
        customUserSettings,
        
        /// <summary>
        /// Time, when the user was synchronized
        /// </summary>
        [TzFieldAttribute("syncTime", TzFieldType.SqlDateMin)]
        syncTime,
        
        /// <summary>
        /// Switche whether user use Obbenix Web tool or an external one.
        /// </summary>
        [TzFieldAttribute("isWebUser", TzFieldType.False)]
        isWebUser,
        
        /// <summary>
        /// Switche whether user use Obbenix or an external program.
        /// </summary>
        [TzFieldAttribute("isObbenixUser", TzFieldType.True)]
        isObbenixUser,
        
        /// <summary>
        /// Demo user (not counted as user of the client).
        /// </summary>
        [TzFieldAttribute("demo", TzFieldType.False)]
        demo,
        
        /// <summary>
        /// Token of the user account (not sent to the client).
        /// </summary>
        [TzFieldAttribute("userAccountToken", TzFieldType.String)]
        userAccountToken,

        #region Aliasnamen (009_JalraRex)
        Demo = demo,
        Token = userAccountToken,
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Salt = salt,
        Login = login,
        PassHash = passHash,
        CustomUserSettings = customUserSettings,
        ID = userID,
        Password = passHash,
        UserID = userID,
        Name = name,
        UserGroupFID = userGroupFID,
        CurrLocLanguageFID = currLocLanguageFID,
        LOGIN = login,
        LicenseName = licenseName,
        SyncTime = syncTime,
        date = loginTime,
        Config = config,
        IsAPIUser = isAPIUser,
        IsAutoAssign = isAutoAssign,
        IsInactive = isInactive,
        IsObbenixUser = isObbenixUser,
        IsWebUser = isWebUser,
        LanguageFID = currLocLanguageFID,
        PasswordHash = passHash,
        Sspi = sspi,
        UseGroupLicense = useGroupLicense,
        UserGroup = userGroupFID,
        password = passHash,
        userFID = userID,
        user_NAME = name,
        user_login = login,
        AccessTime = loginTime,
        BusinessEMail = businessEMail,
        BusinessEMail2 = businessEMail2,
        BusinessPhone = businessPhone,
        CertThumbprint = certThumbprint,
        City = city,
        Country = country,
        CurLocLang = currLocLanguageFID,
        EMail = businessEMail,
        FKSLanguageFID = currLocLanguageFID,
        IS_API_USER = isAPIUser,
        IS_OBBENIX_USER = isObbenixUser,
        IS_WEB_USER = isWebUser,
        LicenseGroupName = licenseName,
        MobilePhone = mobilePhone,
        Phone = businessPhone,
        PrivateEMail = privateEMail,
        Street = street,
        USE_GROUP_LICENSE = useGroupLicense,
        UserAccountFID = userID,
        UserAccountID = userID,
        UserGroupID = userGroupFID,
        ZipCode = zipCode,
        ftLogin = login,
        userLogin = login,
        userName = name,
        // bllSaveUserAccount: die vierte Benutzerart neben Obbenix-, API- und Web-Benutzer (zu prüfen)
        IsBusinessUser = isMobileUser,
        #endregion
        #region Aliasnamen (013_AlmeDex, 026_clib)
        // Namen der Agenten- und Benutzerverwaltungs-Screens
        LoginName = login,
        LastConnection = loginTime,
        // Benutzer des Programms (Systemanmeldungen des Agenten: false)
        UseUserLog = isObbenixUser,
        userIsActive = isObbenixUser,
        #endregion
    }
    #endregion

    #region TzUserAccountFrnFilter

    [TzSetupTableAttribute(TzTable.UserAccount, true)]
    public enum TzUserAccountFrnFilter {
        
        /// <summary>
        /// SuperadminRight switch which comes from UserGroup 
        /// </summary>
        [TzReferenceAttribute("sar", TzUserAccountFilter.userGroupFID,
         TzUserGroupFilter.sar)]
        sar,
        
        /// <summary>
        /// Name of user group which comes from UserGroup 
        /// </summary>
        [TzReferenceAttribute("userGroupName", TzUserAccountFilter.userGroupFID,
         TzUserGroupFilter.name)]
        userGroupName,
        
        /// <summary>
        /// User's localization language
        /// </summary>
        [TzFieldAttribute("locLanguage", TzFieldType.String,
         false)]
        locLanguage,
        [TzFieldAttribute("dbID", TzFieldType.String,
         false)]
        dbID,
        
        /// <summary>
        /// Flag that shows whether  userconfig was changed since last synchronization
        /// </summary>
        [TzFieldAttribute("syncNeeded", TzFieldType.False,
         false)]
        syncNeeded,
        
        /// <summary>
        /// Last  user login time
        /// </summary>
        [TzFieldAttribute("lastLogin", TzFieldType.SqlDateMin,
         false)]
        lastLogin,
        [TzFieldAttribute("isLogined", TzFieldType.False,
         false)]
        isLogined,
        
        /// <summary>
        /// User's IP address or computer name
        /// </summary>
        [TzFieldAttribute("ip", TzFieldType.String,
         false)]
        ip,
        
        /// <summary>
        /// Last inserted NetClient FID
        /// </summary>
        [TzFieldAttribute("netClientFID", TzFieldType.Guid,
         false)]
        netClientFID,
        
        /// <summary>
        /// Indicates the login of the system user
        /// </summary>
        [TzFieldAttribute("isSysLogin", TzFieldType.False,
         false)]
        isSysLogin,
        [TzFieldAttribute("appID", TzFieldType.String,
         false)]
        appID,
        
        /// <summary>
        /// Hashed thumbprint of user's certificate, which is unhashed during connection, thumbprint is unknow.
        /// </summary>
        [TzFieldAttribute("currCertThumbprint", TzFieldType.String,
         false)]
        currCertThumbprint,
        
        /// <summary>
        /// cert. Raw data of X509 certificate serialized with BinaryFormatter as byte[] 
        /// This OM property is used to create user's certificate when the new client connections to this server locally.
        /// </summary>
        [TzFieldAttribute("cert", TzFieldType.Array,
         false)]
        cert,
        
        /// <summary>
        /// Filter for API of password changing
        /// </summary>
        [TzFieldAttribute("passwordUser", TzFieldType.String,
         false)]
        passwordUser,
        
        /// <summary>
        /// Filter for API of password changing
        /// </summary>
        [TzFieldAttribute("passwordNew", TzFieldType.String,
         false)]
        passwordNew,
        
        /// <summary>
        /// Filter for API of password changing
        /// </summary>
        [TzFieldAttribute("passwordConfirm", TzFieldType.String,
         false)]
        passwordConfirm,
        
        /// <summary>
        /// Filter for API of password changing
        /// </summary>
        [TzFieldAttribute("changePassword", TzFieldType.False,
         false)]
        changePassword,
        
        /// <summary>
        /// GUID of the client where the user is now logged in
        /// </summary>
        [TzFieldAttribute("currClientGUID", TzFieldType.Guid,
         false)]
        currClientGUID,
        
        /// <summary>
        /// Time of user operations. Updated when user deals actively with system. Not updated by ping.
        /// </summary>
        [TzFieldAttribute("useClientTime", TzFieldType.SqlDateMin,
         false)]
        useClientTime,
        [TzFieldAttribute("currCmd", TzFieldType.Integer0,
         false)]
        currCmd,
        [TzFieldAttribute("prevCmd", TzFieldType.Integer0,
         false)]
        prevCmd,
        [TzFieldAttribute("loginTryCount", TzFieldType.Integer0,
         false)]
        loginTryCount,
        [TzFieldAttribute("loginTryTime", TzFieldType.SqlDateMin,
         false)]
        loginTryTime,
        
        /// <summary>
        /// Virtual field: the certificate is the system certificate of the server (not the user's).
        /// </summary>
        [TzFieldAttribute("sysCert", TzFieldType.False,
         false)]
        sysCert,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        SysCertFl = sysCert,
        loginTime = lastLogin,
        netInfo = ip,
        Cmd = currCmd,
        PrevCmd = prevCmd,
        ssl_CertThumbprint = currCertThumbprint,
        currUseDB = dbID,
        CertData = cert,
        UserGroupName = userGroupName,
        sysConn = isSysLogin,
        CurClientGUID = currClientGUID,
        CurUseClientTime = useClientTime,
        // Namen, unter denen die Prüfung der Datenbank (CheckDatabase) den Mandanten der jüngsten Zuordnung setzt
        userClientID = currClientGUID,
        userClientCreate = useClientTime,
        DBID = dbID,
        Password = passwordUser,
        SaR = sar,
        UserGroup = userGroupName,
        // TzUserAccountManager: Gruppe, der ein importierter Benutzer zugeordnet wird
        RefImportUserGroupName = userGroupName,
        #endregion
        #region Aliasnamen (013_AlmeDex, 026_clib)
        // Namen, unter denen die Liste der verbundenen Benutzer (CMD_SYSTEM_GET_OBBENIX_USERS) die Spalten liest
        Connected = isLogined,
        ClientIP = ip,
        ClientSSLThumbprint = currCertThumbprint,
        ClientLastCommand = currCmd,
        ClientPreviousCommand = prevCmd,
        UseUserLog = isSysLogin,
        LoggingInterfaceType = appID,
        ClientFID = netClientFID,
        // Zeile des Systembenutzers (Zertifikat des Agenten)
        CertActive = sysCert,
        ShowDeleted = sysCert,
        #endregion
    }
    #endregion

    #region TzUserClientFilter
    #endregion

    #region TzUserClientFrnFilter

    /// <summary>
    /// This enum defines fields of the user client foreign table.
    /// </summary>
    [TzSetupTableAttribute(TzTable.UserClient, true)]
    public enum TzUserClientFrnFilter {
        
        /// <summary>
        /// Timestamp that stores the last change of this server object. 
        /// </summary>
        [TzReferenceAttribute("lastTimestamp", TzUserClientFilter.clientFID,
         TzClientFilter.lastTimestamp)]
        lastTimestamp,
        
        /// <summary>
        /// Link to the user group of this user. 
        /// </summary>
        [TzReferenceAttribute("userGroupFID", TzUserClientFilter.userFID,
         TzUserAccountFilter.userGroupFID)]
        userGroupFID,
        
        /// <summary>
        /// SuperadminRight flag taken from linked user group
        /// </summary>
        [TzReferenceAttribute("sar", TzUserClientFilter.userFID,
         TzUserAccountFrnFilter.sar)]
        sar,
        
        /// <summary>
        /// Name of the client the user is currently working in.
        /// </summary>
        [TzReferenceAttribute("clientName", TzUserClientFilter.clientFID,
         TzClientFilter.name)]
        [TzLocalizationAttribute(3001, "client name")]
        clientName,
        
        /// <summary>
        /// DMS Provider of that client.
        /// </summary>
        [TzReferenceAttribute("dmsProvider", TzUserClientFilter.clientFID,
         TzClientFilter.dmsProvider)]
        dmsProvider,
        
        /// <summary>
        /// Login of the user logged in this client. Used for displaying in lists. 
        /// </summary>
        [TzReferenceAttribute("userLogin", TzUserClientFilter.userFID,
         TzUserAccountFilter.login)]
        userLogin,
        
        /// <summary>
        /// Name of the user logged in this client. Used for displaying in lists. 
        /// </summary>
        [TzReferenceAttribute("userName", TzUserClientFilter.userFID,
         TzUserAccountFilter.name)]
        [TzLocalizationAttribute(3072, "user name")]
        userName,
        
        /// <summary>
        /// Obbenix License name of the user logged in. Used for displaying in Admin Console. 
        /// </summary>
        [TzReferenceAttribute("licenseName", TzUserClientFilter.userFID,
         TzUserAccountFilter.licenseName)]
        licenseName,
        
        /// <summary>
        /// Fingerprint of the client which the user is currently working in.
        /// </summary>
        [TzReferenceAttribute("clientGUID", TzUserClientFilter.clientFID,
         TzClientFilter.GUID)]
        clientGUID,
        
        /// <summary>
        /// Name of the user group. This is foreign nested field.
        /// </summary>
        [TzReferenceAttribute("userGroupName", TzUserClientFilter.userFID,
         TzUserAccountFrnFilter.userGroupName)]
        userGroupName,
        [TzFieldAttribute("dbID", TzFieldType.String,
         false)]
        dbID,
        
        /// <summary>
        /// Virtual field to put all column to defaults. 
        /// </summary>
        [TzFieldAttribute("set", TzFieldType.True,
         false)]
        set,
        [TzFieldAttribute("loginTime", TzFieldType.SqlDateMin,
         false)]
        loginTime,

        [TzReferenceAttribute("clientCode", TzUserClientFilter.clientFID,
         TzClientFilter.code)]
        clientCode,
        
        /// <summary>
        /// Virtual field: assign the client to the user (true) or take it away (false).
        /// </summary>
        [TzFieldAttribute("defaultClient", TzFieldType.True,
         false)]
        defaultClient,
        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Default = defaultClient,
        flt_Client_Code = clientCode,
        ClientGUID = clientGUID,
        flt_Client = clientGUID,
        flt_Login = userLogin,
        FKClientGUID = clientGUID,
        AppLoginIgnoreCase = userLogin,
        DBID = dbID,
        UserLogin = userLogin,
        ClientName = clientName,
        UserClientClientGUID = clientGUID,
        flt_DBI_DBID = dbID,
        uLogin = userLogin,
        AppLogin = userLogin,
        ClientGroupName = userGroupName,
        ClientGuid = clientGUID,
        ClientID = clientGUID,
        DradeRen = dbID,
        FilterLogin = userLogin,
        FirstName = userName,
        LicenseName = licenseName,
        RefImportClientGUID = clientGUID,
        TZLINK_CLIENT_GUID = clientGUID,
        TZLINK_DIV_NAME = licenseName,
        UserClientLogin = userLogin,
        UserLoginCode = userLogin,
        tzSAR = sar,
        #endregion
        // Name, unter dem das Hauptfenster (015, zuletzt geöffnete Mandanten) den Mandantennamen liest
        Name = clientName,
    }
    #endregion
}
