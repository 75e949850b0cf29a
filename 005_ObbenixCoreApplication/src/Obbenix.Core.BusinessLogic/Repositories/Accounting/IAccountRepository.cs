/*
 * Declares asynchronous account data access keyed by account code. It covers loading an account,
 * loading its balance for a fiscal year id, and saving and loading the template stored for that
 * account.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Server.Domain.Accounting.DTO;

namespace Obbenix.Core.Server.Domain.Accounting
{
    public interface IAccountRepository
    {
        Task<Account> GetByCode(string code, CancellationToken cancellationToken);
        Task<AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, CancellationToken cancellationToken);
        Task SaveTemplate(string accountCode, Template template, CancellationToken cancellationToken);
        Task<Template> GetTemplate(string accountCode, CancellationToken cancellationToken);
    }
}
