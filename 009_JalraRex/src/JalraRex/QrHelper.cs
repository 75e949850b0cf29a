using System;
using System.Linq;
using IxtaVik;
using IxtaVik.ESR;
using LanviRa.ISO11649;

namespace JalraRex
{
    /// <summary>
    /// Prüft die Referenz einer QR-Zahlung (Zahlungsauftrag, Zahlungsart QR) gegen das Konto des Empfängers: eine QR-IBAN
    /// (Institut 30000-31999) verlangt eine QR-Referenz (27 Ziffern, Prüfziffer Modulo 10 rekursiv), eine gewöhnliche
    /// IBAN keine oder eine Gläubigerreferenz (SCOR, ISO 11649); der Betrag einer QR-Rechnung ist 0.01 bis 999'999'999.99.
    /// </summary>
    public static class QrHelper
    {
        const decimal MaxAmount = 999999999.99m;

        public static TzCommandError ValidateQrReference(string account, string reference, decimal amount)
        {
            if (amount <= 0m || amount > MaxAmount)
                return TzCommandError.CHECK_DIGIT_INVALID_AMOUNT;

            string iban = (account ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            reference = (reference ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();

            if (IsQrIban(iban))
            {
                // QR-IBAN: nur mit QR-Referenz
                if (reference.Length != 27 || !reference.All(char.IsDigit))
                    return TzCommandError.PAYMENT_ORDER_INVOICE_REFERENCE_NUM;
                if (!ESRCheckDigit.CheckESR(reference))
                    return TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM;
                return TzCommandError.OK;
            }

            // gewöhnliche IBAN: ohne Referenz oder mit Gläubigerreferenz
            if (reference.Length == 0)
                return TzCommandError.OK;
            if (!reference.StartsWith(CreditorReference.IsoCode, StringComparison.Ordinal))
                return TzCommandError.ceInvalidRfReference;
            if (!CreditorReference.ValidateRfReference(reference))
                return TzCommandError.cmde_CreditorReferenceISO11649_isInvalid;
            return TzCommandError.OK;
        }

        // IBAN der Schweiz oder Liechtensteins mit der Institutsidentifikation (Stellen 5-9) 30000-31999
        static bool IsQrIban(string iban)
        {
            if (iban.Length != 21 || !(iban.StartsWith("CH", StringComparison.Ordinal) || iban.StartsWith("LI", StringComparison.Ordinal)))
                return false;
            return int.TryParse(iban.Substring(4, 5), out int iid) && iid >= 30000 && iid <= 31999;
        }
    }
}
