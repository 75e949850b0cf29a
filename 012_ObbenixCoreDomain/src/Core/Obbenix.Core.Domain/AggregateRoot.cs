namespace Obbenix.Core.Domain
{
    public abstract class AggregateRoot<T> : IAggregateRoot<T>
    {
        public T Id { get; protected set; }

        // Geschäftsregel prüfen; eine verletzte Regel bricht mit ihrer Meldung ab
        protected static void CheckRule(IBusinessRule rule)
        {
            if (rule.IsBroken()) throw new DomainException(rule.Message);
        }
    }
}
