/*
 * Manages number-range records through four handlers that read input tables from the client
 * context and write result tables back to it, plus a lookup helper. Each step returns a
 * TzCommandError, and a handler stops at the first result that is not OK. Reads and saves are tied
 * to the context's fiscal year. bllGetByDate reads docDate and docNum from a Settings table and
 * calls GetByDocDateAndDocNum to find the fiscal year containing that date and the matching range.
 * It then returns an enriched copy of the settings together with the ranges of that year.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal class OnMDNumRange : SQLTransaction
    {
        internal static TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.NumRange);
            // Restricts the result to ranges of the context's current fiscal year.
            dbm.Criteria.Add(TzNumRangeFilter.fid_FiscalYear, TzSQLOperator.EQUAL, TZ_CI.FiscalYearID);

            TzDBDataViewManager dv = null;
            tzErr = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.NumRange, ref dv);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // The view must prepare dbm before FillDBTable runs the query with it.
            dv.FillDBManager(dbm, true);

            DataTable dt = null;
            tzErr = dv.FillDBTable(dbm, ref dt);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            TZ_CI.AddOutTable(dt);

            return tzErr;
        }

        internal static TzCommandError bllSave(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
        {
            TzCommandError tzErr = TzCommandError.OK;
            TzDataManager dm = new TzDataManager(TZ_CI, true);

            //Felder prüfen
            TzTable table = TzTable.NumRange;

            //Felder prüfen
            tzErr = TzDataManager.CheckInputValues(TZ_CI, table, 1, new TzFilter(typeof(TzNumRangeFilter)).All);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // Only the first row of the input table is saved.
            TzDataRow tzRow = new TzDataRow(TZ_CI.GetDataTableIn(table).Rows[0]);

            // The fiscal year is overwritten from the context, so any value the caller sent is
            // discarded.
            tzRow[TzNumRangeFilter.fid_FiscalYear].Value = TZ_CI.FiscalYearID;

            //Datensatz importieren
            tzErr = dm.ImportLocalRow(tzRow);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // The imported row is returned to the caller as an output table.
            TZ_CI.AddOutTable(tzRow.ExportToDataTable());

            return tzErr;
        }

        internal static TzCommandError bllDelete(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;

            //Felder prüfen
            TzTable table = TzTable.NumRange;
            var tableName = TzTableProvider.Instance.GetTableName(table);

            //Felder prüfen
            tzErr = TzDataManager.CheckInputValues(TZ_CI, table, -1, TzFilter.EmptyFilter | TzNumRangeFilter.ID);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // Every row of the input table is handed to the remover, and the check above requires
            // each to carry an ID.
            DataTable tableIn = TZ_CI.GetDataTableIn(table);

            TzRemover remover = new TzRemover(tableIn);
            tzErr = remover.Remove(TZ_CI, TZ_CI.ds_out);

            if (tzErr != TzCommandError.OK)
                return tzErr;

            // A copy of the removed input rows is added to the output.
            TZ_CI.AddOutTable(tableIn.Copy(), null, true);

            return tzErr;
        }

        /// <summary>
        /// Liefert einen Nummernkreis pro angegebenem Tag
        /// </summary>
        /// <param name="TZ_CI"></param>
        /// <returns></returns>
        internal static TzCommandError bllGetByDate(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

            //ds_in prüfen
            DataTable dtSettings = TZ_CI.ds_in.Tables["Settings"].Copy();

            // Settings is copied so the added columns leave ds_in unchanged. Only its first row is
            // read, and the direct casts throw if docDate or docNum is DBNull or of another type.
            DataRow dr = dtSettings.Rows[0];
            DateTime docDate = (DateTime)dr["docDate"];
            int docNum = (int)dr["docNum"];

            // These columns carry the lookup results back to the caller.
            dtSettings.Columns.Add("fiscalYearFID", typeof(int));
            dtSettings.Columns.Add("dateFrom", typeof(DateTime));
            dtSettings.Columns.Add("dateUntil", typeof(DateTime));
            dtSettings.Columns.Add("numRangeFID", typeof(int));

            TzDataTable tzDT_FiscalYear = null;
            TzDataTable tzDT_NumRange = null;
            // Stays -1 when the fiscal year has no number ranges.
            int numRangeFID = -1;

            tzErr = GetByDocDateAndDocNum(TZ_CI, docDate, docNum, ref tzDT_FiscalYear, ref tzDT_NumRange, ref numRangeFID);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // On OK the helper has found at least one fiscal year. If several years cover the
            // date, the first returned row is used.
            dr["fiscalYearFID"] = tzDT_FiscalYear.Rows[0].ID;
            dr["dateFrom"] = tzDT_FiscalYear.Rows[0][TzFiscalYearFilter.dateFrom].DateValue;
            dr["dateUntil"] = tzDT_FiscalYear.Rows[0][TzFiscalYearFilter.dateUntil].DateValue;
            dr["numRangeFID"] = numRangeFID;

            // The output holds every range of the fiscal year, not only the chosen one.
            TZ_CI.ds_out.Tables.Add(dtSettings);
            TZ_CI.ds_out.Tables.Add(tzDT_NumRange.Export());

            return tzErr;
        }

        /// <summary>
        /// Finds this client's fiscal year whose dateFrom..dateUntil covers docDate. It then loads
        /// that year's ranges sorted by nrFrom and picks the last range whose nrFrom does not
        /// exceed docNum. All three results go back through the ref parameters.
        /// </summary>
        internal static TzCommandError GetByDocDateAndDocNum(TzNetClient TZ_CI, DateTime docDate, int docNum,
            ref TzDataTable dt_FiscalYear, ref TzDataTable dt_NumRanges, ref int numRangeFID)
        {
            TzCommandError tzErr = TzCommandError.OK;
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

            //by Date FScalYear
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.All;
            // Both date bounds are inclusive, so a document dated on the first or last day of a
            // year matches it.
            dbm.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LESS_OR_EQUAL, docDate, true);
            dbm.Criteria.Add(TzFiscalYearFilter.dateUntil, TzSQLOperator.GREATER_OR_EQUAL, docDate, true);
            dbm.Criteria.Add(TzFiscalYearFilter.fid_Client, TzSQLOperator.EQUAL, TZ_CI.ClientID);

            dt_FiscalYear = null;
            tzErr = dbm.dbSelect(out dt_FiscalYear);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // No fiscal year of this client covers docDate.
            if (dt_FiscalYear.Rows.Count == 0)
                return TzCommandError.AT_DOCUMENT_DATE_OUT_OF_RANGE; // SLIBerrCON_NO_ACT_FISC_YEAR: P.2401: Es ist kein zulässiges Geschäftsjahr angelegt.

            int fiscalYearFID = dt_FiscalYear.Rows[0].ID;

            dbm.Table = TzTable.NumRange;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzNumRangeFrnFilter.fid_Client, TzSQLOperator.EQUAL, TZ_CI.ClientID);
            dbm.Criteria.Add(TzNumRangeFilter.fid_FiscalYear, TzSQLOperator.EQUAL, fiscalYearFID);
            // The selection loop below relies on this ordering by nrFrom.
            dbm.Order.Add(TzNumRangeFilter.nrFrom);

            dt_NumRanges = null;
            tzErr = dbm.dbSelect(out dt_NumRanges);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // Example: nrFrom values 1, 1000, 5000 and docNum 1200. Row 1 is the start, 1000 ≤
            // 1200 is taken, and 5000 stops the loop, so the range at 1000 wins. If docNum is
            // below every nrFrom, the first range is still chosen. No upper bound of the range is
            // checked.
            if (dt_NumRanges.Rows.Count > 0)
            {
                TzDataRow numRangeRow = dt_NumRanges.Rows[0];
                for (int i = 1; i < dt_NumRanges.Rows.Count; i++)
                {
                    TzDataRow dr = dt_NumRanges.Rows[i];
                    if (dr[TzNumRangeFilter.nrFrom].IntValue > docNum)
                        break;

                    numRangeRow = dr;
                }

                numRangeFID = numRangeRow[TzNumRangeFilter.ID].IntValue;
            }

            return tzErr;

        }
    }
}
