/*
 * Data class for one line of a transaction. It holds an account, amounts in two forms with their
 * VAT parts, and a debit flag. It also keeps optional references to a contra account, a cost
 * center and VAT, each as both an id and a nullable navigation object.
 */
using System;

namespace Obbenix.Core.Data.Model;

public class Posting
{
  public Guid PostingID { get; set; }
  public Guid TransactionFID { get; set; }
  public Guid? InvoiceFID { get; set; }
  public int AccountFID { get; set; }
  /// <summary>
  /// These four nullable references start at -1 rather than null. A new Posting therefore reports
  /// -1 until the value is assigned, and null appears only when set explicitly.
  /// </summary>
  public int? ContraAccountFID { get; set; } = -1;
  public int? CostCenterFID { get; set; } = -1;
  public int PostingTypeFID { get; set; }
  public decimal Amount { get; set; }
  public decimal FcAmount { get; set; }
  public decimal ExchangeRate { get; set; }
  public int? VatFID { get; set; } = -1;
  public decimal VatAmount { get; set; }
  public decimal VatFcAmount { get; set; }
  public decimal VatPercent { get; set; }
  public decimal VatQuote { get; set; }
  public int? VatAccountFID { get; set; } = -1;
  public string Text { get; set; } = string.Empty;
  public string FreeCode { get; set; } = string.Empty;
  public bool IsDebit { get; set; }
  public bool isInclusive { get; set; }
  public bool isInvisible { get; set; }
  public int PostingIndex { get; set; }

  public Vat? Vat { get; set; }
  public Account? Account { get; set; }
  public Account? ContraAccount { get; set; }
  public Account? VatAccount { get; set; }
  public Account? CostCenter { get; set; }
  public Transaction? Transaction { get; set; }
  public Invoice? Invoice { get; set; }
}
