/*
 * Single decimal exchange rate held as a value object; Empty holds a rate of 1, not 0.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class ExchangeRate : ValueObject
    {
        public ExchangeRate(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }

        public static ExchangeRate Empty => new ExchangeRate(decimal.One);
    }
}
