/*
 * Merge rule that copies DocNum, PostingId and TransactionId from the matched target posting onto
 * the result, and never reports errors.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class TargetFieldsRule : IMergeRule
    {
        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            // With no target these fields stay null on the result.
            if (targetPosting != null)
            {
                resultPosting.DocNum = targetPosting.DocNum;
                resultPosting.PostingId = targetPosting.PostingId;
                resultPosting.TransactionId = targetPosting.TransactionId;
            }

            return Task.FromResult(new IPostingError[] { }.AsEnumerable());
        }
    }
}
