/*
 * Declares asynchronously building a result posting from a source posting and a target posting
 * within a SyncContext, cancellable by token.
 */
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using System.Threading.Tasks;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public interface IResultPostingFactory
    {
        Task<IResultPosting> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting,
            ITargetPosting targetPosting, CancellationToken cancellationToken);
    }
}
