/*
 * Imports and exports report filter body rows for client, fiscal-year and archive runs; for every
 * other kind, each method does nothing and succeeds. An archive import first deletes this client's
 * existing bodies that match the report language and type 59 and have a DocDate before
 * mandalinkDocDate. Base PreImport runs after that delete. Each incoming row has its FilterGuid
 * and FiscalYearID remapped through the parent's ID maps, and a missing map rejects the row with a
 * specific error. Export criteria narrow by kind and then, in every kind, by report language and
 * exportable filter types.
 */
namespace JalraRex
{
    using IxtaVik;

    class TzReportFilterBodyManager : TzTableManager
    {
        #region Methods
 
        internal override TzTable TableEnum
        {
            get { return TzTable.ReportFilterBody; }
        }


        internal override void Init()
        {
            base.Init();
            // This is set after base.Init(), so bulk insert stays on whatever base.Init assigns.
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
                dbm.Table = TzTable.ReportFilterBody;
                dbm.Criteria.Add(TzReportFilterBodyFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
                dbm.Criteria.Add(TzReportFilterBodyFrnFilter.FiscalYearTypeID, TzSQLOperator.Eq, 59);
                dbm.Criteria.Add(TzReportFilterBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                dbm.Criteria.Add(TzReportFilterBodyFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
                TzCommandError error = dbm.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }
            return base.PreImport();
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // FilterGuid is read as an int and mapped through the ReportFilter IDs; for example,
            // if FindID maps 12 to 40, the row's FilterGuid becomes 40.
            int oi = row[TzReportFilterBodyFilter.FilterGuid].IntValue, ni = -1;
            if (parent.FindID(TzTable.ReportFilter, oi, ref ni))
                row[TzReportFilterBodyFilter.FilterGuid].Value = ni;
            else
                return TzCommandError.REPORT_FILTER_IMPORT_ERROR_REPORT_NOT_EXISTS;
            // ni is reset to -1 so that the fiscal-year lookup starts apart from the filter
            // result.
            oi = row[TzReportFilterBodyFilter.FiscalYearID].IntValue; ni = -1;
            if (parent.FindID(TzTable.FiscalYear, oi, ref ni))
                row[TzReportFilterBodyFilter.FiscalYearID].Value = ni;
            else
                return TzCommandError.REPORT_FILTER_BODY_IMPORT_ERROR_REPORTING_YEAR_NOT_EXISTS;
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
            // The three kind checks are separate ifs; Client filters by client, FiscalYear by
            // fiscal year, and Archive by client plus a DocDate before mandalinkDocDate.
            if (parent.ExportKind == TzExportKind.Client)
            {
                criteria.Add(TzReportFilterBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
            }
            if (parent.ExportKind == TzExportKind.FiscalYear)
            {
                criteria.Add(TzReportFilterBodyFilter.FiscalYearID, TzSQLOperator.Eq, parent.fiscalYearID);
            }
            if (parent.ExportKind == TzExportKind.Archive)
            {
                criteria.Add(TzReportFilterBodyFrnFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                criteria.Add(TzReportFilterBodyFrnFilter.DocDate, TzSQLOperator.Lt, parent.mandalinkDocDate);
            }
            // Report language and exportable filter types are added for every kind on top of the
            // kind-specific criteria.
            criteria.Add(TzReportFilterBodyFrnFilter.RepLanguageFID, TzSQLOperator.Eq, parent.reportLanguageID);
            criteria.Add(TzReportFilterBodyFrnFilter.FiscalYearTypeID, TzSQLOperator.In, TzReportUtils.GetExportableFitlerTypes());
            return base.PrepareExportCriteria(criteria);
        }
        #endregion Methods
    }
}
