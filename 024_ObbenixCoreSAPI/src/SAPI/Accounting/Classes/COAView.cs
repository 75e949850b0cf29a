/*
 * Wraps one COAView table row as a COM-visible object whose two properties read and write the
 * row's coaFID and name fields.
 */
using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  [Guid("3549F8B8-20B3-4A84-A0AE-EFADEF21DFDA"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class COAView : TzDataRow, ICOAView
  {

    public COAView()
      : base(TzTable.COAView)
    {
    }

    public int CoaFID
    {
      get
      {
        return this[TzCOAViewFilter.coaFID].IntValue;
      }
      set
      {
        this[TzCOAViewFilter.coaFID].Value = value;
      }
    }

    public string Name
    {
      get
      {
        // Reads through StringTrimValue, while the setter assigns the raw value.
        return this[TzCOAViewFilter.name].StringTrimValue;
      }
      set
      {
        this[TzCOAViewFilter.name].Value = value;
      }
    }
  }
}
