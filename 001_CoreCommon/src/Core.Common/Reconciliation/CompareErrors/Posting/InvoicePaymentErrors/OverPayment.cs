/*
 * Invoice payment error with no data; not auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class OverPayment : InvoicePaymentError { }
