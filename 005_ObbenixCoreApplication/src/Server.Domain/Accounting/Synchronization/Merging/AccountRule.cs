/*
 * Merge rule that settles the result posting's account code and reports DifferentAccount when the
 * source and an uncombined target disagree. A non-blank source code always wins. A blank source
 * falls back to the target's code, and if both are blank the result's AccountCode keeps its
 * current value. The check runs synchronously and returns an already completed task.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class AccountRule : IMergeRule
    {
        readonly IAccountRepository _accountRepository;

        public AccountRule(IAccountRepository accountRepository)
        {
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
        }

        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var errors = new List<IPostingError>();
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

                // Combined targets are never compared, so only a target that is not combined can
                // raise the mismatch.
                if (targetPosting != null && !targetPosting.IsCombined)
                {
                    // The comparison ignores case, so codes that differ only in letter case raise
                    // no error.
                    if (string.Compare(sourcePosting.AccountCode, targetPosting.AccountCode, true) != 0)
                    {
                        errors.Add(new DifferentAccount(sourcePosting.AccountCode, targetPosting.AccountCode));
                    }
                }
            }

            return Task.FromResult(errors.AsEnumerable());
        }
    }
}
