/*
 * Declares delegate signatures and enums shared across the PelvaTor namespace: handler shapes for
 * registration, templates, command results and tree drag-and-drop, plus value sets for menu modes,
 * parties, invoices, grids, due dates and report printing. None of it holds logic; code elsewhere
 * passes these values around and switches on them. Most enums take their numbers from declaration
 * order, so inserting or reordering members renumbers everything after the change. Several
 * ModeActionEnum members carry a TzLocalization attribute with a number and a fallback text.
 */
using System;
using TelbeNix;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// All four parameters are strings, so callers and handlers depend on the positional order
	/// user, pass, email, fullName; swapping two arguments would still compile.
	/// </summary>
	public delegate void RegisterEventHandler(string user, string pass, string email, string fullName);
	/// <summary>
	/// The two template handler signatures take the same TzTemplateSettings argument and differ
	/// only in return type: this one returns nothing.
	/// </summary>
	public delegate void TemplateEventHandler1(TzTemplateSettings template);
	/// <summary>
	/// Returns a bool to the invoker, unlike TemplateEventHandler1.
	/// </summary>
	public delegate bool TemplateEventHandler2(TzTemplateSettings template);
	/// <summary>
	/// Takes no arguments and hands back a TzCommandError.
	/// </summary>
	public delegate TzCommandError ResultEventHandler();

	/// <summary>
	/// Values are pinned explicitly from 0 to 5, so reordering members does not change them. Being
	/// internal, the enum is usable only inside this assembly. An unset field holds 0, which is
	/// None.
	/// </summary>
	internal enum TzColumnType
	{
		None = 0,
		Code = 1,
		Quoter = 2,
		Month = 3,
		Amount = 4,
		Auto = 5
	}

	/// <summary>
	/// Explicit values 0 to 2 keep the numbers fixed. Each member's attribute text repeats the
	/// member name.
	/// </summary>
	public enum TzBeamTimePeriod
	{
		[TzLocalization(298622, "SEC", null)]
		SEC = 0,
		[TzLocalization(298623, "MIN", null)]
		MIN = 1,
		[TzLocalization(298624, "HOUR", null)]
		HOUR = 2
	};

	/// <summary>
	/// No member sets a value, so None is 0, ReportLink 1, Obbenix 2, Client 3, and so on by
	/// position. Adding a member anywhere shifts every later value. Top-level group entries use
	/// attribute numbers 800 to 809 (Client 800 up to ReportingSystem 809), and the members that
	/// follow each group use larger numbers. Attribute numbers need not be unique, so only the enum
	/// member itself tells two same-labelled entries apart.
	/// </summary>
	public enum ModeActionEnum
	{
		/// <summary>
		/// First member, so default(ModeActionEnum) and any unset field equal None.
		/// </summary>
		None,
		//Reports Link

		[TzLocalization(0, "ReportLink", null)]
		ReportLink,

		//OBBENIX Menüs
		[TzLocalization(535020, "Obbenix", null)]
		Obbenix,

		//Mandant Menüs
		[TzLocalization(800, "Client", null)]
		Client,
		[TzLocalization(3800, "Clients", null)]
		ClientMode,
		[TzLocalization(3804, "Reports", null)]
		ClientReportMode,
		[TzLocalization(535021, "Create New Client", null)]
		CreateNewClient,
		[TzLocalization(535022, "Client Properties", null)]
		ClientProperties,
		[TzLocalization(535023, "Verify Client", null)]
		VerifyClient,
		[TzLocalization(535024, "Import Client", null)]
		ImportClient,
		[TzLocalization(535025, "Export Client", null)]
		ExportClient,
		[TzLocalization(535026, "Delete Client", null)]
		DeleteClient,

		[TzLocalization(3802, "Fiscal Years", null)]
		FiscalYearMode,
		[TzLocalization(535027, "Create New FiscalYear", null)]
		CreateNewFiscalYear,
		[TzLocalization(535028, "FiscalYear Properties", null)]
		FiscalYearProperties,
		[TzLocalization(535029, "FiscalYear Delete", null)]
		DeleteFiscalYear,

		//Stammdaten
		[TzLocalization(801, "Master Data", null)]
		MasterData,
		[TzLocalization(6000, "Master Data", null)]
		MasterDataMode,
		[TzLocalization(6001, "Country", null)]
		MDCountry,
		[TzLocalization(6002, "Currency", null)]
		MDCurrency,
		[TzLocalization(6003, "Language", null)]
		MDLanguage,
		[TzLocalization(6004, "Bank", null)]
		MDBank,
		[TzLocalization(6005, "Internal Bank Account", null)]
		MDInternalBankAccount,
		[TzLocalization(6006, "Depreciation", null)]
		MDDepreciation,
		[TzLocalization(6007, "Interest Rate", null)]
		MDInterestRate,
		[TzLocalization(6008, "Number Range", null)]
		MDNumberRange,
		[TzLocalization(6009, "Partner", null)]
		MDPartner,
		[TzLocalization(6010, "Payment Type", null)]
		MDPaymentType,
		[TzLocalization(6011, "Payment Term", null)]
		MDPaymentTerm,
		[TzLocalization(6012, "Reminder Fee", null)]
		MDReminderFee,
		[TzLocalization(6013, "VAT Code", null)]
		MDVATCode,
		[TzLocalization(6014, "ZIP Code", null)]
		MDZipCode,

		[TzLocalization(6015, "Reports", null)]
		MDReportMode,

		// Chart of Accounts
		[TzLocalization(802, "Chart of Accounts", null)]
		COA,
		[TzLocalization(12000, "Chart of Accounts", null)]
		COAMode,
		[TzLocalization(12001, "Create New COA", null)]
		COACreateNewCOA,
		[TzLocalization(12002, "Create New COA View", null)]
		COACreateNewCOAView,
		[TzLocalization(12005, "Create New Account Area", null)]
		COACreateNewAccArea,
		/// <summary>
		/// Declaration order, not the attribute number, sets the enum value: CostCenterMode (12003)
		/// comes after COACreateNewAccArea (12005), and ProjectMode (12007) sits before
		/// COAReportMode (12004).
		/// </summary>
		[TzLocalization(12003, "Cost Centers", null)]
		CostCenterMode,
		[TzLocalization(12007, "Projects", null)]
		ProjectMode,

		[TzLocalization(12004, "Reports", null)]
		COAReportMode,

		// Addressen
		[TzLocalization(803, "Party Address", null)]
		PartyAddress,
		[TzLocalization(26000, "Party Address", null)]
		PartyAddressMode,
		[TzLocalization(535030, "All Parties", null)]
		PartyMode,
		[TzLocalization(535031, "Debtors", null)]
		PartyDebtorMode,
		[TzLocalization(535032, "Creditors", null)]
		PartyCreditorMode,
		[TzLocalization(26501, "New Party", null)]
		PartyNewParty,
		[TzLocalization(29700, "Course of business", null)]
		PartyCourseOfBusinessMode,
		[TzLocalization(29701, "All Parties", null)]
		PartyCourseOfBusinessPartyMode,
		[TzLocalization(29702, "Debtors", null)]
		PartyCourseOfBusinessDebtorMode,
		[TzLocalization(29703, "Creditors", null)]
		PartyCourseOfBusinessCreditorMode,

		[TzLocalization(26010, "Reports", null)]
		PartyReportMode,

		//Fibu
		[TzLocalization(804, "General Ledger", null)]
		GeneralLedger,
		[TzLocalization(34000, "General Transaction", null)]
		GeneralTransactionMode,
		/// <summary>
		/// NoTransactions carries 34009 yet is declared before LastTransactions (34002) and
		/// AllTransactions (34001); the attribute numbers play no part in ordering.
		/// </summary>
		[TzLocalization(34009, "No transactions", null)]
		NoTransactions,
		[TzLocalization(34002, "Last transactions", null)]
		LastTransactions,
		[TzLocalization(34001, "All transactions", null)]
		AllTransactions,
		[TzLocalization(535033, "Create Simple Transaction", null)]
		CreateSimpleTransaction,
		[TzLocalization(535034, "Create Compound Transaction", null)]
		CreateCompoundTransaction,
		[TzLocalization(535038, "Edit Templates", null)]
		EditTransactionTemplates,
		[TzLocalization(34003, "Money Transaction", null)]
		MoneyTransactionMode,
		[TzLocalization(535035, "Create Money Transaction", null)]
		CreateMoneyTransaction,

		/// <summary>
		/// The only member in this file that uses the four-argument attribute form: a text first,
		/// two nulls, then a string key instead of a number.
		/// </summary>
		[TzLocalization("Accounting synchronization", null, null, "ID_ACC_SYNC")]
		AccountingSynchronization,

		[TzLocalization(35402, "Reconciliation", null)]
		Reconciliation,
		[TzLocalization(34007, "Valuation of FC Accounts", null)]
		ValuationMode,
		[TzLocalization(34108, "Valuate FC Accounts", null)]
		ValuateFCAccounts,
		[TzLocalization(34008, "Automatic Transactions", null)]
		RecurrentTransactionMode,
		[TzLocalization(35751, "New Automatic Transaction", null)]
		NewRecurrentTransaction,
		[TzLocalization(35752, "Generate Transactions", null)]
		GenerateRecurrentTransactions,
		[TzLocalization(118409, "Standing Order", null)]
		StandingOrderMode,
		[TzLocalization(118410, "New Standing Order", null)]
		NewStandingOrder,
		[TzLocalization(36200, "Balance Sheet", null)]
		BalanceSheetMode,

		[TzLocalization(34006, "Reports", null)]
		GLReportMode,

		// Debitor
		[TzLocalization(805, "Receivables", null)]
		Receivables,
		[TzLocalization(46000, "Sales Invoices", null)]
		ReceivablesInvoiceMode,
		[TzLocalization(46011, "No Receivables Invoices", null)]
		NoSalesInvoices,
		[TzLocalization(46002, "Open Receivables Invoices", null)]
		OpenSalesInvoices,
		[TzLocalization(46001, "All Receivables Invoices", null)]
		AllSalesInvoices,
		[TzLocalization(535036, "Create Receivables Invoice", null)]
		CreateSalesInvoice,
		[TzLocalization(46004, "Manual Payments", null)]
		ReceivablesManualPaymentMode,
		[TzLocalization(46012, "No Receivables Manual Payments", null)]
		NoReceivablesManualPayments,
		[TzLocalization(62150, "Last Receivables Manual Payments", null)]
		LastReceivablesManualPayments,
		[TzLocalization(62151, "All Receivables Manual Payments", null)]
		AllReceivablesManualPayments,
		[TzLocalization(46901, "New Manual Payment", null)]
		NewReceivablesManualPayment,

		[TzLocalization(46005, "Payment Runs", null)]
		ReceivablesPaymentRunMode,
		[TzLocalization(62101, "Not Confimed Receivables Payment Runs", null)]
		NotConfirmedReceivablesPaymentRuns,
		[TzLocalization(62102, "All Receivables Payment Runs", null)]
		AllReceivablesPaymentRuns,
		[TzLocalization(52901, "New Receivables Payment Run", null)]
		NewReceivablesPaymentRun,
		[TzLocalization(52902, "Generate LSV", null)]
		GenerateLSV,
		[TzLocalization(53300, "Generate Debit Direct", null)]
		GenerateDebitDirect,
		[TzLocalization(47376, "Generate PAIN.008", null)]
		GeneratePAIN008,
		[TzLocalization(46006, "ESR Payments", null)]
		ReceivablesESRPayments,
		[TzLocalization(53100, "Last ESR Payment Runs", null)]
		LastReceivablesESRPayments,
		[TzLocalization(53101, "All ESR Payment Runs", null)]
		AllReceivablesESRPayments,
		[TzLocalization(53001, "New Payment Run ESR", null)]
		NewReceivablesESRPayment,
		[TzLocalization(46007, "Reminders", null)]
		ReminderMode,
		[TzLocalization(53153, "Not Confirmed Reminders", null)]
		NotConfirmedReminders,
		[TzLocalization(53154, "Confirmed Reminders", null)]
		ConfirmedReminders,
		[TzLocalization(53155, "Max. Reminders", null)]
		MaxReminders,
		[TzLocalization(53150, "All Reminders", null)]
		AllReminders,
		[TzLocalization(51201, "Create New Reminders", null)]
		NewReminders,

		/// <summary>
		/// This block repeats the attribute numbers and texts of the PartyAddress block (803,
		/// 535030 to 535032, 29700 to 29703, 26501). PartyAddressMode and DebtorMode therefore
		/// share a label but remain distinct enum values.
		/// </summary>
		[TzLocalization(803, "Party Address", null)]
		DebtorMode,
		[TzLocalization(535030, "All Parties", null)]
		DebtorPartyMode,
		[TzLocalization(535031, "Debtors", null)]
		DebtorDebtorMode,
		[TzLocalization(535032, "Creditors", null)]
		DebtorCreditorMode,
		[TzLocalization(29700, "Course of business", null)]
		DebtorCourseOfBusinessMode,
		[TzLocalization(29701, "All Parties", null)]
		DebtorCourseOfBusinessPartyMode,
		[TzLocalization(29702, "Debtors", null)]
		DebtorCourseOfBusinessDebtorMode,
		[TzLocalization(29703, "Creditors", null)]
		DebtorCourseOfBusinessCreditorMode,
		[TzLocalization(26501, "New Party", null)]
		DebtorNewParty,

		[TzLocalization(46008, "Reports", null)]
		ReceivablesReportMode,

		[TzLocalization(520131, "Debtor Payment Orders", null)]
		ReceivablesPaymentOrderMode,
		[TzLocalization(520132, "Pending Debtor Payment Orders", null)]
		ReceivablesPendingPaymentOrders,
		[TzLocalization(520133, "All Debtor Payment Orders", null)]
		AllReceivablesPaymentOrders,

		// Creditor
		[TzLocalization(806, "Payables", null)]
		Payables,
		[TzLocalization(58000, "Purchase Invoices", null)]
		PayablesInvoiceMode,
		/// <summary>
		/// Reuses 46011, 46002 and 46001 from the sales invoice entries but with different fallback
		/// text ("Payables" instead of "Receivables"). Whatever reads the attribute decides whether
		/// the number or the text is shown.
		/// </summary>
		[TzLocalization(46011, "No Payables Invoices", null)]
		NoPurchaseInvoices,
		[TzLocalization(46002, "Open Payables Invoices", null)]
		OpenPurchaseInvoices,
		[TzLocalization(46001, "All Payables Invoices", null)]
		AllPurchaseInvoices,
		[TzLocalization(535037, "Create Payables Invoice", null)]
		CreatePurchaseInvoice,
		[TzLocalization(58004, "Manual Payments", null)]
		PayablesManualPaymentMode,
		/// <summary>
		/// Shares 46012 with NoReceivablesManualPayments, while the fallback text differs. The same
		/// pairing holds for 62150 and 62151 below.
		/// </summary>
		[TzLocalization(46012, "No Payables Manual Payments", null)]
		NoPayablesManualPayments,
		[TzLocalization(62150, "Last Payables Manual Payments", null)]
		LastPayablesManualPayments,
		[TzLocalization(62151, "All Payables Manual Payments", null)]
		AllPayablesManualPayments,
		[TzLocalization(58901, "New Manual Payment", null)]
		NewPayablesManualPayment,

		[TzLocalization(58005, "Payment Runs", null)]
		PayablesPaymentRunMode,
		/// <summary>
		/// Shares 62101 with NotConfirmedReceivablesPaymentRuns and only the fallback text differs.
		/// The same holds for 62102 on the next member.
		/// </summary>
		[TzLocalization(62101, "Not Confimed Payables Payment Runs", null)]
		NotConfirmedPayablesPaymentRuns,
		[TzLocalization(62102, "All Payables Payment Runs", null)]
		AllPayablesPaymentRuns,
		[TzLocalization(62001, "New Payables Payment Run", null)]
		NewPayablesPaymentRun,
		[TzLocalization(62005, "Generate PAIN.001", null)]
		GeneratePAIN001,
		[TzLocalization(520134, "Synchronize Creditor Orders", null)]
		CreditorSynchronizeOrders,

		/// <summary>
		/// A third copy of the party block, with the same numbers and texts as the PartyAddress and
		/// Debtor copies.
		/// </summary>
		[TzLocalization(803, "Party Address", null)]
		CreditorMode,
		[TzLocalization(535030, "All Parties", null)]
		CreditorPartyMode,
		[TzLocalization(535031, "Debtors", null)]
		CreditorDebtorMode,
		[TzLocalization(535032, "Creditors", null)]
		CreditorCreditorMode,
		[TzLocalization(29700, "Course of business", null)]
		CreditorCourseOfBusinessMode,
		[TzLocalization(29701, "All Parties", null)]
		CreditorCourseOfBusinessPartyMode,
		[TzLocalization(29702, "Debtors", null)]
		CreditorCourseOfBusinessDebtorMode,
		[TzLocalization(29703, "Creditors", null)]
		CreditorCourseOfBusinessCreditorMode,
		[TzLocalization(26501, "New Party", null)]
		CreditorNewParty,

		[TzLocalization(58006, "Reports", null)]
		PayablesReportMode,

		[TzLocalization(58007, "Check Inbox", null)]
		CheckInbox,

		/// <summary>
		/// Identical attribute to CheckInbox (58007, "Check Inbox"), so only the enum value
		/// separates the two.
		/// </summary>
		[TzLocalization(58007, "Check Inbox", null)]
		CheckDebtorInbox,

		[TzLocalization(58008, "EInvoice downloading", null)]
		DownloadEInvoices,

		[TzLocalization(58009, "EInvoice processsing", null)]
		ProcessEInvoices,

		[TzLocalization(520135, "Creditor Payment Orders", null)]
		PayablesPaymentOrderMode,
		[TzLocalization(520136, "Pending Creditor Payment Orders", null)]
		PayablesPendingPaymentOrders,
		[TzLocalization(520137, "All Creditor Payment Orders", null)]
		AllPayablesPaymentOrders,

		//Consolidation
		[TzLocalization(807, "Consolidation", null)]
		Consolidation,
		[TzLocalization(70000, "Consolidation", null)]
		ConsolidationMode,
		[TzLocalization(70101, "Generate", null)]
		GenerateConsolidation,
		[TzLocalization(70102, "Add Client", null)]
		AddConsolidationClient,

		[TzLocalization(70001, "Reports", null)]
		ConsolidationReportMode,

		// Budgeting
		[TzLocalization(808, "Budgeting", null)]
		Budgeting,
		[TzLocalization(80000, "Budget", null)]
		BudgetMode,
		[TzLocalization(80201, "New Budget", null)]
		NewBudget,

		[TzLocalization(80003, "Reports", null)]
		BudgetReportMode,

		[TzLocalization(809, "Obbenix Reporting System", null)]
		ReportingSystem,
		[TzLocalization(90000, "Reports", null)]
		ReportMode,
		/// <summary>
		/// Declared last, so it has the highest value in the enum, although its attribute number
		/// (12006) falls in the range of the chart-of-accounts group.
		/// </summary>
		[TzLocalization(12006, "Management Information System", null)]
		MISMode
	}

	/// <summary>
	/// Because of [Flags], the members are bit values meant to be combined:
	/// FocusCreditorContraAccount | FocusDebtorContraAccount gives 3. Test them with &amp; or
	/// HasFlag. None (0) means no bit is set, and HasFlag(None) is true for any value.
	/// </summary>
	[Flags]
	public enum PartyAction
	{
		None = 0,
		FocusCreditorContraAccount = 1,
		FocusDebtorContraAccount = 2
	}

	/// <summary>
	/// Values follow position: creditorBillerID is 0 and payslipCode is 5.
	/// </summary>
	public enum PartyValue
	{
		creditorBillerID,
		partyName,
		qrBill,
		partyData,
		personRole,
		payslipCode
	}

	/// <summary>
	/// Normal is 0, so an unset icon field reads as Normal.
	/// </summary>
	public enum ReportIconEnum
	{
		Normal,
		OK,
		Error,
		Process
	}

	/// <summary>
	/// The enum only names the states; nothing here enforces an order between Recognizing,
	/// Recognized and Cancelled. An unset value is None.
	/// </summary>
	public enum OCRState
	{
		None,
		Recognizing,
		Recognized,
		Cancelled
	}

	/// <summary>
	/// Handlers receive a single TzCOADragInfo describing the dragged tree item.
	/// </summary>
	public delegate void TreeItemDraggedEventHandler(TzCOADragInfo dragInfo);

	/// <summary>
	/// None is 0, so an unset invoice type matches no real invoice kind.
	/// </summary>
	public enum TzInvoiceType
	{
		None,
		SalesInvoice,
		CreditNote,
		PurchaseInvoice,
		DebitNote
	}

	/// <summary>
	/// SaveAndPreview is 0 and is therefore the default.
	/// </summary>
	public enum TzReportSettingsButtons
	{
		SaveAndPreview,
		SavePreview,
		SaveOnly
	}

	/// <summary>
	/// Values are positional: Mode is 0, AccountEditor 1, TransactionAccountForm 2.
	/// </summary>
	public enum TzMoneyTransactionGridMode
	{
		Mode,
		AccountEditor,
		TransactionAccountForm
	}

	/// <summary>
	/// Compound is 0, so an unset TzGridType reads as Compound.
	/// </summary>
	public enum TzGridType
	{
		Compound,
		Invoice,
		Prepayment
	}

	/// <summary>
	/// Numbering starts at 1, which makes DueDateInvoice 2 and DiscountDueDate 3.
	/// default(TzDueDateType) is 0 and matches no named member.
	/// </summary>
	public enum TzDueDateType
	{
		DueDateDiscount = 1,
		DueDateInvoice,
		DiscountDueDate
	}

	/// <summary>
	/// Party is 0 and is the default view state.
	/// </summary>
	public enum TzPartyViewDefaultState
	{
		Party,
		Debtor,
		Creditor
	}

	/// <summary>
	/// None is declared last and has the value 12, counting ReportTree as 0 up to DataViewToolbar
	/// as 11. An unset TzReportPrintFromSource is therefore ReportTree, not None.
	/// </summary>
	public enum TzReportPrintFromSource
	{
		ReportTree,
		ReportListView,
		ReportLink,
		CoaElementForm,
		GridInvoice,
		EsrEditor,
		PaymentOrder,
		PartyForm,
		BackPostingsForm,
		TransactionForm,
		DataViewForm,
		DataViewToolbar,
		// Druck ohne bestimmten Ausgangspunkt (TzReportManager: druckt mit der Datenansicht des Berichts)
		None
	}

	/// <summary>
	/// Print is 0, so an unset action reads as Print.
	/// </summary>
	public enum TzReportAction
	{
		Print,
		Save,
		SaveNewFilter
	}

	/// <summary>
	/// None is 0. CreateInvoice is 1 and CreateCompaund 2, named here exactly as declared.
	/// </summary>
	public enum TzReportVATOfficialActionAfterSave
	{
		None,
		CreateInvoice,
		CreateCompaund
	}
}
