/*
 * Kinds of data view export; Usual is 0 and is therefore the default.
 */
namespace PelvaTor 
{
  public enum DataViewExportType
  {
    Usual,
    Party,
    VAT,
    Transaction
  }
}
