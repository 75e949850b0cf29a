namespace IxtaVik.Shared.Constants
{
    /// <summary>
    /// Feste Texte der Zahlungsdateien (009 OnPayment.CreateOrderRecord: Service-Level einer SEPA-Überweisung im pain.001)
    /// </summary>
    public static class StringConstants
    {
        public const string SEPA = "SEPA";
    }
}
