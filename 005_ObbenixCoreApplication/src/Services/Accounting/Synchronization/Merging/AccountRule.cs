/*
 * Merges the account code. A blank source code lets the result take the target's code when that is
 * non-blank. Otherwise the source code is used, and a DifferentAccount error is reported if a
 * non-combined target has another code. The rule runs synchronously and returns a completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
    public class AccountRule : IMergeRule
    {
        private readonly IAccountRepository _accountRepository;

        public AccountRule(IAccountRepository accountRepository)
        {
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
        }

        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting,
            IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var errors = new List<IPostingError>();
            // If both codes are blank, the result's account code is left as it was.
            if (string.IsNullOrWhiteSpace(sourcePosting.AccountCode))
            {
                if (!string.IsNullOrWhiteSpace(targetPosting?.AccountCode))
                {
                    resultPosting.AccountCode = targetPosting?.AccountCode;
                }
            }
            else
            {
                resultPosting.AccountCode = sourcePosting.AccountCode;
                // The comparison ignores case, so "abc" and "ABC" match. A null target code
                // differs from any non-blank source code and is reported.
                if (targetPosting != null && !targetPosting.IsCombined && string.Compare(sourcePosting.AccountCode, targetPosting.AccountCode, true) != 0)
                {
                    errors.Add(new DifferentAccount(sourcePosting.AccountCode, targetPosting.AccountCode));
                }
            }

            return Task.FromResult(errors.AsEnumerable());
        }
    }
}
