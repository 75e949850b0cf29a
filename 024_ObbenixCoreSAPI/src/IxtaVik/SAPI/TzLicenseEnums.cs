namespace IxtaVik
{
    public enum TzLicenseItemType
    {
        NONE = 0,
        UserAccount = 1,
        Country = 2,
        Currency = 3,
        Language = 4,
        Bank = 5,
        BankAccount = 6,
        Depreciation = 7,
        InterestRate = 8,
        NumberRange = 9,
        Partner = 10,
        PaymentType = 11,
        PaymentTerm = 12,
        ReminderLevel = 13,
        VATCode = 14,
        ZipCode = 15,
        MDReports = 16,
        Client = 17,
        UserClient = 18,
        FiscalYear = 19,
        ClientReports = 20,
        ChartOfAccounts = 21,//COA
        CostCenter = 22,
        COAReports = 23,
        PartyAddress = 24,
        Import = 25,
        Export = 26,
        PartyAddressReports = 27,
        GeneralTransaction = 28,
        MoneyTransaction = 29,
        GLReports = 30,
        RecurrentTransaction = 31,
        SalesInvoice = 32,
        SalesManualPayment = 33,
        SalesPaymentRun = 34,
        ESR = 35,
        ReminderRun = 36,
        ReceivablesReports = 37,
        LSV = 38,
        PurchaseInvoice = 39,
        PurchaseManualPayment = 40,
        PurchasePaymentRun = 41,
        PayablesReports = 42,
        Budgeting = 43,
        BudgetingReports = 44,
        OtherReports = 45,
        Consolidation = 46,
        Document = 47,
        InvoiceReport = 48,

		[TzLocalization(536100, "Obbenix Scan")]
		TordaVo = 49,
		[TzLocalization(536101, "E-Invoice")]
		EInvoice = 50,
		[TzLocalization(536102, "DocuWare")]
		DocuWare = 51,
		[TzLocalization(536103, "Obbenix DMS Viewer")]
		DMSViewer = 52,
		[TzLocalization(536104, "Obbenix Archive")]
		ObbenixArchive = 53,
		[TzLocalization(536105, "DMS")]
		DMS = 54,
		[TzLocalization(536106, "Web Application")]
		WebApplication = 55,
		[TzLocalization(536107, "Web User Packages")]
		WebUsersPackage = 56,
		[TzLocalization(536108, "REST/API User Packages")]
		APIUsers = 57,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		TZLIZ_USERACCOUNT = UserAccount,
		Users = UserAccount,
		TZLIZ_USERCLIENT = UserClient,
		TZLIZ_CONSOLIDA = Consolidation,
		IntrnlDMSDocuWre = DocuWare,
		WebUserPackage = WebUsersPackage,
		TZLIZ_WEBACCOUNT = WebUsersPackage,
		ApiUser = APIUsers,
	};
}
