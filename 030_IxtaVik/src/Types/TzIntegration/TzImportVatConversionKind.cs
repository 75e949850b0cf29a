namespace IxtaVik
{
    public enum TzImportVatConversionKind
    {
        None,
        Default,
        File,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die ATM-Konverter von 015_PELVATOR die Werte ansprechen
        VATConvert = File,
        DoNotConvert = None,
        #endregion
    }
}
