/*
 * Currency record whose Rate and Unit are kept positive; the settable ProfitAccount and
 * LossAccount stay null until assigned.
 */
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Model
{
    public class Currency
    {
        public Currency(string code, string symbol, string name, decimal rate, decimal unit)
        {
            // A zero or negative Rate or Unit is replaced by 1. For example, a rate of 0 and a
            // unit of -5 are stored as Rate 1 and Unit 1.
            if (rate <= decimal.Zero)
            {
                rate = decimal.One;
            }
            if (unit <= decimal.Zero)
            {
                unit = decimal.One;
            }

            Code = code;
            Symbol = symbol;
            Name = name;
            Rate = rate;
            Unit = unit;
        }

        public string Code { get; }
        public string Symbol { get; }
        public string Name { get; }
        public decimal Rate { get; }
        public decimal Unit { get; }

        public Account ProfitAccount { get; set; }
        public Account LossAccount { get; set; }

    }
}
