using System;
using IxtaVik;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace DradaVel
{
  /// <summary>
  /// Chart-of-accounts row that owns its tree items, nodes, views and a dictionary of node lists.
  /// All four live outside the row columns.
  /// </summary>
  [Guid("E7C69B9A-02CD-499d-8FB6-77FF2A2C33FC"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class COA : TzDataRow, ICOA
  {
    DataRowList<COATreeView> treeItemList = new DataRowList<COATreeView>();
    DataRowList<COATreeView> nodeList = new DataRowList<COATreeView>();
    Dictionary<int, DataRowList<COATreeView>> dictNodes = new Dictionary<int, DataRowList<COATreeView>>();
    DataRowList<COAView> coaViewList = new DataRowList<COAView>();

    public COA()
      : base(TzTable.COA)
    {
    }
   /// <summary>
    /// Sets all fields as NULL.
    /// </summary>
    public override void Reset()
    {
      // The four collections are fields, not row columns, so Reset clears each one after the base
      // reset.
      base.Reset();
      treeItemList.Clear();
      nodeList.Clear();
      dictNodes.Clear();
      coaViewList.Clear();
    }
    /// <summary>
    /// Returns the name.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }
    /// <summary>
    /// Returns or sets the unique name of the COA.
    /// </summary>
    public string Name
    {
      get
      {
        return this[TzCOAFilter.name].StringTrimValue;
      }
      set
      {
        this[TzCOAFilter.name].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the master attribute.
    /// </summary>
    public bool IsMaster
    {
      get
      {
        return this[TzCOAFilter.isMaster].BooleanValue;
      }
      set
      {
        this[TzCOAFilter.isMaster].Value = value;
      }
    }
    /// <summary>
    /// Returns the list of COATreeView items bound to this COA.
    /// </summary>
    public DataRowList<COATreeView> TreeItems
    {
      get
      {
        return this.treeItemList;
      }
    }
    /// <summary>
    /// Returns the list of COATreeView items bound to this COA.
    /// </summary>
    public DataRowList<COATreeView> Nodes
    {
      get
      {
        return this.nodeList;
      }
    }
    /// <summary>
    /// Returns the list of COAView items bound to this COA.
    /// </summary>
    public DataRowList<COAView> COAViews
    {
      get
      {
        return this.coaViewList;
      }
    }
    /// <summary>
    /// Returns the dictionary of Accounts
    /// </summary>
    public Dictionary<int, DataRowList<COATreeView>> DictNodes
    {
      // Unlike the three lists, this dictionary has no ICOA facade member here. It is the same
      // instance on every call and is emptied by Reset.
      get
      {
        return this.dictNodes;
      }
    }
    #region COM FACADE
    IData ICOA.TreeItems
    {
      get
      {
        return treeItemList;
      }
    }
    IData ICOA.Nodes
    {
      get
      {
        return nodeList;
      }
    }

    IData ICOA.COAViews
    {
      get
      {
        return coaViewList;
      }
    }

    #endregion

  }
}
