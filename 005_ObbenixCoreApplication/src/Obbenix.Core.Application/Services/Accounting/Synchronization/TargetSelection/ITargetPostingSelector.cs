/*
 * Declares choosing a single target posting for a source posting from a list of candidates,
 * through two lookups, FindExactTargetPosting and FindTargetPosting.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public interface ITargetPostingSelector
    {
        ITargetPosting FindExactTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting);
        ITargetPosting FindTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting);
    }
}
