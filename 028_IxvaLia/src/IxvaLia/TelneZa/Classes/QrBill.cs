namespace IxvaLia.TelneZa.Classes
{
    /// <summary>
    /// Eingelesene QR-Rechnung: der Inhalt des QR-Codes (Swiss Payments Code), aus dem SaveQrBillInvoice eine
    /// Kreditorenrechnung macht.
    /// </summary>
    public class QrBill
    {
        public string content { get; set; }
    }
}
