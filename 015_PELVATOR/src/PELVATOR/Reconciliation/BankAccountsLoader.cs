/*
 * Loads bank account rows through a query manager and keeps them in BankAccounts, so the later
 * check for bank connection settings reads the last loaded list. LoadBankAccounts has to run
 * before that check, because BankAccounts is null until the first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxtaVik;
using System.Data;

namespace PelvaTor.Reconciliation
{
    public class BankAccountsLoader : IBankAccountsLoader
    {
        public List<TzBankAccountDataRow> BankAccounts { get; private set; } 

        public async Task<List<TzBankAccountDataRow>> LoadBankAccounts(IQueryManager manager)
        {
            // A new list replaces the old one on every call, so a failed query leaves an empty
            // list instead of the rows from an earlier load.
            BankAccounts = new List<TzBankAccountDataRow>();
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.ListBankAccounts))
            {
                using (TzQuery recvQuery = await manager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default))
                {
                    if (recvQuery.Result != TzCommandError.Ok)
                    {
                        return BankAccounts;
                    }
                    foreach (DataRow dataRow in recvQuery.DS.Tables["BankAccount"].Rows)
                    {
                        TzBankAccountDataRow bankAccount = new TzBankAccountDataRow();
                        bankAccount.Import(dataRow, false);
                        BankAccounts.Add(bankAccount);
                    }
                    return BankAccounts;
                }
            }
        }

        public bool IsAnyHaveBankConnectionSettings
        {
            get
            {
                // A setting ID above zero counts as a link, so zero or a negative value does not.
                return BankAccounts.Any(ba => ba[TzBankAccountFilter.DB_BankConnectionSettingID].IntValue > 0);
            }
        }
    }
}
