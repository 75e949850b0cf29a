namespace IxtaVik
{
    public enum TzImportKind
    {
        FULL_CLIENT = 1,
        FISCAL_YEAR,
        MANDALINK,
        CUSTOM,
        // Namen der Aufrufer (009 JalraRex): ein Import mit Tabellenfilter (Import(kind, filter, ds)) ist CUSTOM
        TZ_IMPORT_NEW = FULL_CLIENT,
        NEW = FULL_CLIENT,
        NewClient = FULL_CLIENT,
        EntireClient = FULL_CLIENT,
        Full = FULL_CLIENT,
        Client = FULL_CLIENT,
        AllTablesClientFromFile = FULL_CLIENT,
        FiscalYear = FISCAL_YEAR,
        Archive = MANDALINK,
        TZ_IMPORT_LINK = CUSTOM,
        Add = CUSTOM,
        ADD = CUSTOM,
        Insert = CUSTOM,
        INSERT = CUSTOM,
        Update = CUSTOM,
        Import = CUSTOM,
        ImportMergeOver = CUSTOM,
        Copy = CUSTOM,
        Store = CUSTOM,
        Dataset = CUSTOM,
        Records = CUSTOM,
        Transaction = CUSTOM,
        CheckIn = CUSTOM,
        ConfirmTransaction = CUSTOM,
        ClientSpecific = CUSTOM,
        COA = CUSTOM,
        CoaImp = CUSTOM,
        Manual = CUSTOM,
        MassChangeTransactions = CUSTOM,
        OperationStandingOrder = CUSTOM,
        PayData = CUSTOM,
        TzXML = CUSTOM,
        ikEdit = CUSTOM,
        Datafile = CUSTOM,
        Self = CUSTOM,
        WithSelectedData = CUSTOM,
        Dump = CUSTOM,
        ik_OverrideOnList = CUSTOM,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Init = FULL_CLIENT,
        GLInit = FISCAL_YEAR,
        Parameterized = CUSTOM,
        ImportiereAbschluesse = FISCAL_YEAR,
        // 015 TzTemplateBar.NewTemplate: eine neue Vorlage des Imports in den offenen Mandanten
        Custom = CUSTOM,
        #endregion
    }
}
