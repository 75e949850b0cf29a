/*
 * A COM-visible data row for the COA table that reads and writes its name and master flag through
 * column accessors and holds four in-memory collections of related view rows. Each collection is
 * returned both as a typed DataRowList and, through the explicit ICOA members, as IData, so COM
 * callers get the same list instances. Reset clears the base row state and all four collections
 * together.
 */
namespace DradaVel
{
  using IxtaVik;
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  [Guid ( "E7C69B9A-02CD-499d-8FB6-77FF2A2C33FC" )]
	[ClassInterface ( ClassInterfaceType.None )]
	[ComVisible ( true )]
  public class COA : TzDataRow, ICOA
  {
    private DataRowList<COATreeView> treeItemList    = new DataRowList<COATreeView> ();
    private DataRowList<COATreeView> nodeList        = new DataRowList<COATreeView> ();
    /// <summary>
    /// Keyed by an int. DictNodes returns this live dictionary, so entries added by callers land
    /// here directly, and Reset empties it.
    /// </summary>
    private Dictionary<int, DataRowList<COATreeView>> dictNodes = new Dictionary<int, DataRowList<COATreeView>> ();
    private DataRowList<COAView>     coaViewList     = new DataRowList<COAView> ();

    public COA()
      : base(TzTable.TADC_TABLE_COA)
    {
    }

    public override void Reset()
    {
      // The base row is reset first, then every child collection is cleared, so a reused row keeps
      // no stale child rows from its previous data.
      base.Reset();
      this.treeItemList.Clear();
      this.nodeList.Clear();
      this.dictNodes.Clear();
      this.coaViewList.Clear();
    }

    /// <summary>
    /// Überschreibt ToString.
    /// </summary>
    /// <returns>Der Name.</returns>
    public override string ToString()
    {
      // Returns the trimmed Name, so lists that show the object display its name.
      return this.Name;
    }
    /// <summary>
    /// Name.
    /// </summary>
    public string Name
    {
      get { return this[TzCOAFilter.TADC_COA_NAME].StringTrimValue; }
      set { this[TzCOAFilter.TADC_COA_NAME].Value = value; }
    }
    /// <summary>
    /// IsMaster.
    /// </summary>
    public bool IsMaster
    {
      get { return this[TzCOAFilter.TADC_COA_ISMASTER].BooleanValue; }
      set { this[TzCOAFilter.TADC_COA_ISMASTER].Value = value; }
    }

    /// <summary>
    /// Die Trutturblattelemente.
    /// </summary>
    public DataRowList<COATreeView> TreeItems
    {
      get { return this.treeItemList; }
    }
    /// <summary>
    /// Die Knoten
    /// </summary>
    public DataRowList<COATreeView> Nodes
    {
      get { return this.nodeList; }
    }

    public DataRowList<COAView> COAViews
    {
      get { return this.coaViewList; }
    }



    /// <summary>
    /// Returns the same list object as TreeItems, typed as IData for COM callers.
    /// </summary>
    IData ICOA.TreeItems
    {
      get { return this.treeItemList; }
    }

    IData ICOA.Nodes
    {
      get { return this.nodeList; }
    }

    IData ICOA.COAViews
    {
      get { return this.coaViewList; }
    }

    /// <summary>
    /// Gets the dictionary nodes.
    /// </summary>
    /// <value>The dictionary nodes.</value>
    public Dictionary<int, DataRowList<COATreeView>> DictNodes
    {
      get { return dictNodes; }
    }

    #region IObbenixData Members

    int ICOA.ID
    {
      get
      {
        // Forwards to the inherited ID, so COM clients read and write the same key.
        return this.ID;
      }
      set
      {
        this.ID = value;
      }
    }
    #endregion
  }
}
