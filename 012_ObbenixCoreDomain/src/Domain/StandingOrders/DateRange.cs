using System;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders
{
    // Zeitraum der Geschäftsjahre, in dem Rechnungen erzeugt werden
    public class DateRange : ValueObject
    {
        private DateRange(Date dateFrom, Date dateUntil)
        {
            DateFrom = dateFrom;
            DateUntil = dateUntil;
        }

        public Date DateFrom { get; }

        public Date DateUntil { get; }

        public static DateRange Of(DateTime dateFrom, DateTime dateUntil) => new DateRange(dateFrom, dateUntil);

        public bool Contains(Date date) => date.CompareTo(DateFrom) >= 0 && date.CompareTo(DateUntil) <= 0;
    }
}
