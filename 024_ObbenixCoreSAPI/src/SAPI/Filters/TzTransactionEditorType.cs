/*
 * Lists the kinds of transaction editor, with None as the zero default and the other members
 * numbered from 1 in declaration order.
 */
namespace IxtaVik
{
    public enum TzTransactionEditorType
    {
        None = 0,
        /// <summary>
        /// Inserting or reordering members here shifts every later implicit value.
        /// </summary>
        SimpleTransaction,
        CompoundTransaction,
        MoneyTransaction,
        SalesInvoice,
        PurchaseInvoice,
        DebitNote,
        CreditNote,
        DebtorPayment,
        CreditorPayment,
        DebtorPaymentRun,
        CreditorPaymentRun,
        PaymentESR,
        DebtorPrepayment,
        CreditorPrepayment,
        RecurrentTransaction
    }
}
