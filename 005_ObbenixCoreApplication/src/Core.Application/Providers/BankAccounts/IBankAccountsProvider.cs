using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using DTO = Obbenix.Core.Application.Providers.BankAccounts.DTO;

namespace Obbenix.Core.Application.Providers.BankAccounts
{
    public interface IBankAccountsProvider
    {
        Task<IEnumerable<DTO.BankAccount>> GetAll(CancellationToken cancellationToken);

        // Bankverbindungen der Bankkonten mit ihren Einstellungen für den automatischen Abruf (SynchronizeUseCase)
        Task<IEnumerable<DTO.BankAccountSettings>> GetBankAccountSettings(CancellationToken cancellationToken);
    }
}
