/*
 * One allocation row that links a master cost center to a child by FID with a percentage;
 * ChildCode and ChildName are separate foreign columns, so setting ChildFID does not change them.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("A5140D3E-4C00-4055-8A80-3D615096412E")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class CostCenterMethod
		: TzDataRow
	  , ICostCenterMethod
	{
    public CostCenterMethod() : base(TzTable.CostCenterMethod)
		{
		}

		#region overridden methods

		/// <summary>
		/// With ChildCode "A1" and Percentage 40 the result is "A1: 40%"; the number is formatted
		/// with the current culture.
		/// </summary>
		public override string ToString()
		{
			return ChildCode + ": " + Percentage.ToString() + "%";
		}

		#endregion

    #region set-Methoden

    public int MasterFID
    {
      get { return this[TzCostCenterMethodFilter.MasterFID].IntValue; }
      set { this[TzCostCenterMethodFilter.MasterFID].Value = value; }
    }
    public int ChildFID
    {
      get { return this[TzCostCenterMethodFilter.ChildFID].IntValue; }
      set { this[TzCostCenterMethodFilter.ChildFID].Value = value; }
    }
    public decimal Percentage
    {
      get { return this[TzCostCenterMethodFilter.Percentage].DecimalValue; }
      set { this[TzCostCenterMethodFilter.Percentage].Value = value; }
    }

    #endregion

    #region Getter-Methoden

    /// <summary>
    /// Read and written through the foreign filter rather than the method filter, unlike MasterFID,
    /// ChildFID and Percentage.
    /// </summary>
    public string ChildCode
    {
      get { return this[TzCostCenterMethodFrnFilter.ChildCode].StringValue; }
      set { this[TzCostCenterMethodFrnFilter.ChildCode].Value = value; }
    }
    public string ChildName
    {
      get { return this[TzCostCenterMethodFrnFilter.ChildName].StringValue; }
      set { this[TzCostCenterMethodFrnFilter.ChildName].Value = value; }
    }

    #endregion


		#region ICostCenterMethod Members

		/// <summary>
		/// Maps the interface ID onto the base row's ID.
		/// </summary>
		int ICostCenterMethod.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
