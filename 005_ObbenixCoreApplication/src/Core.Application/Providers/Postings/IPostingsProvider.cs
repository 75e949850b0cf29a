/*
 * Contract for reading posting DTOs in three ways: by account code within a date range with an
 * option for confirmed postings only, by date range and account code, and by transaction Guid. A
 * fourth method returns at most maxCount posting texts for a contra account code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DTO = Obbenix.Core.Application.Providers.Postings.DTO;

namespace Obbenix.Core.Application.Providers.Postings
{
    public interface IPostingsProvider
    {
        Task<IEnumerable<DTO.Posting>> GetPostings(string accountCode, DateTime dateFrom, DateTime dateUntil, bool onlyConfirmed, CancellationToken cancellationToken);

        Task<IEnumerable<DTO.PostingText>> GetPostingsText(string contraAccountCode, int maxCount, CancellationToken cancellationToken);

        Task<IEnumerable<DTO.Posting>> GetPostingsByDatesAndAccountCode(DateTime dateFrom, DateTime dateUntil, string accountCode, CancellationToken cancellationToken);

        Task<IEnumerable<DTO.Posting>> GetByTransactionId(Guid id, CancellationToken cancellationToken);
    }
}
