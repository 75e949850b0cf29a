/*
 * Declares picking the matching target posting for a source posting from a list of candidates.
 */
using System.Collections.Generic;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    public interface ITargetPostingSelector
    {
        ITargetPosting FindTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting);
    }
}
