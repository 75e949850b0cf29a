/*
 * Closed date interval that includes both of its ends.
 */
using System;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class DateRange
    {
        public DateRange(DateTime dateFrom, DateTime dateUntil)
        {
            DateFrom = dateFrom;
            DateUntil = dateUntil;
        }

        public DateTime DateFrom { get; }

        public DateTime DateUntil { get; }

        public bool Contains(DateTime date)
        {
            // Compares full DateTime values, so when DateUntil is midnight, a later time on that
            // same day falls outside the range.
            return date >= DateFrom && date <= DateUntil;
        }
    }
}
