/*
 * Plain data class for a payment: integer references, two amounts, a rate and free text. Text
 * starts empty rather than null.
 */
using System;

namespace Obbenix.Core.Data.Model;

public class Payment
{
  public Guid PaymentID { get; set; }
  public int AccountFID { get; set; }
  public int PersonRoleFID { get; set; }
  public int PartyFID { get; set; }
  public int PaymentTransactionTypeFID { get; set; }
  public decimal Amount { get; set; }
  public decimal FcAmount { get; set; }
  public decimal PaymentRate { get; set; }
  public string Text { get; set; } = string.Empty;
}
