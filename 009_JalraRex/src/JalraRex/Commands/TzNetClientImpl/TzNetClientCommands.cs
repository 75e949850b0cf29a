using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using defaults = IxtaVik.TzTypesSettings;
using system = IxtaVik.TzTypesSystem;
using JalraRex.MasterDB;
using ExcelDataReader;
using System.IO;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading;
using System.Net.NetworkInformation;
using System.IO.Compression;
using static IxtaVik.TzTypesSystem;
using static IxtaVik.TzErrorProvider;
using MFaaP;
using Microsoft.Extensions.DependencyInjection;
using MediatR;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllExecuteSqlQuery: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllViewServerErrorLog: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllViewServerLog: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllClearServerErrorLog: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllClearServerLog: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // ViewServerLogDir: nach TzNetClientCommands.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllSetServerMode: nach JalraRex/Server/TzNetClient.ServerMode.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllCheckObbenixInstanceName: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllNewObbenixInstance: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllRemoveObbenixInstance: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllStartObbenixInstance: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllStopObbenixInstance: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllEditObbenixInstance: nach TzNetClientCommands.Instances.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllSetArchivePath: nach TzNetClientCommands.ArchivePath.cs verschoben (im Build)

        internal TzCommandError CheckSqlInstance(TzSQLHelper sqlHelper, ObbenixSQLServer server, out string message)
        {
            TzCommandError error = TzCommandError.NONE;

            message = string.Empty;
            string instance = server.Name;

            List<DradeRen> databasesToList = new List<DradeRen>();
            try
            {
                TzServer.LogMessage("TzNetClient.CheckSqlInstance", "[ " + instance + " ] : ...");

                var cur = Server.Settings.Current;

                HashSet<string> databases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                var dbInfo = new DradeRen();

                dbInfo.Instance = server.Name;
                dbInfo.Login = server.Login;
                dbInfo.Password = server.Password;
                dbInfo.SSPI = server.SSPI;

                using (var manager = new TzSQLManager())
                {
                    manager.GetSqlVersion = true;
                    message = manager.Connect(dbInfo.Instance,
                                                dbInfo.SSPI,
                                                dbInfo.Login,
                                                dbInfo.Password
                                                );


                    if (message != null)
                    {
                        message = TzLocalization.CreateText(TzTextId.TZ_UNABLE_CONNECTION_SQLSERVER_ERR,
                                                            "Cannot create connection to SQL Server. {x}{0}", message);
                        return TzCommandError.ERR_CANT_MAKE_CONNECTION_SQLSERVER;
                    }

                    sqlHelper.serverCache.Add(server);
                    ObbenixSQLServer foundedServer = InstanceSettings.DBSettings.GetServer(server.Name);
                    if (foundedServer != null) //это новый инстанс, но старый бакапный путь
                    {
                        if (foundedServer.BackupDirectory != manager.BackupDirectory)
                        {
                            SetSettingsChanged(true);
                            foundedServer.BackupDirectory = manager.BackupDirectory;
                        }
                    }
                    server.IsMsSQL = manager.IsMsSQL;
                    server.SqlVersion = manager.SqlVersionString;
                    server.IsLocal = manager.isLocal;
                    server.ComputerName = manager.MachineName;
                    server.BackupDirectory = manager.BackupDirectory;
                    if (String.IsNullOrEmpty(server.BackupPath))
                        server.BackupPath = server.BackupDirectory;

                    TzServer.LogMessage("TzNetClient.CheckSqlInstance", server.SqlVersion ?? "");

                    List<string> dbList = new List<string>(manager.ListInstalledDatabases(true));

                    foreach (var key in sqlHelper.dbCache.GetDatabasesByInstance(dbInfo.Instance).Select(x => x.ID))
                    {
                        databases.Add(key);
                    }

                    foreach (string database in dbList)
                    {
                        var db = new DradeRen(dbInfo, false, false);
                        db.IsLocal = server.IsLocal;
                        db.Database = database;
                        if (!sqlHelper.dbCache.Contains(db.ID))
                            sqlHelper.dbCache.Add(db);
                        databasesToList.Add(db);
                        if (databases.Contains(db.ID))
                            databases.Remove(db.ID);
                    }

                    manager.Disconnect();
                }

                if (databases.Count > 0)
                {
                    foreach (var key in databases)
                    {
                        sqlHelper.dbCache.Remove(key);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                error = TzCommandError.ERR_ABORT;
                throw;
            }
            catch (Exception exc)
            {
                if (error == TzCommandError.NONE)
                    error = TzCommandError.ERR_INTERNAL_SERVER;
                message = TzLocalization.CreateText(TzTextId.TZ_INTERNAL_EXCEPION_ERR,
                                                    "Internal Exception: {x}{0}", exc.Message);
            }
            finally
            {
                if (string.IsNullOrEmpty(message) && error != TzCommandError.NONE)
                    message = TzErrorProvider.ErrorMessage(error);

                string result = error == TzCommandError.NONE ? "OK" : message;


                if (error != TzCommandError.NONE)
                {
                    foreach (DradeRen item in databasesToList)
                    {
                        DradeRen db = InstanceSettings.DBSettings.GetDB(item.ID);
                        if (db != null && !db.IsInactive)
                        {
                            db.Error = error;
                            db.Message = result;
                            db.IsInactive = error != TzCommandError.NONE;
                        }
                    }
                }

                TzServer.LogMessage("TzNetClient.CheckSqlInstance", "[ " + instance + " ] : " + result);
            }
            return error;
        }
    }
}
