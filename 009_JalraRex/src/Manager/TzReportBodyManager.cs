/*
 * Moves report body rows between the database and a migration DataSet for client, fiscal-year and
 * archive transfers. On import, PreImport first clears older archive rows. OnCheckRow remaps each
 * incoming row's report guid to a local report and sets its language. Import then replaces the
 * stored row with the same report guid and language. On export, a client migration copies rows for
 * client -1 and the current client into a table named with a "Migration" prefix, while other
 * transfers go through the base export using PrepareExportCriteria. Each database call acts on
 * whatever Table and Criteria were last set on the shared dbm.
 */
namespace JalraRex
{
    using System;
    using System.Data;

    using IxtaVik;

    class TzReportBodyManager : TzTableManager
    {
        #region Methods

        internal override TzTable TableEnum
        {
            get { return TzTable.ReportBody; }
        }


        internal override TzCommandError Import()
        {
            TzCommandError error = TzCommandError.None;
            // Reads the input table named with the "Migration" prefix, the same prefix Export adds
            // when it writes its rows.
            TzDataTable dtImport = new TzDataTable(TzTable.ReportBody, DS_IN.Tables["MigrationReportBody"]);

            foreach (TzDataRow row in dtImport.Rows)
            {
                // Table and criteria are set again for every row because dbm's delete and insert
                // act on its current settings; deleting the row with the same report guid and
                // language first makes the insert a replacement rather than a duplicate.
                dbm.Table = TzTable.ReportBody;
                dbm.Criteria.Add(TzReportBodyFilter.ReportGuid, TzSQLOperator.Eq, row[TzReportBodyFilter.ReportGuid].GuidValue);
                dbm.Criteria.Add(TzReportBodyFilter.RepLanguageFID, TzSQLOperator.Eq, row[TzReportBodyFilter.RepLanguageFID].IntValue);
                dbm.dbDelete();
                if (error != TzCommandError.None)
                    return error;
                dbm.DataRow = row;
                error = dbm.dbInsert();
                if (error != TzCommandError.None)
                    return error;
            }
            // Only these three import kinds continue into the base import; any other kind stops
            // after the migration rows.
            if (parent.ImportKind == TzImportKind.Client ||
                parent.ImportKind == TzImportKind.FiscalYear ||
                parent.ImportKind == TzImportKind.Archive)
                return base.Import();
            return error;
        }

        internal override TzCommandError PreImport()
        {
            if (parent.ImportKind == TzImportKind.Archive)
            {
                // For an archive import, rows in the report language with fiscal-year type 59 for
                // this client and dated before mandalinkDocDate are deleted first, using the same
                // filter PrepareExportCriteria builds for an archive export.
                dbm.Table = TzTable.ReportBody;
                dbm.Criteria.Add(TzReportBodyFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
                dbm.Criteria.Add(TzReportBodyFrnFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
                dbm.Criteria.Add(TzReportBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                dbm.Criteria.Add(TzReportBodyFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
                TzCommandError error = dbm.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }
            return base.PreImport();
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // The incoming report guid is looked up among the ids recorded for the Report table;
            // if none is found, the row is rejected so no body points to a missing report.
            Guid oi = row[TzReportBodyFilter.ReportGuid].GuidValue, ni = Guid.Empty;
            if (parent.FindID(TzTable.Report, oi, ref ni))
                row[TzReportBodyFilter.ReportGuid].Value = ni;
            else
                return TzCommandError.REPORT_BODY_IMPORT_ERROR_REPORT_NOT_EXISTS;
            // The language from the file is always overwritten with the target language.
            row[TzReportBodyFilter.RepLanguageFID].Value = parent.reportLanguageID;
            return base.OnCheckRow(row);
        }

        internal override TzCommandError Export()
        {
            // Any other export kind writes nothing and returns None.
            if (parent.ExportKind == TzExportKind.Client ||
                parent.ExportKind == TzExportKind.FiscalYear ||
                parent.ExportKind == TzExportKind.Archive)
            {
                TzCommandError error = TzCommandError.None;
                if (parent.isClientMigration)
                {
                    // The In filter pairs -1 with the client id, so rows stored under client -1
                    // are exported along with the current client's rows.
                    int[] ids = { -1, parent.clientID };
                    dbm.Table = TzTable.ReportBody;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzReportBodyFrnFilter.ClientID, TzSQLOperator.In, ids);
                    DataTable dtMigration;
                    error = dbm.dbSelect(out dtMigration);

                    if (error != TzCommandError.None)
                        return error;
                    // A selected table named ReportBody is added as MigrationReportBody, which is
                    // the name Import reads.
                    dtMigration.TableName = "Migration" + dtMigration.TableName;
                    DS_OUT.Tables.Add(dtMigration);
                }
                else
                {
                    return base.Export();
                }
            }
            return TzCommandError.None;
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Language and fiscal-year type apply to every export kind; the checks below then
            // narrow by fiscal year, client, or client plus an upper bound on the document date.
            criteria.Add(TzReportBodyFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
            criteria.Add(TzReportBodyFrnFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
            if (parent.ExportKind == TzExportKind.FiscalYear)
                criteria.Add(TzReportBodyFrnFilter.FiscalYearID, TzSQLOperator.Eq, parent.fiscalYearID);
            if (parent.ExportKind == TzExportKind.Client)
                criteria.Add(TzReportBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
            if (parent.ExportKind == TzExportKind.Archive)
            {
                criteria.Add(TzReportBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                criteria.Add(TzReportBodyFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
            }

            return base.PrepareExportCriteria(criteria);
        }
        #endregion Methods
    }
}
