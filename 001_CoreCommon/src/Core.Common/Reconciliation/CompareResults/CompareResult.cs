namespace Obbenix.Core.Common.Reconciliation.CompareResults;

/// <summary>Ergebnis eines Vergleichs im Abgleich (Auszug, Transaktion, Buchung) ohne seine Typen.</summary>
public interface ICompareResult
{
    CompareError[] Errors { get; }
}

public abstract class CompareResult<TSource, TTarget> : ICompareResult
{
    public TSource Source { get; set; }
    public TTarget Target { get; set; }
    public CompareError[] Errors { get; set; } = new CompareError[0];
}
