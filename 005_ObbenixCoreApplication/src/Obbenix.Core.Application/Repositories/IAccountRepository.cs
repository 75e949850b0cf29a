/*
 * Declares account lookups keyed by account code: the account DTO, its balance within one fiscal
 * year, the domain value object, and a per-account Template that can be saved and read back.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.DTO;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Repositories
{
    public interface IAccountRepository
    {
        Task<Account> GetByCode(string code, CancellationToken cancellationToken);
        Task<AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, CancellationToken cancellationToken);
        /// <summary>
        /// Returns the domain value-object Account, not the services DTO Account that GetByCode
        /// returns.
        /// </summary>
        Task<Domain.Shared.ValueObjects.Account> GetAccountDataByCode(string code, CancellationToken cancellationToken);
        Task SaveTemplate(string accountCode, Template template, CancellationToken cancellationToken);
        Task<Template> GetTemplate(string accountCode, CancellationToken cancellationToken);
    }
}
