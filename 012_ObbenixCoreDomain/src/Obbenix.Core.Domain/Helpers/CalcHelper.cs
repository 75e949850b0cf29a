/*
 * Rounds decimals half away from zero: amounts to two places, or to the nearest 0.05 when Swiss
 * rounding is set, and rates to six places.
 */
using System;

namespace Obbenix.Core.Domain.Helpers
{
    internal static class CalcHelper
    {
        public const int amountTrancate = 2;
        public const int exchangeTrancate = 6;

        public static decimal Round(decimal amount, bool isSwissRounded, bool amountOrRate)
        {
            if (amountOrRate && isSwissRounded)
            {
                // Scaling by 20 rounds to 0.05 steps, e.g. 1.025 gives 20.5, rounds to 21, then
                // 1.05.
                return Math.Round(20 * amount, 0, MidpointRounding.AwayFromZero) / 20;
            }
            return Math.Round(amount, amountOrRate ? amountTrancate : exchangeTrancate, MidpointRounding.AwayFromZero);
        }

        public static decimal Round(decimal amount, bool isSwissRounded)
        {
            return Round(amount, isSwissRounded, true);
        }
    }
}
