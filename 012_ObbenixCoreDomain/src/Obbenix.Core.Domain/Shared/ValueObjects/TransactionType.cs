/*
 * Numbers four transaction kinds starting at 1, so the default value 0 matches none of them.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public enum TransactionType
    {
        Simple = 1,
        Compound = 2,
        Invoice = 3,
        Payment = 4
    }
}
