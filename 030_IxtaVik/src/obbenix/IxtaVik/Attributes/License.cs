/*
 * Declares three enums for access control: licensable modules, access rights held as bit values,
 * and whether an access applies to a group or an item. Each module value carries attributes that
 * tie it to a license group or item type and give it a localization id with default text. Many
 * access-method names are aliases of a few base values, so the aliased names compare equal.
 */
namespace IxtaVik
{
    /// <summary>
    /// Values run from -1 to 8; `None` is a second name for `NONE`, so both compare equal.
    /// </summary>
    public enum TzAccessModule
    {
        #region None
        /// <summary>
        /// -1 keeps "no module" apart from `BASIC_PACK`, which holds 0, the default of an
        /// uninitialized field.
        /// </summary>
        [TzLocalization(533600, "None", null)]
        [TzLicenseAccessModule(TzLicenseGroupType.NONE)]
        NONE = -1,
        #endregion 
        #region Basic Pack
        /// <summary>
        /// Marked with a base-license attribute instead of a license group or item type.
        /// </summary>
        [TzBaseLicenseAccessModule()]
        [TzLocalization(533601, "Basic Pack", null)]
        BASIC_PACK = 0,
        #endregion
        #region Budgeting
        [TzLicenseAccessModule(TzLicenseGroupType.Budgeting)]
        [TzLocalization(533602, "Budgeting", null)]
        BUDGETING = 1,
        #endregion
        #region Cost Center
        [TzLicenseAccessModule(TzLicenseItemType.CostCenter)]
        [TzLocalization(533603, "CostCenter", null)]
        COSTCENTER = 2,
        #endregion
        #region Currency
        /// <summary>
        /// Uses its own currency attribute rather than the group or item form the other modules
        /// use.
        /// </summary>
        [TzCurrencyLicenseAccessModule()]
        [TzLocalization(533604, "Currency", null)]
        CURRENCY = 3,
        #endregion
        #region Recurrent Transaction
        [TzLicenseAccessModule(TzLicenseItemType.RecurrentTransaction)]
        [TzLocalization(533605, "Recurrent Transaction", null)]
        RECURRENT_TRANSACTION = 4,
        #endregion
        #region Reporting
        [TzLicenseAccessModule(TzLicenseGroupType.ReportingSystem)]
        [TzLocalization(533606, "Reporting", null)]
        REPORTING = 5,
        #endregion
        #region Debtor
        [TzLicenseAccessModule(TzLicenseGroupType.Receivables)]
        [TzLocalization(533607, "Debtor", null)]
        DEBTOR = 6,
        #endregion
        #region Creditor
        [TzLicenseAccessModule(TzLicenseGroupType.Payables)]
        [TzLocalization(533608, "Creditor", null)]
        CREDITOR = 7,
        #endregion
        #region Consolidation
        /// <summary>
        /// Localization id 533786 breaks the run 533600–533608, so ids cannot be derived from the
        /// enum value.
        /// </summary>
        [TzLicenseAccessModule(TzLicenseGroupType.Consolidation)]
        [TzLocalization(533786, "Consolidation", null)]
        CONSOLIDATION = 8,
        #endregion
        // Name, unter dem 026 TzFormRights den Wert verwendet
        None = NONE,
    }
    /// <summary>
    /// Stored in one byte, so every value, including combinations of the four flags, must fit in
    /// 0–255.
    /// </summary>
    public enum TzAccessMethod : byte
    {
        NONE = 0,
        SELECT = 1,
        INSERT = 2,
        UPDATE = 4,
        DELETE = 8,
        /// <summary>
        /// Equals `INSERT | UPDATE` (2 | 4), so a test for either bit alone succeeds against it.
        /// </summary>
        UPSERT = 6,
        /// <summary>
        /// All eight bits set, so masking it with any single flag, for example `ALLOWED &amp;
        /// DELETE`, gives that flag back.
        /// </summary>
        ALLOWED = 255,
        // sichtbar heisst lesbar (TzSarGroup.Access())
        VISIBLE = SELECT,
        // Lesen, Ändern und Löschen ohne Einfügen (Rechte der Poweruser beim Import)
        readWriteDelete = SELECT | UPDATE | DELETE,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        denied = NONE,
        /// <summary>
        /// From here on, names only alias existing values, and `ToString` on such a value may
        /// return any one of the names that share it.
        /// </summary>
        AccessAllData = SELECT,
        Base = SELECT,
        EnterRead = SELECT,
        List = SELECT,
        methodRead = SELECT,
        READ = SELECT,
        Read = SELECT,
        read = SELECT,
        ReadOnly = SELECT,
        Select = SELECT,
        Show = SELECT,
        mtSelect = SELECT,
        Report = SELECT,
        tzViewAccount = SELECT,
        NoBalance = SELECT,
        Add = INSERT,
        CanAdd = INSERT,
        Create = INSERT,
        Insert = INSERT,
        MayAdd = INSERT,
        New = INSERT,
        amInsert = INSERT,
        create_new_users = INSERT,
        Import = INSERT,
        Change = UPDATE,
        Edit = UPDATE,
        Mod = UPDATE,
        Modify = UPDATE,
        MayChange = UPDATE,
        amEdit = UPDATE,
        Save = UPDATE,
        Set = UPDATE,
        Write = UPDATE,
        WriteAccess = UPDATE,
        modify_users = UPDATE,
        Rights = UPDATE,
        CanConfirm = UPDATE,
        Control = UPDATE,
        Exec = UPDATE,
        Update = UPDATE,
        Delete = DELETE,
        aDelete = DELETE,
        aRemove = DELETE,
        Full = ALLOWED,
        full = ALLOWED,
        // Name, unter dem 015 (Menüs der Export-Vorlagen) den Wert verwendet
        ALL = ALLOWED,
        // Name, unter dem 026 TzFormRights den Wert verwendet
        All = ALLOWED,
        // Name, unter dem 015 (Menüs des Imports) den Zugang zum Bereich verwendet
        Login = SELECT,
        // Name, unter dem 015 (TzReportTotalControl: Berichtssammlung als Aufgabe speichern) das Anlegen verwendet
        add = INSERT,

        // Bankkonten-Liste (015): alle Rechte
        ACCEPT_ALL = ALLOWED,
    }
    /// <summary>
    /// Values 1 and 2 tell whether an access targets a group or an individual item; 0 marks
    /// neither.
    /// </summary>
    public enum TzAccessKind
    {
        NONE = 0,
        GROUP = 1,
        ITEM = 2
    }
}
