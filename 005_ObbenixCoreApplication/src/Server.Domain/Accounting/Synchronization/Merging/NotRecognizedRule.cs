/*
 * Merge rule that flags a source posting with NotRecognized whenever no target posting was matched
 * to it. It changes no result fields.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class NotRecognizedRule : IMergeRule
    {
        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var errors = new List<IPostingError>();

            if (targetPosting == null)
            {
                errors.Add(new NotRecognized());
            }

            // Returns an empty sequence when a target exists.
            return Task.FromResult(errors.AsEnumerable());
        }
    }
}
