/*
 * Merge rule that always takes the text from the source posting and reports DifferentText when the
 * text of a target that is not combined differs.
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
    public class TextRule : IMergeRule
    {
        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var errors = new List<IPostingError>();
            resultPosting.Text = sourcePosting.Text;

            if (targetPosting != null && !targetPosting.IsCombined)
            {
                // Trailing whitespace is ignored but case is not, so "Rent " matches "Rent" while
                // "rent" does not. A null text matches only another null.
                if (string.Compare(sourcePosting.Text?.TrimEnd(), targetPosting.Text?.TrimEnd()) != 0)
                {
                    errors.Add(new DifferentText(sourcePosting.Text, targetPosting.Text));
                }
            }

            return Task.FromResult(errors.AsEnumerable());
        }
    }
}
