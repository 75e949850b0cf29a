/*
 * Database-side transaction that holds DbPosting items, with document number, role and reference
 * data.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public class DbTransaction : Transaction<DbPosting>
{
    public Guid TransactionID { get; set; }
    public int TransactionType { get; set; }
    public int PaymentTransactionType { get; set; }
    public int PersonRole { get; set; }
    public string DocNum { get; set; }
    public bool? IsKeyCurrency { get; set; }
    /// <summary>
    /// Starts as an empty array, so it is null only if explicitly set to null.
    /// </summary>
    public string[] ReferenceNumbers { get; set; } = Array.Empty<string>();

    public bool HasFcInvoices { get; set; }
    public string RawId { get; set; }
}
