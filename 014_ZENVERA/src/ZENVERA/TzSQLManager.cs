/*
 * Runs SQL Server administration tasks through SQL Server Management Objects (SMO): connecting,
 * listing servers and databases, creating, dropping, backing up and restoring databases, and
 * loading seed data. Each public API method copies its arguments into the public parameter fields,
 * builds a DMOQuery carrying a CmdEnum code, and hands it to the inherited ProcessQuery. The
 * ProcessingQuery override switches on that code and reads the same fields. Results come back as
 * query.msg, query.Err, or shared result lists that the API method returns. Most commands use the
 * Server object created by SQL_SERVER_CONNECT, so Connect has to run first.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;


namespace IxtaVik
{
    /// <summary>
    /// One instance holds one connection at a time: a connect replaces the Server object, and the
    /// parameter fields are shared by every command.
    /// </summary>
    public class TzSQLManager : TzCommandManager
    {
        //////////////////////////////////////////////////////////////////
        /* Connect-Disconnect */
        //////////////////////////////////////////////////////////////////

        private bool isConnected = false;

        public bool IsConnected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// Stored as object and read back through the typed property. The getter's "as" cast yields
        /// null while nothing is connected.
        /// </summary>
        private object m_Server = null;
        private Server Server
        {
            get { return m_Server as Server; }
            set { m_Server = value; }
        }


        /// <summary>
        /// The result lists are filled by ProcessingQuery and returned by reference. Each listing
        /// call clears and refills the same instance, so a list a caller got earlier changes on the
        /// next call.
        /// </summary>
        private List<string> availableSqlServers = new List<string>();
        private List<string> installedDatabases = new List<string>();
        private List<SqlDatabase> databases = new List<SqlDatabase>();
        /// <summary>
        /// Stays null until GetBackupFiles stores the caller's list here. GET_BACKUPS then appends
        /// into that caller-owned list.
        /// </summary>
        private List<string> backupFiles = null;

        /// <summary>
        /// Set by ListInstalledDatabases before its query runs. It selects the sys.databases filter
        /// path instead of listing all databases.
        /// </summary>
        private bool obbenixOnly = false;

        /// <summary>
        /// Rows per generated INSERT batch, passed to GenerateDataScripts. A connect sets it to 100
        /// for server major version 10 or above and to 1 below that; for example, major 9 gives 1
        /// and major 15 gives 100.
        /// </summary>
        private int bulkInsertLimit = 100;

        #region Support SQLDMO Thread
        //////////////////////////////////////////////////////////////////
        /* Support SQLDMO Thread */
        //////////////////////////////////////////////////////////////////

        public enum CmdEnum
        {
            /// <summary>
            /// Codes run from METHOD + 1 to METHOD + 16 (101 to 116). ProcessingQuery has a case
            /// for each of them except INIT_SQLDMO and DONE_SQLDMO, which fall through to the base
            /// handler.
            /// </summary>
            NONE = 0,                           METHOD = 100,
            INIT_SQLDMO = METHOD + 1,           DONE_SQLDMO = METHOD + 2,
            SQL_SERVER_CONNECT = METHOD + 3,    SQL_SERVER_DISCONNECT = METHOD + 4,
            EXIST_DB = METHOD + 5,              CREATE_DB = METHOD + 6,
            DELETE_DB = METHOD + 7,             BACKUP_DB = METHOD + 8,
            RESTORE_DB = METHOD + 9,            CREATE_DRADEREN = METHOD + 10,
            FAST_LIST_AVAILABLE_SQL_SERVERS=METHOD + 11,
            LIST_AVAILABLE_SQL_SERVERS = METHOD + 12,
            LIST_INSTALLED_DATABASES = METHOD + 13,
            LIST_DATABASES = METHOD + 14,
            GET_BACKUPS = METHOD+15,
            INCLUDE_TEMPLATE_CLIENTS=METHOD+16
        }

        /// <summary>
        /// These values are stored in the base Query's int err field. ProcessingQuery also returns
        /// them cast to int.
        /// </summary>
        public enum ErrEnum
        {
            FAILED = -1,                            OK = 0,
            ERROR = 1,                              ABORTED = 2,
            UNKNOWN_COMMAND = 3,
            SQLDMO_NOT_INITED = 4,
            SQLDMO_FAILED = 5,
            DB_EXIST = 6
        }

        public enum SQLDMOStatusEnum
        {
            UNKNOWN = -1, OK, FAILED
        }

        /// <summary>
        /// Typed view over the base Query's int cmd and err fields, so callers work with CmdEnum
        /// and ErrEnum instead of raw numbers.
        /// </summary>
        public class DMOQuery : Query
        {
            public DMOQuery() : base() { }

            public DMOQuery(CmdEnum cmd)
                : base()
            {
                Cmd = cmd;
            }

            public CmdEnum Cmd
            {
                get { return (CmdEnum)cmd; }
                set
                {
                    cmd = (int)value;
                    // Assigning a command also calls the base NewGuid, so a query object gets a
                    // fresh identifier whenever its command is set, including through the
                    // constructor.
                    NewGuid();
                }
            }

            public ErrEnum Err
            {
                get { return (ErrEnum)err; }
                set { err = (int)value; }
            }
        }

        /// <summary>
        /// Sets SqlProductVersion to an empty Version so it is non-null before any connect. Connect
        /// resets it the same way.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            withDoEvents = true;
            SqlProductVersion = new System.Version();
        }

        protected override void Done()
        {
            base.Done();
        }

        protected override String GetThreadName()
        {
            return "SQLSMO Thread";
        }

        /* Variables for parameters ] */
        public string database = string.Empty;
        /// <summary>
        /// These public fields are the parameter slots that ProcessingQuery reads. API methods
        /// overwrite only the ones they need, so a value such as login, password or withUser stays
        /// from an earlier call. BACKUP_DB rewrites backupPath, so after BackupDB it holds the path
        /// of the file actually written.
        /// </summary>
        public string backupPath = string.Empty;
        public string serverName = string.Empty;
        /// <summary>
        /// After a backup it holds a formatted file size, but only when the file was reachable from
        /// this machine. Otherwise it stays empty.
        /// </summary>
        public string backupSize = string.Empty;
        // Directory relation to BackupDirectory
        public string subDir = null;
        /// <summary>
        /// When false, an existing backup file at the target path makes BACKUP_DB throw instead of
        /// replacing it.
        /// </summary>
        public bool allowOverwrite = true;
        public bool useZip = false;
        public bool useScript = true;
        /// <summary>
        /// True selects integrated security. False makes the connect use login and password.
        /// </summary>
        public bool useSSPI = true;
        /// <summary>
        /// Defaults to the current Windows user name until Connect overwrites it.
        /// </summary>
        public string login = Environment.UserName;
        public string password = string.Empty;

        /// <summary>
        /// When false, CREATE_DB and CREATE_DRADEREN declare explicit data and log files at
        /// dbDataPath and dbLogPath instead of the server defaults.
        /// </summary>
        public bool isDefaultPath = true;
        /// <summary>
        /// Set on connect when the server's physical NetBIOS name matches this machine's name by
        /// EqualNoCase. BACKUP_DB uses it to decide whether paths can be checked with local file
        /// APIs.
        /// </summary>
        public bool isLocal = false;
        /// <summary>
        /// Set on connect to the DATA folder under the server's InstallDataDirectory.
        /// </summary>
        public string dbPath = string.Empty;
        public string dbDataPath = string.Empty;
        public string dbLogPath = string.Empty;
        /// <summary>
        /// When false, CREATE_DRADEREN cuts the UserAccount and UserGroup identity-insert sections
        /// out of the seed script before running it.
        /// </summary>
        public bool withUser = true;

        /// <summary>
        /// The server's default backup directory. It is reset to null at the start of every
        /// connect, so a failed connect never leaves the previous server's value.
        /// </summary>
        public string BackupDirectory { get; private set; }=null;
        public string MachineName
        {
            get;
            private set;
        } = null;

        public bool IsMsSQL { get; private set; } = false;
        public bool GetSqlVersion { get; set; } = false;
        public DataSet ds_Data = null;

        public System.Version SqlProductVersion { get; private set; }
        public string SqlVersionString { get; private set; }

        /// <summary>
        /// Each case first calls CheckSQLDMOCommand and returns its code when it is not OK. Only
        /// BACKUP_DB has a try, and that try has only a finally, so exceptions from SMO or the file
        /// system leave this method uncaught. Commands not listed go to the base implementation.
        /// </summary>
        protected override int ProcessingQuery(TzCommandManager.Query query)
        {
            ErrEnum err = ErrEnum.OK;
            CmdEnum cmd = (CmdEnum)query.Cmd;
            // Cleared so no message from an earlier use of the query survives. The API methods
            // return msg, and null means no message.
            query.msg = null;

            switch (cmd)
            {
                case CmdEnum.SQL_SERVER_CONNECT:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // These reset before the connection is opened, so a failed connect leaves them
                    // null or false rather than holding another server's values.
                    MachineName = null;
                    isLocal = false;
                    BackupDirectory = null;
                    Server = new Server();
                    // The application name reaches the server as the client program name of the
                    // session.
                    Server.ConnectionContext.ApplicationName = "Obbenix SQLSMO";

                    Server.ConnectionContext.ServerInstance = serverName;

                    if (useSSPI)
                        Server.ConnectionContext.LoginSecure = true;
                    else
                    {
                        Server.ConnectionContext.LoginSecure = false;
                        Server.ConnectionContext.Login = login;
                        Server.ConnectionContext.Password = password;
                    }

                    // The database is set only when one was given. Otherwise the connection keeps
                    // the login's default database.
                    if (!string.IsNullOrEmpty(database))
                        Server.ConnectionContext.DatabaseName = database;

                    Server.ConnectionContext.ConnectTimeout = TzTypesSettings.SqlConnectTimeout;
                    Server.ConnectionContext.LockTimeout = TzTypesSettings.SqlLockTimeout;
                    Server.ConnectionContext.StatementTimeout = TzTypesSettings.SqlStatementTimeout;
                    Server.ConnectionContext.MaxPoolSize = TzTypesSettings.SqlMaxPoolSize;

                    // Opens the connection. On failure it throws, which skips everything after
                    // this line in the case.
                    Server.ConnectionContext.Connect();

                    // Set true here unconditionally. After a successful connect, every IsMsSQL
                    // branch in this class runs.
                    IsMsSQL = true;
                    if (GetSqlVersion)
                    {
                        string sq = "SELECT @@version";
                        DataSet ds = Server.ConnectionContext.ExecuteWithResults(sq);

                        // Reads the text only when the result is exactly one table with one
                        // column, and takes row 0 of it.
                        if (ds != null && ds.Tables.Count ==1 && ds.Tables[0].Columns.Count==1)
                        {
                            string s = (string)ds.Tables[0].Rows[0][0];

                            // Turns every CRLF, lone CR or lone LF into one space, e.g.
                            // "A\r\nB\nC" becomes "A B C".
                            SqlVersionString = Regex.Replace(s, @"\r\n?|\n", " ");
                        }
                    }

                    SqlProductVersion = Server.Version;

                    bulkInsertLimit = Server.VersionMajor >= 10 ? 100 : 1;

                    if (IsMsSQL)
                    {

                        BackupDirectory = Server.BackupDirectory;

                        MachineName = Server.ComputerNamePhysicalNetBIOS;
                        isLocal = MachineName.EqualNoCase(Environment.MachineName);
                        dbPath = Path.Combine(Server.InstallDataDirectory, "DATA");
                    }
                    break;

                case CmdEnum.SQL_SERVER_DISCONNECT:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // Guarded so a disconnect without a connection does nothing. isConnected is
                    // cleared either way.
                    if (Server != null)
                    {
                        Server.ConnectionContext.Disconnect();
                        Server = null;
                    }
                    isConnected = false;
                    break;

                case CmdEnum.EXIST_DB:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // Compares names case-insensitively and does not stop at a match. With no
                    // match, err stays OK and msg stays null.
                    foreach (Database db in Server.Databases)
                        if (string.Equals(db.Name, database, StringComparison.OrdinalIgnoreCase))
                        {
                            query.msg = TzLocalization.GetEnumText(TzLocTextEnum.DBEXISTERROR);
                            err = ErrEnum.DB_EXIST;
                        }
                    break;

                case CmdEnum.CREATE_DB:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;


                    // The Database object only describes the database. Nothing reaches the server
                    // until Create, and the recovery model is Simple.
                    Database dbCr = new Database(Server, database);
                    dbCr.RecoveryModel = RecoveryModel.Simple;

                    if (!isDefaultPath)
                    {

                        // SMO file sizes are in KB. The data file starts at 8 * 1024 = 8192 KB (8
                        // MB) and grows by 1024 KB a step. The log starts at 2048 KB and grows by
                        // 10 percent. The logical names are the database name and database +
                        // "_Log". dbDataPath and dbLogPath are the physical file names, so they
                        // must be full file paths.
                        dbCr.FileGroups.Add(new FileGroup(dbCr, "PRIMARY"));


                        DataFile dbDF = new DataFile(dbCr.FileGroups["PRIMARY"], database, dbDataPath);

                        dbDF.Size = 8 * 1024;
                        dbDF.GrowthType = FileGrowthType.KB;
                        dbDF.Growth = 1024;

                        dbCr.FileGroups["PRIMARY"].Files.Add(dbDF);


                        LogFile dbLF = new LogFile(dbCr, database + "_Log", dbLogPath);

                        dbLF.Size = 2 * 1024;
                        dbLF.GrowthType = FileGrowthType.Percent;
                        dbLF.Growth = 10;

                        dbCr.LogFiles.Add(dbLF);
                    }

                    dbCr.Create();

                    dbCr.Refresh();
                    break;

                case CmdEnum.DELETE_DB:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // SMO's KillDatabase ends the database's active connections and then drops it.
                    Server.KillDatabase(database);
                    break;

                case CmdEnum.BACKUP_DB:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // With no path given, the server's default backup directory is used, with
                    // subDir appended when it is set.
                    if (string.IsNullOrEmpty(backupPath))
                    {
                      backupPath = Server.BackupDirectory;
                      if (!string.IsNullOrEmpty(subDir))
                          backupPath = Path.Combine(backupPath,subDir);
                    }

                    backupSize = string.Empty;

                    // isSucceed drives the cleanup in the finally block. isCS records that this
                    // code created the target file. fileForDelete holds the renamed previous
                    // backup. destPath keeps the requested final path while backupPath may be
                    // redirected.
                    bool isSucceed = false;
                    bool isCS = false;
                    string fileForDelete = null;
                    string destPath = backupPath;

                    string tempZip = null;
                    // A path starting with two backslashes is a UNC share path.
                    bool isNetwork = backupPath.StartsWith(@"\\");
                    bool isZipNetwork = false;

                    // A local server writing to a share backs up into a local temp file first. The
                    // requested share path is kept in tempZip, and the file is moved there after
                    // the backup. The non-short-circuit & gives the same result as && for these
                    // bools.
                    if (isLocal & isNetwork)
                    {
                      isZipNetwork = true;
                      tempZip = destPath;
                      backupPath = TzTypesSettings.GetTempFileName(false);
                    }

                    try
                    {
                      Database dbBac = new Microsoft.SqlServer.Management.Smo.Database(Server, database);

                      string dirPath = Path.GetDirectoryName(destPath);

                      //Проверяем существование каталога на сервере
                      if (!isLocal && !isNetwork)
                      {
                        string fname = Path.GetFileName(destPath);

                        bool IsFound = false;
                        DataSet dsd = null;

                        // SqlEscape doubles single quotes so the directory path stays inside the
                        // N'...' literal.
                        dsd = dbBac.ExecuteWithResults("exec xp_dirtree N'" + SqlEscape(dirPath) + "', 1, 1");
                        foreach (DataRow row in dsd.Tables[0].Rows)
                          if (row["subdirectory"].ToString().EqualNoCase(fname))
                          {
                            IsFound = true;
                            break;
                          }

                        // An existing file is rejected only when overwrite is off. Otherwise the
                        // backup's Initialize setting overwrites it in place, with no copy kept.
                        // When the file is not found, the batch asks xp_fileexist about the
                        // directory and creates it with xp_create_subdir when the answer is 0.
                        if (IsFound)
                        {
                          if (!allowOverwrite)
                            throw new Exception("File allready exists '" + destPath + "'"); ;
                        }
                        else
                          dbBac.ExecuteNonQuery("DECLARE @BakDest nvarchar(1024) = N'" + SqlEscape(dirPath) + "'; \r\n"
                            + "DECLARE @DirExists int; \r\n"
                            + "EXEC master.dbo.xp_fileexist @BakDest, @DirExists OUT; \r\n"
                            + "IF @DirExists = 0 EXEC master.sys.xp_create_subdir @BakDest");
                      }
                      else
                      {
                        //Проверяем наличие файла бэкапа
                        if (File.Exists(destPath))
                        {
                          if (!allowOverwrite)
                            throw new Exception("File allready exists '" + destPath + "'"); ;

                          fileForDelete = destPath + ".bak";

                          bool IsDeleted = true;

                          //если есть временный файл и он не удаляется
                          if (File.Exists(fileForDelete))
                            IsDeleted = TzUtils.DeleteFile(fileForDelete);

                          //переименовываем если все в порядке
                          if (IsDeleted)
                            File.Move(destPath, fileForDelete);

                        }
                        else
                        {
                          //если каталога нет, то создаем
                          if (!Directory.Exists(dirPath))
                            Directory.CreateDirectory(dirPath);
                        }

                        // Creates an empty file at the backup target and grants the Everyone
                        // account read and write on it before SQL Server writes the backup into
                        // it.
                        File.Create(backupPath).Close();
                        isCS = true;
                        FileSystemAccessRule sqlfileServer = new FileSystemAccessRule(TzUtils.GetEveryoneAccount(), FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow);
                        TzUtils.AddFileSecurity(backupPath, sqlfileServer);
                      }


                      // A full, non-incremental database backup to one file device. Initialize =
                      // true replaces any backup sets already in that file. Checksum makes the
                      // server verify page checksums, and ContinueAfterError keeps it going past
                      // checksum errors.
                      Backup dbBak = new Backup();
                      dbBak.Action = BackupActionType.Database;
                      dbBak.Database = database;
                      dbBak.Devices.Add(new BackupDeviceItem(backupPath, DeviceType.File));
                      dbBak.Initialize = true;
                      dbBak.Checksum = true;
                      dbBak.ContinueAfterError = true;
                      dbBak.Incremental = false;
                      dbBak.LogTruncation = BackupTruncateLogType.Truncate;

                      // Runs synchronously. isSucceed is set only after it returns, so an
                      // exception leaves it false and the finally block restores the previous
                      // file.
                      dbBak.SqlBackup(Server);
                      isSucceed = true;

                      // Zips only when the backup file is reachable from here: a local server, or
                      // the local temp file of a share target. The unzipped file is deleted, and
                      // backupPath becomes the returned path's directory and base name with a
                      // ".zip" extension.
                      if (useZip && (isZipNetwork || isLocal))
                      {
                        string tmp = TzUtils.ZipFile(backupPath);
                        TzUtils.DeleteFile(backupPath);
                        backupPath = tmp;

                        backupPath = Path.Combine(Path.GetDirectoryName(backupPath), Path.GetFileNameWithoutExtension(backupPath)) + ".zip";
                      }

                      // For a share target, any file already at the requested share path is
                      // deleted, or its directory is created when the file is absent. The local
                      // result file is then moved there.
                      if (isZipNetwork)
                        if (File.Exists(tempZip))
                        {
                          TzUtils.DeleteFile(tempZip);
                        }
                        else
                        {
                          string tan = Path.GetDirectoryName(tempZip);
                          if (!Directory.Exists(tan))
                            Directory.CreateDirectory(tan);
                        }

                      if (isZipNetwork)
                      {
                        File.Move(backupPath, tempZip);
                        backupPath = tempZip;
                      }

                      // The size is only readable when the file is reachable from this machine.
                      // For a remote server writing to its own disk, backupSize stays empty.
                      if (isLocal | isZipNetwork)
                      {
                        FileInfo info = new FileInfo(backupPath);
                        if (info != null)
                          backupSize = TzUtils.GetStringFileSize(info.Length);
                      }

                    }
                    finally
                    {
                      // On success the renamed previous backup is discarded. On failure the file
                      // this code created is deleted, and the previous backup is moved back to
                      // destPath only if that deletion worked.
                      if (isSucceed)
                      {
                        if (fileForDelete != null)
                          TzUtils.DeleteFile(fileForDelete);
                      }
                      else
                      {
                        bool IsDeleted = true;

                        //если был забэкаплен
                        if (isCS)
                          IsDeleted = TzUtils.DeleteFile(destPath);

                        //если существовал старый файл
                        if (IsDeleted && fileForDelete != null)
                          File.Move(fileForDelete, destPath);
                      }
                    }
                    break;

                case CmdEnum.RESTORE_DB:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;


                    // When the backup file is visible from this machine, Everyone gets read access
                    // so the server can open it. When it is not, the restore still runs with the
                    // path as given.
                    if (File.Exists(backupPath))
                    {
                      FileSystemAccessRule sqlfileServer = new FileSystemAccessRule(TzUtils.GetEveryoneAccount(), FileSystemRights.Read, AccessControlType.Allow);
                      TzUtils.AddFileSecurity(backupPath, sqlfileServer);
                    }

                    RestoreDBFromBackup(database, backupPath);
                    break;

                case CmdEnum.CREATE_DRADEREN:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // An existing database ends the command with err still OK and msg null, so the
                    // database is left untouched and no error is reported.
                    bool isExist = Server.Databases.Contains(database);
                    if (isExist)
                        return (int)err;

                    Database dbCreate = new Database(Server, database);

                    if (IsMsSQL)
                    {
                        // AutoClose off keeps the database open on the server after its last
                        // connection closes.
                        dbCreate.AutoClose = false;

                        if (!isDefaultPath)
                        {

                            dbCreate.FileGroups.Add(new FileGroup(dbCreate, "PRIMARY"));


                            DataFile dbDF = new DataFile(dbCreate.FileGroups["PRIMARY"], database, dbDataPath);

                            dbDF.Size = 8 * 1024;
                            dbDF.GrowthType = FileGrowthType.KB;
                            dbDF.Growth = 1024;

                            dbCreate.FileGroups["PRIMARY"].Files.Add(dbDF);


                            LogFile dbLF = new LogFile(dbCreate, database + "_Log", dbLogPath);

                            dbLF.Size = 2 * 1024;
                            dbLF.GrowthType = FileGrowthType.Percent;
                            dbLF.Growth = 10;

                            dbCreate.LogFiles.Add(dbLF);
                        }
                    }

                    dbCreate.Create();

                    // Because a connect always sets IsMsSQL, the script branch runs regardless of
                    // useScript once connected. The restore branch runs only when both are false.
                    if (useScript || IsMsSQL)
                    {
                        string s = GetScript();

                        if (!withUser)
                        {
                            // Each marker search cuts from the ON line to one character past the
                            // end of the OFF line. The UserAccount OFF marker is 43 characters, so
                            // j + 44 is used; the UserGroup marker is 41, so j + 42 is used. A
                            // section is cut only when its ON marker is found past position 0 and
                            // its OFF marker comes after it.
                            int i = s.IndexOf("SET IDENTITY_INSERT [dbo].[UserAccount] ON");
                            int j = s.IndexOf("SET IDENTITY_INSERT [dbo].[UserAccount] OFF");

                            if (i > 0 && j > i)
                            {
                                s = s.Substring(0, i) + s.Substring(j + 44);
                            }


                            i = s.IndexOf("SET IDENTITY_INSERT [dbo].[UserGroup] ON");
                            j = s.IndexOf("SET IDENTITY_INSERT [dbo].[UserGroup] OFF");

                            if (i > 0 && j > i)
                            {
                                s = s.Substring(0, i) + s.Substring(j + 42);
                            }
                        }


                        dbCreate.ExecuteNonQuery(s);
                    }
                    else
                    {
                        // Falls back to restoring a template backup. If that file is missing, the
                        // command reports ERROR with a localized message, and the empty database
                        // created above stays on the server.
                        if (File.Exists(TzTypesSettings.ObbenixBackupPath))
                        {
                            FileSystemAccessRule sqlfileServer = new FileSystemAccessRule(TzUtils.GetEveryoneAccount(), FileSystemRights.Read, AccessControlType.Allow);
                            TzUtils.AddFileSecurity(TzTypesSettings.ObbenixBackupPath, sqlfileServer);
                        }
                        else
                        {
                            query.msg = TzLocalization.GetEnumText(TzLocTextEnum.MISSINGDRADEREN);
                            err = ErrEnum.ERROR;
                            break;
                        }

                        RestoreDBFromBackup(database, TzTypesSettings.ObbenixBackupPath);
                    }

                    // When the zip-code XML file exists, it is loaded, converted through
                    // TzDataTable for the ZipCode table, and inserted in batches of
                    // bulkInsertLimit rows.
                    if (File.Exists(TzTypesSettings.ZipPath))
                    {
                      using (DataSet ds = new DataSet())
                      {
                        ds.ReadXml(TzTypesSettings.ZipPath);

                        TzDataTable dat = new TzDataTable(TzTable.ZipCode, ds);
                        StringBuilder sq = new StringBuilder();
                        dat.GenerateDataScripts(sq, false, bulkInsertLimit);
                        dbCreate.ExecuteNonQuery(sq.ToString());
                      }
                    }
                    break;


                case CmdEnum.FAST_LIST_AVAILABLE_SQL_SERVERS:
                  err = CheckSQLDMOCommand(query);
                  if (err != ErrEnum.OK)
                    return (int)err;

                  // Lists only the configured RegInstances, deduplicated case-insensitively
                  // through lowercase copies. The first spelling is kept, so "PC\SQL" followed by
                  // "pc\sql" yields one entry.
                  availableSqlServers.Clear();
                  List<string> sRegItemsF = new List<string>();

                  foreach (string serverName in TzTypesSettings.RegInstances)
                  {
                    string systemName = serverName.ToLower();
                    if (!sRegItemsF.Contains(systemName))
                    {
                      availableSqlServers.Add(serverName);
                      sRegItemsF.Add(systemName);
                    }

                  }


                break;

                case CmdEnum.LIST_AVAILABLE_SQL_SERVERS:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    availableSqlServers.Clear();
                    List<string> sRegItems = new List<string>();

                    foreach (string serverName in TzTypesSettings.RegInstances)
                    {
                        string systemName = serverName.ToLower();
                        if (!sRegItems.Contains(systemName))
                        {
                            availableSqlServers.Add(serverName);
                            sRegItems.Add(systemName);
                        }

                    }

                    // Appends servers found by SMO's network enumeration, skipping any name
                    // already listed in any letter case. Configured instances keep their place at
                    // the front.
                    DataTable dt = SmoApplication.EnumAvailableSqlServers();

                    if (dt != null)
                        foreach (DataRow row in dt.Rows)
                        {
                            string name = (string)row["name"];
                            string systemName = name.ToLower();

                            if (!sRegItems.Contains(systemName))
                            {
                                availableSqlServers.Add(name);
                                sRegItems.Add(systemName);
                            }
                        }

                    break;

                case CmdEnum.LIST_DATABASES:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;


                    databases.Clear();

                    DatabaseCollection dbc = Server.Databases;
                    if (dbc != null)
                        foreach (Database db in dbc)
                        {
                            // Each entry pairs the database name with its PrimaryFilePath, which
                            // SMO reads from the server for every database in the loop.
                            string path = db.PrimaryFilePath;

                            SqlDatabase dbInfo = new SqlDatabase(db.Name, path);
                            databases.Add(dbInfo);
                        }


                    break;

                case CmdEnum.LIST_INSTALLED_DATABASES:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    installedDatabases.Clear();

                    // The CASE evaluates OBJECT_ID only for ONLINE databases, so offline ones are
                    // skipped without an error. A database is listed only if it has a user table
                    // dbo.dbinfo, and the names come back sorted.
                    if (IsMsSQL && obbenixOnly)
                    {
                        string sqlCommand = 
                            "SELECT name FROM sys.databases WHERE CASE WHEN state_desc = 'ONLINE' THEN OBJECT_ID(QUOTENAME(name) +'.[dbo].[dbinfo]', 'U') END IS NOT NULL ORDER BY name";


                        DataSet ds = Server.ConnectionContext.ExecuteWithResults(sqlCommand);

                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string dbName = (string)row[0];
                            installedDatabases.Add(dbName);
                        }


                    }
                    else if (Server.Databases != null)
                        foreach (Database db in Server.Databases)
                        {
                            installedDatabases.Add(db.Name);
                        }

                    break;

                case CmdEnum.GET_BACKUPS:

                    // xp_dirtree with depth 0 walks all subdirectory levels, and the file flag 1
                    // adds a "file" column. The filter keeps file rows sorted by name and appends
                    // only the bare names, without clearing the caller's list.
                    string sqlC = "exec xp_dirtree N'" + SqlEscape(backupPath) + "', 0, 1, N'*'";

                    DataSet ds_cmdshell = Server.ConnectionContext.ExecuteWithResults(sqlC);

                    DataTable table=ds_cmdshell.Tables[0];
                    
                    if (table!=null &&  table.Rows.Count>0)
                    {
                        DataRow[] rows = table.Select("file=1", "subdirectory ASC");

                        foreach (DataRow row in rows)
                        {
                            string fileName = (string)row["subdirectory"];
                            backupFiles.Add(fileName);
                        }
                    }

                    break;

                case CmdEnum.INCLUDE_TEMPLATE_CLIENTS:
                    err = CheckSQLDMOCommand(query);
                    if (err != ErrEnum.OK)
                        return (int)err;

                    // Describes an existing database on the server without creating anything. It
                    // is used only to run the generated insert batches.
                    Database selDB = new Database(Server, database);


                    if (Directory.Exists(TzTypesSettings.TemaplateClientPath))
                    {
                        // Holds table names, not file names: the Info and RepLanguage tables are
                        // skipped in every template file.
                        HashSet<string> hashExceptFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        hashExceptFiles.Add("Info");
                        hashExceptFiles.Add("RepLanguage");

                        string[] files = Directory.GetFiles(TzTypesSettings.TemaplateClientPath, "*.xml");
                        foreach (string templFile in files)
                        {
                            // Each template XML file gets its own DataSet and its own script, run
                            // as one ExecuteNonQuery per file. If the directory is missing,
                            // nothing runs and the command returns OK.
                            using (DataSet ds = TzTypesSettings.CreateDS())
                            {
                                TzXmlReader.ReadXml(ds, templFile, XmlReadMode.Auto);

                                // Tabellen der Module, die dieses Schema nicht hat (nicht in TzTable)
                                string[] removeTables = { "Asset", "Material", "Works", "Workflow", "Workgroup" };

                                foreach (string t in removeTables)
                                {
                                    if (ds.Tables.Contains(t))
                                        ds.Tables.Remove(t);
                                }


                                StringBuilder strBld = new StringBuilder();
                                foreach (DataTable data in ds.Tables)
                                {

                                    if (hashExceptFiles.Contains( data.TableName))
                                        continue;

                                    bool isIdentity = false;

                                    // Tables that TzTableProvider does not know are skipped. Block
                                    // is the only table scripted with identity insert enabled.
                                    TzTableInfo info = TzTableProvider.Instance[data.TableName];
                                    if (info == null)
                                        continue;

                                    if (info.TableName == "Block")
                                        isIdentity = true;

                                    TzDataTable sqlDataTable = new TzDataTable(info.Table, data);
                                    sqlDataTable.GenerateDataScripts(strBld, isIdentity, bulkInsertLimit);
                                }


                                selDB.ExecuteNonQuery(strBld.ToString());
                            }
                        }
                    }

                    break;

                default:
                    return base.ProcessingQuery(query);
            }

            return (int)err;
        }


        /// <summary>
        /// Doubles each single quote so a value fits inside a T-SQL string literal, e.g. D:\O'Neil
        /// becomes D:\O''Neil. Null is returned unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        private void InsertRecords( TzDataTable dt, StringBuilder sql)
        {
          if (dt.Rows.Count == 0)
            return;

          bool isIdentity = dt.Rows[0].IsInt;

          string TableName = dt.TableName;

          StringBuilder insert = new StringBuilder();

          insert.Append(string.Format("INSERT[dbo].[{0}](", TableName));

          bool bf;
          bf = false;
          foreach (Enum index in dt.TableInfo.FilterPrimary)
          {
            insert.Append(string.Format("{0}[{1}]", bf ? ", " : string.Empty, index));
            if (!bf) bf = true;
          }

          insert.Append(") VALUES ");

          int bulk = 100;
          int reject = 1;

          if (isIdentity)
            sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] ON", TableName));

          int count = 0;
          bf = false;
          foreach (TzDataRow dataRow in dt.Rows)
          {
            sql.Append(string.Format("{0}{1}", bf ? ", " : insert.ToString(), Environment.NewLine));

            StringBuilder values = new StringBuilder("(");
            bool bf2 = false;

            foreach (Enum index in dt.TableInfo.FilterPrimary)
            {
              values.Append(bf2 ? ", " : string.Empty);

              TzDataCell cell = dataRow[index];
              var valText = string.Format("{{0}}", count++);
              switch (cell.FieldType)
              {
                case TzFieldType.String:
                case TzFieldType.StringNoTrim:
                case TzFieldType.VarBinary:
                  values.Append(string.Format("N'{0}'", cell.StringValue.SQLString()));
                  break;

                case TzFieldType.DateMin:
                case TzFieldType.Date:
                case TzFieldType.DateTime:
                case TzFieldType.DateMax:

                  string dat = "yyyy-MM-dd HH:mm:ss.fff";
                  values.Append(string.Format("CAST(N'{0}' AS DateTime)", cell.DateValue.ToString(dat)));
                  break;

                case TzFieldType.Guid:
                  values.Append(string.Format("'{0}'", cell.GuidValue.ToString()));
                  break;

                default:
                  if (cell.FieldType == TzFieldType.False
                         || cell.FieldType == TzFieldType.True)
                  {
                    values.Append(cell.BooleanValue ? "1" : "0");
                  }
                  else
                    values.Append(cell.IntValue);
                  break;
              }

              if (!bf2) bf2 = true;
            }

            values.Append(")");

            sql.Append(values);

            if ((reject = reject + 1) >= bulk)
            {
              sql.AppendLine();
              sql.AppendLine("GO");

              reject = 0;
              bf = false;
            }
            else
              bf = true;
          }

          sql.AppendLine();
          if (isIdentity)
            sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] OFF", TableName));
        }

        private ErrEnum CheckSQLDMOCommand(Query query)
        {
            return ErrEnum.OK;
        }


        /// <summary>
        /// Restores dbname from a backup file into the server's default file location for that
        /// name. If the database is missing, an empty Simple-recovery database is created first so
        /// its PrimaryFilePath can serve as the target folder for the restored files.
        /// </summary>
        private void RestoreDBFromBackup(string dbname, string backupPath)
        {
            Database dbMaster;
            Database dbObbenix;

            foreach(Database d in Server.Databases)
            {
              if (StringComparer.OrdinalIgnoreCase.Equals(d.Name, "master"))
                dbMaster = d;

              if (StringComparer.OrdinalIgnoreCase.Equals(d.Name, dbname))
                dbObbenix = d;


            }

            dbObbenix = Server.Databases[dbname];
            if (dbObbenix == null)
            {

              dbObbenix = new Database(Server, dbname);
              dbObbenix.RecoveryModel = RecoveryModel.Simple;
              dbObbenix.Create();
            }


            try
            {
              // Switches this connection to master and ends all sessions on the target database so
              // the restore can take exclusive access. Errors here are swallowed and the restore
              // is attempted anyway.
              SqlConnection cn = Server.ConnectionContext.SqlConnectionObject;
              cn.ChangeDatabase("master");
              Server.KillAllProcesses(dbname);

            }
            catch
            { }


            Restore res = new Restore();
            res.Database = dbname;
            res.Action = RestoreActionType.Database;

            BackupDeviceItem bdi = new BackupDeviceItem(backupPath, DeviceType.File);
            res.Devices.Add(bdi);

            if (IsMsSQL)
            {
                // ReadFileList lists the backup's files, with the logical name in column 0. Row 0
                // is moved to <PrimaryFilePath>\dbname.mdf and row 1 to dbname_log.ldf, e.g.
                // "Sales" under D:\Data gives D:\Data\Sales.mdf and D:\Data\Sales_log.ldf. At
                // least two rows are required.
                DataTable dt = res.ReadFileList(Server);


                
                string name1 = dt.Rows[0][0].ToString();
                string path1 = Path.Combine(dbObbenix.PrimaryFilePath, dbname + ".mdf");

                string name2 = dt.Rows[1][0].ToString();
                string path2 = Path.Combine(dbObbenix.PrimaryFilePath, dbname + "_log.ldf");

                res.RelocateFiles.Add(new RelocateFile(name1, path1));
                res.RelocateFiles.Add(new RelocateFile(name2, path2));

            }

            // Replaces an existing database even if the backup came from a different database.
            res.ReplaceDatabase = true;

            res.SqlRestore(Server);
            // Fetches the Database object again after the restore, brings it online, and refreshes
            // the server's cached state.
            dbObbenix = Server.Databases[dbname];
            dbObbenix.SetOnline();

            Server.Refresh();

        }

        #endregion

        #region API
        /// <summary>
        /// Resets the version before connecting so a failed connect never reports the previous
        /// server's version. A null database leaves the connection on the login's default database.
        /// isConnected is true only when the query ends with ErrEnum.OK.
        /// </summary>
        public string Connect(string serverName, bool useSSPI, string login, string password,
            string database = null)
        {

            SqlProductVersion = new System.Version();

            this.serverName = serverName;
            this.useSSPI = useSSPI;
            this.login = login;
            this.password = password;


            this.database = database;

            using (DMOQuery query = new DMOQuery(CmdEnum.SQL_SERVER_CONNECT))
            {
                ProcessQuery(query, false);

                isConnected = query.Err == ErrEnum.OK;
                return query.msg;
            }
        }

        public void Disconnect()
        {
            using (DMOQuery query = new DMOQuery(CmdEnum.SQL_SERVER_DISCONNECT))
            {
                ProcessQuery(query, false);
            }
        }

        /// <summary>
        /// Returns the shared list instance, which the next listing call clears and refills.
        /// </summary>
        public List<string> FastListAvailableSQLServers()
        {
          using (DMOQuery query = new DMOQuery(CmdEnum.FAST_LIST_AVAILABLE_SQL_SERVERS))
          {
            ProcessQuery(query, true);

            return availableSqlServers;
          }
        }

        public List<string> ListAvailableSQLServers()
        {
            using (DMOQuery query = new DMOQuery(CmdEnum.LIST_AVAILABLE_SQL_SERVERS))
            {
                ProcessQuery(query, true);

                return availableSqlServers;
            }
        }


        public List<SqlDatabase> ListDatabases()
        {
            using (DMOQuery query = new DMOQuery(CmdEnum.LIST_DATABASES))
            {
                ProcessQuery(query, true);

                return databases;
            }
        }

        /// <summary>
        /// The flag is stored in a field and stays set until the next call changes it.
        /// </summary>
        public List<string> ListInstalledDatabases(bool obbenixOnly)
        {
            using (DMOQuery query = new DMOQuery(CmdEnum.LIST_INSTALLED_DATABASES))
            {
                this.obbenixOnly = obbenixOnly;
                ProcessQuery(query, true);

                return installedDatabases;
            }
        }

        /// <summary>
        /// Returns a localized message when the database exists and null when it does not.
        /// </summary>
        public string ExistDB(string DBName)
        {
            database = DBName;
            using (DMOQuery query = new DMOQuery(CmdEnum.EXIST_DB))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        public string CreateDB(string database, bool isDefaultPath, string dbDataPath, string dbLogPath)
        {
            this.database = database;

            this.isDefaultPath = isDefaultPath;
            this.dbDataPath = dbDataPath;
            this.dbLogPath = dbLogPath;

            using (DMOQuery query = new DMOQuery(CmdEnum.CREATE_DB))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        public string DeleteDB(string DBName)
        {
            database = DBName;
            using (DMOQuery query = new DMOQuery(CmdEnum.DELETE_DB))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        /// <summary>
        /// An empty backupPath selects the server's default backup directory plus subDirectory.
        /// After the call, backupPath and backupSize hold the file actually written and its size.
        /// </summary>
        public string BackupDB(string database, string backupPath, string subDirectory=null,
            bool allowOverwrite=true,bool useZip=false)
        {
            this.database = database;
            this.backupPath = backupPath;
            this.subDir = subDirectory;
            this.allowOverwrite = allowOverwrite;
            this.useZip = useZip;
            
            using (DMOQuery query = new DMOQuery(CmdEnum.BACKUP_DB))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        public string RestoreDB(string DBName, string backupPath)
        {
            database = DBName;
            this.backupPath = backupPath;
            using (DMOQuery query = new DMOQuery(CmdEnum.RESTORE_DB))
            {
                // Empties this process's ADO.NET connection pools first, so idle pooled
                // connections no longer hold the database during the restore.
                SqlConnection.ClearAllPools();
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        /// <summary>
        /// Stops and returns the message if the create step set one. Otherwise it optionally loads
        /// template data as a separate command. The create query is disposed before that second
        /// query starts.
        /// </summary>
        public string CreateDradeRen(string database, bool isDefaultPath,  bool useScript, string dbDataPath, string dbLogPath, 
            bool withUser=true, bool includeTemplateClients = false)
        {
            this.database = database;
            this.useScript = useScript;

            this.isDefaultPath = isDefaultPath;
            this.dbDataPath = dbDataPath;
            this.dbLogPath = dbLogPath;
            this.withUser = withUser;

            using (DMOQuery query = new DMOQuery(CmdEnum.CREATE_DRADEREN))
            {
                ProcessQuery(query, false);
                if (query.msg != null)
                    return query.msg;
            }

            if (includeTemplateClients)
                return IncludeTemplateClients(database);
            else
                return null;
        }

        public string IncludeTemplateClients(string database)
        {
            this.database = database;
            using (DMOQuery query = new DMOQuery(CmdEnum.INCLUDE_TEMPLATE_CLIENTS))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        /// <summary>
        /// Fills the caller's list in place, appending to anything already in it, and returns the
        /// query message.
        /// </summary>
        public string GetBackupFiles(string backupPath, List<string> backupFiles)
        {
            this.backupPath = backupPath;
            this.backupFiles = backupFiles;

            using (DMOQuery query = new DMOQuery(CmdEnum.GET_BACKUPS))
            {
                ProcessQuery(query, false);
                return query.msg;
            }
        }

        /// <summary>
        /// The full creation script comes from an embedded string resource. CREATE_DRADEREN may
        /// trim its user sections before running it.
        /// </summary>
        public static string GetScript()
        {

            return ZenveRa.Properties.Resources.Obbenix;
        }


        #endregion
    }
}
