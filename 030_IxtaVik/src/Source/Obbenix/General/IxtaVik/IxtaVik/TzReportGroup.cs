/*
 * Lists the report groups as single-bit values. Each group is tied through attributes to a license
 * item, an access area, a localized caption and a fixed GUID. ALL is the union of those bits, and
 * the trailing members are aliases that reuse existing values so older names keep working.
 */
using Microsoft.Win32;

namespace IxtaVik
{
    /// <summary>
    /// The type has no Flags attribute, so ToString on a combination such as COA | GL (0x12 = 18)
    /// prints "18" rather than both names.
    /// </summary>
    public enum TzReportGroup
    {
        /// <summary>
        /// NONE has no bits, so (group &amp; NONE) is always zero. Test membership as (group &amp;
        /// COA) != 0, not by comparing with NONE.
        /// </summary>
        NONE = 0x0000,

        /// <summary>
        /// Bit 0x0001 is unused; the groups start at 0x0002.
        /// </summary>
        [TzLicenseEnum(TzLicenseItemType.COAReports, TzAccessArea.COA_REPORTS)]
        [TzLocalization(530700, "Chart of Accounts", TzSortCategory.NoCategory)]
        [TzGuidValue("451559BE-10FF-4ef0-8504-29A5571D2F0B")]
        COA = 0x0002,

        [TzLicenseEnum(TzLicenseItemType.ReceivablesReports, TzAccessArea.RECEIVABLES_REPORTS)]
        [TzLocalization(530701, "Receivables", TzSortCategory.NoCategory)]
        [TzGuidValue("7904F5E1-2158-458d-BBEB-050E22394293")]
        RECEIVABLES = 0x0004,

        [TzLicenseEnum(TzLicenseItemType.PayablesReports, TzAccessArea.PAYABLES_REPORTS)]
        [TzLocalization(530702, "Payables", TzSortCategory.NoCategory)]
        [TzGuidValue("020CB285-86E7-4a31-8B19-E43774376195")]
        PAYABLES = 0x0008,

        [TzLicenseEnum(TzLicenseItemType.GLReports, TzAccessArea.GENERAL_LEDGER_REPORTS)]
        [TzLocalization(530703, "General Ledger", TzSortCategory.NoCategory)]
        [TzGuidValue("C5D22B29-E26B-4cb3-839F-E2AFE8D6E0E7")]
        GL = 0x0010,

        [TzLicenseEnum(TzLicenseItemType.PartyAddressReports, TzAccessArea.PARTY_ADDRESS_REPORTS)]
        [TzLocalization(530704, "Party", TzSortCategory.NoCategory)]
        [TzGuidValue("C8949FA1-C9C4-422d-8B4C-AB86AE33A686")]
        PARTY = 0x0020,

        [TzLicenseEnum(TzLicenseItemType.MDReports, TzAccessArea.MASTER_DATA_REPORTS)]
        [TzLocalization(530705, "Master Data", TzSortCategory.NoCategory)]
        [TzGuidValue("02DF9BEA-C331-4d54-AA69-F2EE81D0F18C")]
        MASTERDATA = 0x0040,

        [TzLicenseEnum(TzLicenseItemType.OtherReports, TzAccessArea.REPORT_DESIGNER)]
        [TzLocalization(530706, "Other", TzSortCategory.NoCategory)]
        [TzGuidValue("AEE3FE93-7258-4be4-A09D-85B7713FC341")]
        OTHER = 0x0080,

        [TzLicenseEnum(TzLicenseItemType.ClientReports, TzAccessArea.CLIENT_REPORTS)]
        [TzLocalization(530707, "Client", TzSortCategory.NoCategory)]
        [TzGuidValue("3F285947-2CAC-4dfe-BDA4-06BA84031591")]
        CLIENT = 0x0100,

        [TzLicenseEnum(TzLicenseItemType.BudgetingReports, TzAccessArea.BUDGETING_REPORTS)]
        [TzLocalization(530865, "Budget", TzSortCategory.NoCategory)]
        [TzGuidValue("8A8DD828-8C8E-4996-92FF-C695AED6582D")]
        BUDGET = 0x0200,

        /// <summary>
        /// DOCUMENT shares TzAccessArea.REPORT_DESIGNER with OTHER, so the access area alone does
        /// not tell these two groups apart.
        /// </summary>
        [TzLicenseEnum(TzLicenseItemType.Document, TzAccessArea.REPORT_DESIGNER)]
        [TzLocalization(530708, "Documents", TzSortCategory.NoCategory)]
        [TzGuidValue("EABFBECD-8CBD-46d9-B339-8C16919711D5")]
        DOCUMENT = 0x0400,

        /// <summary>
        /// The ten bits from 0x002 to 0x400 sum to 0x7FE = 2046. A new group needs a free bit such
        /// as 0x0800 and must be OR'd in here, or ALL and every alias of it will leave it out.
        /// </summary>
        ALL = COA | RECEIVABLES | PAYABLES | GL | PARTY | MASTERDATA | OTHER | CLIENT | BUDGET | DOCUMENT,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        All = ALL,
        /// <summary>
        /// All, rg_all, ReportGroup, System, Total and Group_2046 all equal ALL.
        /// </summary>
        rg_all = ALL,
        /// <summary>
        /// ReceivablesAccount, Debit, StandardReceivables and reports all equal RECEIVABLES
        /// (0x0004).
        /// </summary>
        ReceivablesAccount = RECEIVABLES,
        Debit = RECEIVABLES,
        /// <summary>
        /// rgVAT, Accounting and GeneralLedger all equal GL (0x0010), and Views equals COA.
        /// </summary>
        rgVAT = GL,
        Accounting = GL,
        Views = COA,
        // alle Gruppen (TzReportsManager.SelectReportList)
        ReportGroup = ALL,
        // Namen, unter denen das Hauptfenster (015 TzClientUI) die Gruppen seiner Berichtsseiten angibt
        None = NONE,
        ClientReport = CLIENT,
        MasterData = MASTERDATA,
        PartyAddress = PARTY,
        GeneralLedger = GL,
        StandardReceivables = RECEIVABLES,
        StandardPayables = PAYABLES,
        Budget = BUDGET,
        // Name, unter dem der Client (015 TzDataViewToolBar) die übrigen Berichte prüft
        Other = OTHER,
        Others = OTHER,
        // die Seite des Berichtssystems (alle Gruppen, TzReportNavPane im vollen Modus)
        System = ALL,
        /// <summary>
        /// Group_2046 carries the number in its name, so that name would no longer match its value
        /// if ALL gained a bit.
        /// </summary>
        Total = ALL,
        // alle Gruppen unter ihrem Zahlenwert 2046 (0x7FE), Vorgabe des Berichtsbaums (026 TzReportTreeControlBase)
        Group_2046 = ALL,

        // Debitoren-Rechnungsliste (015): Einzelrechnung
        reports = RECEIVABLES,
    }
}
