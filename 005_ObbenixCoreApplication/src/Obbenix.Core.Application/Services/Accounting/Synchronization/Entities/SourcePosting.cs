/*
 * Posting read from the source side, with its balances, report and remittance data and calculated
 * amounts. SourceFieldsRule copies these into the result posting, and TargetFieldsRule checks
 * CalculatedFcAmount to decide whose amount wins.
 */
using Obbenix.Core.Application.Services.Accounting;
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
    public class SourcePosting : Posting, ISourcePosting
    {
        public Guid? TransactionId { get; set; }
        public bool IsValid { get; set; }
		public decimal? Balance { get; set; }
		public decimal? FcBalance { get; set; }
        public string AdditionalInfo { get; set; }
        public int ReportId { get; set; }
        public string RemittanceInfo { get; set; }
        public bool? IsDebtorPayment { get; set; }
        public decimal? CalculatedAmount { get; set; }
        public decimal? CalculatedFcAmount { get; set; }
        public decimal? CalculatedRate { get; set; }
    }


}
