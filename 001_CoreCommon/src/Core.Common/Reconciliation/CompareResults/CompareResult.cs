namespace Obbenix.Core.Common.Reconciliation.CompareResults;

public abstract class CompareResult<TSource, TTarget>
{
    public TSource Source { get; set; }
    public TTarget Target { get; set; }
    public CompareError[] Errors { get; set; } = new CompareError[0];
}
