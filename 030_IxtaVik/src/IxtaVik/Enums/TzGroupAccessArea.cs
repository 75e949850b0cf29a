/*
 * Lists the access-right groups as a tree. Each group's attribute names the group itself and its
 * parent, with NONE (0) as the root. GENERAL_ACCESS_RIGHTS and its descendants use
 * TzSimpleGroupAccessArea. NONE, the roots CLIENT_ACCESS_RIGHTS and MODUL_ACCESS_RIGHTS, and the
 * client areas use TzGroupAccessArea with a third argument of false. Implicit values run from
 * GENERAL_ACCESS_RIGHTS = 1 to Toolbar = 27, and the remaining names are aliases of earlier
 * values.
 */
namespace IxtaVik
{

    public enum TzGroupAccessArea
    {
        [TzLocalization(533650, "None")]
        [TzGroupAccessArea(TzGroupAccessArea.NONE, TzGroupAccessArea.NONE, false)]
        NONE = 0,

        // Name der Aufrufer für "keine Gruppe" (gleicher Wert und gleiche Attribute wie NONE)
        [TzLocalization(533650, "None")]
        [TzGroupAccessArea(TzGroupAccessArea.NONE, TzGroupAccessArea.NONE, false)]
        All = NONE,
        /// <summary>
        /// Formatting the value 0 may return NONE, All or None. Because all three carry the same
        /// attributes, reading them by whichever name comes back gives the same localization and
        /// tree position.
        /// </summary>
        [TzLocalization(533650, "None")]
        [TzGroupAccessArea(TzGroupAccessArea.NONE, TzGroupAccessArea.NONE, false)]
        None = NONE,
        
        /// <summary>
        /// The first implicit value is 1, because every explicit name above it equals 0.
        /// </summary>
        [TzSimpleGroupAccessArea(TzGroupAccessArea.GENERAL_ACCESS_RIGHTS, TzGroupAccessArea.NONE)]
        [TzLocalization("General access rights")]
        GENERAL_ACCESS_RIGHTS,
        
        /// <summary>
        /// MENU (2) sits under the general rights and is the parent of FILE, EXTRAS and TOOLS.
        /// EXTRAS is the parent of AUTO_CORRECTIONS. TOOLS is the parent of both backup groups,
        /// SYNCHRONISATION, SETTINGS and AUTOMATION.
        /// </summary>
        [TzSimpleGroupAccessArea(TzGroupAccessArea.MENU, TzGroupAccessArea.GENERAL_ACCESS_RIGHTS)]
        [TzLocalization("Menu")]
        MENU,
        
        [TzSimpleGroupAccessArea(TzGroupAccessArea.FILE, TzGroupAccessArea.MENU)]
        [TzLocalization("File")]
        FILE,
        
        [TzSimpleGroupAccessArea(TzGroupAccessArea.EXTRAS, TzGroupAccessArea.MENU)]
        [TzLocalization("Extras")]
        EXTRAS,
        
        [TzSimpleGroupAccessArea(TzGroupAccessArea.AUTO_CORRECTIONS, TzGroupAccessArea.EXTRAS)]
        [TzLocalization("Auto corrections")]
        AUTO_CORRECTIONS,
        
        [TzSimpleGroupAccessArea(TzGroupAccessArea.TOOLS, TzGroupAccessArea.MENU)]
        [TzLocalization("Tools")]
        TOOLS,

        [TzSimpleGroupAccessArea(TzGroupAccessArea.DB_BACKUP_RESTORE, TzGroupAccessArea.TOOLS)]
        [TzLocalization("Database Backup / Restore")]
        DB_BACKUP_RESTORE,

        [TzSimpleGroupAccessArea(TzGroupAccessArea.CLIENT_BACKUP_RESTORE, TzGroupAccessArea.TOOLS)]
        [TzLocalization("Client Backup / Restore")]
        CLIENT_BACKUP_RESTORE,
        
        [TzSimpleGroupAccessArea(TzGroupAccessArea.SYNCHRONISATION, TzGroupAccessArea.TOOLS)]
        [TzLocalization("Synchronisation")]
        SYNCHRONISATION,

        [TzSimpleGroupAccessArea(TzGroupAccessArea.SETTINGS, TzGroupAccessArea.TOOLS)]
        [TzLocalization("Settings")]
        SETTINGS,

		/// <summary>
		/// SECURITY (11) and DMS (13) hang directly under GENERAL_ACCESS_RIGHTS. Together with
		/// Toolbar, they are its only children besides MENU.
		/// </summary>
		[TzSimpleGroupAccessArea(TzGroupAccessArea.SECURITY, TzGroupAccessArea.GENERAL_ACCESS_RIGHTS)]
		[TzLocalization(533652, "Security")]
		SECURITY,
		
		[TzSimpleGroupAccessArea(TzGroupAccessArea.AUTOMATION, TzGroupAccessArea.TOOLS)]
        [TzLocalization("Automation")]
        AUTOMATION,

