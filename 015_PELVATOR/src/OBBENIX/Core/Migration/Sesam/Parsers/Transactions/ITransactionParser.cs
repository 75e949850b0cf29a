/*
 * Exposes the parsed data as four separate sequences, each from its own method: transactions,
 * invoices, payments and payment runs.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    using System.Collections.Generic;

    using Model.Transactions;

    public interface ITransactionParser : ISesamDataParser
    {
        IEnumerable<Transaction> GetTransactions();
        IEnumerable<Invoice> GetInvoices();
        IEnumerable<Payment> GetPayment();
        IEnumerable<PaymentRun> GetPaymentRuns();
    }
}
