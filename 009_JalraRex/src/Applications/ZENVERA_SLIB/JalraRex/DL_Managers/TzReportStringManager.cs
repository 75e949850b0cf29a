/*
 * Imports and exports report strings for the current client, with behaviour that changes when the
 * parent run is a client migration. Import reads the MigrationReportString table from the input
 * data set and, for each row, moves its client id to the current client (unless it is -1), deletes
 * the stored row matching it, and inserts the incoming one. Only for the three all-tables import
 * kinds does it then go on to the base import. OnCheckRow drops rows whose report is not in the
 * database and sets client and language. Export filters and the exported table name also depend on
 * isClientMigration.
 */
using System;
using System.Collections.Generic;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzReportStringManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.ReportString; }
        }
        protected override bool UseClientIDInGetData
        {
            // The client id filters reads only outside a migration, where rows of several clients
            // are handled.
            get => !parent.isClientMigration;
        }
        #endregion TzTableManager Members

        #region TzDataLink Members

        internal override void Init()
        {
            base.Init();
            // The client id is not stamped by the base class; Import and OnCheckRow set it
            // themselves so that -1 is kept.
            isSetClientFID = false;
        }

        internal override TzCommandError Import()
        {
            TzCommandError Result = 0;
            TzDataTable tbl = new TzDataTable(TzTable.ReportString, DS_IN.Tables["MigrationReportString"]);
            foreach (TzDataRow orow in tbl.Rows)
            {
                // A client id of -1 is left as is; any other, e.g. 17, becomes parent.clientID.
                if (orow[TzReportStringFilter.ClientFID].IntValue != -1)
                    orow[TzReportStringFilter.ClientFID].Value = parent.clientID;
                dbm.Table = TzTable.ReportString;
                // Client, report, language and trimmed text together identify the stored row,
                // which is deleted so that the insert below replaces it.
                dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.EqualTo, orow[TzReportStringFilter.ClientFID].IntValue, true);
                dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.EqualTo, orow[TzReportStringFilter.ReportFID].GuidValue, true);
                dbm.Criteria.Add(TzReportStringFilter.LanguageID, TzSQLOperator.EqualTo, orow[TzReportStringFilter.LanguageID].IntValue, true);
                dbm.Criteria.Add(TzReportStringFilter.Text, TzSQLOperator.EqualTo, orow[TzReportStringFilter.Text].StringTrimValue, true);
                dbm.dbDelete();

                if (Result != 0)
                    return Result;

                dbm.DataRow = orow;
                Result = dbm.dbInsert();

                if (Result != 0)
                    return Result;
            }

            // For any other import kind, only the migration rows above are imported.
            if (parent.ImportKind == TzImportKind.AllTablesSystemFromFile
                || parent.ImportKind == TzImportKind.AllTablesClientFromFile
                || parent.ImportKind == TzImportKind.AllTablesForMigration)
            {
                return base.Import();
            }

            return Result;
        }

        /// <summary>
        /// Ids of all reports in the database, read once on the first OnCheckRow call and reused
        /// for every later row.
        /// </summary>
        private HashSet<Guid> reportIds;
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (reportIds == null)
            {
                reportIds = new HashSet<Guid>();

                dbm.Table = TzTable.Report;
                dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilter.ID;
                TzCommandError err = dbm.dbSelect(out TzDataTable tabReport);
                if (err != TzCommandError.NoError)
                    return err;
                foreach (var tRow in tabReport.Rows)
                {
                    reportIds.Add(tRow.Guid);
                }
            }

            // A string whose report id is not in the cached set is refused with ReportDisabled.
            if (!reportIds.Contains(row[TzReportStringFilter.ReportFID].GuidValue))
                return TzCommandError.ReportDisabled;

            if (row[TzReportStringFilter.ClientFID].IntValue != -1)
                row[TzReportStringFilter.ClientFID].Value = parent.clientID;

            // The incoming language is always replaced by the run's report language.
            row[TzReportStringFilter.LanguageID].Value = parent.reportLanguageID;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Example: client 5 exports client ids {5} normally and {5, -1} in a migration.
            List<int> clientIds = new List<int> { parent.clientID };
            if (parent.isClientMigration)
                clientIds.Add(-1);
            criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.EqualToMultiple, clientIds, true);
            // In a migration the language filter is left out, so strings of all languages are
            // exported.
            if (!parent.isClientMigration)
                criteria.Add(TzReportStringFilter.LanguageID, TzSQLOperator.EqualTo, parent.reportLanguageID, true);
            criteria.Add(TzReportStringFrnFilter.ClientFID, TzSQLOperator.EqualToMultiple, clientIds, true);
            return base.PrepareExportCriteria(criteria);
        }

        protected override System.Data.DataTable OnAfterExport(System.Data.DataTable dt)
        {
            var result = base.OnAfterExport(dt);
            // The prefix gives the MigrationReportString name that Import reads, when the base
            // name is ReportString.
            if (parent.isClientMigration)
                result.TableName = "Migration" + result.TableName;
            return result;
        }

        #endregion TzDataLink Members
    }
}
