using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders.Rules;

namespace Obbenix.Core.Domain.StandingOrders
{
    // Anzahl der Rechnungen eines Dauerauftrags
    public class Recurrences : ValueObject
    {
        private Recurrences(int count)
        {
            Count = count;
        }

        public int Count { get; }

        public static Recurrences Of(int count)
        {
            CheckRule(new RecurrencyShouldBeHigherThanOneRule(count));
            return new Recurrences(count);
        }
    }
}
