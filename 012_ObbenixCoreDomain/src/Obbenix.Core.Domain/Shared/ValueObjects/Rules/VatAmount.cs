/*
 * Accounting amount tagged with the Vat it was computed from. The second constructor takes its
 * value and currency from an existing AccountingAmount. Undefined is zero in
 * CurrencyAmount.Undefined, with Vat.Undefined.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class VatAmount : AccountingAmount
    {
        public static VatAmount Undefined { get; } = new InternalUndefinedVatAmount();

        public VatAmount(Vat vat, decimal vatAmount, CurrencyAmount currencyAmount) : base(vatAmount, currencyAmount)
        {
            Vat = vat;
        }

        public VatAmount(Vat vat, AccountingAmount vatAmount)
           : this(vat, vatAmount.Value, vatAmount.CurrencyAmount)
        {
            Vat = vat;
        }

        public Vat Vat { get; }

        private class InternalUndefinedVatAmount : VatAmount
        {
            public InternalUndefinedVatAmount() : base(Vat.Undefined, decimal.Zero, CurrencyAmount.Undefined)
            {
            }
        }
    }
}
