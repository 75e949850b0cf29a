/*
 * Extends the base posting with target-side data; unlike the source and result postings, its ids
 * and document number are non-nullable.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
    public interface ITargetPosting : IPosting
    {
        Guid TransactionId { get; set; }
        Guid PostingId { get; set; }
        int DocNum { get; set; }
        bool IsCombined { get; set; }
        bool IsKeyCurrency { get; set; }
    }
}
