/*
 * Numbers the report types as one int-backed enum and attaches each report's metadata to its
 * member through attributes. TzReport gives the report's own type, its group and, where present,
 * the data view or views and the settings type it uses. TzLocalization gives its display text, and
 * TzAccessItem pairs a license item with an access area. Argument-free marker attributes such as
 * TzCOADSStringBuilder tag some members. Only the primary members carry attributes; the names from
 * None onward are aliases that reuse those values, so many values have several names. NONE (0) and
 * ALL (int.MaxValue) bracket the range, and 96 to 98 are defined without any attributes.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Every member has an explicit number, so reordering or inserting lines changes no value. An
    /// alias is a compile-time constant copied from its target, so renumbering a primary member
    /// moves all of its aliases with it. Attributes are bound to the field they precede, never to
    /// the value, which is why an alias field reads back with no attributes even though it compares
    /// equal to an attributed member.
    /// </summary>
    public enum TzReportType
    {
        /// <summary>
        /// Zero is default(TzReportType), so an unassigned field or a failed int cast of 0 already
        /// equals NONE and all of its aliases: None, ByFilename, MonthJournal and Unknown.
        /// </summary>
        [TzReport(TzReportType.NONE, TzReportGroup.NONE)]
        NONE = 0,

        /// <summary>
        /// int.MaxValue keeps this value above every real report number; new report numbers must
        /// stay below it. Its attribute uses the ALL group, and NONE and ALL are the only
        /// attributed members without TzLocalization or TzAccessItem.
        /// </summary>
        [TzReport(TzReportType.ALL, TzReportGroup.ALL)]
        ALL = int.MaxValue,

        /// <summary>
        /// Each attributed member from here through COA_GENERIC follows one pattern. TzReport
        /// repeats the member itself as its first argument, and TzLocalization's number equals
        /// 530799 plus the member's value. For example, MD_BANK is 1 → 530800, and
        /// RECEIVABLES_REMINDER_RUN is 23 → 530822. A new member should keep both pairings in step.
        /// </summary>
        [TzReport(TzReportType.MD_BANK, TzReportGroup.MASTERDATA, TzDataViewEnum.Bank)]
        [TzAccessItem(TzLicenseItemType.Bank, TzAccessArea.BANK)]
        [TzLocalization(530800, "Bank")]
        MD_BANK = 1,

        /// <summary>
        /// The master-data members 1 to 14 all take the three-argument TzReport form (type,
        /// MASTERDATA group, one data view), with no settings type.
        /// </summary>
        [TzReport(TzReportType.MD_BANK_ACCOUNT, TzReportGroup.MASTERDATA, TzDataViewEnum.BankAccount)]
        [TzAccessItem(TzLicenseItemType.BankAccount, TzAccessArea.BANK_ACCOUNT)]
        [TzLocalization(530801, "Bank Account")]
        MD_BANK_ACCOUNT = 2,

        [TzReport(TzReportType.MD_COUNTRY, TzReportGroup.MASTERDATA, TzDataViewEnum.Country)]
        [TzAccessItem(TzLicenseItemType.Country, TzAccessArea.COUNTRY)]
        [TzLocalization(530802, "Country")]
        MD_COUNTRY = 3,

        [TzReport(TzReportType.MD_CURRENCY, TzReportGroup.MASTERDATA, TzDataViewEnum.Currency)]
        [TzAccessItem(TzLicenseItemType.Currency, TzAccessArea.CURRENCY)]
        [TzLocalization(530803, "Currency")]
        MD_CURRENCY = 4,

        [TzReport(TzReportType.MD_DEPRECIATION, TzReportGroup.MASTERDATA, TzDataViewEnum.Depreciation)]
        [TzAccessItem(TzLicenseItemType.Depreciation, TzAccessArea.DEPRECIATION)]
        [TzLocalization(530804, "Depreciation")]
        MD_DEPRECIATION = 5,

        [TzReport(TzReportType.MD_LANGUAGE, TzReportGroup.MASTERDATA, TzDataViewEnum.Language)]
        [TzAccessItem(TzLicenseItemType.Language, TzAccessArea.LANGUAGE)]
        [TzLocalization(530805, "Language")]
        MD_LANGUAGE = 6,

        /// <summary>
        /// The data view, license item and access area use differing short forms here (NumRange,
        /// NumberRange, NUM_RANGE); they are separate enums and are matched only by position in the
        /// attribute.
        /// </summary>
        [TzReport(TzReportType.MD_NUMBER_RANGE, TzReportGroup.MASTERDATA, TzDataViewEnum.NumRange)]
        [TzAccessItem(TzLicenseItemType.NumberRange, TzAccessArea.NUM_RANGE)]
        [TzLocalization(530806, "Number Range")]
        MD_NUMBER_RANGE = 7,

        [TzReport(TzReportType.MD_PARTNER, TzReportGroup.MASTERDATA, TzDataViewEnum.Partner)]
        [TzAccessItem(TzLicenseItemType.Partner, TzAccessArea.PARTNER)]
        [TzLocalization(530807, "Partner")]
        MD_PARTNER = 8,

        [TzReport(TzReportType.MD_PAYMENT_TYPE, TzReportGroup.MASTERDATA, TzDataViewEnum.PayType)]
        [TzAccessItem(TzLicenseItemType.PaymentType, TzAccessArea.PAY_TYPE)]
        [TzLocalization(530808, "Payment Type")]
        MD_PAYMENT_TYPE = 9,

        [TzReport(TzReportType.MD_PAYMENT_TERM, TzReportGroup.MASTERDATA, TzDataViewEnum.PayTerm)]
        [TzAccessItem(TzLicenseItemType.PaymentTerm, TzAccessArea.PAY_TERM)]
        [TzLocalization(530809, "Payment Term")]
        MD_PAYMENT_TERM = 10,

        /// <summary>
        /// The report is named for the fee, but its license item and access area are the reminder
        /// level, so access to it follows ReminderLevel rights.
        /// </summary>
        [TzReport(TzReportType.MD_REMINDER_FEE, TzReportGroup.MASTERDATA, TzDataViewEnum.ReminderFee)]
        [TzAccessItem(TzLicenseItemType.ReminderLevel, TzAccessArea.REMINDER_LEVEL)]
        [TzLocalization(530810, "Reminder Fee")]
        MD_REMINDER_FEE = 11,

        [TzReport(TzReportType.MD_VAT_CODE, TzReportGroup.MASTERDATA, TzDataViewEnum.VAT)]
        [TzAccessItem(TzLicenseItemType.VATCode, TzAccessArea.VAT_CODE)]
        [TzLocalization(530811, "VAT Code")]
        MD_VAT_CODE = 12,

        [TzReport(TzReportType.MD_ZIP_CODE, TzReportGroup.MASTERDATA, TzDataViewEnum.ZipCode)]
        [TzAccessItem(TzLicenseItemType.ZipCode, TzAccessArea.ZIP_CODE)]
        [TzLocalization(530812, "Zip Code")]
        MD_ZIP_CODE = 13,

        [TzReport(TzReportType.MD_INTEREST_RATE, TzReportGroup.MASTERDATA, TzDataViewEnum.Interest)]
        [TzAccessItem(TzLicenseItemType.InterestRate, TzAccessArea.INTEREST)]
        [TzLocalization(530813, "Interest Rate")]
        MD_INTEREST_RATE = 14,

        /// <summary>
        /// COA and COA_TECHNICAL carry the same group, data view, settings type and access item;
        /// only the member argument and the text differ. This block lists TzLocalization before
        /// TzAccessItem, and lookups by attribute type are unaffected by that order.
        /// </summary>
        [TzReport(TzReportType.COA, TzReportGroup.COA, TzDataViewEnum.COATreeView, TzReportSettingsType.COA_Technical)]
        [TzLocalization(530814, "COA")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        COA = 15,

        [TzReport(TzReportType.COA_TECHNICAL, TzReportGroup.COA, TzDataViewEnum.COATreeView, TzReportSettingsType.COA_Technical)]
        [TzLocalization(530815, "COA Technical")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        COA_TECHNICAL = 16,

        /// <summary>
        /// This is the first member with the four-argument TzReport form, which adds a settings
        /// type. The receivables open-invoice lists (17, 25) share one data view and differ only in
        /// settings (with or without due date).
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_OPEN_INVOICES_DUE_DATE, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesInvoice, TzReportSettingsType.ReceivablesInvoicesWithDueDate)]
        [TzLocalization(530816, "Receivables open invoices due date")]
        [TzAccessItem(TzLicenseItemType.SalesInvoice, TzAccessArea.SALES_INVOICES)]
        RECEIVABLES_OPEN_INVOICES_DUE_DATE = 17,

        [TzReport(TzReportType.RECEIVABLES_INVOICES_JOURNAL, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesInvoice, TzReportSettingsType.ReceivablesJournalList)]
        [TzLocalization(530817, "Receivables invoices journal")]
        [TzAccessItem(TzLicenseItemType.SalesInvoice, TzAccessArea.SALES_INVOICES)]
        RECEIVABLES_INVOICES_JOURNAL = 18,

        /// <summary>
        /// The receivables and payables payment journals both use settings type Payment and differ
        /// in data view and access item, so a change to Payment settings affects both.
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_PAIMENT_JOURNAL, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesManualPayment, TzReportSettingsType.Payment)]
        [TzLocalization(530818, "Receivables paiment journal")]
        [TzAccessItem(TzLicenseItemType.SalesManualPayment, TzAccessArea.SALES_MANUAL_PAYMENTS)]
        RECEIVABLES_PAIMENT_JOURNAL = 19,

        [TzReport(TzReportType.RECEIVABLES_PAIMENT_RUN, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesPaymentRun, TzReportSettingsType.PaymentRunWithDetails)]
        [TzLocalization(530819, "Receivables paiment run")]
        [TzAccessItem(TzLicenseItemType.SalesPaymentRun, TzAccessArea.SALES_PAYMENT_RUNS)]
        RECEIVABLES_PAIMENT_RUN = 20,

        /// <summary>
        /// Values 21 and 22 are not used, and the localization numbers skip 530820 and 530821 in
        /// step.
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_REMINDER_RUN, TzReportGroup.RECEIVABLES, TzDataViewEnum.Reminder)]
        [TzLocalization(530822, "Receivables reminder run")]
        [TzAccessItem(TzLicenseItemType.ReminderRun, TzAccessArea.REMINDERS)]
        RECEIVABLES_REMINDER_RUN = 23,

        /// <summary>
        /// The reminder run and the reminders report are identical apart from member and text. Like
        /// RECEIVABLES_MAXIMUM_REMINDERS, they pass no settings type.
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_REMINDERS, TzReportGroup.RECEIVABLES, TzDataViewEnum.Reminder)]
        [TzLocalization(530823, "Receivables reminders")]
        [TzAccessItem(TzLicenseItemType.ReminderRun, TzAccessArea.REMINDERS)]
        RECEIVABLES_REMINDERS = 24,

        [TzReport(TzReportType.RECEIVABLES_OPEN_INVOICES, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesInvoice, TzReportSettingsType.ReceivablesInvoices)]
        [TzLocalization(530824, "Receivables open invoices")]
        [TzAccessItem(TzLicenseItemType.SalesInvoice, TzAccessArea.SALES_INVOICES)]
        RECEIVABLES_OPEN_INVOICES = 25,

        /// <summary>
        /// The payables members 26 to 31 mirror the receivables ones: invoice lists on the
        /// PayablesInvoice view, a manual-payment journal and a payment run with
        /// PaymentRunWithDetails.
        /// </summary>
        [TzReport(TzReportType.PAYABLES_OPEN_INVOICES_DUE_DATE, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesInvoice, TzReportSettingsType.PayablesInvoicesWithDueDate)]
        [TzLocalization(530825, "Payables open invoices due date")]
        [TzAccessItem(TzLicenseItemType.PurchaseInvoice, TzAccessArea.PURCHASE_INVOICES)]
        PAYABLES_OPEN_INVOICES_DUE_DATE = 26,

        [TzReport(TzReportType.PAYABLES_INVOICES_JOURNAL, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesInvoice, TzReportSettingsType.PayablesJournalList)]
        [TzLocalization(530826, "Payables invoices journal")]
        [TzAccessItem(TzLicenseItemType.PurchaseInvoice, TzAccessArea.PURCHASE_INVOICES)]
        PAYABLES_INVOICES_JOURNAL = 27,

        [TzReport(TzReportType.PAYABLES_PAIMENT_JOURNAL, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesManualPayment, TzReportSettingsType.Payment)]
        [TzLocalization(530827, "Payables paiment journal")]
        [TzAccessItem(TzLicenseItemType.PurchaseManualPayment, TzAccessArea.PURCHASE_MANUAL_PAYMENTS)]
        PAYABLES_PAIMENT_JOURNAL = 28,

        [TzReport(TzReportType.PAYABLES_PAIMENT_RUN, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesPaymentRun, TzReportSettingsType.PaymentRunWithDetails)]
        [TzLocalization(530828, "Payables paiment run")]
        [TzAccessItem(TzLicenseItemType.PurchasePaymentRun, TzAccessArea.PURCHASE_PAYMENT_RUNS)]
        PAYABLES_PAIMENT_RUN = 29,

        /// <summary>
        /// Only type and group are given here, with no data view or settings type, yet access is
        /// checked against purchase payment runs, as for PAYABLES_PAIMENT_RUN.
        /// </summary>
        [TzReport(TzReportType.PAYABLES_DTA_JOURNAL, TzReportGroup.PAYABLES)]
        [TzLocalization(530829, "Payables DTA journal")]
        [TzAccessItem(TzLicenseItemType.PurchasePaymentRun, TzAccessArea.PURCHASE_PAYMENT_RUNS)]
        PAYABLES_DTA_JOURNAL = 30,

        [TzReport(TzReportType.PAYABLES_OPEN_INVOICES, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesInvoice, TzReportSettingsType.PayablesInvoices)]
        [TzLocalization(530830, "Payables open invoices")]
        [TzAccessItem(TzLicenseItemType.PurchaseInvoice, TzAccessArea.PURCHASE_INVOICES)]
        PAYABLES_OPEN_INVOICES = 31,

        /// <summary>
        /// The GL members 32 to 35 all read the Posting view under the GeneralTransaction license
        /// item; only the settings type tells them apart.
        /// </summary>
        [TzReport(TzReportType.GL_VAT_OFFICIAL, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.VATOfficial)]
        [TzLocalization(530831, "GL VAT official")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_VAT_OFFICIAL = 32,

        [TzReport(TzReportType.GL_VAT_CONTROL, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.VATControl)]
        [TzLocalization(530832, "GL VAT Control")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_VAT_CONTROL = 33,

        [TzReport(TzReportType.GL_TRANSACTION_LIST, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.TransactionList)]
        [TzLocalization(530833, "GL transaction list")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_TRANSACTION_LIST = 34,

        [TzReport(TzReportType.GL_ACCOUNT_STATEMENTS, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.AccountStatement)]
        [TzLocalization(530834, "GL account statements")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_ACCOUNT_STATEMENTS = 35,

        /// <summary>
        /// This is the first member with the argument-free TzCOADSStringBuilder marker. The marker
        /// is not tied to the settings type: here it goes with coa, while other tagged members use
        /// coa_withPrevFY, CostCenterSingle, CashFlow and others.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.GL_BALANCE_SHEET, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa)]
        [TzLocalization(530835, "GL balance sheet")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        GL_BALANCE_SHEET = 36,

        /// <summary>
        /// GL_PROFIT_LOSS takes coa_withPrevFY, while GL_BALANCE_SHEET and GL_SIMPLE_BALANCE take
        /// plain coa.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.GL_PROFIT_LOSS, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFY)]
        [TzLocalization(530836, "GL profit loss")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        GL_PROFIT_LOSS = 37,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.GL_SIMPLE_BALANCE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa)]
        [TzLocalization(530837, "GL simple balance")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        GL_SIMPLE_BALANCE = 38,

        /// <summary>
        /// Value 39 and localization 530838 are skipped. The two party lists sit in the RECEIVABLES
        /// and PAYABLES groups, not in PARTY, and give only type and group.
        /// </summary>
        [TzReport(TzReportType.PARTY_DEBTORS, TzReportGroup.RECEIVABLES)]
        [TzLocalization(530839, "Party debtors")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.DEBTOR)]
        PARTY_DEBTORS = 40,

        [TzReport(TzReportType.PARTY_CREDITORS, TzReportGroup.PAYABLES)]
        [TzLocalization(530840, "Party creditors")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.CREDITOR)]
        PARTY_CREDITORS = 41,

        /// <summary>
        /// PARTY and PARTY_ADDRESS_LIST differ only in member and text; both use the three-argument
        /// form with the Party view.
        /// </summary>
        [TzReport(TzReportType.PARTY, TzReportGroup.PARTY, TzDataViewEnum.Party)]
        [TzLocalization(530841, "Party")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.PARTY)]
        PARTY = 42,

        [TzReport(TzReportType.PARTY_ADDRESS_LIST, TzReportGroup.PARTY, TzDataViewEnum.Party)]
        [TzLocalization(530842, "Party address list")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.PARTY)]
        PARTY_ADDRESS_LIST = 43,

        /// <summary>
        /// The array overload lets one report name several data views, here three in this order.
        /// DEBTOR_TURNOVER and the party statements use the same overload with a single-element
        /// array.
        /// </summary>
        [TzReport(TzReportType.PARTY_ADDRESS_LABELS, TzReportGroup.PARTY, new TzDataViewEnum[] { TzDataViewEnum.Party, TzDataViewEnum.Debtor, TzDataViewEnum.Creditor }, TzReportSettingsType.PartyAdressLabels)]
        [TzLocalization(530843, "Party address labels")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.PARTY)]
        PARTY_ADDRESS_LABELS = 44,

        /// <summary>
        /// The four balance-sheet and profit/loss variants with prior year (45, 46, 48, 49) all
        /// take coa_withPrevFY; the difference is carried only by the member itself.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.BALANCE_SHEET_WITH_PY, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFY)]
        [TzLocalization(530844, "Balance sheet with py")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        BALANCE_SHEET_WITH_PY = 45,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.BALANCE_SHEET_WITH_PY_AND_DIFFERENCE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFY)]
        [TzLocalization(530845, "Balance sheet with py and difference")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        BALANCE_SHEET_WITH_PY_AND_DIFFERENCE = 46,

        /// <summary>
        /// Value 47 and localization 530846 are skipped.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.PROFIT_LOSS_WITH_PY, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFY)]
        [TzLocalization(530847, "Profit loss with py")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        PROFIT_LOSS_WITH_PY = 48,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.PROFIT_LOSS_WITH_PY_AND_DIFFERENCE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFY)]
        [TzLocalization(530848, "Profit loss with py and difference")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        PROFIT_LOSS_WITH_PY_AND_DIFFERENCE = 49,

        /// <summary>
        /// Only the budget variants 50 and 51 take coa_withPrevFYandBudget.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.PROFIT_LOSS_WITH_PY_AND_BUDGET, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFYandBudget)]
        [TzLocalization(530849, "Profit loss with py and budget")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        PROFIT_LOSS_WITH_PY_AND_BUDGET = 50,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.PROFIT_LOSS_WITH_PY_AND_BUDGET_AND_DIFFERENCE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.coa_withPrevFYandBudget)]
        [TzLocalization(530850, "Profit loss with py and budget and difference")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        PROFIT_LOSS_WITH_PY_AND_BUDGET_AND_DIFFERENCE = 51,

        /// <summary>
        /// Among the cost-center reports, COSTCENTER_SINGLE, COSTCENTER_SINGLE_ONLY_CC and
        /// COSTCENTER_SINGLE_WITH_PY_ND_BUDGET carry the COA marker and share settings
        /// CostCenterSingle. COSTCENTERS does not carry the marker.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.COSTCENTER_SINGLE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CostCenterSingle)]
        [TzLocalization(530851, "Costcenter single")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        COSTCENTER_SINGLE = 52,

        [TzReport(TzReportType.COSTCENTERS, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CostCenter)]
        [TzLocalization(530852, "Costcenters")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        COSTCENTERS = 53,

        /// <summary>
        /// MANADGMENT carries the marker but passes no data view or settings type, the only tagged
        /// member in that case.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.MANADGMENT, TzReportGroup.GL)]
        [TzLocalization(530853, "Manadgment")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        MANADGMENT = 54,

        /// <summary>
        /// CASH_FLOW is licensed as OtherReports but checked against the FINANCIAL_RATIO access
        /// area, the same area as FINANCIAL_RATIO itself.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.CASH_FLOW, TzReportGroup.GL, TzDataViewEnum.CashFlow, TzReportSettingsType.CashFlow)]
        [TzLocalization(530854, "Cash flow")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.FINANCIAL_RATIO)]
        CASH_FLOW = 55,

        /// <summary>
        /// Value 56 and localization 530855 are skipped. The client reports pass
        /// TzDataViewEnum.NONE explicitly rather than omitting the view.
        /// </summary>
        [TzReport(TzReportType.CLIENTS, TzReportGroup.CLIENT, TzDataViewEnum.NONE)]
        [TzLocalization(530856, "Clients")]
        [TzAccessItem(TzLicenseItemType.Client, TzAccessArea.CLIENT)]
        CLIENTS = 57,

        [TzReport(TzReportType.CLIENT_ADDRESS_LABELS, TzReportGroup.CLIENT, TzDataViewEnum.NONE, TzReportSettingsType.ClientList)]
        [TzLocalization(530857, "Client address labels")]
        [TzAccessItem(TzLicenseItemType.Client, TzAccessArea.CLIENT)]
        CLIENT_ADDRESS_LABELS = 58,

        /// <summary>
        /// GL_VAT_OFFICIAL_SAVED is a separate value from GL_VAT_OFFICIAL (32) and gives only type
        /// and group. VATDeclaration, VATPeriodReport and Declaration all alias it.
        /// </summary>
        [TzReport(TzReportType.GL_VAT_OFFICIAL_SAVED, TzReportGroup.GL)]
        [TzLocalization(530858, "GL VAT official saved")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_VAT_OFFICIAL_SAVED = 59,

        [TzReport(TzReportType.PAYABLES_EZAG_JOURNAL, TzReportGroup.PAYABLES)]
        [TzLocalization(530859, "Payables EZAG journal")]
        [TzAccessItem(TzLicenseItemType.PurchasePaymentRun, TzAccessArea.PURCHASE_PAYMENT_RUNS)]
        PAYABLES_EZAG_JOURNAL = 60,

        /// <summary>
        /// The ESR journal is the only member on the ReceivablesESRPayment view and the ESR license
        /// item.
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_ESR_JOURNAL, TzReportGroup.RECEIVABLES, TzDataViewEnum.ReceivablesESRPayment, TzReportSettingsType.PaymentESR)]
        [TzLocalization(530860, "Receivables ESR journal")]
        [TzAccessItem(TzLicenseItemType.ESR, TzAccessArea.ESR_PAYMENTS)]
        RECEIVABLES_ESR_JOURNAL = 61,

        /// <summary>
        /// The debtor and creditor turnover reports share settings TurnOver and differ in group,
        /// view and access area.
        /// </summary>
        [TzReport(TzReportType.DEBTOR_TURNOVER, TzReportGroup.RECEIVABLES, new TzDataViewEnum[] { TzDataViewEnum.Debtor }, TzReportSettingsType.TurnOver)]
        [TzLocalization(530861, "Debtor turnover")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.DEBTOR)]
        DEBTOR_TURNOVER = 62,

        [TzReport(TzReportType.CREDITOR_TURNOVER, TzReportGroup.PAYABLES, new TzDataViewEnum[] { TzDataViewEnum.Creditor }, TzReportSettingsType.TurnOver)]
        [TzLocalization(530862, "Creditor turnover")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.CREDITOR)]
        CREDITOR_TURNOVER = 63,

        /// <summary>
        /// The order for remittance and the advice of settlement read the same payment-run view and
        /// license, but use different settings (PayablesOrder versus PaymentRun).
        /// </summary>
        [TzReport(TzReportType.PAYABLES_ORDER_FOR_REMITANCE, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesPaymentRun, TzReportSettingsType.PayablesOrder)]
        [TzLocalization(530863, "Order for Remittance")]
        [TzAccessItem(TzLicenseItemType.PurchasePaymentRun, TzAccessArea.PURCHASE_PAYMENT_RUNS)]
        PAYABLES_ORDER_FOR_REMITANCE = 64,

        [TzReport(TzReportType.PAYABLES_ADVICE_OF_SETTLEMENT, TzReportGroup.PAYABLES, TzDataViewEnum.PayablesPaymentRun, TzReportSettingsType.PaymentRun)]
        [TzLocalization(530864, "Advice of settlement")]
        [TzAccessItem(TzLicenseItemType.PurchasePaymentRun, TzAccessArea.PURCHASE_PAYMENT_RUNS)]
        PAYABLES_ADVICE_OF_SETTLEMENT = 65,

        /// <summary>
        /// BUDGET is the only member in the BUDGET group and the only one with COA_Budget settings.
        /// </summary>
        [TzReport(TzReportType.BUDGET, TzReportGroup.BUDGET, TzDataViewEnum.NONE, TzReportSettingsType.COA_Budget)]
        [TzLocalization(530865, "Budget")]
        [TzAccessItem(TzLicenseItemType.Budgeting, TzAccessArea.BUDGETING)]
        BUDGET = 66,

        /// <summary>
        /// The two party statements use separate settings for the payables and receivables sides.
        /// </summary>
        [TzReport(TzReportType.CREDITOR_STATEMENT, TzReportGroup.PAYABLES, new TzDataViewEnum[] { TzDataViewEnum.Creditor }, TzReportSettingsType.PartyStatementPayables)]
        [TzLocalization(530866, "Creditor Statement")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.CREDITOR)]
        CREDITOR_STATEMENT = 67,

        [TzReport(TzReportType.DEBTOR_STATEMENT, TzReportGroup.RECEIVABLES, new TzDataViewEnum[] { TzDataViewEnum.Debtor }, TzReportSettingsType.PartyStatementReceivables)]
        [TzLocalization(530867, "Debtor Statement")]
        [TzAccessItem(TzLicenseItemType.PartyAddress, TzAccessArea.DEBTOR)]
        DEBTOR_STATEMENT = 68,

        [TzReport(TzReportType.GL_COST_CENTER_STATEMENT, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CostCenterStatement)]
        [TzLocalization(530868, "Cost Center Statement")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        GL_COST_CENTER_STATEMENT = 69,

        /// <summary>
        /// INTEREST (70) is distinct from MD_INTEREST_RATE (14); the alias Interest points at 14,
        /// and InterestComputationFR points here.
        /// </summary>
        [TzReport(TzReportType.INTEREST, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.InterestComputation)]
        [TzLocalization(530869, "Interest Computation")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.TRANSACTION)]
        INTEREST = 70,

        [TzReport(TzReportType.LIQUIDITY_LEVELS, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.LiquidityLevels)]
        [TzLocalization(530870, "Liquidity Level")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.TRANSACTION)]
        LIQUIDITY_LEVELS = 71,

        [TzReport(TzReportType.DEPRECIATION_TABLE, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.DepreciationTable)]
        [TzLocalization(530871, "Depreciation Table")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.TRANSACTION)]
        DEPRECIATION_TABLE = 72,

        /// <summary>
        /// STARTING_BALANCE carries the COA marker even though its data view is NONE.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.STARTING_BALANCE, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.COA_StartingBalance)]
        [TzLocalization(530872, "COA Starting Balance")]
        [TzAccessItem(TzLicenseItemType.ChartOfAccounts, TzAccessArea.COA)]
        STARTING_BALANCE = 73,

        /// <summary>
        /// The capital statement is checked against the PARTNER access area under the OtherReports
        /// license item.
        /// </summary>
        [TzReport(TzReportType.CAPITAL_STATEMENT, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CapitalStatement)]
        [TzLocalization(530873, "Capital Statement")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.PARTNER)]
        CAPITAL_STATEMENT = 74,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.FINANCIAL_RATIO, TzReportGroup.GL, TzDataViewEnum.FRTreeView, TzReportSettingsType.FinancialRatio)]
        [TzLocalization(530874, "Financial Ratio")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.FINANCIAL_RATIO)]
        FINANCIAL_RATIO = 75,

        /// <summary>
        /// COA_PERIODS, MULTI_AMOUNT and MULTI_COSTCENTER each carry their own marker attribute,
        /// used by no other member.
        /// </summary>
        [TzCOAPeriodsDSStringBuilder]
        [TzReport(TzReportType.COA_PERIODS, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.COA_Periods)]
        [TzLocalization(530875, "COA Periods")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.COA)]
        COA_PERIODS = 76,

        [TzReport(TzReportType.LIQUIDITY_PLANING, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.LiquidityPlanning)]
        [TzLocalization(530876, "Liquidity Planing")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.STANDING_ORDER)]
        LIQUIDITY_PLANING = 77,

        /// <summary>
        /// MULTI_AMOUNT has the most names: Free, MultiBalance, BalanceSheet and MakingBalanceSheet
        /// all resolve to 78.
        /// </summary>
        [TzCOAAmountDSStringBuilder]
        [TzReport(TzReportType.MULTI_AMOUNT, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.COA_MultiAmount)]
        [TzLocalization(530877, "Multy Amount")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.COA)]
        MULTI_AMOUNT = 78,
        // 009 OnAT.GetCOAGrid: Berichte, deren Spalten die Bilanz-Seite übernimmt (Spalten columnType1..12 im Filter)
        Free = MULTI_AMOUNT,

        /// <summary>
        /// MULTI_COSTCENTER is also reached as MultyCostCenter and COAResults.
        /// </summary>
        [TzCostCenterAmountDSStringBuilder]
        [TzReport(TzReportType.MULTI_COSTCENTER, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.COA_CostCenterAmount)]
        [TzLocalization(530878, "Multy Cost Center")]
        [TzAccessItem(TzLicenseItemType.OtherReports, TzAccessArea.COA)]
        MULTI_COSTCENTER = 79,

        /// <summary>
        /// GL_VALUATION is the only member on the Valuation view and the VALUATION_GL_ACCOUNTS
        /// area.
        /// </summary>
        [TzReport(TzReportType.GL_VALUATION, TzReportGroup.GL, TzDataViewEnum.Valuation, TzReportSettingsType.Valuation)]     
        [TzLocalization(530879, "Valuation Report")]         
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.VALUATION_GL_ACCOUNTS)]
        GL_VALUATION = 80,

        /// <summary>
        /// The project reports reuse the CostCenter license item and COST_CENTER access area, so
        /// project access follows cost-center rights.
        /// </summary>
        [TzReport(TzReportType.PROJECTS_SINGLE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.ProjectSingle)]
        [TzLocalization(530880, "Project single")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        PROJECTS_SINGLE = 81,

        [TzReport(TzReportType.GL_PROJECT_STATEMENT, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.ProjectStatement)]
        [TzLocalization(530881, "Project Statement")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        GL_PROJECT_STATEMENT = 82,

        /// <summary>
        /// DOCUMENT_TEMPLATE and DOCUMENT share group, settings Document, the marker and the
        /// REPORT_DESIGNER access area; only member and text differ.
        /// </summary>
        [TzDocumentDSStringBuilder]
        [TzReport(TzReportType.DOCUMENT_TEMPLATE, TzReportGroup.DOCUMENT, TzDataViewEnum.NONE, TzReportSettingsType.Document)]
        [TzLocalization(530882, "Document Template")]
        [TzAccessItem(TzLicenseItemType.Document, TzAccessArea.REPORT_DESIGNER)]
        DOCUMENT_TEMPLATE = 83,

        [TzDocumentDSStringBuilder]
        [TzReport(TzReportType.DOCUMENT, TzReportGroup.DOCUMENT, TzDataViewEnum.NONE, TzReportSettingsType.Document)]
        [TzLocalization(530883, "Document")]
        [TzAccessItem(TzLicenseItemType.Document, TzAccessArea.REPORT_DESIGNER)]
        DOCUMENT = 84,

        /// <summary>
        /// RECEIVABLES_SINGLE_INVOICE is licensed through InvoiceReport, not SalesInvoice, but is
        /// checked against the same SALES_INVOICES area.
        /// </summary>
        [TzReport(TzReportType.RECEIVABLES_SINGLE_INVOICE, TzReportGroup.RECEIVABLES, TzDataViewEnum.NONE, TzReportSettingsType.ReceivablesSingleInvoice)] 
        [TzLocalization(530884, "Receivables single invoice")]        
        [TzAccessItem(TzLicenseItemType.InvoiceReport, TzAccessArea.SALES_INVOICES)]
        RECEIVABLES_SINGLE_INVOICE = 85,
        
        [TzReport(TzReportType.RECEIVABLES_MAXIMUM_REMINDERS, TzReportGroup.RECEIVABLES, TzDataViewEnum.Reminder)]
        [TzLocalization(530885, "Receivables maximum reminders")]
        [TzAccessItem(TzLicenseItemType.ReminderRun, TzAccessArea.REMINDERS)]
        RECEIVABLES_MAXIMUM_REMINDERS = 86,

        /// <summary>
        /// COST_CENTER_INVOICES sits in the GL group but reads the PayablesInvoice view and is
        /// checked against purchase-invoice access.
        /// </summary>
        [TzReport(TzReportType.COST_CENTER_INVOICES, TzReportGroup.GL, TzDataViewEnum.PayablesInvoice, TzReportSettingsType.PayablesCostCenterInvoices)]
        [TzLocalization(530886, "Cost Center Invoices")]
        [TzAccessItem(TzLicenseItemType.PurchaseInvoice, TzAccessArea.PURCHASE_INVOICES)]
        COST_CENTER_INVOICES = 87,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.COSTCENTER_SINGLE_ONLY_CC, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CostCenterSingle)]
        [TzLocalization(530887, "Costcenter single (only CC)")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        COSTCENTER_SINGLE_ONLY_CC = 88,

        [TzReport(TzReportType.GL_COST_CENTER_ACCOUNT_STATEMENTS, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.AccountStatementCostCenter)]
        [TzLocalization(530888, "Account Statements with CC")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_COST_CENTER_ACCOUNT_STATEMENTS = 89,

        /// <summary>
        /// The transaction log passes data view NONE, unlike the other GeneralTransaction reports,
        /// which read Posting.
        /// </summary>
        [TzReport(TzReportType.GL_TRANSACTION_LOG, TzReportGroup.GL, TzDataViewEnum.NONE, TzReportSettingsType.TransactionLog)]
        [TzLocalization(530889, "Transaction Log")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_TRANSACTION_LOG = 90,

        [TzReport(TzReportType.GL_ACCOUNT_STATEMENTS_WITH_BUDGET, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.AccountStatementBudget)]
        [TzLocalization(530890, "Account Statements with Budget")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_ACCOUNT_STATEMENTS_WITH_BUDGET = 91,

        [TzCOADSStringBuilder]
        [TzReport(TzReportType.COSTCENTER_SINGLE_WITH_PY_ND_BUDGET, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.CostCenterSingle)]
        [TzLocalization(530891, "Costcenter Single with Prev. Year and Budget ")]
        [TzAccessItem(TzLicenseItemType.CostCenter, TzAccessArea.COST_CENTER)]
        COSTCENTER_SINGLE_WITH_PY_ND_BUDGET = 92,

        /// <summary>
        /// This is the only member using the eight-argument TzReport form; the four trailing
        /// booleans are passed positionally, so their order must match the attribute's constructor.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.GL_FINANCIAL_STATEMENT, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.FinancialStatement, false, false, false, true)]
        [TzLocalization(530892, "Financial Statement")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.TRANSACTION)]
        GL_FINANCIAL_STATEMENT = 93,

        /// <summary>
        /// This is the last member whose localization number follows the 530799-plus-value rule.
        /// </summary>
        [TzCOADSStringBuilder]
        [TzReport(TzReportType.COA_GENERIC, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.COA_Generic)]
        [TzLocalization(530893, "COA Generic")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.COA)]
        COA_GENERIC = 94,
        /// <summary>
        /// This alias is the only name for 94 besides GenericRecord, and it carries none of
        /// COA_GENERIC's attributes.
        /// </summary>
        BalanceHierarchyReportTemplate = COA_GENERIC,

        /// <summary>
        /// This is the only member using the text-only TzLocalization constructor, so it has no
        /// localization number. It is also the highest attributed value.
        /// </summary>
        [TzDocumentDSStringBuilder]
        [TzReport(TzReportType.GL_QRCODE, TzReportGroup.GL, TzDataViewEnum.Posting, TzReportSettingsType.DocumentQRcode)]
        [TzLocalization("Document QRcode")]
        [TzAccessItem(TzLicenseItemType.GeneralTransaction, TzAccessArea.COA)]
        GL_QRCODE = 95,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        None = NONE,
        /// <summary>
        /// AllReports, ty_all, RST_UNKNOWN, Last and Undefined all equal ALL. Formatting
        /// int.MaxValue with ToString may return any one of these names, so code must compare
        /// values, never names.
        /// </summary>
        AllReports = ALL,
        ty_all = ALL,
        /// <summary>
        /// Enum.Parse accepts every alias and returns the shared value. Enum.GetNames lists all of
        /// them, and Enum.GetValues returns the shared value once per name.
        /// </summary>
        bankList = MD_BANK,
        // Name des Mehrspalten-Dialogs (015 TzFormReportMultiAmountEdit)
        BANK = MD_BANK,
        /// <summary>
        /// The lowercase "...List" aliases and the plain aliases below mix naming styles; each must
        /// match the name its callers pass, character for character.
        /// </summary>
        bankAccountList = MD_BANK_ACCOUNT,
        countryList = MD_COUNTRY,
        currencyList = MD_CURRENCY,
        /// <summary>
        /// deprecationList maps to MD_DEPRECIATION as spelled here; the alias and the member are
        /// spelled differently.
        /// </summary>
        deprecationList = MD_DEPRECIATION,
        Language = MD_LANGUAGE,
        NumberRanges = MD_NUMBER_RANGE,
        BusinessPartners = MD_PARTNER,
        PaymentTypes = MD_PAYMENT_TYPE,
        PaymentTerms = MD_PAYMENT_TERM,
        VATCodes = MD_VAT_CODE,
        ZIPCodes = MD_ZIP_CODE,
        Interest = MD_INTEREST_RATE,
        /// <summary>
        /// COA has two aliases, ChartOfAccounts and COAView, which are indistinguishable at run
        /// time.
        /// </summary>
        ChartOfAccounts = COA,
        COAView = COA,
        Esr = RECEIVABLES_ESR_JOURNAL,
        /// <summary>
        /// Despite its receivables prefix, this alias resolves to the payables DTA journal (30),
        /// the same value as BillOfPayments.
        /// </summary>
        ReceivablesDTAJournal = PAYABLES_DTA_JOURNAL,
        EZAGJournal = PAYABLES_EZAG_JOURNAL,
        VATControlReport = GL_VAT_CONTROL,
        /// <summary>
        /// These three names and GL_VAT_OFFICIAL_SAVED share 59; converting 59 back to text may
        /// yield any of the four.
        /// </summary>
        VATDeclaration = GL_VAT_OFFICIAL_SAVED,
        VATPeriodReport = GL_VAT_OFFICIAL_SAVED,
        Declaration = GL_VAT_OFFICIAL_SAVED,
        rptTransactionList = GL_TRANSACTION_LIST,
        rptTransactionLog = GL_TRANSACTION_LOG,
        AccountStatementWithBudget = GL_ACCOUNT_STATEMENTS_WITH_BUDGET,
        BalanceSheetReport = GL_BALANCE_SHEET,
        ProfitLossReport = GL_PROFIT_LOSS,
        /// <summary>
        /// ProfitLossReport and rtProfit_Loss both resolve to 37.
        /// </summary>
        rtProfit_Loss = GL_PROFIT_LOSS,
        SimpleBalanceReport = GL_SIMPLE_BALANCE,
        DebtorLists = PARTY_DEBTORS,
        CreditorsList = PARTY_CREDITORS,
        Party = PARTY,
        PartyAddressList = PARTY_ADDRESS_LIST,
        PartyAddressLabels = PARTY_ADDRESS_LABELS,
        BalanceSheetWithPY = BALANCE_SHEET_WITH_PY,
        BalanceSheetWithPYandDiff = BALANCE_SHEET_WITH_PY_AND_DIFFERENCE,
        ProfitLossWithPY = PROFIT_LOSS_WITH_PY,
        ProfitLossWithPYandDiff = PROFIT_LOSS_WITH_PY_AND_DIFFERENCE,
        rptProfitLossWithPYandBudg = PROFIT_LOSS_WITH_PY_AND_BUDGET,
        ProfitLossWithPYandBudgetandDiff = PROFIT_LOSS_WITH_PY_AND_BUDGET_AND_DIFFERENCE,
        CostCenterSingle = COSTCENTER_SINGLE,
        CostCenter = COSTCENTERS,
        Managment = MANADGMENT,
        /// <summary>
        /// Three aliases point at CASH_FLOW, plus Cashflow further down. rtCASH_FLOW and
        /// rtCash_Flow differ only in case, so a case-insensitive parse matches the first of them
        /// it finds, with the same result either way.
        /// </summary>
        r_001_191 = CASH_FLOW,
        rtCASH_FLOW = CASH_FLOW,
        rtCash_Flow = CASH_FLOW,
        RPT_CLIENT_LISTING = CLIENTS,
        RPT_CLIENT_ADDRESS_LABEL = CLIENT_ADDRESS_LABELS,
        DebtorTurnover = DEBTOR_TURNOVER,
        CreditorTurnover = CREDITOR_TURNOVER,
        /// <summary>
        /// This alias and PAYABLES_ORDER_FOR_REMITANCE are the only names for 64.
        /// </summary>
        OrderForRemittancePreview = PAYABLES_ORDER_FOR_REMITANCE,
        // 027 ReceivablesOrderSettings: Lastschrift-Aufträge ohne Bericht, nur die Datei (FilePath)
        ByFilename = NONE,
        /// <summary>
        /// PayablesAdviceForSettlement is the only alias for the advice of settlement (65).
        /// </summary>
        PayablesAdviceForSettlement = PAYABLES_ADVICE_OF_SETTLEMENT,
        GLBudget = BUDGET,
        CreditorStatement = CREDITOR_STATEMENT,
        DebtorStatement = DEBTOR_STATEMENT,
        rptCostCenterStatement = GL_COST_CENTER_STATEMENT,
        InterestComputationFR = INTEREST,
        Liquidity = LIQUIDITY_LEVELS,
        /// <summary>
        /// The r_ names are kept exactly as callers pass them; r_197_057 resolves to 72 and
        /// r_197_060 to 75.
        /// </summary>
        r_197_057 = DEPRECIATION_TABLE,
        StartingBalanceReport = STARTING_BALANCE,
        CapitalStatement = CAPITAL_STATEMENT,
        r_197_060 = FINANCIAL_RATIO,
        LiquidityPlaning = LIQUIDITY_PLANING,
        /// <summary>
        /// MultiBalance and MultyCostCenter point at the two multi-column reports, 78 and 79.
        /// </summary>
        MultiBalance = MULTI_AMOUNT,
        MultyCostCenter = MULTI_COSTCENTER,
        GLValuation = GL_VALUATION,
        rptProjectSingleReport = PROJECTS_SINGLE,
        rptProjectStatement = GL_PROJECT_STATEMENT,
        DocumentTemplate = DOCUMENT_TEMPLATE,
        Document = DOCUMENT,
        ReceivableInvoice = RECEIVABLES_SINGLE_INVOICE,
        CostCenterSingleOnlyCC = COSTCENTER_SINGLE_ONLY_CC,
        CostCenterAccountStatement = GL_COST_CENTER_ACCOUNT_STATEMENTS,
        CostCenterSinglePYandBudget = COSTCENTER_SINGLE_WITH_PY_ND_BUDGET,
        FinancialStatementReport = GL_FINANCIAL_STATEMENT,
        /// <summary>
        /// GenericRecord and BalanceHierarchyReportTemplate are the two aliases of COA_GENERIC.
        /// </summary>
        GenericRecord = COA_GENERIC,
        rptDocumentQRCode = GL_QRCODE,
        // Namen, unter denen die Aufrufer (024 TzClientManager) die Werte verwenden: LoadReports fragt mit RST_UNKNOWN und der
        // Gruppe MANAGEMENT (ALL) nach allen Berichten; mit NONE gäbe TzReportsManager.GetReportList keinen zurück
        RST_UNKNOWN = ALL,
        // Endmarke der Berichtstypen wie ALL, kein Bericht (TzReportHelper.GetNotAllowedTypes)
        Last = ALL,
        // Dokumentation eines benutzerdefinierten Berichts (Berichte des Mandanten, TzReportsManager)
        AdditionalStatement = 96,
        // Name, unter dem TzReportsManager (CreateReportInstance) diese Dokumentation anfragt
        UserDefinedReportDocumentation = AdditionalStatement,
        // Vorkalkulation (ADM); der Server sperrt diese Typen immer (TzReportHelper.GetNotAllowedTypes)
        PreCalculation_ADM = 97,
        /// <summary>
        /// 98 directly follows PreCalculation_ADM (97). Neither carries attributes, so any
        /// attribute lookup on them finds nothing, though Enum.IsDefined still reports both as
        /// defined.
        /// </summary>
        PreCalculation_ADM_Zone = 98,
        // QR-Code-Beleg der Buchungen (TzPostingDVManager, Tabelle QRCodeReport)
        VatQR = GL_QRCODE,
        // Name, unter dem 015 (Berichtsseiten ohne festen Berichtstyp) alle Berichte der Gruppe abfragt (CMD_REPORTS_GET)
        Undefined = ALL,
        // Namen, unter denen der Berichtsdruck des Clients (015 TzReportManager) Dokumente und ihre Vorlagen anspricht
        Documents = DOCUMENT,
        /// <summary>
        /// Framework, BMP and Docuware all equal DOCUMENT_TEMPLATE (83).
        /// </summary>
        Framework = DOCUMENT_TEMPLATE,
        // Namen, unter denen die Berichte des PelvaTor (015) die Werte verwenden
        // mehrere Beträge: Salden/Budget (Bilanz) oder Kostenstellen (Erfolg)
        BalanceSheet = MULTI_AMOUNT,
        /// <summary>
        /// Both names resolve to 78, the same as MultiBalance and Free.
        /// </summary>
        MakingBalanceSheet = MULTI_AMOUNT,
        /// <summary>
        /// COAResults equals MULTI_COSTCENTER (79), not a COA member.
        /// </summary>
        COAResults = MULTI_COSTCENTER,
        Cashflow = CASH_FLOW,
        // Dokumente (Datei als Objekt oder als Bild im Bericht)
        OLEObject = DOCUMENT,
        /// <summary>
        /// BMP is the document template, while OLEObject above is the document itself.
        /// </summary>
        BMP = DOCUMENT_TEMPLATE,
        // Jahresrechnung: Export als HTML-Archiv (lokal, gezippt)
        HTMLArchive = GL_FINANCIAL_STATEMENT,
        /// <summary>
        /// IcArchive and HTMLArchive both resolve to 93 and carry that report's four-flag TzReport
        /// only through the primary field.
        /// </summary>
        IcArchive = GL_FINANCIAL_STATEMENT,
        // Dokumentvorlage: mit den Einstellungen der DocuWare-Anbindung (wie Framework im TzReportManager)
        Docuware = DOCUMENT_TEMPLATE,

        // Debitoren-Rechnungsliste (015)
        receivablesSingleInvoice = RECEIVABLES_SINGLE_INVOICE,

        // Parteifenster (015): Berichte der Kreditoren-Seite
        OpenItemsCreditor = PAYABLES_OPEN_INVOICES,

        // Name, unter dem der Berichtsdruck (015 TzReportManager.PrintReport) einen Bericht ohne eigenen Berichtstyp
        // anspricht, der ohne Eigenschaftendialog gedruckt wird (kein Monatsjournal unter den Berichtstypen)
        MonthJournal = NONE,
        // Namen der älteren Einstellungen der Kreditoren-Aufträge (027 PayblesOrderSettings*): ohne Bericht bzw. der
        // Zahlungsbeleg des DTA- und des EZAG-Auftrags (deren Journal)
        Unknown = NONE,
        /// <summary>
        /// BillOfPayments and ReceivablesDTAJournal both resolve to 30.
        /// </summary>
        BillOfPayments = PAYABLES_DTA_JOURNAL,
        /// <summary>
        /// BillOfPayments_EZAG and EZAGJournal both resolve to 60.
        /// </summary>
        BillOfPayments_EZAG = PAYABLES_EZAG_JOURNAL,
    }
}
