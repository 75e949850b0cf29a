/*
 * Declares adding a domain Transaction and reading one by Guid; Add returns only a Task, not the
 * stored transaction.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Transactions;

namespace Obbenix.Core.Application.Repositories
{
    public interface ITransactionRepository
    {
        Task Add(Transaction transaction, CancellationToken cancellationToken);
        Task<Transaction> Get(Guid id, CancellationToken cancellationToken);
    }
}
