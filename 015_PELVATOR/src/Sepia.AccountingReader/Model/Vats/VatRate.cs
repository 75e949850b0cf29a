/*
 * One VAT rate with its percentage, quote, input-tax flag, VAT code and an optional account.
 * PostingVatLinkedItem copies these values onto a posting.
 */
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Model.Vats
{
    public class VatRate
    {
        public VatRate(decimal rate, decimal quota, bool isInputTax, Vat vat, Account account = null)
        {
            Rate = rate;
            // The quota argument is stored in the property named Quote.
            Quote = quota;
            IsInputTax = isInputTax;
            Vat = vat;
            Account = account;
        }

        public decimal Rate { get; }
        public decimal Quote { get; }
        public bool IsInputTax { get; }
        public Vat Vat { get; }
        public Account Account { get; set; }
    }
}
