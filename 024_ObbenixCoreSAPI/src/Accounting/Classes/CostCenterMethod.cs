using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  /// <summary>
  /// Links a master cost center (MasterFID) to a child cost center (ChildFID) with a percentage.
  /// COM clients use it only through ICostCenterMethod.
  /// </summary>
  [Guid("A5140D3E-4C00-4055-8A80-3D615096412E"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class CostCenterMethod : TzDataRow, ICostCenterMethod
  {
    public CostCenterMethod()
      :
      base(TzTable.CostCenterMethod)
    {
    }

    public override string ToString()
    {
      // Percentage is formatted with the current culture. Child code "200" with 25.5 gives "200:
      // 25.5%" or "200: 25,5%".
      return this.ChildCode + ": " + this.Percentage.ToString() + "%";
    }

    /// <summary>
    /// Returns or sets the ID of the marked method account CostCenter.
    /// </summary>
    public int MasterFID
    {
      get
      {
        return this[TzCostCenterMethodFilter.costCenterMasterFID].IntValue;
      }
      set
      {
        this[TzCostCenterMethodFilter.costCenterMasterFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the ID of the marked child CostCenter.
    /// </summary>
    public int ChildFID
    {
      get
      {
        return this[TzCostCenterMethodFilter.costCenterChildFID].IntValue;
      }
      set
      {
        this[TzCostCenterMethodFilter.costCenterChildFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the discount percentage.
    /// </summary>
    public decimal Percentage
    {
      get
      {
        return this[TzCostCenterMethodFilter.percentage].DecimalValue;
      }
      set
      {
        this[TzCostCenterMethodFilter.percentage].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique code of the child CostCenter.
    /// </summary>
    public string ChildCode
    {
      get
      {
        // Comes from TzCostCenterMethodFrnFilter rather than the filter holding ChildFID. This
        // class never syncs the two, so setting ChildFID leaves ChildCode as it was.
        return this[TzCostCenterMethodFrnFilter.costCenterChildCode].StringValue;
      }
      set
      {
        this[TzCostCenterMethodFrnFilter.costCenterChildCode].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique name of the child CostCenter.
    /// </summary>
    public string ChildName
    {
      get
      {
        return this[TzCostCenterMethodFrnFilter.costCenterChildName].StringValue;
      }
      set
      {
        this[TzCostCenterMethodFrnFilter.costCenterChildName].Value = value;
      }
    }
  }
}
