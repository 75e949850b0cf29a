/*
 * Adds from/to cost center codes and their names to each column of the multi-amount report filter,
 * and resolves those names when the filter is read back. CreateFilter runs the base setup, then
 * adds four empty string fields per column (columnFrom, columnTo, columnNameFrom, columnNameTo) to
 * the filter's first row. GetFilter runs the base read, loads the cost center table and the
 * client's budgets, and walks the columns. Budget columns get their budget name, and non-blank
 * from/to codes are looked up by code to fill the matching name fields. The cost center and budget
 * tables are then added to the report's output tables, in that order.
 */
using System;
using System.ServiceModel;
using System.Data;

using IxtaVik;
using DradeRia;

namespace JalraRex
{
    internal class TzMultiCostCenterReport : TzMultiAmountReport
    {
        internal override TzReportType Type { get { return TzReportType.MultyCostCenter; } }

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK) return err;

            // The fields are seeded with empty strings, so the string casts and Trim calls in
            // GetFilter have a value to work on.
            for (int id = 1; id <= ColumnCount; id++)
            {
                // cost center code from
                m_reportFilter.Columns.Add("columnFrom" + id.ToString(), typeof(String));
                m_reportFilter.Rows[0]["columnFrom" + id.ToString()] = string.Empty;

                // cost center code to
                m_reportFilter.Columns.Add("columnTo" + id.ToString(), typeof(String));
                m_reportFilter.Rows[0]["columnTo" + id.ToString()] = string.Empty;

                // cost center name from
                m_reportFilter.Columns.Add("columnNameFrom" + id.ToString(), typeof(String));
                m_reportFilter.Rows[0]["columnNameFrom" + id.ToString()] = string.Empty;

                // cost center name to
                m_reportFilter.Columns.Add("columnNameTo" + id.ToString(), typeof(String));
                m_reportFilter.Rows[0]["columnNameTo" + id.ToString()] = string.Empty;
            }

            return TzCommandError.OK;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK) return err;

            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
            
            DataTable dtCostCenter = null;
            // A failed load returns before the budgets are queried.
            err = TZ_CI.GetCostCenterTable(true, false, true, true, ref dtCostCenter);
            if (err != TzCommandError.OK) return err;

            DataTable dtBudget = null;

            dbManager.Table = TzTable.Budget;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzBudgetFrnFilter.ClientFID, TzSQLOperator.Equal,
                TZ_CI.ClientID, true);

            err = dbManager.dbSelect(out dtBudget);
            if (err != TzCommandError.OK) return err;

            dtBudget.TableName = "AllBudgets";

            for (int column = 1; column <= ColumnCount; column++)
            {
                // Codes are read from m_reportFilter's first row, while the type and item ID come
                // from FilterRow.
                string codeFrom = (string)m_reportFilter.Rows[0]["columnFrom" + column.ToString()];
                string codeTo = (string)m_reportFilter.Rows[0]["columnTo" + column.ToString()];
                // Only Budget columns with a columnItemFID other than -1 get a name here. If no
                // budget matches, columnName keeps its current value.
                if ((int)FilterRow["columnType" + column.ToString()] == (int)TzAmountReportColumnType.Budget)
                {
                    if ((int)FilterRow["columnItemFID" + column.ToString()] != -1)
                    {
                        DataRow[] drBudget = dtBudget.Select("budgetID = " + FilterRow["columnItemFID" + column.ToString()].ToString());
                        if (drBudget.Length != 0)
                            FilterRow["columnName" + column.ToString()] = drBudget[0]["name"];
                    }
                }

                // A blank or whitespace-only code skips the lookup, so its name field stays as it
                // was (empty after CreateFilter).
                if (codeFrom.Trim() != string.Empty)
                {
                    // The code is trimmed and its single quotes doubled so it stays one literal in
                    // the DataTable filter expression. For example, A'1 becomes code = 'A''1'.
                    DataRow[] drCostCenter = dtCostCenter.Select("code = '" + codeFrom.Trim().Replace("'", "''") + "'");
                    if (drCostCenter.Length != 0)
                        m_reportFilter.Rows[0]["columnNameFrom" + column.ToString()] = drCostCenter[0]["name"];
                }
                if (codeTo.Trim() != string.Empty)
                {
                    DataRow[] drCostCenter = dtCostCenter.Select("code = '" + codeTo.Trim().Replace("'", "''") + "'");
                    // If no cost center matches, the name field keeps its previous value.
                    if (drCostCenter.Length != 0)
                        m_reportFilter.Rows[0]["columnNameTo" + column.ToString()] = drCostCenter[0]["name"];
                }
            }

            TzReportBase.AddOutReportFilterTable(TZ_CI, dtCostCenter);
            TzReportBase.AddOutReportFilterTable(TZ_CI, dtBudget);
            
            // err here is the OK result of dbSelect.
            return err;
        }

    }
}
