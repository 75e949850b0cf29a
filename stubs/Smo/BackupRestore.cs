// Stand-in für SQL Server Management Objects (SMO), Microsoft.SqlServer.Management.Smo: Backup und Restore, nur die
// Mitglieder, die 014 TzSQLManager ruft. Sie schicken BACKUP DATABASE / RESTORE FILELISTONLY / RESTORE DATABASE
// über System.Data.SqlClient (ServerConnection).
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo
{
	public enum DeviceType { File = 2 }

	public enum BackupActionType { Database = 0 }

	public enum RestoreActionType { Database = 0 }

	/// <summary>Gilt nur für Protokollsicherungen (BACKUP LOG), die TzSQLManager nicht macht.</summary>
	public enum BackupTruncateLogType { Truncate = 2 }

	public class BackupDeviceItem
	{
		public BackupDeviceItem(string name, DeviceType deviceType) { Name = name; DeviceType = deviceType; }
		public string Name { get; }
		public DeviceType DeviceType { get; }

		internal static string ToSql(List<BackupDeviceItem> devices) =>
			string.Join(", ", devices.Select(d => "DISK = " + Server.Literal(d.Name)));
	}

	public class RelocateFile
	{
		public RelocateFile(string logicalFileName, string physicalFileName) { LogicalFileName = logicalFileName; PhysicalFileName = physicalFileName; }
		public string LogicalFileName { get; }
		public string PhysicalFileName { get; }
	}

	public class Backup
	{
		public BackupActionType Action { get; set; }
		public string Database { get; set; }
		public List<BackupDeviceItem> Devices { get; } = new List<BackupDeviceItem>();
		public bool Initialize { get; set; }
		public bool Checksum { get; set; }
		public bool ContinueAfterError { get; set; }
		public bool Incremental { get; set; }
		public BackupTruncateLogType LogTruncation { get; set; } = BackupTruncateLogType.Truncate;

		public void SqlBackup(Server server)
		{
			var with = new List<string> { Initialize ? "INIT" : "NOINIT" };
			if (Incremental) with.Add("DIFFERENTIAL");
			if (Checksum) with.Add("CHECKSUM");
			if (ContinueAfterError) with.Add("CONTINUE_AFTER_ERROR");
			server.ConnectionContext.ExecuteNonQuery("BACKUP DATABASE " + Server.Quote(Database)
				+ " TO " + BackupDeviceItem.ToSql(Devices) + " WITH " + string.Join(", ", with));
		}
	}

	public class Restore
	{
		public string Database { get; set; }
		public RestoreActionType Action { get; set; }
		public List<BackupDeviceItem> Devices { get; } = new List<BackupDeviceItem>();
		public List<RelocateFile> RelocateFiles { get; } = new List<RelocateFile>();
		public bool ReplaceDatabase { get; set; }

		/// <summary>Die Dateien in der Sicherung (LogicalName, PhysicalName, Type, ...), eine Zeile je Datei.</summary>
		public DataTable ReadFileList(Server server) =>
			server.ConnectionContext.ExecuteWithResults("RESTORE FILELISTONLY FROM " + BackupDeviceItem.ToSql(Devices)).Tables[0];

		public void SqlRestore(Server server)
		{
			var with = RelocateFiles.Select(f => "MOVE " + Server.Literal(f.LogicalFileName) + " TO " + Server.Literal(f.PhysicalFileName)).ToList();
			if (ReplaceDatabase) with.Add("REPLACE");
			server.ConnectionContext.ExecuteNonQuery("RESTORE DATABASE " + Server.Quote(Database)
				+ " FROM " + BackupDeviceItem.ToSql(Devices) + (with.Count > 0 ? " WITH " + string.Join(", ", with) : ""));
		}
	}
}
