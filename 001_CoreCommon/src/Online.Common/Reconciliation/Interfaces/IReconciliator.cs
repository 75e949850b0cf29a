/*
 * Contract for reconciling a source with a target and returning the outcome as an array of
 * results.
 */
namespace Obbenix.Core.Common.Reconciliation.Interfaces
{
    public interface IReconciliator<TSource, TTarget, TResult>
    {
        TResult[] Reconcile(TSource source, TTarget targret);
    }
}
