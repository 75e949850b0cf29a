/*
 * Parses amount cells. Non-string values are converted directly and rounded to DecimalNumbers
 * places, and strings are matched against a cached pattern that accepts thousands separators and a
 * short fraction.
 */
using System;
using System.Text.RegularExpressions;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Collections.Concurrent;
using System.Globalization;
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class DecimalCell : Cell<decimal>
    {
        /// <summary>
        /// Shared by all instances and keyed by fraction length; TryAdd ignores a second regex
        /// built concurrently for the same key.
        /// </summary>
        private static ConcurrentDictionary<int, Regex> _dict = new ConcurrentDictionary<int, Regex>();

        public DecimalCell(object inputValue, ColumnType type) : base(inputValue, type)
        {
        }

        /// <summary>
        /// Sets both the maximum fraction digits a string may have and the rounding of non-string
        /// values.
        /// </summary>
        protected virtual int DecimalNumbers => 2;
        /// <summary>
        /// ^\s*(?<sign>-)*
        /// (?<amount>(\d+)|(\d{1,3}?([\s,.'`]\d{3})+))
        /// ([,.](?<decimal>\d{1,2}))?
        /// \s*$
        /// </summary>
        private Regex GetRegex(int decimalNumber)
        {
            if (!_dict.TryGetValue(decimalNumber, out var regex))
            {
                // Accepts optional leading minus signs, then either plain digits or digit groups
                // of three split by space, comma, dot, apostrophe or backtick, then an optional
                // fraction after a comma or dot.
                regex = new Regex(@"^\s*(?<sign>-)*(?<amount>(\d+)|(\d{1,3}?([\s,.'`]\d{3})+))([,.](?<decimal>\d{1,"+ decimalNumber.ToString() +@"}))?\s*$");
                _dict.TryAdd(decimalNumber, regex);
            }
            return regex;
        }

        protected override bool TryParse(object inputValue, out decimal value)
        {
            if (!(inputValue is string))
            {
                try
                {
                    // Rounds away from zero, so 2.345 becomes 2.35; a null value converts to 0.
                    value = Math.Round(Convert.ToDecimal(inputValue), DecimalNumbers, MidpointRounding.AwayFromZero);
                    return true;
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }

            value = default;
            var input = inputValue?.ToString() ?? string.Empty;
            var match = GetRegex(DecimalNumbers).Match(input);
            if (!match.Success) return false;
            // Separators are stripped from the amount and the fraction is joined with a dot:
            // "1'234,5" gives "1234.5". With two decimals, "1,23" reads as 1.23 but "1,234" cannot
            // end in a fraction and reads as 1234.
            var str = Regex.Replace(match.Groups["amount"].Value, @"[^\d]", string.Empty) + (match.Groups["decimal"].Success ? "." + match.Groups["decimal"].Value : string.Empty);
            if (!decimal.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                return false;
            // The sign is applied last because the digit string built above carries none.
            if (match.Groups["sign"].Success)
                value = -value;
            return true;
        }
    }
}
