namespace IxtaVik
{
    /// <summary>
    /// Lokalisierungsnummern der Filtertexte. 0 heisst: keine Nummer, es gilt der Text des Attributs.
    /// </summary>
    public static class TzLanguageID
    {
        public const int InvoiceNumber = 0;
        public const int FilterName_FreeInvoiceNum = 0;
        public const int FilterName_BarCode = 0;
        public const int Table_InvoiceDate2Letter = 0;
    }
}
