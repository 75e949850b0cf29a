/*
 * Database-side posting linked by GUID to a transaction and an invoice.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public class DbPosting : Posting
{
    public Guid TransactionFID { get; set; }
    public Guid InvoiceFID { get; set; }
    public int TransactionType { get; set; }
    /// <summary>
    /// Defaults to true, so PostingComparer compares Amount, not AmountFc, unless this is cleared.
    /// </summary>
    public bool IsKeyCurrency { get; set; } = true;
    public bool IsInvoiceKeyCurrency { get; set; } = true;
}
