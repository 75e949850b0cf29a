/*
 * Error with no data that reports itself as auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class PaymentNotCreated : CompareError
{
    public override bool AutoResolvable => true;
}
