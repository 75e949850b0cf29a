/*
 * Formats numbers and dates as display text and does the arithmetic for currency conversion,
 * exchange rates and VAT. Amount results go through CalcConvertion, which rounds to two decimals
 * or, with Swiss rounding, to the nearest 0.05, while rates are rounded to six decimals. The
 * Convert0 variants return an empty string for zero and otherwise call the plain converters.
 * CreateText builds messages by first turning {x} markers into newlines and then filling {n}
 * placeholders. Number and date output follows the current culture.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace IxtaVik
{
    public class TzFormat
    {
        #region Convert

        public static string ConvertDecimalToString(decimal num)
        {
            return (num.ToString());
        }

        public static string ConvertDecimalToString(decimal num, int precision)
        {
            // decimal.Round with no mode rounds halves to even, so 2.345 at precision 2 gives
            // 2.34, not 2.35.
            return ConvertDecimalToString(decimal.Round(num, precision));
        }

        public static string ConvertCurrencyToString(decimal num)
        {

            try
            {
                // N02 adds group separators and fixes two decimals, e.g. 1234.5 gives 1,234.50
                // under an English culture.
                return num.ToString("N02");
            }
            catch
            {
                return decimal.Zero.ToString("N");

            }
        }

        public static string ConvertRateToString(decimal num)
        {
            try
            {
                // Whole numbers print with no decimals, e.g. 3.0 gives 3; outside the int range
                // the cast throws and the catch returns formatted zero.
                if (num % 1.0M == 0)
                {
                    return ((int)num).ToString();
                }
                // Other values get six decimals and then lose their trailing zeros, e.g. 1.0823
                // gives 1.082300 and then 1.0823.
                string str = num.ToString("N06");
                while (str.EndsWith("0"))
                {
                    str = str.Substring(0, str.Length - 1);
                }
                return str;
            }
            catch
            {
                return decimal.Zero.ToString("N");
            }
        }

        public static string ConvertVatRateToString(decimal num)
        {
            try
            {
                // VAT rates always show four decimals, e.g. 7.7 gives 7.7000.
                return num.ToString("N04");
            }
            catch
            {
                return decimal.Zero.ToString("N");
            }
        }

        public static string Convert0IntToString(int num)
        {
            if (num != 0)
            {
                return num.ToString();
            }
            else
            {
                return "";
            }
        }

        public static string Convert0DecimalToString(decimal num)
        {
            if (num != decimal.Zero)
            {
                return ConvertDecimalToString(num);
            }
            else
            {
                return "";
            }
        }

        public static string Convert0CurrencyToString(decimal num, bool showZero = false)
        {
            // showZero forces output for zero, giving 0.00 instead of an empty string.
            if (showZero || num != 0)
            {
                return ConvertCurrencyToString(num);
            }
            else
            {
                return "";
            }
        }

        public static string Convert0RateToString(decimal num, bool showZero = false)
        {
            if (showZero || num != 0)
            {
                return ConvertRateToString(num);
            }
            else
            {
                return "";
            }
        }

        #endregion

        #region VAT

        /// <summary>
        /// Splits enteredAmount into a net amount and its VAT, writes both to the ref parameters
        /// and also returns the VAT; vatQuote is the percentage share of the VAT that is counted,
        /// and a 100 percent rate puts the whole entry into both outputs.
        /// </summary>
        public static decimal CalcVATAmount(decimal enteredAmount, decimal vatPercent, decimal vatQuote, bool isInclusive, bool isVATSwissRounded, ref decimal amount, ref decimal vatAmount)
        {
            if (vatPercent == 100)
            {
                amount = vatAmount = enteredAmount;
            }
            else
            {
                // Both percentages become fractions, e.g. 7.7 becomes 0.077.
                vatPercent = vatPercent / 100;
                vatQuote = vatQuote / 100;

                // Inclusive: the entry already holds VAT, so 107.7 at 7.7% with quote 100 gives a
                // VAT of 107.7 - 107.7/1.077 = 7.7 and an amount of 100; the VAT is rounded before
                // the subtraction so that the two parts add back to the entry.
                if (isInclusive)
                {
                    vatAmount = CalcConvertion(((enteredAmount)
                        - (enteredAmount) / (vatPercent + 1)) * vatQuote, isVATSwissRounded);

                    amount = (enteredAmount) - vatAmount;
                }
                else
                {
                    // Exclusive: the entry stays the amount; 100 at 7.7% with quote 100 gives a
                    // VAT of 7.70, while quote 50 gives 100/1.0385*0.0385, which rounds to 3.71.
                    amount = enteredAmount;
                    vatAmount = CalcConvertion(enteredAmount
                        / (vatPercent * (1 - vatQuote) + 1) * vatPercent * vatQuote, isVATSwissRounded);
                }
            }

            return vatAmount;
        }

        public static decimal CalcVATAmount(decimal enteredAmount, decimal vatPercent, decimal vatQuote, bool isInclusive, ref decimal amount, ref decimal vatAmount)
        {
            return CalcVATAmount(enteredAmount, vatPercent, vatQuote, isInclusive, false, ref amount, ref vatAmount);
        }

        #endregion

        #region Amount

        /// <summary>
        /// Converts a foreign amount to a local one as fcAmount times rate per unit, e.g. 100 at
        /// 1.0823 is 108.23, which the default Swiss rounding makes 108.25.
        /// </summary>
        public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit = 1, bool isKCSwissRounded = true)
        {
            decimal amount = 0;
            return amount = CalcAmount(fcAmount, rate, unit, isKCSwissRounded, ref amount);
        }

        public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit, bool isKCSwissRounded, ref decimal amount)
        {
            // unit must be nonzero, because decimal division by zero throws DivideByZeroException.
            return amount = CalcConvertion(fcAmount * rate / unit, isKCSwissRounded);
        }

        #endregion

        #region FCAmount

        /// <summary>
        /// Inverse of CalcAmount: amount times unit divided by rate, rounded to two decimals and
        /// never Swiss-rounded; rate must be nonzero.
        /// </summary>
        public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit = 1)
        {
            decimal fcAmount = 0;
            return fcAmount = CalcFCAmount(amount, rate, unit, ref fcAmount);
        }

        public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit, ref decimal fcAmount)
        {
            fcAmount = CalcConvertion(amount * unit / rate, false);
            return fcAmount;
        }

        #endregion

        #region Rate

        /// <summary>
        /// Derives the unrounded rate from an amount pair, keeping currRate when fcAmount is zero
        /// so that no division by zero occurs.
        /// </summary>
        public static decimal CalcRealRate(decimal currRate, decimal amount, decimal fcAmount, decimal unit = 1)
        {
            if (fcAmount == decimal.Zero)
            {
                return currRate;
            }

            return amount * unit / fcAmount;
        }

        public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit = 1, decimal defRate = 1)
        {
            // Returns defRate when either amount is zero, because the ref overload then leaves the
            // rate unchanged.
            return CalcRate(amount, fcAmount, unit, ref defRate);
        }

        public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit, ref decimal rate)
        {
            if ((amount != decimal.Zero) && (fcAmount != decimal.Zero))
            {
                // Rounded as a rate to six decimals, e.g. 108.23 over 100 gives 1.0823.
                rate = CalcConvertion(amount * unit / fcAmount, false, false);
            }

            return rate;
        }

        #endregion

        #region Other

        /// <summary>
        /// amountOrRate true rounds as an amount and false as a rate; Swiss rounding applies only
        /// to amounts.
        /// </summary>
        public static decimal CalcConvertion(decimal amount, bool isSwissRounded, bool amountOrRate)
        {
            if (amountOrRate && isSwissRounded)
            {
                // Rounds to the nearest 0.05 by scaling by 20: 3.737 becomes 74.74, then 75, then
                // 3.75, and a midpoint such as 1.025 goes to 20.5, then 21, then 1.05.
                return (decimal.Round((20 * amount), 0, MidpointRounding.AwayFromZero) / 20);
            }
            else
            {
                // Amounts keep two decimals and rates six, with halves rounded away from zero, so
                // 2.345 gives 2.35 here.
                return decimal.Round(amount, amountOrRate ? 2 : 6, MidpointRounding.AwayFromZero);
            }
        }

        public static decimal CalcConvertion(decimal amount, bool isSwissRounded)
        {
            return CalcConvertion(amount, isSwissRounded, true);
        }

        public static decimal CalcConvertion(decimal amount)
        {
            return CalcConvertion(amount, true, true);
        }

        /// <summary>
        /// Compares calendar dates only, ignoring the time of day.
        /// </summary>
        public bool IsEqualDate(DateTime dateFirst, DateTime dateSecond)
        {
            if ((dateFirst.Year == dateSecond.Year) &&
                (dateFirst.Month == dateSecond.Month) &&
                (dateFirst.Day == dateSecond.Day))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region create String with "\n"

        public static string ReplaceLine1(string text)
        {
            // Turns each {x} marker into Environment.NewLine; ReplaceLine2 does the reverse.
            return Regex.Replace(text, "{x}", Environment.NewLine);
        }

        public static string ReplaceLine2(string text)
        {
            return Regex.Replace(text, Environment.NewLine, "{x}");
        }

        /// <summary>
        /// Replaces each {n} with the text of values[n], or [NULL] for a null value, and leaves an
        /// index at or past the value count as written, e.g. "A {0} B {3}" with the one value "x"
        /// gives "A x B {3}".
        /// </summary>
        public static string CreateText(string text, params object[] values)
        {
            text = ReplaceLine1(text);
            int valuesCount = values.Length;
            // With no values only the {x} markers are expanded, and {n} placeholders stay.
            if (valuesCount == 0)
            {
                return text;
            }

            MatchCollection matchCollection = Regex.Matches(text, @"{\d+}",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);
            int prevIndex = 0;
            int srcTextLength = text.Length;
            StringBuilder resultTextBuilder = new StringBuilder();
            foreach (Match m in matchCollection)
            {
                resultTextBuilder.Append(text.Substring(prevIndex, m.Index - prevIndex));

                int num = -1;
                Int32.TryParse(m.Value.Substring(1, m.Value.Length - 2), out num);
                if (num < valuesCount)
                {
                    object value = values[num];
                    string displayText = (value == null) ? "[NULL]" : value.ToString();
                    resultTextBuilder.Append(displayText);
                }
                else
                {
                    resultTextBuilder.Append(text.Substring(m.Index, m.Length));
                }
                // Moves past the placeholder so that the next gap copy starts after it.
                prevIndex = m.Index + m.Length;
            }

            // Appends the tail after the last placeholder, or the whole text when nothing matched.
            resultTextBuilder.Append(text.Substring(prevIndex, srcTextLength - prevIndex));

            return resultTextBuilder.ToString();
        }

        public static string DateString(DateTime date)
        {
            // The short date and short time follow the current culture and are joined by " / ".
            return date.ToShortDateString() + " / " + date.ToShortTimeString();
        }

        #endregion

		/// <summary>
		/// A one-argument call binds to this overload rather than to the one with the optional
		/// parameter, and zero still gives an empty string.
		/// </summary>
		public static string Convert0CurrencyToString(decimal num)
		{
			if (num != 0)
			{
				return ConvertCurrencyToString(num);
			}
			else
			{
				return "";
			}
		}

		public static string Convert0RateToString(decimal num)
		{
			if (num != 0)
			{
				return ConvertRateToString(num);
			}
			else
			{
				return "";
			}
		}
    }
}
