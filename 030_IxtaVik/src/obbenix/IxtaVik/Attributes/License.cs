namespace IxtaVik
{
    public enum TzAccessModule
    {
        #region None
        [TzLocalization(533600, "None", null)]
        [TzLicenseAccessModule(TzLicenseGroupType.NONE)]
        NONE = -1,
        #endregion 
        #region Basic Pack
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
        [TzLicenseAccessModule(TzLicenseGroupType.Consolidation)]
        [TzLocalization(533786, "Consolidation", null)]
        CONSOLIDATION = 8
        #endregion
    }
    public enum TzAccessMethod : byte
    {
        NONE = 0,
        SELECT = 1,
        INSERT = 2,
        UPDATE = 4,
        DELETE = 8,
        UPSERT = 6,
        ALLOWED = 255,
        // sichtbar heisst lesbar (TzSarGroup.Access())
        VISIBLE = SELECT
    }
    public enum TzAccessKind
    {
        NONE = 0,
        GROUP = 1,
        ITEM = 2
    }
}
