/*
 * Finds the bank accounts that match a statement's account number or IBAN. It loads every account
 * from the repository and filters them in memory, so the result can hold zero, one or several
 * accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Domain.BankAccounts;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class BankAccountSelector : IBankAccountSelector
    {
        private readonly IBankAccountRepository _repository;

        public BankAccountSelector(IBankAccountRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public async Task<IList<BankAccount>> GetBankAccount(string accountNum, string iban, CancellationToken cancellationToken)
        {
            accountNum = RemoveChars(accountNum);
            var bankAccounts = await _repository.GetAll(cancellationToken);
            // An account matches when its account number, with hyphens and spaces removed, appears
            // anywhere inside the cleaned input, or when its IBAN equals the given IBAN exactly.
            // For example, input "12-34 56" becomes "123456" and matches a stored "34-56".
            return bankAccounts.Where(ba =>
                (!string.IsNullOrWhiteSpace(accountNum) && !string.IsNullOrWhiteSpace(ba.AccountNum) && accountNum.Contains(RemoveChars(ba.AccountNum)))
                || (!string.IsNullOrWhiteSpace(iban) && ba.IBAN == iban))
                .ToList();
        }

        private string RemoveChars(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                // Splitting on hyphens and spaces and joining the parts drops those characters.
                // Null or whitespace input is returned unchanged, so the IsNullOrWhiteSpace checks
                // in the filter still reject it.
                return string.Join(string.Empty, input.Split(new[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            else
            {
                return input;
            }
        }
    }
}
