/*
 * Adds a per-column flag and display name to the multi-amount report filter, then fills those
 * names when the filter is read back. CreateFilter runs the base setup, then adds a columnIsCF and
 * a columnName field for each of the ColumnCount columns to the filter's first row. GetFilter runs
 * the base read, loads every budget of the client, and sets each column's name from its fiscal
 * year or budget, depending on the column type. The budget table is then added to the report's
 * output tables as "AllBudgets".
 */
using System;
using System.ServiceModel;
using System.Data;

using IxtaVik;
using DradeRia;

namespace JalraRex
{
    internal class TzMultiBalanceReport : TzMultiAmountReport
    {
        internal override TzReportType Type { get { return TzReportType.MultiBalance; } }

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK) return err;

            // Each new field goes into row 0, and its default is set there, so that row must
            // already exist after the base call.
            for (int id = 1; id <= ColumnCount; id++)
            {
                m_reportFilter.Columns.Add("columnIsCF" + id.ToString(), typeof(bool));
                m_reportFilter.Rows[0]["columnIsCF" + id.ToString()] = false;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // column name
                m_reportFilter.Columns.Add("columnName" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["columnName" + id.ToString()] = string.Empty;
            }

            return TzCommandError.OK;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK) return err;

            // The select is limited to budgets whose client matches TZ_CI.ClientID.
            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
            DataTable dtBudget = null;

            dbManager.Table = TzTable.Budget;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzBudgetFrnFilter.ClientFID, TzSQLOperator.Equal,
                TZ_CI.ClientID, true);

            err = dbManager.dbSelect(out dtBudget);
            if (err != TzCommandError.OK) return err;

            // AddOutReportFilterTable publishes the table under this name.
            dtBudget.TableName = "AllBudgets";

            for (int column = 1; column <= ColumnCount; column++)
            {
                // Clearing the name first means any column that is skipped or has no match ends up
                // with an empty name instead of an old one.
                FilterRow["columnName" + column.ToString()] = string.Empty;
                TzAmountReportColumnType i = (TzAmountReportColumnType)((int)FilterRow["columnType" + column.ToString()]);
                switch (i)
                {
                    case TzAmountReportColumnType.Balance:
                        // A fiscalYearFID of -1 skips the lookup. For example, fiscalYearFID 5
                        // selects the dtFiscalYear row with fiscalYearID 5 and copies its name.
                        if ((int)FilterRow["fiscalYearFID" + column.ToString()] == -1) continue;
                        DataRow[] drFiscalYear = dtFiscalYear.Select("fiscalYearID = " + FilterRow["fiscalYearFID" + column.ToString()].ToString());
                        if (drFiscalYear.Length == 0) continue;
                        FilterRow["columnName" + column.ToString()] = drFiscalYear[0]["name"];
                        break;
                    case TzAmountReportColumnType.Budget:
                        // A columnItemFID of -1 skips the lookup. Otherwise the budget whose
                        // budgetID equals columnItemFID gives the name.
                        if ((int)FilterRow["columnItemFID" + column.ToString()] != -1)
                        {
                            DataRow[] drBudget = dtBudget.Select("budgetID = " + FilterRow["columnItemFID" + column.ToString()].ToString());
                            if (drBudget.Length == 0) continue;
                            FilterRow["columnName" + column.ToString()] = drBudget[0]["name"];
                        }
                        break;
                    // Columns of any other type keep the empty name.
                    default: continue;
                }
            }

            TzReportBase.AddOutReportFilterTable(TZ_CI, dtBudget);

            // err here is the OK result of dbSelect.
            return err;
        }
    }
}
