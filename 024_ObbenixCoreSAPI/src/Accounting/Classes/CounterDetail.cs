using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  [Guid("B9098A64-2A73-4DF3-9793-42B7F0E3311D"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class CounterDetail : TzDataRow, ICounterDetail
  {
    ICOATreeView innerItem;

    public CounterDetail()
      :
      base(TzTable.CounterDetail)
    {
    }
    /// <summary>
    /// Returns the unique counter reference of the CounterDetail.
    /// </summary>
    public int CounterID
    {
      // No setter: this class never writes the counter or the COATreeView reference.
      get
      {
        return this[TzCounterDetailFilter.counterFID].IntValue;
      }
    }
    /// <summary>
    /// Returns the unique COATreeView reference of the CounterDetail.
    /// </summary>
    public int CoaTreeViewID
    {
      get
      {
        return this[TzCounterDetailFilter.coaTreeViewFID].IntValue;
      }
    }
    /// <summary>
    /// Returns or sets the unique COATreeView object of the CounterDetail.
    /// </summary>
    public ICOATreeView COAItem
    {
      // A plain field, independent of CoaTreeViewID. Assigning an object here does not change the
      // stored ID, so the two can point at different items.
      get
      {
        return innerItem;
      }
      set
      {
        innerItem = value;
      }
    }

    /// <summary>
    /// Returns or sets the on/off state of the funcion called by this module.
    /// </summary>
    public bool State
    {
      get
      {
        return this[TzCounterDetailFilter.state].BooleanValue;
      }
      set
      {
        this[TzCounterDetailFilter.state].Value = value;
      }
    }
  }
}
