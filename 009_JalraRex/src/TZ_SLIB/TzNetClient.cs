/*
 * Checks a database connection from settings in the incoming dataset, and synchronizes report data
 * across the databases the instance is configured with. bllCheckConnectionDatabase builds a
 * settings object, optionally filled from the ServerSettings table, runs the check and records any
 * error text. ReportSynchronization loads report data from each database and drops those that fail
 * to load. It then picks a main database, optionally narrows the set to the targets, and runs
 * ConsolidateReports between the main database and each other one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using TelbeNix;
using JalraRex.Extensions;
using ObbenixSQLHelper.Extensions;
using TelbeNix.Extensions;
using System.Diagnostics.CodeAnalysis;
using static IxtaVik.TzIxtaVikHelper;
using System.ServiceModel;
using ObbenixSQLHelper.TzDBConstants;
using ObbenixSQLHelper;
using ObbenixServiceHelper;
using MFaaP.MFWSClient;
using Common;
using System.Runtime.Serialization.Json;
using IxtaVik;
using IxtaVik.Shared;
using JalraRex.MasterDB;
using JalraRex.Commands;
using JalraRex.Scan;
using System.IO.Compression;
using TCP.Shared;
using JalraRex.Shared;
using JalraRex.Utils.Helpers;
using JalraRex.Generators;

#pragma warning disable IDE1006 // Naming Styles
namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        // bllDatabaseMigrationInit: nach TzNetClient.DBMigration.cs verschoben (im Build)
        // bllDatabaseMigration: nach TzNetClient.DBMigration.cs verschoben (im Build)
        // bllGetDBClients, bllGetDBUsers: nach Server/TzNetClient.DBLists.cs verschoben (im Build)
        // bllCheckSqlInstance: nach TzNetClient.InitServerInstance.cs verschoben (im Build)
        // bllCheckDatabase: nach TzNetClient.CheckDatabase.cs verschoben (im Build)
        internal TzCommandError bllCheckConnectionDatabase()
        {
            // With no ServerSettings table, the check runs on this freshly constructed object.
            DradeRen dradeRen = new DradeRen();
            if (ds_in.Tables.Contains("ServerSettings"))
            {
                // Only the dbSettings XML in the first row is read, so the table must hold at
                // least one row.
                DradeRen settings = DradeRen.FromXML((string)ds_in.Tables["ServerSettings"].Rows[0]["dbSettings"]);
                CopyFieldsTo(settings, dradeRen, false);
            }
            TzCommandError err = CheckConnectionDatabase(dradeRen, out string errStr);
            // The message is added whenever text comes back, whatever the returned code.
            if (errStr != null)
            {
                AddErrorMessage(errStr);
            }
            return err;
        }
        // bllInitServerInstance: nach TzNetClient.InitServerInstance.cs verschoben (im Build; ohne ReportSynchronization, unten)

        internal void ReportSynchronization(DradeRen[] targetDBs = null, DradeRen sourceDB = null, string repLanguageName = null)
        {
            // The disabled flag ends the call before any database is read.
            if (!InstanceSettings.UseReportSynchronization)
            {
                TzServer.LogMessage("Report synchronization: Instance.UseReportSynchronization is disabled", ObbenixLogger.TzLogMsgType.Dbg);
                return;
            }

            var dbObjects = InstanceSettings.GetDatabases().Select(x => new DradeRenObject(x)).ToList();
            // Zero or one configured database leaves nothing to synchronize.
            if (dbObjects.Count <= 1)
            {
                return;
            }

            TzCommandError err;
            // Iterating a snapshot lets failing items be removed from the list inside the loop.
            foreach (DradeRenObject item in dbObjects.ToArray())
            {
                err = item.GetReportData(this);
                if (err != TzCommandError.OK)
                {
                    TzServer.LogMessage($"Report synchronization: DB '{item}' skipped, err = '{err}'", ObbenixLogger.TzLogMsgType.Dbg);
                    dbObjects.Remove(item);
                    continue;
                }
            }
            // Failed loads may leave one database or none, so the count is checked again.
            if(dbObjects.Count <= 1)
            {
                return;
            }

            // Without a source, the first database that loaded becomes main.
            DradeRenObject mainDB = dbObjects[0];
            if (sourceDB != null)
            {
                // A source that is not configured or whose report data failed to load ends the
                // run.
                mainDB = dbObjects.Where(i => i.ID == sourceDB.ID).FirstOrDefault();
                if (mainDB == null)
                {
                    TzServer.LogMessage($"Report synchronization: Source DB not found", ObbenixLogger.TzLogMsgType.Dbg);
                    return;
                }
            }
            // Targets filter only when their count differs from the loaded count. For example,
            // with three loaded and three targets given, every loaded database takes part even if
            // the IDs differ.
            if (targetDBs != null && targetDBs.Length != dbObjects.Count)
            {
                HashSet<string> dictIDs = targetDBs.Select(t => t.ID).ToHashSet();
                if (sourceDB != null)
                {
                    // With a source, the list shrinks to the main database plus the matching
                    // targets.
                    dbObjects = dbObjects.Where(i => i == mainDB || dictIDs.Contains(i.ID)).ToList();
                    if (dbObjects.Count <= 1)
                    {
                        TzServer.LogMessage($"Report synchronization: Target DB not found", ObbenixLogger.TzLogMsgType.Dbg);
                        return;
                    }
                }
                else
                {
                    // Without a source, the list is not narrowed: the first matching target only
                    // becomes main, and every loaded database still takes part below.
                    mainDB = dbObjects.Where(i => dictIDs.Contains(i.ID)).FirstOrDefault();
                    if (mainDB == null)
                    {
                        TzServer.LogMessage($"Report synchronization: Target DB not found", ObbenixLogger.TzLogMsgType.Dbg);
                        return;
                    }
                }
            }

            // Each report language row of the main database gets the main database's ID in its
            // dbID field.
            mainDB.reportLanguages.ForEach(dr => dr[TzRepLanguageFrnFilter.dbID].Value = mainDB.ID);

            if (sourceDB == null)
            {
                // First pass, used only without a source: each other database is consolidated into
                // main. Failures are logged and the loop goes on.
                foreach (var item in dbObjects.Where(item => item != mainDB))
                {
                    err = ConsolidateReports(item, mainDB);
                    if (err != TzCommandError.OK)
                    {
                        TzServer.LogMessage($"Report synchronization: Consolidate reports failed, dbItem = {item}, mainDB = {mainDB}", ObbenixLogger.TzLogMsgType.Dbg);
                    }
                }
            }
            else
            {
                // With a source, the first pass is skipped and the language name, possibly null,
                // is set on main.
                mainDB.SetRepLanguage(repLanguageName);
            }

            // Second pass with the arguments reversed: main is consolidated into each other
            // database. Failures are again only logged.
            foreach (var item in dbObjects.Where(item => item != mainDB))
            {
                err = ConsolidateReports(mainDB, item);
                if (err != TzCommandError.OK)
                {
                    TzServer.LogMessage($"Report synchronization: Consolidate reports failed, mainDB = {mainDB}, dbItem = {item}", ObbenixLogger.TzLogMsgType.Dbg);
                }
            }
        }
    }
}
#pragma warning restore IDE1006 // Naming Styles
