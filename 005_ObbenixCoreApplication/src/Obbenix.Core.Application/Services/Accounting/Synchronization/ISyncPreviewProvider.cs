/*
 * Declares a preview of synchronization results built from source postings alone, taking the same
 * money account and auto-resolve flags as IPostingSynchronizer but no target postings.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization
{
    public interface ISyncPreviewProvider
    {
        Task<IEnumerable<IResultPosting>> GetSyncPreview(string moneyAccountCode, bool autoResolveAccount, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings, CancellationToken cancellationToken);
    }
}
