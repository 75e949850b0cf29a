/*
 * Declares an async lookup by account number and IBAN that returns a list of BankAccount values,
 * not a single one.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.BankAccounts;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Domain.BankAccounts;
    public interface IBankAccountSelector
    {
        Task<IList<BankAccount>> GetBankAccount(string accountNum, string iban, CancellationToken cancellationToken);
    }
}
