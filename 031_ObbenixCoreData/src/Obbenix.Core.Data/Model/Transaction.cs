/*
 * Data class for a transaction header with document type, number and dates, status flags, and the
 * Posting lines that point back to it through TransactionFID.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Data.Model;

public class Transaction
{
  public Guid TransactionID { get; set; }
  public int FiscalYearFID { get; set; }
  public int TransactionTypeFID { get; set; }
  public int UserFID { get; set; }
  public int CreatorFID { get; set; }
  public string DocType { get; set; } = string.Empty;
  public int DocNum { get; set; }
  public DateTime DocDate { get; set; }
  public DateTime ModifyDate { get; set; }
  public DateTime CreationDate { get; set; }
  public string BarCode { get; set; } = string.Empty;
  public bool IsConfirmed { get; set; }
  public bool IsDeleted { get; set; }
  public bool HasDocument { get; set; }

  /// <summary>
  /// Postings may be null rather than empty, so check it before iterating.
  /// </summary>
  public ICollection<Posting>? Postings { get; set; }
  public FiscalYear FiscalYear { get; set; }
}
