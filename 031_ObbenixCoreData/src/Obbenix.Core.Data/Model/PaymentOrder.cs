/*
 * Four plain data classes form a chain of Guid-linked records. An invoice entry points to a
 * transaction, the transaction points to a detail, the detail points to an order, and the order
 * points to a fiscal year. Each child keeps both the parent's Guid and the parent object. No
 * parent holds a list of its children, so navigation runs only upward. The order, detail and
 * transaction each have their own integer State and nullable BankMessage.
 */
using System;

namespace Obbenix.Core.Data.Model;

public class PaymentOrder
{
  public Guid PaymentOrderID { get; set; }
  public int FiscalYearFID { get; set; }
  public int UserFID { get; set; }
  public DateTime CreationDate { get; set; }
  public DateTime SendDate { get; set; }
  public int OrderNum { get; set; }
  public int OrderType { get; set; }
  public int State { get; set; }
  public string? Text { get; set; }
  public string? OrderSettings { get; set; }
  public string? BankMessage { get; set; }
  public FiscalYear FiscalYear { get; set; }
}

public class PaymentOrderDetail
{
  public Guid PaymentOrderDetailID { get; set; }
  public Guid PaymentOrderFID { get; set; }
  public Guid PaymentRunFID { get; set; }
  public int PaymentNum { get; set; }
  public int State { get; set; }
  public string? BankMessage { get; set; }
  public PaymentOrder PaymentOrder { get; set; }
}

public class PaymentOrderInvoice
{
  public Guid PaymentOrderInvoiceID { get; set; }
  public Guid PaymentOrderTransactionFID { get; set; }
  public Guid InvoiceFID { get; set; }
  public PaymentOrderTransaction PaymentOrderTransaction { get; set; }
}

public class PaymentOrderTransaction
{
  public Guid PaymentOrderTransactionID { get; set; }
  public Guid PaymentOrderDetailFID { get; set; }
  public int TransactionNum { get; set; }
  public int State { get; set; }
  public string? BankMessage { get; set; }
  public PaymentOrderDetail PaymentOrderDetail { get; set; }
}
