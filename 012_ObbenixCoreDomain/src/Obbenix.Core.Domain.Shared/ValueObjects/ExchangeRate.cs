/*
 * Immutable rate-per-unit value object. Rate and Unit are stored as given, without checks, and
 * Undefined is one shared instance holding rate 1 for unit 1.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class ExchangeRate : ValueObject
    {
        public static ExchangeRate Undefined { get; } = new InternalUndefinedExchangeRate();

        public decimal Rate { get; }

        public int Unit { get; }

        public ExchangeRate(decimal rate, int unit)
        {
            Rate = rate;
            Unit = unit;
        }

        private class InternalUndefinedExchangeRate : ExchangeRate
        {
            public InternalUndefinedExchangeRate() : base(decimal.One, 1)
            {
            }
        }
    }
}
