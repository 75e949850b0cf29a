/*
 * Contract for a rule that checks a source and target pair against the given comparison errors and
 * returns a boolean result.
 */
namespace Obbenix.Core.Common.Reconciliation.Interfaces
{
    public interface IRule<TSource, TTarget>
    {
        bool Verify(TSource source, TTarget target, CompareError[] errors);
    }
}
