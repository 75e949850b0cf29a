/*
 * Wraps a DateTime as a day-only value object. Year, Month and Day are read from it, and AddDays
 * and AddMonths return new Date values through the implicit conversion from DateTime. Converting
 * back builds a DateTime from year, month and day alone, so any time of day is dropped.
 */
using System;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class Date : ValueObject, IComparable<Date>
    {
        /// <summary>
        /// One shared instance standing for an unset date; it holds 1 January of year 1.
        /// </summary>
        public static Date Undefined { get; } = new UndefinedDate();

        [IgnoreMember]
        DateTime _date;

        public Date(DateTime dateTime)
        {
            _date = dateTime;
        }

        public Date(int year, int month, int day)
            : this(new DateTime(year, month, day))
        {
        }

        public int Year => _date.Year;

        public int Month => _date.Month;

        public int Day => _date.Day;

        public Date AddDays(int days)
        {
            return _date.AddDays(days);
        }

        public Date AddMonths(int months)
        {
            return _date.AddMonths(months);
        }

        public int CompareTo(Date other)
        {
            // Both sides go through the DateTime conversion, so times of day are ignored: 5 May
            // 10:00 and 5 May 08:00 compare equal. A null other throws when its Year is read.
            return ((DateTime)this).CompareTo((DateTime)other);
        }

        public static implicit operator Date(DateTime d)
        {
            return new Date(d);
        }

        public static implicit operator DateTime(Date d)
        {
            return new DateTime(d.Year, d.Month, d.Day);
        }

        private class UndefinedDate : Date
        {
            public UndefinedDate()
                : base(1, 1, 1)
            {
            }
        }

    }
}
