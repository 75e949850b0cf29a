/*
 * VAT rate held as a value and a quote, with component-wise addition and division so that Amount
 * can average two rates.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Rate : ValueObject
    {
        public Rate(decimal rate, decimal quote)
        {
            Value = rate;
            Quote = quote;
        }

        public decimal Value { get; }

        public decimal Quote { get; }

        public static Rate Empty => new Rate(decimal.Zero, decimal.Zero);

        public static Rate operator +(Rate left, Rate right)
        {
            return new Rate(left.Value + right.Value, left.Quote + right.Quote);
        }

        /// <summary>
        /// Divides both parts by the factor, so 2 turns (10, 100) into (5, 50); a factor of 0
        /// throws DivideByZeroException.
        /// </summary>
        public static Rate operator /(Rate rate, int factor)
        {
            return new Rate(rate.Value / factor, rate.Quote / factor);
        }
    }
}
