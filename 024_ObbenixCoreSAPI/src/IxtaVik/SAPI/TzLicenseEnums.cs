/*
 * Enumerates license items, each explicitly numbered from 0 to 57 and tagged with a license-item
 * attribute. Aliases follow: extra names assigned from an existing member, so they share its value
 * and carry no attributes of their own. Callers can test, say, ModuleDTA or PayablesPaymentRuns
 * and get the same value, 41, as PurchasePaymentRun. Because aliases are defined by name, they
 * follow the base member if its number changes. Enum.GetNames lists every alias alongside the base
 * names.
 */
namespace IxtaVik
{
    public enum TzLicenseItemType
    {
        [TzNONELicenseItem]
        NONE = 0,
        [TzUserAccountLicenseItem]
        UserAccount = 1,
        /// <summary>
        /// Most attributes from here on take the member they decorate as argument; the rest, like
        /// those on NONE and UserAccount, take none.
        /// </summary>
        [TzMDLicenseItem(TzLicenseItemType.Country)]
        Country = 2,
        [TzCurrencyLicenseItem]
        Currency = 3,
        [TzMDLicenseItem(TzLicenseItemType.Language)]
        Language = 4,
        [TzMDLicenseItem(TzLicenseItemType.Bank)]
        Bank = 5,
        [TzMDLicenseItem(TzLicenseItemType.BankAccount)]
        BankAccount = 6,
        [TzMDLicenseItem(TzLicenseItemType.Depreciation)]
        Depreciation = 7,
        [TzMDLicenseItem(TzLicenseItemType.InterestRate)]
        InterestRate = 8,
        [TzMDLicenseItem(TzLicenseItemType.NumberRange)]
        NumberRange = 9,
        [TzMDLicenseItem(TzLicenseItemType.Partner)]
        Partner = 10,
        [TzMDLicenseItem(TzLicenseItemType.PaymentType)]
        PaymentType = 11,
        [TzMDLicenseItem(TzLicenseItemType.PaymentTerm)]
        PaymentTerm = 12,
        [TzMDLicenseItem(TzLicenseItemType.ReminderLevel)]
        ReminderLevel = 13,
        [TzMDLicenseItem(TzLicenseItemType.VATCode)]
        VATCode = 14,
        [TzMDLicenseItem(TzLicenseItemType.ZipCode)]
        ZipCode = 15,
        [TzMDLicenseItem(TzLicenseItemType.MDReports)]
        MDReports = 16,
        [TzClientLicenseItem]
        Client = 17,
        [TzUserClientLicenseItem]
        UserClient = 18,
        [TzFiscalYearLicenseItem]
        FiscalYear = 19,
        [TzClientModeLicenseItem(TzLicenseItemType.ClientReports)]
        ClientReports = 20,
        [TzCOALicenseItem(TzLicenseItemType.ChartOfAccounts)]
        ChartOfAccounts = 21,//COA
        [TzCOALicenseItem(TzLicenseItemType.CostCenter)]
        CostCenter = 22,
        [TzCOALicenseItem(TzLicenseItemType.COAReports)]
        COAReports = 23,
        [TzPartyLicenseItem]
        PartyAddress = 24,
        [TzPartyAddressLicenseItem(TzLicenseItemType.Import)]
        Import = 25,
        [TzPartyAddressLicenseItem(TzLicenseItemType.Export)]
        Export = 26,
        [TzPartyAddressLicenseItem(TzLicenseItemType.PartyAddressReports)]
        PartyAddressReports = 27,
        [TzTransactionLicenseItem]
        GeneralTransaction = 28,
        [TzGenerealLedgerLicenseItem(TzLicenseItemType.MoneyTransaction)]
        MoneyTransaction = 29,
        [TzGenerealLedgerLicenseItem(TzLicenseItemType.GLReports)]
        GLReports = 30,
        [TzRecurrentTransactionLicenseItem]
        RecurrentTransaction = 31,
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesInvoice)]
        SalesInvoice = 32,
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesManualPayment)]
        SalesManualPayment = 33,
        [TzReceivablesLicenseItem(TzLicenseItemType.SalesPaymentRun)]
        SalesPaymentRun = 34,
        [TzReceivablesLicenseItem(TzLicenseItemType.ESR)]
        ESR = 35,
        [TzReceivablesLicenseItem(TzLicenseItemType.ReminderRun)]
        ReminderRun = 36,
        [TzReceivablesLicenseItem(TzLicenseItemType.ReceivablesReports)]
        ReceivablesReports = 37,
        [TzReceivablesLicenseItem(TzLicenseItemType.LSV)]
        LSV = 38,
        [TzPayablesLicenseItem(TzLicenseItemType.PurchaseInvoice)]
        PurchaseInvoice = 39,
        [TzPayablesLicenseItem(TzLicenseItemType.PurchaseManualPayment)]
        PurchaseManualPayment = 40,
        [TzPayablesLicenseItem(TzLicenseItemType.PurchasePaymentRun)]
        PurchasePaymentRun = 41,
        [TzPayablesLicenseItem(TzLicenseItemType.PayablesReports)]
        PayablesReports = 42,
        [TzBudgetingLicenseItem(TzLicenseItemType.Budgeting)]
        Budgeting = 43,
        [TzBudgetingLicenseItem(TzLicenseItemType.BudgetingReports)]
        BudgetingReports = 44,
        [TzReportingSystemLicenseItem(TzLicenseItemType.OtherReports)]
        OtherReports = 45,
        [TzConsolidationLicenseItem(TzLicenseItemType.Consolidation)]
        Consolidation = 46,
        [TzMiscLicenseItem(TzLicenseItemType.Document)]
        Document = 47,
        [TzMiscLicenseItem(TzLicenseItemType.InvoiceReport)]
        InvoiceReport = 48,

		/// <summary>
		/// From here the misc attribute gets an empty string before the member, and TzLocalization
		/// pairs a numeric text id with default display text, e.g. 536100 for TordaVo.
		/// </summary>
		[TzMiscLicenseItem("", TzLicenseItemType.TordaVo)]
		[TzLocalization(536100, "Obbenix Scan")]
		TordaVo = 49,
		[TzMiscLicenseItem("", TzLicenseItemType.EInvoice)]
		[TzLocalization(536101, "E-Invoice")]
		EInvoice = 50,
		[TzMiscLicenseItem("", TzLicenseItemType.DocuWare)]
		[TzLocalization(536102, "DocuWare")]
		DocuWare = 51,
		[TzMiscLicenseItem("", TzLicenseItemType.DMSViewer)]
		[TzLocalization(536103, "Obbenix DMS Viewer")]
		DMSViewer = 52,
		[TzMiscLicenseItem("", TzLicenseItemType.ObbenixArchive)]
		[TzLocalization(536104, "Obbenix Archive")]
		ObbenixArchive = 53,
		[TzMiscLicenseItem("", TzLicenseItemType.DMS)]
		[TzLocalization(536105, "DMS")]
		DMS = 54,
		[TzMiscLicenseItem("", TzLicenseItemType.WebApplication)]
		[TzLocalization(536106, "Web Application")]
		WebApplication = 55,
		/// <summary>
		/// The last two numbered items use their own attribute types with no argument.
		/// </summary>
		[TzWebUserPackage]
		[TzLocalization(536107, "Web User Packages")]
		WebUsersPackage = 56,
		[TzApiUser]
		[TzLocalization(536108, "REST/API User Packages")]
		APIUsers = 57,
		/// <summary>
		/// WebUserPackage and WebUsersPackage are both 56, as are ApiUser and APIUsers with 57;
		/// Enum.ToString on such a value may return either name, so comparing values is reliable
		/// where comparing ToString output is not.
		/// </summary>
		WebUserPackage = WebUsersPackage,
		ApiUser = APIUsers,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		TZLIZ_USERACCOUNT = UserAccount,
		Users = UserAccount,
		TZLIZ_USERCLIENT = UserClient,
		TZLIZ_CONSOLIDA = Consolidation,
		IntrnlDMSDocuWre = DocuWare,
		// Dokumentablage über den Server (OnTransactionFileManager.IsLicensed): die Lizenz für alle DMS-Anbieter
		AllDMSProviders = DMS,
		TZLIZ_WEBACCOUNT = WebUsersPackage,
		// Kostenstellenliste (GetCostCenterList): Kostenstellen und Projekte
		ProjectAccounting = CostCenter,
		// Datenanfragen der Webanwendung (PellaRex)
		DataRequest = WebApplication,
		// Namen, unter denen die Aufrufer (015 PelvaTor: Seiten und Menüs) die Lizenzposten verwenden
		None = NONE,
		/// <summary>
		/// None and none differ only in case; both equal NONE, 0, the value
		/// default(TzLicenseItemType) also takes.
		/// </summary>
		none = NONE,
		ClientMode = Client,
		ClientReport = ClientReports,
		COAReport = COAReports,
		CostCenterMode = CostCenter,
		BudgetReport = BudgetingReports,
		GeneralJournal = GeneralTransaction,
		GeneralLedgerReport = GLReports,
		InternalBank = BankAccount,
		Invoicing = SalesInvoice,
		ManualPayments = SalesManualPayment,
		PaymentRuns = SalesPaymentRun,
		MasterDataReport = MDReports,
		ModuleRecurrentTransactions = RecurrentTransaction,
		PartyAddressReport = PartyAddressReports,
		PayablesInvoicing = PurchaseInvoice,
		PayablesManualPayments = PurchaseManualPayment,
		PayablesPaymentRuns = PurchasePaymentRun,
		PayablesReport = PayablesReports,
		ReceivablesReport = ReceivablesReports,
		ReminderFee = ReminderLevel,
		Reminders = ReminderRun,
		VatCode = VATCode,
        // Namen, unter denen die Navigationsseiten des Clients (015) ihre Lizenz angeben
        AddreessBook = PartyAddress,
        COAMode = ChartOfAccounts,
        /// <summary>
        /// LE_Finance and BankStatement both name 29, MoneyTransaction, so a check on either gives
        /// the same answer.
        /// </summary>
        LE_Finance = MoneyTransaction,
        BankStatement = MoneyTransaction,
        BankCommunication = LSV,
        /// <summary>
        /// ModuleDTA, PayablesPaymentRuns and EnableBillPaymentRun all equal PurchasePaymentRun,
        /// 41.
        /// </summary>
        ModuleDTA = PurchasePaymentRun,
        Receivables = ESR,
        Sales = SalesInvoice,
        /// <summary>
        /// DMS_Import equals TordaVo, 49.
        /// </summary>
        DMS_Import = TordaVo,
        DMS_Works = DMS,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType)
        EnableInvoice = SalesInvoice,
        EnableInvoicePayment = SalesManualPayment,
        EnableInvoicePaymentRun = SalesPaymentRun,
        EnableInvoicePaymentRunEsr = ESR,
        EnableBill = PurchaseInvoice,
        EnableBillPayment = PurchaseManualPayment,
        EnableBillPaymentRun = PurchasePaymentRun,
        // Formelseite (MIS) des Berichtswesens (015 TzMISNavPane): Lizenzposition des Berichtswesens
        TL_BusinessPortal = OtherReports,
	};
}
