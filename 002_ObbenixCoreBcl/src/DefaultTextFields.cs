/*
 * Supplies a fresh array of the three default text fields on every read.
 */
using ZALVILIX;

namespace SelviRel;

public static class DefaultTextFields
{
  public static TextField[] TextFields
  {
    get
    {
      return new TextField[]
      {
        TextField.PartyName,
        TextField.RemittanceInfo,
        TextField.ReferenceNumber
      };
    }
  }
}
