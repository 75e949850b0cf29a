using System;

namespace IxtaVik {
    [TzSetupTable(TzTable.Client)]
    public enum TzClientFrnFilter {
        #region Reference fields
        [TzReference("userName", TzClientFilter.userFID, TzUserAccountFilter.name)]
        [TzDescription("Name of linked user")]
        [TzValidationField]
        userName,
        [TzReference("countryFID", TzClientFilter.clientID, TzIsDefaultFilter.defCountryFID)]
        defCountryFID,
        [TzReference("currencyFID", TzClientFilter.clientID, TzIsDefaultFilter.defCurrencyFID)]
        defCurrencyFID,
        [TzReference("languageFID", TzClientFilter.clientID, TzIsDefaultFilter.defLanguageFID)]
        defLanguageFID,
        [TzReference("defBankAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defBankAccountFID)]
        defBankAccountFID,
        [TzReference("defDebitPaymentTypeFID", TzClientFilter.clientID, TzIsDefaultFilter.defDebitPaymentTypeFID)]
        defDebitPaymentTypeFID,
        [TzReference("defCreditPaymentTypeFID", TzClientFilter.clientID, TzIsDefaultFilter.defCreditPaymentTypeFID)]
        defCreditPaymentTypeFID,
        [TzReference("defDebtorPaymentTermFID", TzClientFilter.clientID, TzIsDefaultFilter.defDebtorPaymentTermFID)]
        defDebtorPaymentTermFID,
        [TzReference("defCreditorPaymentTermFID", TzClientFilter.clientID, TzIsDefaultFilter.defCreditorPaymentTermFID)]
        defCreditorPaymentTermFID,
        [TzReference("defDebtorDiscountAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defDebtorDiscountAccountFID)]
        defDebtorDiscountAccountFID,
        [TzReference("defDebtorWriteOffAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defDebtorWriteOffAccountFID)]
        defDebtorWriteOffAccountFID,
        [TzReference("defCreditorDiscountAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defCreditorDiscountAccountFID)]
        defCreditorDiscountAccountFID,
        [TzReference("defCreditorWriteOffAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defCreditorWriteOffAccountFID)]
        defCreditorWriteOffAccountFID,
        [TzReference("defFeeAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defFeeAccountFID)]
        defFeeAccountFID,
        [TzReference("defDebtorAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defDebtorAccountFID)]
        defDebtorAccountFID,
        [TzReference("defCreditorAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defCreditorAccountFID)]
        defCreditorAccountFID,
        [TzReference("defAutoDiscountAmount", TzClientFilter.clientID, TzIsDefaultFilter.defAutoDiscountAmount)]
        defAutoDiscountAmount,
        [TzReference("defNoReminderAmount", TzClientFilter.clientID, TzIsDefaultFilter.defNoReminderAmount)]
        defNoReminderAmount,
        [TzReference("currPartyNum", TzClientFilter.clientID, TzIsDefaultFilter.currPartyNum)]
        currPartyNum,
        [TzReference("currPurchaseInvoiceNum", TzClientFilter.clientID, TzIsDefaultFilter.currPurchaseInvoiceNum)]
        currPurchaseInvoiceNum,
        [TzReference("currSalesInvoiceNum", TzClientFilter.clientID, TzIsDefaultFilter.currSalesInvoiceNum)]
        currSalesInvoiceNum,
        [TzReference("currReminderNum", TzClientFilter.clientID, TzIsDefaultFilter.currReminderNum)]
        currReminderNum,
        [TzReference("country", TzClientFilter.clientID, TzIsDefaultFrnFilter.defCountryCode)]
        countryCode,
        [TzReference("currency", TzClientFilter.clientID, TzIsDefaultFrnFilter.defCurrencyCode)]
        currencyCode,
        [TzReference("language", TzClientFilter.clientID, TzIsDefaultFrnFilter.defLanguageCode)]
        languageCode,
        [TzReference("defDeferralAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defDeferralAccountFID)]
        defDeferralAccountFID,
        [TzReference("defAccrualAccountFID", TzClientFilter.clientID, TzIsDefaultFilter.defAccrualAccountFID)]
        defAccrualAccountFID,
        [TzReference("defRecurrentDateFrom", TzClientFilter.clientID, TzIsDefaultFilter.defRecurrentDateFrom)]
        defRecurrentDateFrom,
        [TzReference("defRecurrentDateUntil", TzClientFilter.clientID, TzIsDefaultFilter.defRecurrentDateUntil)]
        defRecurrentDateUntil,
        [TzReference("inclAddressInReport", TzClientFilter.clientID, TzIsDefaultFilter.inclAddressInReport)]
        inclAddressInReport,
        [TzReference("isLeftPosition", TzClientFilter.clientID, TzIsDefaultFilter.isLeftPosition)]
        isLeftPosition,
        [TzReference("useDebtorFreePartyNum", TzClientFilter.clientID, TzIsDefaultFilter.useDebtorFreePartyNum)]
        useDebtorFreePartyNum,
        [TzReference("useDebtorFreeInvoiceNum", TzClientFilter.clientID, TzIsDefaultFilter.useDebtorFreeInvoiceNum)]
        useDebtorFreeInvoiceNum,
        [TzReference("useCreditorFreePartyNum", TzClientFilter.clientID, TzIsDefaultFilter.useCreditorFreePartyNum)]
        useCreditorFreePartyNum,
        [TzReference("useCreditorFreeInvoiceNum", TzClientFilter.clientID, TzIsDefaultFilter.useCreditorFreeInvoiceNum)]
        useCreditorFreeInvoiceNum,
        [TzReference("currPurchaseInvoiceFreeNum", TzClientFilter.clientID, TzIsDefaultFilter.currPurchaseInvoiceFreeNum)]
        currPurchaseInvoiceFreeNum,
        [TzReference("currSalesInvoiceFreeNum", TzClientFilter.clientID, TzIsDefaultFilter.currSalesInvoiceFreeNum)]
        currSalesInvoiceFreeNum,
        [TzReference("updateRate", TzClientFilter.clientID, TzIsDefaultFilter.updateRate)]
        updateRate,
        [TzReference("controlMDISO", TzClientFilter.clientID, TzIsDefaultFilter.controlMDISO)]
        controlMDISO,
        [TzReference("autoDiscountCreditNote", TzClientFilter.clientID, TzIsDefaultFilter.autoDiscountCreditNote)]
        autoDiscountCreditNote,
        #endregion
        #region Fields
        
        [TzField("dbID", TzFieldType.String)]
        dbID,
        [TzField("locXMLBackupState",TzFieldType.String, TzCriteriaFilter.clientXMLBackupState)]
        locXMLBackupState,
        [TzField("isPasswordProtected", TzFieldType.False, TzCriteriaFilter.isClientPasswordProtected)]
        isPasswordProtected,
        [TzField("useTordaVo", TzFieldType.False, TzCriteriaFilter.userClient_useTordaVo)]
        useTordaVo,
        [TzField("useEInvoice", TzFieldType.False, TzCriteriaFilter.userClient_useEInvoice)]
        useEInvoice,
        [TzField("useDocuWare", TzFieldType.False, TzCriteriaFilter.userClient_useDocuWare)]
        useDocuWare,
        
        [TzField("useDMS", TzFieldType.False, TzCriteriaFilter.userClient_useDMS)]
        useDMS = 47,
        [TzField("useObbenixArchive", TzFieldType.False, TzCriteriaFilter.userClient_useObbenixArchive)]
        useObbenixArchive,
        [TzField("isDMSUsed", TzFieldType.False, TzCriteriaFilter.userClient_isDMSUsed)]
        isDMSUsed,                                                                             
        [TzReference("clientConfig", TzClientFilter.clientID, TzIsDefaultFilter.clientConfig)]
        clientConfig,
        [TzField("removeDMS", TzFieldType.False)]
        removeDMS,
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        fiscalYearFID,
        [TzField("unique", TzFieldType.True)]
        unique,
        [TzField("num", TzFieldType.Integer0)]
        num,
        [TzField("space", TzFieldType.Integer1)]
        space,
        [TzField("originalID", TzFieldType.Integer1m)]
        originalID,
        [TzField("countDeletedTransactions", TzFieldType.Integer0)]
        countDeletedTransactions,
        [TzField("selected", TzFieldType.False)]
        selected,       
        [TzField("pendingDocumentsInfo", TzFieldType.String)]
        pendingDocumentsInfo,
        [TzField("vatPeriodFID", TzFieldType.Integer1m)]
        vatPeriodFID,
        [TzField("useDmsCount", TzFieldType.Integer0)]
        useDmsCount,
        [TzField("useTordaVoCount", TzFieldType.Integer0)]
        useTordaVoCount,
        [TzField("useObbenixArchiveCount", TzFieldType.Integer0)]
        useObbenixArchiveCount,
        [TzField("useEInvoiceCount", TzFieldType.Integer0)]
        useEInvoiceCount,  
        [TzField("useDocuwareCount", TzFieldType.Integer0)]
        useDocuwareCount, 
        [TzField("isLastUsed", TzFieldType.False)]
        isLastUsed = 67,
        [TzField("warningBankAccount", TzFieldType.False)]
        warningBankAccount,
        [TzField("warningEBICS", TzFieldType.False)]
        warningEBICS,
        [TzField("warningPaymethod", TzFieldType.False)]
        warningPaymethod,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        GUID = dbID,
        DBKEY = dbID,
        WorkCountryCode = countryCode,
        DatabaseID = dbID,
        IsPowerMode = useEInvoice,
        IsSimpleMode = useTordaVo,
        DatabaseName = dbID,
        DeletedTransactions = countDeletedTransactions,
        FBDatabase = dbID,
        FrnDBID = dbID,
        IsAccounting = useDocuWare,
        IsArchive = useObbenixArchive,
        IsLastSuccess = isLastUsed,
        IsPersonal = useDMS,
        Country = countryCode,
        CurClient_CurrVATPeriod = vatPeriodFID,
        CurClient_CurrYearFiscalYear = fiscalYearFID,
        DBID = dbID,
        FiscalYearFID = fiscalYearFID,
        ForeignCurrencyCode = currencyCode,
        Language = languageCode,
        LanguageFID = defLanguageFID,
        VatPeriodFID = vatPeriodFID,
        // bllGetClientList (Systemanmeldung) gibt diese fünf Spalten aus und füllt darin die Lizenzzählungen
        // useDmsCount, useTordaVoCount, useObbenixArchiveCount, useDocuwareCount, useEInvoiceCount, in dieser Reihenfolge
        ExpirationDate = useDmsCount,
        IsAdm = useTordaVoCount,
        IsDoc = useObbenixArchiveCount,
        IsInf = useDocuwareCount,
        IsInfSite = useEInvoiceCount,
        // GetUserClients: Mandant mit DMS-Art, Scan (TordaVo) oder E-Rechnung nutzt das DMS
        isError = isDMSUsed,
        #endregion
        // Namen, unter denen die Mandantenauswahl des Clients (015 TzFormClientSelection) die Spalten liest
        CountryCode = countryCode,
        LanguageCode = languageCode,
        CurrencyCode = currencyCode,
        UserName = userName,
        // Namen der Mandanteneigenschaften (015 TzFormClientDetail)
        KEY_COUNTRY = defCountryFID,
        KEY_CURRENCY = defCurrencyFID,
        KEY_LANGUAGE = defLanguageFID,
        D_USE_FREE_PARTY_NUM = useDebtorFreePartyNum,
        D_USE_FREE_INVOICE_NUM = useDebtorFreeInvoiceNum,
        C_USE_FREE_PARTY_NUM = useCreditorFreePartyNum,
        C_USE_FREE_INVOICE_NUM = useCreditorFreeInvoiceNum,
        UPDATE_DAILY_EXCHANGE_RATES = updateRate,
        UpdateDailyRates = updateRate,
        CONTROL_ISO_CODES = controlMDISO,
        ControlISOcodes = controlMDISO,
        APPLY_DISCOUNT = autoDiscountCreditNote,
        AutoAddDiscountNotes = autoDiscountCreditNote,
        USE_EINVOICE = useEInvoice,
        EInvoiceActive = useEInvoice,
        USE_DOCUWARE = useDocuWare,
        DWIntegratorActive = useDocuWare,
        ACTIVATE_SCAN = useTordaVo,
        ActivateAIScanEnd = useTordaVo,
        UsePassKey = isPasswordProtected,
        Creator = userName,
        // Name, unter dem der Client (015 TzFormAccountStartBalance) die Leitwährung des Mandanten liest
        PersonalCurrency = defCurrencyFID,
        // Name, unter dem die Aufgaben-Maske (026 FormTask) die Auswahl eines Mandanten für eine Aufgabe führt
        Wo_AutomationClientSelected = selected,
        // Name, unter dem die Mehrfachauswahl der Mandanten (026 TelbeNix.TzFormClientSelection) die Auswahl führt
        Selected = selected,
        // Name der Währungsansicht im Client (015 TzCurrencyDVManager): ISO-Codes der Stammdaten prüfen
        d_automaticPMFInterface = controlMDISO,
        // Namen, unter denen die Zahlungsmasken (015 TzManualPaymentEditor, TzPaymentRunEditor) Leitwährung und ihren Code lesen
        CurrencyFID = defCurrencyFID,
        KeyCurrencyFID = defCurrencyFID,
        ClientCurrency = currencyCode,
        // Namen der Eigenschaften eines Mandanten in der Mandantenseite (015 TzClientGridPane): Land, Leitwährung, Sprache
        ClientPlace = countryCode,
        ClientLanguage = languageCode,
        // Namen der Spalten der Mandantenliste (015 TzGridClients)
        Country_Code = countryCode,
        Language_Code_2 = languageCode,
        Currency_Code_3 = currencyCode,
        CFM_Grd_Name_1 = dbID,
        // Leitwährung des Mandanten (015 ReconciliationManager)
        SK_currencyCode = currencyCode,
        Currency = currencyCode,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        cfControlEn = controlMDISO,
        ControlMDISO = controlMDISO,
        DefaultLanguageID = defLanguageFID,
        debtorUseFreeNumbers = useDebtorFreePartyNum,
        creditorUserFreeNumbers = useCreditorFreePartyNum,
        // Leitwährung des Mandanten, mit der die Fehlbuchungs-Masken (015) die Buchungswährung vergleichen
        HomeCurrencyType = defCurrencyFID,
        INVAL_CurrencyID = defCurrencyFID,
        // MWST-Abrechnung (015 TzBaseReportVATOfficialPropertiesControl): Leitwährung des Mandanten
        BaseCurrencyFID = defCurrencyFID,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): Vorgaben des Mandanten
        cfrnFromDate = defRecurrentDateFrom,
        cfrnUntilDate = defRecurrentDateUntil,
        cfrnDefAccrualAccountFID = defAccrualAccountFID,
        cfrnDefDeferralAccountFID = defDeferralAccountFID,
        // Namen der Rückbuchungen (015 TzFormBackPostings, TzFormBackPostingsCF): Leitwährung des Mandanten
        BaseCurrencyID = defCurrencyFID,
        CurrencyID = defCurrencyFID,
        // Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Leitwährung
        LocalCurrencyFID = defCurrencyFID,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
        FreierRNrnZeigen = useDebtorFreeInvoiceNum,
        FreierLNrnZeigen = useCreditorFreeInvoiceNum,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        cFWAEKurzBez = currencyCode,
        iFIDKurs = defCurrencyFID,
        // Warnungen der Mandantenliste (015 TzGridClients): Bankkonto, EBICS-Benutzer, Zahlungsart
        BankAccountWarning = warningBankAccount,
        EBICSUserWarning = warningEBICS,
        PaymentWarning = warningPaymethod,
        // Mandantenkonfiguration (015 TzClientConfig): der Posteingang (E-Rechnungen per Mail) ist in Gebrauch
        Pop3InboxUsage = useEInvoice,
        // Leitwährung des Mandanten, mit der die Kostenstellen-Auszüge (015 TzGridCCStatement) die Kontowährung vergleichen
        ClientCurrencyID = defCurrencyFID,
        // Leitwährung des Mandanten in der Massenänderung (015 TzFormMassChange)
        CURRENCY_FID = defCurrencyFID,
        // Hauptbuch (015 TzGeneralLedgerNavPane): auf die Seite gezogene Belege werden gescannt (Scan mit TordaVo aktiv)
        DoNotScanDirectImports = useTordaVo,
        // Fremdwährungsbewertung (015 TzValuationFCAccountsNavPane): Finanzkonto der Bewertungsbuchungen; keine Spalte des
        // Servers, der Client liest es nur aus der Zeile des Mandanten (leer, solange der Server es nicht liefert)
        [TzField("valuationFinancialAccount", TzFieldType.String, false)]
        ValuationFinancialAccount = warningPaymethod + 1,
        // Rechnungsmasken (015 TzInvoiceTransactionEditor): abweichender MWST-Satz einer Buchung mit erzeugter MWST ohne
        // Rückfrage übernehmen; keine Spalte (nur gelesen, der Server liefert sie nicht: dann wird gefragt)
        [TzField("allowPostingReload", TzFieldType.False, false)]
        ALLOW_POSTING_RELOAD = warningPaymethod + 2,
        doNotUseProForma = ALLOW_POSTING_RELOAD,
    }
        #endregion
}
