namespace IxtaVik.Shared.Helpers
{
    /// <summary>
    /// ISO-Codes der Währungen, die der Zahlungsauftrag unterscheidet (009 OnPayment.CreateOrderRecord: Sofortzahlung nur
    /// in CHF, SEPA in EUR)
    /// </summary>
    public static class CurrencyHelper
    {
        public const string CHF = "CHF";
        public const string EUR = "EUR";
    }
}
