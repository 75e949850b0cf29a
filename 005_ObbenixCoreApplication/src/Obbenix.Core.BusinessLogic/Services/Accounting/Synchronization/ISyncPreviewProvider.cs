/*
 * Declares producing preview result postings for source postings on one money account code, with
 * an autoResolveVat option, asynchronously and cancellably.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization
{
    public interface ISyncPreviewProvider
    {
        Task<IEnumerable<IResultPosting>> GetSyncPreview(string moneyAccountCode, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings, CancellationToken cancellationToken);
    }
}
