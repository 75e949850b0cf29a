/*
 * Imports and exports one client's VAT periods. When a new or verified client brings no rows, a
 * single default period is imported. Inserted and updated periods are collected, reselected at the
 * end of Import, and handed to the client cache in EndImport, so EndImport only has something to
 * refresh after Import has run. OnCheckRow forces the client ID, fills a missing report reference,
 * and registers a fix tag whose callback stores the period ID on the parent. With client ID -1,
 * export emits a single row with ID 1 dated January 1 of the current year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    class TzVATPeriodManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.VATPeriod; }
        }

        /// <summary>
        /// A fresh row is built on every get, dated to the date part of parent.DateBegin, and the
        /// remaining columns are filled later by OnCheckRow.
        /// </summary>
        public TzDataRow DefaultRow
        {
            get
            {
                TzDataRow row = new TzDataRow(TableEnum);
                row[TzVATPeriodFilter.VATDate].Value = parent.DateBegin.Date;
                return row;
            }
        }

        /// <summary>
        /// Filled by OnImportRow and OnUpdateRow. Being a set, it refreshes a period inserted and
        /// then updated only once.
        /// </summary>
        HashSet<int> toRefreshIDs = new HashSet<int>();
        private TzDataTable refreshTable;

        internal override TzCommandError Import()
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            if (parent.IsNewClient || parent.isClientVerify)
            {
                // When the incoming table dt is missing or empty, only DefaultRow is imported. A
                // client that is neither new nor being verified always goes through the base
                // import.
                if (dt == null || dt.Rows.Count == 0)
                {
                    retError = ImportRow(DefaultRow, false);
                }
                else
                {
                    retError = base.Import();
                }
            }
            else
            {
                retError = base.Import();
            }

            // A select error is reported only if the import itself succeeded, so an earlier import
            // error takes precedence over it.
            if (toRefreshIDs.Count > 0)
            {
                int[] vatPeriods = toRefreshIDs.ToArray();

                dbm.Table = TableEnum;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(TzVATPeriodFilter.VATPeriodID, TzSQLOperator.In, vatPeriods);

                TzCommandError selectError = dbm.dbSelect(out refreshTable);
                if (retError == TzCommandError.TZ_OK)
                    retError = selectError;

                return retError;
            }

            return retError;
        }

        /// <summary>
        /// refreshTable stays null when no period was inserted or updated, and then the client
        /// cache is left untouched.
        /// </summary>
        internal override void EndImport()
        {
            base.EndImport();

            if (refreshTable is not null)
            {
                TZ_CI.sqlHelper.ClientCache.GetData(parent.clientGUID).RefreshVATPeriods(refreshTable);
            }
        }

        /// <summary>
        /// As in the group detail manager, a normal export keeps only the client's latest period,
        /// taken as Rows[0] of the VATDate-descending list.
        /// </summary>
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            switch (parent.ExportKind)
            {
                case TzExportKind.Normal:
                    TzDataTable vatPeriodTable = null;
                    TzCommandError retError = parent.FindData(ref vatPeriodTable, TzTable.VATPeriod, TzVATPeriodFilter.ClientID, null, new TzOrder(TzVATPeriodFilter.VATDate, SortOrder.Descending));
                    if (retError != TzCommandError.TZ_OK)
                        return retError;
                    int vatperiodID = vatPeriodTable.Rows[0].ID;

                    criteria.Add(TzVATPeriodFilter.VATPeriodID, TzSQLOperator.Equal, vatperiodID);

                    break;
            }

            return base.PrepareExportCriteria(criteria);
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            row[TzVATPeriodFilter.ClientID].Value = parent.clientID;
            // Writes VATDate back through its DateValue, so the stored value is the date form of
            // whatever arrived.
            row[TzVATPeriodFilter.VATDate].Value = row[TzVATPeriodFilter.VATDate].DateValue;

            // Looks up only when no report GUID is set: it takes the first VAT period report in
            // the parent's report language, and the field stays empty if none exists.
            if (row[TzVATPeriodFilter.ReportFID].GuidValue == Guid.Empty)
            {
                //Find ReportID
                TzDataTable tableReport = null;
                dbm.Table = TzTable.Report;
                dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilter.ReportFID;
                dbm.Criteria.Add(TzReportFilter.ReportType, TzSQLOperator.Equal, (int)TzReportType.VATPeriodReport);
                dbm.Criteria.Add(TzReportFrnFilter.ReportLanguageGUID, TzSQLOperator.Equal, parent.reportLanguageID);
                TzCommandError retError = dbm.dbSelect(out tableReport);
                if (retError != TzCommandError.TZ_OK)
                    return retError;

                if (tableReport.Rows.Count > 0)
                    row[TzVATPeriodFilter.ReportFID].Value = tableReport.Rows[0][TzReportFilter.ReportFID].Value;
            }

            // Registers an empty fix tag for this row; OnFixRow later receives it with the row's
            // database ID.
            FixTag tag = new FixTag();
            AddFixTag(row, tag);

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Every fixed row overwrites parent.vatPeriodID, so it ends up holding the ID of the last
        /// period fixed.
        /// </summary>
        internal override void OnFixRow(FixTag tag)
        {
            parent.vatPeriodID = tag.dbID;
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            // The flag is set before the base call, so it stays set even when the import fails.
            parent.isSendGlobalDataNeeded = true; // request global data for the client

            TzCommandError retError = base.OnImportRow(row);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // insertedRow is the row just written by the base import, and its ID is queued for the
            // refresh at the end of Import.
            toRefreshIDs.Add(insertedRow.ID);
            return retError;
        }

        internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
        {
            parent.isSendGlobalDataNeeded = true; // request global data for the client

            TzCommandError retError = base.OnUpdateRow(dbID, row);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // dbID is cast directly to int, so it must hold a boxed int.
            toRefreshIDs.Add((int)dbID);
            return retError;
        }

        internal override TzCommandError Export()
        {
            // For client ID -1, the base export is skipped entirely and only this one-row table is
            // added to DS_OUT.
            if (parent.clientID == -1)
            {
                var year = new DateTime(DateTime.Now.Year, 1, 1);
                var row = new TzDataRow(TableEnum);
                row[TzVATPeriodFilter.VATPeriodID].Value = 1;
                row[TzVATPeriodFilter.VATDate].Value = year;
                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());
                return TzCommandError.TZ_OK;
            }

            return base.Export();
        }
    }
}
