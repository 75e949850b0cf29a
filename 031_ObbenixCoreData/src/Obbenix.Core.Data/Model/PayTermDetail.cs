/*
 * Plain data class that pairs a discount with a day count and links back to a PayTerm object.
 */
namespace Obbenix.Core.Data.Model;

public class PayTermDetail
{
  public int PayTermDetailID { get; set; }
  public int PayTermFID { get; set; }
  public decimal Discount { get; set; }
  public int WithinDays { get; set; }
  public PayTerm PayTerm { get; set; }
}
