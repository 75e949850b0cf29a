// Stand-in für Microsoft.SqlServer.Management.Smo (Server, Database, Backup, Restore, ...). Jeder Aufruf sendet
// die entsprechende T-SQL-Anweisung über ServerConnection (System.Data.SqlClient). Nur die Mitglieder, die
// TzSQLManager (014) aufruft.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public enum RecoveryModel { Full = 1, BulkLogged = 2, Simple = 3 }
    public enum FileGrowthType { KB = 0, Percent = 1, None = 99 }
    public enum BackupActionType { Database = 0, Files = 1, Log = 2 }
    public enum RestoreActionType { Database = 0, Files = 1, Log = 2 }
    public enum DeviceType { LogicalDevice = 0, File = 2, Tape = 5, Url = 9 }
    public enum BackupTruncateLogType { TruncateOnly = 0, NoTruncate = 1, Truncate = 2 }

    static class Sql
    {
        public static string Name(string name) { return "[" + (name ?? "").Replace("]", "]]") + "]"; }
        public static string Text(string text) { return "N'" + (text ?? "").Replace("'", "''") + "'"; }
    }

    public class Server
    {
        public ServerConnection ConnectionContext { get; } = new ServerConnection();
        public DatabaseCollection Databases { get; }

        public Server()
        {
            Databases = new DatabaseCollection(this);
        }

        object Scalar(string sql) { return ConnectionContext.ExecuteScalar(sql); }

        public Version Version
        {
            get { return new Version(Convert.ToString(Scalar("SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128))"))); }
        }

        public int VersionMajor { get { return Version.Major; } }

        /// <summary>Rechnername des Servers; wer ComputerNamePhysicalNetBIOS nicht kennt, nennt MachineName.</summary>
        public string ComputerNamePhysicalNetBIOS
        {
            get { return Convert.ToString(Scalar("SELECT CAST(ISNULL(SERVERPROPERTY('ComputerNamePhysicalNetBIOS'), SERVERPROPERTY('MachineName')) AS nvarchar(128))")); }
        }

        /// <summary>Standardverzeichnis der Sicherungen; null, wenn der Server keines nennt.</summary>
        public string BackupDirectory
        {
            get { object v = Scalar("SELECT CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS nvarchar(512))"); return v is DBNull ? null : (string)v; }
        }

        /// <summary>Installationsverzeichnis der Instanz (…\MSSQL): der Ordner über dem der master-Datei (…\MSSQL\DATA\master.mdf).</summary>
        public string InstallDataDirectory
        {
            get
            {
                string master = Convert.ToString(Scalar("SELECT physical_name FROM sys.master_files WHERE database_id = 1 AND file_id = 1"));
                return System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(master));
            }
        }

        public void KillDatabase(string database)
        {
            KillAllProcesses(database);
            ConnectionContext.ExecuteNonQuery("DROP DATABASE " + Sql.Name(database));
            Databases.Refresh();
        }

        /// <summary>KILL für jede andere Verbindung, die die Datenbank benutzt.</summary>
        public void KillAllProcesses(string database)
        {
            DataSet ds = ConnectionContext.ExecuteWithResults("SELECT spid FROM master.dbo.sysprocesses WHERE dbid = DB_ID(" + Sql.Text(database) + ") AND spid <> @@SPID");
            foreach (DataRow row in ds.Tables[0].Rows)
                ConnectionContext.ExecuteNonQuery("KILL " + Convert.ToInt32(row[0]));
        }

        public void Refresh()
        {
            Databases.Refresh();
        }
    }

    public class DatabaseCollection : IEnumerable<Database>
    {
        readonly Server m_server;
        List<Database> m_items;

        internal DatabaseCollection(Server server) { m_server = server; }

        List<Database> Items
        {
            get
            {
                if (m_items == null)
                {
                    m_items = new List<Database>();
                    DataSet ds = m_server.ConnectionContext.ExecuteWithResults("SELECT name FROM sys.databases ORDER BY name");
                    foreach (DataRow row in ds.Tables[0].Rows)
                        m_items.Add(new Database(m_server, (string)row[0]) { Exists = true });
                }
                return m_items;
            }
        }

        internal void Refresh() { m_items = null; }

        public bool Contains(string name) { return this[name] != null; }

        public Database this[string name]
        {
            get { return Items.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator<Database> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Database
    {
        readonly Server m_server;

        public Database(Server server, string name)
        {
            m_server = server;
            Name = name;
            FileGroups = new FileGroupCollection();
            LogFiles = new List<LogFile>();
        }

        internal bool Exists;
        public string Name { get; }
        public RecoveryModel RecoveryModel { get; set; } = RecoveryModel.Full;
        public bool AutoClose { get; set; }
        public FileGroupCollection FileGroups { get; }
        public List<LogFile> LogFiles { get; }

        /// <summary>Verzeichnis der primären Datendatei.</summary>
        public string PrimaryFilePath
        {
            get
            {
                DataSet ds = m_server.ConnectionContext.ExecuteWithResults(
                    "SELECT physical_name FROM sys.master_files WHERE database_id = DB_ID(" + Sql.Text(Name) + ") AND file_id = 1");
                string file = ds.Tables[0].Rows.Count > 0 ? Convert.ToString(ds.Tables[0].Rows[0][0]) : m_server.InstallDataDirectory;
                int i = Math.Max(file.LastIndexOf('\\'), file.LastIndexOf('/'));
                return i > 0 ? file.Substring(0, i) : file;
            }
        }

        static string FileSpec(DatabaseFile f)
        {
            return "(NAME = " + Sql.Name(f.Name) + ", FILENAME = " + Sql.Text(f.FileName) +
                (f.Size > 0 ? ", SIZE = " + (long)f.Size + "KB" : "") +
                (f.GrowthType == FileGrowthType.None ? ", FILEGROWTH = 0" : f.Growth > 0 ? ", FILEGROWTH = " + (long)f.Growth + (f.GrowthType == FileGrowthType.Percent ? "%" : "KB") : "") + ")";
        }

        public void Create()
        {
            string sql = "CREATE DATABASE " + Sql.Name(Name);
            var dataFiles = FileGroups.SelectMany(g => g.Files).ToList();
            if (dataFiles.Count > 0)
                sql += " ON PRIMARY " + string.Join(", ", dataFiles.Select(FileSpec));
            if (LogFiles.Count > 0)
                sql += " LOG ON " + string.Join(", ", LogFiles.Select(FileSpec));
            m_server.ConnectionContext.ExecuteNonQuery(sql);
            string model = RecoveryModel == RecoveryModel.Simple ? "SIMPLE" : RecoveryModel == RecoveryModel.BulkLogged ? "BULK_LOGGED" : "FULL";
            m_server.ConnectionContext.ExecuteNonQuery("ALTER DATABASE " + Sql.Name(Name) + " SET RECOVERY " + model);
            if (AutoClose)
                m_server.ConnectionContext.ExecuteNonQuery("ALTER DATABASE " + Sql.Name(Name) + " SET AUTO_CLOSE ON");
            Exists = true;
            m_server.Databases.Refresh();
        }

        public void SetOnline()
        {
            m_server.ConnectionContext.ExecuteNonQuery("ALTER DATABASE " + Sql.Name(Name) + " SET ONLINE");
        }

        public void Refresh()
        {
            m_server.Databases.Refresh();
        }

        public void ExecuteNonQuery(string sql)
        {
            m_server.ConnectionContext.InDatabase(Name, () => m_server.ConnectionContext.ExecuteNonQuery(sql));
        }

        public DataSet ExecuteWithResults(string sql)
        {
            return m_server.ConnectionContext.InDatabase(Name, () => m_server.ConnectionContext.ExecuteWithResults(sql));
        }
    }

    public class FileGroupCollection : List<FileGroup>
    {
        public FileGroup this[string name]
        {
            get { return this.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class FileGroup
    {
        public FileGroup(Database parent, string name) { Parent = parent; Name = name; }
        public Database Parent { get; }
        public string Name { get; }
        public List<DataFile> Files { get; } = new List<DataFile>();
    }

    public abstract class DatabaseFile
    {
        protected DatabaseFile(string name, string fileName) { Name = name; FileName = fileName; }
        public string Name { get; }
        public string FileName { get; }
        /// <summary>Grösse in KB.</summary>
        public double Size { get; set; }
        /// <summary>Wachstum in KB oder Prozent (GrowthType).</summary>
        public double Growth { get; set; }
        public FileGrowthType GrowthType { get; set; }
    }

    public class DataFile : DatabaseFile
    {
        public DataFile(FileGroup fileGroup, string name, string fileName) : base(name, fileName) { }
    }

    public class LogFile : DatabaseFile
    {
        public LogFile(Database database, string name, string fileName) : base(name, fileName) { }
    }

    public class BackupDeviceItem
    {
        public BackupDeviceItem(string name, DeviceType deviceType) { Name = name; DeviceType = deviceType; }
        public string Name { get; }
        public DeviceType DeviceType { get; }
    }

    public class RelocateFile
    {
        public RelocateFile(string logicalFileName, string physicalFileName) { LogicalFileName = logicalFileName; PhysicalFileName = physicalFileName; }
        public string LogicalFileName { get; }
        public string PhysicalFileName { get; }
    }

    public abstract class BackupRestoreBase
    {
        public string Database { get; set; }
        public List<BackupDeviceItem> Devices { get; } = new List<BackupDeviceItem>();
        public bool ContinueAfterError { get; set; }
        public bool Checksum { get; set; }

        protected string DeviceList
        {
            get { return string.Join(", ", Devices.Select(d => (d.DeviceType == DeviceType.File ? "DISK = " : "TAPE = ") + Sql.Text(d.Name))); }
        }

        protected string Options(params string[] options)
        {
            var all = options.Where(o => o != null).ToList();
            if (Checksum) all.Add("CHECKSUM");
            if (ContinueAfterError) all.Add("CONTINUE_AFTER_ERROR");
            return all.Count == 0 ? "" : " WITH " + string.Join(", ", all);
        }
    }

    public class Backup : BackupRestoreBase
    {
        public BackupActionType Action { get; set; }
        public bool Initialize { get; set; }
        public bool Incremental { get; set; }
        public BackupTruncateLogType LogTruncation { get; set; } = BackupTruncateLogType.Truncate;

        public void SqlBackup(Server server)
        {
            string what = Action == BackupActionType.Log ? "BACKUP LOG " : "BACKUP DATABASE ";
            server.ConnectionContext.ExecuteNonQuery(what + Sql.Name(Database) + " TO " + DeviceList +
                Options(Initialize ? "INIT" : "NOINIT", Incremental ? "DIFFERENTIAL" : null));
        }
    }

    public class Restore : BackupRestoreBase
    {
        public RestoreActionType Action { get; set; }
        public bool ReplaceDatabase { get; set; }
        public List<RelocateFile> RelocateFiles { get; } = new List<RelocateFile>();

        /// <summary>Dateien der Sicherung (RESTORE FILELISTONLY): Spalte 0 ist der logische Name.</summary>
        public DataTable ReadFileList(Server server)
        {
            return server.ConnectionContext.ExecuteWithResults("RESTORE FILELISTONLY FROM " + DeviceList).Tables[0];
        }

        public void SqlRestore(Server server)
        {
            var options = RelocateFiles.Select(r => "MOVE " + Sql.Text(r.LogicalFileName) + " TO " + Sql.Text(r.PhysicalFileName)).ToList();
            if (ReplaceDatabase) options.Add("REPLACE");
            server.ConnectionContext.ExecuteNonQuery("RESTORE DATABASE " + Sql.Name(Database) + " FROM " + DeviceList + Options(options.ToArray()));
            server.Databases.Refresh();
        }
    }

    public static class SmoApplication
    {
        /// <summary>
        /// SMO sucht die Instanzen per SQL-Browser-Rundruf (UDP 1434) im Netz. Hier reicht das Netz nicht über diesen
        /// Rechner hinaus, also bleibt die Liste leer; TzSQLManager nimmt die registrierten Instanzen selbst dazu.
        /// Spalten wie SMO: Name, Server, Instance.
        /// </summary>
        public static DataTable EnumAvailableSqlServers()
        {
            DataTable result = new DataTable("SqlServers");
            result.Columns.Add("Name", typeof(string));
            result.Columns.Add("Server", typeof(string));
            result.Columns.Add("Instance", typeof(string));
            return result;
        }
    }
}
