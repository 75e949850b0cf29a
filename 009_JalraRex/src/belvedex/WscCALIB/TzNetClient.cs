/*
 * Copies reports from a source database into a target database, one report language at a time.
 * ConsolidateReports walks each source language and adds it to the target if it is missing. It
 * builds report lists for both sides and lets ReportSyncronizer pick the items to sync. It then
 * hands those items to ConsolidateReportLanguage, which reads the chosen reports from the source
 * and imports them into the target through a DataSet. Both methods share sqlHelper, so each
 * InitSQL call decides which database the next statements hit, and any non-OK result is returned
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Web;

using MediatR;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ObbenixHostCore;

using JalraRex.Action.Reports.Sync;
using JalraRex.Util;

using JalraRex.Action.BridgeToAudit4;
using JalraRex.Data;

using TelbeNix;

using IxtaVik;
using IxtaVik.Shared;
using IxtaVik.Shared.FfiBc;
using IxtaVik.Shared.Json;
using IxtaVik.Bc;
using IxtaVik.Ks;
using IxtaVik.Report;
using IxtaVik.User;

namespace JalraRex
{
    /// <summary>
    /// Zuständig für
    /// - Datenaustausch NetClient <-> Server
    /// </summary>
    public partial class TzNetClient : IDisposable, INetClient, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        /// <summary>
        /// Führt die Abgleich der Reports zwischen Source- und TargetDB durch.
        /// </summary>
        /// <param name="dbSource">DB mit den Reports, die in die Targetdb importiert werden müssen</param>
        /// <param name="dbTarget">Targetdb</param>
        /// <returns></returns>
        internal TzCommandError ConsolidateReports(DradeRenObject dbSource, DradeRenObject dbTarget)
        {
            foreach (TzDataRow repLanguageItem in dbSource.reportLanguages)
            {
                string name = repLanguageItem[TzRepLanguageFilter.Name].StringTrimValue;

                // Languages are matched by trimmed name, ignoring case, so "German " and "german"
                // count as the same language.
                TzDataRow targetRepLanguage = dbTarget.reportLanguages.Where(r => TzIxtaVikHelper.EqualNoCase(r[TzRepLanguageFilter.Name].StringTrimValue, name)).FirstOrDefault();
                if (targetRepLanguage == null)
                {
                    // die Targetdb besitzt diese Repsprache noch nicht
                    TzCommandError result = sqlHelper.InitSQL(dbTarget.DB, null, true, true);
                    // sqlHelper now points at the target database, so the insert below goes there;
                    // any error stops the whole run.
                    if (result != TzCommandError.ce_OK)
                    {
                        return result;
                    }

                    TzDBManager dbm = sqlHelper.DBM;
                    // The inserted row is a new TzDataRow built from the source language row.
                    dbm.DataRow = new TzDataRow(repLanguageItem, false);
                    result = dbm.dbInsert();
                    if (result != TzCommandError.ce_OK)
                    {
                        return result;
                    }

                    // Reloading the target report data makes the new language appear in
                    // dbTarget.reportLanguages for the lookup below.
                    result = dbTarget.GetReportData(this);
                    if (result != TzCommandError.ce_OK)
                    {
                        return result;
                    }

                    // First throws if the reload does not return a language with this name.
                    targetRepLanguage = dbTarget.reportLanguages.Where(r => TzIxtaVikHelper.EqualNoCase(r[TzRepLanguageFilter.Name].StringTrimValue, name)).First();
                }

                // Only reports of this source language with EvalState and State both -1 take part,
                // each reduced to id, name, version and output format.
                IEnumerable<ReportItem> sourceItems = dbSource.reports.Where(r => (r[TzReportFrnFilter.RepLanguageFID].IntValue == repLanguageItem.ID) && (r[TzReportFilter.EvalState].IntValue == -1) && (r[TzReportFilter.State].IntValue == -1)).Select(r => new ReportItem(r[TzReportFilter.ReportID].GuidValue, r[TzReportFrnFilter.Name].StringTrimValue, r[TzReportFilter.Version].IntValue, r[TzReportFrnFilter.OutputFormat].StringTrimValue));
                IEnumerable<ReportItem> targetItems;
                if (targetRepLanguage == null)
                {
                    targetItems = Enumerable.Empty<ReportItem>();
                }
                else
                {
                    targetItems = dbTarget.reports.Where(r => (r[TzReportFrnFilter.RepLanguageFID].IntValue == targetRepLanguage.ID) && (r[TzReportFilter.EvalState].IntValue == -1) && (r[TzReportFilter.State].IntValue == -1)).Select(r => new ReportItem(r[TzReportFilter.ReportID].GuidValue, r[TzReportFrnFilter.Name].StringTrimValue, r[TzReportFilter.Version].IntValue, r[TzReportFrnFilter.OutputFormat].StringTrimValue));
                }
                // The synchronizer compares the two report lists; every SyncItem it returns pairs
                // a source item with a target item.
                ReportSyncronizer syncronizer = new ReportSyncronizer();
                IList<SyncItem> syncItems = syncronizer.Synchronize(sourceItems, targetItems);

                // A language with nothing to sync is skipped, and it is logged only in debug mode.
                if (syncItems.Count == 0)
                {
                    if (IsDebug)
                    {
                        TzServer.LogMessage($"TargetDB: '{dbTarget.ID}', SourceDB: '{dbSource.ID}', Report language '{name}'. No new reports found");
                    }
                    continue;
                }

                TzServer.LogMessage($"TargetDB: '{dbTarget.ID}', SourceDB: '{dbSource.ID}', Report language '{name}'. {syncItems.Count} new reports found");
                TzServer.LogMessage($"Database: {dbTarget.ID}. Consolidate reports for language {name} from {dbSource.ID}");

                TzCommandError err = ConsolidateReportLanguage(dbSource, dbTarget, repLanguageItem, targetRepLanguage, syncItems);
                if (err != TzCommandError.ce_OK)
                {
                    // die Fehlermeldung wird aus der unterlagerden Funktion schon gesetzt
                    return err;
                }
            }

            // Also returned when the source has no report languages at all.
            return TzCommandError.ce_OK;
        }

        /// <summary>
        /// Imports the given sync items for one language: source reports are read first, then
        /// sqlHelper is switched to the target and the import runs there.
        /// </summary>
        internal TzCommandError ConsolidateReportLanguage(DradeRenObject dbSource, DradeRenObject dbTarget, TzDataRow sourceRepLanguage, TzDataRow targetRepLanguage, IList<SyncItem> syncItems)
        {
            DataTable dt_repLanguage = null;
            int sourceRepLanguageID = sourceRepLanguage[TzRepLanguageFilter.ID].IntValue;

            /*
             * Source-DB
             */

            TzCommandError err = sqlHelper.InitSQL(dbSource.DB, null, true, false);
            // The source connection must be set up before SelectReportList, which uses
            // sqlHelper.DBM.
            if (err != TzCommandError.ce_OK)
            {
                return err;
            }

            // The source report ids limit the selection to exactly the reports chosen by the
            // synchronizer; the rows land in dt_repLanguage through the ref parameter.
            Guid[] reportIds = syncItems.Select(s => s.SourceItem.Id).ToArray();
            err = TzReportsManager.SelectReportList(this, false, sqlHelper.DBM, TzReportGroup.rg_all, new[] { TzReportType.ty_all }, -1, -1, -1, sourceRepLanguageID, null, null, ref dt_repLanguage, true, reportIds);
            if (err != TzCommandError.ce_OK)
            {
                return err;
            }

            // From here on sqlHelper works on the target database, which ImportReportList and
            // GetReportData rely on.
            err = sqlHelper.InitSQL(dbTarget.DB);
            if (err != TzCommandError.ce_OK)
            {
                return err;
            }

            // The DataSet is disposed when the method returns, including on early error returns
            // inside the block.
            using (DataSet importDS = new DataSet())
            {
                // es dürfen nur diese Reports kopiert werden, die auf der Targetdb noch nicht vorhanden sind
                DataTable dt_ReportSettings = importDS.Tables.Add("ReportImportSettings");
                // A single settings row with overwriteStrings set to false is passed to the
                // import.
                dt_ReportSettings.Columns.Add(@"overwriteStrings", typeof(bool));
                dt_ReportSettings.Rows.Add(new object[] { false });

                DataTable dt_import = importDS.Tables.Add("ImportItem");

                // Each import row maps a source report and language pair to a target report and
                // language pair.
                dt_import.Columns.Add("sourceReportFID", typeof(Guid));
                dt_import.Columns.Add("sourceRepLanguageFID", typeof(int));

                dt_import.Columns.Add("targetReportFID", typeof(Guid));
                dt_import.Columns.Add("targetRepLanguageFID", typeof(int));

                if (targetRepLanguage == null)
                {
                    // die Targetdb besitzt diese Repsprache noch nicht
                    targetRepLanguage = new TzDataRow(sourceRepLanguage, false);
                    // A language missing on the target gets a copy of the source row with the next
                    // free ID; for target IDs 1, 3 and 7 it gets 8. This needs at least one target
                    // language, because Max over an empty sequence throws.
                    targetRepLanguage.ID = dbTarget.reportLanguages.Max(r => r[TzRepLanguageFilter.ID].IntValue) + 1;
                }

                foreach (var syncItem in syncItems)
                {
                    // The target id comes from the synchronizer's TargetItem, not from the source
                    // report.
                    dt_import.Rows.Add(new object[] { syncItem.SourceItem.Id, sourceRepLanguageID, syncItem.TargetItem.Id, targetRepLanguage.ID });
                }

                // The language's primary data goes in as its own table, so the import can use it
                // for the new language.
                importDS.Tables.Add(targetRepLanguage.ExportPrimaryToDataTable());

                // The selected source report rows become the last table of the import DataSet.
                importDS.Tables.Add(dt_repLanguage);

                // All imported reports are placed under the target language ID found or assigned
                // above.
                err = TzReportsManager.ImportReportList(null, this, importDS, targetRepLanguage.ID, -1, -1);
                if (err != TzCommandError.ce_OK)
                {
                    return err;
                }

                // The target report lists are reloaded after the import, and the result of that
                // reload is what the method returns.
                err = dbTarget.GetReportData(this);

                return err;
            }
        }

        // UpdateClients, UpdateReports: nach TzNetClient.UpdateReports.cs verschoben (im Build)

        #region BLL SQL  account

        // bllGetSqlInstances: nach TzNetClient.SqlDatabases.cs verschoben (im Build)

        // bllGetSqlDatabases: nach TzNetClient.SqlDatabases.cs verschoben (im Build)

        #endregion
    }
}
