/*
 * Extends a source posting with optional transaction, posting and document identifiers and the
 * posting errors attached to it.
 */
using System;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities
{
    public interface IResultPosting: ISourcePosting
    {
        Guid? TransactionId { get; set; }
        Guid? PostingId { get; set; }
        int? DocNum { get; set; }
        IPostingError[] PostingErrors { get; set; }
    }
}
