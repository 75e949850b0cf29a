/*
 * Imports and exports report filter rows for client, fiscal-year and archive runs, and feeds the
 * report filter body import from the filter rows. An archive import first deletes this client's
 * filters that match the report language and type 59 and have a DocDate before mandalinkDocDate.
 * Each incoming filter is tied to its report, either through the parent's Report ID map or by
 * reading the report straight from the database. For type-59 reports, the filter is marked visible
 * and may spawn a ReportFilterBody row in the input data. Export criteria mirror those of the body
 * manager, using the filter's own columns.
 */
namespace JalraRex
{
    using System;

    using IxtaVik;

    class TzReportFilterManager : TzTableManager
    {
        #region Methods

        internal override TzTable TableEnum
        {
            get { return TzTable.ReportFilter; }
        }


        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }

        internal override TzCommandError Import()
        {
            if (parent.ImportKind == TzImportKind.Client ||
                parent.ImportKind == TzImportKind.FiscalYear ||
                parent.ImportKind == TzImportKind.Archive)
                return base.Import();
            return TzCommandError.None;
        }
        internal override TzCommandError PreImport()
        {
            if (parent.ImportKind == TzImportKind.Archive)
            {
                // The delete runs before base.PreImport, clearing the archive range before new
                // filters arrive.
                dbm.Table = TzTable.ReportFilter;
                dbm.Criteria.Add(TzReportFilterFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
                dbm.Criteria.Add(TzReportFilterFrnFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
                dbm.Criteria.Add(TzReportFilterFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                dbm.Criteria.Add(TzReportFilterFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
                TzCommandError error = dbm.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }
            return base.PreImport();
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // First the ReportGuid is mapped through the Report IDs and the report row is taken
            // from the parent.
            Guid oi = row[TzReportFilterFilter.ReportGuid].GuidValue, ni = Guid.Empty;
            TzDataRow reportRow = null;
            if (parent.FindID(TzTable.Report, oi, ref ni))
            {
                row[TzReportFilterFilter.ReportGuid].Value = ni;
                reportRow = parent.FindRow(TzTable.Report, TzReportFilter.ID, ni);
            }
            else
            {
                // With no mapping, the unmapped Guid is looked up directly in the database and
                // ReportGuid is left unchanged; if no report is found, the row is rejected.
                dbm.Table = TzTable.Report;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzReportFilter.ID, TzSQLOperator.Eq, oi);
                TzDataTable dtReports;
                TzCommandError error = dbm.dbSelect(out dtReports);
                if (error != TzCommandError.None)
                    return error;
                if (dtReports.Rows.Count > 0)
                    reportRow = dtReports.Rows[0];
                else
                    return TzCommandError.REPORT_FILTER_IMPORT_ERROR_REPORT_NOT_EXISTS;
            }

            // Only filters of type-59 reports are made visible and can produce a body row.
            if (reportRow[TzReportFilter.FiscalYearTypeID].IntValue == 59)
            {
                row[TzReportFilterFilter.IsVisible].Value = true;
                // A body row is built only when BodyRepLanguageFID is set and FiscalYearID is not
                // -1.
                if (!row[TzReportFilterFrnFilter.BodyRepLanguageFID].IsDefValue && row[TzReportFilterFrnFilter.FiscalYearID].IntValue != -1)
                {
                    TzTableManager rfbManager = parent.GetManager(TzTable.ReportFilterBody) as TzTableManager;
                    TzDataRow row4ReportFilterBody = new TzReportFilterBodyDataRow();

                    row4ReportFilterBody[TzReportFilterBodyFilter.FiscalYearID].Value = row[TzReportFilterFrnFilter.FiscalYearID].Value;
                    row4ReportFilterBody[TzReportFilterBodyFilter.RepLanguageFID].Value = row[TzReportFilterFrnFilter.BodyRepLanguageFID].Value;
                    // The body's FilterGuid is this filter's Guid, which the body manager's
                    // OnCheckRow then maps through the ReportFilter IDs.
                    row4ReportFilterBody[TzReportFilterBodyFilter.FilterGuid].Value = row[TzReportFilterFilter.Guid].Value;

                    // If the body manager has no table yet, the row goes into DS_IN as a new
                    // table; otherwise it is appended to that manager's dt.
                    if (rfbManager.dt == null)
                        DS_IN.Tables.Add(row4ReportFilterBody.ExportToDataTable());
                    else
                        row4ReportFilterBody.ExportToDataRow(rfbManager.dt);
                }
            }
            return base.OnCheckRow(row);
        }

        internal override TzCommandError Export()
        {
            if (parent.ExportKind == TzExportKind.Client ||
                parent.ExportKind == TzExportKind.FiscalYear ||
                parent.ExportKind == TzExportKind.Archive)
            {
                return base.Export();
            }
            return TzCommandError.None;
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Client filters by client, FiscalYear by fiscal year, and Archive by client plus a
            // DocDate before mandalinkDocDate.
            if (parent.ExportKind == TzExportKind.Client)
            {
                criteria.Add(TzReportFilterFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
            }
            if (parent.ExportKind == TzExportKind.FiscalYear)
            {
                criteria.Add(TzReportFilterFrnFilter.FiscalYearID, TzSQLOperator.Eq, parent.fiscalYearID);
            }
            if (parent.ExportKind == TzExportKind.Archive)
            {
                criteria.Add(TzReportFilterFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                criteria.Add(TzReportFilterFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
            }
            // Report language and exportable filter types apply to every kind.
            criteria.Add(TzReportFilterFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
            criteria.Add(TzReportFilterFrnFilter.FiscalYearTypeID, TzSQLOperator.In, TzReportUtils.GetExportableFitlerTypes());

            return base.PrepareExportCriteria(criteria);
        }

        #endregion Methods
    }
}