		[TzSimpleGroupAccessArea(TzGroupAccessArea.DMS, TzGroupAccessArea.GENERAL_ACCESS_RIGHTS)]
		[TzLocalization(533663, "DMS")]
		DMS,

        /// <summary>
        /// Second root, value 14. CLIENT through REPORTING (15 to 24) are its children, each
        /// declared with the three-argument attribute and false.
        /// </summary>
        [TzGroupAccessArea(TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, TzGroupAccessArea.NONE, false)]
        [TzLocalization("Client access rights")]
        CLIENT_ACCESS_RIGHTS,
        
        [TzGroupAccessArea(TzGroupAccessArea.CLIENT, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533653, "Client")]
		CLIENT,

		[TzGroupAccessArea(TzGroupAccessArea.MASTER_DATA, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533654, "Master Data")]
		MASTER_DATA,

		[TzGroupAccessArea(TzGroupAccessArea.COA, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533655, "COA")]
		COA,

		[TzGroupAccessArea(TzGroupAccessArea.PARTY_ADDRESS, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533656, "Party/Address")]
		PARTY_ADDRESS,

		[TzGroupAccessArea(TzGroupAccessArea.GENERAL_LEDGER, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533657, "General Ledger")]
		GENERAL_LEDGER,

		[TzGroupAccessArea(TzGroupAccessArea.RECEIVABLES, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533658, "Receivables")]
		RECEIVABLES,

		[TzGroupAccessArea(TzGroupAccessArea.PAYABLES, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533659, "Payables")]
		PAYABLES,

		[TzGroupAccessArea(TzGroupAccessArea.CONSOLIDATION, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533662, "Consolidation")]
		CONSOLIDATION,

		[TzGroupAccessArea(TzGroupAccessArea.BUDGETING, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533660, "Budgeting")]
		BUDGETING,

		[TzGroupAccessArea(TzGroupAccessArea.REPORTING, TzGroupAccessArea.CLIENT_ACCESS_RIGHTS, false)]
		[TzLocalization(533661, "Reporting")]
		REPORTING,

        /// <summary>
        /// Third root, value 25, with no child groups declared. EndOfGroups follows as 26 and
        /// Toolbar as 27, so a group inserted before EndOfGroups shifts both of these values.
        /// </summary>
        [TzGroupAccessArea(TzGroupAccessArea.MODUL_ACCESS_RIGHTS, TzGroupAccessArea.NONE, false)]
        [TzLocalization("Modul access rights")]
        MODUL_ACCESS_RIGHTS,

        // Ende der Gruppen (keine Gruppe; IxvaLia überspringt es beim Aufzählen der Gruppen)
        EndOfGroups,
        // Symbolleiste (026 TzFormRights, älteres Rechtemodell): eigene Gruppe unter den allgemeinen Rechten, noch ohne Bereiche
        [TzSimpleGroupAccessArea(TzGroupAccessArea.Toolbar, TzGroupAccessArea.GENERAL_ACCESS_RIGHTS)]
        [TzLocalization("Toolbar")]
        Toolbar,
        // Namen, unter denen die Aufrufer (015 PelvaTor: Navigationsschaltflächen, Menüs) die Gruppen verwenden
        Budgeting = BUDGETING,
        /// <summary>
        /// Aliases after Toolbar take their targets' values, for example Client = 15 and Security =
        /// 11, so they add no new groups.
        /// </summary>
        Client = CLIENT,
        Consolidation = CONSOLIDATION,
        DatabaseUtilities = DB_BACKUP_RESTORE,
        Extras = EXTRAS,
        GeneralLedger = GENERAL_LEDGER,
        MasterData = MASTER_DATA,
        PartyAddress = PARTY_ADDRESS,
        Payables = PAYABLES,
        /// <summary>
        /// Recalculate is AUTO_CORRECTIONS (5). DatabaseUtilities and SLDExchange are
        /// DB_BACKUP_RESTORE (7) and CLIENT_BACKUP_RESTORE (8).
        /// </summary>
        Recalculate = AUTO_CORRECTIONS,
        Receivables = RECEIVABLES,
        ReportingSystem = REPORTING,
        SLDExchange = CLIENT_BACKUP_RESTORE,
        Security = SECURITY,
        Synchronization = SYNCHRONISATION,
        Tools = TOOLS,
        // Namen, unter denen 026 TzFormRights die Gruppen verwendet
        Menu = MENU,
        Modules = MODUL_ACCESS_RIGHTS,
        /// <summary>
        /// Reports and ReportingSystem are both REPORTING (24).
        /// </summary>
        Reports = REPORTING,
        // Vorgabe des Bereichs eines Import-Eintrags (015 TzFormImport, TzAreaInfo): die allgemeinen Rechte
        Admin = GENERAL_ACCESS_RIGHTS,
    }
}
