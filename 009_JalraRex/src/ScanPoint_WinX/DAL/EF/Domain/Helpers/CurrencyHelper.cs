/*
 * Converts amounts through a rate quoted per unit: rate = amount·unit/fcAmount, amount =
 * fcAmount·rate/unit and fcAmount = amount·unit/rate.
 */
namespace Obbenix.Core.Domain.Helpers
{
    public static class CurrencyHelper
    {
        public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit = 1)
        {
            // For example, CalcRate(110, 100, 100) gives 110. If either amount is zero, the rate
            // falls back to 1.
            if ((amount != decimal.Zero) && (fcAmount != decimal.Zero))
            {
                return (amount * unit) / fcAmount;
            }
            return decimal.One;
        }

        public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit = 1)
        {
            return fcAmount * rate / unit;
        }

        public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit = 1)
        {
            // A zero rate throws DivideByZeroException.
            return (amount * unit) / rate;
        }
    }
}
