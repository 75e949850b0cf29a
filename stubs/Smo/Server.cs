// Stand-in für SQL Server Management Objects (SMO), Microsoft.SqlServer.Management.Smo: Server, Database und ihre
// Dateien, nur die Mitglieder, die 014 TzSQLManager ruft. Jede Eigenschaft wird beim Lesen per T-SQL über
// System.Data.SqlClient (ServerConnection) vom Server geholt; Create/Kill/SetOnline schicken CREATE/DROP/ALTER DATABASE.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	public enum RecoveryModel { Simple = 3 }

	public enum FileGrowthType { KB = 0, Percent = 1 }

	public class Server
	{
		public ServerConnection ConnectionContext { get; } = new ServerConnection();

		public Version Version => new Version(Convert.ToString(Property("ProductVersion"), CultureInfo.InvariantCulture));

		public int VersionMajor => Version.Major;

		/// <summary>Vorgabeordner der Sicherungen; null, wenn der Server ihn nicht nennt.</summary>
		public string BackupDirectory => Property("InstanceDefaultBackupPath") as string;

		public string ComputerNamePhysicalNetBIOS => (Property("ComputerNamePhysicalNetBIOS") ?? Property("MachineName")) as string;

		/// <summary>Stammordner der Instanz: der Ordner über dem Datenordner der master-Datenbank (...\MSSQL\DATA\master.mdf).</summary>
		public string InstallDataDirectory
		{
			get
			{
				string master = ConnectionContext.ExecuteScalar("SELECT physical_name FROM sys.master_files WHERE database_id = 1 AND file_id = 1") as string;
				return master == null ? null : Path.GetDirectoryName(Path.GetDirectoryName(master));
			}
		}

		public DatabaseCollection Databases => new DatabaseCollection(this);

		/// <summary>Beendet alle Verbindungen zur Datenbank und löscht sie.</summary>
		public void KillDatabase(string database)
		{
			KillAllProcesses(database);
			if (string.Equals(ConnectionContext.SqlConnectionObject.Database, database, StringComparison.OrdinalIgnoreCase))
				ConnectionContext.SqlConnectionObject.ChangeDatabase("master");
			ConnectionContext.ExecuteNonQuery("DROP DATABASE " + Quote(database));
		}

		/// <summary>KILL für jede andere Verbindung, die die Datenbank benutzt.</summary>
		public void KillAllProcesses(string databaseName)
		{
			DataSet ds = ConnectionContext.ExecuteWithResults("SELECT spid FROM master.dbo.sysprocesses WHERE dbid = DB_ID(" + Literal(databaseName) + ") AND spid <> @@SPID");
			foreach (DataRow row in ds.Tables[0].Rows)
				ConnectionContext.ExecuteNonQuery("KILL " + Convert.ToInt32(row[0], CultureInfo.InvariantCulture));
		}

		/// <summary>Die Eigenschaften werden bei jedem Lesen vom Server geholt; es gibt nichts zwischenzuspeichern.</summary>
		public void Refresh() { }

		object Property(string name)
		{
			object v = ConnectionContext.ExecuteScalar("SELECT SERVERPROPERTY(" + Literal(name) + ")");
			return v is DBNull ? null : v;
		}

		internal static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

		internal static string Literal(string value) => "N'" + value.Replace("'", "''") + "'";
	}

	public class DatabaseCollection : IEnumerable<Database>
	{
		readonly Server server;
		internal DatabaseCollection(Server server) { this.server = server; }

		List<Database> Load()
		{
			var list = new List<Database>();
			foreach (DataRow row in server.ConnectionContext.ExecuteWithResults("SELECT name FROM sys.databases ORDER BY name").Tables[0].Rows)
				list.Add(new Database(server, (string)row[0]));
			return list;
		}

		public Database this[string name] => Load().Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));

		public bool Contains(string name) => this[name] != null;

		public IEnumerator<Database> GetEnumerator() => Load().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class Database
	{
		readonly Server server;

		public Database(Server server, string name)
		{
			this.server = server;
			Name = name;
			FileGroups = new FileGroupCollection();
			LogFiles = new List<LogFile>();
		}

		public string Name { get; }
		public RecoveryModel? RecoveryModel { get; set; }
		public bool? AutoClose { get; set; }
		public FileGroupCollection FileGroups { get; }
		public List<LogFile> LogFiles { get; }

		/// <summary>Ordner der primären Datendatei.</summary>
		public string PrimaryFilePath
		{
			get
			{
				string file = server.ConnectionContext.ExecuteScalar("SELECT physical_name FROM sys.master_files WHERE database_id = DB_ID(" + Server.Literal(Name) + ") AND file_id = 1") as string;
				return file == null ? null : Path.GetDirectoryName(file);
			}
		}

		/// <summary>CREATE DATABASE mit den angegebenen Dateien, danach die gesetzten Optionen.</summary>
		public void Create()
		{
			var sql = new StringBuilder("CREATE DATABASE " + Server.Quote(Name));
			var files = new List<string>();
			foreach (FileGroup fg in FileGroups)
				foreach (DataFile f in fg.Files)
					files.Add(FileSpec(f));
			if (files.Count > 0)
				sql.Append(" ON PRIMARY ").Append(string.Join(", ", files));
			if (LogFiles.Count > 0)
				sql.Append(" LOG ON ").Append(string.Join(", ", LogFiles.ConvertAll(FileSpec)));
			server.ConnectionContext.ExecuteNonQuery(sql.ToString());

			if (RecoveryModel.HasValue)
				Alter("RECOVERY " + RecoveryModel.Value.ToString().ToUpperInvariant());
			if (AutoClose.HasValue)
				Alter("AUTO_CLOSE " + (AutoClose.Value ? "ON" : "OFF"));
		}

		/// <summary>Die Eigenschaften werden bei jedem Lesen vom Server geholt; es gibt nichts zwischenzuspeichern.</summary>
		public void Refresh() { }

		public void SetOnline() => Alter("ONLINE");

		public DataSet ExecuteWithResults(string sql) => server.ConnectionContext.InDatabase(Name, () => server.ConnectionContext.ExecuteWithResults(sql));

		public void ExecuteNonQuery(string sql) => server.ConnectionContext.InDatabase(Name, () => { server.ConnectionContext.ExecuteNonQuery(sql); return 0; });

		void Alter(string option) => server.ConnectionContext.ExecuteNonQuery("ALTER DATABASE " + Server.Quote(Name) + " SET " + option);

		static string FileSpec(DatabaseFile f) => string.Format(CultureInfo.InvariantCulture, "(NAME = {0}, FILENAME = {1}, SIZE = {2}KB, FILEGROWTH = {3}{4})",
			Server.Literal(f.Name), Server.Literal(f.FileName), f.Size, f.Growth, f.GrowthType == FileGrowthType.Percent ? "%" : "KB");
	}

	public class FileGroupCollection : List<FileGroup>
	{
		public FileGroup this[string name] => Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
	}

	public class FileGroup
	{
		public FileGroup(Database parent, string name) { Name = name; }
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
		public FileGrowthType GrowthType { get; set; }
		public double Growth { get; set; }
	}

	public class DataFile : DatabaseFile
	{
		public DataFile(FileGroup fileGroup, string name, string fileName) : base(name, fileName) { }
	}

	public class LogFile : DatabaseFile
	{
		public LogFile(Database database, string name, string fileName) : base(name, fileName) { }
	}

	public static class SmoApplication
	{
		/// <summary>SMO sucht Server per SQL-Browser-Rundruf (UDP 1434) im Netz; hier reicht das Netz nicht über diesen
		/// Rechner hinaus, die Tabelle bleibt leer. TzSQLManager nimmt die registrierten Instanzen selbst dazu.</summary>
		public static DataTable EnumAvailableSqlServers()
		{
			var dt = new DataTable("SqlServers");
			foreach (string column in new[] { "Name", "Server", "Instance", "Version" })
				dt.Columns.Add(column, typeof(string));
			dt.Columns.Add("IsClustered", typeof(bool));
			dt.Columns.Add("IsLocal", typeof(bool));
			return dt;
		}
	}
}
