using System;

namespace IxtaVik {
    /// <summary>
    /// Felder der Tabelle Client (Mandanten).
    /// </summary>
    [TzSetupTable(TzTable.Client)]
    public enum TzClientFilter {
        [TzField("clientID", TzFieldType.Integer1m)]
        [TzJoin(TzIsDefaultFilter.clientFID)]
        clientID,

        [TzField("name", TzFieldType.String, 1, 100)]
        name,

        [TzField("code", TzFieldType.String, 0, 10)]
        code,

        [TzField("GUID", TzFieldType.Guid)]
        GUID,

        [TzField("version", TzFieldType.Version)]
        version,

        [TzField("street", TzFieldType.String, 0, 100)]
        street,

        [TzField("zip", TzFieldType.String, 0, 10)]
        zip,

        [TzField("city", TzFieldType.String, 0, 50)]
        city,

        [TzField("telephone", TzFieldType.String, 0, 50)]
        telephone,

        [TzField("person", TzFieldType.String, 0, 100)]
        person,

        [TzField("remarks", TzFieldType.String, 0, 255)]
        remarks,

        [TzField("vatNumber", TzFieldType.String, 0, 50)]
        vatNumber,

        [TzField("vatRequired", TzFieldType.False)]
        vatRequired,

        [TzField("vatSimplefied", TzFieldType.False)]
        vatSimplefied,

        [TzField("vatPaymentBased", TzFieldType.False)]
        vatPaymentBased,

        [TzField("vatAgreed", TzFieldType.False)]
        vatAgreed,

        [TzField("vatNonStopPayment", TzFieldType.False)]
        vatNonStopPayment,

        [TzField("vatTaxIn", TzFieldType.False)]
        vatTaxIn,

        [TzField("vatTaxInEU", TzFieldType.False)]
        vatTaxInEU,

        [TzField("isVATSwissRounded", TzFieldType.False)]
        isVATSwissRounded,

        [TzField("isKCSwissRounded", TzFieldType.False)]
        isKCSwissRounded,

        [TzField("isDiscountSwissRounded", TzFieldType.False)]
        isDiscountSwissRounded,

        [TzField("keyCurrDecimals", TzFieldType.False)]
        keyCurrDecimals,

        [TzField("isTemplate", TzFieldType.False)]
        isTemplate,

        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        userFID,

        [TzField("lastTimestamp", TzFieldType.SqlDateMin)]
        lastTimestamp,

        [TzField("backupTS", TzFieldType.SqlDateMin)]
        backupTS,

        [TzField("modifyDate", TzFieldType.DateTime)]
        modifyDate,

        [TzField("creationDate", TzFieldType.DateTime)]
        creationDate,

        [TzField("dmsType", TzFieldType.Integer0)]
        dmsType,

        [TzField("dmsProvider", TzFieldType.Integer0)]
        dmsProvider,

        [TzField("xmlBackupState", TzFieldType.Integer0)]
        xmlBackupState,

        [TzField("verificationVersion", TzFieldType.Version)]
        verificationVersion,

        [TzField("buildNumber", TzFieldType.String, 0, 50)]
        buildNumber,

        [TzField("passKey", TzFieldType.String, 0, 255)]
        passKey,

        [TzField("usePassInAPI", TzFieldType.False)]
        usePassInAPI,

        [TzField("tag", TzFieldType.String, 0, 255)]
        tag,

        [TzField("showAllLastTransaction", TzFieldType.False)]
        showAllLastTransaction,

        [TzField("incSalesInvFreeNum", TzFieldType.False)]
        incSalesInvFreeNum,

        [TzField("incPurchaseInvFreeNum", TzFieldType.False)]
        incPurchaseInvFreeNum,

        [TzField("autoCreateCCPosting", TzFieldType.False)]
        autoCreateCCPosting,

        [TzField("allowBookClosedFY", TzFieldType.False)]
        allowBookClosedFY,

        [TzField("isDebtorsMonitoring", TzFieldType.False)]
        isDebtorsMonitoring,

        [TzField("isCreditorsMonitoring", TzFieldType.False)]
        isCreditorsMonitoring,

