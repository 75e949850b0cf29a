using System.Text.RegularExpressions;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders
{
    // Rechnungstext; "<invoiceNum>" steht für die Nummer der jeweiligen Rechnung
    public class InvoiceText : ValueObject
    {
        public const string PlaceHolder = "<invoiceNum>";

        private InvoiceText(string value)
        {
            Value = value ?? string.Empty;
        }

        public string Value { get; }

        public static InvoiceText Of(string text) => new InvoiceText(text);

        // die Nummer der Vorlage im Text durch den Platzhalter ersetzen
        public static InvoiceText WithPlaceHolder(string text, int invoiceNum) =>
            new InvoiceText(text == null ? null : Regex.Replace(text, $@"(?<!\d|\d[.,]){invoiceNum}(?!\d|[.,]\d)", PlaceHolder));
    }
}
