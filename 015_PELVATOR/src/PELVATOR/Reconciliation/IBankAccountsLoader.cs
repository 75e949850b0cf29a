/*
 * Declares loading of bank account rows and queries on the loaded list, including whether any
 * account has bank connection settings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IxtaVik;

namespace PelvaTor.Reconciliation
{
    public interface IBankAccountsLoader
    {
        Task<List<TzBankAccountDataRow>> LoadBankAccounts(IQueryManager manager);
        List<TzBankAccountDataRow> BankAccounts { get; }

        bool IsAnyHaveBankConnectionSettings { get; }
    }
}
