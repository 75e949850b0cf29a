/*
 * Extends the source posting with an optional posting id, an optional document number and an array
 * of posting errors.
 */
using System;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
    public interface IResultPosting : ISourcePosting, IPosting
    {
        Guid? PostingId { get; set; }
        int? DocNum { get; set; }
        IPostingError[] PostingErrors { get; set; }
    }
}
