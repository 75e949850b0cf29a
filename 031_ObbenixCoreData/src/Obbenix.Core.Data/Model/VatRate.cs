/*
 * Links a Vat and a VatPeriod by int id to an account, with a rate, a quote and an input-tax flag.
 */
namespace Obbenix.Core.Data.Model;

public class VatRate
{
  public int vatRateID { get; set; }
  public int vatFID { get; set; }
  public int vatPeriodFID { get; set; }
  public int accountFID { get; set; }
  public bool isInputTax { get; set; }
  public decimal rate { get; set; }
  public decimal quote { get; set; }
}
