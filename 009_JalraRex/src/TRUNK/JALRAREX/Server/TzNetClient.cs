/*
 * Checks one SQL database before the server uses it and brings it up to date. It connects (first
 * to master on MS SQL, to refuse a database that another Obbenix Server is connected to), can
 * auto-create a missing database, and compares database and report versions with the server's; an
 * older database gets a free-space check, optional backup and an update. It then synchronizes
 * report languages and client files. On a cache load or a client resync it fills the shared
 * sqlHelper caches with clients, fiscal years, VAT periods, user groups, user-client assignments
 * and user accounts, deleting assignments and accounts that no longer fit. All queries go through
 * the shared sqlHelper and its TzDBManager, which the code resets or reconfigures before each
 * query, and every exit inside the try passes through the final block that records the outcome on
 * db and unlocks it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : IxtaVik.INetClient, IDisposable, IxtaVik.IQueryManager, IxtaVik.IDBInfo, IxtaVik.IObbenixInstanceQueryManager, IxtaVik.IDBQueryManager, IxtaVik.IDBInfoProvider, IxtaVik.IErrorManager
    {
        #region SQL database administration

        /// <summary>
        /// Returns SUCCESS or the first failing TzCommandError, with user-facing text in message.
        /// initCache loads the settings copy of the database and fills the caches. checkConnections
        /// runs the lock query on master. ds_out receives a "DB" table when the database is locked.
        /// ds_in may carry a "MigrationRepLanguage" table. assignUsers forces client assignment,
        /// inform notifies clients at the end, and checkSqlInstance forces the instance check.
        /// </summary>
        internal TzCommandError CheckDatabase(DradeRen db, DataSet ds_out, out string message, bool initCache = false, bool inform = false, bool assignUsers = false, bool checkSqlInstance = false, DataSet ds_in = null, bool checkConnections = true)
        {
            // The final block reads err, and every return inside the try returns err itself, so
            // the bookkeeping there always matches the returned code.
            TzCommandError err = TzCommandError.SUCCESS;

            TzServer.LogMessage(null, string.Format("{0} DB: {1} - ...", IDString, db));

            // This check sits before the try, so a missing sqlHelper throws straight to the caller
            // and skips the final bookkeeping on db.
            if (sqlHelper == null)
            {
                throw new ArgumentNullException("sqlHelper");
            }

            // The flag follows initCache for this run and is set before any connection is made.
            sqlHelper.ignoreStrongLock = initCache;

            message = string.Empty;

            bool isback = false;
            bool isdbcreate = false;
            bool isreset = false;  // reset need
            string sql;

            try
            {
                bool hasInactiveUsersFlag = db.IsSetInactiveUsers;

                // GetSqlServer can ask for an instance check through its out flag, so the check
                // runs when either the caller or the helper wants it; a failure returns with
                // CheckSqlInstance's message.
                ObbenixSQLServer sqlserver = sqlHelper.GetSqlServer(db, out var isNeedToCheckSqlInstance);

                if (checkSqlInstance || isNeedToCheckSqlInstance)
                {
                    if ((err = CheckSqlInstance(sqlHelper, sqlserver, out message)) != TzCommandError.SUCCESS)
                    {
                        return (err);
                    }
                }

                // The database passed in is registered in dbCache before initCache swaps db for
                // the instance held in the settings.
                sqlHelper.dbCache.Add(db);

                ObbenixInstance settings = Server.Settings.Current;

                // On a cache load the settings copy must exist and be active. When the lookup
                // returns null, db is null in the final block, which then skips the db updates.
                // Otherwise the copy is locked with a progress message, and the final block
                // unlocks it whatever the outcome.
                if (initCache)
                {
                    db = InstanceSettings.DBSettings.GetDB(db.ID);
                    if (db == null)
                    {
                        err = TzCommandError.DB_NOT_FOUND;
                        return (err);
                    }
                    if (db.IsInactive)
                    {
                        err = TzCommandError.DB_IS_INACTIVE;
                        return (err);
                    }
                    db.isDBLocked = true;
                    db.Message = "Database processing...";
                }
                else
                {
                    // Outside a cache load the check itself reactivates the database.
                    db.IsInactive = false;
                }

                if (sqlserver.IsMsSQL)
                {
                    // Master

                    DradeRen dbm = new()
                    {
                        Instance = db.Instance,
                        Login = db.Login,
                        Password = db.Password,
                        SSPI = db.SSPI,
                        Database = "master"
                    };

                    // A read-only connection to master becomes sqlHelper.DBM for the lock query,
                    // which reads the server-wide sysprocesses and sysdatabases. It is opened as
                    // 'OBBENIX Server Master', a name that the program_name equality filter below
                    // does not match.
                    err = sqlHelper.InitSQL(dbm, null, true, false, false, false, false, null, false, readOnly: true, appName: "OBBENIX Server Master", autoCreate: false);
                    if (err != 0)
                    {
                        // A master connection failure returns with sqlHelper's text; the final
                        // block copies err and message onto db.
                        message = TzLocalization.CreateText(260028, "Cannot create connection to SQL Server. {x}{0}", sqlHelper.SqlMessage);
                        return (err);
                    }

                    if (checkConnections)
                    {
                        // If exist connection from Obbenix -> return error
                        // (die Abfrage läuft auf master: die Verbindungen zur geprüften Datenbank, DB_ID() allein wäre die von master)

                        sql = "SELECT DISTINCT [sysprocesses].[hostname] AS hostName, [sysdatabases].[name], [sysdatabases].[name] AS dbName" +
                              " FROM [sysprocesses] LEFT JOIN [sysdatabases] on [sysprocesses].[dbid] = [sysdatabases].[dbid]" +
                              " WHERE [sysprocesses].[program_name] = 'OBBENIX Server' AND [sysdatabases].[dbid] = DB_ID(N'" + db.Database.Replace("'", "''") + "')";
                        DataTable dt_lock = null;
                        err = sqlHelper.DBM.dbExecToDataTable(sql, out dt_lock);
                        if (err != 0)
                        {
                            return (err);
                        }

                        // Any matching session blocks the check. Each row adds one line naming its
                        // host, and the lines are joined with newlines into message. db carries
                        // DB_CONNECTION_LOCKED and the last line, and the method returns before
                        // touching the database. With no rows the check continues.
                        int rn = dt_lock.Rows.Count;
                        if (rn > 0)
                        {
                            StringBuilder sbm = new StringBuilder();

                            bool first = true;
                            List<DradeRen> ldb = new List<DradeRen>(rn);
                            string host;
                            for (int i = 0; i < rn; i++)
                            {
                                DataRow dr_lock = dt_lock.Rows[i];
                                if (first)
                                {
                                    first = false;
                                }
                                else
                                {
                                    sbm.AppendLine();
                                }

                                host = dr_lock["hostName"].ToString().Trim();
                                message = TzLocalization.CreateText(260093, "Database '{0}' is currently locked. Another Obbenix Server connected from '{1}'", db.Database, host);
                                ldb.Add(db);
                                sbm.Append(message);
                                db.Error = TzCommandError.DB_CONNECTION_LOCKED;
                                db.Message = message;
                            }

                            message = sbm.ToString();

                            // Callers that pass ds_out get a "DB" table with one (dbID, msg) row
                            // per entry collected in ldb.
                            if (ds_out != null)
                            {
                                var dt_error_db = ds_out.Tables.Add("DB");
                                dt_error_db.Columns.Add("dbID", typeof(string));
                                dt_error_db.Columns.Add("msg", typeof(string));

                                ldb.ForEach(x => dt_error_db.Rows.Add(x.ID, x.Message));
                            }

                            TzServer.LogMessage("TzNetClient.CheckSqlInstance", message);

                            err = TzCommandError.DB_CONNECTION_LOCKED;
                            return (err);
                        }
                    }
                }
                // Per-check fields are reset before they are read again; isUpdateNeeded stays null
                // until the version comparison or the final block sets it.
                db.dbVersion = new TzVersion();
                db.reportVersion = new TzVersion();
                db.IsLocal = true;
                db.DatabaseSize = "";
                db.CountClients = 0;
                db.CountUsers = 0;
                db.isUpdateNeeded = null;

                // AutoCreate DB

                TzCommandError errm = sqlHelper.InitSQL(db, null, true, true, false, false, true, null, false, readOnly: false, appName: null, autoCreate: false);

                err = errm;

                // Only a missing database is created, and only when AutoCreateDB is on; any other
                // connection error falls through to the failure below. The failed attempt is
                // closed with DoneSQL before DBCreate runs.
                if (errm != 0 && err == TzCommandError.DB_NOT_EXIST && InstanceSettings.AutoCreateDB)
                {
                    // Try auto-create db

                    sqlHelper.DoneSQL(err);

                    string msg = "AutoCreate DB " + db.ID + " ...";
                    Server.SendToSysClients(msg, TzCommandError.CHECK_DB);
                    TzServer.LogMessage(null, msg);

                    // The new database is created with data and without template clients; template
                    // clients are added later through DBIncludeTemplateClients once isdbcreate is
                    // set.
                    db.WithData = true;
                    db.IncludeTemplateClients = false;

                    err = DBCreate(db, out message, false);

                    msg = string.Format("AutoCreate DB {0} ...{1}", db.ID, err);
                    Server.SendToSysClients(msg, TzCommandError.CHECK_DB);
                    TzServer.LogMessage(null, msg);

                    if (err == 0)
                    {
                        isdbcreate = true;

                        // Connection pools are cleared before reconnecting, so the reconnect opens
                        // a fresh physical connection instead of taking one from a pool.
                        SqlConnection.ClearAllPools();
                        err = sqlHelper.InitSQL(db, null, true, true, false, false, true, null, false, readOnly: false, appName: null, autoCreate: false);
                    }
                }

                // Reached with nonzero err after a failed first connection without auto-create, a
                // failed DBCreate or a failed reconnect; in every case message is replaced by the
                // connection error text.
                if (err != 0)
                {
                    message = TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", db.Database, sqlHelper.SqlMessage);
                    db.Error = err;
                    db.Message = message;
                    return (err);
                }

                // GetDBInfo refreshes db's details, including DatabaseSize, which is reported
                // right after.
                GetDBInfo(ref db);

                sql = "Database '" + db.ID + "' Size: " + db.DatabaseSize;
                Server.SendToSysClients(sql, TzCommandError.CHECK_DB);
                TzServer.LogMessage(null, sql);






                // Get & Check Database version

                TzDBManager dbm2 = sqlHelper.DBM;
                // SERVERPROPERTY('productversion') returns a dotted string that System.Version
                // parses below; Reset is called on the shared manager before each new query.
                sql = "SELECT SERVERPROPERTY ('productversion') as ProductVersion";
                dbm2.Reset();
                err = dbm2.dbExecToDataTable(sql, out DataTable dt_sqlVersion);
                if (err != 0)
                {
                    message = TzErrorProvider.ErrorMessage(err);
                    return (err);
                }

                db.IsLocal = sqlserver.IsLocal;

                System.Version sqlProductVersion = new System.Version(dt_sqlVersion.Rows[0]["ProductVersion"].ToString());
                // Only the major part counts: a major version of 10 or more sets BulkInsertLimit
                // to 100, anything lower sets it to 1, so '9.0.5000.0' gives 1 and '16.0.1000.6'
                // gives 100.
                BulkInsertLimit = sqlProductVersion.Major >= 10 ? 100 : 1;

                // The three flags start true. A flag is cleared when its part (schema, reports,
                // clients) needs updating and set back once that update succeeds, and the inner
                // final block names the first one still false as the failure.
                bool needUpdate = false;
                bool dbIsActual = true;
                bool repIsActual = true;
                bool cliIsActual = true;
                TzClientFiles clientFiles = new();
                TzReportFiles reportFiles = new();

                err = GetDBAndReportVersions(dbm2, out db.dbVersion, out db.reportVersion);
                if (err != 0)
                {
                    return (err);
                }
                TzServer.LogMessage(null, string.Format("{0} DB: {1} - dbVersion={2}, reportVersion={3}", IDString, db, db.dbVersion, db.reportVersion));

                // A database newer than the server's schema version is refused; an equal version
                // skips the update block.
                if (db.dbVersion.CompareTo(TzServer.DBVersion) > 0)
                {
                    // DB version too new

                    err = TzCommandError.DB_VERSION_TOO_NEW;
                    return (err);
                }

                // An older database takes the update path; isback makes the inner final block
                // report the new size and any failure.
                if (TzServer.DBVersion.CompareTo(db.dbVersion) > 0)
                {
                    //// Update database

                    needUpdate = true;
                    dbIsActual = false;
                    db.Message = "Database updating...";
                    db.isUpdateNeeded = true;
                    isback = true;

                    if (sqlserver.IsMsSQL)
                    {
                        string ds = null;
                        try
                        {
                            // sys.master_files counts size in 8 KB pages, so the sum times 8
                            // divided by 1024 gives MB: 128000 pages give 1000 MB.
                            sql = @"SELECT dbSize = CAST(SUM(size) * 8. / 1024 AS INT) FROM sys.master_files WITH(NOWAIT) WHERE database_id = DB_ID()";
                            dbm2.Reset();
                            err = dbm2.dbExecToDataTable(sql, out DataTable dt_Size);
                            if (err != 0)
                            {
                                throw new Exception(TzErrorProvider.ErrorMessage(err));
                            }
                            if (dt_Size == null)
                            {
                                throw new Exception(string.Format("{0} DB: {1} dbSize sql script: dt_Size is null", IDString, db));
                            }
                            if (dt_Size.Rows.Count == 0)
                            {
                                throw new Exception(string.Format("{0} DB: {1} dbSize sql script: database not found", IDString, db));
                            }
                            if (dt_Size.Columns.Count == 0)
                            {
                                throw new Exception(string.Format("{0} DB: {1} dt_Size: no columns", IDString, db));
                            }

                            // Each unusable result throws into the catch below, which logs it and
                            // lets the update go on without a space check.
                            object o = dt_Size.Rows[0][0];
                            if (o == null || o == DBNull.Value)
                            {
                                throw new Exception(string.Format("{0} DB: {1} Size: empty value", IDString, db));
                            }

                            // ds holds the raw value while it is cast, so a failing cast is logged
                            // together with that value; ds is cleared once the cast succeeds.
                            ds = o.ToString();
                            int size = (int)o;
                            ds = null;
                            if (size > 0)
                            {
                                // Reads the free space of the volumes holding this database's
                                // files, with bytes divided by 1048576 into whole MB; only the
                                // first returned row is used.
                                sql = @"SELECT DISTINCT dovs.volume_mount_point AS Drive, CONVERT(INT,dovs.available_bytes/1048576.0) AS FreeMB
FROM sys.master_files mf CROSS APPLY sys.dm_os_volume_stats(mf.database_id, mf.FILE_ID) dovs
WHERE mf.database_id = DB_ID()";
                                dbm2.Reset();
                                err = dbm2.dbExecToDataTable(sql, out DataTable dt_FreeSpace);
                                if (err != 0)
                                {
                                    throw new Exception(TzErrorProvider.ErrorMessage(err));
                                }
                                if (dt_FreeSpace == null)
                                {
                                    throw new Exception(string.Format("{0} DB: {1} dbFreeSpace sql script: dt_FreeSpace is null", IDString, db));
                                }
                                if (dt_FreeSpace.Rows.Count == 0)
                                {
                                    throw new Exception(string.Format("{0} DB: {1} dbFreeSpace sql script: database not found", IDString, db));
                                }
                                if (dt_FreeSpace.Columns.Count == 0)
                                {
                                    throw new Exception(string.Format("{0} DB: {1} dt_FreeSpace: no columns", IDString, db));
                                }
                                if (!dt_FreeSpace.Columns.Contains("FreeMB"))
                                {
                                    throw new Exception(string.Format("{0} DB: {1} dt_FreeSpace: FreeMB column not found", IDString, db));
                                }
                                if (!dt_FreeSpace.Columns.Contains("Drive"))
                                {
                                    throw new Exception(string.Format("{0} DB: {1} dt_FreeSpace: Drive column not found", IDString, db));
                                }

                                o = dt_FreeSpace.Rows[0]["FreeMB"];
                                if (o == null || o == DBNull.Value)
                                {
                                    throw new Exception(string.Format("{0} DB: {1} FreeMB: empty value", IDString, db));
                                }

                                ds = o.ToString();
                                int freeMB = (int)o;
                                ds = null;

                                o = dt_FreeSpace.Rows[0]["Drive"];
                                if (o == null || o == DBNull.Value)
                                {
                                    throw new Exception(string.Format("{0} DB: {1} Drive: empty value", IDString, db));
                                }

                                string drive = o.ToString();

                                // dbIsActual is false in this branch, so the estimate is at least
                                // twice the database size: a 500 MB database needs 1000 MB free.
                                int needMB = size;
                                if (!dbIsActual)
                                {
                                    needMB += size;
                                }
                                if (!repIsActual)
                                {
                                    needMB += 60;
                                }
                                if (!cliIsActual)
                                {
                                    needMB += 10;
                                }

                                // Less free space than the estimate stops with DB_UPDATE_FAIL
                                // after logging and a low-space notice to system clients; at this
                                // point no backup or update has run.
                                if (freeMB < needMB)
                                {
                                    err = TzCommandError.DB_UPDATE_FAIL;
                                    string m = TzLocalization.CreateText(510191, "[{0}] Database: {1} Free space: {2} MB on Drive ( {3} )", TzLocalization.GetEnumText(TzCommandError.DB_LOW_SPACE, false), db, freeMB, drive);
                                    TzServer.LogMessage(null, string.Format("{0} DB: {1}  {2}", IDString, db, m));
                                    Server.SendToSysClients(m, TzCommandError.DB_LOW_SPACE);
                                    return (err);
                                }

                                // Free space between needMB and SqlFreeSpaceFactor times needMB
                                // only logs and sends a warning, and the update continues.
                                if (freeMB < Server.Settings.SqlFreeSpaceFactor * needMB)
                                {
                                    // Не хватает свободного места в SQL Server. Неоходимо как минимум в Factor раз больше

                                    string m = TzLocalization.CreateText(510191, "[{0}] Database: {1} Free space: {2} MB on Drive ( {3} )", TzLocalization.GetEnumText(TzCommandError.MAX_LINE_BEFORE, false), db, freeMB, drive);
                                    TzServer.LogMessage(null, string.Format("{0} DB: {1}  {2}", IDString, db, m));
                                    Server.SendToSysClients(m, TzCommandError.MAX_LINE_BEFORE);
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            // Detection failures are only logged, with ds appended when a cast
                            // failed; the update then proceeds as if the space were sufficient.
                            sql = string.Format("{0} DB: {1}", IDString, db) + e.Message + (ds == null ? "" : " Info: " + ds);
                            TzServer.LogMessage(null, "Free space detection exception: " + sql);
                            TzServer.LogException(null, e);
                        }
                    }

                    // Shrink starts here, before the backup and the update, and runs again in the
                    // final block after a successful check.
                    if (InstanceSettings.AutoShrinkDB.HasTrue())
                    {
                        // Intentionally without waiting
                        AutoShrinkDB(db);
                    }

                    // With AutoBackupDB the database is backed up before the schema update; a
                    // failed backup returns its error and no update runs. The finally block logs
                    // the result and backup path either way, showing mes only on failure.
                    if (InstanceSettings.AutoBackupDB)
                    {
                        // Do backup db

                        Server.SendToSysClients(string.Format(TzLocalization.Localize("ID_AUTOBACKUP_DB_STARTED"), db.ID), TzCommandError.CHECK_DB);
                        string backupPath = string.Empty;
                        string mes = string.Empty;
                        try
                        {
                            TzServer.LogMessage(null, "AutoBackup DB " + db.ID + " ...");
                            backupPath = db.Server.GetAutoBackupPath(db);
                            err = DBBackup(db, ref backupPath, out mes, out _, allowRemote: true, allowOverwrite: true, reindex: false); // nur für die Aktualisierung: die Sicherung auf dem SQL-Server, ohne Neuaufbau (AutoShrinkDB davor)
                            if (err != 0)
                            {
                                return (err);
                            }
                        }
                        finally
                        {
                            TzServer.LogMessage(null, "AutoBackup DB " + db.ID + " Result: " + (err == 0 ? "OK" : mes) + " Backup: " + backupPath);
                        }
                        Server.SendToSysClients(string.Format(TzLocalization.Localize("ID_AUTOBACKUP_DB_COMPLETED"), db.ID), TzCommandError.CHECK_DB);
                    }

                    Server.SendToSysClients(TzLocalization.CreateText(260094, "Update database '{0}' ...", db.ID));

                    TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update DB", IDString, db));
                    // Any UpdateDatabase error becomes DB_UPDATE_FAIL; dbIsActual stays false, so
                    // the inner final block reports that the database update failed.
                    err = UpdateDatabase(db);
                    TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update DB Result: {2}", IDString, db, err));
                    if (err != 0)
                    {
                        err = TzCommandError.DB_UPDATE_FAIL;
                        return (err);
                    }

                    // dbm2 is fetched again from sqlHelper, so the later queries use whatever
                    // manager it holds after the update.
                    dbm2 = sqlHelper.DBM;
                    dbIsActual = true;
                    TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update database completed", IDString, db));
                    Server.SendToSysClients(TzLocalization.CreateText(260096, "Update database '{0}' completed", db.ID));
                }

                // If need -> post-upgrade operations

                if (isdbcreate)
                {
                    // Process template clients

                    if ((err = DBIncludeTemplateClients(db, out message)) != TzCommandError.SUCCESS)
                    {
                        // Template clients are included only for a database created in this call;
                        // a failure returns before any cache work.
                        return (err);
                    }
                }

                if (initCache)
                {
                    // On a cache load, a cursor drops every table whose name starts with 'DV_'. In
                    // LIKE, [_] matches a literal underscore, so a table named 'DVX1' is kept.
                    dbm2.CommandText = @"declare @cmd varchar(4000)
declare cmds cursor for 
select 'drop table [' + Table_Name + ']' from INFORMATION_SCHEMA.TABLES where Table_Name like 'DV[_]%'
open cmds
while 1=1
begin
    fetch cmds into @cmd
    if @@fetch_status != 0 break
    exec(@cmd)
end
close cmds;
deallocate cmds";

                    if ((err = dbm2.dbExec()) != 0)
                    {
                        return (err);
                    }
                }

                DataTable dt_client = null;
                sql = "SELECT * FROM Client";
                dbm2.Reset();
                // Client rows feed clientFiles. Its NeedUpdate both raises needUpdate and marks
                // the client part outdated; the client update itself runs later under needResync.
                err = dbm2.dbExecToDataTable(sql, out dt_client, "Client");
                if (err != 0)
                {
                    return (err);
                }
                clientFiles.Synchronize(dt_client);
                needUpdate |= clientFiles.NeedUpdate;
                cliIsActual = !clientFiles.NeedUpdate;

                //***  RepLanguage synchronization 

                // two-stage synchronization for migrate old customers
                dbm2.Table = TzTable.REPORT_LANGUAGE;
                dbm2.Reset();
                // The migration applies only to an empty RepLanguage table, so a database that
                // already has rows ignores a supplied MigrationRepLanguage table.
                err = dbm2.dbCount(out int rec_cnt);
                if (err != 0)
                {
                    return (err);
                }

                DataTable dt_migration = ds_in?.Tables["MigrationRepLanguage"];

                if (rec_cnt == 0 && dt_migration != null)
                {
                    TzDataTable td_repLanguage = new(TzTable.REPORT_LANGUAGE, dt_migration);
                    foreach (TzDataRow dr_migration in td_repLanguage.Rows)
                    {
                        // A row with ID -1 carries version data. It sets db.reportVersion and
                        // updates DBINFO's name and value fields from the row's version and
                        // codepage columns. Every other row is inserted through dbInsertWithID.
                        if (dr_migration.ID == -1)
                        {
                            db.reportVersion.Value = new System.Version(dr_migration[TzRepLanguageFilter.REP_LANGUAGE_VERSION].StringTrimValue);
                            dbm2.Table = TzTable.DBINFO;

                            dbm2.DataRow[TzDBInfoFilter.DBInfoName].Value = dr_migration[TzRepLanguageFilter.REP_LANGUAGE_VERSION].Value;
                            dbm2.DataRow[TzDBInfoFilter.DBInfoValue].Value = dr_migration[TzRepLanguageFilter.REP_LANGUAGE_REP_CODEPAGE].Value;
                            // UpdFlt limits the update to the two DBINFO fields set above.
                            dbm2.UpdFlt = dbm2.UpdFlt.Empty | TzDBInfoFilter.DBInfoName | TzDBInfoFilter.DBInfoValue;

                            if ((err = dbm2.dbUpdate()) != 0)
                            {
                                return err;
                            }
                        }
                        else
                        {
                            dbm2.DataRow = dr_migration;
                            if ((err = dbm2.dbInsertWithID()) != 0)
                            {
                                return err;
                            }
                        }
                    }
                }

                dbm2.Reset();
                sql = "SELECT repLanguageID, name, version, isSystem FROM RepLanguage";
                // This in-memory table, not the database table, is what reportFiles is
                // synchronized against after the edits below.
                err = dbm2.dbExecToDataTable(sql, out DataTable dt_repLanguage, "RepLanguage");
                if (err != 0)
                {
                    return (err);
                }

                // checked that there are not duplicated names
                HashSet<string> languageNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                foreach (DataRow dr_repLanguage in dt_repLanguage.Rows)
                {
                    TzDataRow cleanRow = new TzDataRow(dr_repLanguage);
                    string name = cleanRow[TzRepLanguageFilter.REP_LANGUAGE_NAME].StringTrimValue;
                    // Names are compared ignoring case. The first occurrence keeps its name; later
                    // ones are renamed in the database and in this table to name#ID, so a second
                    // 'English' with ID 12 becomes 'English#12'.
                    if (languageNames.Contains(name))
                    {
                        //found duplicate
                        dbm2.Table = TzTable.REPORT_LANGUAGE;
                        dbm2.UpdFlt = dbm2.UpdFlt.Empty | TzRepLanguageFilter.REP_LANGUAGE_NAME;
                        dbm2.DataRow[TzRepLanguageFilter.REP_LANGUAGE_NAME].Value = dr_repLanguage["name"] = name + "#" + cleanRow.ID;
                        dbm2.Criteria.Add(TzRepLanguageFilter.REP_LANGUAGE_ID, TzSQLOperator.EQUAL, cleanRow.ID, true);
                        // Once renamed, the row's version is set to TzVersion.MinVersion, so the
                        // removal loop below drops it before synchronization.
                        if ((err = dbm2.dbUpdate()) != 0)
                        {
                            return err;
                        }
                        // to send release version in nothig changed but reports couldn't be loaded
                        cleanRow[TzRepLanguageFilter.REP_LANGUAGE_VERSION].Value = TzVersion.MinVersion.ToString();
                    }
                    else
                    {
                        languageNames.Add(name);
                    }
                }

                // Add new codepage 
                TzDataRow tdr_repLanguage = new TzDataRow(dt_repLanguage.NewRow());
                // A row carrying db.reportVersion with isSystem true is appended to the in-memory
                // table only, so synchronization also sees the database's current report version.
                tdr_repLanguage[TzRepLanguageFilter.REP_LANGUAGE_VERSION].Value = db.reportVersion.ToString();
                tdr_repLanguage[TzRepLanguageFilter.REP_LANGUAGE_IS_SYSTEM].Value = true;
                tdr_repLanguage.ExportToDataRow(dt_repLanguage);

                // Remove invalid codeapges
                for (int i = 0; i < dt_repLanguage.Rows.Count; i++)
                {
                    TzDataRow cleanRow = new TzDataRow(dt_repLanguage.Rows[i]);
                    TzVersion reportVersion = new TzVersion(cleanRow[TzRepLanguageFilter.REP_LANGUAGE_VERSION].StringTrimValue);
                    // Rows whose version equals MinVersion, including the renamed duplicates, are
                    // removed.
                    if (reportVersion == TzVersion.MinVersion)
                    {
                        // RemoveAt(i--) steps back one position, so the row that slides into index
                        // i is still checked.
                        dt_repLanguage.Rows.RemoveAt(i--);
                    }
                }
                reportFiles.Synchronize(dt_repLanguage);
                needUpdate |= reportFiles.NeedUpdate;
                repIsActual = !reportFiles.NeedUpdate;
                // needUpdate already includes reportFiles.NeedUpdate, so reports are reloaded
                // exactly when reportFiles needs an update.
                bool needReload = needUpdate && !repIsActual;

                try
                {
                    if (needReload)
                    {
                        isback = true;

                        Server.SendToSysClients(TzLocalization.CreateText(260103, "Update reports '{0}' ...", db.ID));
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update Reports", IDString, db));
                        // Any UpdateReports error becomes DB_UPDATE_FAIL with repIsActual still
                        // false, which the inner final block reports.
                        err = UpdateReports(dbm2, reportFiles, dt_repLanguage);
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update Reports Result: {2}", IDString, db, err));
                        if (err != 0)
                        {
                            err = TzCommandError.DB_UPDATE_FAIL;
                            return (err);

                        }
                        repIsActual = true;
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update reports completed", IDString, db));
                        Server.SendToSysClients(TzLocalization.CreateText(260104, "Update reports '{0}' completed", db.ID));
                    }

                    // By the same reasoning, needResync equals clientFiles.NeedUpdate. isreset
                    // defers a cache cleanup to the success path of the final block and is set
                    // only outside a cache load.
                    bool needResync = needUpdate && !cliIsActual;

                    isreset = !initCache && needResync;

                    // Синхронизация списков: клиентов, батарей, учетных записей назначенных клиентам

                    if (initCache || needResync)
                    {
                        List<Guid> clientsGuid = new List<Guid>();

                        // The caches are filled on a cache load or a client resync. Clients come
                        // from ClientHelper, and each one is checked before it enters ClientCache.
                        if ((err = ClientHelper.SelectClientsForCache(this, db, out var clients)) != TzCommandError.SUCCESS)
                        {
                            return (err);
                        }

                        // Проверим клиентов

                        foreach (var dr_client in clients)
                        {
                            TzFilter clientUpdFilter = TzFilter.EmptyFilter;

                            string name = dr_client[TzClientFilter.ClientTitle].StringTrimValue;

                            Guid guid = dr_client[TzClientFilter.ClientCacheGUID].GuidValue;

                            // The static lock keeps the GUID check, name check, database update
                            // and cache add for one client together against other users of
                            // syncListClients.
                            lock (TzSQLHelper.syncListClients)
                            {
                                // Проверим GUID клиента

                                if (guid == Guid.Empty || sqlHelper.ClientCache[guid] != null)
                                {
                                    // Случай Дублирования клиентов. Создадим уникальный GUID

                                    clientUpdFilter |= TzClientFilter.ClientCacheGUID;
                                    dr_client[TzClientFilter.ClientCacheGUID].Value = guid = Guid.NewGuid();
                                    TzServer.LogMessage(null, IDString + " " + string.Format("Change client '{0}' GUID", dr_client[TzClientFilter.ClientTitle].StringTrimValue));
                                }

                                string trimname = sqlHelper.ClientCache.CheckName(name);

                                // When CheckName returns a different name, the client is renamed
                                // in the row, and the rename is logged and announced to system
                                // clients.
                                if (!name.EqualNoCase(trimname))
                                {
                                    // Rename client name
                                    clientUpdFilter |= TzClientFilter.ClientTitle;
                                    dr_client[TzClientFilter.ClientTitle].Value = trimname;
                                    TzServer.LogMessage(null, IDString + " " + string.Format("Rename client name '{0}' to '{1}'", name, trimname));
                                    Server.SendToSysClients(TzLocalization.CreateText(260097, "Client with same name allready exists. Client name '{0}' renamed to '{1}'", name, trimname));
                                }

                                // Only the fields collected in clientUpdFilter are written back,
                                // for this client's ID; unchanged clients cause no database write.
                                if (clientUpdFilter.Count > 0)
                                {
                                    dbm2.DataRow = dr_client;
                                    dbm2.UpdFlt = clientUpdFilter;
                                    dbm2.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.EQUAL, dr_client.ID, true);

                                    if ((err = dbm2.dbUpdate()) != 0)
                                    {
                                        return (err);
                                    }
                                }

                                // clientsGuid collects only the clients that ClientCache accepted.
                                // It later decides whether accounts without assignments are
                                // deleted and which clients get assigned.
                                if (sqlHelper.ClientCache.Add(dr_client))
                                {
                                    clientsGuid.Add(guid);
                                }
                            }
                        }

                        // Read fiscal years

                        dbm2.Table = TzTable.FISCAL_YEAR;
                        // Each block sets table, filters and order on the shared dbm2 before
                        // selecting. Fiscal years are ordered by name, then by period type, and
                        // stored under the database ID.
                        dbm2.SelFlt = dbm2.SelFlt.All;
                        dbm2.FrnFlt = dbm2.FrnFlt.Empty | TzFiscalYearFrnFilter.FISCAL_YEAR_FLT;
                        dbm2.Order.Add(TzFiscalYearFilter.FISCAL_YEAR_NAME);
                        dbm2.Order.Add(TzFiscalYearFilter.FISCAL_YEAR_PERIOD_TYPE);
                        if ((err = dbm2.dbSelect(out TzDataTable dtm_fisyear)) != 0)
                        {
                            return (err);
                        }
                        sqlHelper.ClientCache.AddFiscalYears(db.ID, dtm_fisyear);

                        // Read VAT periods

                        dbm2.Table = TzTable.VAT_PERIOD;
                        dbm2.SelFlt = dbm2.SelFlt.All;
                        dbm2.FrnFlt = dbm2.FrnFlt.All;

                        // VAT periods are ordered by year, then by number, before being stored
                        // under the database ID.
                        dbm2.Order.Add(TzVATPeriodFilter.VAT_PERIOD_YEAR);
                        dbm2.Order.Add(TzVATPeriodFilter.VAT_PERIOD_NO);
                        if ((err = dbm2.dbSelect(out TzDataTable dtm_vatperiod)) != 0)
                        {
                            return (err);
                        }
                        sqlHelper.ClientCache.AddVATPeriods(db.ID, dtm_vatperiod);

                        // Read user_group
                        dbm2.Table = TzTable.User_Group;
                        dbm2.AutoSetDBID = true;
                        dbm2.SelFlt = dbm2.SelFlt.All;
                        dbm2.FrnFlt = dbm2.FrnFlt.All;
                        if ((err = dbm2.dbSelect(out TzDataTable dt_user_group)) != 0)
                        {
                            return (err);
                        }
                        List<TzDataRow> ltd_user_group = new List<TzDataRow>();
                        foreach (TzDataRow tdr_user_group in dt_user_group.Rows)
                        {
                            ltd_user_group.Add(tdr_user_group);
                        }

                        // User groups are refreshed from the whole selection; a refresh error
                        // aborts the check.
                        if ((err = sqlHelper.RefreshUserGroups(ltd_user_group)) != 0)
                        {
                            return (err);
                        }

                        // Синхронизация списка назначения клиентов учетным записям

                        dbm2.Table = TzTable.User_Client;
                        dbm2.AutoSetDBID = true;
                        dbm2.SelFlt = dbm2.SelFlt.All;
                        dbm2.FrnFlt = dbm2.FrnFlt.All;

                        if ((err = dbm2.dbSelect(out TzDataTable dtm_UserClient)) != 0)
                        {
                            return (err);
                        }


                        List<TzDataRow> ltd_UserClient = new List<TzDataRow>();
                        foreach (TzDataRow tdr_UserClient in dtm_UserClient.Rows)
                        {
                            // Assignments that point to a client missing from ClientCache are
                            // deleted and left out of ltd_UserClient, the list the account loop
                            // matches against.
                            if (sqlHelper.ClientCache[tdr_UserClient[TzUserClientFrnFilter.UserClientClientGUID].GuidValue] == null)
                            {
                                // Убираем несвойственные назначения

                                dbm2.Table = TzTable.User_Client;
                                dbm2.Criteria.Add(TzUserClientFilter.UserClientID, TzSQLOperator.EQUAL, tdr_UserClient.ID, true);
                                if ((err = dbm2.dbDelete()) != 0)
                                {
                                    return (err);
                                }

                                continue;
                            }

                            ltd_UserClient.Add(tdr_UserClient);
                        }

                        sqlHelper.UserClientCache.Refresh(dtm_UserClient, false);

                        // Синхронизация списка учетных записей

                        dbm2.Table = TzTable.USER_ACCOUNT;
                        dbm2.AutoSetDBID = true;
                        dbm2.SelFlt = dbm2.SelFlt.All;
                        dbm2.FrnFlt = dbm2.FrnFlt.All;

                        if ((err = dbm2.dbSelect(out TzDataTable dtm_user)) != 0)
                        {
                            return (err);
                        }

                        List<TzDataRow> ltd_user_after = new List<TzDataRow>();
                        foreach (TzDataRow tdr_user in dtm_user.Rows)
                        {
                            // An account's client is its most recently created assignment whose
                            // login matches by EqualNoCase on trimmed values; the account row gets
                            // that assignment's client GUID and creation time.
                            List<TzDataRow> ltd_uc = ltd_UserClient.Where(x => x[TzUserClientFrnFilter.UserClientLogin].StringTrimValue.EqualNoCase(tdr_user[TzUserAccountFilter.userLogin].StringTrimValue)).OrderByDescending(x => x[TzUserClientFilter.UserClientCreated].DateTimeValue).ToList();
                            if (ltd_uc.Count > 0)
                            {
                                // Назначим клиента для данной учетной записи. 

                                tdr_user[TzUserAccountFrnFilter.userClientID].Value = ltd_uc[0][TzUserClientFrnFilter.UserClientClientGUID].GuidValue;
                                tdr_user[TzUserAccountFrnFilter.userClientCreate].Value = ltd_uc[0][TzUserClientFilter.UserClientCreated].DateTimeValue;
                            }
                            // in einer Datenbank ohne Mandanten gibt es keine Zuordnung: das Konto bleibt (wie in SetDefaultClient),
                            // sonst fand InitSQL nach einem Neustart im Prozess keine Datenbank des Benutzers (1213)
                            else if (clientsGuid.Count > 0)
                            {
                                // Отправим учетную запись в удаление 

                                dbm2.Table = TzTable.USER_ACCOUNT;
                                // A deleted account is skipped, so RefreshUsers receives only the
                                // accounts that were kept.
                                dbm2.Criteria.Add(TzUserAccountFilter.userID, TzSQLOperator.EQUAL, tdr_user.ID, true);
                                if ((err = dbm2.dbDelete()) != 0)
                                {
                                    return (err);
                                }

                                continue;
                            }

                            ltd_user_after.Add(tdr_user);
                        }

                        // hasInactiveUsersFlag was read from the database passed in, before
                        // initCache could swap db, and is handed through here.
                        if ((err = sqlHelper.RefreshUsers(ltd_user_after, hasInactiveUsersFlag)) != 0)
                        {
                            return (err);
                        }

                        // When clients exist but not a single valid assignment does, the clients
                        // in clientsGuid are assigned as if assignUsers had been passed;
                        // MasterSync runs in both cases.
                        if (clientsGuid.Count > 0 && ltd_UserClient.Count == 0)
                        {
                            assignUsers = true;
                        }

                        if (assignUsers)
                        {
                            if ((err = sqlHelper.AssignClients(db.ID, clientsGuid)) != TzCommandError.SUCCESS)
                            {
                                return (err);
                            }
                        }

                        if ((err = sqlHelper.MasterSync()) != TzCommandError.SUCCESS)
                        {
                            return (err);
                        }
                    }
                    if (needResync)
                    {
                        isback = true;

                        Server.SendToSysClients(TzLocalization.CreateText(260106, "Update clients '{0}' ...", db.ID));
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update Clients", IDString, db));
                        // UpdateClients runs after the caches are refilled; its failure becomes
                        // DB_UPDATE_FAIL with cliIsActual false.
                        err = UpdateClients(db, clientFiles);
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update Clients Result: {2}", IDString, db, err));
                        if (err != 0)
                        {
                            err = TzCommandError.DB_UPDATE_FAIL;
                            return (err);
                        }

                        cliIsActual = true;
                        TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update clients completed", IDString, db));
                        Server.SendToSysClients(TzLocalization.CreateText(260107, "Update clients '{0}' completed", db.ID));
                    }
                }
#pragma warning disable CA1031 // Нельзя перехватывать исключения универсального типа
                catch (Exception e)
                {
                    // An exception here keeps any error code already set, otherwise records SQL,
                    // and is rethrown to the outer catch after the inner final block has run.
                    if (err == 0)
                    {
                        err = TzCommandError.SQL;
                    }
                    throw e;
                }
#pragma warning restore CA1031 // Нельзя перехватывать исключения универсального типа
                finally
                {
                    // isback is set when the database, reports or clients were being updated. The
                    // size is reported again, and the first part still not actual names the
                    // failure: reports failing after a successful schema update give the report
                    // failure message.
                    if (isback)
                    {
                        // Сообщим обновленный размер базы данных

                        GetDBInfo(ref db);

                        sql = "Database '" + db.ID + "' Size: " + db.DatabaseSize;
                        Server.SendToSysClients(sql, TzCommandError.CHECK_DB);
                        TzServer.LogMessage(null, sql);

                        if (needUpdate)
                        {
                            if (!dbIsActual)
                            {
                                TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update database failed. Result:{2}", IDString, db, err));
                                Server.SendToSysClients(TzLocalization.CreateText(260095, "Update database '{0}' failed. Result: {1}", db.ID, err));
                            }
                            else if (!repIsActual)
                            {
                                TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update reports failed. Result:{2}", IDString, db, err));
                                Server.SendToSysClients(TzLocalization.CreateText(260105, "Update reports '{0}' failed. Result: {1}", db.ID, err));
                            }
                            else if (!cliIsActual)
                            {
                                TzServer.LogMessage(null, string.Format("{0} DB: {1} - Update clients failed. Result:{2}", IDString, db, err));
                                Server.SendToSysClients(TzLocalization.CreateText(260108, "Update clients '{0}' failed. Result: {1}", db.ID, err));
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Cancellation is recorded as CANCEL and rethrown; the final block still runs with
                // that code.
                err = TzCommandError.CANCEL;
                throw;
            }
            catch (Exception e)
            {
                // Other exceptions are logged and turned into a return value: err keeps an earlier
                // code or becomes SQL, and message carries the exception text.
                TzServer.LogException(null, e);

                if (err == 0)
                {
                    err = TzCommandError.SQL;
                }

                message = TzLocalization.CreateText(260025, "Internal Exception: {x}{0}", e.Message);
            }
            finally
            {
                // Runs after every return inside the try. Without a message, success gives the 'is
                // correct' text with the version, and failure gives the standard text for err.
                if (string.IsNullOrEmpty(message))
                {
                    if (err == 0)
                    {
                        message = TzLocalization.CreateText(260026, "Database '{0}' is correct. Version '{1}'.", db, db.dbVersion);
                    }
                    else
                    {
                        message = TzErrorProvider.ErrorMessage(err);
                    }
                }

                TzServer.LogMessage(null, string.Format("{0} DB: {1} - {2}", IDString, db, message));

                // The second argument is true on failure or outside a cache load, so only a
                // successful cache load passes false.
                sqlHelper.DoneSQL(err, err != 0 || !initCache);

                // db is null only when the settings lookup failed. Otherwise db records the
                // outcome and is unlocked, and success also clears its check and update flags.
                if (db != null)
                {
                    db.Error = err;
                    if (err == 0)
                    {
                        db.IsCheckNeeded = false;
                        db.isUpdateNeeded = false;
                        db.Message = string.Empty;
                    }
                    else
                    {
                        db.Message = message;
                    }
                    db.isDBLocked = false;
                }

                // On success shrink runs again, a client resync outside a cache load calls
                // CleanCache for this database, and inform pushes the global client list to each
                // logged-in client.
                if (err == 0)
                {
                    if (InstanceSettings.AutoShrinkDB.HasTrue())
                    {
                        // Intentionally without waiting
                        AutoShrinkDB(db);
                    }

                    if (isreset)
                    {
                        sqlHelper.CleanCache(db.ID, out List<string> dbViewList);
                    }

                    if (inform)
                    {
                        List<INetClient> lc = Server.GetLoginedClients();

                        if (lc.Count > 0)
                        {
                            foreach (INetClient c in lc)
                            {
                                c.SendGlobalClients(this);
                            }
                        }
                    }
                }
                else
                {
                    // A failed cache load calls CleanCache for this database.
                    if (initCache && db != null)
                    {
                        sqlHelper.CleanCache(db.ID, out List<string> dbViewList);
                    }
                }

                // InformDBInfo runs whenever inform is set, whether the check succeeded or failed.
                if (inform && db != null)
                    InformDBInfo(db); // Meldung an die Systemclients: nach Classes/TzNetClient.DBInfo.cs verschoben (im Build)
            }

            return (err);
        }

        #endregion SQL database administration
    }
}
