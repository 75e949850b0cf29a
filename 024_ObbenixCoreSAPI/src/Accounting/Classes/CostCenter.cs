using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  /// <summary>
  /// COM class with a fixed CLSID, so changing the Guid breaks existing registrations. With
  /// ClassInterfaceType.None, COM clients reach the object only through ICostCenter, hence the
  /// explicit facade members.
  /// </summary>
  [Guid("F00F84F0-D13B-4868-9DBE-8456A5473CDB"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class CostCenter : TzDataRow, ICostCenter
  {
    ICostCenter _group;
    ICostCenter _parent;
    DataRowList<CostCenter> _items;

    /// <summary>
    /// Requires a CostCenter row. For any other row type the as-cast yields null and reading Name
    /// throws NullReferenceException.
    /// </summary>
    public static string NameStrMethod(TzDataRow row)
    {
      return (row as CostCenter).Name;
    }

    /// <summary>
    /// Same precondition as NameStrMethod: row must be a CostCenter, or reading Code throws.
    /// </summary>
    public static string CodeStrMethod(TzDataRow row)
    {
      return (row as CostCenter).Code;
    }

    public CostCenter()
      :
      base(TzTable.CostCenter)
    {
    }
    public override string ToString()
    {
      // A ToStringMethod set on the row overrides the default text. Without one, Code "100" and
      // Name "Sales" give "100 - Sales".
      if (ToStringMethod == null)
        return this.Code + " - " + this.Name;
      else
        return ToStringMethod(this);
    }
    DataRowList<CostCenterMethod> methodList = new DataRowList<CostCenterMethod>();

    /// <summary>
    /// Sets all fields as NULL.
    /// </summary>
    public override void Reset()
    {
      // The Methods list is held outside the row columns, so it is emptied here as well.
      base.Reset();
      methodList.Clear();
    }
    /// <summary>
    /// Returns or sets the unique code of the CostCenter.
    /// </summary>
    public string Code
    {
      get
      {
        return this[TzCostCenterFilter.code].StringValue;
      }
      set
      {
        this[TzCostCenterFilter.code].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique name of the CostCenter.
    /// </summary>
    public string Name
    {
      get
      {
        return this[TzCostCenterFilter.name].StringValue;
      }
      set
      {
        this[TzCostCenterFilter.name].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets comment about the CostCenter.
    /// </summary>
    public string Comment
    {
      get
      {
        return this[TzCostCenterFilter.comment].StringValue;
      }
      set
      {
        this[TzCostCenterFilter.comment].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the inactive attribute of the CostCenter.
    /// </summary>
    public bool IsInactive
    {
      get
      {
        return this[TzCostCenterFilter.isInactive].BooleanValue;
      }
      set
      {
        this[TzCostCenterFilter.isInactive].Value = value;
      }
    }

    /// <summary>
    /// Returns or sets the console/method attribute of the CostCenter.
    /// </summary>
    public bool IsMethod
    {
      get
      {
        return this[TzCostCenterFrnFilter.isMethod].BooleanValue;
      }
      set
      {
        this[TzCostCenterFrnFilter.isMethod].Value = value;
      }
    }

    /// <summary>
    /// Returns or sets the project attribute of the CostCenter.
    /// </summary>
    public bool IsProject
    {
      get
      {
        return this[TzCostCenterFilter.isProject].BooleanValue;
      }
      set
      {
        this[TzCostCenterFilter.isProject].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the group attribute of the CostCenter.
    /// </summary>
    public bool IsGroup
    {
      get
      {
        return this[TzCostCenterFilter.isGroup].BooleanValue;
      }
      set
      {
        this[TzCostCenterFilter.isGroup].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the start date of the CostCenter.
    /// </summary>
    public DateTime StartDate
    {
      get
      {
        return this[TzCostCenterFilter.startDate].DateValue;
      }
      set
      {
        this[TzCostCenterFilter.startDate].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the end date of the CostCenter.
    /// </summary>
    public DateTime EndDate
    {
      get
      {
        return this[TzCostCenterFilter.endDate].DateValue;
      }
      set
      {
        this[TzCostCenterFilter.endDate].Value = value;
      }
    }
    /// <summary>
    /// Returns the content of the CostCenterMethod list.
    /// </summary>
    public DataRowList<CostCenterMethod> Methods
    {
      get
      {
        return this.methodList;
      }
    }
    /// <summary>
    /// Returns the ID of the group level CC. Returns 0 if has no group.
    /// </summary>
    public int GroupID
    {
      get
      {
        return this[TzCostCenterFilter.groupFID].IntValue;
      }
      set
      {
        this[TzCostCenterFilter.groupFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets object of the group level CC.
    /// </summary>
    public ICostCenter Group
    {
      get
      {
        return _group;
      }
      set
      {
        // Keeps the cached object and the GroupID column in step; null stores 0, the "no group"
        // value. Setting GroupID directly leaves this cached object untouched.
        _group = value;
        this.GroupID = value == null ? 0 : value.ID;
      }
    }
    /// <summary>
    /// Returns the ID of the parent level CC. Returns 0 if has no parent.
    /// </summary>
    public int ParentID
    {
      get
      {
        return this[TzCostCenterFilter.parentFID].IntValue;
      }
      set
      {
        this[TzCostCenterFilter.parentFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets object of the parent level CC.
    /// </summary>
    public ICostCenter Parent
    {
      get
      {
        return _parent;
      }
      set
      {
        // Same pairing as Group: null stores ParentID 0, and writing ParentID directly does not
        // update this object.
        _parent = value;
        ParentID = value == null ? 0 : value.ID;
      }
    }
    /// <summary>
    /// Null until assigned from inside the assembly; nothing in this class creates the list.
    /// </summary>
    public DataRowList<CostCenter> Items
    {
      get
      {
        return _items;
      }
      internal set
      {
        _items = value;
      }
    }

    #region COM FACADE
    IData ICostCenter.Methods
    {
      get
      {
        return this.methodList;
      }
    }
    /// <summary>
    /// Returns null to COM clients while Items has not been assigned.
    /// </summary>
    IData ICostCenter.Items
    {
      get
      {
        return this._items;
      }
    }
    #endregion
  }
}
