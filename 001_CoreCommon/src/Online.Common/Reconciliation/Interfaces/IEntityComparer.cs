/*
 * Contract for comparing a source entity with a target entity and returning the differences as an
 * array of errors.
 */
namespace Obbenix.Core.Common.Reconciliation.Interfaces
{
    public interface IEntityComparer<TSource, TTarget>
    {
        CompareError[] Compare(TSource source, TTarget target);
    }
}
