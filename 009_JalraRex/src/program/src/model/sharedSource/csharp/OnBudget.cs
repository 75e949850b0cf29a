/*
 * Handles the budget commands. Most entry points first check their input tables with
 * SQLTransaction.CheckOnInputValues. Each then drives a TzDBManager by setting Table, field
 * filters, Criteria and Order before every dbSelect, dbInsert, dbUpdate or dbDelete, and returns
 * as soon as a call yields an error code other than NoError. The read commands build the budget
 * list, a grid of month, quarter and year columns per account, a period-by-period comparison of
 * one account across budgets, and the lookup data for editing a budget. The writes go through two
 * workers: SaveBudget stores the header and the (account, cost center) period rows, and SaveAmount
 * spreads an amount over months by quarter. The static quarter length, rounding digits and
 * captions are shared by CreateBudgetGridSchema and the two amount-splitting helpers.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using JalraRex.SqlQueries;
using System.Data;
using System.Globalization;

namespace JalraRex
{
  /// <summary>
  /// Static command handlers with no instance state; the only shared state is the static settings
  /// near the end, which shape grid columns and amount splitting.
  /// </summary>
  internal class OnBudget
  {
    /// <summary>
    /// Lists the budgets of the client's current fiscal year with their default flag, then the
    /// distinct (budget, cost center) pairs those budgets use, then the client's default period
    /// setting extended with the fiscal year's default budget ID. ds_in is not read. The output
    /// order is the budgets, BudgetCostCenters, then the default row.
    /// </summary>
    internal static TzCommandError GetList(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = TzCommandError.NoError;
      DataTable dtWorking = null;
      TzDBManager dbm = new TzDBManager(TZ_CI);

			dbm.Reset();
      dbm.Table = TzTable.Budget;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id | TzBudgetFilter.Name | TzBudgetFilter.Comment;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetFrnFilter.IsDefault;
      dbm.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);

      err = dbm.dbSelect(out dtWorking);
      if (err != TzCommandError.NoError)
        return err;
      if (dtWorking != null)
        ds_out.Tables.Add(dtWorking);

      DataTable dtDefault = null;
      dbm.Table = TzTable.IsDefault;
      // The client's IsDefault row holds the default period flags; this table is extended and sent
      // out below, and the code there expects it to have at least one row.
      dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.DefBudgetPeriodFID;
      dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

      err = dbm.dbSelect(out dtDefault);
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudgetPeriods = null;
      dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.CostCenter | TzBudgetPeriodFilter.Budget;
      // die Seite zeigt je Kostenstelle ihren Namen (costCenterName)
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetPeriodFrnFilter.costCenterName;
      // Limits the period rows to the budgets just loaded. Rows with cost center -1, the marker
      // this file uses for account-level rows without a cost center, are left out, so only real
      // cost centers are listed.
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.InList, SQLTransaction.TableColumnToArray(dtWorking, TzBudgetFilter.Id));
      dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.NotEqual, -1);
      dbm.Order.Add(TzBudgetPeriodFilter.Budget);
      dbm.Order.Add(TzBudgetPeriodFilter.CostCenter);

      // The distinct select collapses the many monthly period rows into one row per budget and
      // cost center, ordered by budget and then by cost center.
      err = dbm.dbSelectDistinct(out dtBudgetPeriods);
      if (err != TzCommandError.NoError)
        return err;
      // The client finds this table by name; SaveBudget returns a table built by the same query
      // under the same name.
      dtBudgetPeriods.TableName = "BudgetCostCenters";

      // The added column lets the fiscal year's default budget travel in the same row as the
      // default period flags.
      dtDefault.Columns.Add("defBudgetFID", typeof(int));
      dbm.Reset();

			dbm.Table = TzTable.FiscalYear;
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DefaultBudget;
      dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
      DataTable dtFiscalYearResult = null;
      err = dbm.dbSelect(out dtFiscalYearResult);
      if (err != TzCommandError.NoError)
        return err;
      // Copies the default budget from the first fiscal year row into the first default row, so
      // both selects must return a row or the indexer throws.
      dtDefault.Rows[0]["defBudgetFID"] = dtFiscalYearResult.Rows[0]["defBudgetFID"];
      ds_out.Tables.Add(dtBudgetPeriods);
      ds_out.Tables.Add(dtDefault);

			return err;
    }

    /// <summary>
    /// Returns one BudgetAccounts row per distinct (account, cost center) pair of one budget;
    /// grouping on both selected fields is what removes the monthly duplicates.
    /// </summary>
    internal static TzCommandError GetBudgetAccount(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = TzCommandError.NoError;
      err = SQLTransaction.CheckOnInputValues(ds_in,
                            "Budget",
                            1,
                            new object[] { "budgetID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      int intBudgetID = (int)ds_in.Tables["Budget"].Rows[0]["budgetID"];
      TzDBManager dbm = new TzDBManager(TZ_CI);
      DataTable dtBudgetAccounts = null;
      dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.CostCenter;
      dbm.GrpFlt = dbm.GrpFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.CostCenter;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetID);
      err = dbm.dbSelect(out dtBudgetAccounts);
      if (err != TzCommandError.NoError)
        return err;
      dtBudgetAccounts.TableName = "BudgetAccounts";
      ds_out.Tables.Add(dtBudgetAccounts);

			return err;
    }

    /// <summary>
    /// Builds the budget grid for one budget: one output row per account with an amount per month
    /// column, plus quarter and year sum columns as the client's default flags request. Two
    /// single-row tables go with it and give each grid column's date and period type. A
    /// costCenterID of -1 sums over all cost centers; any other value restricts the grid to that
    /// cost center.
    /// </summary>
    internal static TzCommandError Get(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = TzCommandError.NoError;

      //Read the requested budget

      err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              1,
                                              new object[] { "budgetID", "System.Int32",
                                                             "costCenterID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudget = ds_in.Tables["Budget"];
      int intBudgetID = (int)dtBudget.Rows[0]["budgetID"];
      int intIDCostCenter = (int)dtBudget.Rows[0]["costCenterID"];

      TzDBManager dbm = new TzDBManager(TZ_CI);

			//Get the default budgetperiod from clientinfo

      DataTable dtTemp = null;
      dbm.Table = TzTable.IsDefault;
      dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.DefBudgetPeriodFID;
      dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

      err = dbm.dbSelect(out dtTemp);
      if (err != TzCommandError.NoError)
        return err;

      // The stored default is a combination of TzBudgetPeriods flags, tested bit by bit below;
      // Convert.ToInt32 accepts whatever numeric type the column holds.
      TzBudgetPeriods defBudgetPeriod = (TzBudgetPeriods)(Convert.ToInt32(dtTemp.Rows[0]["defBudgetPeriodFID"]));


      DataTable dtBudgetPeriods = new DataTable();

      dtBudgetPeriods = null;
      dbm.Table = TzTable.BudgetPeriod;
      // Grouping by date and account with the amount summed collapses the cost centers of one
      // account into a single value per month.
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.PeriodDate | TzBudgetPeriodFilter.Account;
      dbm.GrpFlt = dbm.GrpFlt.Empty | TzBudgetPeriodFilter.PeriodDate | TzBudgetPeriodFilter.Account;
      dbm.SumFlt = dbm.SumFlt.Empty | TzBudgetPeriodFilter.Amount | TzBudgetPeriodFilter.CostCenter;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetID);

      // With -1 no cost center filter is added, so the sum above runs across all cost centers of
      // the account.
      if (intIDCostCenter != -1)
        dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.Equal, intIDCostCenter);

      dbm.Order.Add(TzBudgetPeriodFilter.Account);
      dbm.Order.Add(TzBudgetPeriodFilter.PeriodDate);

      err = dbm.dbSelect(out dtBudgetPeriods);
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtAccounts = null;

			// Account codes and names come from a separate query and are joined in memory below,
			// matching accountID to the period's accountFID.
			dbm.Table = TzTable.Account;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.Name;
			dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

      err = dbm.dbSelect(out dtAccounts);
      if (err != TzCommandError.NoError)
        return err;

      dtBudgetPeriods.Columns.Add("accountCode", typeof(string));
      dtBudgetPeriods.Columns.Add("accountName", typeof(string));

      foreach (DataRow drBudgetPeriod in dtBudgetPeriods.Rows)
      {
        // Each period's account must be among the client's accounts; an empty match makes
        // drAccount[0] throw.
        DataRow[] drAccount = dtAccounts.Select("accountID = " + drBudgetPeriod["accountFID"].ToString());
        drBudgetPeriod["accountCode"] = drAccount[0]["code"];
        drBudgetPeriod["accountName"] = drAccount[0]["name"];
      }

      var dtLastDateOfTheFiscalYear = DateTime.Now;
      var dtLastDateOfTheSecondFiscalYear = DateTime.Now;

      // Records whether months were part of the default, so the month columns can be stripped
      // again after the sums have been computed from them.
      var boolMonth = ((int)defBudgetPeriod & (int)TzBudgetPeriods.Month) != 0;

      //Append Month to periods always

      if (!boolMonth)
        defBudgetPeriod |= TzBudgetPeriods.Month;

      // GetDates fills, through ref, the start and end dates between which the grid columns are
      // generated.
      err = SQLTransaction.GetDates(TZ_CI, ref dtLastDateOfTheFiscalYear, ref dtLastDateOfTheSecondFiscalYear);
      if (err != TzCommandError.NoError)
        return err;

      //Build the report table...

      DataTable dtHeader = new DataTable("Periods");
      // All three grid tables are generated from the same range and flags, so their grid columns
      // share names and order. The header holds each column's date, PeriodTypes holds each
      // column's TzBudgetPeriods value, and Budget holds decimal amounts starting at 0.
      CreateBudgetGridSchema(dtLastDateOfTheFiscalYear, dtLastDateOfTheSecondFiscalYear, typeof(DateTime), ref dtHeader, defBudgetPeriod, TZ_CI.LocLanguageID);
      // The header tables get their values only from the column defaults, so a single new row is
      // the whole header.
      dtHeader.Rows.Add(dtHeader.NewRow());

      DataTable dtHeaderTypes = new DataTable("PeriodTypes");
      CreateBudgetGridSchema(dtLastDateOfTheFiscalYear, dtLastDateOfTheSecondFiscalYear, typeof(int), ref dtHeaderTypes, defBudgetPeriod, TZ_CI.LocLanguageID);
      dtHeaderTypes.Rows.Add(dtHeaderTypes.NewRow());

      // These four fixed columns take indexes 0 to 3 and the grid columns start at index 4, which
      // is why j is 4.
      dtBudget = new DataTable("Budget");
      dtBudget.Columns.Add("accountFID", typeof(int));
      dtBudget.Columns.Add("accountCode", typeof(string));
      dtBudget.Columns.Add("accountName", typeof(string));
      dtBudget.Columns.Add("isCostCenterBudget", typeof(bool));

      CreateBudgetGridSchema(dtLastDateOfTheFiscalYear, dtLastDateOfTheSecondFiscalYear, typeof(decimal), ref dtBudget, defBudgetPeriod, TZ_CI.LocLanguageID);

      // i walks the Budget table's columns and k walks the sorted period rows; j marks the first
      // grid column, where each account row starts.
      int j = 4;
      int i = j;
      string strSumQuarter = string.Empty;
      string strSumYear = string.Empty;


      DataRow drResultRow = dtBudget.NewRow();
      // Sorting by accountCode and then periodDate lets consecutive period rows fill one account's
      // columns in date order.
      DataRow[] drBudgetPeriods = dtBudgetPeriods.Select("", "accountCode, periodDate");
      
      // Trace with Year, Quarter and Month set over 12 months. The grid columns are Year, Q1,
      // three months, Q2, three months, and so on: 17 in all. At k=0 the Year column only records
      // its name and steps k back. The same period row then meets Q1 and is held again. It is
      // finally written at the first month column, whose amount is also added to Q1 and Year.
      for (int k = 0; k < drBudgetPeriods.Length; i++, k++)
      {
        // Past the last column the index wraps to the first grid column. The row is stored only
        // when the next period row belongs to another account. The first account's accountFID is
        // set at i == j before any wrap reads it.
        if (i >= dtBudget.Columns.Count)
        {
          i = j;

          if ((int)drResultRow["accountFID"] != (int)drBudgetPeriods[k]["accountFID"])
          {
            //After grouping by account, saving the row and restoring the default value.
            dtBudget.Rows.Add(drResultRow);
            drResultRow = dtBudget.NewRow();
          }
        }
        //On every new account...
        if (i == j)
        {
          drResultRow["accountFID"] = drBudgetPeriods[k]["accountFID"];
          // The flag is true only when all cost centers were requested and the row's costCenterFID
          // value, one of the summed fields, is not negative.
          drResultRow["isCostCenterBudget"] = intIDCostCenter == -1 && (int)drBudgetPeriods[k]["costCenterFID"] >= 0;
          drResultRow["accountCode"] = drBudgetPeriods[k]["accountCode"];
          drResultRow["accountName"] = drBudgetPeriods[k]["accountName"];
        }

        // The period type of column i decides the step. Year and quarter columns only remember
        // their name for the sums and undo k's increment, so the same period row is tried on the
        // next column. Month columns receive the amount. Any other type advances both indexes.
        switch ((TzBudgetPeriods)(int)dtHeaderTypes.Rows[0][dtBudget.Columns[i].ColumnName])
        {
          case TzBudgetPeriods.Year:
            //SUM OF YEAR
            strSumYear = dtBudget.Columns[i].ColumnName;
            k--;
            continue;
          case TzBudgetPeriods.Quarter:
            //SUM OF QUARTER
            k--;
            strSumQuarter = dtBudget.Columns[i].ColumnName;
            continue;
          case TzBudgetPeriods.Month:
            //AMOUNT
            break;
          default:
            continue;
        }

        // The sum columns start at 0 from their column default, so the additions below accumulate
        // from zero for each account row.
        drResultRow[i] = drBudgetPeriods[k]["amount"];

        // The sums run only when the matching flag is set, which is also the case in which
        // strSumQuarter or strSumYear was assigned from a column.
        if (((uint)defBudgetPeriod & (uint)TzBudgetPeriods.Quarter) > 0)
          drResultRow[strSumQuarter] = (decimal)drResultRow[strSumQuarter] + (decimal)drBudgetPeriods[k]["amount"];

        if (((uint)defBudgetPeriod & (uint)TzBudgetPeriods.Year) > 0)
          drResultRow[strSumYear] = (decimal)drResultRow[strSumYear] + (decimal)drBudgetPeriods[k]["amount"];
      }

      // The loop stores a row only when it moves on to another account, so the last account's row
      // is added here; with no periods no row is added.
      if (dtBudgetPeriods.Rows.Count > 0)
        dtBudget.Rows.Add(drResultRow);

      // When months were added only to compute the sums, their columns are removed from the grid
      // and the header. The types table is then rebuilt from the original flags, so all three
      // tables again share one column set.
      if (!boolMonth)
      {
        foreach (DataColumn drColumn in dtHeaderTypes.Columns)
        {
          if ((int)dtHeaderTypes.Rows[0][drColumn.ColumnName] == (int)TzBudgetPeriods.Month)
          {
            dtBudget.Columns.Remove(drColumn.ColumnName);
            dtHeader.Columns.Remove(drColumn.ColumnName);
          }
        }

        defBudgetPeriod &= ~TzBudgetPeriods.Month;

        dtHeaderTypes = new DataTable("PeriodTypes");
        CreateBudgetGridSchema(dtLastDateOfTheFiscalYear, dtLastDateOfTheSecondFiscalYear, typeof(int), ref dtHeaderTypes, defBudgetPeriod, TZ_CI.LocLanguageID);
        dtHeaderTypes.Rows.Add(dtHeaderTypes.NewRow());
      }

      ds_out.Tables.Add(dtBudget);
      ds_out.Tables.Add(dtHeader);
      ds_out.Tables.Add(dtHeaderTypes);

      return TzCommandError.NoError;
    }

    /// <summary>
    /// Compares one account across all budgets of the current fiscal year, period by period.
    /// BudgetPeriod gets one row per header column, named by that column, and one decimal column
    /// per budget. The budget list is added beside it.
    /// </summary>
    internal static TzCommandError GetAccountBudgets(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = TzCommandError.NoError;
      err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Account",
                                              1,
                                              new object[] { "accountFID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      int intAccountID = (int)ds_in.Tables["Account"].Rows[0]["accountFID"];

      TzDBManager dbm = new TzDBManager(TZ_CI);

      DateTime dtLastDateOfTheFiscalYear = DateTime.Now;
      DateTime dtLastDateOfTheSecondFiscalYear = DateTime.Now;
      err = SQLTransaction.GetDates(TZ_CI, ref dtLastDateOfTheFiscalYear, ref dtLastDateOfTheSecondFiscalYear);
      if (err != TzCommandError.NoError)
        return err;


      // Both bounds are moved to the first of their month, as InsertBudgetPeriods stores period
      // dates, so the >= and <= criteria include the first and the last month.
      dtLastDateOfTheFiscalYear = new DateTime(dtLastDateOfTheFiscalYear.Year, dtLastDateOfTheFiscalYear.Month, 1);
      dtLastDateOfTheSecondFiscalYear = new DateTime(dtLastDateOfTheSecondFiscalYear.Year, dtLastDateOfTheSecondFiscalYear.Month, 1);

      DataTable dtAccountBudgets = null;
      dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.Amount | TzBudgetPeriodFilter.Budget | TzBudgetPeriodFilter.PeriodDate;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Account, TzSQLOperator.Equal, intAccountID);
      dbm.Criteria.Add(TzBudgetPeriodFilter.PeriodDate, TzSQLOperator.GreaterEqual, dtLastDateOfTheFiscalYear);
      dbm.Criteria.Add(TzBudgetPeriodFilter.PeriodDate, TzSQLOperator.LessEqual, dtLastDateOfTheSecondFiscalYear);
      dbm.Order.Add(TzBudgetPeriodFilter.PeriodDate);
      dbm.Order.Add(TzBudgetPeriodFilter.Budget);

      err = dbm.dbSelect(out dtAccountBudgets);
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudgets = null;
      dbm.Reset();
      dbm.Table = TzTable.Budget;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id | TzBudgetFilter.Name;
      dbm.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);

      err = dbm.dbSelect(out dtBudgets);
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtDefault = null;
      dbm.Table = TzTable.IsDefault;
      dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.DefBudgetPeriodFID;
      dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

      err = dbm.dbSelect(out dtDefault);
      if (err != TzCommandError.NoError)
        return err;

      TzBudgetPeriods defBudgetPeriod = (TzBudgetPeriods)(Convert.ToInt32(dtDefault.Rows[0]["defBudgetPeriodFID"]));


      DataTable dtBudgetReport = new DataTable();
      CreateBudgetGridSchema(dtLastDateOfTheFiscalYear.Date, dtLastDateOfTheSecondFiscalYear.Date, typeof (DateTime), ref dtBudgetReport, defBudgetPeriod, TZ_CI.LocLanguageID);
      dtBudgetReport.Rows.Add(dtBudgetReport.NewRow());


      DataTable dtBudgetPeriodTable = new DataTable("BudgetPeriod");
      dtBudgetPeriodTable.Columns.Add("period", typeof (string));
      DateTime dateTime;
      // A budget gets a column only when the account has a period row for it in the range's first
      // month. The rows are sorted by date, so the scan stops at the first later date, and budgets
      // whose rows start later get no column.
      foreach (DataRow drBudget in dtBudgets.Rows)
      {
        bool boolBudgetAdded = false;
        foreach (DataRow drAccountBudget in dtAccountBudgets.Rows)
        {
          dateTime = (DateTime)drAccountBudget["periodDate"];
          if (dateTime.Date > dtLastDateOfTheFiscalYear)
            break;

          if ((int)drAccountBudget["budgetFID"] == (int)drBudget["budgetID"])
          {
            boolBudgetAdded = true;
            break;
          }
        }
        if (!boolBudgetAdded)
          continue;

        dtBudgetPeriodTable.Columns.Add(drBudget["budgetID"].ToString(), typeof(decimal));
        // The default of 0 makes each new result row start at zero, so the amounts below can be
        // added onto it.
        dtBudgetPeriodTable.Columns[drBudget["budgetID"].ToString()].DefaultValue = 0;
        
      }

      // Each header column covers the dates from its own date up to the next column's date, that
      // date itself excluded. The two range variables are reused here as the bounds of this
      // window.
      foreach (DataColumn drColumn in dtBudgetReport.Columns)
      {
        dateTime = (DateTime)dtBudgetReport.Rows[0][drColumn.ColumnName];
        dtLastDateOfTheFiscalYear = dateTime.Date;

        bool boolIsLastColumn = false;
        if (dtBudgetReport.Columns.IndexOf(drColumn) == dtBudgetReport.Columns.Count - 1)
          boolIsLastColumn = true;
        else
        {
          dateTime = (DateTime)dtBudgetReport.Rows[0][dtBudgetReport.Columns[dtBudgetReport.Columns.IndexOf(drColumn) + 1].ColumnName];
          dtLastDateOfTheSecondFiscalYear = dateTime.Date;
        }

        DataRow drResultRow = dtBudgetPeriodTable.NewRow();
        drResultRow["period"] = drColumn.ColumnName;
        foreach (DataRow drAccountBudget in dtAccountBudgets.Rows)
        {
          dateTime = (DateTime)drAccountBudget["periodDate"];
          if (dateTime.Date < dtLastDateOfTheFiscalYear)
            continue;
          dateTime = (DateTime)drAccountBudget["periodDate"];
          // boolIsLastColumn lifts the upper bound, so the last column collects every remaining
          // period row.
          if (dateTime.Date >= dtLastDateOfTheSecondFiscalYear && !boolIsLastColumn)
            continue;

          // Adds the period's amount to the column of its budget, which is named by the budget ID.
          drResultRow[drAccountBudget["budgetFID"].ToString()] =
            (decimal)drResultRow[drAccountBudget["budgetFID"].ToString()] + (decimal)drAccountBudget["amount"];

        }
        dtBudgetPeriodTable.Rows.Add(drResultRow);
      }

      ds_out.Tables.Add(dtBudgetPeriodTable);
      ds_out.Tables.Add(dtBudgets);

      return TzCommandError.NoError;
    }

    /// <summary>
    /// Gathers what is needed to edit one budget. It loads the client's accounts with their
    /// inactive flag, cost centers, account areas and fiscal years, and the default chart of
    /// accounts tree. It also loads the other budgets of those fiscal years, the fiscal years that
    /// own them, and this budget's (account, cost center) pairs. Inactive cost centers and
    /// inactive-account tree nodes with no planned period are pruned before output.
    /// </summary>
    internal static TzCommandError GetBudgetProperties(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {

      var errRet = TzCommandError.NoError;

      //Input check      
      errRet = SQLTransaction.CheckOnInputValues(ds_in,
                                                    "Budget",
                                                    1,
                                                    new object[] { "budgetID", "System.Int32" });
      if (errRet != TzCommandError.NoError)
        return errRet;

      DataTable dtBudget = ds_in.Tables["Budget"];
      var intBudgetID = (int)dtBudget.Rows[0]["budgetID"];

      TzDBManager dbm = new TzDBManager(TZ_CI);

      //Load accounts
      DataTable dtAccounts = null;

			dbm.Table = TzTable.Account;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID | TzAccountFilter.isInactiv;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.Name | TzAccountFrnFilter.Type;
      dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
      dbm.SetParam(TzFieldParam.EntityID, TZ_CI.ClientID);
			dbm.Order.Add(TzAccountFrnFilter.Code, SortOrder.Ascending);

			errRet = dbm.dbSelect(out dtAccounts);
      if (errRet != TzCommandError.NoError)
        return errRet;

      //Load cost centers
      DataTable dtCostcenters = null;

			dbm.Table = TzTable.CostCenter;
      // All cost center columns are read; isInactive, costCenterID, parentFID and groupFID are
      // used by the pruning below.
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.FrnFlt = dbm.FrnFlt.Empty;
      dbm.Criteria.Add(TzCostCenterFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Order.Add(TzCostCenterFilter.Code, SortOrder.Ascending);

			errRet = dbm.dbSelect(out dtCostcenters);
      if (errRet != TzCommandError.NoError)
        return errRet;

      

      //Load account categories
      DataTable dtAccountTypes = null;

			dbm.Table = TzTable.AccountArea;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.ID | TzAccountAreaFilter.name;
      dbm.Criteria.Add(TzAccountAreaFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

      errRet = dbm.dbSelect(out dtAccountTypes);
      if (errRet != TzCommandError.NoError)
        return errRet;

      //Load fiscalyears
      DataTable dtFiscalYears = null;

			dbm.Table = TzTable.FiscalYear;
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Id | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil | TzFiscalYearFilter.Text;
      dbm.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
      dbm.Order.Add(TzFiscalYearFilter.DateFrom, SortOrder.Ascending);

      errRet = dbm.dbSelect(out dtFiscalYears);
      if (errRet != TzCommandError.NoError)
        return errRet;

      //Load comparable budgets
      DataTable dtBudgetPriod = null;
      TzDataTable dtCoaId = null;

			//Load the default chart of accounts and its tree
			dbm.Table = TzTable.COA;
			// The tree query needs the default chart's ID, and Rows[0] below requires that a
			// default chart exists for the client.
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCOAFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzCOAFilter.IsDefault, TzSQLOperator.Equal, true);
			errRet = dbm.dbSelect(out dtCoaId);
			if (errRet != TzCommandError.NoError)
				return errRet;

			DataTable dtCoaTreeView = null;
			dbm.Table = TzTable.COATreeView;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, dtCoaId.Rows[0].ID);
      errRet = dbm.dbSelect(out dtCoaTreeView);

      if (errRet != TzCommandError.NoError)
        return errRet;

      // Reihenfolge des Baums wie beim Kontenplan-Baum (dort CoaTreeBuilder.Sort)
      dtCoaTreeView = TzNetClient.SortCOATree(dtCoaTreeView);

      dbm.Reset();
      dbm.Table = TzTable.Budget;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id | TzBudgetFilter.FiscalYearID | TzBudgetFilter.Name | TzBudgetFilter.Comment;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetFrnFilter.IsDefault;
      // Loads the budgets of every fiscal year just loaded, not only the current one, by passing
      // their fiscalYearID column as an IN list.
      dbm.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.InList, SQLTransaction.TableColumnToArray(dtFiscalYears, "fiscalYearID"));

			errRet = dbm.dbSelect(out dtBudgetPriod);
      if (errRet != TzCommandError.NoError)
        return errRet;

      //Filter out actual budget
      for (var i = 0; i < dtBudgetPriod.Rows.Count; i++)
      {
        // Drops the budget being edited from the comparable list; the loop stops after the first
        // match.
        if ((int)dtBudgetPriod.Rows[i]["budgetID"] == intBudgetID)
        {
          dtBudgetPriod.Rows.RemoveAt(i);
          break;
        }
      }

      //Filter out existed budgets fiscal years
      var dtExsistingFiscalYears = dtFiscalYears.Clone();
      // Keeps only fiscal years that own at least one of the remaining budgets. Clone copies the
      // schema without rows, and the break means each matching year is imported once.
      foreach (DataRow drFY in dtFiscalYears.Rows)
      {
        var intFYID = (int)drFY["fiscalYearID"];
        foreach (DataRow drBur in dtBudgetPriod.Rows)
        {
          if ((int)drBur["fiscalYearFID"] == intFYID)
          {
            dtExsistingFiscalYears.ImportRow(drFY);
            break;
          }
        }
      }

      //And load all accounts with periods
      DataTable dtBudgetAccount = null;
			dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.CostCenter;
      dbm.GrpFlt = dbm.GrpFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.CostCenter;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetID);

      errRet = dbm.dbSelect(out dtBudgetAccount);
      if (errRet != TzCommandError.NoError)
        return errRet;
      
      // The same table name as in GetBudgetAccount, built by the same grouped query.
      dtBudgetAccount.TableName = "BudgetAccounts";

			//Filter out method cost centers and inactive cost centers that have no budget planned
			for (var i = 0; i < dtCostcenters.Rows.Count; i++)
      {
        // A cost center is removed when it is flagged inactive and no period row of this budget
        // uses it. Before that, its first child in the same group is moved up to its parent.
        // RemoveAt(i--) keeps the index on the row that slides into the freed place.
        var dr = dtCostcenters.Rows[i];
        // Methoden-Kostenstellen stehen in diesem Schema in CostCenterMethod, nicht unter den Kostenstellen
        if (dr["isInactive"] != DBNull.Value && (bool)dr["isInactive"] && (dtBudgetAccount.Select("costCenterFID = " + dr["costCenterID"]).Length == 0))
        {
          var drParent = GetGroupChildNode(dtCostcenters, dr, "costCenterID", "parentFID", "groupFID"); 
          
          if (drParent != null)
          {
            drParent["parentFID"] = dr["parentFID"];
          }

          dtCostcenters.Rows.RemoveAt(i--);
        }

      }

			//Filter out inactive accounts that have no budget planned
			for (var i = 0; i < dtCoaTreeView.Rows.Count; i++)
      {
        // A tree node is pruned when its account is inactive and has no planned period in this
        // budget; its first same-group child is re-parented as for cost centers.
        var dr = dtCoaTreeView.Rows[i];
        // inaktiv ist das Konto des Knotens (Account.isInactiv)
        if(dr["accountFID"] != DBNull.Value && dtAccounts.Select("accountID = " + dr["accountFID"] + " AND isInactiv = true").Length > 0
          && (dtBudgetAccount.Select("accountFID = " + dr["accountFID"]).Length == 0))
        {
          var drParent = GetGroupChildNode(dtCoaTreeView, dr, "coaTreeViewID", "parentID", "groupID");

          if (drParent != null)
          {
            drParent["parentID"] = dr["parentID"];
          }

          dtCoaTreeView.Rows.RemoveAt(i--);
        }
      }


			ds_out.Tables.Add(dtExsistingFiscalYears);
      ds_out.Tables.Add(dtBudgetPriod);
      ds_out.Tables.Add(dtBudgetAccount);
			ds_out.Tables.Add(dtAccountTypes);
			ds_out.Tables.Add(dtAccounts);
      ds_out.Tables.Add(dtCoaTreeView);

			// The cost centers go out through the client's out tables rather than through ds_out.
			TZ_CI.AddOutTable(dtCostcenters);

			return errRet;
    }



		/// <summary>
		/// Returns the first row whose parent column holds drParent's ID and whose group column
		/// equals drParent's group, or null when there is none. The Select expression is built from
		/// the raw values, so both must print as numbers for it to parse.
		/// </summary>
		private static DataRow GetGroupChildNode(DataTable dt, DataRow drParent, string IDName, string parentIDName, string groupIDName)
		{
			var result = dt.Select(parentIDName + " = " + drParent[IDName] + " AND  " + groupIDName + " = " + drParent[groupIDName]);
			if (result.Length > 0)
				return result[0];
			else
				return null;
		}

		/// <summary>
		/// The worker behind saving and importing. It creates or updates the budget header and
		/// makes sure period rows exist for each (account, cost center) pair in dtAccount. It can
		/// apply a template and mark the budget as its fiscal year's default, and it returns that
		/// year's default budget in dtFiscalYear. accountsPeriods returns the chosen cost centers
		/// per account, so callers can fill amounts.
		/// </summary>
		internal static TzCommandError SaveBudget(TzNetClient TZ_CI, TzDataRow drBudget, bool boolSetDefault, bool resetAllAccounts, int intTemplateFID, DataTable dtAccount, ref DataTable dtFiscalYear, ref DataTable dtBudget, out Dictionary<int, List<int>> accountsPeriods)
    {
      TzCommandError err = TzCommandError.NoError;
      accountsPeriods = new Dictionary<int, List<int>>();

      TzDBManager dbm = new TzDBManager(TZ_CI);

      // A primary key of -1 marks a new budget; creating and editing each check their own access
      // right.
      if (drBudget.PKey.IntValue == -1)
      {
        if (!TZ_CI.Access(TzAccessMethod.Create))
          return TzCommandError.AccessError;

        if (!boolSetDefault)
        {
					dbm.Table = TzTable.Budget;
          dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id;
          dbm.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);

          err = dbm.dbSelect(out dtBudget);
          if (err != TzCommandError.NoError)
            return err;
          // The first budget of a fiscal year becomes its default even when this was not
          // requested; dtBudget is then overwritten by the insert result.
          if (dtBudget.Rows.Count == 0)
            boolSetDefault = true;
        }

				dbm.Table = TzTable.Budget;
        dbm.DataRow = drBudget;
        dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id | TzBudgetFilter.FiscalYearID | TzBudgetFilter.Comment | TzBudgetFilter.Name;

        // dtBudget receives the inserted row; callers read budgetID from its first row.
        err = dbm.dbInsert(out dtBudget);
        if (err != TzCommandError.NoError)
          return err;
      }
      else
      {
        if (!TZ_CI.Access(TzAccessMethod.Edit))
          return TzCommandError.AccessError;
				dbm.Table = TzTable.Budget;

        dbm.DataRow = drBudget;
        dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id | TzBudgetFilter.FiscalYearID | TzBudgetFilter.Comment | TzBudgetFilter.Name;
        // Only name and comment are updated on edit; the fiscal year stays unchanged.
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzBudgetFilter.Comment | TzBudgetFilter.Name;
        dbm.Criteria.Add(TzBudgetFilter.Id, TzSQLOperator.Equal, drBudget.PKey.IntValue);

        err = dbm.dbUpdate(out dtBudget);
        if (err != TzCommandError.NoError)
          return err;
      }


      DateTime dtLastDateOfTheFiscalYear = DateTime.Now;
      DateTime dtLastDateOfTheSecondFiscalYear = DateTime.Now;
      // The month range comes from the budget's own fiscal year.
      err = SQLTransaction.GetDates(TZ_CI, ref dtLastDateOfTheFiscalYear, ref dtLastDateOfTheSecondFiscalYear, drBudget[TzBudgetFilter.FiscalYearID].IntValue);
      if (err != TzCommandError.NoError)
      {
        return err;
      }

      dtLastDateOfTheFiscalYear = new DateTime(dtLastDateOfTheFiscalYear.Year, dtLastDateOfTheFiscalYear.Month, 1);
      dtLastDateOfTheSecondFiscalYear = new DateTime(dtLastDateOfTheSecondFiscalYear.Year, dtLastDateOfTheSecondFiscalYear.Month, 1);

      // Builds the map from account to cost center list. -1 is kept only as the sole entry: the
      // first real cost center replaces it, and it is ignored once the list has an entry. Rows
      // (10,-1),(10,5),(10,7) give [5,7]; (10,5),(10,-1) give [5]; (10,-1) alone gives [-1].
      foreach (DataRow row in dtAccount.Rows)
      {
        var intActID = (int)row["accountFID"];
        var intCCID = (int)row["costCenterFID"];

        if (intActID == -1)
        {
          //At his point, must not be -1 account
          return TzCommandError.NonExistentAccountIn;
        }

        if (!accountsPeriods.ContainsKey(intActID))
          accountsPeriods.Add(intActID, new List<int>());

        var list = accountsPeriods[intActID];
        if (list.Count == 0)
          list.Add(intCCID);
        else if(!list.Contains(intCCID) && intCCID != -1)
        {
          if (list[0] == -1)
            list[0] = intCCID;
          else
            list.Add(intCCID);
        }
      }


      // The existing periods are read before any delete, so their rows can be inserted again below
      // with their amounts intact.
      DataTable dtBudgetPriods = null;
			dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, drBudget.PKey.IntValue);

      err = dbm.dbSelect(out dtBudgetPriods);
      if (err != TzCommandError.NoError)
        return err;

      // With resetAllAccounts every period of the budget is removed first; otherwise only the
      // pairs being saved are deleted, one by one, in the loop.
      if(resetAllAccounts)
      {
				dbm.Table = TzTable.BudgetPeriod;
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, drBudget.PKey.IntValue);
        err = dbm.dbDelete();
        if (err != TzCommandError.NoError)
          return err;
      }
      foreach (var intAccountKey in accountsPeriods.Keys)
      {
        foreach (var intCostCenterFid in accountsPeriods[intAccountKey])
        {
          if (!resetAllAccounts)
          {
						dbm.Table = TzTable.BudgetPeriod;
            
            dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, drBudget.PKey.IntValue);
            dbm.Criteria.Add(TzBudgetPeriodFilter.Account, TzSQLOperator.Equal, intAccountKey);
            dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.Equal, intCostCenterFid);
            err = dbm.dbDelete();
            if (err != TzCommandError.NoError)
              return err;
          }

          // A pair with no earlier rows gets one empty row per month of the range. A pair that had
          // rows gets those earlier rows inserted back, keeping their amounts.
          DataRow[] drFilteredRows = dtBudgetPriods.Select("accountFID = " + intAccountKey + " AND costCenterFID = " + intCostCenterFid);
          if (drFilteredRows.Length == 0)
          {
            err = InsertBudgetPeriods(dbm, intAccountKey, intCostCenterFid,
              drBudget.PKey.IntValue, dtLastDateOfTheFiscalYear.Date, dtLastDateOfTheSecondFiscalYear.Date);

            if (err != TzCommandError.NoError)
              return err;
            continue;
          }
          foreach (var dr in drFilteredRows)
          {
            var drRet = new TzDataRow(dr);

            dbm.Table = TzTable.BudgetPeriod;
            dbm.DataRow = drRet;

            err = dbm.dbInsert();
            if (err != TzCommandError.NoError)
              return err;
          }
        }
      }

      // With a template, the year of this budget's range start is compared with the template
      // fiscal year's dateFrom year. The difference goes to UpdateAmountFromTemplate: a range
      // starting one year after the template's dateFrom gives 1.
      if (intTemplateFID != -1)
      {
        DataTable dtDBP = null;
        DataTable dtTemplateBudget = null;
        dbm.Table = TzTable.Budget;
        dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.FiscalYearID;
        dbm.Criteria.Add(TzBudgetFilter.Id, TzSQLOperator.Equal, intTemplateFID);
        err = dbm.dbSelect(out dtTemplateBudget);
        if (err != TzCommandError.NoError)
          return err;

        int intTemplateFY = (int)dtTemplateBudget.Rows[0]["fiscalYearFID"];
				dbm.Table = TzTable.FiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DateFrom;
        dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, intTemplateFY);
        DataTable dtTemplateFiscalYear = null;
        err = dbm.dbSelect(out dtTemplateFiscalYear);
        if (err != TzCommandError.NoError)
          return err;

        int intDateFromYearDiff = dtLastDateOfTheFiscalYear.Year - ((DateTime)dtTemplateFiscalYear.Rows[0]["dateFrom"]).Year;

        err = BudgetPeriods.UpdateAmountFromTemplate(TZ_CI, drBudget.PKey.IntValue, intTemplateFID , intDateFromYearDiff);
        if (err != TzCommandError.NoError)
          return err;

				dbm.Table = TzTable.BudgetPeriod;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, drBudget.PKey.IntValue);
        err = dbm.dbSelect(out dtDBP);
        if (err != TzCommandError.NoError)
          return err;
      }

      // The default is written to the fiscal year only when it was requested or forced above;
      // either way the fiscal year's current default is read back.
      dtFiscalYear = null;
			dbm.Table = TzTable.FiscalYear;

			dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, drBudget[TzBudgetFilter.FiscalYearID].Value);
      if (boolSetDefault)
      {
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.DefaultBudget;
        dbm.DataRow[TzFiscalYearFilter.DefaultBudget].Value = drBudget.PKey.IntValue;

        err = dbm.dbUpdate(out dtFiscalYear);
        if (err != TzCommandError.NoError)
          return err;
      }

      // The same dbm still holds the fiscal year criteria, so this select returns the row just
      // updated or the unchanged default.
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DefaultBudget;

      err = dbm.dbSelect(out dtFiscalYear);
      if (err != TzCommandError.NoError)
        return err;

      //Datatable identity
      dtFiscalYear.TableName = "IsDefault";

      return TzCommandError.NoError;
    }


    /// <summary>
    /// Validates the Budget header (name and comment with the lengths 24 and 64 passed to the
    /// check) and BudgetAccounts, then saves through the worker with a full period reset. If
    /// fiscalYearFID is not -1, amounts are filled from that year's balances. If updateAmounts is
    /// set and neither source year nor template is given, all amounts are zeroed. It returns
    /// BudgetCostCenters, the default table and the saved budget.
    /// </summary>
    internal static TzCommandError SaveBudget(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              1,
                                              new object[] { "budgetID", "System.Int32",
                                                             "name", "System.String", 24,
                                                             "comment", "System.String", 64,
                                                             "templateFID", "System.Int32",
                                                             "fiscalYearFID", "System.Int32",
                                                             "updateAmounts", "System.Boolean" });
      if (err != TzCommandError.NoError)
        return err;

      err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "BudgetAccounts",
                                              -1,
                                              new object[] { "accountFID", "System.Int32",
                                                             "costCenterFID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      var boolSetDefault = false;
      // A NoError result from the optional IsDefault check is taken as the request to make this
      // budget the default.
      err = SQLTransaction.CheckOnOptionalInputValues(ds_in,
                                           "IsDefault",
                                           -1,
                                           new object[] { "defBudgetFID", "System.Int32" });

      if (err == TzCommandError.NoError)
        boolSetDefault = true;


      DataTable dtBudget = ds_in.Tables["Budget"];
      int templateFID = (int)dtBudget.Rows[0]["templateFID"];
      int iFiscalYearFID = (int)dtBudget.Rows[0]["fiscalYearFID"];
			bool boolUpdateAmounts = (bool)dtBudget.Rows[0]["updateAmounts"];



			TzDataRow drBudget = new TzDataRow(TzTable.Budget);

      //Transform indata.
      drBudget.Import(dtBudget.Rows[0], false);
      // The saved budget always belongs to the client's current fiscal year; the input
      // fiscalYearFID is used only as the source of the balances below.
      drBudget[TzBudgetFilter.FiscalYearID].Value = TZ_CI.FiscalYearID;

      var dtAccount = ds_in.Tables["BudgetAccounts"];

      //Execute operation
      DataTable dtFiscalYear = null;
      DataTable dtBudget2 = null;
      Dictionary<int, List<int>> periodItems;
      // Passing true deletes all existing period rows of the budget; those of the submitted pairs
      // are then inserted back from the worker's snapshot.
      err = SaveBudget(TZ_CI, drBudget, boolSetDefault, true, templateFID, dtAccount, ref dtFiscalYear, ref dtBudget2, out periodItems);
      if (err != TzCommandError.NoError)
      {
        return err;
      }

      var dbm = new TzDBManager(TZ_CI);
      if (iFiscalYearFID != -1)
      {
        //Load the balance of each account in the chosen fiscal year
        DataTable dtAccFiscalValue = null;
        dbm.Table = TzTable.Account;

				dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.balance;

        // One balance per submitted account is read, with the FiscalYearID parameter selecting the
        // chosen source year.
        dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.InList, SQLTransaction.TableColumnToArray(dtAccount, "accountFID"));
        dbm.SetParam(TzFieldParam.FiscalYearID, iFiscalYearFID);
        
        err = dbm.dbSelect(out dtAccFiscalValue);

        if (err != TzCommandError.NoError)
        {
          return err;
        }

				//Insert fiscal year balance to budget amount
        foreach (var intKey in periodItems.Keys)
        {
          //Load prior year balances comparing to budget for each chosen accounts
          var decBalance = (decimal)dtAccFiscalValue.Select("accountID = " + intKey.ToString())[0]["balance"];
          // Each balance is split across the account's cost centers. Every cost center but the
          // last gets balance/count rounded to two decimals, and the last takes what remains: 100
          // over three gives 33.33, 33.33 and 33.34. The balance lookup's [0] requires a row for
          // each account.
          decimal decRest = decBalance;

          for (var i = 0; i < periodItems[intKey].Count; i++)
          {
            decimal decResult;
            
            // With a single cost center the first branch is skipped, and rounding balance/1 keeps
            // the whole balance.
            if (periodItems[intKey].Count > 1 && i == periodItems[intKey].Count - 1)
              decResult = decRest;
            else
              decResult = decimal.Round(decBalance / periodItems[intKey].Count, 2);

            DataTable dt = null;

            // Year as the edited period spreads each share over every month of the fiscal year;
            // inside SaveAmount the DateTime.Now date is replaced by the range start.
            err = SaveAmount(TZ_CI, (int)dtBudget2.Rows[0]["budgetID"], intKey, periodItems[intKey][i], TZ_CI.FiscalYearID, DateTime.Now, decResult, TzBudgetPeriods.Year, TzBudgetPeriods.Month, ref dt);
            if (err != TzCommandError.NoError)
            {
              return err;
            }
            decRest -= decResult;
          }
        }
      }

      // Zeroing runs only when amounts were neither derived from balances nor copied from a
      // template, so rows restored from the snapshot are cleared.
      if (boolUpdateAmounts && iFiscalYearFID == -1 && templateFID == -1)
      {
        dbm.Table = TzTable.BudgetPeriod;
        dbm.DataRow[TzBudgetPeriodFilter.Amount].Value = 0;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzBudgetPeriodFilter.Amount;

        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, (int)dtBudget2.Rows[0]["budgetID"]);
				err = dbm.dbUpdate();

				if (err != TzCommandError.NoError)
				{
					return err;
				}
			}
			// The same distinct BudgetCostCenters query as in GetList, limited to the saved
			// budget.
			DataTable dtBudgetPeriods = null;
			dbm.Table = TzTable.BudgetPeriod;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.CostCenter | TzBudgetPeriodFilter.Budget;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetPeriodFrnFilter.costCenterName;
      dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, (int)dtBudget2.Rows[0]["budgetID"]);
      dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.NotEqual, -1);
      dbm.Order.Add(TzBudgetPeriodFilter.Budget);
      dbm.Order.Add(TzBudgetPeriodFilter.CostCenter);

			err = dbm.dbSelectDistinct(out dtBudgetPeriods);

			if (err != TzCommandError.NoError)
			{
				return err;
			}

      dtBudgetPeriods.TableName = "BudgetCostCenters";
      ds_out.Tables.Add(dtBudgetPeriods);

      ds_out.Tables.Add(dtFiscalYear);
      ds_out.Tables.Add(dtBudget2);

      return TzCommandError.NoError;
    }

    /// <summary>
    /// Spreads decAmount over the months covered by editedPeriods and writes each month's share
    /// onto the existing period row for that budget, account, cost center and date. Shares are
    /// computed per quarter first and then per month; rounding remainders go to the last quarter
    /// and to each quarter's last month. dtRetPeriod returns one row with accountFID and a decimal
    /// column per header column that received an amount.
    /// </summary>
    internal static TzCommandError SaveAmount(TzNetClient TZ_CI, int intBudgetID, int intAccountFID, int intConstCenterFID, int intFiscalYearFID, DateTime datePeriod, decimal decAmount, TzBudgetPeriods  editedPeriods, TzBudgetPeriods periods, ref DataTable dtRetPeriod)
    {
      TzCommandError err = TzCommandError.NoError;
      TzDBManager dbm = new TzDBManager(TZ_CI);

      //Get first and last periods
      DateTime dtLastDateOfTheFiscalYear = DateTime.Now;
      DateTime dtLastDateOfTheSecondFiscalYear = DateTime.Now;
      err = SQLTransaction.GetDates(TZ_CI, ref dtLastDateOfTheFiscalYear, ref dtLastDateOfTheSecondFiscalYear, intFiscalYearFID);

      if (err != TzCommandError.NoError)
      {
        return err;
      }

      dtLastDateOfTheFiscalYear = new DateTime(dtLastDateOfTheFiscalYear.Year, dtLastDateOfTheFiscalYear.Month, 1);
      dtLastDateOfTheSecondFiscalYear = new DateTime(dtLastDateOfTheSecondFiscalYear.Year, dtLastDateOfTheSecondFiscalYear.Month, 1);

      DateTime dtStart = dtLastDateOfTheFiscalYear.Date;
      DateTime dtEnd = dtLastDateOfTheSecondFiscalYear.Date;
      // intPeriodCount is the number of months to write, and intQuarterCount the number of
      // quarters they form.
      int intPeriodCount = 1;
      var intQuarterCount = 1;

      //Calculate the amounts what will spread in the periods between the first and last of fiscal year
      //And fill count to spread the amount
      switch (editedPeriods)
      {
        // A single month: one period and one quarter, so the whole amount lands on datePeriod.
        case TzBudgetPeriods.Month:
          dtStart = datePeriod;
          dtEnd = datePeriod;
          break;
        // Counts up to three months from datePeriod without passing the range end, and sets dtEnd
        // to the last month counted. If datePeriod is the range's last month, the loop counts 2
        // and overshoots, and the else branch corrects this to 1. Starting two months before the
        // end gives 3.
        case TzBudgetPeriods.Quarter:
          dtStart = datePeriod;

          for (int i = 1; i < intMonthInQuarter && dtStart.Date <= dtEnd.Date; dtStart = dtStart.AddMonths(1), i++)
            intPeriodCount++;

          if (dtStart.Date <= dtEnd.Date)
            dtEnd = dtStart;
          else
            intPeriodCount--;

          dtStart = datePeriod;
          break;
        // Counts every month of the range and starts a new quarter every third month: 12 months
        // give 12 and 4, 14 months give 14 and 5. datePeriod moves to the range start, so writing
        // begins there.
        case TzBudgetPeriods.Year:
          intPeriodCount = 0;
          intQuarterCount = 0;
          datePeriod = dtStart;

          while (dtStart <= dtEnd)
          {
            if (intPeriodCount % intMonthInQuarter == 0)
              intQuarterCount++;

            intPeriodCount++;
            dtStart = dtStart.AddMonths(1);
          }

          if (intQuarterCount == 0)
            intQuarterCount++;

          dtEnd = dtStart.AddMonths(-1);
          dtStart = datePeriod;
          break;
        default:
          // Any other value, including combined flags, is rejected before anything is written.
          return TzCommandError.InvalidStructureInput;
      }


      decimal decMonthlyAmount = 0;
      decimal decMonthlyAmountInQuarter = 0;
      decimal decQuarterAmount = 0;
      decimal decQuarterSum = 0;
      var intQuarter = 0;
      dtRetPeriod = null;

      datePeriod = dtStart;

      // The header is built from the display flags in periods and maps each written month onto a
      // column name for dtRetPeriod.
      DataTable dtHeader = new DataTable();
      CreateBudgetGridSchema(dtLastDateOfTheFiscalYear.Date,
        dtLastDateOfTheSecondFiscalYear.Date,
        typeof(DateTime),
        ref dtHeader,
        periods,
        TZ_CI.LocLanguageID);
      dtHeader.Rows.Add(dtHeader.NewRow());

      // A new quarter starts at i = 1 and then at i = 4, 7 and so on, up to the last quarter,
      // which takes all remaining months. A 12-month year with 1000 gives quarters of 250, the
      // last being 1000 minus 750, and months of 83.33, 83.33 and 83.34 in each quarter.
      for (int i = 1; i <= intPeriodCount; i++)
      {
        if (intQuarter == 0 || (intQuarter != intQuarterCount && i % intMonthInQuarter == 1))
        {
          intQuarter++;
          decQuarterAmount = GetQuarterAmount(i, intPeriodCount, intQuarter, intQuarterCount, decAmount, decQuarterSum);
          decQuarterSum += decQuarterAmount;
          decMonthlyAmountInQuarter = 0;

        }

        // decMonthlyAmountInQuarter holds what this quarter has written so far, so GetMonthAmount
        // can give the quarter's last month the rest.
        decMonthlyAmount = GetMonthAmount(i, intPeriodCount, intQuarter, intQuarterCount, decQuarterAmount, decMonthlyAmountInQuarter);

        decMonthlyAmountInQuarter += decMonthlyAmount;


        DataTable dtBudgetPeriods = null;
				dbm.Table = TzTable.BudgetPeriod;
        dbm.DataRow[TzBudgetPeriodFilter.Amount].Value = decMonthlyAmount;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzBudgetPeriodFilter.Amount;

        dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.Amount | TzBudgetPeriodFilter.PeriodDate;
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetID);
        dbm.Criteria.Add(TzBudgetPeriodFilter.PeriodDate, TzSQLOperator.Equal, datePeriod.Date);
        dbm.Criteria.Add(TzBudgetPeriodFilter.Account, TzSQLOperator.Equal, intAccountFID);
        dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.Equal, intConstCenterFID);

        // dbUpdate sets the amount on the matching row and returns it. Rows[0] below requires that
        // the period row exists, as InsertBudgetPeriods creates them.
        err = dbm.dbUpdate(out dtBudgetPeriods);
        if (err != TzCommandError.NoError)
        {
          return err;
        }

        dtBudgetPeriods.TableName = "Periods";

        // The single result row is created on the first month, and its accountFID is taken from
        // the updated period row.
        if (dtRetPeriod == null)
        {
					//Creating a return budget periods with new ID to a new master-detail with ID param, this will build grid
					//ID and AccountFID will request the new table
          dtRetPeriod = new DataTable("Periods");
          dtRetPeriod.Rows.Add(dtRetPeriod.NewRow());
          dtRetPeriod.Columns.Add("accountFID", typeof(int));
          dtRetPeriod.Rows[0]["accountFID"] = (int)dtBudgetPeriods.Rows[0]["accountFID"];
        }

				// A month is shown under the first header column carrying its date. When the
				// header has no column for that month, the amount is added to the latest earlier
				// header column already in the result. With a Quarter-only header, for example,
				// the second and third months of a quarter add onto that quarter's column.
				DataColumn dc = null;

				//We match dates with headers in case of year or quarter saving, as column name is the identifier
				foreach (DataColumn dc2 in dtHeader.Columns)
				{
					if ((DateTime)dtHeader.Rows[0][dc2.ColumnName] == datePeriod)
					{
						dtRetPeriod.Columns.Add(dc2.ColumnName, typeof(decimal));
						dtRetPeriod.Rows[0][dc2.ColumnName] = dtBudgetPeriods.Rows[0]["amount"];
            dc = dc2;
            break;
					}
				}

				if (dc == null)
				{
					var datSelectedPeriod = dtStart;

          foreach (DataColumn dc2 in dtHeader.Columns)
            if ((DateTime)dtHeader.Rows[0][dc2.ColumnName] <= datePeriod && (DateTime)dtHeader.Rows[0][dc2.ColumnName] >= datSelectedPeriod && dtRetPeriod.Columns.IndexOf(dc2.ColumnName) != -1)
              dc = dc2;

          if (dc != null)
            dtRetPeriod.Rows[0][dc.ColumnName] = (decimal)dtRetPeriod.Rows[0][dc.ColumnName] + (decimal)dtBudgetPeriods.Rows[0]["amount"];
				}

        // Period rows are stored per month start, so stepping one month moves to the next row to
        // update.
        datePeriod = datePeriod.AddMonths(1);
      }

      return TzCommandError.NoError;
    }

    /// <summary>
    /// Validates the Budget input but reads only its first row. It looks up the client's default
    /// flags for the header layout, calls the worker for the client's current fiscal year, and
    /// returns the changed columns through the client's out tables.
    /// </summary>
    internal static TzCommandError SaveAmount(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      //Input check
      TzCommandError err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              -1,
                                              new object[] { "budgetID", "System.Int32",
                                                             "accountFID", "System.Int32",
                                                             "costCenterFID", "System.Int32",
                                                             "periodDate", "System.DateTime",
                                                             "amount", "System.Decimal",
                                                             "editedPeriod", "System.Int32"
                                              });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudget = ds_in.Tables["Budget"];
      int intBudgetID = (int)dtBudget.Rows[0]["budgetID"];
      int intAccountFID = (int)dtBudget.Rows[0]["accountFID"];
      int intCostCenter = (int)dtBudget.Rows[0]["costCenterFID"];
      DateTime dtPeriodDate = (DateTime)dtBudget.Rows[0]["periodDate"];
      decimal decAmount = (decimal)dtBudget.Rows[0]["amount"];
      TzBudgetPeriods editedPeriods = (TzBudgetPeriods)(int)dtBudget.Rows[0]["editedPeriod"];

      TzDBManager dbm = new TzDBManager(TZ_CI);

			DataTable dtTemp = null;
      dbm.Table = TzTable.IsDefault;
      dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.DefBudgetPeriodFID;
      dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

      err = dbm.dbSelect(out dtTemp);
      if (err != TzCommandError.NoError)
        return err;

      TzBudgetPeriods defBudgetPeriod = (TzBudgetPeriods)(Convert.ToInt32(dtTemp.Rows[0]["defBudgetPeriodFID"]));

      DataTable dtRetPeriod = null;

      err = SaveAmount(
        TZ_CI, intBudgetID, intAccountFID, intCostCenter, TZ_CI.FiscalYearID, dtPeriodDate, decAmount, editedPeriods, defBudgetPeriod, ref dtRetPeriod);
      if (err != TzCommandError.NoError)
        return err;
      
      TZ_CI.AddOutTable(dtRetPeriod);

      return err;
    }

    /// <summary>
    /// Inserts one period row per month, from dateFrom's month through dateUntil's month inclusive,
    /// without setting an amount: a 12-month range gives 12 rows and an inverted range none. The
    /// caller's dbm is reused and is left set to BudgetPeriod with the last row.
    /// </summary>
    internal static TzCommandError InsertBudgetPeriods(TzDBManager dbm, int intAccountFID, int intCostCenterFID, int intBudgetFID, DateTime dateFrom, DateTime dateUntil)
    {
      TzCommandError err = TzCommandError.NoError;

      TzDataRow drBdgPeriod;

      dateFrom = new DateTime(dateFrom.Year, dateFrom.Month, 1);
      dateUntil = new DateTime(dateUntil.Year, dateUntil.Month, 1);

      DataTable dtRetPeriod = null;

      for (; dateUntil.Date.CompareTo(dateFrom.Date) >= 0; dateFrom = dateFrom.AddMonths(1))
      {
        drBdgPeriod = new TzDataRow(TzTable.BudgetPeriod);
        drBdgPeriod[TzBudgetPeriodFilter.Account].Value = intAccountFID;
        drBdgPeriod[TzBudgetPeriodFilter.CostCenter].Value = intCostCenterFID;
        drBdgPeriod[TzBudgetPeriodFilter.Budget].Value = intBudgetFID;
        drBdgPeriod[TzBudgetPeriodFilter.PeriodDate].Value = dateFrom.Date;

        dbm.Table = TzTable.BudgetPeriod;
        dbm.DataRow = drBdgPeriod;

        err = dbm.dbInsert(out dtRetPeriod);
        if (err != TzCommandError.NoError)
          return err;
      }

      return TzCommandError.NoError;
    }

    /// <summary>
    /// Reads a header and BudgetAccounts rows from the client's ds_in and resolves account codes to
    /// IDs. It creates the budget through the worker without a reset, then writes each imported
    /// amount through SaveAmount, with periodType as both the edited and the header period. Any
    /// unknown account code stops the import before anything is saved and returns an error protocol
    /// listing the codes.
    /// </summary>
    internal static TzCommandError ImportBudget(TzNetClient TZ_CI)
    {
      //Validation check
      TzCommandError err = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in,
                                              "Budget",
                                              1,
                                              new object[] { "name", "System.String", 24,
                                                             "comment", "System.String", 64,
                                                             "periodType", "System.Int32",
                                                             "isDefault", "System.Boolean" });
      if (err != TzCommandError.NoError)
        return err;

      Dictionary<int, List<int>> dicBudgetPeriods;
      err = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in,
                                              "BudgetAccounts",
                                              -1,
				                                      new object[] { "accountCode", "System.String", 22,
                                                             "costCenterFID", "System.Int32",
                                                             "periodDate", "System.DateTime",
                                                             "amount", "System.Decimal" });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudgetPeriods = TZ_CI.ds_in.Tables["BudgetAccounts"];

      List<string> notFoundedAccounts = new List<string>();
      Dictionary<string, int> dicAccountFID = new Dictionary<string, int>();
      Dictionary<string, List<int>> dicCostCenterIDByAccounts = new Dictionary<string, List<int>>();

      TzDBManager dbm = new TzDBManager(TZ_CI);
      
      dbm.Table = TzTable.Account;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.Code;
      dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
      DataTable dtAccount = null;
      DataTable dtAccountPeriods = new DataTable();
      err = dbm.dbSelect(out dtAccount);

      if (err != TzCommandError.NoError)
        return err;

      dtAccountPeriods.Columns.Add("accountFID", typeof(int));
      dtAccountPeriods.Columns.Add("costCenterFID", typeof(int));

      // Before mapping, account-level rows (-1) are dropped for accounts that also have rows per
      // cost center.
      FilterInvalidPeriods(dtBudgetPeriods);

      foreach (DataRow drPeriod in dtBudgetPeriods.Rows)
      {
        string strAccountCode = drPeriod["accountCode"].ToString();
        var intCostCenterID = (int)drPeriod["costCenterFID"];
        
        // Unknown codes are recorded once, and their later rows are skipped without another
        // lookup.
        if (notFoundedAccounts.Contains(strAccountCode))
          continue;

        // Only a new (code, cost center) combination does the lookup and adds a row to
        // dtAccountPeriods, so the worker sees each pair once while amount rows repeat per period.
        if ((!dicCostCenterIDByAccounts.ContainsKey(strAccountCode)
          || !dicCostCenterIDByAccounts[strAccountCode].Contains(intCostCenterID)))
        {
          // Single quotes are doubled to fit the string literal syntax of DataTable.Select.
          DataRow[] accountRows = dtAccount.Select(string.Format("code = '{0}'", strAccountCode.Replace("'", "''")));
          if (accountRows.Length == 0)
          {
            notFoundedAccounts.Add(strAccountCode);
            continue;
          }
          if (!dicAccountFID.ContainsKey(strAccountCode))
          {
            dicAccountFID.Add(strAccountCode, (int)accountRows[0]["accountID"]);
          }

          if (!dicCostCenterIDByAccounts.ContainsKey(strAccountCode))
          {
            dicCostCenterIDByAccounts.Add(strAccountCode, new List<int>());
          }
          
          dicCostCenterIDByAccounts[strAccountCode].Add(intCostCenterID);


          DataRow drAccountPeriod = dtAccountPeriods.NewRow();
          drAccountPeriod["accountFID"] = (int)accountRows[0]["accountID"];
          drAccountPeriod["costCenterFID"] = intCostCenterID;

          dtAccountPeriods.Rows.Add(drAccountPeriod);
        }

      }

      if (notFoundedAccounts.Count > 0)
      {
        // Each unknown code becomes one error item on an Account row carrying just that code.
        var dtRet = new TzErrorProtocol(TzTable.Account);

        foreach (var strAccountCode in notFoundedAccounts)
        {
          var drTemp = new TzDataRow(TzTable.Account);
          drTemp[TzAccountFrnFilter.Code].Value = strAccountCode;
          dtRet.Add(new TzErrorItem(TzCommandError.AccountImportNotExistingError, drTemp));
        }
        TZ_CI.AddOutTable(dtRet.ToDataTable());

        return TzCommandError.AccountImportNotExistingError;
      }

      TzDataRow drBudget = new TzDataRow(TZ_CI.ds_in.Tables["Budget"].Rows[0]);
      drBudget[TzBudgetFilter.FiscalYearID].Value = TZ_CI.FiscalYearID;
      // The input's isDefault decides whether the new budget becomes the fiscal year's default.
      var boolUpdateDefBudget = drBudget[TzBudgetFrnFilter.IsDefault].BooleanValue;


      //Create Header
      DataTable dtFiscalYear = null;
      DataTable dtBudget = null;

      // resetAllAccounts false deletes and re-creates only the imported pairs; -1 means no
      // template.
      err = SaveBudget(TZ_CI, drBudget, boolUpdateDefBudget, false, -1, dtAccountPeriods, ref dtFiscalYear, ref dtBudget, out dicBudgetPeriods);

      if (err != TzCommandError.NoError)
        return err;

      var intPeriodType = (int)TZ_CI.ds_in.Tables["Budget"].Rows[0]["periodType"];

      DataTable dtRetPeriod = null;
      //Save items
      foreach (DataRow drPeriod in dtBudgetPeriods.Rows)
      {
        string strAccountCode = drPeriod["accountCode"].ToString();
        // Every code reaching this point was found above, otherwise the method would already have
        // returned.
        var intAccountID = dicAccountFID[strAccountCode];
        var intCostCenterID = (int)drPeriod["costCenterFID"];
        DateTime datePeriod = (DateTime)drPeriod["periodDate"];
        decimal decAmount = (decimal)drPeriod["amount"];



        // Each row is spread by periodType: Month writes only its own month, Quarter up to three
        // months from its date, and Year the whole range regardless of date. Rows for the same
        // pair and month overwrite each other, because SaveAmount updates rather than adds.
        err = SaveAmount(TZ_CI,
          (int)dtBudget.Rows[0]["budgetID"],
          intAccountID,
          intCostCenterID,
          TZ_CI.FiscalYearID,
          datePeriod,
          decAmount,
          (TzBudgetPeriods)intPeriodType,
          (TzBudgetPeriods)intPeriodType,
          ref dtRetPeriod);

        if (err != TzCommandError.NoError)
          return err;
      }

      return err;
    }

    /// <summary>
    /// Removes the account-level rows (-1) of any account code that also has a row with a real cost
    /// center: rows A/-1, A/5 and B/-1 leave A/5 and B/-1. Rows are collected first and removed
    /// after the scan, so the indexes stay valid during it.
    /// </summary>
    private static void FilterInvalidPeriods(DataTable dtAccountPeriod)
    {
      List<string> existedAccounts = new List<string>();
      List<DataRow> dicCCByAccToRemove = new List<DataRow>();

      for (var i = 0; i < dtAccountPeriod.Rows.Count; i++)
      {
        var drPeriod = dtAccountPeriod.Rows[i];
        string strAccountCode = drPeriod["accountCode"].ToString();


        // Only the first real-cost-center row of a code runs the Select, so each -1 row is
        // collected once.
        if (!existedAccounts.Contains(strAccountCode))
        {
          if ((int)drPeriod["costCenterFID"] != -1)
          {

            //Mark that cost center is handling
            existedAccounts.Add(strAccountCode);

            //Select out from the import table those sum cost center rows that has standard cost centers with the same account      
            dicCCByAccToRemove.AddRange(dtAccountPeriod.Select(string.Format("accountCode = '{0}' AND costCenterFID = -1", strAccountCode.Replace("'", "''"))));
          }
        }
      }

      foreach (var drRemove in dicCCByAccToRemove)
      {
        dtAccountPeriod.Rows.Remove(drRemove);
      }
    }

    /// <summary>
    /// Deletes the listed budgets and their period rows while keeping the fiscal year's default
    /// meaningful. The default is set to -1 during the deletion. Afterwards it is restored to the
    /// old default if that budget survived, set to another remaining budget if it did not, or left
    /// at -1 when none remain. The deleted rows are moved to ds_out.
    /// </summary>
    internal static TzCommandError DeleteBudget(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              -1,
                                              new object[] { "budgetID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudget = ds_in.Tables["Budget"];


      //Get the default budget of the fiscal year
      TzDBManager dbm = new TzDBManager(TZ_CI);
			dbm.Table = TzTable.FiscalYear;
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DefaultBudget;
      dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, TZ_CI.FiscalYearID);

      TzDataTable dtFiscalYear;
			err = dbm.dbSelect(out dtFiscalYear);
			if (err != TzCommandError.NoError)
				return err;


			//Set fiscal year default defbudgetFID to non-existent budgetFID
			dbm.Table = TzTable.FiscalYear;
			// The default is cleared before anything is removed.
			dbm.DataRow[TzFiscalYearFilter.DefaultBudget].Value = -1;
			dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.DefaultBudget;
			dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
      err = dbm.dbUpdate();
			if (err != TzCommandError.NoError)
				return err;

			// TzRemover runs on the input table before the budgets are deleted here; its output
			// goes to the client's ds_out.
			TzRemover rem = new TzRemover(dtBudget);
      err = rem.Remove(TZ_CI, TZ_CI.ds_out);
      if (err != TzCommandError.NoError)
        return err;

      // Stays true while the old default budget is not among the deleted ones.
      bool boolNewDef = true;

      foreach (DataRow dr in dtBudget.Rows)
      {
        var intBudgetKey = (int)dr["budgetID"];
        if (intBudgetKey == dtFiscalYear.Rows[0][TzFiscalYearFilter.DefaultBudget].IntValue)
          boolNewDef = false;

				dbm.Table = TzTable.Budget;
        dbm.Criteria.Add(TzBudgetFilter.Id, TzSQLOperator.Equal, intBudgetKey);
        err = dbm.dbDelete();
        if (err != TzCommandError.NoError)
          return err;

				dbm.Table = TzTable.BudgetPeriod;
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetKey);
        err = dbm.dbDelete();
        if (err != TzCommandError.NoError)
          return err;
      }

      TzDataTable dtBudget2 = null;

      if (!boolNewDef)
      {
				//Get another budget exsiting yet to set def budget in the fiscal year
				dbm.Table = TzTable.Budget;
        dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.Id;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetFrnFilter.IsDefault;
        dbm.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
        // Remaining budgets are ordered by their default flag, and the first row is used as the
        // new default.
        dbm.Order.Add(TzBudgetFrnFilter.IsDefault);
        err = dbm.dbSelect(out dtBudget2);
        if (err != TzCommandError.NoError)
          return err;
      }

      if (boolNewDef || (dtBudget2 != null &&  dtBudget2.Rows.Count > 0))
      {
        //Set defbudget to fiscal year
				dbm.Table = TzTable.FiscalYear;
        // If the old default was 7 and budget 3 was deleted, 7 is written back; if 7 itself was
        // deleted, the first remaining budget's ID is written.
        dbm.DataRow[TzFiscalYearFilter.DefaultBudget].Value = boolNewDef ? dtFiscalYear.Rows[0][TzFiscalYearFilter.DefaultBudget].IntValue : dtBudget2.Rows[0].ID;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.DefaultBudget;
        dbm.Criteria.Add(TzFiscalYearFilter.Id, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
       
				err = dbm.dbUpdate();

				if (err != TzCommandError.NoError)
					return err;
      }

			//Return the deleted budgets
      ds_in.Tables.Remove(dtBudget);
      // A DataTable belongs to one DataSet at a time, so it is removed from ds_in first; adding it
      // to ds_out while ds_in still owns it would throw.
      if (dtBudget != null)
        ds_out.Tables.Add(dtBudget);

      return err;
    }
    /// <summary>
    /// For each input row, deletes the period rows of that budget, account and cost center; a cost
    /// center of -1 targets the account-level rows. Empty input returns NoError and leaves the
    /// table in ds_in.
    /// </summary>
    internal static TzCommandError DeleteAccount(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              -1,
                                              new object[] { "budgetID", "System.Int32",
                                                             "accountFID", "System.Int32",
                                                             "costCenterFID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudget = ds_in.Tables["Budget"];

			if(dtBudget.Rows.Count == 0)
				return TzCommandError.NoError;

			foreach (DataRow dr in dtBudget.Rows)
      {
        var intBudgetKey = (int)dr["budgetID"];
        var intAccountFID = (int)dr["accountFID"];
        var intCostCenterFID = (int)dr["costCenterFID"];

        //Delete account by cost center
        var dbm = new TzDBManager(TZ_CI);
				dbm.Table = TzTable.BudgetPeriod;
        dbm.Criteria.Add(TzBudgetPeriodFilter.Account, TzSQLOperator.Equal, intAccountFID);
        dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.Equal, intCostCenterFID);
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetKey);
        err = dbm.dbDelete();
        if (err != TzCommandError.NoError)
          return err;
      }
      // Moved between the DataSets in this order for the same ownership reason as in DeleteBudget.
      ds_in.Tables.Remove(dtBudget);
      ds_out.Tables.Add(dtBudget);

      return TzCommandError.NoError;
    }

    /// <summary>
    /// For each input row, deletes every period row of that cost center in that budget, across all
    /// accounts. Empty input returns NoError without moving the table.
    /// </summary>
    internal static TzCommandError DeleteCostCenter(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError err = SQLTransaction.CheckOnInputValues(ds_in,
                                              "Budget",
                                              -1,
                                              new object[] { "budgetID", "System.Int32",
                                                             "costCenterFID", "System.Int32" });
      if (err != TzCommandError.NoError)
        return err;

      DataTable dtBudget = ds_in.Tables["Budget"];
			if(dtBudget.Rows.Count == 0)
				return TzCommandError.NoError;

			foreach (DataRow dr in dtBudget.Rows)
      {
        var intBudgetKey = (int)dr["budgetID"];
        var intCostCenterFID = (int)dr["costCenterFID"];

        //Delete all accounts of the cost center
        var dbm = new TzDBManager(TZ_CI);
				dbm.Table = TzTable.BudgetPeriod;
        dbm.Criteria.Add(TzBudgetPeriodFilter.CostCenter, TzSQLOperator.Equal, intCostCenterFID);
        dbm.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.Equal, intBudgetKey);
        err = dbm.dbDelete();
        if (err != TzCommandError.NoError)
          return err;
      }
      ds_in.Tables.Remove(dtBudget);
      ds_out.Tables.Add(dtBudget);

      return TzCommandError.NoError;
    }

    /// <summary>
    /// "y" is the .NET year-month standard format, rendered in the client's culture; because it
    /// includes the year, month column names stay distinct across ranges longer than a year.
    /// </summary>
    internal static string strMonthFormat = "y"; //Year and Month
    /// <summary>
    /// Sets the spacing of quarter columns and the grouping used when amounts are split into
    /// quarters and months.
    /// </summary>
    internal static int intMonthInQuarter = 3;
    /// <summary>
    /// The number of decimals to which quarter and month shares are rounded.
    /// </summary>
    internal static int intBudgetAmountTrancate = 2;
    /// <summary>
    /// Quarter columns are named by their number followed by this caption, so the second quarter is
    /// "2" plus the caption.
    /// </summary>
    internal static string strQuarterCaption = "[%Quarter]";
    internal static string strYearCaption = "[%Year]";

    /// <summary>
    /// Appends grid columns for every month from dateFrom's month through dateUntil's month. A Year
    /// column comes first when flagged. Then, for each month, a quarter column precedes every third
    /// month, starting with the first, when flagged, followed by the month column when flagged.
    /// Returns the number of months: 12 months with all flags give 17 columns.
    /// </summary>
    private static int CreateBudgetGridSchema(DateTime dateFrom, DateTime dateUntil, Type columnType, ref DataTable dtBudget, TzBudgetPeriods periods, int locLanguageFID)
    {
      dateFrom = new DateTime(dateFrom.Year, dateFrom.Month, 1);
      dateUntil = new DateTime(dateUntil.Year, dateUntil.Month, 1);

      var intI = 0;
      var intQuarter = 1;

      if (((int)periods & (int)TzBudgetPeriods.Year) > 0)
      {
        AddColumn(ref dtBudget, strYearCaption, columnType, dateFrom, TzBudgetPeriods.Year);
      }

      while (dateUntil.CompareTo(dateFrom) >= 0)
      {
        if (((int)periods & (int)TzBudgetPeriods.Quarter) > 0 && intI % intMonthInQuarter == 0)
        {
          AddColumn(ref dtBudget, intQuarter.ToString() + strQuarterCaption, columnType, dateFrom, TzBudgetPeriods.Quarter);
          intQuarter++;
        }

        if (((int)periods & (int)TzBudgetPeriods.Month) > 0)
        {
          var cInfo = LocalizationLanguage.FromCode(locLanguageFID).CultureInfo;
          AddColumn(ref dtBudget, dateFrom.ToString(strMonthFormat, cInfo), columnType, dateFrom, TzBudgetPeriods.Month);
        }

        intI++;

        dateFrom = dateFrom.AddMonths(1);
      }
      return intI;
    }
		//Gridet épító metódus
    private static void AddColumn(ref DataTable dt, string columnName, Type columnType, DateTime dateFrom, TzBudgetPeriods period)
    {
      // Column names must be unique within the table; a duplicate name makes Columns.Add throw.
      dt.Columns.Add(columnName, columnType);

      // The default carries the column's value: its month start for DateTime, 0 for decimal, and
      // the period type for int. The header tables get their values only from these defaults.
      if (columnType.Equals(typeof(DateTime)))
        dt.Columns[columnName].DefaultValue = dateFrom.Date;
      
      if (columnType.Equals(typeof(decimal)))
        dt.Columns[columnName].DefaultValue = 0;
      
      if (columnType.Equals(typeof(int)))
        dt.Columns[columnName].DefaultValue = (int)period;
    }

    //A negyedéves összegek számítására szolgáló metódus
    private static decimal GetQuarterAmount(int currPeriod, int periodCount, int currQuarter, int quarterCount, decimal fullAmount, decimal sumAmount)
    {
      // A span of up to three months fits in one quarter, so the whole amount goes to it.
      if (periodCount == 1 || periodCount <= intMonthInQuarter)
        return fullAmount;

      if (currQuarter != quarterCount)
      {
        // When the months divide evenly by the quarter count, the quarters share equally: 12
        // months and 4 quarters give amount/4. Otherwise each quarter gets three months' worth: 14
        // months with 1000 gives 214.29 per quarter.
        if (periodCount % quarterCount == 0)
          return Decimal.Round(fullAmount / quarterCount, intBudgetAmountTrancate);

        return Decimal.Round(fullAmount / periodCount * intMonthInQuarter, intBudgetAmountTrancate);
      }

      // The last quarter takes the rest, absorbing the rounding: in the 14-month case, 1000 minus
      // 4 × 214.29 = 142.84.
      return fullAmount - sumAmount;
    }
    //A havi összegek számítására szolgáló metódus
    private static decimal GetMonthAmount(int currPeriod, int periodCount, int currQuarter, int quarterCount, decimal quarterAmount, decimal sumAmount)
    {
			//Ha csak 1 hónap van, akkor a teljes egyszeri összeg az övé. (a quarter param értéke, mivel az is ezt mutatja)
			if (periodCount == 1)
				return quarterAmount;

      // A month that is neither its quarter's last month nor the final month gets the quarter
      // amount divided by that quarter's month count, rounded. A short last quarter divides by its
      // leftover months: with 14 months, month 13 gets half of quarter 5, and a two-month quarter
      // edit gives half to each month.
      if (currPeriod != periodCount && currPeriod % intMonthInQuarter != 0)
      {
				var months = intMonthInQuarter;
        if (currQuarter == quarterCount && periodCount % intMonthInQuarter != 0)
          months = periodCount % intMonthInQuarter;

				return Decimal.Round(quarterAmount / months, intBudgetAmountTrancate);
      }

			//Az utolsóra marad a (negyadév o.a negyedév)-(eddigi kerekített sum)
			return quarterAmount - sumAmount;
    }
  }
}
