/*
 * Builds a general-ledger valuation report for the current fiscal year. CreateFilter adds a
 * valuation date and a daily-rates flag to the filter, and seeds the date from the fiscal year's
 * stored valuation date, pulled into the year's own date range. GetFilter reapplies that clamped
 * date. GetDataMember passes both filter values to OnAT.GetValuation, links the returned accounts
 * and balances tables on account ID, and adds the balances table to the output. SaveReportFilter
 * writes a date sent in an optional input table back to the fiscal year record, where the next
 * CreateFilter or GetFilter reads it.
 */
using System;
using System.Data;
using System.ServiceModel;

using IxtaVik;
using DradeRia;

namespace JalraRex
{
    internal class TzGLValuationReport : TzGLReport
    {
        internal override TzReportType Type { get { return TzReportType.GLValuation; } }

        /// <summary>
        /// Runs the base filter setup first and stops on its error, because the two new columns are
        /// added to the filter table the base creates.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK) return err;

            m_reportFilter.Columns.Add("valuationDate", typeof(DateTime));
            m_reportFilter.Columns.Add("usedailyRates", typeof(bool));

            // Reads the valuation date and date range of the client's current fiscal year; only
            // the first returned row is used.
            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
            TzDataTable dtFiscalYears;
            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.ValuationDate | TzFiscalYearFilter.DateFrom |
                TzFiscalYearFilter.DateUntil;
            dbManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal,
                TZ_CI.FiscalYearID, true);
            dbManager.dbSelect(out dtFiscalYears);

            if (err != TzCommandError.OK) return err;
            // Clamps the stored valuation date into the fiscal year: a date before the year's
            // start becomes the start date, a date after its end becomes the end date, and a date
            // inside the year is kept.
            DateTime valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.ValuationDate].DateValue;
            if (valDate < dtFiscalYears.Rows[0][TzFiscalYearFilter.DateFrom].DateValue)
                valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.DateFrom].DateValue;
            if (valDate > dtFiscalYears.Rows[0][TzFiscalYearFilter.DateUntil].DateValue)
                valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.DateUntil].DateValue;

            FilterRow["valuationDate"] = valDate;
            // Daily rates start off; GetFilter does not touch this value.
            FilterRow["usedailyRates"] = false;

            return TzCommandError.OK;
        }

        /// <summary>
        /// After the base filter is applied, re-reads the fiscal year and overwrites valuationDate
        /// in the filter row with the clamped stored date, using the same steps as CreateFilter.
        /// </summary>
        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK) return err;

            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
            TzDataTable dtFiscalYears;
            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.ValuationDate | TzFiscalYearFilter.DateFrom |
                TzFiscalYearFilter.DateUntil;
            dbManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal,
                TZ_CI.FiscalYearID, true);
            dbManager.dbSelect(out dtFiscalYears);
            
            if (err != TzCommandError.OK) return err;
            DateTime valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.ValuationDate].DateValue;
            if (valDate < dtFiscalYears.Rows[0][TzFiscalYearFilter.DateFrom].DateValue)
                valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.DateFrom].DateValue;
            if (valDate > dtFiscalYears.Rows[0][TzFiscalYearFilter.DateUntil].DateValue)
                valDate = dtFiscalYears.Rows[0][TzFiscalYearFilter.DateUntil].DateValue;
            FilterRow["valuationDate"] = valDate;

            return err;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            DataTable dtAccounts = null;
            DataTable dtBalancesOnDate = null;

            TzCommandError err = OnAT.GetValuation(TZ_CI, (DateTime)FilterRow["valuationDate"],
                (bool)FilterRow["usedailyRates"], ref dtAccounts, ref dtBalancesOnDate);

            if (err != TzCommandError.OK) return err;

            m_dataMember = dtAccounts;

            // Both key columns get the same name so AddRelation can join each account row to its
            // balance rows; the renames must come before the relation is added.
            m_dataMember.Columns["accountID"].ColumnName = "accountRel";
            dtBalancesOnDate.Columns["accountFID"].ColumnName = "accountRel";
            AddRelation(m_dataMember.Columns["accountRel"],
                dtBalancesOnDate.Columns["accountRel"]);

            // The balances table goes to the output as a table of its own, next to the accounts
            // data member.
            TzReportBase.AddOutReportTable(TZ_CI, dtBalancesOnDate);

            return TzCommandError.OK;
        }

        /// <summary>
        /// After a successful base save, stores an optional ValuationInfo.valuationDate for the
        /// current fiscal year. If the input check returns anything other than OK, the update is
        /// skipped and the method still returns OK. The date is stored unclamped and is clamped
        /// only when it is read back.
        /// </summary>
        internal override TzCommandError SaveReportFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.SaveReportFilter(TZ_CI);
            if (err != TzCommandError.OK) return err;

            err = SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "ValuationInfo", 1,
                new object[] { "valuationDate", "System.DateTime" });
            if (err == TzCommandError.OK)
            {
                TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
                dbManager.Table = TzTable.FiscalYear;
                dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzFiscalYearFilter.ValuationDate;
                dbManager.DataRow[TzFiscalYearFilter.ValuationDate].Value = (DateTime)TZ_CI.ds_in.Tables["ValuationInfo"].Rows[0]["valuationDate"];
                dbManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal,
                    TZ_CI.FiscalYearID, true);
                err = dbManager.dbUpdate();
                if (err != TzCommandError.OK) return err;
            }

            return TzCommandError.OK;
        }
    }
}
