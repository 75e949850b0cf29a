/*
 * Supplies the recurrent posting data view with lookup tables and query filters. FillSchema runs
 * the base schema step, then loads accounts, the client's currencies, cost centers and teams. It
 * adds the four tables as out tables only after every query has succeeded, so an early error
 * leaves none of them added. FillDBManager adds criteria to the caller's manager: the client, the
 * posting sources chosen in SourceFilter, and date bounds from GetDates, which are dropped at
 * either end of the client's fiscal year range. It then passes ExecutionDate and DailyRounding as
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class TzRecurrentPostingDVManager : TzDBDataViewManager // Page TzRecurrentPostingDataView 
    {
        internal override TzCommandError FillSchema() {
            #region Fill Schema

            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            TzCommandError err = base.FillSchema();
            if (err != TzCommandError.SUCCEEDED)
                return err;

            DataTable dtAccount = null;
            err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            dbm.Table = TzTable.Currency;
            dbm.SelFlt |= TzCurrencyFilter.Currency;
            dbm.FrnFlt = TzCurrencyFrnFilter.Empty;
            dbm.Criteria.Add(TzCurrencyFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Order.Add(TzCurrencyFilter.Currency);
            DataTable dtCurrency = null;
            err = dbm.dbSelect(out dtCurrency);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            DataTable dtCostCenter = null;
            err = TZ_CI.GetCostCenterTable(true, null, true, ref dtCostCenter);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            dbm.Table = TzTable.Teams;
            dbm.SelFlt |= TzUserAccountFilter.Team;
            dbm.FrnFlt = TzUserAccountFrnFilter.Empty;
            dbm.Order.Add(TzUserAccountFilter.Team);
            DataTable dtTeams = null;
            err = dbm.dbSelect(out dtTeams);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            TZ_CI.AddOutTable(dtAccount);
            TZ_CI.AddOutTable(dtCurrency);
            TZ_CI.AddOutTable(dtCostCenter);
            TZ_CI.AddOutTable(dtTeams);

            #endregion

            return err;
        }

        internal override TzCommandError FillDBManager(TzDBManager dbm, bool onlyVisible) {
            #region Filters

            TzCommandError err = base.FillDBManager(dbm, onlyVisible);

            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;

            // The DateTime.Now values only give the ref arguments a starting value; the bounds
            // used below are whatever GetDates leaves in dateFrom and dateTo.
            err = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateTo);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // Each role flag set in SourceFilter adds one source value, so Debit|General gives
            // [Debit, General]. With no flag set, a single 0 is added so the IN list is not empty.
            List<int> lSourceFilters = new List<int>();
            if ((SourceFilter & TzPersonRoleFilterEnum.Debit) > 0) {
                lSourceFilters.Add((int)TzRecurrenPostingSourceFilter.Debit);
            }
            if ((SourceFilter & TzPersonRoleFilterEnum.Receivable) > 0) {
                lSourceFilters.Add((int)TzRecurrenPostingSourceFilter.Receivable);
            }
            if ((SourceFilter & TzPersonRoleFilterEnum.General) > 0) {
                lSourceFilters.Add((int)TzRecurrenPostingSourceFilter.General);
            }
            if (lSourceFilters.Count == 0)
                lSourceFilters.Add(0);

            TzDBManager dbmFY = new TzDBManager(TZ_CI, false);
            dbmFY.Table = TzTable.FiscalYear;
            dbmFY.SelFlt |= TzFiscalYearFilter.FiscalYear;
            dbmFY.Criteria.Add(TzFiscalYearFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbmFY.Order.Add(TzFiscalYearFilter.FirstDate);
            TzDataTable dtFY = null;
            err = dbmFY.dbSelect(out dtFY);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // Fiscal years are ordered by FirstDate, so row 0 is the earliest and the last row the
            // latest; this needs at least one fiscal year row for the client.
            bool lowestFiscalYearSelected = (int)TZ_CI.FiscalYearID == dtFY.Rows[0].ID;
            bool highestFiscalYearSelected = (int)TZ_CI.FiscalYearID == dtFY.Rows[((TzDataTable)dtFY).Rows.Count - 1].ID;

            dbm.Criteria.Add(TzRecurrentPostingFrnFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            // With all three flags set, the IN list would hold every source value mapped above, so
            // the criterion is left out.
            if (lSourceFilters.Count != 3) {
                dbm.Criteria.Add(TzRecurrentPostingFrnFilter.Source, TzSQLOperator.IN, lSourceFilters.ToArray(), true);
            }
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            // Unless the latest fiscal year is selected, a posting must have been created or last
            // run on or before dateTo; in the latest year no upper bound applies.
            if (!highestFiscalYearSelected) {
                dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(TzRecurrentPostingFrnFilter.CreationDate, TzSQLOperator.LessEqual, dateTo, true);
                dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                dbm.Criteria.Add(TzRecurrentPostingFrnFilter.LastRunDate, TzSQLOperator.LessEqual, dateTo, true);
                dbm.Criteria.EndGroup();
            }
            // Unless the earliest fiscal year is selected, a posting must end automatically or
            // have last run on or after dateFrom. Each group is an OR of two tests, joined to the
            // other criteria by AND.
            if (!lowestFiscalYearSelected) {
                dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(TzRecurrentPostingFrnFilter.AutomaticEndDate, TzSQLOperator.GreaterEqual, dateFrom, true);
                dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                dbm.Criteria.Add(TzRecurrentPostingFrnFilter.LastRunDate, TzSQLOperator.GreaterEqual, dateFrom, true);
                dbm.Criteria.EndGroup();
            }

            dbm.SetParam(TzFieldParam.ExecutionDate, ExecutionDate);
            dbm.SetParam(TzFieldParam.DailyRounding, DailyRounding);

            return err;
            #endregion
        }
    }
}
