using System;
using System.Globalization;
using System.Text;
using Obbenix.Core.Common.DTO.Invoices;

namespace Obbenix.Core.Common.Helpers
{
    /// <summary>
    /// Hilfen des Zahlungsabgleichs: Parteinamen vergleichbar machen (Suchname der Partei, Name aus dem Kontoauszug) und
    /// den Skonto einer offenen Rechnung rechnen.
    /// </summary>
    public static class InvoiceHelper
    {
        /// <summary>
        /// Name in Grossbuchstaben ohne Akzente, Umlaute ausgeschrieben (Ä → AE, ß → SS), Leerraum zu einem Leerzeichen:
        /// so stehen Namen in Bankdateien, die keine Umlaute kennen ("MUELLER AG" für "Müller AG").
        /// </summary>
        public static string GetNormalizedString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value.Trim().ToUpperInvariant())
            {
                switch (c)
                {
                    case 'Ä': sb.Append("AE"); continue;
                    case 'Ö': sb.Append("OE"); continue;
                    case 'Ü': sb.Append("UE"); continue;
                    case 'ß': sb.Append("SS"); continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                        sb.Append(' ');
                    continue;
                }
                // übrige Akzente weglassen (É → E)
                foreach (char d in c.ToString().Normalize(NormalizationForm.FormD))
                    if (CharUnicodeInfo.GetUnicodeCategory(d) != UnicodeCategory.NonSpacingMark)
                        sb.Append(d);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gleiche Namen, wenn sie normalisiert gleich sind (Gross-/Kleinschreibung, Umlaute, Akzente, Leerraum)
        /// </summary>
        public static bool AreEqualWithoutUmlauds(string value1, string value2)
        {
            return GetNormalizedString(value1) == GetNormalizedString(value2);
        }

        /// <summary>
        /// Skonto auf den offenen Rest der Rechnung: der gültige Skontosatz, wenn die Zahlung in der Skontofrist liegt, sonst 0;
        /// gerundet auf Rappen, auf 5 Rappen bei Skonto mit Schweizer Rundung (wie Domain.Invoices.Invoice.CalcDiscount)
        /// </summary>
        public static decimal GetInvoiceDiscount(Invoice invoice, bool isDiscountSwissRounded)
        {
            if (invoice == null || !invoice.IsDiscountDue || invoice.DiscountPercent == 0)
                return 0;

            decimal discount = invoice.NotConfirmedBalance * invoice.DiscountPercent / 100;
            if (isDiscountSwissRounded)
                return Math.Round(20 * discount, 0, MidpointRounding.AwayFromZero) / 20;
            return Math.Round(discount, Constants.AmountConstants.AmountDecimalNumbers, MidpointRounding.AwayFromZero);
        }
    }
}
