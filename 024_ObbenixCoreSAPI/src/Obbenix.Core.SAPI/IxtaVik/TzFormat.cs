/*
 * Static helpers that format numbers as display strings, split amounts into net and VAT, convert
 * between currencies and expand text templates. Every money or rate result is rounded by
 * CalcConvertion: amounts go to two decimals or to the nearest 0.05, and rates go to six decimals.
 * The Convert0 variants wrap the plain formatters and return an empty string for zero.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

namespace IxtaVik
{
	public class TzFormat
	{
		public static string ConvertDecimalToString(decimal num)
		{
			string s = num.ToString();

			return s;
		}

		public static string ConvertDecimalToString(decimal num, int precision)
		{
			string s = ConvertDecimalToString(decimal.Round(num, precision));

			return s;
		}

		public static string ConvertCurrencyToString(decimal num)
		{
			string s;
			try
			{
				// "N02" uses the current culture, with group separators and exactly two decimals.
				// If formatting throws, a zero formatted with the culture's default "N" pattern is
				// returned instead.
				s = num.ToString("N02");
			}
			catch
			{
				decimal fnum = 0;
				s = fnum.ToString("N");
				return s;
			}
			return s;
		}

		public static string ConvertRateToString(decimal num)
		{
			string s;
			try
			{
				s = num.ToString("N06");
			}
			catch
			{
				decimal fnum = 0;
				s = fnum.ToString("N");
				return s;
			}
			return s;
		}

		public static string ConvertVatRateToString(decimal num)
		{
			string s;
			try
			{
				s = num.ToString("N04");
			}
			catch
			{
				decimal fnum = 0;
				s = fnum.ToString("N");
				return s;
			}
			return s;
		}

		/// <summary>
		/// Returns an empty string for zero, so the field shows as blank.
		/// </summary>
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

		public static decimal CalcVATAmount(decimal enteredAmount, decimal vatPercent, decimal vatQuote, bool isInclusive, bool isVATSwissRounded, ref decimal amount, ref decimal vatAmount)
		{
			// Both percentages arrive as whole numbers, such as 7.7 for 7.7%, and become fractions
			// here.
			vatPercent /= 100;
			vatQuote /= 100;
			if (isInclusive)
			{
				//Incl
				vatAmount = CalcConvertion((enteredAmount - (enteredAmount / (vatPercent + 1))) * vatQuote, isVATSwissRounded);
				amount = enteredAmount - vatAmount;
			}
			else
			{
				//Excl
				amount = enteredAmount;
				// Exclusive example: with a quote of 100 the divisor is 1, so 100 entered at 7.7%
				// gives 7.7 VAT. The entered amount is kept as the amount.
				vatAmount = CalcConvertion((enteredAmount / (vatPercent * (1 - vatQuote) + 1)) * vatPercent * vatQuote, isVATSwissRounded);
			}

			return vatAmount;
		}

		public static decimal CalcVATAmount(decimal enteredAmount, decimal vatPercent, decimal vatQuote, bool isInclusive, ref decimal amount, ref decimal vatAmount)
		{
			return CalcVATAmount(enteredAmount, vatPercent, vatQuote, isInclusive, false, ref amount, ref vatAmount);
		}

		public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit = 1, bool isKCSwissRounded = true)
		{
			decimal amount = 0;
			return CalcAmount(fcAmount, rate, unit, isKCSwissRounded, ref amount);
		}

		public static decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit, bool isKCSwissRounded, ref decimal amount)
		{
			// Example: a foreign amount of 200 at rate 95.5 per unit 100 gives 191.00.
			return amount = CalcConvertion((fcAmount * rate) / unit, isKCSwissRounded);
		}

		public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit = 1)
		{
			decimal fcAmount = 0;
			return CalcFCAmount(amount, rate, unit, ref fcAmount);
		}

		public static decimal CalcFCAmount(decimal amount, decimal rate, decimal unit, ref decimal fcAmount)
		{
			// Passing false selects plain two-decimal rounding, so this result is never rounded to
			// 0.05.
			fcAmount = CalcConvertion((amount * unit) / rate, false);
			return fcAmount;
		}

		public static decimal CalcRealRate(decimal currRate, decimal amount, decimal fcAmount, decimal unit = 1)
		{
			// A zero foreign amount would divide by zero, so the current rate is returned instead.
			// The computed rate is left unrounded.
			if (fcAmount == 0)
				return currRate;
			else
				return (amount * unit) / fcAmount;
		}

		public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit = 1, decimal defRate = 1)
		{
			return CalcRate(amount, fcAmount, unit, ref defRate);
		}

		public static decimal CalcRate(decimal amount, decimal fcAmount, decimal unit, ref decimal rate)
		{
			// If either amount is zero, the incoming rate (defRate in the overload) is returned
			// unchanged. Otherwise the computed rate is rounded to six decimals.
			if (amount != 0 && fcAmount != 0)
			{
				rate = CalcConvertion((amount * unit) / fcAmount, false, false);
			}
			return rate;
		}

		public static decimal CalcConvertion(decimal amount, bool isSwissRounded, bool amountOrRate)
		{
			if (amountOrRate && isSwissRounded)
			{
				// Swiss rounding goes to the nearest 0.05. For example, 12.34 × 20 = 246.8, which
				// rounds to 247, and 247 / 20 = 12.35.
				return decimal.Round(20 * amount, 0, MidpointRounding.AwayFromZero) / 20;
			}
			else
			{
				return decimal.Round(amount, amountOrRate ? 2 : 6, MidpointRounding.AwayFromZero);
			}
		}

		public static decimal CalcConvertion(decimal amount, bool isSwissRounded)
		{
			return CalcConvertion(amount, isSwissRounded, true);
		}

		public static decimal CalcConvertion(decimal amount)
		{
			return CalcConvertion(amount, true);
		}

		/// <summary>
		/// Compares only the calendar date and ignores the time of day.
		/// </summary>
		public bool IsEqualDate(DateTime dateFirst, DateTime dateSecond)
		{
			if (
				(dateFirst.Year == dateSecond.Year) &&
				(dateFirst.Month == dateSecond.Month) &&
				(dateFirst.Day == dateSecond.Day)
				)
				return true;
			else
				return false;
		}

		public static string ReplaceLine1(string text)
		{
			return Regex.Replace(text, "{x}", Environment.NewLine);
		}

		public static string ReplaceLine2(string text)
		{
			return Regex.Replace(text, Environment.NewLine, "{x}");
		}

		public static string CreateText(string text, params object[] values)
		{
			text = ReplaceLine1(text);

			int ValueCount = values.Length;
			if (ValueCount == 0)
				return text;

			// Matches numbered placeholders such as {0} or {12}.
			MatchCollection MCol = Regex.Matches(text, "{\\d+}", RegexOptions.Compiled | RegexOptions.IgnoreCase);

			int curInd = 0;
			int textLen = text.Length;
			StringBuilder sb = new StringBuilder();
			foreach (Match tMatch in MCol)
			{
				// Copies the literal text between the previous placeholder and this one.
				sb.Append(text.Substring(curInd, tMatch.Index - curInd));

				int valInd = -1;
				int.TryParse(tMatch.Value.Substring(1, tMatch.Value.Length - 2), out valInd);
				// An index beyond the supplied values leaves the placeholder as written. A null
				// value is written as "[NULL]". For example, "Total {0} of {2}" with values (5, 9)
				// gives "Total 5 of {2}".
				if (valInd < ValueCount)
				{
					object v = values[valInd];
					string s = v == null ? "[NULL]" : v.ToString();
					sb.Append(s);
				}
				else
				{
					sb.Append(tMatch.Value);
				}

				curInd = tMatch.Index + tMatch.Length;
			}
			// Appends the text after the last placeholder.
			sb.Append(text.Substring(curInd, textLen - curInd));

			return sb.ToString();
		}

		public static string DateString(DateTime date)
		{
			return date.ToShortDateString() + " / " + date.ToShortTimeString();
		}
	}
}
