/*
 * Source-side transaction that holds CamtPosting items plus its own identifiers, value date, fee
 * and text fields. TransactionReconciliator matches it against DbTransaction items.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public class CamtTransaction : Transaction<CamtPosting>
{
    public string UniqueId { get; set; }
    public int CamtReportId { get; set; }
    public string AccountNumber { get; set; }
    public DateTime ValueDate { get; set; }
    public string Info { get; set; }
    public decimal Fee { get; set; }
    public string Text { get; set; }
    public bool IsDebtorPayment { get; set; }
    public string BankTransactionCode { get; set; }
    public string RawId { get; set; }
}
