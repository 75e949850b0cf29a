namespace EZAG
{
    /// <summary>
    /// Feste Werte der EZAG-Sätze (Kopfteil: Datei-ID, Datumsformat, Steuerzeichen)
    /// </summary>
    internal abstract class Constants
    {
        internal const string FILE_ID = "036";
        internal const string DATE_FORMAT = "yyMMdd";
        internal const string CONTROL_CHAR = "1";
        internal const string ZERO = "0";
        internal const string SPACE = " ";
        internal const string ISO_COUNTRY_CODE = "CH";
    }

    /// <summary>
    /// Zahlungsart im Kopfteil: 0 = normale Zahlung, 1 = Lohnzahlung
    /// </summary>
    public enum PAYMENT_TYPE
    {
        Normal = 0,
        Salary = 1
    }

    /// <summary>
    /// Kontoart des Endbegünstigten (Satzart 27)
    /// </summary>
    public enum AccountType
    {
        yellowAccount,
        IPI_IBAN
    }
}
