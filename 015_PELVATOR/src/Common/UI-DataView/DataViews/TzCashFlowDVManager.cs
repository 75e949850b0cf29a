/*
 * Backs a read-only cash-flow data view built around one formulas tree. The constructor stores the
 * tree id and the tree object. GetQuery sends the id in a one-row "FRTreeView" table, and
 * FillSchema hands the returned schema to the tree. Dispose resets the id to -1, so later GetQuery
 * calls return null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  #region DATAVIEW METHODS

  public class TzCashFlowDVManager: TzDataViewManager
  {
    #region FIELDS

    private TzFCRFormulasTree tree;
    /// <summary>
    /// -1 means no tree is selected; GetQuery checks for it.
    /// </summary>
    private int frTreeID = -1;

    #endregion

    #region CONSTRUCTORS

    public TzCashFlowDVManager(int frTreeID, TzFCRFormulasTree tree) : base(null, TzDataViewEnum.CashFlowDataView, TzDataViewMode.dvmView, TzDVStateEnum.dvsNonCashflow, false, true, false)
    {
      this.frTreeID = frTreeID;
      this.tree = tree;

      // Turns off the base class's client-change and fiscal-year-change handling for this view.
      this.withClientChanged = false;
      this.withFYChanged = false;
    }

    #endregion

    #region IMPLEMENTATION

    /// <summary>Returns the filled query to get the data for the data view</summary>
    /// <returns>result query</returns>
    public override TzQuery GetQuery()
    {
      if (this.frTreeID == -1)
      {
        // With no tree id, no query is built and null is returned.
        return null;
      }

      TzQuery tzQuery = new TzQuery(TzCommand.cmdDV_CashFlowDataView);
      DataTable dataTableInner = tzQuery.DS.Tables.Add("FRTreeView");
      dataTableInner.Columns.Add("frTreeFID", Type.GetType("System.Int32"));
      dataTableInner.Rows.Add(new object[]
      {
        this.frTreeID
      });

      return tzQuery;
    }

    public override void FillSchema(DataSet ds)
    {
      base.FillSchema(ds);

      if (this.tree != null)
      {
        // The tree fills itself from the schema result; with no tree supplied this step is
        // skipped.
        this.tree.FillTree(ds);
      }
    }

    protected override void Dispose(bool disposing)
    {
      this.frTreeID = -1;
      this.tree = null;
      base.Dispose(disposing);
    }

    #endregion
  }

  #endregion
}
