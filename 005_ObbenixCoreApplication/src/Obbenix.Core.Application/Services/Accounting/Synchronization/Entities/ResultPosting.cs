/*
 * Outcome of merging a source posting with a target posting. ResultPostingFactory creates it, and
 * its merge rules fill it in. It carries the source fields, the target identifiers (PostingId,
 * DocNum, TransactionId) and the PostingErrors the rules collect. These identifiers are nullable
 * because a merge may have no target.
 */
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
	public class ResultPosting : Posting, IResultPosting, ISourcePosting
	{
		public Guid? TransactionId { get; set; }
		public Guid? PostingId { get; set; }
		public int? DocNum { get; set; }
		public decimal? Balance { get; set; }
		public decimal? FcBalance { get; set; }
		public IPostingError[] PostingErrors { get; set; }
		public bool IsValid { get; set; }
		public string AdditionalInfo { get; set; }
		public int ReportId { get; set; }
		public string RemittanceInfo { get; set; }
		public bool? IsDebtorPayment { get; set; }
		public decimal? CalculatedAmount { get; set; }
		public decimal? CalculatedFcAmount { get; set; }
		public decimal? CalculatedRate { get; set; }
	}
}
