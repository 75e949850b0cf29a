namespace IxtaVik
{
    #region TzLicenseItemType
    //<summary>license item types</summary>
    public enum TzLicenseItemType
    {
        [TzNONELicenseItem()]
        NONE,                   //HSLC_NONE  
        
        [TzUserAccountLicenseItem()]
        UserAccount,             //HSLC_USERACCOUNT  // --- Anwender-Konto ---

		//master data
        [TzMDLicenseItem(TzLicenseItemType.Country)] 
        Country,                 //HLSC_LAND--          
        [TzCurrencyLicenseItem()]
        Currency,                //HSLC_WÄHRUNG
        [TzMDLicenseItem(TzLicenseItemType.Language)] 
        Language,                //HSLC_SPRACHE
        [TzMDLicenseItem(TzLicenseItemType.Bank)] 
        Bank,                    //HSLC_BANK
        [TzMDLicenseItem(TzLicenseItemType.BankAccount)] 
        BankAccount,             //HSLC_BANKKONTEN
        [TzMDLicenseItem(TzLicenseItemType.Depreciation)] 
        Depreciation,            //HSLC_ABSCHREIBUNGEN
        [TzMDLicenseItem(TzLicenseItemType.InterestRate)] 
        InterestRate,            //HSLC_ZINSSAETZE
        [TzMDLicenseItem(TzLicenseItemType.NumberRange)] 
        NumberRange,             //HSLC_NUMMERNKREISE
        [TzMDLicenseItem(TzLicenseItemType.Partner)] 
        Partner,                 //HSLC_PARTNER        
        [TzMDLicenseItem(TzLicenseItemType.PaymentType)] 
        PaymentType,             //HSLC_ZAHLUNGSARTEN
        [TzMDLicenseItem(TzLicenseItemType.PaymentTerm)] 
        PaymentTerm,             //HSLC_ZAHLUNGSBEDINGUNGEN            
        [TzMDLicenseItem(TzLicenseItemType.ReminderLevel)] 
        ReminderLevel,           //HSLC_MAHNSTUFEN
        [TzMDLicenseItem(TzLicenseItemType.VATCode)] 
        VATCode,                 //HSLC_MWSTCODE
        [TzMDLicenseItem(TzLicenseItemType.ZipCode)] 
        ZipCode,                 //HSLC_PLZ

        [TzMDLicenseItem(TzLicenseItemType.MDReports)]
        MDReports,               //HSLC_STAMMDATENBERICHTE

        //client
        [TzClientLicenseItem()] 
        Client,                 //HSLC_MANDANT
        [TzUserClientLicenseItem()] 
        UserClient,             //HSLC_USERMANDANT
        [TzFiscalYearLicenseItem()] 
        FiscalYear,             //HSLC_GESCHAEFTSJAHR
        [TzClientModeLicenseItem(TzLicenseItemType.ClientReports)] 
        ClientReports,          //HSLC_MANDANTENBERICHTE                
        
        //coa
        [TzCOALicenseItem(TzLicenseItemType.ChartOfAccounts)] 
        ChartOfAccounts,        //HSLC_KONTENPLAN  
        [TzCOALicenseItem("1020", TzLicenseItemType.CostCenter)] 
        CostCenter,             //HSLC_KOSTENSTELLEN
        [TzCOALicenseItem(TzLicenseItemType.COAReports)] 
        COAReports,             //HSLC_KONTENPLANBERICHTE

        //address
        [TzPartyLicenseItem()] 
        PartyAddress,           //HSLC_ADRESSEN
        [TzPartyAddressLicenseItem(TzLicenseItemType.Import)] 
        Import,                 //HSLC_IMPORTADRESSSEN
        [TzPartyAddressLicenseItem(TzLicenseItemType.Export)] 
        Export,                 //HSLC_EXPORTADRESSSEN
        [TzPartyAddressLicenseItem(TzLicenseItemType.PartyAddressReports)] 
        PartyAddressReports,    //HSLC_ADRESSENBERICHTE

        //Finance:GeneralLedger
        [TzTransactionLicenseItem()]
        GeneralTransaction,     //HSLC_BUCHUNGEN
        [TzGenerealLedgerLicenseItem(TzLicenseItemType.MoneyTransaction)] 
        MoneyTransaction,       //HSLC_GELDVERKEHR
        [TzGenerealLedgerLicenseItem(TzLicenseItemType.GLReports)] 
        GLReports,              //HSLC_ABSCHLUSSBERICHTE

        [TzRecurrentTransactionLicenseItem()]
        RecurrentTransaction,  //HSLC_WIEDERKEHRENDEBUCHUNGEN
        
        //Finance:Receivables
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesInvoice)] 
        SalesInvoice,           //HSLC_VERKAUFSBELEGE
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesManualPayment)] 
        SalesManualPayment,         //HSLC_INCASSO
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesPaymentRun)] 
        SalesPaymentRun,        //HSLC_INCASSOLAUF        
        [TzReceivablesLicenseItem(TzLicenseItemType.ESR)] 
        ESR,                    //HSLC_BVR
        [TzReceivablesLicenseItem(TzLicenseItemType.ReminderRun)] 
        ReminderRun,            //HSLC_MAHNLAUF
        [TzReceivablesLicenseItem(TzLicenseItemType.ReceivablesReports)] 
        ReceivablesReports,     //HSLC_FORDERUNGSBERICHTE
        [TzReceivablesLicenseItem("3010", TzLicenseItemType.LSV)] 
        LSV,                    //HSLC_LSV

        //Finance:Payables
        [TzPayablesLicenseItem(TzLicenseItemType.PurchaseInvoice)] 
        PurchaseInvoice,        //HSLC_KREDITORENBELEGE
        [TzPayablesLicenseItem(TzLicenseItemType.PurchaseManualPayment)] 
        PurchaseManualPayment,      //HSLC_ZAHLUNGSVERKEHR
        [TzPayablesLicenseItem(TzLicenseItemType.PurchasePaymentRun)] 
        PurchasePaymentRun,     //HSLC_ZAHLUNGSLAUF
        [TzPayablesLicenseItem(TzLicenseItemType.PayablesReports)] 
        PayablesReports,        //HSLC_VERBINDLICHKEITSBERICHTE

        //Finance:budgeting
        [TzBudgetingLicenseItem(TzLicenseItemType.Budgeting)] 
        Budgeting,              //HSLC_BUDGETIERUNG
        [TzBudgetingLicenseItem(TzLicenseItemType.BudgetingReports)] 
        BudgetingReports,       //HSLC_BUDGETIERUNGSBERICHTE

        //Finance:ReportingSystem
        [TzReportingSystemLicenseItem(TzLicenseItemType.OtherReports)] 
        OtherReports,           //HSLC_SONSTIGEBERICHTE

        //Finance:Consolidation
        [TzConsolidationLicenseItem(TzLicenseItemType.Consolidation)] 
        Consolidation,          //HSLC_KONSOLIDIERUNG

        [TzReportingSystemLicenseItem(TzLicenseItemType.Document)]
        Document,               //HSLC_BELEGEARCHIVIERUNG
           
        [TzReceivablesLicenseItem(TzLicenseItemType.InvoiceReport)]
        InvoiceReport,          //HSLC_RECHNUNGSFORMULARE /* HSLC_EBILL */
        
        [TzClientDependentLicenseItem(TzUserClientFilter.useTordaVo, "2100", "2110", TzLicenseItemType.TordaVo, "4000", "4010")]
        [TzLocalization(536100, "Obbenix Scan", null)] 
        TordaVo,          //HSLC_TORDAVO = 49,

        [TzClientDependentLicenseItem(TzUserClientFilter.useEInvoice, "2200", "2210", TzLicenseItemType.EInvoice)]
        [TzLocalization(536101, "E-Invoice", null)]
        EInvoice,          //HSLC_EINVOICE = 50,

        [TzClientDependentLicenseItem(TzUserClientFilter.useDocuWare, "4000", TzLicenseItemType.DocuWare)]
        [TzLocalization(536102, "DocuWare", null)]
        DocuWare,           //HSLC_DOCUWARE

        [TzClientDependentLicenseItem(TzUserClientFilter.useObbenixArchive, "1100", "1110", TzLicenseItemType.ObbenixArchive, "2100", "2110")]
        [TzLocalization(536104, "Obbenix Archive", null)]
        ObbenixArchive = 53,       //HSLC_TOPALARCHIV = 53

		[TzClientDependentLicenseItem(TzUserClientFilter.useDMS, "4000", "4010", TzLicenseItemType.DMS)]
        [TzLocalization(536105, "DMS", null)]
        DMS,                //HSCL_DMS = 54

        [TzMiscLicenseItem("5000", TzLicenseItemType.WebApplication)]
        [TzLocalization(536106, "Web Application", null)]
        WebApplication,     //HSLC_WEB_APP = 55

        [TzWebUserPackage()]
        [TzLocalization(536107, "Web User Packages", null)]
        WebUsersPackage,    //HSLC_WEB_USER_PACK = 56

        [TzApiUser()]
        [TzLocalization(536108, "REST/API User Packages", null)]
        APIUsers            //HSLC_API_USER_PACK = 57
        
    }
    #endregion
    
    public enum TzLicenseAction
    {
        None,
        AskUpdate,
        AutoUpdate
    }
}
