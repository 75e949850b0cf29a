/*
 * VAT code record. Unlike description, code has no default and stays null until assigned.
 */
namespace Obbenix.Core.Data.Model;

public class Vat
{
  public int vatID { get; set; }
  public int clientFID { get; set; }
  public string code { get; set; }
  public bool isInclusive { get; set; }
  public string description { get; set; } = string.Empty;
}
