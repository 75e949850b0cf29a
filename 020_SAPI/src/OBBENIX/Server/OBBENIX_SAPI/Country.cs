/*
 * Wraps one country row with Code and Name columns, shows it as "Code - Name" (for example "AT -
 * Austria"), and exposes the base row's ID through ICountry.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("3805D50C-AD01-48a2-8ABD-F9D56AD3BD7A")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
  public class Country : TzDataRow
    , ICountry
    {
    public Country() : base(TzTable.Country)
    {
    }

    public override string ToString()
    {
      return Code + " - " + Name;
    }


    #region Eigenschaften

    public string Code
    {
      get { return this[TzCountryFilter.Code].StringValue; }
      set { this[TzCountryFilter.Code].Value = value; }
    }
    public string Name
    {
      get { return this[TzCountryFilter.Name].StringValue; }
      set { this[TzCountryFilter.Name].Value = value; }
    }
    #endregion
		#region ICountry Members

		/// <summary>
		/// Both accessors pass straight through to base.ID, so the interface and the row share one
		/// key.
		/// </summary>
		int ICountry.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
