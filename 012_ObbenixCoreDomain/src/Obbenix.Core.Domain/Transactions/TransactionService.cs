/*
 * Defines a service whose one method takes debit and credit accounts, two amounts, an exchange
 * rate and two VAT values.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Transactions
{
    public class TransactionService
    {
        public SimpleTransaction CreateSimpleTransaction(Account debitAccount, Account creditAccount, decimal amount, decimal fcAmount, decimal exchangeRate, Vat debitVat, Vat creditVat)
        {
            return null;
        }
    }
}
