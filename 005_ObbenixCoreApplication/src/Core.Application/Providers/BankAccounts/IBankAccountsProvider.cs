using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using DTO = Obbenix.Core.Application.Providers.BankAccounts.DTO;

namespace Obbenix.Core.Application.Providers.BankAccounts
{
    public interface IBankAccountsProvider
    {
        Task<IEnumerable<DTO.BankAccount>> GetAll(CancellationToken cancellationToken);
    }
}
