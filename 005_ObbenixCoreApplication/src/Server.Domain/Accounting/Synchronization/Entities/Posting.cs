/*
 * Defines the posting shapes the synchronization merge works with. An abstract base carries the
 * shared date, account, VAT, text, direction, amount and currency fields, and three subclasses
 * build on it. SourcePosting adds validity and stated balances. TargetPosting adds the identifiers
 * and IsCombined flag of an existing posting. ResultPosting, which the merge rules fill field by
 * field, carries nullable identifiers and the collected PostingErrors.
 */
using System;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities
{
    public abstract class Posting : IPosting
    {
        public DateTime Date { get; set; }
        public string AccountCode { get; set; }
        public string VatCode { get; set; }
        public string Text { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public decimal? FcAmount { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string CurrencyCode { get; set; }
    }

    public class ResultPosting : Posting, IResultPosting
    {
        /// <summary>
        /// These are nullable because TargetFieldsRule copies them only when a target posting
        /// exists.
        /// </summary>
        public Guid? TransactionId { get; set; }
        public Guid? PostingId { get; set; }
        public int? DocNum { get; set; }
        public decimal? Balance { get; set; }
        public decimal? FcBalance { get; set; }
        public Common.DTO.Accounting.Syncronization.IPostingError[] PostingErrors { get; set; }
        public bool IsValid { get; set; }
    }

    public class SourcePosting : Posting, ISourcePosting
    {
        public bool IsValid { get; set; }
        public decimal? Balance { get; set; }
        public decimal? FcBalance { get; set; }
    }

    public class TargetPosting : Posting, ITargetPosting
    {
        public Guid TransactionId { get; set; }
        public Guid PostingId { get; set; }
        public int DocNum { get; set; }
        public bool IsCombined { get; set; }
    }
}
