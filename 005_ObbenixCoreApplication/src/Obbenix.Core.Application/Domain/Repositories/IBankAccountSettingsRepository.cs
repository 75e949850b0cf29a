/*
 * Declares an asynchronous, cancellable load of the stored bank account settings as a single
 * enumerable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.BankAccounts;

namespace Obbenix.Core.Application.Repositories
{
    public interface IBankAccountSettingsRepository
    {
        Task<IEnumerable<BankAccountSettings>> GetBankAccountSettings(CancellationToken cancellationToken);
    }
}
