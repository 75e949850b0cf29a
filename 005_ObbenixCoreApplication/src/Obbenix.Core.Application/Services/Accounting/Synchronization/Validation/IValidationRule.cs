/*
 * Declares one validation rule over the sync context and the source, target and result postings
 * that returns a sequence of posting errors, unlike IPostingValidator, which returns none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Validation
{
    public interface IValidationRule
    {
        Task<IEnumerable<IPostingError>> Validate(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken);
    }
}
