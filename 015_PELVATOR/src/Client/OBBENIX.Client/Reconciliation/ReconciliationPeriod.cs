/*
 * Represents a reconciliation date range: with no end date, the calendar month containing the
 * given date; with an end date, the range from that month's first day to that date, flagged as a
 * fiscal-year period. ToString shows the month and year, or a localized fiscal-year label.
 */
using System;
using IxtaVik;

namespace PelvaTor.Reconciliation
{
    public class ReconciliationPeriod
    {
        bool IsFiscalYearPeriod;
        public readonly DateTime DateFrom;
        public readonly DateTime DateTo;

        public ReconciliationPeriod(DateTime date, DateTime dateTo = default)
        {
            DateFrom = new DateTime(date.Year, date.Month, 1);

            // Passing DateTime.MinValue explicitly is indistinguishable from omitting the
            // argument, so it also yields a single month.
            if (dateTo == default)
            {
                // For a date in February of a leap year, the first of March minus one day gives
                // the 29th of February.
                DateTo = DateFrom.AddMonths(1).AddDays(-1);
            }
            else
            {
                IsFiscalYearPeriod = true;
                DateTo = dateTo;
            }
        }

        public override string ToString()
        {
            if (!IsFiscalYearPeriod)
            {
                return DateFrom.ToString("MMMM yyyy");
            }
            else
            {
                return TzLocalization.CreateToolTipText(302, "Fiscal Year");
            }            
        }
    }
}
