namespace Obbenix.Core.Domain.Helpers
{
    public static class CurrencyHelper
    {
        /// <summary>
        ///     Calculate rate based on amount and foreign currency amount.
        /// </summary>
        public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit = 1)
        {
            return amount != 0 && fcAmount != 0 ? amount * unit / fcAmount : 1;
        }

        /// <summary>
        ///     Calculate amount based on a foreign currency amount and rate.
        /// </summary>
        public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit = 1)
        {
            return fcAmount * rate / unit;
        }

        /// <summary>
        ///     Calculate foreign currency amount based on amount and rate.
        /// </summary>
        public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit = 1)
        {
            return amount * unit / rate;
        }
    }
}
