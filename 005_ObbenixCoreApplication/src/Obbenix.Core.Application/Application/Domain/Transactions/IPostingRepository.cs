/*
 * Declares async reads of Posting records by account code and date range, or by a transaction
 * Guid. It also declares a read of posting texts for a contra account, limited by a count.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Obbenix.Core.Server.Domain.Transactions.DTO;

namespace Obbenix.Core.Server.Domain.Transactions
{
    public interface IPostingRepository
    {
        Task<IEnumerable<Posting>> GetPostings(string accountCode, DateTime dateFrom, DateTime dateUntil, bool onlyConfirmed, CancellationToken cancellationToken);

        Task<IEnumerable<PostingText>> GetPostingsText(string contraAccountCode,int maxCount, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same kind of filters as GetPostings but in a different order, and has no
        /// confirmed-only flag.
        /// </summary>
        Task<IEnumerable<Posting>> GetTransactionByDatesAndAccountCode(DateTime dateFrom, DateTime dateUntil, string accountCode, CancellationToken cancellationToken);

        Task<IEnumerable<Posting>> GetByTransactionId(Guid id, CancellationToken cancellationToken);
    }
}
