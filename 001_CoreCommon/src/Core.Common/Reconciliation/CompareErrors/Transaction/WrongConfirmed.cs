/*
 * Transaction-level error with no data that reports itself as auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class WrongConfirmed : CompareError
{
    public override bool AutoResolvable => true;
}
