using System.Globalization;

namespace TordaVo.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Zahl mit Dezimalpunkt ("1949.75"); leer oder ungültig ergibt null
        /// </summary>
        public static decimal? ToDecimal(this string value)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : (decimal?)null;
        }
    }
}
