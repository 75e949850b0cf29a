using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  [Guid("3805D50C-AD01-48a2-8ABD-F9D56AD3BD7A"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class Country : TzDataRow, ICountry
  {
    public Country()
      : base(TzTable.Country)
    {
    }
    public override string ToString()
    {
      // Code "DE" and Name "Germany" give "DE - Germany". A missing code still leaves the " - "
      // separator in the text.
      return this.Code + " - " + this.Name;
    }
    /// <summary>
    /// Returns or sets the code of the Country.
    /// </summary>
    public string Code
    {
      get
      {
        return this[TzCountryFilter.code].StringValue;
      }
      set
      {
        this[TzCountryFilter.code].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the name of the Country.
    /// </summary>
    public string Name
    {
      get
      {
        return this[TzCountryFilter.name].StringValue;
      }
      set
      {
        this[TzCountryFilter.name].Value = value;
      }
    }
  }
}
