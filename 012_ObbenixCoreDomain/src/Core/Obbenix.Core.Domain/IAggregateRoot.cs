/*
 * Contracts for aggregate roots that expose an Id of type T, and for business rules that report
 * whether they are broken, with a message.
 */
namespace Obbenix.Core.Domain
{
    public interface IAggregateRoot<T>
    {
        T Id { get; }
    }

    public interface IBusinessRule
    {
        bool IsBroken();

        string Message { get; }
    }
}
