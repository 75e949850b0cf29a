/*
 * Parses a cell value into a decimal with a fixed number of fraction digits, two unless a subclass
 * overrides DecimalNumbers. Non-text values are converted and rounded. Text is matched against a
 * pattern, cached per digit count in a static dictionary shared by all instances, and is then
 * normalized and parsed with the invariant culture.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;


namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class DecimalCell : Cell<decimal>
    {
        private static ConcurrentDictionary<int, Regex> _dict = new ConcurrentDictionary<int, Regex>();

        public DecimalCell(object inputValue, ColumnType type) : base(inputValue, type) { }

        protected virtual int DecimalNumbers => 2;

        private Regex GetRegex(int decimalNumber)
        {
            if (!_dict.TryGetValue(decimalNumber, out var regex))
            {
                // With two digits, "1.5" gives amount "1" and decimal "5". "12.345" can only match
                // as grouped digits, so it reads as 12345, and "1.2345" fails.
                regex = new Regex(@"^\s*(?<sign>-)*(?<amount>(\d+)|(\d{1,3}(?:[\s,.'`]\d{3})+))([,.](?<decimal>\d{1," + decimalNumber + @"}))?\s*$");
                _dict.TryAdd(decimalNumber, regex);
            }

            return regex;
        }

        protected override bool TryParse(object inputValue, out decimal value)
        {
            // A null input is not a string, and Convert.ToDecimal returns 0 for null, so an empty
            // cell parses as zero. 2.345 rounds to 2.35, away from zero.
            if (!(inputValue is string))
            {
                try
                {
                    value = Math.Round(Convert.ToDecimal(inputValue), DecimalNumbers, MidpointRounding.AwayFromZero);
                    return true;
                }
                catch (InvalidCastException) { }
                catch (FormatException) { }
            }

            value = default;
            var s = inputValue?.ToString() ?? string.Empty;

            var match = GetRegex(DecimalNumbers).Match(s);

            if (!match.Success)
            {
                return false;
            }

            // Separators are stripped from the integer part and a dot rejoins the fraction, so
            // "1.234,56" becomes "1234.56".
            var numberStr = Regex.Replace(match.Groups["amount"].Value, @"[^\d]", string.Empty)
                + (match.Groups["decimal"].Success ? "." + match.Groups["decimal"].Value : string.Empty);

            if (!decimal.TryParse(numberStr, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }

            if (match.Groups["sign"].Success)
            {
                value = -value;
            }

            return true;
        }
    }
}
