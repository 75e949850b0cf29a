/*
 * Declares async saving of a Transaction, which hands back a Transaction as its result.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.Transactions.DTO;

namespace Obbenix.Core.Server.Domain.Transactions
{
    public interface ITransactionRepository
    {
        Task<Transaction> SaveTransaction(Transaction transaction, CancellationToken cancellationToken);
    }
}
