/*
 * Lists the access areas the permission data works with, as one enum numbered 0 to 97, and
 * attaches metadata to each member through attributes. Each member gets a TzLocalization with its
 * text, and either a TzAccessArea or a TzSimpleAccessArea attribute naming its group, itself, a
 * module and sometimes a TzSarKind. No logic runs here: the attribute arguments are the real
 * content, so editing an area means editing its attribute line as much as its name. Members 1 to
 * 31 omit the TzSarKind argument, NONE passes TzSarKind.None, and every member from CLIENT (32)
 * onward passes TzSarKind.ClientRights.
 */
namespace IxtaVik
{
    /// <summary>
    /// Every value is written out, so a member's integer depends only on its own line and not on
    /// where it sits. Reordering lines is harmless, but changing a number changes the meaning of
    /// any integer already stored or compared. Values run from 0 to 97 with no gaps, so appending a
    /// new area as 98 leaves every existing value intact. Inside the brackets, TzAccessArea(...)
    /// binds to an attribute class, because the enum itself is not an attribute, while
    /// TzAccessArea.X in the arguments is this enum's own constant.
    /// </summary>
    public enum TzAccessArea
    {
        /// <summary>
        /// NONE is 0, so it is the value of any default or zeroed TzAccessArea. It is the only
        /// member that passes TzSarKind.None explicitly. Members 1 to 31 leave that fourth argument
        /// out, so they get whatever the attribute uses when it is omitted, which need not be None.
        /// </summary>
        [TzLocalization(533700, "None"), TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None)]
        NONE = 0,
        /// <summary>
        /// Only SYSTEM and CLIENT_MANAGEMENT (31) name TzGroupAccessArea.GENERAL_ACCESS_RIGHTS.
        /// Grouping by that value therefore joins two members that are far apart in the numbering.
        /// </summary>
        [TzLocalization(533701, "System"), TzAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzAccessArea.SYSTEM, TzAccessModule.BASIC_PACK)]
        SYSTEM = 1,
        //-------------------------------------------------
        [TzLocalization(533702, "Export"), TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.EXPORT, TzAccessModule.BASIC_PACK)]
        EXPORT = 2,
        /// <summary>
        /// Localization numbers do not follow member order: this one carries 533787 between 533702
        /// and 533703, and numbers such as 533704 are skipped. File position therefore gives no
        /// safe next number, and a new entry has to be checked against all the numbers already
        /// used.
        /// </summary>
        [TzLocalization(533787, "Export to other clients"), TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.EXPORT_TO_OTHER_CLIENTS, TzAccessModule.BASIC_PACK)]
        EXPORT_TO_OTHER_CLIENTS = 3,
        /// <summary>
        /// Both export areas use TzSimpleAccessArea while IMPORT uses TzAccessArea. The two
        /// attribute kinds are therefore mixed inside the single FILE group, and the choice is made
        /// per member, not per group.
        /// </summary>
        [TzLocalization(533703, "Import"), TzAccessArea(TzGroupAccessArea.FILE, TzAccessArea.IMPORT, TzAccessModule.BASIC_PACK)]
        IMPORT = 4,
        /// <summary>
        /// This TzLocalization takes only a text and no number. The same form is used by
        /// EXCEL_ONLINE_TOOL, COA_MIGRATION, COMMIT_DELETED_TRANSACTIONS, ADJUST_IMPORT_TEMPLATES,
        /// AUTOMATION_TASKS, both sync areas, EXTERNAL_TOOLS and PROXY, all of them below 32. Every
        /// member from 32 on passes a number.
        /// </summary>
        [TzLocalization("Switch to Demo mode"), TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.SWITCH_DEMO, TzAccessModule.BASIC_PACK)]
        SWITCH_DEMO = 5,
        /// <summary>
        /// EXTRAS holds this member, COA_MIGRATION and USER_PROFILE. Of the three, only
        /// USER_PROFILE uses TzAccessArea instead of TzSimpleAccessArea.
        /// </summary>
        [TzLocalization("Excel Online Tool"), TzSimpleAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.EXCEL_ONLINE_TOOL, TzAccessModule.BASIC_PACK)]
        EXCEL_ONLINE_TOOL = 6,
        /// <summary>
        /// Despite its name, this member sits in EXTRAS and passes no TzSarKind. It is therefore
        /// not part of the COA group (51 to 65), whose members all pass ClientRights.
        /// </summary>
        [TzLocalization("COA Migration"), TzSimpleAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.COA_MIGRATION, TzAccessModule.BASIC_PACK)]
        COA_MIGRATION = 7,
        /// <summary>
        /// USER_PROFILE closes the EXTRAS block by value, but group membership comes only from the
        /// first attribute argument. A member placed elsewhere with TzGroupAccessArea.EXTRAS would
        /// join the group just the same.
        /// </summary>
        [TzLocalization(533714, "User Profile (PW)"), TzAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.USER_PROFILE, TzAccessModule.BASIC_PACK)]
        USER_PROFILE = 8,
        //-------------------------------------------------
        [TzLocalization(533746, "Recalculate COA balance"), TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.RECALC_BALANCE, TzAccessModule.BASIC_PACK)]
        RECALC_BALANCE = 9,
        /// <summary>
        /// AUTO_CORRECTIONS covers values 9 to 12. All four use TzSimpleAccessArea and BASIC_PACK,
        /// so they differ only in member, number and text.
        /// </summary>
        [TzLocalization(533707, "Recalculate Invoices"), TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.RECALC_INVOICE, TzAccessModule.BASIC_PACK)]
        RECALC_INVOICE = 10,
        /// <summary>
        /// This member and ADJUST_IMPORT_TEMPLATES below are the two AUTO_CORRECTIONS entries with
        /// text-only localization.
        /// </summary>
        [TzLocalization("Commit deleted transactions"), TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.COMMIT_DELETED_TRANSACTIONS, TzAccessModule.BASIC_PACK)]
        COMMIT_DELETED_TRANSACTIONS = 11,
        [TzLocalization("Adjust import templates"), TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.ADJUST_IMPORT_TEMPLATES, TzAccessModule.BASIC_PACK)]
        ADJUST_IMPORT_TEMPLATES = 12,
        //-------------------------------------------------
        [TzLocalization(533705, "Database Backup"), TzSimpleAccessArea(TzGroupAccessArea.DB_BACKUP_RESTORE, TzAccessArea.DB_BACKUP, TzAccessModule.BASIC_PACK)]
        DB_BACKUP = 13,
        /// <summary>
        /// Backup and restore are separate members in both DB_BACKUP_RESTORE (13, 14) and
        /// CLIENT_BACKUP_RESTORE (15, 16). Each carries its own attribute set and can be told apart
        /// by value.
        /// </summary>
        [TzLocalization(533706, "Database Restore"), TzSimpleAccessArea(TzGroupAccessArea.DB_BACKUP_RESTORE, TzAccessArea.DB_RESTORE, TzAccessModule.BASIC_PACK)]
        DB_RESTORE = 14,
        //-------------------------------------------------
        [TzLocalization(533771, "XML Backup"), TzSimpleAccessArea(TzGroupAccessArea.CLIENT_BACKUP_RESTORE, TzAccessArea.XML_BACKUP, TzAccessModule.BASIC_PACK)]
        XML_BACKUP = 15,
        /// <summary>
        /// Although its group is named CLIENT_BACKUP_RESTORE, XML_RESTORE passes no TzSarKind. That
        /// is the same as every other member below 32.
        /// </summary>
        [TzLocalization(533772, "XML Restore"), TzSimpleAccessArea(TzGroupAccessArea.CLIENT_BACKUP_RESTORE, TzAccessArea.XML_RESTORE, TzAccessModule.BASIC_PACK)]
        XML_RESTORE = 16,
        //-------------------------------------------------
        [TzLocalization(533715, "Check Updates"), TzSimpleAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.CHECK_UPDATES, TzAccessModule.BASIC_PACK)]
        CHECK_UPDATES = 17,
        /// <summary>
        /// In TOOLS, CHECK_UPDATES uses TzSimpleAccessArea but LICENSING uses TzAccessArea, just as
        /// FILE mixes the two attribute kinds.
        /// </summary>
        [TzLocalization(533716, "Licensing"), TzAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.LICENSING, TzAccessModule.BASIC_PACK)]
        LICENSING = 18,
        /// <summary>
        /// AUTOMATION holds this member and REPORT_AUTOMATION_TASKS. Both use TzAccessArea and
        /// BASIC_PACK; the report one does not use the REPORTING module that the *_REPORTS members
        /// use.
        /// </summary>
        [TzLocalization("Automation Tasks"), TzAccessArea(TzGroupAccessArea.AUTOMATION, TzAccessArea.AUTOMATION_TASKS, TzAccessModule.BASIC_PACK)]
        AUTOMATION_TASKS = 19,
        [TzLocalization(533792, "Report Automation Tasks"), TzAccessArea(TzGroupAccessArea.AUTOMATION, TzAccessArea.REPORT_AUTOMATION_TASKS, TzAccessModule.BASIC_PACK)]
        REPORT_AUTOMATION_TASKS = 20,
        /// <summary>
        /// SYNCHRONISATION covers exactly values 21 and 22, both TzSimpleAccessArea with text-only
        /// localization.
        /// </summary>
        [TzLocalization("Sync bank data"), TzSimpleAccessArea(TzGroupAccessArea.SYNCHRONISATION, TzAccessArea.SYNCHRONISATION_BANK, TzAccessModule.BASIC_PACK)]
        SYNCHRONISATION_BANK = 21,
        [TzLocalization("Sync exchange rates"), TzSimpleAccessArea(TzGroupAccessArea.SYNCHRONISATION, TzAccessArea.SYNCHRONISATION_CURRENCY, TzAccessModule.BASIC_PACK)]
        SYNCHRONISATION_CURRENCY = 22,
        /// <summary>
        /// EXTERNAL_TOOLS joins TOOLS through its first argument even though its value 23 is apart
        /// from CHECK_UPDATES (17) and LICENSING (18). Grouping never follows numeric order.
        /// </summary>
        [TzLocalization("External Tools"), TzSimpleAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.EXTERNAL_TOOLS, TzAccessModule.BASIC_PACK)]
        EXTERNAL_TOOLS = 23,
        /// <summary>
        /// PROXY is the only member naming TzGroupAccessArea.SETTINGS.
        /// </summary>
        [TzLocalization("Proxy"), TzSimpleAccessArea(TzGroupAccessArea.SETTINGS, TzAccessArea.PROXY, TzAccessModule.BASIC_PACK)]
        PROXY = 24,
        //-------------------------------------------------
        [TzLocalization(533712, "User Accounts"), TzAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.USER_ACCOUNTS, TzAccessModule.BASIC_PACK)]
        USER_ACCOUNTS = 25,
        /// <summary>
        /// USER_ACCOUNTS and GROUP_ACCOUNTS use TzAccessArea, while BANK_SETTINGS in the same
        /// SECURITY group uses TzSimpleAccessArea.
        /// </summary>
        [TzLocalization(533713, "Group Accounts"), TzAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.GROUP_ACCOUNTS, TzAccessModule.BASIC_PACK)]
        GROUP_ACCOUNTS = 26,
        /// <summary>
        /// BANK_SETTINGS belongs to SECURITY, not to MASTER_DATA where BANK (39) and BANK_ACCOUNT
        /// (40) sit.
        /// </summary>
        [TzLocalization(533795, "Bank Settings"), TzSimpleAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.BANK_SETTINGS, TzAccessModule.BASIC_PACK)]
        BANK_SETTINGS = 27,
        //-------------------------------------------------
        [TzLocalization(533788, "DMS activation / deactivation"), TzSimpleAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_ACTIVATION, TzAccessModule.BASIC_PACK)]
        DMS_ACTIVATION = 28,
        /// <summary>
        /// In the DMS group, only DMS_DOCUMENTS uses TzAccessArea; activation and scanning on
        /// either side use TzSimpleAccessArea.
        /// </summary>
        [TzLocalization(533789, "DMS Documents"), TzAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_DOCUMENTS, TzAccessModule.BASIC_PACK)]
        DMS_DOCUMENTS = 29,
        [TzLocalization(533790, "DMS Scan Documents"), TzSimpleAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_SCAN_DOCUMENTS, TzAccessModule.BASIC_PACK)]
        DMS_SCAN_DOCUMENTS = 30,

        /// <summary>
        /// CLIENT_MANAGEMENT is the last member without a TzSarKind. Its group is
        /// GENERAL_ACCESS_RIGHTS rather than the CLIENT group that starts at 32.
        /// </summary>
        [TzLocalization(533770, "Client Management"), TzAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzAccessArea.CLIENT_MANAGEMENT, TzAccessModule.BASIC_PACK)]
        CLIENT_MANAGEMENT = 31,

        /// <summary>
        /// From CLIENT (32) to REPORT_DESIGNER (97), every member uses TzAccessArea, passes
        /// TzSarKind.ClientRights and has a numbered localization. None of them uses
        /// TzSimpleAccessArea.
        /// </summary>
        [TzLocalization(533717, "Client"), TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.CLIENT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        CLIENT = 32,
        [TzLocalization(533718, "Fiscal Year"), TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.FISCAL_YEAR, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        FISCAL_YEAR = 33,
        [TzLocalization(533719, "VAT Period"), TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.VAT_PERIOD, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        VAT_PERIOD = 34,
        /// <summary>
        /// Each *_REPORTS member takes TzAccessModule.REPORTING while keeping its section's group.
        /// This holds for CLIENT_REPORTS, MASTER_DATA_REPORTS, COA_REPORTS, PARTY_ADDRESS_REPORTS,
        /// GENERAL_LEDGER_REPORTS, RECEIVABLES_REPORTS, PAYABLES_REPORTS and BUDGETING_REPORTS.
        /// Module and group are therefore independent axes.
        /// </summary>
        [TzLocalization(533776, "Client Reports"), TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.CLIENT_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        CLIENT_REPORTS = 35,
        //-------------------------------------------------
        [TzLocalization(533720, "Country"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.COUNTRY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COUNTRY = 36,
        /// <summary>
        /// CURRENCY is the only MASTER_DATA member with a module other than BASIC_PACK or
        /// REPORTING; it names TzAccessModule.CURRENCY.
        /// </summary>
        [TzLocalization(533721, "Currency"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.CURRENCY, TzAccessModule.CURRENCY, TzSarKind.ClientRights)]
        CURRENCY = 37,
        [TzLocalization(533722, "Language"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.LANGUAGE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        LANGUAGE = 38,
        [TzLocalization(533723, "Bank"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.BANK, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        BANK = 39,
        [TzLocalization(533724, "Bank Account"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.BANK_ACCOUNT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        BANK_ACCOUNT = 40,
        [TzLocalization(533725, "Depreciation"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.DEPRECIATION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        DEPRECIATION = 41,
        [TzLocalization(533726, "Interest"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.INTEREST, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        INTEREST = 42,
        [TzLocalization(533727, "Number Range"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.NUM_RANGE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        NUM_RANGE = 43,
        [TzLocalization(533728, "Partner"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PARTNER, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        PARTNER = 44,
        [TzLocalization(533729, "Payment Type"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PAY_TYPE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        PAY_TYPE = 45,
        [TzLocalization(533730, "Payment Term"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PAY_TERM, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        PAY_TERM = 46,
        [TzLocalization(533731, "Reminder Level"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.REMINDER_LEVEL, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        REMINDER_LEVEL = 47,
        [TzLocalization(533732, "VAT Code"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.VAT_CODE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        VAT_CODE = 48,
        [TzLocalization(533733, "Zip Code"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.ZIP_CODE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ZIP_CODE = 49,
        /// <summary>
        /// MASTER_DATA_REPORTS is the last MASTER_DATA member; the group runs from 36 to 50.
        /// </summary>
        [TzLocalization(533777, "Master Data Reports"), TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.MASTER_DATA_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        MASTER_DATA_REPORTS = 50,
        //-------------------------------------------------
        [TzLocalization(533734, "COA"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COA = 51,
        [TzLocalization(533735, "CoaView"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_VIEW, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COA_VIEW = 52,
        [TzLocalization(533736, "CoaTreeView"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_TREE_VIEW, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COA_TREE_VIEW = 53,
        [TzLocalization(533737, "Account Area"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_AREA, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ACCOUNT_AREA = 54,
        [TzLocalization(533738, "Account"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ACCOUNT = 55,
        [TzLocalization(533739, "Account Group"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_GROUP, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ACCOUNT_GROUP = 56,
        [TzLocalization(533740, "Account Copy"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_COPY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ACCOUNT_COPY = 57,
        [TzLocalization(533741, "Mirror Account"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_MIRROR, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        ACCOUNT_MIRROR = 58,
        [TzLocalization(533742, "Commentary Line"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COMMENTARY_LINE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COMMENTARY_LINE = 59,
        [TzLocalization(533743, "Counter"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COUNTER, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        COUNTER = 60,
        [TzLocalization(533744, "Result"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.RESULT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        RESULT = 61,
        /// <summary>
        /// COST_CENTER is the only COA member whose module is TzAccessModule.COSTCENTER. Every
        /// other COA entry except COA_REPORTS uses BASIC_PACK.
        /// </summary>
        [TzLocalization(533745, "Cost Center"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COST_CENTER, TzAccessModule.COSTCENTER, TzSarKind.ClientRights)]
        COST_CENTER = 62,
        [TzLocalization(533774, "Financial Ratio"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.FINANCIAL_RATIO, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        FINANCIAL_RATIO = 63,
        [TzLocalization(533747, "Authorization for balance visibility"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.BALANCE_AUTHORIZATION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        BALANCE_AUTHORIZATION = 64,
        [TzLocalization(533778, "COA Reports"), TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        COA_REPORTS = 65,
        //-------------------------------------------------
        [TzLocalization(533748, "Party"), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PARTY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        PARTY = 66,
        /// <summary>
        /// DEBTOR takes TzAccessModule.DEBTOR, the same module as the RECEIVABLES members 81 to 86.
        /// CREDITOR below likewise shares TzAccessModule.CREDITOR with PAYABLES 88 to 91.
        /// </summary>
        [TzLocalization(533749, "Debtor / AR Det."), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.DEBTOR, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        DEBTOR = 67,
        [TzLocalization(533750, "Creditor / AR Det."), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.CREDITOR, TzAccessModule.CREDITOR, TzSarKind.ClientRights)]
        CREDITOR = 68,
        [TzLocalization(533751, "Person"), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PERSON, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        PERSON = 69,
        [TzLocalization(533752, "Transact. Methods"), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.TRANSACTION_METHOD, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        TRANSACTION_METHOD = 70,
        [TzLocalization(533779, "Party Address Reports"), TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PARTY_ADDRESS_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        PARTY_ADDRESS_REPORTS = 71,
        //-------------------------------------------------
        [TzLocalization(533753, "Transactions"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        TRANSACTION = 72,
        [TzLocalization(533754, "Money Transactions"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.MONEY_TRANSACTION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        MONEY_TRANSACTION = 73,
        [TzLocalization(533755, "Valuation GL Acc."), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.VALUATION_GL_ACCOUNTS, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        VALUATION_GL_ACCOUNTS = 74,
        [TzLocalization(533756, "Templates"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        TRANSACTION_TEMPLATES = 75,
        [TzLocalization(533773, "Options"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION_OPTIONS, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        TRANSACTION_OPTIONS = 76,
        /// <summary>
        /// RECURRENT_TRANSACTION is the only GENERAL_LEDGER member with its own module,
        /// TzAccessModule.RECURRENT_TRANSACTION.
        /// </summary>
        [TzLocalization(533758, "Recurrent Transaction"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.RECURRENT_TRANSACTION, TzAccessModule.RECURRENT_TRANSACTION, TzSarKind.ClientRights)]
        RECURRENT_TRANSACTION = 77,
        /// <summary>
        /// STANDING_ORDER names TzAccessModule.REPORTING, the module the report members use, while
        /// its group stays GENERAL_LEDGER.
        /// </summary>
        [TzLocalization(533784, "Standing Order"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.STANDING_ORDER, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        STANDING_ORDER = 78,
        /// <summary>
        /// BALANCE_SHEET uses BASIC_PACK, unlike GENERAL_LEDGER_REPORTS right after it.
        /// </summary>
        [TzLocalization(533785, "Balance Sheet"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.BALANCE_SHEET, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        BALANCE_SHEET = 79,
        [TzLocalization(533780, "General Ledger Reports"), TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.GENERAL_LEDGER_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        GENERAL_LEDGER_REPORTS = 80,
        //-------------------------------------------------
        [TzLocalization(533759, "Sales Invoices"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_INVOICES, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        SALES_INVOICES = 81,
        /// <summary>
        /// The texts Manual Payments, Payment Runs and Payment Orders repeat in PAYABLES (89 to 91)
        /// with different numbers. Only the member, its number and its group tell the two sides
        /// apart, not the text.
        /// </summary>
        [TzLocalization(533760, "Manual Payments"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_MANUAL_PAYMENTS, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        SALES_MANUAL_PAYMENTS = 82,
        [TzLocalization(533761, "Payment Runs"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_PAYMENT_RUNS, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        SALES_PAYMENT_RUNS = 83,
        [TzLocalization(533793, "Payment Orders"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_PAYMENT_ORDERS, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        SALES_PAYMENT_ORDERS = 84,
        /// <summary>
        /// ESR_PAYMENTS and REMINDERS have no counterpart in PAYABLES. This is why RECEIVABLES
        /// spans 81 to 87 while PAYABLES spans only 88 to 92.
        /// </summary>
        [TzLocalization(533762, "ESR Payments"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.ESR_PAYMENTS, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        ESR_PAYMENTS = 85,
        [TzLocalization(533763, "Reminders"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.REMINDERS, TzAccessModule.DEBTOR, TzSarKind.ClientRights)]
        REMINDERS = 86,
        [TzLocalization(533781, "Receivables Reports"), TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.RECEIVABLES_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        RECEIVABLES_REPORTS = 87,
        //-------------------------------------------------
        [TzLocalization(533764, "Purchase Invoices"), TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_INVOICES, TzAccessModule.CREDITOR, TzSarKind.ClientRights)]
        PURCHASE_INVOICES = 88,
        /// <summary>
        /// Same text as SALES_MANUAL_PAYMENTS (82), but a distinct number, group and module:
        /// PAYABLES and CREDITOR instead of RECEIVABLES and DEBTOR.
        /// </summary>
        [TzLocalization(533765, "Manual Payments"), TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_MANUAL_PAYMENTS, TzAccessModule.CREDITOR, TzSarKind.ClientRights)]
        PURCHASE_MANUAL_PAYMENTS = 89,
        [TzLocalization(533766, "Payment Runs"), TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_PAYMENT_RUNS, TzAccessModule.CREDITOR, TzSarKind.ClientRights)]
        PURCHASE_PAYMENT_RUNS = 90,
        [TzLocalization(533794, "Payment Orders"), TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_PAYMENT_ORDERS, TzAccessModule.CREDITOR, TzSarKind.ClientRights)]
        PURCHASE_PAYMENT_ORDERS = 91,
        /// <summary>
        /// PAYABLES_REPORTS ends the PAYABLES group, which, like RECEIVABLES, places its report
        /// member last.
        /// </summary>
        [TzLocalization(533782, "Payables Reports"), TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PAYABLES_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        PAYABLES_REPORTS = 92,
        //-------------------------------------------------
        [TzLocalization(533786, "Consolidation"), TzAccessArea(TzGroupAccessArea.CONSOLIDATION, TzAccessArea.CONSOLIDATION, TzAccessModule.CONSOLIDATION, TzSarKind.ClientRights)]
        CONSOLIDATION = 93,
        //-------------------------------------------------
        [TzLocalization(533767, "Budgeting"), TzAccessArea(TzGroupAccessArea.BUDGETING, TzAccessArea.BUDGETING, TzAccessModule.BUDGETING, TzSarKind.ClientRights)]
        BUDGETING = 94,
        /// <summary>
        /// BUDGETING uses TzAccessModule.BUDGETING, while its report member switches to REPORTING
        /// like the other *_REPORTS entries.
        /// </summary>
        [TzLocalization(533783, "Budgeting Reports"), TzAccessArea(TzGroupAccessArea.BUDGETING, TzAccessArea.BUDGETING_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        BUDGETING_REPORTS = 95,

        /// <summary>
        /// REPORTING names TzGroupAccessArea.REPORTING and BASIC_PACK. REPORT_DESIGNER in the same
        /// group names TzAccessModule.REPORTING, so the two members of one group sit in different
        /// modules.
        /// </summary>
        [TzLocalization(533768, "Reporting"), TzAccessArea(TzGroupAccessArea.REPORTING, TzAccessArea.REPORTING, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        REPORTING = 96,
        /// <summary>
        /// REPORT_DESIGNER holds the highest value, 97. A new area appended after it should take 98
        /// so that no existing integer shifts.
        /// </summary>
        [TzLocalization(533769, "Report Designer"), TzAccessArea(TzGroupAccessArea.REPORTING, TzAccessArea.REPORT_DESIGNER, TzAccessModule.REPORTING, TzSarKind.ClientRights)]
        REPORT_DESIGNER = 97,
    }
}
