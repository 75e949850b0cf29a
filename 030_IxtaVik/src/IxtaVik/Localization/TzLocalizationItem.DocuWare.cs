namespace IxtaVik
{
    /// <summary>
    /// Übersetzungs-IDs, die Attribute über benannte Konstanten lesen (hier: die Felder, die der DocuWare-Integrator
    /// aus einem Dokument übernimmt, TzDWControl). Die Nummern sind hier vergeben (eigener Bereich 3099xx).
    /// </summary>
    public static partial class TzLocalizationItem
    {
        #region DocuWare

        public const int InfoBarCode = 309930;
        public const int InfoInvoiceNum = 309931;
        public const int InfoFreeInvoiceNum = 309932;

        #endregion
    }
}
