/*
 * Marks a result posting invalid when its amount is exactly zero; the rule never reports posting
 * errors and does nothing for a null result posting.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Validation
{
    public class AmountValidationRule : IValidationRule
    {
        public Task<IEnumerable<IPostingError>> Validate(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            if (resultPosting != null && resultPosting.Amount == 0m)
                resultPosting.IsValid = false;

            // Returns an already completed task with an empty error list, because the rule does
            // all its work synchronously.
            return Task.FromResult(((IEnumerable<IPostingError>)new List<IPostingError>()));
        }
    }
}
