/*
 * Declares looking up bank accounts by account number and IBAN; the result is a list, so several
 * accounts can match.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface IBankAccountSelector
    {
        Task<IList<BankAccount>> GetBankAccount(string accountNum, string iban, CancellationToken cancellationToken);
    }
}
