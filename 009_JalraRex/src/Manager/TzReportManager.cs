/*
 * Imports and exports report definitions, keyed by Guid. A client-migration export selects every
 * report whose ClientID is -1 or the current client and publishes the result under a "Migration"
 * table name. Import first upserts any "MigrationReport" rows, rewriting their client and fiscal
 * year and registering each Guid with AddElement. Client, fiscal-year and archive imports then
 * continue with the base import, where OnCheckRow accepts only type-59 reports and remaps their
 * fiscal year. An archive PreImport deletes the client's matching type-59 reports before that base
 * import runs.
 */
namespace JalraRex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using IxtaVik;

    class TzReportManager : TzTableManager
    {
        #region Methods
        internal override TzTable TableEnum
        {
            get { return TzTable.Report; }
        }


        internal override TzCommandError Import()
        {
            TzCommandError error = TzCommandError.None;
            TzDataTable dtImport = new TzDataTable(TzTable.Report, DS_IN.Tables["MigrationReport"]);
            if (dtImport.Rows.Count > 0)
            {
                dbm.Table = TableEnum;
                // Only the key is selected; the Guid of each returned row fills the set that
                // decides between update and insert.
                dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilter.ID;
                TzDataTable Rows;
                error = dbm.dbSelect(out Rows);
                if (error != TzCommandError.None)
                    return error;
                HashSet<Guid> IDsExists = new HashSet<Guid>();
                foreach (TzDataRow Row in Rows.Rows)
                {
                    IDsExists.Add(Row.Guid);
                }

                foreach (TzDataRow row in dtImport.Rows)
                {
                    dbm.DataRow = row;
                    // ClientID -1 is kept as it is, and any other value becomes the current
                    // client; for example, a source ClientID of 7 becomes parent.clientID (say
                    // 12), while -1 stays -1.
                    if(row[TzReportFilter.ClientID].IntValue != -1)
                        row[TzReportFilter.ClientID].Value = parent.clientID;

                    // FiscalYearID -1 skips mapping, but any other year that lacks a mapping
                    // aborts the whole import.
                    if (row[TzReportFilter.FiscalYearID].IntValue != -1)
                    {
                        int oi = row[TzReportFilter.FiscalYearID].IntValue, ni = -1;
                        if (parent.FindID(TzTable.FiscalYear, oi, ref ni))
                            row[TzReportFilter.FiscalYearID].Value = ni;
                        else
                            return TzCommandError.REPORT_IMPORT_ERROR_REPORTING_YEAR_NOT_EXISTS;
                    }
                    
                    if (IDsExists.Contains(row.Guid))
                    {
                        // XOR drops ID from the full filter, so every other column is rewritten on
                        // the row whose ID equals this Guid.
                        dbm.UpdFlt = dbm.UpdFlt.All ^ TzReportFilter.ID;
                        dbm.Criteria.Add(TzReportFilter.ID, TzSQLOperator.Eq, row.Guid);
                        error = dbm.dbUpdate();
                        if (error != TzCommandError.None)
                            return error;
                    }
                    else
                    {
                        error = dbm.dbInsertWithID();
                        if (error != TzCommandError.None)
                            return error;
                    }

                    // The same Guid is passed as both old and new key, so the report is recorded
                    // under an unchanged key.
                    error = AddElement(row.Guid, row.Guid);
                    if (error != TzCommandError.None)
                        return error;
                }
            }

            if (parent.ImportKind == TzImportKind.Client ||
                parent.ImportKind == TzImportKind.FiscalYear ||
                parent.ImportKind == TzImportKind.Archive)
                return base.Import();
            return TzCommandError.None;
        }
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // Reports of any type other than 59 are rejected before the fiscal-year mapping is
            // tried.
            if (row[TzReportFilter.FiscalYearTypeID].IntValue != 59)
                return TzCommandError.REPORT_IMPORT_ERROR_IS_OUT_OF_REPORTING;
            int oi = row[TzReportFilter.FiscalYearID].IntValue, ni = -1;
            if (parent.FindID(TzTable.FiscalYear, oi, ref ni))
                row[TzReportFilter.FiscalYearID].Value = ni;
            else
                return TzCommandError.REPORT_IMPORT_ERROR_REPORTING_YEAR_NOT_EXISTS;
            return base.OnCheckRow(row);
        }
        internal override TzCommandError PreImport()
        {
            if (parent.ImportKind == TzImportKind.Archive)
            {
                // Deletes this client's type-59 reports in the current report language that have a
                // DocDate before mandalinkDocDate, then runs base.PreImport.
                dbm.Table = TzTable.Report;
                dbm.Criteria.Add(TzReportFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
                dbm.Criteria.Add(TzReportFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
                dbm.Criteria.Add(TzReportFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                dbm.Criteria.Add(TzReportFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
                TzCommandError error = dbm.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }
            return base.PreImport();
        }
        internal override TzCommandError Export()
        {
            if (parent.ExportKind == TzExportKind.Client ||
                parent.ExportKind == TzExportKind.FiscalYear ||
                parent.ExportKind == TzExportKind.Archive)
            {
                TzCommandError error = TzCommandError.None;
                if (parent.isClientMigration)
                {
                    // -1 is included so that rows with ClientID -1 are exported beside this
                    // client's own reports; Import keeps those rows at -1.
                    int[] ids = { -1, parent.clientID };
                    dbm.Table = TzTable.Report;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzReportFilter.ClientID, TzSQLOperator.In, ids);
                    DataTable dtMigration;
                    error = dbm.dbSelect(out dtMigration);

                    if (error != TzCommandError.None)
                        return error;

                    dtMigration.TableName = "Migration" + dtMigration.TableName;
                    DS_OUT.Tables.Add(dtMigration);
                }
                else
                {
                    return base.Export();
                }
                return error;
            }
            return TzCommandError.None;
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Type 59 and report language apply to every kind. Unlike the filter managers, Client
            // export adds no ClientID criterion here; only FiscalYear and Archive narrow further.
            criteria.Add(TzReportFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
            criteria.Add(TzReportFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
            if (parent.ExportKind == TzExportKind.FiscalYear)
                criteria.Add(TzReportFilter.FiscalYearID, TzSQLOperator.Eq, parent.fiscalYearID);
            if (parent.ExportKind == TzExportKind.Archive)
            {
                criteria.Add(TzReportFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                criteria.Add(TzReportFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
            }
            return base.PrepareExportCriteria(criteria);
        }
        #endregion Methods
    }
}
