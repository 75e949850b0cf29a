/*
 * Loads every bank account from the provider and keeps those that BankAccountHelper.Compare
 * accepts for a given account number and IBAN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.BankAccounts;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class BankAccountSelector : IBankAccountSelector
    {
        private readonly IBankAccountsProvider _provider;

        public BankAccountSelector(IBankAccountsProvider provider)
        {
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        public async Task<IList<BankAccount>> GetBankAccount(string accountNum, string iban, CancellationToken cancellationToken)
        {
            var bankAccounts = await _provider.GetAll(cancellationToken);

            // Filtering happens in memory over the full list, so the result may hold zero, one or
            // several accounts.
            return bankAccounts.Where(ba => BankAccountHelper.Compare(accountNum, iban, (ba.AccountNum, ba.IBAN, ba.AltIban))).ToList();
        }
    }
}
