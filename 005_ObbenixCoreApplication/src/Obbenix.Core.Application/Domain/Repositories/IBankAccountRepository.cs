/*
 * Declares an asynchronous, cancellable load of every bank account as an enumerable.
 */
using System.Collections.Generic;
using Obbenix.Core.Domain.BankAccounts;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Repositories
{
    public interface IBankAccountRepository
    {
        Task<IEnumerable<BankAccount>> GetAll(CancellationToken cancellationToken);
    }
}
