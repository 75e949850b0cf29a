/*
 * Wraps one COAView table row, giving typed access to its CoaFID and Name columns through the base
 * row's filter indexer, and exposes the row's base ID through the ICOAView interface.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


	/// <summary>
  /// remoting object class COAView
  /// </summary>
  [Guid("3549F8B8-20B3-4A84-A0AE-EFADEF21DFDA")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
  public class COAView : TzDataRow
    , ICOAView
  {
	  public COAView()
      : base(TzTable.COAView)
      {
      }

    #region Eigenschaften

    /// <summary>
    /// Primary Key
    /// </summary>
    public int CoaFID
    {
      get { return this[TzCOAViewFilter.CoaFID].IntValue; }
      set { this[TzCOAViewFilter.CoaFID].Value = value; }
    }
    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
      get { return this[TzCOAViewFilter.Name].StringTrimValue; }
      set { this[TzCOAViewFilter.Name].Value = value; }
    }
    #endregion

		#region ICOAView Members

		/// <summary>
		/// Explicit interface member: reads and writes go straight to the base row's ID, so no
		/// separate copy is kept.
		/// </summary>
		int ICOAView.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
