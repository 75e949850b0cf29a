using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenbanken einer SQL-Instanz für den Server-Agenten (013 GetSQLDatabases, CheckConnectionToDB), bllGetSqlDatabases aus
    /// belvedex/WscCALIB/TzNetClient.cs hierher geteilt (der Rest jener Datei ist noch nicht im Build); GetSqlDatabases über
    /// den SQL-Verwalter (014 TzSQLManager). Dazu die SQL-Instanzen (013 GetSQLInstances, bllGetSqlInstances ebenfalls von dort).
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// SQL-Datenbanken einer Instanz ermitteln, die von diesem Nutzer zugriffbar sind
        /// </summary>
        /// <returns></returns>
        internal TzCommandError bllGetSqlDatabases()
        {
            string errorMessage = null;
            TzCommandError retVal = TzCommandError.ce_OK;

            DataRow dr_settings = ds_in.Tables[@"Settings"].Rows[0];

            DradeRen sqlDB = new DradeRen();

            sqlDB.Database = @"";
            sqlDB.Instance = (string)dr_settings[@"instance"];
            sqlDB.Login = (string)dr_settings[@"login"];
            sqlDB.Password = (string)dr_settings[@"password"];
            sqlDB.SSPI = (bool)dr_settings[@"sspi"];

            try
            {
                List<string> list = new List<string>();

                retVal = GetSqlDatabases(sqlDB, list, true, out var databasePath, out var backupPath, out var isLocal, out errorMessage);
                if (retVal != TzCommandError.ce_OK)
                {
                    return retVal;
                }

                DataTable dt_instance = ds_out.Tables.Add(@"Instance");
                dt_instance.Columns.Add(@"name", typeof(string));
                dt_instance.Columns.Add(@"dbPath", typeof(string));
                dt_instance.Columns.Add(@"backupPath", typeof(string));
                dt_instance.Columns.Add(@"isLocal", typeof(bool));

                DataRow row1 = dt_instance.NewRow();
                row1[@"name"] = sqlDB.Instance;
                row1[@"dbPath"] = databasePath;
                row1[@"backupPath"] = backupPath;
                if (isLocal != null)
                {
                    row1[@"isLocal"] = isLocal.Value;
                }
                else
                {
                    row1[@"isLocal"] = DBNull.Value;
                }

                dt_instance.Rows.Add(row1);

                DataTable dt_result = ds_out.Tables.Add(@"Database");
                dt_result.Columns.Add(@"name", typeof(string));

                foreach (string item in list)
                {
                    DataRow row = dt_result.NewRow();
                    row[@"name"] = item;
                    dt_result.Rows.Add(row);
                }
            }
            finally
            {
                if (retVal != TzCommandError.ce_OK && errorMessage != null)
                {
                    AddErrorMessage(errorMessage);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Meldet sich an der SQL-Instanz von sqlDB an (ohne Datenbank) und liest ihre Datenbanken (obbenixOnly: nur die mit der
        /// Tabelle dbinfo), den Datenordner, den Sicherungsordner und ob die Instanz auf diesem Rechner läuft
        /// </summary>
        internal TzCommandError GetSqlDatabases(DradeRen sqlDB, List<string> list, bool obbenixOnly, out string databasePath, out string backupPath, out bool? isLocal, out string errorMessage)
        {
            databasePath = null;
            backupPath = null;
            isLocal = null;
            using (TzSQLManager sqlManager = new TzSQLManager())
            {
                errorMessage = sqlManager.Connect(sqlDB.Instance, sqlDB.SSPI, sqlDB.Login, sqlDB.Password);
                if (errorMessage != null || !sqlManager.IsConnected)
                {
                    errorMessage = errorMessage ?? TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", sqlDB.Instance, string.Empty);
                    return TzCommandError.ERROR_MESSAGE;
                }

                try
                {
                    list.AddRange(sqlManager.ListInstalledDatabases(obbenixOnly));
                    databasePath = sqlManager.dbPath;
                    backupPath = sqlManager.BackupDirectory;
                    isLocal = sqlManager.isLocal;
                }
                finally
                {
                    sqlManager.Disconnect();
                }
            }

            return TzCommandError.ce_OK;
        }

        /// <summary>
        /// SQL-Instanzen ermitteln, die diese Maschine nutzen darf und abfragbar sind
        /// </summary>
        /// <returns></returns>
        internal TzCommandError bllGetSqlInstances()
        {
            TzCommandError retVal = TzCommandError.ce_OK;
            string errorMessage = null;

            try
            {
                bool useCache = false;
                DataTable dt_settings = ds_in.Tables[@"Settings"];
                if (dt_settings != null && dt_settings.Rows.Count > 0 && dt_settings.Columns.Contains(@"useCache") && dt_settings.Columns[@"useCache"].DataType == typeof(bool) && !dt_settings.Rows[0].IsNull(@"useCache"))
                {
                    useCache = (bool)dt_settings.Rows[0][@"useCache"];
                }

                List<string> list = new List<string>();
                retVal = GetSqlInstances(list, useCache, out errorMessage);

                DataTable dt_result = ds_out.Tables.Add(@"SqlServer");
                dt_result.Columns.Add(@"instance", typeof(string));

                foreach (string item in list)
                {
                    DataRow row = dt_result.NewRow();
                    row[@"instance"] = item;
                    dt_result.Rows.Add(row);
                }
            }
            finally
            {
                if (retVal != TzCommandError.ce_OK && errorMessage != null)
                {
                    AddErrorMessage(errorMessage);
                }
            }

            return retVal;
        }

        // die zuletzt ermittelten SQL-Instanzen (useCache: ohne neue Suche)
        static List<string> sqlInstances;
        static readonly object sqlInstancesLock = new object();

        /// <summary>
        /// Die SQL-Instanzen, die der SQL-Verwalter findet (die registrierten und die im Netz gemeldeten); mit useCache die der
        /// letzten Suche, wenn es eine gab
        /// </summary>
        internal TzCommandError GetSqlInstances(List<string> list, bool useCache, out string errorMessage)
        {
            errorMessage = null;
            lock (sqlInstancesLock)
            {
                if (!useCache || sqlInstances == null)
                {
                    using (TzSQLManager sqlManager = new TzSQLManager())
                    {
                        sqlInstances = new List<string>(sqlManager.ListAvailableSQLServers());
                    }
                }
                list.AddRange(sqlInstances);
            }
            return TzCommandError.ce_OK;
        }
    }
}
