using System;
using System.Linq;
using System.Numerics;

namespace LanviRa.ISO11649
{
    // Strukturierte Gläubigerreferenz nach ISO 11649 ("RF" + zwei Prüfziffern + bis 21 Zeichen A-Z/0-9), wie sie
    // Rechnungen (OnInvoice) und Zahlungsaufträge (OnPayment, SCOR) tragen
    public static class CreditorReference
    {
        public const string IsoCode = "RF";

        // Prüft Form und Prüfziffern (Modulo 97 = 1 über die Referenz mit "RF" und Prüfziffern am Ende); Leerzeichen zählen nicht
        public static bool ValidateRfReference(string reference)
        {
            if (string.IsNullOrWhiteSpace(reference))
                return false;

            string rf = new string(reference.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
            if (rf.Length < 5 || rf.Length > 25 || !rf.StartsWith(IsoCode, StringComparison.Ordinal))
                return false;
            if (!char.IsDigit(rf[2]) || !char.IsDigit(rf[3]))
                return false;
            if (rf.Skip(4).Any(c => !(c >= '0' && c <= '9') && !(c >= 'A' && c <= 'Z')))
                return false;

            // Buchstaben als Zahlen (A = 10 ... Z = 35)
            string digits = string.Concat((rf.Substring(4) + rf.Substring(0, 4)).Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
            return BigInteger.Parse(digits) % 97 == 1;
        }

        // Gläubigerreferenz einer Rechnung (009 OnPayment: EndToEndId einer Postfinance-Lastschrift): Parteinummer,
        // Rechnungsnummer (9 Stellen) und laufende Nummer, davor "RF" und die Prüfziffern (98 - Modulo 97)
        public static string CreateInvoiceRfReference(int invoiceNum, int partyNum, int index)
        {
            string body = partyNum.ToString() + invoiceNum.ToString("D9") + index.ToString();
            if (body.Length > 21)
                throw new ArgumentOutOfRangeException(nameof(partyNum), "Creditor reference longer than 21 characters");
            string digits = string.Concat((body + IsoCode + "00").Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
            int check = 98 - (int)(BigInteger.Parse(digits) % 97);
            return IsoCode + check.ToString("D2") + body;
        }
    }
}
