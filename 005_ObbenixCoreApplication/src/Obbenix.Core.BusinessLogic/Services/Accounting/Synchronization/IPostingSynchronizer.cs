/*
 * Declares synchronizing source postings against target postings for one money account code, with
 * an option named autoResolveVat, returning result postings asynchronously.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization
{
    public interface IPostingSynchronizer
    {
        Task<IEnumerable<IResultPosting>> Synchronize(string moneyAccountCode, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings, IEnumerable<ITargetPosting> targetPostings, CancellationToken cancellationToken);
    }
}
