/*
 * Inclusive span between two DateTime values.
 */
using System;

namespace Obbenix.Core.Migration.Model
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
            // Only the argument's time of day is dropped. If DateUntil is midnight of a day, a
            // time of 15:30 on that day still counts, because its Date is that midnight.
            return date.Date >= DateFrom && date.Date <= DateUntil;
        }
    
        public bool Intersects(DateRange dateRange)
        {
            // Both bounds are inclusive, so two ranges that share a single boundary instant
            // intersect.
            return DateFrom <= dateRange.DateUntil && DateUntil >= dateRange.DateFrom;
        }
    }
}
