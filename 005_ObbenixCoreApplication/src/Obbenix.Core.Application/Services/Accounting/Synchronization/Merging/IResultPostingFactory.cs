/*
 * Declares producing one result posting asynchronously from a source posting and a target posting
 * within a sync context.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
    public interface IResultPostingFactory
    {
        Task<IResultPosting> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, CancellationToken cancellationToken);
    }
}
