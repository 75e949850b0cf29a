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
        internal TzCommandError bllCheckSqlInstance()
        {
            TzCommandError err = TzCommandError.OK;
            string errStr = string.Empty;
            try
            {
                if (!ds_in.Tables.Contains("DB"))
                {
                    return ErrorHelper.InvalidInputTableName("DB");
                }

                string serverName = ds_in.Tables["DB"].Rows[0]["server"].ToString();
                var sqlServer = InstanceSettings.DBSettings.GetServer(serverName);

                if (sqlServer == null)
                {
                    return TzCommandError.ClientNotFound;
                }

                sqlHelper.ignoreStrongLock = true;

                err = CheckSqlInstance(sqlHelper, sqlServer, out errStr);
                return err;
            }
            catch (Exception ex)
            {
                err = TzCommandError.Exception;
                errStr = ex.Message;
                return err;
            }
            finally
            {
                if (err != TzCommandError.OK && string.IsNullOrEmpty(errStr))
                {
                    errStr = TzErrorProvider.ErrorMessage(err);
                }

                AddErrorMessage(errStr);
            }
        }
        // bllCheckDatabase: nach TzNetClient.CheckDatabase.cs verschoben (im Build; statt CheckDatabase die Prüfung beim Start oder CheckDatabaseVersion)
        internal TzCommandError bllCheckConnectionDatabase()
        {
            DradeRen dradeRen = new DradeRen();
            if (ds_in.Tables.Contains("ServerSettings"))
            {
                DradeRen settings = DradeRen.FromXML((string)ds_in.Tables["ServerSettings"].Rows[0]["dbSettings"]);
                CopyFieldsTo(settings, dradeRen, false);
            }
            TzCommandError err = CheckConnectionDatabase(dradeRen, out string errStr);
            if (errStr != null)
            {
                AddErrorMessage(errStr);
            }
            return err;
        }
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        internal TzCommandError bllInitServerInstance()
        {
            TzCommandError err = TzCommandError.OK;
            TzServer.LogMessage(null, "", ObbenixLogger.TzLogMsgType.Inf);
            string message = string.Empty;
            try
            {
                #region From old BizBus
                if (Server.IsRunning)
                {
                    err = TzCommandError.ServerNotStarted;
                    return err;
                }

                err = sqlHelper.InitCache(out message);
                if (err != TzCommandError.OK)
                {
                    return err;
                }

                bool doInitUsers = TzSQLHelper.IsInitMode;
                List<DradeRen> dradeRens = new List<DradeRen>();
                foreach (DradeRen dradeRen in InstanceSettings.GetDatabases())
                {
                    dradeRens.Add(dradeRen);
                }
                ParallelOptions parallelOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount * 2
                };
                // Inizialize sqlservers first
                var async_sqlservers = new List<AsyncClientData>();
                foreach (var svr in InstanceSettings.DBSettings.Servers)
                {
                    async_sqlservers.Add(new AsyncClientData { obj = svr });
                }
                Parallel.ForEach(async_sqlservers, parallelOptions, (data) =>
                {
                    Stopwatch spw = new Stopwatch();
                    spw.Start();
                    do
                    {
                        if (!IsRunning || m_isAborted)
                        {
                            data.Cancel();
                            err = TzCommandError.QueryStopped;
                            return;
                        }
                        data.Reset();
                        using (var q = TZ_CI.CreateQuery(TzCommand.CheckSqlInstance))
                        {
                            var dtDB = q.DS.Tables.Add("DB");
                            dtDB.Columns.Add("server");
                            dtDB.Rows.Add((data.obj as ObbenixSQLServer).Name);
                            ProcessChildQuery(q, data.Callback);
                        }
                        if (!data.Wait((int)(TimeSpan.FromSeconds(Server.Settings.StartingPeriod).TotalMilliseconds)))
                        {
                            data.Cancel();
                            err = TzCommandError.QueryStopped;
                            return;
                        }
                        if (data.err == TzCommandError.OK)
                        {
                            return;
                        }
                        if (data.err == TzCommandError.ServerIsLocked)
                        {
                            Stopwatch spw1 = new Stopwatch();
                            spw1.Start();
                            while (spw1.Elapsed.TotalSeconds < Server.Settings.StartingInterval)
                            {
                                if (!IsRunning || m_isAborted)
                                {
                                    data.Cancel();
                                    err = TzCommandError.QueryStopped;
                                    return;
                                }
                                Thread.Sleep(100);
                            }
                        }
                        else
                        {
                            return;
                        }
                    } while (spw.Elapsed.TotalSeconds < Server.Settings.StartingPeriod);
                });
                int idx = 0;
                TzCommandError x_err = TzCommandError.OK;
                while (async_sqlservers.Count > 0)
                {
                    if (!IsRunning || m_isAborted)
                    {
                        err = TzCommandError.QueryStopped;
                        break;
                    }
                    var data = async_sqlservers[idx];
                    if (data.Wait(0))
                    {
                        using (data)
                        {
                            async_sqlservers.RemoveAt(idx);
                            if (data.err != TzCommandError.OK && string.IsNullOrEmpty(message))
                            {
                                x_err = data.err;
                                if (data.ds.Tables.Contains("ErrorMessage"))
                                {
                                    message = data.ds.Tables["ErrorMessage"].Rows[0]["message"].ToString();
                                }
                                else
                                {
                                    message = data.err.ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        idx++;
                    }
                    if (async_sqlservers.Count == 0)
                    {
                        break;
                    }
                    if (idx == async_sqlservers.Count)
                    {
                        async_sqlservers[0].Wait(100);
                        idx = 0;
                    }
                }
                if (x_err != TzCommandError.OK)
                {
                    err = TzCommandError.OK;
                    bool act = false;
                    foreach (DradeRen dradeRen in dradeRens)
                    {
                        if (dradeRen.Error == TzCommandError.OK)
                        {
                            act = true;
                            break;
                        }
                    }
                    if (!act && !TzSQLHelper.isCacheInited)
                    {
                        err = x_err;
                        return err;
                    }
                    x_err = TzCommandError.OK;
                }
                var async_dbs = new List<AsyncClientData>();
                foreach (DradeRen dradeRen in dradeRens)
                {
                    if (dradeRen.Error == TzCommandError.InvalidDBSettings)
                    {
                        var async_db = new AsyncClientData { obj = dradeRen };
                        async_dbs.Add(async_db);
                    }
                }
                Parallel.ForEach(async_dbs, parallelOptions, (data) =>
                {
                    var db = data.obj as DradeRen;
                    Stopwatch spw = new Stopwatch();
                    spw.Start();
                    do
                    {
                        if (!IsRunning || m_isAborted)
                        {
                            data.Cancel();
                            return;
                        }
                        data.Reset();
                        db.IsInactive = false;
                        using (TzQuery q = TZ_CI.CreateQuery(TzCommand.CheckDatabase))
                        {
                            DataTable ini = q.DS.Tables.Add(TzTable.Init.ToString());
                            ini.Columns.Add("dbID");
                            ini.Rows.Add(db.ID);
                            ProcessChildQuery(q, data.Callback);
                            data.Wait(-1);
                            if (data.err == TzCommandError.OK)
                            {
                                break;
                            }
                            else
                            {
                                db.IsInactive = true;
                                if (data.err == TzCommandError.ServerIsLocked)
                                {
                                    Stopwatch spw1 = new Stopwatch();
                                    spw1.Start();
                                    while (spw1.Elapsed.TotalSeconds < Server.Settings.StartingInterval)
                                    {
                                        if (!IsRunning || m_isAborted)
                                        {
                                            data.Cancel();
                                            err = TzCommandError.QueryStopped;
                                            return;
                                        }
                                        Thread.Sleep(100);
                                    }
                                    if (spw.Elapsed.TotalSeconds >= Server.Settings.StartingPeriod)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    } while (spw.Elapsed.TotalSeconds < Server.Settings.StartingPeriod);
                });
                idx = 0;
                while (async_dbs.Count > 0)
                {
                    if (!IsRunning || m_isAborted)
                    {
                        err = TzCommandError.QueryStopped;
                        break;
                    }
                    var data = async_dbs[idx];
                    if (data.Wait(0))
                    {
                        using (data)
                        {
                            async_dbs.RemoveAt(idx);
                            if (data.err != TzCommandError.OK)
                            {
                                x_err = data.err;
                                DradeRen db = data.obj as DradeRen;
                                Server.SendToSysClients(db.Message, x_err);
                            }
                        }
                    }
                    else
                    {
                        idx++;
                    }
                    if (async_dbs.Count == 0)
                    {
                        break;
                    }
                    if (idx == async_dbs.Count)
                    {
                        async_dbs[0].Wait(100);
                        idx = 0;
                    }
                }
                if (x_err != TzCommandError.OK)
                {
                    bool act = false;
                    foreach (DradeRen dradeRen in dradeRens)
                    {
                        if (dradeRen.Error == TzCommandError.OK)
                        {
                            act = true;
                            break;
                        }
                    }
                    if (!act && !TzSQLHelper.isCacheInited)
                    {
                        err = x_err;
                        return err;
                    }
                    x_err = TzCommandError.OK;
                }

                ReportSynchronization();

                if (doInitUsers)
                {
                    dradeRens = InstanceSettings.GetDatabases().ToList();
                    if (sqlHelper.UserAccounts.Count == 0 && dradeRens.Count > 0)
                    {
                        err = sqlHelper.CreateTopUser();
                        if (err != TzCommandError.OK)
                        {
                            return err;
                        }
                    }
                    foreach (var dradeRen in dradeRens)
                    {
                        List<Guid> clientGUIDs = sqlHelper.ClientCache.Clients.Where(c => TzIxtaVikHelper.EqualNoCase(c[TzClientFrnFilter.dbID].StringTrimValue, dradeRen.ID)).Select(c => c[TzClientFilter.GUID].GuidValue).ToList();
                        err = sqlHelper.AssignClients(dradeRen.ID, clientGUIDs);
                        if (err != TzCommandError.OK)
                        {
                            return err;
                        }
                    }
                }
                if (_IsSettingsChanged)
                {
                    InstanceSettings.AutoShrinkDB = false;
                    SetSettingsChanged(false);
                    ServiceLocator.SettingsProvider.SaveInstanceSettings(InstanceSettings, OnServerSettingsChanged);
                }

                Server.SendSystemInfo(InstanceSettings);
                #endregion
            }
            catch (Exception ex)
            {
                TzServer.LogException(null, ex);
                message = ex.Message;
                err = TzCommandError.DBInitFailed;
            }
            finally
            {
                if (sqlHelper != null)
                {
                    sqlHelper.DoneSQL(err, false);
                }

                bool isError = err != TzCommandError.OK;
                if (isError && string.IsNullOrEmpty(message))
                {
                    message = TzErrorProvider.ErrorMessage(err);
                }

                sqlHelper.DoneCache(isError);

                if (!ds_out.Tables.Contains("ErrorMessage") && !string.IsNullOrWhiteSpace(message))
                {
                    AddErrorMessage(message);
                }
            }
            return err;
        }

        internal void ReportSynchronization(DradeRen[] targetDBs = null, DradeRen sourceDB = null, string repLanguageName = null)
        {
            if (!InstanceSettings.UseReportSynchronization)
            {
                TzServer.LogMessage("Report synchronization: Instance.UseReportSynchronization is disabled", ObbenixLogger.TzLogMsgType.Dbg);
                return;
            }

            var dbObjects = InstanceSettings.GetDatabases().Select(x => new DradeRenObject(x)).ToList();
            if (dbObjects.Count <= 1)
            {
                return;
            }

            TzCommandError err;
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
            if(dbObjects.Count <= 1)
            {
                return;
            }

            DradeRenObject mainDB = dbObjects[0];
            if (sourceDB != null)
            {
                mainDB = dbObjects.Where(i => i.ID == sourceDB.ID).FirstOrDefault();
                if (mainDB == null)
                {
                    TzServer.LogMessage($"Report synchronization: Source DB not found", ObbenixLogger.TzLogMsgType.Dbg);
                    return;
                }
            }
            if (targetDBs != null && targetDBs.Length != dbObjects.Count)
            {
                HashSet<string> dictIDs = targetDBs.Select(t => t.ID).ToHashSet();
                mainDB = dbObjects.Where(i => dictIDs.Contains(i.ID)).FirstOrDefault();
                if (mainDB == null)
                {
                    TzServer.LogMessage($"Report synchronization: Target DB not found", ObbenixLogger.TzLogMsgType.Dbg);
                    return;
                }
            }

            mainDB.reportLanguages.ForEach(dr => dr[TzRepLanguageFrnFilter.dbID].Value = mainDB.ID);

            if (sourceDB == null)
            {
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
                mainDB.SetRepLanguage(repLanguageName);
            }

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
