using System;
using System.Linq;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders
{
    // Abstand der Rechnungen eines Dauerauftrags; Id wie Common.DTO.StandingOrders.Periodicity
    public class Periodicity : ValueObject
    {
        private Periodicity(int id, int months, int days)
        {
            Id = id;
            Months = months;
            Days = days;
        }

        public int Id { get; }

        [IgnoreMember]
        public int Months { get; }

        [IgnoreMember]
        public int Days { get; }

        public static Periodicity Undefined { get; } = new Periodicity(0, 0, 0);
        public static Periodicity Weekly { get; } = new Periodicity(1, 0, 7);
        public static Periodicity TwoWeeks { get; } = new Periodicity(2, 0, 14);
        public static Periodicity Monthly { get; } = new Periodicity(3, 1, 0);
        public static Periodicity TwoMonths { get; } = new Periodicity(4, 2, 0);
        public static Periodicity Quarterly { get; } = new Periodicity(5, 3, 0);
        public static Periodicity HalfYearly { get; } = new Periodicity(6, 6, 0);
        public static Periodicity Yearly { get; } = new Periodicity(7, 12, 0);

        private static readonly Periodicity[] _all = { Undefined, Weekly, TwoWeeks, Monthly, TwoMonths, Quarterly, HalfYearly, Yearly };

        public static Periodicity OfId(int id) =>
            _all.SingleOrDefault(p => p.Id == id) ?? throw new ArgumentException("Unknown periodicity", nameof(id));

        // Datum der n-ten Rechnung (n = 1: das Startdatum)
        public Date GetRecurrencyDate(Date startDate, int number)
        {
            var steps = number - 1;
            return Months != 0 ? startDate.AddMonths(Months * steps) : startDate.AddDays(Days * steps);
        }
    }
}
