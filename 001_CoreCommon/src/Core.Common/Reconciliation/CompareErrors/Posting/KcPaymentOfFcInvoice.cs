/*
 * Error with no data that keeps the default non-auto-resolvable flag.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class KcPaymentOfFcInvoice : CompareError { }
