/*
 * Extends the account statement with budget figures per account. CreateFilter adds a budgetFID
 * filter value that defaults to -1. GetFilter offers the fiscal year's budgets as a filter table
 * to choose from. OnGetCustomDataMemeber then sums the periods of the chosen budget, or of the
 * default budget when the value is -1, into an extra out table. That table is related to the
 * statement rows by account code before the base data member is built.
 */
using System;
using System.Data;
using System.Collections;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Account statement report which prints the budget as well in an extra column.
    /// </summary>
    class TzAccountStatementReportWithBudget : TzAccountStatementReport
    {
        /// <summary>
        /// Gibt den Reporttyp zurück.
        /// </summary>
        /// <value>Der Typ des Reportes.</value>
        internal override TzReportType Type { get { return TzReportType.AccountStatementWithBudget; } }

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None)
                return err;
            // The base filter must exist first, because the column is added to its table and row 0
            // is written; -1 marks that no budget was chosen.
            m_reportFilter.Columns.Add("budgetFID", typeof(int));
            m_reportFilter.Rows[0]["budgetFID"] = -1;
            return TzCommandError.None;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.None)
                return err;

            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtBudget = null;
            dbManager.Table = TzTable.Budget;
            dbManager.SelFlt = dbManager.SelFlt.All;

            // Only budgets of the client's fiscal year are listed, so the choice offered matches
            // the year being reported.
            dbManager.Criteria.Add(TzBudgetFilter.Year, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
            err = dbManager.dbSelect(out dtBudget);
            if (err != TzCommandError.None)
                return err;

            AddOutReportFilterTable(TZ_CI, dtBudget); // add a table with all budgets.

            return TzCommandError.None;
        }

        protected override TzCommandError OnGetCustomDataMemeber(TzNetClient TZ_CI, IList accountList, DateTime dateFrom, DateTime dateUntil)
        {
            int budgetID = (int)FilterRow["budgetFID"];

            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtBudgetPeriods;

            dbManager.Table = TzTable.BudgetPeriod;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzBudgetPeriodFilter.AccountFID, TzSQLOperator.In, accountList, true);
            dbManager.Criteria.Add(TzBudgetPeriodFrnFilter.YearFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            // -1 is the value set in CreateFilter, so without an explicit choice the periods of
            // the budget flagged as default are used.
            if (budgetID != -1)
            {
                dbManager.Criteria.Add(TzBudgetPeriodFilter.BudgetFID, TzSQLOperator.Equal, budgetID, true);
            }
            else
            {
                dbManager.Criteria.Add(TzBudgetPeriodFrnFilter.isDefaultBudget, TzSQLOperator.Equal, true, true);
            }
            TzCommandError err = dbManager.dbSelect(out dtBudgetPeriods);
            if (err != TzCommandError.None)
                return err;

            // sum up the budgets for the corresponding accounts.
            dbManager.Table = TzTable.Account;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.AccountsPkey;

            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzAccountFrnFilter.name | TzAccountFrnFilter.code;
            dbManager.Criteria.Add(TzAccountFilter.AccountsPkey, TzSQLOperator.In, accountList, true);

            DataTable dtAccountsWithBudget;
            err = dbManager.dbSelect(out dtAccountsWithBudget);
            if (err != TzCommandError.None)
                return err;

            dtAccountsWithBudget.Columns.Add("budget", typeof(decimal));
            dtAccountsWithBudget.Columns.Add("budgetToDate", typeof(decimal));

            foreach (DataRow dr in dtAccountsWithBudget.Rows)
            {
                int accountFID = (int)dr["accountID"];

                decimal sumBudget = 0;
                decimal sumBudgetToDate = 0;

                // Select returns no rows for an account without budget periods, which leaves both
                // sums at zero. Example: periods of 100 in January, 200 in February and 300 in
                // March, with dateFrom 1 January and dateUntil 28 February, give budget 600 and
                // budgetToDate 300.
                foreach (DataRow drBudgetPeriod in dtBudgetPeriods.Select("accountFID = " + accountFID.ToString()))
                {
                    sumBudget += (decimal)drBudgetPeriod["amount"];
                    // Both bounds are inclusive, so a period dated exactly on dateFrom or
                    // dateUntil counts toward budgetToDate.
                    if ((DateTime)drBudgetPeriod["periodDate"] >= dateFrom && (DateTime)drBudgetPeriod["periodDate"] <= dateUntil)
                    {
                        sumBudgetToDate += (decimal)drBudgetPeriod["amount"];
                    }
                }
                dr["budget"] = sumBudget;
                dr["budgetToDate"] = sumBudgetToDate;
            }
            // Links each budget row to the statement rows with the same account code, so the
            // report can place the budget next to the matching account.
            AddRelation(dtAccountsWithBudget.Columns["code"], m_dataMember.Columns["accountCode"]);

            // add Out tables.
            AddOutReportTable(TZ_CI, dtAccountsWithBudget);

            // The base data member is built only after the budget table has been added as an out
            // table.
            return base.OnGetCustomDataMemeber(TZ_CI, accountList, dateFrom, dateUntil);
        }

    }
}
