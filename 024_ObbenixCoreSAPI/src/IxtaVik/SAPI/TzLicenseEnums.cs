namespace IxtaVik
{
    public enum TzLicenseAction
    {
        None = 0,
        AskUpdate = 1,
        AutoUpdate = 2,
    }
    public enum TzLicenseGroupType
    {
        NONE = 0,
        Misc = 1,
        MasterData = 2,
        COA = 3,
        Client = 4,
        PartyAddress = 5,
        GenerealLedger = 6,
        Receivables = 7,
        Payables = 8,
        Budgeting = 9,
        ReportingSystem = 10,
        Consolidation = 11
    };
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
		APIUsers = 57
	};
	public enum TzLicenseProtectResult
    {
        [TzCommandError(TzCommandError.OK)]
        OK = 0,
        [TzCommandError(TzCommandError.LICENSE_NO_LICENSE, acceptableByUser: true)]
        NotLicensed = 1,
        [TzCommandError(TzCommandError.LICENSE_WRONG_INSTALLATION_CODE)]
        WrongInstallationCode = 2,
        [TzCommandError(TzCommandError.LICENSE_WRONG_INSTALLATION_NODE)]
        WrongInstallationNode = 3,
        [TzCommandError(TzCommandError.LICENSE_WRONG_PRODUCT_NODE)]
        WrongProductGroupNode = 4,
        [TzCommandError(TzCommandError.LICENSE_EMERGENCY_DATE_EXPIERED)]
        EmergencyDateExpiered = 5,
        [TzCommandError(TzCommandError.LICENSE_GLOBAL_RESTRICTION_COUNT_CHECK)]
        RestrictionAmount = 6,
        [TzCommandError(TzCommandError.LICENSE_CANT_START_NETWORK_SERVER)]
        MobilityLicense = 7,
        [TzCommandError(TzCommandError.LICENSE_MOBILE_SYNC_DATE_EXPIERED)]
        MobilitySyncDateExpiered = 8,
        [TzCommandError(TzCommandError.LICENSE_MOBILE_USER_RESTRICTION_COUNT)]
        MobilityUserRestrictionCount = 9,

        [TzCommandError(TzCommandError.LICENSE_ALREADY_USED_BY_ANOTHER_UUL)]
        LicenseAlreadyUsedByAnotherUUL = 10,
        [TzCommandError(TzCommandError.LICENSE_UUL_EMPTY)]
        LicenseUULEmpty = 11,
        [TzCommandError(TzCommandError.LICENSE_UUL_SAME_INSTALL_KEY)]
        LicenseUULSameInstallKey = 12,
        [TzCommandError(TzCommandError.LICENSE_COMPANY_LICENSE_KEY_DUPLICATED)]
        LicenseCodeDuplication = 13, //For the company license
        [TzCommandError(TzCommandError.LICENSE_EXPIRED)]
        LicenseExpired = 14,

        [TzCommandError(TzCommandError.LICENSE_SERVER_INSTANCE_LICENSE_KEY_DUPLICATED)]
        LicenseCodeDuplicationInServerInstances = 15,

        [TzCommandError(TzCommandError.LICENSE_GLOBAL_CLIENT_RESTRICTION_COUNT_CHECK)]
        ClientRestrictionAmount = 16,
    };
    public enum TzLicenseRole
    {
        Normal = 0,
        Mobility = 1
    };
    public enum TzLicenseStatus
    {
        Demo = 0,
        Normal = 1,
        Emergency = 3
    };
    public enum TzLicenseType
    {
        Normal = 100,
        Rental = 200,
        Demo = 300,
    };
}
