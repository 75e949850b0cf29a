/*
 * Abstract base grouping invoice payment errors; not auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public abstract class InvoicePaymentError : CompareError
{
}
