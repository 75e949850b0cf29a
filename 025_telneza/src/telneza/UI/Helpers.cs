/*
 * Splits a date range into monthCount start/end column pairs, one per calendar month. Long ranges
 * fold their oldest months into the first column, and short ranges are padded with MinValue pairs.
 */
using System;
using System.Collections.Generic;

namespace TelneZa
{
    public static class DateHelper
    {
        static int monthCount = 12;

        public static List<DateTime[]> GetDateColumns(DateTime dateFrom, DateTime dateUntil)
        {
            return GetDateColumns(monthCount, dateFrom, dateUntil);
        }

        public static List<DateTime[]> GetDateColumns(int monthCount, DateTime dateFrom, DateTime dateUntil)
        {
            var dt = new List<DateTime[]>();
            DateTime nextSeasonStart;

            // With 12 columns for 2020-01-15..2021-03-10, the dates are 14 months apart. So the
            // first column is 2020-01-15..2020-04-30, and the other eleven run from May 2020
            // through March 2021.
            if (MonthDifference(dateFrom, dateUntil) >= monthCount)
            {
                var tmpNextYear = dateUntil.AddMonths(-(monthCount - 2));
                nextSeasonStart = new DateTime(tmpNextYear.Year, tmpNextYear.Month, 1);

                var firstLastDate = nextSeasonStart.AddDays(-1);
                dt.Add(new DateTime[] { dateFrom, firstLastDate });

                dateFrom = firstLastDate.AddDays(1);
                monthCount--;
            }
            nextSeasonStart = dateFrom;

            for (var i = 1; i <= monthCount; i++)
            {
                // Once dateUntil is covered, the remaining columns get MinValue pairs so the count
                // stays fixed.
                if (nextSeasonStart > dateUntil)
                {
                    dt.Add(new DateTime[] { DateTime.MinValue, DateTime.MinValue });
                    continue;
                }

                var tmpYear = nextSeasonStart.AddMonths(1);
                var nextMonthStart = new DateTime(tmpYear.Year, nextSeasonStart.AddMonths(1).Month, 1);
                var lastDate = nextMonthStart.AddDays(-1);

                // A month that runs past dateUntil is cut short there, which makes it the final
                // real column.
                if (lastDate >= dateUntil)
                {
                    lastDate = dateUntil;
                }

                dt.Add(new DateTime[] { nextSeasonStart, lastDate });
                if (lastDate == dateUntil) 
                {
                    nextSeasonStart = DateTime.MaxValue; // End cycle
                }
                else
                {
                    nextSeasonStart = lastDate.AddDays(1);
                }
            }

            return dt;
        }

        public static int MonthDifference(DateTime lValue, DateTime rValue)
        {
            // Counts calendar-month steps and ignores days and argument order, so Jan 31 to Feb 1
            // gives 1.
            return Math.Abs((lValue.Month - rValue.Month) + 12 * (lValue.Year - rValue.Year));
        }
    }
}
