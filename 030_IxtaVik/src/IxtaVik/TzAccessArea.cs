/*
 * Lists the access areas that rights are checked against, as one enum. Each primary member carries
 * a localization attribute and an access-area attribute naming its group, itself, its module and
 * its rights kind. Member values are positional: NONE is 0 and each primary member is one more
 * than the member written before it, so SYSTEM is 1 and EXPORT 2. A long tail of aliases, each
 * with an explicit initializer, gives further names to the same numbers so callers can keep their
 * own spelling. Aliases carry no attributes except the four copies next to NONE, and regions only
 * group the source text; the group that counts is the first attribute argument.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// A member without an initializer takes the previous member's value plus one, whatever that
    /// member is. Inserting or moving a primary member therefore shifts the number of every later
    /// primary member, while aliases follow by name. A member written directly after an alias takes
    /// the alias's target plus one: one added after i110 at the end would equal PURCHASE_INVOICES
    /// plus one and so share a value with PURCHASE_MANUAL_PAYMENTS. Enum.GetValues returns one
    /// entry per name, so it yields each aliased number several times, and Enum.GetNames lists
    /// every alias too.
    /// </summary>
    public enum TzAccessArea
    {
        /// <summary>
        /// As the zero member, NONE is what default(TzAccessArea) and an unassigned field of this
        /// type hold. Its attributes name NONE as group, area and module with kind None, so it
        /// points only at itself.
        /// </summary>
        [TzLocalization(533700, "None")]
        [TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None, false)]
        NONE,

        // Namen der Aufrufer für "kein Bereich" (gleicher Wert und gleiche Attribute wie NONE)
        [TzLocalization(533700, "None")]
        [TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None, false)]
        Undefined = NONE,
        /// <summary>
        /// The copies of NONE's attributes on these aliases matter because attributes belong to
        /// each field. Reflection on the field named Area finds them, whereas the later aliases
        /// such as Account have no attributes of their own, and a field lookup by those names finds
        /// none.
        /// </summary>
        [TzLocalization(533700, "None")]
        [TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None, false)]
        Area = NONE,
        /// <summary>
        /// Generic, Area, Undefined and None all equal 0, so a switch over this enum can hold only
        /// one case label for that value; a second label such as case Generic next to case NONE
        /// does not compile.
        /// </summary>
        [TzLocalization(533700, "None")]
        [TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None, false)]
        Generic = NONE,
        /// <summary>
        /// None and NONE differ only in letter case. Enum.Parse without ignoreCase tells them
        /// apart; with ignoreCase either spelling, and the later alias none as well, yields 0.
        /// </summary>
        [TzLocalization(533700, "None")]
        [TzAccessArea(TzGroupAccessArea.NONE, TzAccessArea.NONE, TzAccessModule.NONE, TzSarKind.None, false)]
        None = NONE,

        /// <summary>
        /// SYSTEM has no initializer and follows None, which is 0, so it becomes 1. From here
        /// through SUPERVISOR every area is of kind UserRights; the client-bound areas start at
        /// CLIENT.
        /// </summary>
        [TzLocalization(533701, "System")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzAccessArea.SYSTEM, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        SYSTEM,
        
        #region FILE

        /// <summary>
        /// The simple attribute takes the same group, area, module and kind as the full one but no
        /// trailing flag. Areas in this enum use one form or the other, never both.
        /// </summary>
        [TzLocalization(533702, "Export")]
        [TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.EXPORT, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        EXPORT,

            /// <summary>
            /// The extra indentation has no effect on the value: EXPORT_TO_OTHER_CLIENTS is EXPORT
            /// plus one, so 3, and IMPORT after it is 4.
            /// </summary>
            [TzLocalization(533787, "Export to other clients")]
            [TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.EXPORT_TO_OTHER_CLIENTS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
            EXPORT_TO_OTHER_CLIENTS,

        /// <summary>
        /// Every full TzAccessArea attribute in this enum passes false as its fifth argument. The
        /// alias names Import, AREA_POS and tzRightImportSettings all resolve to this value.
        /// </summary>
        [TzLocalization(533703, "Import")]
        [TzAccessArea(TzGroupAccessArea.FILE, TzAccessArea.IMPORT, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        IMPORT,

        /// <summary>
        /// This localization attribute has only a text and no number, unlike most members above.
        /// The same text-only form recurs on later areas such as COA_MIGRATION, PROXY and
        /// SUPERVISOR.
        /// </summary>
        [TzLocalization("Switch to Demo mode")]
        [TzSimpleAccessArea(TzGroupAccessArea.FILE, TzAccessArea.SWITCH_DEMO, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        SWITCH_DEMO,

        #endregion FILE

        #region EXTRAS
        /// <summary>
        /// EXCEL_ONLINE_TOOL and COA_MIGRATION are reached from the callers as ExcelTemplate and
        /// COAMigration. Both keep the EXTRAS group and the user-rights kind.
        /// </summary>
        [TzLocalization("Excel Online Tool")]
        [TzSimpleAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.EXCEL_ONLINE_TOOL, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        EXCEL_ONLINE_TOOL,

        [TzLocalization("COA Migration")]
        [TzSimpleAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.COA_MIGRATION, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        COA_MIGRATION,

        #region USER_PROFILE
        /// <summary>
        /// The nested USER_PROFILE region changes nothing. The area stays in the EXTRAS group
        /// through its attribute, and UserProfile is its only alias.
        /// </summary>
        [TzLocalization(533714, "User Profile (PW)")]
        [TzAccessArea(TzGroupAccessArea.EXTRAS, TzAccessArea.USER_PROFILE, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        USER_PROFILE,
        #endregion USER_PROFILE
        #endregion EXTRAS

        #region AUTO_CORRECTIONS

        /// <summary>
        /// The four AUTO_CORRECTIONS areas all use the simple attribute, BASIC_PACK and UserRights.
        /// RecalculateBalances, RecalculateInvoices, Commit and FixImportTemplates are their alias
        /// names.
        /// </summary>
        [TzLocalization(533746, "Recalculate COA balance")]
        [TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.RECALC_BALANCE, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        RECALC_BALANCE,

        [TzLocalization(533707, "Recalculate Invoices")]
        [TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.RECALC_INVOICE, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        RECALC_INVOICE,

        [TzLocalization("Commit deleted transactions")]
        [TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.COMMIT_DELETED_TRANSACTIONS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        COMMIT_DELETED_TRANSACTIONS,

        [TzLocalization("Adjust import templates")]
        [TzSimpleAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzAccessArea.ADJUST_IMPORT_TEMPLATES, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        ADJUST_IMPORT_TEMPLATES,

        #endregion AUTO_CORRECTIONS

        #region DB_BACKUP_RESTORE
        /// <summary>
        /// Backup and restore are two distinct values, so rights on one say nothing about the
        /// other. DB_BACKUP is also reached as Settings and DatabaseBackup, and DB_RESTORE as
        /// Restore and DatabaseRestore.
        /// </summary>
        [TzLocalization(533705, "Database Backup")]
        [TzSimpleAccessArea(TzGroupAccessArea.DB_BACKUP_RESTORE, TzAccessArea.DB_BACKUP, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        DB_BACKUP,

        [TzLocalization(533706, "Database Restore")]
        [TzSimpleAccessArea(TzGroupAccessArea.DB_BACKUP_RESTORE, TzAccessArea.DB_RESTORE, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        DB_RESTORE,
        #endregion DB_BACKUP_RESTORE

        #region CLIENT_BACKUP_RESTORE
        /// <summary>
        /// XML_BACKUP and XML_RESTORE form the CLIENT_BACKUP_RESTORE group, apart from the database
        /// pair; their aliases are SLDExchange and SLDImport.
        /// </summary>
        [TzLocalization(533771, "XML Backup")]
        [TzSimpleAccessArea(TzGroupAccessArea.CLIENT_BACKUP_RESTORE, TzAccessArea.XML_BACKUP, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        XML_BACKUP,

        [TzLocalization(533772, "XML Restore")]
        [TzSimpleAccessArea(TzGroupAccessArea.CLIENT_BACKUP_RESTORE, TzAccessArea.XML_RESTORE, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        XML_RESTORE,
        #endregion CLIENT_BACKUP_RESTORE

        #region TOOLS

        /// <summary>
        /// CHECK_UPDATES uses the simple attribute while LICENSING uses the full one with false,
        /// though both are in TOOLS. LICENSING is also named LicenseInfo.
        /// </summary>
        [TzLocalization(533715, "Check Updates")]
        [TzSimpleAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.CHECK_UPDATES, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        CHECK_UPDATES,

        [TzLocalization(533716, "Licensing")]
        [TzAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.LICENSING, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        LICENSING,

        #endregion TOOLS

        #region AUTOMATION
        /// <summary>
        /// AUTOMATION_TASKS answers to Automation and Tasks, and REPORT_AUTOMATION_TASKS to
        /// ReportTasks. Both use full attributes in the AUTOMATION group.
        /// </summary>
        [TzLocalization("Automation Tasks")]
        [TzAccessArea(TzGroupAccessArea.AUTOMATION, TzAccessArea.AUTOMATION_TASKS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        AUTOMATION_TASKS,

        [TzLocalization(533792, "Report Automation Tasks")]
        [TzAccessArea(TzGroupAccessArea.AUTOMATION, TzAccessArea.REPORT_AUTOMATION_TASKS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        REPORT_AUTOMATION_TASKS,
        #endregion AUTOMATION

        #region SYNCHRONISATION
        /// <summary>
        /// The two synchronisation areas are reached as SynchronizeBanks and SynchronizeRates.
        /// </summary>
        [TzLocalization("Sync bank data")]
        [TzSimpleAccessArea(TzGroupAccessArea.SYNCHRONISATION, TzAccessArea.SYNCHRONISATION_BANK, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        SYNCHRONISATION_BANK,

        [TzLocalization("Sync exchange rates")]
        [TzSimpleAccessArea(TzGroupAccessArea.SYNCHRONISATION, TzAccessArea.SYNCHRONISATION_CURRENCY, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        SYNCHRONISATION_CURRENCY,

        #endregion SYNCHRONISATION

        #region SETTINGS

        /// <summary>
        /// The group comes from the attribute, not from the surrounding region. EXTERNAL_TOOLS sits
        /// under SETTINGS in the source but belongs to TOOLS, and USER_ACCOUNTS, GROUP_ACCOUNTS and
        /// BANK_SETTINGS below belong to SECURITY.
        /// </summary>
        [TzLocalization("External Tools")]
        [TzSimpleAccessArea(TzGroupAccessArea.TOOLS, TzAccessArea.EXTERNAL_TOOLS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        EXTERNAL_TOOLS,
         
        /// <summary>
        /// PROXY is the only area whose group is SETTINGS; its caller name is UpdateProxySettings.
        /// </summary>
        [TzLocalization("Proxy")]
        [TzSimpleAccessArea(TzGroupAccessArea.SETTINGS, TzAccessArea.PROXY, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        PROXY,

        /// <summary>
        /// The alias UserGroupAccounts resolves to USER_ACCOUNTS. No alias in this enum points at
        /// GROUP_ACCOUNTS, so it is reachable only by its own name.
        /// </summary>
        [TzLocalization(533712, "User Accounts")]
        [TzAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.USER_ACCOUNTS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        USER_ACCOUNTS,

        [TzLocalization(533713, "Group Accounts")]
        [TzAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.GROUP_ACCOUNTS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        GROUP_ACCOUNTS,

        /// <summary>
        /// BANK_SETTINGS is reached from the bank account list as MD_BankConnectionSettings.
        /// </summary>
        [TzLocalization(533795, "Bank Settings")]
        [TzSimpleAccessArea(TzGroupAccessArea.SECURITY, TzAccessArea.BANK_SETTINGS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        BANK_SETTINGS,

        #endregion SETTINGS
        #region DMS
        /// <summary>
        /// DMS_ACTIVATION is also named SharePointConnectionSettings. Among the DMS areas, only
        /// DMS_DOCUMENTS carries the full attribute.
        /// </summary>
        [TzLocalization(533788, "DMS activation / deactivation")]
        [TzSimpleAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_ACTIVATION, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        DMS_ACTIVATION,

        /// <summary>
        /// Four alias names lead here: MasterDB, TransactionGetDMS, DmsReceivablesProcessGR and
        /// DmsPayablesProcessGR. Rights for receivables and payables documents are therefore
        /// checked against this one area.
        /// </summary>
        [TzLocalization(533789, "DMS Documents")]
        [TzAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_DOCUMENTS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        DMS_DOCUMENTS,

        /// <summary>
        /// InboxMgt and ExtraFunctionsOCRImport both resolve to DMS_SCAN_DOCUMENTS.
        /// </summary>
        [TzLocalization(533790, "DMS Scan Documents")]
        [TzSimpleAccessArea(TzGroupAccessArea.DMS, TzAccessArea.DMS_SCAN_DOCUMENTS, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        DMS_SCAN_DOCUMENTS,
        #endregion DMS

        #region GENERAL_ACCESS_RIGHTS
        /// <summary>
        /// CLIENT_MANAGEMENT shares the GENERAL_ACCESS_RIGHTS group with SYSTEM and SUPERVISOR. It
        /// is reached as Clients, which is distinct from OwnClient, an alias of CLIENT.
        /// </summary>
        [TzLocalization(533770, "Client Management")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzAccessArea.CLIENT_MANAGEMENT, TzAccessModule.BASIC_PACK, TzSarKind.UserRights, false)]
        CLIENT_MANAGEMENT,

        [TzLocalization("Supervisor")]
        [TzSimpleAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzAccessArea.SUPERVISOR, TzAccessModule.BASIC_PACK, TzSarKind.UserRights)]
        SUPERVISOR,
        #endregion GENERAL_ACCESS_RIGHTS

        #region CLIENT
        /// <summary>
        /// From CLIENT to REPORT_DESIGNER every area is of kind ClientRights. CLIENT itself is the
        /// value behind OwnClient and ClientMode.
        /// </summary>
        [TzLocalization(533717, "Client")]
        [TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.CLIENT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        CLIENT,

        [TzLocalization(533718, "Fiscal Year")]
        [TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.FISCAL_YEAR, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        FISCAL_YEAR,

        [TzLocalization(533719, "VAT Period")]
        [TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.VAT_PERIOD, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        VAT_PERIOD,

            /// <summary>
            /// The report area of each client group, such as CLIENT_REPORTS, COA_REPORTS and
            /// RECEIVABLES_REPORTS, stays in its data group but names the REPORTING module, so
            /// module and group differ for one area.
            /// </summary>
            [TzLocalization(533776, "Client Reports")]
            [TzAccessArea(TzGroupAccessArea.CLIENT, TzAccessArea.CLIENT_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
            CLIENT_REPORTS,
        #endregion CLIENT

        #region MASTER_DATA
        [TzLocalization(533720, "Country")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.COUNTRY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COUNTRY,

        /// <summary>
        /// CURRENCY names its own CURRENCY module. The other master data areas name BASIC_PACK,
        /// except MASTER_DATA_REPORTS, which names REPORTING.
        /// </summary>
        [TzLocalization(533721, "Currency")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.CURRENCY, TzAccessModule.CURRENCY, TzSarKind.ClientRights, false)]
        CURRENCY,

        [TzLocalization(533722, "Language")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.LANGUAGE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        LANGUAGE,
        
        /// <summary>
        /// BANK and BANK_ACCOUNT are separate values. Bank resolves to BANK, while BankAccount,
        /// Bank_Accounts and InternalBank all resolve to BANK_ACCOUNT.
        /// </summary>
        [TzLocalization(533723, "Bank")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.BANK, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        BANK,

        [TzLocalization(533724, "Bank Account")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.BANK_ACCOUNT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        BANK_ACCOUNT,

        [TzLocalization(533725, "Depreciation")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.DEPRECIATION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        DEPRECIATION,
        
        [TzLocalization(533726, "Interest")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.INTEREST, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        INTEREST,

        /// <summary>
        /// NUM_RANGE is reached as REAT_NumberRange and NumberRange.
        /// </summary>
        [TzLocalization(533727, "Number Range")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.NUM_RANGE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        NUM_RANGE,

        
        [TzLocalization(533728, "Partner")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PARTNER, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        PARTNER,

        [TzLocalization(533729, "Payment Type")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PAY_TYPE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        PAY_TYPE,

        [TzLocalization(533730, "Payment Term")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.PAY_TERM, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        PAY_TERM,

        [TzLocalization(533731, "Reminder Level")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.REMINDER_LEVEL, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        REMINDER_LEVEL,
       
        /// <summary>
        /// VAT_CODE has the most varied alias names, VAT_Codes, AccMetavatViews, VatCode and
        /// Logistics, all with the same value.
        /// </summary>
        [TzLocalization(533732, "VAT Code")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.VAT_CODE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        VAT_CODE,
       
        [TzLocalization(533733, "Zip Code")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.ZIP_CODE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ZIP_CODE,

        [TzLocalization(533777, "Master Data Reports")]
        [TzAccessArea(TzGroupAccessArea.MASTER_DATA, TzAccessArea.MASTER_DATA_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        MASTER_DATA_REPORTS,
        #endregion MASTER_DATA

        #region COA
        /// <summary>
        /// COA is both the group and an area in it. COAStructure, PartnerDataChartOfAccounts,
        /// Write_Chart_of_Accounts and COAMode all equal the area.
        /// </summary>
        [TzLocalization(533734, "COA")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COA,

        [TzLocalization(533735, "CoaView")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_VIEW, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COA_VIEW,
        
        /// <summary>
        /// COATree resolves to COA_TREE_VIEW and Area440105 to COA_VIEW, so the two views and COA
        /// itself are three separate values.
        /// </summary>
        [TzLocalization(533736, "CoaTreeView")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_TREE_VIEW, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COA_TREE_VIEW,

        [TzLocalization(533737, "Account Area")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_AREA, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ACCOUNT_AREA,

        /// <summary>
        /// ACCOUNT is reached under four alias names: Account, Accounts, Area440303 and
        /// AddEditAccounts.
        /// </summary>
        [TzLocalization(533738, "Account")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ACCOUNT,

        [TzLocalization(533739, "Account Group")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_GROUP, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ACCOUNT_GROUP,
        
        [TzLocalization(533740, "Account Copy")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_COPY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ACCOUNT_COPY,

        [TzLocalization(533741, "Mirror Account")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.ACCOUNT_MIRROR, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        ACCOUNT_MIRROR,

        [TzLocalization(533742, "Commentary Line")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COMMENTARY_LINE, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COMMENTARY_LINE,

        [TzLocalization(533743, "Counter")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COUNTER, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        COUNTER,

        [TzLocalization(533744, "Result")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.RESULT, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        RESULT,

        /// <summary>
        /// COST_CENTER is the only COA area tied to the COSTCENTER module. CostCenter, Cost_Centers
        /// and CostCenterMode resolve to it.
        /// </summary>
        [TzLocalization(533745, "Cost Center")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COST_CENTER, TzAccessModule.COSTCENTER, TzSarKind.ClientRights, false)]
        COST_CENTER,

        [TzLocalization(533774, "Financial Ratio")]
        [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.FINANCIAL_RATIO, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        FINANCIAL_RATIO,

        /// <summary>
        /// BALANCE_AUTHORIZATION is the only client-rights area with the simple attribute. Five
        /// aliases, from AccDataCBalance to AreaAccountsUnsecret, equal it.
        /// </summary>
        [TzLocalization(533747, "Authorization for balance visibility")]
        [TzSimpleAccessArea(TzGroupAccessArea.COA, TzAccessArea.BALANCE_AUTHORIZATION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights)]
        BALANCE_AUTHORIZATION,

            [TzLocalization(533778, "COA Reports")]
            [TzAccessArea(TzGroupAccessArea.COA, TzAccessArea.COA_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
            COA_REPORTS,
        #endregion COA

        #region PARTY_ADDRESS
        [TzLocalization(533748, "Party")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PARTY, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        PARTY,
        
        /// <summary>
        /// DEBTOR and CREDITOR name the DEBTOR and CREDITOR modules, the same ones the receivables
        /// and payables areas below name. The other party areas stay in BASIC_PACK, except the
        /// report area.
        /// </summary>
        [TzLocalization(533749, "Debtor / AR Det.")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.DEBTOR, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        DEBTOR,
        
        [TzLocalization(533750, "Creditor / AR Det.")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.CREDITOR, TzAccessModule.CREDITOR, TzSarKind.ClientRights, false)]
        CREDITOR,

        [TzLocalization(533751, "Person")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PERSON, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        PERSON,

        [TzLocalization(533752, "Transact. Methods")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.TRANSACTION_METHOD, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        TRANSACTION_METHOD,

         [TzLocalization(533779, "Party Address Reports")]
        [TzAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzAccessArea.PARTY_ADDRESS_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        PARTY_ADDRESS_REPORTS,
        #endregion PARTY_ADDRESS

        #region GENERAL_LEDGER
        /// <summary>
        /// TRANSACTION gathers many caller names, among them transaction, Voucher, GeneralJournal
        /// and BankTransaction, so every one of them checks the same right.
        /// </summary>
        [TzLocalization(533753, "Transactions")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        TRANSACTION,
        
        [TzLocalization(533754, "Money Transactions")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.MONEY_TRANSACTION, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        MONEY_TRANSACTION,
        
        [TzLocalization(533755, "Valuation GL Acc.")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.VALUATION_GL_ACCOUNTS, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        VALUATION_GL_ACCOUNTS,
        
        [TzLocalization(533756, "Templates")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        TRANSACTION_TEMPLATES,
        
        [TzLocalization(533773, "Options")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.TRANSACTION_OPTIONS, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        TRANSACTION_OPTIONS,
        
        /// <summary>
        /// RECURRENT_TRANSACTION names its own module, while STANDING_ORDER next to it names
        /// REPORTING.
        /// </summary>
        [TzLocalization(533758, "Recurrent Transaction")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.RECURRENT_TRANSACTION, TzAccessModule.RECURRENT_TRANSACTION, TzSarKind.ClientRights, false)]
        RECURRENT_TRANSACTION,

        [TzLocalization(533784, "Standing Order")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.STANDING_ORDER, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        STANDING_ORDER,

        /// <summary>
        /// BALANCE_SHEET is reached as ExternalReporting.
        /// </summary>
        [TzLocalization(533785, "Balance Sheet")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.BALANCE_SHEET, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        BALANCE_SHEET,
        
        [TzLocalization(533780, "General Ledger Reports")]
        [TzAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzAccessArea.GENERAL_LEDGER_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        GENERAL_LEDGER_REPORTS,
        #endregion GENERAL_LEDGER

        #region RECEIVABLES
        /// <summary>
        /// The receivables and payables areas carry the same display texts, such as Manual Payments
        /// and Payment Runs, with different numbers. Only the group (RECEIVABLES or PAYABLES) and
        /// the module (DEBTOR or CREDITOR) tell them apart.
        /// </summary>
        [TzLocalization(533759, "Sales Invoices")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_INVOICES, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        SALES_INVOICES,

        [TzLocalization(533760, "Manual Payments")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_MANUAL_PAYMENTS, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        SALES_MANUAL_PAYMENTS,
        
        [TzLocalization(533761, "Payment Runs")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_PAYMENT_RUNS, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        SALES_PAYMENT_RUNS,
        
        [TzLocalization(533793, "Payment Orders")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.SALES_PAYMENT_ORDERS, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        SALES_PAYMENT_ORDERS,

        /// <summary>
        /// ESR_PAYMENTS is also the value of aPaymentESR, Receivables_ESRPayments and
        /// CreditCardPay.
        /// </summary>
        [TzLocalization(533762, "ESR Payments")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.ESR_PAYMENTS, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        ESR_PAYMENTS,

        [TzLocalization(533763, "Reminders")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.REMINDERS, TzAccessModule.DEBTOR, TzSarKind.ClientRights, false)]
        REMINDERS,

        [TzLocalization(533781, "Receivables Reports")]
        [TzAccessArea(TzGroupAccessArea.RECEIVABLES, TzAccessArea.RECEIVABLES_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        RECEIVABLES_REPORTS,
        #endregion RECEIVABLES

        #region PAYABLES
        /// <summary>
        /// PURCHASE_INVOICES mirrors SALES_INVOICES under the CREDITOR module and has the longer
        /// alias list, including BOOKING_NEW_MODEL and i110.
        /// </summary>
        [TzLocalization(533764, "Purchase Invoices")]
        [TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_INVOICES, TzAccessModule.CREDITOR, TzSarKind.ClientRights, false)]
        PURCHASE_INVOICES,
        
        [TzLocalization(533765, "Manual Payments")]
        [TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_MANUAL_PAYMENTS, TzAccessModule.CREDITOR, TzSarKind.ClientRights, false)]
        PURCHASE_MANUAL_PAYMENTS,
        
        [TzLocalization(533766, "Payment Runs")]
        [TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_PAYMENT_RUNS, TzAccessModule.CREDITOR, TzSarKind.ClientRights, false)]
        PURCHASE_PAYMENT_RUNS,

        [TzLocalization(533794, "Payment Orders")]
        [TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PURCHASE_PAYMENT_ORDERS, TzAccessModule.CREDITOR, TzSarKind.ClientRights, false)]
        PURCHASE_PAYMENT_ORDERS,

        [TzLocalization(533782, "Payables Reports")]
        [TzAccessArea(TzGroupAccessArea.PAYABLES, TzAccessArea.PAYABLES_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        PAYABLES_REPORTS,
        #endregion PAYABLES

        #region CONSOLIDATION
        /// <summary>
        /// CONSOLIDATION and BUDGETING each name a module of their own; RightConsolidation and
        /// Budget are their aliases.
        /// </summary>
        [TzLocalization(533786, "Consolidation")]
        [TzAccessArea(TzGroupAccessArea.CONSOLIDATION, TzAccessArea.CONSOLIDATION, TzAccessModule.CONSOLIDATION, TzSarKind.ClientRights, false)]
        CONSOLIDATION,
        #endregion CONSOLIDATION

        #region BUDGETING
        [TzLocalization(533767, "Budgeting")]
        [TzAccessArea(TzGroupAccessArea.BUDGETING, TzAccessArea.BUDGETING, TzAccessModule.BUDGETING, TzSarKind.ClientRights, false)]
        BUDGETING,

        [TzLocalization(533783, "Budgeting Reports")]
        [TzAccessArea(TzGroupAccessArea.BUDGETING, TzAccessArea.BUDGETING_REPORTS, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        BUDGETING_REPORTS,
        #endregion BUDGETING

        #region REPORTING
        [TzLocalization(533768, "Reporting")]
        [TzAccessArea(TzGroupAccessArea.REPORTING, TzAccessArea.REPORTING, TzAccessModule.BASIC_PACK, TzSarKind.ClientRights, false)]
        REPORTING,

        /// <summary>
        /// REPORTING itself names BASIC_PACK, while REPORT_DESIGNER names the REPORTING module.
        /// ReportSystem and Report resolve to the former, and ReportDesigner to the latter.
        /// </summary>
        [TzLocalization(533769, "Report Designer")]
        [TzAccessArea(TzGroupAccessArea.REPORTING, TzAccessArea.REPORT_DESIGNER, TzAccessModule.REPORTING, TzSarKind.ClientRights, false)]
        REPORT_DESIGNER,
        #endregion REPORTING,

        #region MODUL_ACCESS_RIGHTS
        // Bereiche der Modulgruppe selbst (026 TzFormRights, älteres Rechtemodell: nur im Debug-Modus angezeigt)
        [TzLocalization("Modules: Reports")]
        [TzAccessArea(TzGroupAccessArea.MODUL_ACCESS_RIGHTS, TzAccessArea.SAR_GROUP_MODULES_REPORTS, TzAccessModule.NONE, TzSarKind.None, false)]
        SAR_GROUP_MODULES_REPORTS,

        /// <summary>
        /// The three SAR_GROUP_MODULES areas share kind None and module NONE with NONE but have
        /// their own numbers. A comparison against them therefore sees distinct values even though
        /// their attributes look alike.
        /// </summary>
        [TzLocalization("Modules: Module")]
        [TzAccessArea(TzGroupAccessArea.MODUL_ACCESS_RIGHTS, TzAccessArea.SAR_GROUP_MODULES_MODULE, TzAccessModule.NONE, TzSarKind.None, false)]
        SAR_GROUP_MODULES_MODULE,

        [TzLocalization("Modules: License")]
        [TzAccessArea(TzGroupAccessArea.MODUL_ACCESS_RIGHTS, TzAccessArea.SAR_GROUP_MODULES_LICENSE, TzAccessModule.NONE, TzSarKind.None, false)]
        SAR_GROUP_MODULES_LICENSE,
        #endregion MODUL_ACCESS_RIGHTS
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        aIllegal = NONE,
        /// <summary>
        /// From here on every member has an explicit initializer naming a primary member, so none
        /// of them shifts the numbering above. Each alias is the same number as its target:
        /// TzAccessArea.Account == TzAccessArea.ACCOUNT is true. Enum.ToString on that value
        /// returns one of the names sharing it, with no guarantee which.
        /// </summary>
        Account = ACCOUNT,
        Accounts = ACCOUNT,
        Area440303 = ACCOUNT,
        AddEditAccounts = ACCOUNT,
        AccountArea = ACCOUNT_AREA,
        Area440301 = ACCOUNT_GROUP,
        Area440302 = COUNTER,
        Area440105 = COA_VIEW,
        COATree = COA_TREE_VIEW,
        COAStructure = COA,
        PartnerDataChartOfAccounts = COA,
        Write_Chart_of_Accounts = COA,
        CostCenter = COST_CENTER,
        Cost_Centers = COST_CENTER,
        AccDataCBalance = BALANCE_AUTHORIZATION,
        accNoAccBalanceAccess = BALANCE_AUTHORIZATION,
        ch_AccountBalance = BALANCE_AUTHORIZATION,
        ChartOfAccountsBalance = BALANCE_AUTHORIZATION,
        AreaAccountsUnsecret = BALANCE_AUTHORIZATION,
        BankAccount = BANK_ACCOUNT,
        Bank_Accounts = BANK_ACCOUNT,
        Fiscal_Years = FISCAL_YEAR,
        Payment_Terms = PAY_TERM,
        VAT_Codes = VAT_CODE,
        AccMetavatViews = VAT_CODE,
        /// <summary>
        /// transaction and TRANSACTION differ only in letter case yet name one value. Enum.Parse
        /// with ignoreCase therefore gives the same number for either spelling.
        /// </summary>
        transaction = TRANSACTION,
        AccountingDocuments = TRANSACTION,
        Voucher = TRANSACTION,
        CompiledPostings = TRANSACTION,
        Moneytransactions_Edit = MONEY_TRANSACTION,
        AccessTemplate = TRANSACTION_TEMPLATES,
        TemplateList = TRANSACTION_TEMPLATES,
        REAT_NumberRange = NUM_RANGE,
        acPayMethod = TRANSACTION_METHOD,
        /// <summary>
        /// CustomerInvoices, INVOICE, Invoice, InvoiceCustomer and the scan and credit names below
        /// all share the SALES_INVOICES value, so a switch can use only one of them as a case
        /// label.
        /// </summary>
        SalesInvoices = SALES_INVOICES,
        CustomerInvoices = SALES_INVOICES,
        INVOICE = SALES_INVOICES,
        Invoice = SALES_INVOICES,
        InvoiceCustomer = SALES_INVOICES,
        after_Customercaredit = SALES_INVOICES,
        areaDebtorScan = SALES_INVOICES,
        PurchaseInvoices = PURCHASE_INVOICES,
        ReceivedInvoice = PURCHASE_INVOICES,
        ReceivedInvoices = PURCHASE_INVOICES,
        InvoiceProvider = PURCHASE_INVOICES,
        after_Vendorcaredit = PURCHASE_INVOICES,
        areaCreditorScan = PURCHASE_INVOICES,
        BOOKING_NEW_MODEL = PURCHASE_INVOICES,
        /// <summary>
        /// The manual payment names come in pairs of sides. CustomerPayment, PaymentDebitor,
        /// EntryAccountsReceivable and aPaymentRecBill go to sales, and the next four go to
        /// purchase.
        /// </summary>
        CustomerPayment = SALES_MANUAL_PAYMENTS,
        PaymentDebitor = SALES_MANUAL_PAYMENTS,
        EntryAccountsReceivable = SALES_MANUAL_PAYMENTS,
        aPaymentRecBill = SALES_MANUAL_PAYMENTS,
        SupplierPayment = PURCHASE_MANUAL_PAYMENTS,
        PaymentCreditor = PURCHASE_MANUAL_PAYMENTS,
        EntryAccountsPayable = PURCHASE_MANUAL_PAYMENTS,
        aPaymentPayableLeave = PURCHASE_MANUAL_PAYMENTS,
        /// <summary>
        /// aTransactionRecBill and Debtor_Direct mark sales payment runs, while
        /// aTransactionPayableLeave and Payrun mark the purchase ones.
        /// </summary>
        aTransactionRecBill = SALES_PAYMENT_RUNS,
        Debtor_Direct = SALES_PAYMENT_RUNS,
        aTransactionPayableLeave = PURCHASE_PAYMENT_RUNS,
        Payrun = PURCHASE_PAYMENT_RUNS,
        /// <summary>
        /// The payment order names are split by side: DEBITOR_PAYMINT and InwardPayment go to
        /// sales, and CREDITOR_PAYMINT and Payment go to purchase.
        /// </summary>
        DEBITOR_PAYMINT = SALES_PAYMENT_ORDERS,
        InwardPayment = SALES_PAYMENT_ORDERS,
        CREDITOR_PAYMINT = PURCHASE_PAYMENT_ORDERS,
        Payment = PURCHASE_PAYMENT_ORDERS,
        // Namen der Zahlungsaufträge in 009 OnPayment (Speichern und Erzeugen des Auftrags)
        PAYMENTORDER = PURCHASE_PAYMENT_ORDERS,
        BOOKINGORDER = SALES_PAYMENT_ORDERS,
        // Vorgabetexte (Joker) wie CMD_JOKERS_SAVE (009 OnDefaultText)
        DefaultText = TRANSACTION_OPTIONS,
        // automatische Texte wie CMD_AUTOTEXT_SAVE (009 OnAutoText)
        SecureNetworking = TRANSACTION_OPTIONS,
        // Mahntexte speichern und kopieren wie CMD_REMINDER_MESSAGE_SAVE/COPY (009 OnReminder)
        Trigger = REMINDERS,
        /// <summary>
        /// aPaymentESR joins the ESR area. OwnClient and Clients on the next lines lead to two
        /// different areas, CLIENT and CLIENT_MANAGEMENT.
        /// </summary>
        aPaymentESR = ESR_PAYMENTS,
        OwnClient = CLIENT,
        Clients = CLIENT_MANAGEMENT,
        Report = REPORTING,
        ReportDesigner = REPORT_DESIGNER,
        Restore = DB_RESTORE,
        // Sicherung der Datenbanken über den Server (bllDBBackup, bllDBBackupBatch)
        Settings = DB_BACKUP,
        /// <summary>
        /// DbInformationRead is the one alias of SYSTEM.
        /// </summary>
        DbInformationRead = SYSTEM,
        SharePointConnectionSettings = DMS_ACTIVATION,
        /// <summary>
        /// tzRightExportSettings and tzRightImportSettings split into EXPORT and IMPORT. Neither
        /// points at EXPORT_TO_OTHER_CLIENTS, which has no alias.
        /// </summary>
        tzRightExportSettings = EXPORT,
        tzRightImportSettings = IMPORT,
        MasterDB = DMS_DOCUMENTS,
        // Namen, unter denen die Aufrufer (015 PelvaTor: Menüs, Seiten, Schaltflächen) die Bereiche verwenden
        AREA_POS = IMPORT,
        /// <summary>
        /// Import and Export differ from IMPORT and EXPORT only in case. AREA_POS and AREA_ARCHIVE
        /// are further names for the same two areas.
        /// </summary>
        Import = IMPORT,
        AREA_ARCHIVE = EXPORT,
        Export = EXPORT,
        SwitchToDemoMode = SWITCH_DEMO,
        RecalculateInvoices = RECALC_INVOICE,
        RecalculateBalances = RECALC_BALANCE,
        CheckForUpdates = CHECK_UPDATES,
        InboxMgt = DMS_SCAN_DOCUMENTS,
        ExtraFunctionsOCRImport = DMS_SCAN_DOCUMENTS,
        TransactionGetDMS = DMS_DOCUMENTS,
        DmsReceivablesProcessGR = DMS_DOCUMENTS,
        DmsPayablesProcessGR = DMS_DOCUMENTS,
        CostCenterMode = COST_CENTER,
        /// <summary>
        /// taGUIMISMode is the only alias of FINANCIAL_RATIO.
        /// </summary>
        taGUIMISMode = FINANCIAL_RATIO,
        none = NONE,
        ZipCode = ZIP_CODE,
        VatCode = VAT_CODE,
        UserProfile = USER_PROFILE,
        UserGroupAccounts = USER_ACCOUNTS,
        UpdateProxySettings = PROXY,
        SynchronizeRates = SYNCHRONISATION_CURRENCY,
        SynchronizeBanks = SYNCHRONISATION_BANK,
        /// <summary>
        /// The StreamingEngine names map one to one onto the party, invoice, manual payment and
        /// payment run areas, with the names ending in Payables going to the purchase side.
        /// </summary>
        StreamingEnginePartyAddress = PARTY,
        StreamingEnginePartyAddressDeAr = DEBTOR,
        StreamingEnginePartyAddressCrAp = CREDITOR,
        Debtors = DEBTOR,
        StreamingEngineInvoicing = SALES_INVOICES,
        StreamingEngineInvoicingPayables = PURCHASE_INVOICES,
        StreamingEngineManualPayments = SALES_MANUAL_PAYMENTS,
        StreamingEngineManualPaymentsPayables = PURCHASE_MANUAL_PAYMENTS,
        StreamingEnginePaymentRuns = SALES_PAYMENT_RUNS,
        StreamingEnginePaymentRunsPayables = PURCHASE_PAYMENT_RUNS,
        /// <summary>
        /// PaymentOrders and PaymentOrdersPayables follow the same sales and purchase split as the
        /// StreamingEngine names.
        /// </summary>
        PaymentOrders = SALES_PAYMENT_ORDERS,
        PaymentOrdersPayables = PURCHASE_PAYMENT_ORDERS,
        Receivables_ESRPayments = ESR_PAYMENTS,
        StandingOrders = STANDING_ORDER,
        RecurrentTransactions = RECURRENT_TRANSACTION,
        MoneyTransactions = MONEY_TRANSACTION,
        GeneralJournal = TRANSACTION,
        /// <summary>
        /// Backposting resolves to VALUATION_GL_ACCOUNTS and ExternalReporting to BALANCE_SHEET, so
        /// both follow general ledger rights.
        /// </summary>
        Backposting = VALUATION_GL_ACCOUNTS,
        ExternalReporting = BALANCE_SHEET,
        SLDImport = XML_RESTORE,
        SLDExchange = XML_BACKUP,
        RightConsolidation = CONSOLIDATION,
        ReportSystem = REPORTING,
        /// <summary>
        /// Each Report name leads to the report area of one group; for example, ReportMD gives
        /// MASTER_DATA_REPORTS and ReportGL gives GENERAL_LEDGER_REPORTS. ClientReport gives
        /// CLIENT_REPORTS.
        /// </summary>
        ReportReceivables = RECEIVABLES_REPORTS,
        ReportPayables = PAYABLES_REPORTS,
        ReportPartyAddress = PARTY_ADDRESS_REPORTS,
        ReportMD = MASTER_DATA_REPORTS,
        ReportGL = GENERAL_LEDGER_REPORTS,
        ReportCOA = COA_REPORTS,
        ReportBudget = BUDGETING_REPORTS,
        ClientReport = CLIENT_REPORTS,
        /// <summary>
        /// ReminderFee resolves to REMINDER_LEVEL in master data, not to REMINDERS in receivables;
        /// Trigger above is the name for REMINDERS.
        /// </summary>
        ReminderFee = REMINDER_LEVEL,
        PaymentType = PAY_TYPE,
        PaymentTerm = PAY_TERM,
        Partner = PARTNER,
        NumberRange = NUM_RANGE,
        LicenseInfo = LICENSING,
        /// <summary>
        /// Language, Currency, Country, Bank and Depreciation match their targets' spelling apart
        /// from case. They can stand beside LANGUAGE, CURRENCY and the rest only because C# names
        /// are case-sensitive.
        /// </summary>
        Language = LANGUAGE,
        /// <summary>
        /// InternalBank goes to BANK_ACCOUNT, not to BANK.
        /// </summary>
        InternalBank = BANK_ACCOUNT,
        InterestRate = INTEREST,
        FixImportTemplates = ADJUST_IMPORT_TEMPLATES,
        FiscalYearList = FISCAL_YEAR,
        ExternalTools = EXTERNAL_TOOLS,
        ExcelTemplate = EXCEL_ONLINE_TOOL,
        Depreciation = DEPRECIATION,
        DatabaseRestore = DB_RESTORE,
        DatabaseBackup = DB_BACKUP,
        Currency = CURRENCY,
        Country = COUNTRY,
        Commit = COMMIT_DELETED_TRANSACTIONS,
        /// <summary>
        /// ClientMode and COAMode resolve to CLIENT and COA, just as CostCenterMode above resolves
        /// to COST_CENTER.
        /// </summary>
        ClientMode = CLIENT,
        COAMode = COA,
        COAMigration = COA_MIGRATION,
        Budget = BUDGETING,
        Bank = BANK,
        Automation = AUTOMATION_TASKS,
        // Namen der Aufgaben-Liste (026 AutomationControl)
        Tasks = AUTOMATION_TASKS,
        /// <summary>
        /// ReportTasks goes to REPORT_AUTOMATION_TASKS, while Tasks above goes to AUTOMATION_TASKS.
        /// </summary>
        ReportTasks = REPORT_AUTOMATION_TASKS,

        // Bankkonten-Liste (015): Einstellungen der Bankverbindung
        MD_BankConnectionSettings = BANK_SETTINGS,
        // Seiten des MWST-Assistenten (015 tzFormVATWizard): MWST-Codes der Stammdaten
        Logistics = VAT_CODE,
        // Namen der Buchungsvorlagen (015 TzFormTemplate)
        TouchOther_Template = TRANSACTION_TEMPLATES,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType)
        BankTransaction = TRANSACTION,
        /// <summary>
        /// Each transaction type of the booking window maps to the area of the same kind. Invoice
        /// names go to sales and Bill names to purchase; OneToOne names go to manual payments, and
        /// PaymentRun names go to payment runs.
        /// </summary>
        MoneyTransaction = MONEY_TRANSACTION,
        InvoiceTransaction = SALES_INVOICES,
        InvoiceOneToOne = SALES_MANUAL_PAYMENTS,
        InvoicePaymentRun = SALES_PAYMENT_RUNS,
        /// <summary>
        /// CreditCardPay takes the ESR_PAYMENTS value, so it is checked with the ESR payment
        /// rights.
        /// </summary>
        CreditCardPay = ESR_PAYMENTS,
        BillTransaction = PURCHASE_INVOICES,
        BillOneToOne = PURCHASE_MANUAL_PAYMENTS,
        /// <summary>
        /// BillPaymentRun is PURCHASE_PAYMENT_RUNS. i110 below has its own initializer and is
        /// PURCHASE_INVOICES.
        /// </summary>
        BillPaymentRun = PURCHASE_PAYMENT_RUNS,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Speichern und abgrenzen der Einkaufsrechnung)
        i110 = PURCHASE_INVOICES,
    }
}
