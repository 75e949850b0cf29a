/*
 * Invoice payment error with no data, identified only by its type.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class DoublePayment : InvoicePaymentError { }
