namespace IxtaVik
{
    /// <summary>
    /// The class contains common columns names used in synchronization document
    /// </summary>
    public static class TzBankSyncColumnsNames
    {
        /// <summary>
        /// Bank name column. French only
        /// </summary>
        public const string FrenchBankNameColumnName = "Banque/établissement";
    }
}
