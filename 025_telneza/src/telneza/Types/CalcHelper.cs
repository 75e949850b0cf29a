/*
 * Static money arithmetic: VAT splits, conversions between local and foreign amounts, and
 * exchange-rate derivation. Most results pass through CalcConvertion, which rounds amounts to 2
 * decimals or to the nearest 0.05 and rates to 6 decimals, midpoints away from zero. The ref-free
 * overloads fill a throwaway local and return the same value.
 */
using System;
using static TelneZa.Types;

namespace TelneZa
{
    internal static class CalcHelper
    {
        public const int amountTrancate = 2;
        public const int exchangeTrancate = 6;

        // CalcVATAmount
        static public decimal CalcVATAmount(decimal enteredAmount,
                                            decimal vatPercent,
                                            decimal vatQuote,
                                            bool isInclusive,
                                            bool isVATSwissRounded,
                                            ref decimal amount,
                                            ref decimal vatAmount)
        {
            // Both inputs are percentages: 7.7 becomes 0.077, and a quote of 100 becomes 1,
            // keeping the whole VAT share.
            vatPercent = vatPercent / 100;
            vatQuote = vatQuote / 100;

            if (isInclusive)
            {
                // Inclusive: VAT is taken out of the gross. 107.70 at 7.7% with quote 100 gives
                // 107.70 - 107.70/1.077 = 7.70 VAT and amount 100.00.
                vatAmount = CalcConvertion((enteredAmount - (enteredAmount / (vatPercent + 1))) * vatQuote, isVATSwissRounded);
                amount = enteredAmount - vatAmount;
            }
            else
            {
                amount = enteredAmount;
                // Exclusive: amount stays as entered. With quote 100 the divisor is 1, so 100 at
                // 7.7% gives 7.70 VAT. Quote 50 gives 100/1.0385*0.077*0.5, which rounds to 3.71.
                vatAmount = CalcConvertion(((enteredAmount / ((vatPercent * (1 - vatQuote)) + 1)) * vatPercent) * vatQuote, isVATSwissRounded);
            }
            return vatAmount;
        }

        static public decimal CalcVATAmount(decimal enteredAmount,
                                            decimal vatPercent,
                                            decimal vatQuote,
                                            bool isInclusive,
                                            ref decimal amount,
                                            ref decimal vatAmount)
        {
            // Same split with the VAT rounded to 2 decimals, never to 0.05.
            return CalcVATAmount(enteredAmount, vatPercent, vatQuote, isInclusive, false, ref amount, ref vatAmount);
        }

        // CalcAmount
        static public decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit = 1, bool isKCSwissRounded = true)
        {
            decimal defAmount = 0;
            return CalcAmount(fcAmount, rate, unit, isKCSwissRounded, ref defAmount);
        }

        static public decimal CalcAmount(decimal fcAmount, decimal rate, decimal unit, bool isKCSwissRounded, ref decimal amount)
        {
            // Foreign to local: 100 at rate 1.0753 and unit 1 is 107.53, which becomes 107.55
            // under the default 0.05 rounding.
            return amount = CalcConvertion(fcAmount * rate / unit, isKCSwissRounded);
        }

        // CalcFCAmount
        static public decimal CalcFCAmount(decimal amount, decimal rate, decimal unit = 1)
        {
            decimal fcAmount = 0;
            return CalcFCAmount(amount, rate, unit, ref fcAmount);
        }

        static public decimal CalcFCAmount(decimal amount, decimal rate, decimal unit, ref decimal fcAmount)
        {
            // Local to foreign, always to 2 decimals: 107.55 / 1.0753 is about 100.0186, giving
            // 100.02. A zero rate throws DivideByZeroException.
            fcAmount = CalcConvertion(amount * unit / rate, false);
            return fcAmount;
        }

        // CalcRealRate
        static public decimal CalcRealRate(decimal currRate, decimal amount, decimal fcAmount, decimal unit)
        {
            // With no foreign amount the current rate is kept. Otherwise the result is unrounded,
            // e.g. 107.55 over 100 is 1.0755.
            if (fcAmount == decimal.Zero)
            {
                return currRate;
            }

            return (amount * unit) / fcAmount;
        }

        // CalcRate
        static public decimal CalcRate(decimal amount, decimal fcAmount, decimal unit = 1, decimal defRate = 1)
        {
            return CalcRate(amount, fcAmount, unit, ref defRate);
        }

        static public decimal CalcRate(decimal amount, decimal fcAmount, decimal unit, ref decimal rate)
        {
            // A zero on either side leaves rate as passed in, which is 1 by default in the short
            // overload. Otherwise the rate rounds to 6 decimals, so 100 over 3 gives 33.333333.
            if ((amount != decimal.Zero) && (fcAmount != decimal.Zero))
            {
                rate = CalcConvertion(amount * unit / fcAmount, false, false);
            }
            return rate;
        }

        // CalcConvertion
        static public decimal CalcConvertion(decimal amount, bool isSwissRounded, bool amountOrRate)
        {
            // Rounding to 0.05 scales by 20: 1.025 * 20 = 20.5 rounds away from zero to 21, giving
            // 1.05. Rates ignore isSwissRounded.
            if (amountOrRate && isSwissRounded)
            {
                return Math.Round(20 * amount, 0, MidpointRounding.AwayFromZero) / 20;
            }
            return Math.Round(amount, (amountOrRate ? amountTrancate : exchangeTrancate), MidpointRounding.AwayFromZero);
        }

        static public decimal CalcConvertion(decimal amount, bool isSwissRounded)
        {
            return CalcConvertion(amount, isSwissRounded, true);
        }

        static public decimal CalcConvertion(decimal amount)
        {
            return CalcConvertion(amount, true, true);
        }
    }
}
