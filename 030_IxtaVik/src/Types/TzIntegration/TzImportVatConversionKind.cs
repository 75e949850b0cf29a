namespace IxtaVik
{
    public enum TzImportVatConversionKind
    {
        None,
        Default,
        File,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        VATConvert = File,
        DoNotConvert = None,
        #endregion
    }
}
