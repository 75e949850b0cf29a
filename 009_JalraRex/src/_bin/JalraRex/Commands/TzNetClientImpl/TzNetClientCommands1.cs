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
using JalraRex.Common;
using System.Net.NetworkInformation;
using System.IO.Compression;
using static IxtaVik.TzTypesSystem;
using static IxtaVik.TzErrorProvider;
using MFaaP;
using static ObbenixTypes.ObbeNixDTOs;
using static IxtaVik.ObbeNixEnums;
using Microsoft.Extensions.DependencyInjection;
using MediatR;
using JalraRex.Tenants.CreateTenant;
using JalraRex.Tenants.RemoveTenant;
using JalraRex.Keys;
using IxtaVik.Objects;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllExecuteSqlQuery: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllViewServerErrorLog: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllViewServerLog: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllClearServerErrorLog: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // bllClearServerLog: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        // ViewServerLogDir: nach TzNetClientCommands1.Agent.cs verschoben (im Build)
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllSetServerMode()
        {
            TzCommandError error = TzCommandError.NONE;
            bool isDemo = (bool)ds_in.Tables["Settings"].Rows[0]["isDemo"];
            List<INetClient> users = Server.GetLoginedClients(null);
            if (isDemo && users.Count > 1)
                return TzCommandError.ERR_SHOWCASE_LOGINED_USERS;
            QueueMethod(
                (e, x) =>
                {
                    if (e == TzCommandError.NONE)
                        Server.DemoMode((bool)x);
                }
                , isDemo);

            return error;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllCheckObbenixInstanceName()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            iName = ObbenixInstanceQueryManager.CheckInstanceName(iName, out errorMessage);
            if (errorMessage != null)
            {
                var error = TZ_CI.AddErrorMessage(errorMessage);
                if (error != TzCommandError.NONE)
                    return error;
            }
            DataTable dt = TZ_CI.ds_out.Tables.Add("Instance");
            dt.Columns.Add("name", typeof(string));
            DataRow dr = dt.NewRow();
            dr["name"] = iName;
            dt.Rows.Add(dr);
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllNewObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            if (iEntry == null)
                return ErrorHelper.InvalidInputTableName("Instance", true);
            if (iEntry.Rows.Count != 1)
                return ErrorHelper.InvalidInputRowsCount(iEntry, 1, true);
            var dbInfo = new DradeRen();
            dbInfo.Instance = (string)iEntry.Rows[0]["sqlInstance"];
            dbInfo.Database = (string)iEntry.Rows[0]["database"];
            dbInfo.Login = (string)iEntry.Rows[0]["sqlLogin"];
            dbInfo.Password = (string)iEntry.Rows[0]["sqlPassword"];
            dbInfo.SSPI = (bool)iEntry.Rows[0]["sqlSSPI"];
            var inst = new ObbenixInstance((string)iEntry.Rows[0]["name"], true, dbInfo);
            inst.AliasName = (string)iEntry.Rows[0]["aliasName"];
            inst.AutoStart = (bool)iEntry.Rows[0]["autoStart"];
            inst.SysLogin = (string)iEntry.Rows[0]["sysLogin"];
            inst.SysPassword = (string)iEntry.Rows[0]["sysPassword"];
            inst.AllowRemoteConnections = (bool)iEntry.Rows[0]["allowRemoteConnections"];
            inst.Portable = (bool)iEntry.Rows[0]["portable"];

            TzQueryAttachment attach = null;
            if (inst.Portable)
            {
                attach = readQuery.Attachments["setup"];
                if (attach == null)
                    return TzCommandError.ERR_TOPALANYWHERE_NOT_FOUND;
                inst.SetupPath = defaults.GetTempFileFullPath("setup.exe", true);
                File.Move(attach.filePath, inst.SetupPath);
            }

            string message;
            ObbenixInstanceQueryManager.NewInstance(inst, out message);
            if (message != null)
            {
                var error = TZ_CI.AddErrorMessage(message);
                if (error != TzCommandError.NONE)
                    return error;
            }
            var instances = TZ_CI.ds_out.Tables.Add("Instances");
            instances.Columns.Add("name", typeof(string));
            instances.Columns.Add("aliasName", typeof(string));
            instances.Columns.Add("isInstance", typeof(bool));
            instances.Columns.Add("isRunning", typeof(bool));
            instances.Columns.Add("autoStart", typeof(bool));
            instances.Columns.Add("serverIP", typeof(string));
            instances.Columns.Add("port", typeof(ushort));
            DataRow dr = instances.NewRow();
            dr["name"] = inst.Name;
            dr["aliasName"] = inst.AliasName;
            dr["isInstance"] = inst.IsInstance;
            dr["isRunning"] = inst.IsRunning;
            dr["autoStart"] = inst.AutoStart;
            dr["serverIP"] = inst.ServerIP;
            dr["port"] = inst.ServerPort;
            instances.Rows.Add(dr);

            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllRemoveObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            var iName = (string)iEntry.Rows[0]["name"];

            bool removeDB = true;
            bool removeFiles = true;

            if (iEntry.Columns.Contains("removeDB"))
                removeDB = (bool)iEntry.Rows[0]["removeDB"];
            if (iEntry.Columns.Contains("removeFiles"))
                removeFiles = (bool)iEntry.Rows[0]["removeFiles"];

            string message;
            ObbenixInstanceQueryManager.RemoveInstance(iName, removeDB, removeFiles, out message);
            if (message != null)
            {
                var error = TZ_CI.AddErrorMessage(message);
                if (error != TzCommandError.NONE)
                    return error;
            }
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllStartObbenixInstance()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            bool isOk = ObbenixInstanceQueryManager.StartInstance(iName, out errorMessage);
            if (isOk)
            {
                if (errorMessage != null)
                    TZ_CI.AddErrorMessage(errorMessage);
            }
            else if (errorMessage != null)
                return TZ_CI.AddErrorMessage(errorMessage);

            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllStopObbenixInstance()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            bool isOk = ObbenixInstanceQueryManager.StopInstance(iName, out errorMessage);
            if (isOk)
            {
                if (errorMessage != null)
                    TZ_CI.AddErrorMessage(errorMessage);
            }
            else if (errorMessage != null)
                return TZ_CI.AddErrorMessage(errorMessage);
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllEditObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            var iName = (string)iEntry.Rows[0]["name"];
            var iAlias = (string)iEntry.Rows[0]["aliasName"];
            var iAutoStart = (bool)iEntry.Rows[0]["autoStart"];

            var portable = (bool)iEntry.Rows[0]["portable"];
            string message;
            TzQueryAttachment attach = null;
            string setupPath = string.Empty;
            if (portable)
            {
                attach = readQuery.Attachments["setup"];
                if (attach != null)
                {
                    setupPath = defaults.GetTempFileFullPath("setup.exe", true);
                    File.Move(attach.filePath, setupPath);
                }
            }

            if (ObbenixInstanceQueryManager.EditInstance(iName, ref iAlias, iAutoStart, portable, setupPath, out message))
            {
                var instance = TZ_CI.ds_out.Tables.Add("Instance");
                instance.Columns.Add("aliasName", typeof(string));
                DataRow dr = instance.NewRow();
                dr["aliasName"] = iAlias;
                instance.Rows.Add(dr);
                if (message != null)
                    TZ_CI.AddErrorMessage(message);
            }
            else if (message != null)
                return TZ_CI.AddErrorMessage(message);
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllSetArchivePath()
        {
            var inst = Server.Settings.Current;
            var newArchivePath = (string)ds_in.Tables["Settings"].Rows[0]["archivePath"];
            var error = OnTransactionFileManager.ChangeRootPath(TZ_CI, ref newArchivePath);
            if (error != TzCommandError.NONE)
                return error;
            inst.ArchivePath = newArchivePath;
            ServiceLocator.SettingsProvider.SaveInstanceSettings(inst, OnServerSettingsChanged);
            return TzCommandError.NONE;
        }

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
