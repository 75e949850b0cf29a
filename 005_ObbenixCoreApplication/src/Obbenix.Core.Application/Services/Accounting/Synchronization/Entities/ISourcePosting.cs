/*
 * Extends the base posting with source-side data: an optional transaction id, a validity flag,
 * running balances, extra and remittance text, and the integer id of its report.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
    public interface ISourcePosting : IPosting
    {
        Guid? TransactionId { get; set; }
        bool IsValid { get; set; }
        decimal? Balance { get; set; }
        decimal? FcBalance { get; set; }
        string AdditionalInfo { get; set; }
        int ReportId { get; set; }
        string RemittanceInfo { get; set; }

        /// <summary>
        /// Optional figures kept beside the base Amount, FcAmount and ExchangeRate.
        /// </summary>
        bool? IsDebtorPayment { get; set; }
        decimal? CalculatedAmount { get; set; }
        decimal? CalculatedFcAmount { get; set; }
        decimal? CalculatedRate { get; set; }
    }
}