        // Spalte isInvoiceAuthorized der Tabelle Client (014 Obbenix.sql): Mandant für E-Rechnungen freigegeben
        [TzField("isInvoiceAuthorized", TzFieldType.False)]
        isInvoiceAuthorized,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Validity = GUID,
        ClientGUID = GUID,
        ID = clientID,
        Name = name,
        Client = name,
        ClientID = clientID,
        ClientName = name,
        clientName = name,
        City = city,
        ClientVersion = version,
        ClientTitle = name,
        Code = code,
        Name1 = name,
        PassKey = passKey,
        Password = passKey,
        PostalCode = zip,
        clientCode = code,
        guid = GUID,
        ClientCacheGUID = GUID,
        ClientLogin = userFID,
        FID = clientID,
        AllowBookClosedFY = allowBookClosedFY,
        // Namen der Mandanteneigenschaften (015 TzFormClientDetail)
        ADD_MISSING_CC_POSTING = autoCreateCCPosting,
        AddMissingCCPosting = autoCreateCCPosting,
        ALLOW_BOOK_CLOSED_FY = allowBookClosedFY,
        AllowBookingInClosedFY = allowBookClosedFY,
        BACKUP = xmlBackupState,
        CITY = city,
        CLIENT_NUM = code,
        Number = code,
        CONT_PERSON = person,
        CREATION_DATE = creationDate,
        LAST_EDIT_DATE = modifyDate,
        CheckTimestamp = lastTimestamp,
        DISC_ROUNDING = isDiscountSwissRounded,
        DiscountConvRounded = isDiscountSwissRounded,
        KC_ROUNDING = isKCSwissRounded,
        KCConvRounded = isKCSwissRounded,
        VAT_ROUNDED = isVATSwissRounded,
        VATConvRounded = isVATSwissRounded,
        PURCHASE_INVOICE_FREE_NUMBER = incPurchaseInvFreeNum,
        IncPurchaseInvFreeNum = incPurchaseInvFreeNum,
        SALES_INVOICE_FREE_NUMBER = incSalesInvFreeNum,
        IncSalesInvFreeNum = incSalesInvFreeNum,
        PROVIDER_TYPE = dmsProvider,
        REMARKS = remarks,
        SHOW_ALL_TRANSACTIONS = showAllLastTransaction,
        ShowAllTransactions = showAllLastTransaction,
        STREET = street,
        Street = street,
        TAG = tag,
        Tag = tag,
        TELEPHONE = telephone,
        TEMPLATE_CLIENT = isTemplate,
        TemplateDB = isTemplate,
        INVOICE_AUTHORIZED = isInvoiceAuthorized,
        InvoiceAuthorized = isInvoiceAuthorized,
        USE_PASS_IN_API = usePassInAPI,
        UsePassKeyInAPI = usePassInAPI,
        VAT_NUMBER = vatNumber,
        VATNumber = vatNumber,
        VAT_PAYMENT_BASED = vatPaymentBased,
        VATPaymentBased = vatPaymentBased,
        VAT_REQUIRED = vatRequired,
        VATRequired = vatRequired,
        VAT_SIMPLIFIED = vatSimplefied,
        VATSimple = vatSimplefied,
        LastEdit = modifyDate,
        VATRounding = isVATSwissRounded,
        clAddress = street,
        // Strasse mit Hausnummer (009 OnPayment: Adresse des Auftraggebers im Zahlungsauftrag)
        HouseNr = street,
        clCity = city,
        clName = name,
        clZip = zip,
        cliName = name,
        Address = street,
        CalcVat = vatRequired,
        // TzVATRateManager: der Mandant verlangt zu jedem MWST-Satz ein Konto
        USEVATRATE = vatRequired,
        ClientFID = clientID,
        ContactPerson = person,
        Description = remarks,
        FIELDclientFID = clientID,
        FullName = name,
        Guid = GUID,
        Key = clientID,
        NAME = name,
        Phone = telephone,
        TaxID = vatNumber,
        TzClientFilterGUID = GUID,
        VATPayer = vatRequired,
        VatRequired = vatRequired,
        VatSimplified = vatSimplefied,
        // Buchungsmasken (015): MWST-Betrag auf 5 Rappen runden
        RoundSwiss = isVATSwissRounded,
        // einfache Buchungsmaske (015): Rundung der Schlüsselwährung für den Währungsrechner (dessen Parameter isKCSwissRounded)
        AllowInclusive = isKCSwissRounded,
        // Zahlungsmasken (015): Beträge in Leitwährung und Skonti auf 5 Rappen runden
        RoundKeyCurrency = isKCSwissRounded,
        RoundTo05Rappen = isKCSwissRounded,
        RoundDiscount = isDiscountSwissRounded,
        RoundDiscountTo05Rappen = isDiscountSwissRounded,
        Zip = zip,
        ZipCode = zip,
        cliCode = code,
        cliGUID = GUID,
        clientFID = clientID,
        modified = modifyDate,
        password = passKey,
        // GetUserClients: eine DMS-Art ungleich 0 (IntValue != 0)
        ExpirationDate = dmsType,
        // TzDataManager.Export: Version, mit der der Mandant zuletzt geprüft wurde (als TzVersion gelesen)
        LicenseDate = verificationVersion,
        // TzClientManager: Programmversion, mit der der Mandant angelegt (version, creationDate) und zuletzt geprüft wurde
        ObbenixSourceVersion = version,
        ObbenixSourceDate = creationDate,
        ObbenixFileVersion = verificationVersion,
        // XML-Sicherung (bllXMLBackup): Zeitpunkt der letzten Sicherung; XML-Assistent (026 TzXMLWizard): Dateiname aus Kürzel und Name
        LastExportDateAndTime = backupTS,
        Abbreviation = code,
        FriendlyName = name,
        // XML-Sicherung des PelvaTor (015 TzFormXMLBackup): Liste der Mandanten mit letzter Sicherung und letzter Änderung
        client_code = code,
        client_name = name,
        client_backupTS = backupTS,
        client_lastTimestamp = lastTimestamp,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        OriginalGuid = GUID,
        #endregion
        // Namen, unter denen die Mandantenauswahl des Clients (015 TzFormClientSelection) die Spalten liest
        Telephone = telephone,
        Person = person,
        Remarks = remarks,
        VatNumber = vatNumber,
        VatSimplefied = vatSimplefied,
        BackupTimestamp = backupTS,
        LastTimestamp = lastTimestamp,
        IsTemplate = isTemplate,
        ModifyDate = modifyDate,
        CreationDate = creationDate,
        XMLBackupState = xmlBackupState,
        BuildNumber = buildNumber,
        // Name, unter dem die Mandantenkonfiguration des Clients (015 TzClientConfig) den Namen des Mandanten liest
        Designation = name,
        // Namen der Eigenschaften eines Mandanten in der Mandantenseite (015 TzClientGridPane)
        ClientNumber = code,
        ClientAddress = street,
        ClientPostCode = zip,
        ClientAddress2 = city,
        ClientPhone = telephone,
        Info = remarks,
        ClientTaxPayNo = vatNumber,
        ClientTaxMandatory = vatRequired,
        ClientTaxSimplified = vatSimplefied,
        ClientTaxTemplate = isTemplate,
        // Namen der Spalten der Mandantenliste (015 TzGridClients)
        Client_Code_5 = code,
        Client_Name_15 = name,
        ZIP = zip,
        Street_1 = street,
        Contact_Person = person,
        RemarkString = remarks,
        VAT_No = vatNumber,
        VAT_Warning = vatRequired,
        VAT_Simplyfied = vatSimplefied,
        BackupTS = backupTS,
        Timestamp = lastTimestamp,
        CreateDate = creationDate,
        BackupAuto = xmlBackupState,
        // Rundung des Skontos (015 TzPaymentInvoiceDetails)
        ClientCustomerInvoiceToBaseRound = isDiscountSwissRounded,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        XMehrwertsteuer = vatRequired,
        XVereinfachteUmsatzbesteuerung = vatSimplefied,
        xRundenSchweiz = isKCSwissRounded,
        xMwStRundenSchweiz = isVATSwissRounded,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Rundung der Rechnungsbeträge)
        CurrencyExchageRate = isKCSwissRounded,
        // Massenänderung (015 TzFormMassChange): mehrwertsteuerpflichtig, Saldosteuersatz, MWST schweizerisch gerundet
        GET_BIT_TAX = vatRequired,
        IS_NET_TAX = vatSimplefied,
        GET_BIT_DEDUCT = isVATSwissRounded,
    }
}
