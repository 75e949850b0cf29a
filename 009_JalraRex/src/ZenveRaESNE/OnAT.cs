/*
 * Builds report input for chart-of-accounts grid columns, renumbers those columns in the database,
 * lists dashboard reports and copies account balances into a tree-view table. GetCOAStringBuilder
 * resolves fiscal dates, loads the current client row and flattens every grid column into one
 * filter row numbered from 1. GetColumnName produces amount column names with the same numbering.
 * SetCOAGridColumnOrder shifts the other columns around the requested slot before it stores the
 * new order. AddItem walks an item tree recursively and fills each matching row at most once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BizBus.Messaging;
using IxtaVik;

namespace JalraRex
{
  internal partial class OnAT : SQLTransaction
  {
    #region Methods (1) 


    #region Methods (19) 

    /// <summary>
    /// The builder is assigned before any early return, so callers always receive an object, but
    /// its DS is set only on success; the first non-Ok error is returned as is.
    /// </summary>
    private static TzCommandError GetCOAStringBuilder(TzNetClient TZ_CI, TzDataTable dtCOAGridColumns, 
      out TzDSStringBuilder stringBuilder)
    {
      TzCommandError lastError = TzCommandError.Ok;
      stringBuilder = new TzCOAAmountDSStringBuilder();

      // The initial values only satisfy the ref parameters; if the lookup fails, the method
      // returns before using them.
      DateTime fiscalDateFrom = DateTime.Now, fiscalDateUntil = DateTime.Now;
      lastError = GetDates(TZ_CI, ref fiscalDateFrom, ref fiscalDateUntil, TZ_CI.FiscalYearID);
      if (lastError != TzCommandError.Ok)
        return lastError;

      DateTime fiscalDateFromPy = DateTime.Now, fiscalDateUntilPy = DateTime.Now;
      // A failed lookup for the previous fiscal year also aborts the whole build.
      lastError = GetDates(TZ_CI, ref fiscalDateFromPy, ref fiscalDateUntilPy, TZ_CI.PreviousFiscalYearID);
      if (lastError != TzCommandError.Ok)
        return lastError;

      DataTable dtClient = null;
      TzDBManager DBMan = new TzDBManager(TZ_CI);

      DBMan.Table = TzTable.Clients;
      DBMan.SelFlt = DBMan.SelFlt.All;
      // XOR removes each listed join flag from the All set; because XOR toggles, a flag listed
      // twice would be switched back on.
      DBMan.FrnFlt = (DBMan.FrnFlt.All ^ TzClientFrnFilter.ClientFirstDay ^ TzClientFrnFilter.ClientFirstWeek
                      ^ TzClientFrnFilter.ClientFirstMonth ^ TzClientFrnFilter.FiscalYearFID
                      ^ TzClientFrnFilter.VatPeriodFID ^ TzClientFrnFilter.LanguageFID);
      DBMan.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, TZ_CI.ClientID);

      lastError = DBMan.dbSelect(out dtClient);
      if (lastError != TzCommandError.Ok)
        return lastError;

      // The report addresses the client table by this name.
      dtClient.TableName = "CurrentClient";

      DataTable dtFilter = new DataTable("ReportFilter");
      // Holds every column's dates and name in a single row, with one numbered group of fields per
      // grid column.
      dtFilter.Rows.Add(dtFilter.NewRow());

      // Runs before the loop so that the loop copies the resolved dates.
      FillCOAColumnDateByJoker(dtCOAGridColumns, fiscalDateFrom, fiscalDateUntil);

      foreach (TzDataRow drCOADate in dtCOAGridColumns.Rows)
      {
        // IndexOf is 0-based, so the third row yields dateFrom3, dateUntil3 and columnName3, which
        // matches amount3 from GetColumnName.
        int nIndex = dtCOAGridColumns.Rows.IndexOf(drCOADate) + 1;

        dtFilter.Columns.Add("dateFrom" + nIndex, typeof(DateTime));
        dtFilter.Rows[0]["dateFrom" + nIndex] = drCOADate[TzCOAGridColumnFilter.DateFrom].DateValue;

        dtFilter.Columns.Add("dateUntil" + nIndex, typeof(DateTime));
        dtFilter.Rows[0]["dateUntil" + nIndex] = drCOADate[TzCOAGridColumnFilter.DateUntil].DateValue;

        dtFilter.Columns.Add("columnName" + nIndex, typeof(string));
        dtFilter.Rows[0]["columnName" + nIndex] = drCOADate[TzCOAGridColumnFilter.ColumnName].StringTrimValue;
      }

      DataSet dsCOA = new DataSet();
      dsCOA.Tables.Add(dtClient);
      dsCOA.Tables.Add(dtFilter);

      stringBuilder.DS = dsCOA;

      return TzCommandError.Ok;
    }

    private static string GetColumnName(TzDataTable dtAllColumns, TzDataRow drCurrentColumn)
    {
      // The name depends on the row's position in the table passed in, e.g. the first row gives
      // amount1.
      return "amount" + (dtAllColumns.Rows.IndexOf(drCurrentColumn) + 1);
    }
    // AddCOAGridColumn, UpdateCOAGridColumnsOrder, CreateDefaultCOAGridColumn, DeleteCOAGridColumn, GetCOAGridColumn, CheckCOAGridColumnJoker, FillCOAColumnDateByJoker: nach OnAT.COAGrid.cs verschoben (im Build)

    /// <summary>
    /// Set the order of the COA Grid Column in the database.
    /// Input values: TzCOAGridColumnFilter.ID, TzCOAGridColumnFilter.ColumnOrder, TzTable.COAGridColumns
    /// Returns an error number indicating the I/O result.
    /// </summary>
    /// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
    public static TzCommandError SetCOAGridColumnOrder(TzNetClient TZ_CI)
    {
      TzCommandError lastError = TzCommandError.Ok;

      TzTable tbTable = TzTable.COAGridColumns;

      // The input must supply ID and ColumnOrder for the column being moved.
      lastError =
      TzDataManager.CheckInputValues(TZ_CI, tbTable, 1,
        new TzFilter(typeof(TzCOAGridColumnFilter)).Empty | TzCOAGridColumnFilter.ID |
          TzCOAGridColumnFilter.ColumnOrder);
      if (lastError != TzCommandError.Ok) return lastError;

      // Only the first input row is used.
      TzDataRow drCOAGridColumnIn = new TzDataRow(TZ_CI.GetDataTableIn(tbTable).Rows[0]);

      TzDataTable dtCOAGridColumns = null;
      TzDBManager DBMan = new TzDBManager(TZ_CI);
      DBMan.Table = TzTable.COAGridColumns;
      DBMan.SelFlt = (DBMan.SelFlt.Empty | TzCOAGridColumnFilter.ID | TzCOAGridColumnFilter.ColumnOrder);
      DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
      // Excluding the moved column lets the others be renumbered around its target slot.
      DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.NotEqual, drCOAGridColumnIn.ID);
      DBMan.Order.Add(TzCOAGridColumnFilter.ColumnOrder);
      lastError = DBMan.dbSelect(out dtCOAGridColumns);
      if (lastError != TzCommandError.Ok)
        return lastError;
      // The other columns get consecutive numbers from 1 and skip the requested slot. Example: the
      // others hold 1, 2 and 4 and the target is 1, so they become 2, 3 and 4, and the moved
      // column takes 1.
      int nOrder = 1;
      foreach (TzDataRow drCurrentColumn in dtCOAGridColumns.Rows)
      {
        if (nOrder == drCOAGridColumnIn[TzCOAGridColumnFilter.ColumnOrder].IntValue)
          nOrder++;
        // Only rows whose number actually changes are written.
        if (drCurrentColumn[TzCOAGridColumnFilter.ColumnOrder].IntValue != nOrder)
        {
          DBMan.Table = TzTable.COAGridColumns;
          DBMan.DataRow[TzCOAGridColumnFilter.ColumnOrder].Value = nOrder;
          DBMan.UpdFlt = (DBMan.UpdFlt.Empty | TzCOAGridColumnFilter.ColumnOrder);
          DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCurrentColumn.ID);
          lastError = DBMan.dbUpdate();
          if (lastError != TzCommandError.Ok)
            return lastError;
        }
        nOrder++;
      }

      // The requested order is written last, limited to the current client's row.
      DBMan.DataRow = drCOAGridColumnIn;
      DBMan.UpdFlt = DBMan.UpdFlt.Empty | TzCOAGridColumnFilter.ColumnOrder;
      DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCOAGridColumnIn.ID);
      DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
      lastError = DBMan.dbUpdate();
      if (lastError != TzCommandError.Ok)
        return lastError;

      return TzCommandError.Ok;
    }
    // CopyCOAGridColumnFromReport: nach OnAT.COAGrid.cs verschoben (im Build)

    /// <summary>
    /// Returns the dashboard report list.
    /// Input values: none.
    /// Returns report list datatable and error number indicating the I/O result.
    /// </summary>
    /// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
    public static TzCommandError GetDynamicReports(TzNetClient TZ_CI)
    {
      DataTable dtReports = null;

      TzDBManager DBMan = new TzDBManager(TZ_CI);

      // Selects only Dashboard-type reports for the client, fiscal year, VAT period and report
      // language, and leaves out the groups and types the helper returns as not allowed.
      TzCommandError lastError = TzReportsManager.SelectReportList(TZ_CI, true, DBMan, TzReportGroup.All,
                                                                   new TzReportType[] {TzReportType.Dashboard},
                                                                   TZ_CI.ClientID, TZ_CI.FiscalYearID,
                                                                   TZ_CI.VatPeriodID,
                                                                   TZ_CI.RepLanguageID,
                                                                   TzReportHelper.GetNotAllowedGroups(TZ_CI),
                                                                   TzReportHelper.GetNotAllowedTypes(TZ_CI),
                                                                   ref dtReports);
      if (lastError != TzCommandError.Ok)
        return lastError;

      // The list reaches the caller as an output table, not as a return value.
      TZ_CI.AddOutTable(dtReports);
      return TzCommandError.Ok;
    }



   
    #endregion Methods (19) 


    /// <summary>
    /// usedItems stops an ID from being processed twice within one walk, and the row's accessed
    /// flag stops a row from being filled again across walks.
    /// </summary>
    private static void AddItem(TzNetClient.COAItem item, DataTable dtCOATreeView,
      DataTable dtCOATreeViewState, Dictionary<int, int> usedItems, List<string> columns, bool setPlainAmount)
    {
      if (!usedItems.ContainsKey(item.ID))
      {
        usedItems.Add(item.ID, item.ID);

        // When no row matches, the item's children are not visited.
        DataRow[] row = dtCOATreeView.Select("coaTreeViewID = " + item.ID);

        // The cast requires accessed to hold a bool; DBNull would throw.
        if (row.Length > 0 && !(bool) row[0]["accessed"])
        {
          row[0]["balance"] = item.SignedReportBalance; // used to fill report
          row[0]["prevBalance"] = item.SignedReportBalancePY; // used to fill report
          row[0]["unsignedBalance"] = item.Balance;
          row[0]["unsignedPrevBalance"] = item.BalancePY;
          row[0]["accessed"] = true;

          foreach (string currColumn in columns)
          {
            // Chooses between raw per-column amounts and signed report amounts; each column must
            // be a key of the chosen collection with a decimal value.
            if (setPlainAmount)
              row[0][currColumn] = (decimal) item.PlainBalanceItems[currColumn];
            else
              row[0][currColumn] = item.GetSignedAmount((decimal) item.ReportBalanceItems[currColumn]);
          }

          // Children are visited only when the parent row was found and not yet accessed.
          foreach (TzNetClient.COAItem child in item.Items)
          {
            AddItem(child, dtCOATreeView, dtCOATreeViewState, usedItems, columns, setPlainAmount);
          }
        }

        // The state is copied whenever both rows exist, even if the balances were already filled
        // earlier.
        DataRow[] rowState = dtCOATreeViewState.Select("coaTreeViewFID = " + item.ID);
        if (rowState.Length > 0 && row.Length > 0)
          row[0]["state"] = rowState[0]["state"];
      }
    }
    #endregion Methods 
  }

}
