using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;

#pragma warning disable IDE1006 // Naming Styles
namespace JalraRex
{
    /// <summary>
    /// Start des Servers (CMD_SYSTEM_INIT_SERVER_INSTANCE, TzServer.InitServerData): die SQL-Instanzen, dann jede Datenbank der
    /// Instanz prüfen (CheckDatabase über CMD_SYSTEM_CHECK_DB mit der Tabelle Init), je in einem Kind-Client; aus TzNetClient.cs
    /// daneben hierher verschoben, dazu ProcessChildQuery und die Markierung geänderter Einstellungen, die es braucht.
    /// </summary>
    public partial class TzNetClient : INetClient
    {
        // Einstellungen der Instanz geändert (CheckSqlInstance: Sicherungsordner des SQL-Servers), in einem Kind-Client gesetzt:
        // bllInitServerInstance speichert sie danach
        static volatile bool _IsSettingsChanged;

        internal static void SetSettingsChanged(bool value)
        {
            _IsSettingsChanged = value;
        }

        /// <summary>
        /// Verarbeitet eine Anfrage in einem Kind-Client dieses Clients (eigener Datenzugriff, dieselbe Anmeldung) in einem eigenen
        /// Thread; callback bekommt die Antwort
        /// </summary>
        internal void ProcessChildQuery(TzQuery query, Action<TzQuery> callback)
        {
            var child = new TzNetClient(TzServer, true) { Parent = this };
            if (IsSysLogin)
            {
                child.LoginAsSystem();
            }
            var sendQuery = (TzQuery)query.Clone();
            lock (ChildNetClients)
            {
                ChildNetClients.Add(child);
            }
            Task.Run(() =>
            {
                try
                {
                    callback(child.ProcessQuery(sendQuery, false));
                }
                finally
                {
                    lock (ChildNetClients)
                    {
                        ChildNetClients.Remove(child);
                    }
                    child.Dispose();
                    sendQuery.Dispose();
                }
            });
        }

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
                            // Tabelle "Init" (TzTable.Init des Originals: der Tabellenname, wie bllCheckDatabase sie liest)
                            DataTable ini = q.DS.Tables.Add("Init");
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

                // ReportSynchronization() (Abgleich der Berichte zwischen den Datenbanken) bleibt in TzNetClient.cs: es vergleicht
                // Version und Zustand der Berichte (TzReportFilter.Version/State/EvalState), Spalten eines anderen Schemas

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
    }
}
#pragma warning restore IDE1006 // Naming Styles
