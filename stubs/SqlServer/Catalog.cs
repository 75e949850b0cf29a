// Stand-in für Microsoft SQL Server: Datenbankdateien, Systemsichten (sysdatabases, sysprocesses, sys.master_files,
// INFORMATION_SCHEMA ...), CREATE/DROP DATABASE, BACKUP/RESTORE DATABASE (Kopie der Datenbankdatei), RESTORE FILELISTONLY, DBCC, sp_spaceused.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Catalog
{
	public static string Version => $"Microsoft SQL Server stand-in 15.0.2000.5 (SQLite {SQLitePCL.raw.sqlite3_libversion().utf8_to_string()}) on {Environment.OSVersion}";

	public static SqliteConnection OpenFile(string file)
	{
		var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString());
		c.Open();
		using var cmd = c.CreateCommand();
		cmd.CommandText = "PRAGMA journal_mode = WAL; PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 30000;";
		cmd.ExecuteNonQuery();
		return c;
	}

	public static void CreateFile(string file)
	{
		using var c = OpenFile(file);
		using var cmd = c.CreateCommand();
		cmd.CommandText = "PRAGMA user_version = 1";
		cmd.ExecuteNonQuery();
	}

	/// <summary>.NET-Wert → Wert, wie ihn die SQLite-Datei speichert.</summary>
	public static object ToSqlite(object v) => v switch
	{
		null or DBNull => null,
		bool b => b ? 1L : 0L,
		int or short or byte or long or uint or ushort or sbyte => Convert.ToInt64(v),
		float or double => Convert.ToDouble(v),
		decimal d => d == Math.Floor(d) && Math.Abs(d) < long.MaxValue ? (object)(long)d : (double)d,
		DateTime dt => dt.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture),
		DateTimeOffset dto => dto.DateTime.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture),
		TimeSpan ts => ts.ToString("c", CultureInfo.InvariantCulture),
		Guid g => g.ToString().ToUpperInvariant(),
		byte[] or string => v,
		_ => Convert.ToString(v, CultureInfo.InvariantCulture)
	};

	public static bool TableExists(SqliteConnection c, string name)
	{
		using var cmd = c.CreateCommand();
		cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = $n COLLATE NOCASE";
		cmd.Parameters.AddWithValue("$n", name);
		return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
	}

	#region Systemsichten
	/// <summary>Füllt die genannten Systemsichten als TEMP-Tabellen mit dem aktuellen Stand.</summary>
	public static void FillViews(Engine e, Server server, HashSet<string> views)
	{
		foreach (var v in views)
		{
			string def = v.ToLowerInvariant() switch
			{
				"sysdatabases" => "name TEXT COLLATE NOCASE, dbid INTEGER, filename TEXT, crdate TEXT, status INTEGER",
				"sys_databases" => "name TEXT COLLATE NOCASE, database_id INTEGER, state_desc TEXT, create_date TEXT, state INTEGER",
				"sysprocesses" => "spid INTEGER, dbid INTEGER, hostname TEXT COLLATE NOCASE, program_name TEXT COLLATE NOCASE, loginame TEXT COLLATE NOCASE, status TEXT, login_time TEXT, cmd TEXT",
				"sys_master_files" => "database_id INTEGER, file_id INTEGER, name TEXT COLLATE NOCASE, physical_name TEXT, type INTEGER, type_desc TEXT, size INTEGER",
				"sysfiles" => "fileid INTEGER, name TEXT COLLATE NOCASE, filename TEXT, size INTEGER",
				"information_schema_tables" => "TABLE_CATALOG TEXT, TABLE_SCHEMA TEXT, TABLE_NAME TEXT COLLATE NOCASE, TABLE_TYPE TEXT",
				"sys_objects" => "name TEXT COLLATE NOCASE, object_id INTEGER, type TEXT, type_desc TEXT, schema_id INTEGER DEFAULT 1",
				"sys_schemas" => "schema_id INTEGER, name TEXT COLLATE NOCASE",
				"sys_indexes" => "object_id INTEGER, index_id INTEGER, name TEXT COLLATE NOCASE, type_desc TEXT",
				"sys_partitions" => "object_id INTEGER, index_id INTEGER, partition_number INTEGER",
				"sys_dm_os_volume_stats" => "database_id INTEGER, file_id INTEGER, volume_mount_point TEXT, total_bytes INTEGER, available_bytes INTEGER",
				"sys_dm_db_index_physical_stats" => "database_id INTEGER, object_id INTEGER, index_id INTEGER, partition_number INTEGER, avg_fragmentation_in_percent FLOAT, page_count INTEGER",
				_ => null
			};
			if (def == null) continue;
			e.Sql($"DROP TABLE IF EXISTS temp.\"{v}\"");
			e.Sql($"CREATE TEMP TABLE \"{v}\" ({def})");
			string ins = $"INSERT INTO temp.\"{v}\" VALUES ";
			switch (v.ToLowerInvariant())
			{
				case "sysdatabases": case "sys_databases":
					foreach (var d in server.Databases())
					{
						string created = File.GetCreationTime(d.File).ToString(SqlType.DateFormat, CultureInfo.InvariantCulture);
						if (v.Equals("sysdatabases", StringComparison.OrdinalIgnoreCase)) e.Sql(ins + "($a, $b, $c, $d, 0)", ("$a", d.Name), ("$b", (long)d.Id), ("$c", d.File), ("$d", created));
						else e.Sql(ins + "($a, $b, 'ONLINE', $d, 0)", ("$a", d.Name), ("$b", (long)d.Id), ("$d", created));
					}
					break;
				case "sysprocesses":
				{
					var dbs = server.Databases();
					foreach (var s in server.Live())
					{
						if (s.Engine == null) continue;
						long dbid = dbs.FirstOrDefault(d => d.Name.Equals(s.Engine.Database, StringComparison.OrdinalIgnoreCase)).Id;
						e.Sql(ins + "($a, $b, $c, $d, $e, $f, $g, 'AWAITING COMMAND')", ("$a", (long)s.Spid), ("$b", dbid), ("$c", s.HostName), ("$d", s.AppName), ("$e", s.LoginName),
							("$f", s.Spid == e.Spid ? "runnable" : "sleeping"), ("$g", s.LoginTime.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture)));
					}
					break;
				}
				case "sys_master_files": case "sysfiles":
					foreach (var d in server.Databases())
					{
						if (v.Equals("sysfiles", StringComparison.OrdinalIgnoreCase) && !d.Name.Equals(e.Database, StringComparison.OrdinalIgnoreCase)) continue;
						long pages = File.Exists(d.File) ? (new FileInfo(d.File).Length + 8191) / 8192 : 0;
						string wal = d.File + "-wal";
						long logPages = File.Exists(wal) ? (new FileInfo(wal).Length + 8191) / 8192 : 0;
						if (v.Equals("sysfiles", StringComparison.OrdinalIgnoreCase))
						{
							e.Sql(ins + "(1, $a, $b, $c)", ("$a", d.Name), ("$b", d.File), ("$c", pages));
							e.Sql(ins + "(2, $a, $b, $c)", ("$a", d.Name + "_log"), ("$b", wal), ("$c", logPages));
						}
						else
						{
							e.Sql(ins + "($i, 1, $a, $b, 0, 'ROWS', $c)", ("$i", (long)d.Id), ("$a", d.Name), ("$b", d.File), ("$c", pages));
							e.Sql(ins + "($i, 2, $a, $b, 1, 'LOG', $c)", ("$i", (long)d.Id), ("$a", d.Name + "_log"), ("$b", wal), ("$c", logPages));
						}
					}
					break;
				case "information_schema_tables":
					e.Sql(ins.Replace("VALUES ", "") + "SELECT $db, 'dbo', name, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'", ("$db", e.Database));
					break;
				case "sys_objects":
					e.Sql(ins.Replace("VALUES ", "(name, object_id, type, type_desc) ") + "SELECT name, rowid, CASE type WHEN 'view' THEN 'V' WHEN 'index' THEN 'IX' WHEN 'trigger' THEN 'TR' ELSE 'U' END, " +
						"CASE type WHEN 'view' THEN 'VIEW' WHEN 'index' THEN 'INDEX' WHEN 'trigger' THEN 'SQL_TRIGGER' ELSE 'USER_TABLE' END FROM sqlite_master WHERE name NOT LIKE 'sqlite%'");
					break;
				case "sys_dm_os_volume_stats":
					foreach (var d in server.Databases())
						foreach (var (fileId, path) in new[] { (1L, d.File), (2L, d.File + "-wal") })
						{
							var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)) ?? "/");
							var mount = DriveInfo.GetDrives().Where(x => Path.GetFullPath(path).StartsWith(x.RootDirectory.FullName)).OrderByDescending(x => x.RootDirectory.FullName.Length).FirstOrDefault() ?? drive;
							e.Sql(ins + "($i, $f, $m, $t, $a)", ("$i", (long)d.Id), ("$f", fileId), ("$m", mount.RootDirectory.FullName), ("$t", mount.TotalSize), ("$a", mount.AvailableFreeSpace));
						}
					break;
				case "sys_schemas":
					e.Sql(ins + "(1, 'dbo')");
					break;
				case "sys_indexes": case "sys_partitions":
					e.Sql(ins.Replace("VALUES ", "") + "SELECT t.rowid, i.rowid, " + (v.Equals("sys_indexes", StringComparison.OrdinalIgnoreCase) ? "i.name, 'NONCLUSTERED'" : "1") +
						" FROM sqlite_master i JOIN sqlite_master t ON t.name = i.tbl_name AND t.type = 'table' WHERE i.type = 'index'");
					break;
				case "sys_dm_db_index_physical_stats":
				{
					// Fragmentierung: Anteil der freien, verstreuten Seiten der Datei (SQLite führt keine je Index)
					long pages = Convert.ToInt64(e.Query("PRAGMA page_count", null, out _).Rows[0][0]);
					long free = Convert.ToInt64(e.Query("PRAGMA freelist_count", null, out _).Rows[0][0]);
					e.Sql(ins.Replace("VALUES ", "") + "SELECT DB_ID(), t.rowid, i.rowid, 1, $f, $p FROM sqlite_master i JOIN sqlite_master t ON t.name = i.tbl_name AND t.type = 'table' WHERE i.type = 'index'",
						("$f", pages == 0 ? 0.0 : 100.0 * free / pages), ("$p", pages));
					break;
				}
			}
		}
	}

	/// <summary>OBJECT_ID('name'), auch 'tempdb..#x' und '[db].[dbo].[table]'.</summary>
	public static long? ObjectId(Engine e, Server server, string name)
	{
		if (name == null) return null;
		var parts = Parser.Tokenize(name).Where(t => t.IsName).Select(t => t.Name).ToList();
		if (parts.Count == 0) return null;
		string obj = parts[^1];
		string db = name.Contains("..") || parts.Count >= 3 ? parts[0] : null;
		SqliteConnection c = e.Conn;
		bool own = false;
		string master = "sqlite_master";
		if (obj.StartsWith('#')) master = "sqlite_temp_master";
		else if (db != null && !db.Equals(e.Database, StringComparison.OrdinalIgnoreCase))
		{
			var file = server.DbFile(db);
			if (file == null) return null;
			c = OpenFile(file);
			own = true;
		}
		try
		{
			using var cmd = c.CreateCommand();
			cmd.CommandText = $"SELECT rowid FROM {master} WHERE name = $n COLLATE NOCASE AND type IN ('table', 'view', 'index')";
			cmd.Parameters.AddWithValue("$n", obj);
			var r = cmd.ExecuteScalar();
			return r == null ? null : (master == "sqlite_temp_master" ? -Convert.ToInt64(r) : Convert.ToInt64(r));
		}
		finally { if (own) c.Dispose(); }
	}

	public static long? IdentCurrent(Engine e, string table)
	{
		if (!TableExists(e.Conn, "sqlite_sequence")) return null;
		using var cmd = e.Conn.CreateCommand();
		cmd.CommandText = "SELECT seq FROM main.sqlite_sequence WHERE name = $n COLLATE NOCASE";
		cmd.Parameters.AddWithValue("$n", table);
		return cmd.ExecuteScalar() is long l ? l : null;
	}

	public static object ServerProperty(string p, Session s) => p?.ToLowerInvariant() switch
	{
		"productversion" => "15.0.2000.5",
		"productlevel" => "RTM",
		"edition" => "Express Edition (64-bit)",
		"engineedition" => 4L,
		"servername" or "machinename" => Environment.MachineName,
		"instancename" => null,
		"collation" => "SQL_Latin1_General_CP1_CI_AS",
		"processid" => (long)Environment.ProcessId,
		"isintegratedsecurityonly" => 0L,
		// Standardordner der Sicherungen (SMO Server.BackupDirectory): DATA/backup, wie MapPath einen Windows-Pfad ablegt
		"instancedefaultbackuppath" => Path.Combine(s.Server.DataDir, "backup"),
		_ => null
	};
	#endregion

	#region Verwaltung
	public static void Kill(Server server, int spid)
	{
		var s = server.Live().FirstOrDefault(x => x.Spid == spid) ?? throw new SqlError(6106, $"Process ID {spid} is not an active process ID.");
		lock (server.Sessions) server.Sessions.Remove(s);
		s.Kill();
	}

	/// <summary>CREATE/DROP/ALTER DATABASE, BACKUP/RESTORE DATABASE ... TO/FROM DISK, DBCC.</summary>
	public static void Admin(Engine e, Server server, Session session, List<Tok> t)
	{
		string f = t[0].Text.ToUpperInvariant();
		string Arg(int i) => t[i].Kind == TK.Var ? Convert.ToString(e.VarValue(t[i].Text)) : t[i].Kind == TK.Str ? t[i].Text.Substring(1, t[i].Text.Length - 2).Replace("''", "'") : t[i].Name;
		string Disk()
		{
			int d = t.FindIndex(x => x.Is("DISK"));
			if (d < 0 || d + 2 >= t.Count) throw new SqlError(102, "Incorrect syntax: DISK = 'file' expected (only backups to disk are supported).", 15);
			return MapPath(server, Arg(d + 2));
		}
		if (f == "DBCC")
		{
			string what = t[1].Text.ToUpperInvariant();
			var args = t.Count > 2 && t[2].IsSym("(") ? Translator.Split(t, 3, Translator.Match(t, 2)) : new List<List<Tok>>();
			if (what == "SHRINKDATABASE")
			{
				if (e.TranCount > 0) throw new SqlError(3023, "DBCC SHRINKDATABASE cannot run inside a user transaction.");
				e.Sql("PRAGMA wal_checkpoint(TRUNCATE)");
				e.Sql("VACUUM");
				return;
			}
			if (what == "CHECKIDENT")
			{
				string table = args.Count > 0 ? (args[0][0].Kind == TK.Str ? Arg(t.IndexOf(args[0][0])) : args[0][^1].Name) : throw new SqlError(102, "DBCC CHECKIDENT needs a table name.", 15);
				table = Parser.Tokenize(table).Where(x => x.IsName).Select(x => x.Name).Last();
				if (!TableExists(e.Conn, table)) throw new SqlError(2501, $"Cannot find a table or object with the name \"{table}\". Check the system catalog.");
				long? current = IdentCurrent(e, table);
				if (args.Count > 1 && args[1][0].Is("RESEED"))
				{
					long seed = args.Count > 2 ? Convert.ToInt64(e.EvalPublic(args[2])) : Convert.ToInt64(e.Query($"SELECT IFNULL(MAX(rowid), 0) FROM \"{table}\"", null, out _).Rows[0][0]);
					e.Sql("DELETE FROM main.sqlite_sequence WHERE name = $n COLLATE NOCASE", ("$n", table));
					e.Sql("INSERT INTO main.sqlite_sequence (name, seq) VALUES ($n, $s)", ("$n", table), ("$s", seed));
					session.Info(2560, $"Checking identity information: current identity value '{current?.ToString() ?? "NULL"}', current column value '{seed}'.");
				}
				else session.Info(2560, $"Checking identity information: current identity value '{current?.ToString() ?? "NULL"}'.");
				session.Info(2528, "DBCC execution completed. If DBCC printed error messages, contact your system administrator.");
				return;
			}
			throw new SqlError(2526, $"Incorrect DBCC statement. Check the documentation for the correct DBCC syntax and options. ({what})");
		}
		if (f == "RESTORE" && t[1].Is("FILELISTONLY"))
		{
			// eine Sicherung ist eine SQLite-Datei; ihre Daten- und Protokolldatei heissen nach der Sicherung
			string bak = Disk();
			if (!File.Exists(bak)) throw new SqlError(3201, $"Cannot open backup device '{bak}'. Operating system error 2(The system cannot find the file specified.).");
			session.Result(e.Query("SELECT $n AS LogicalName, $p AS PhysicalName, 'D' AS Type UNION ALL SELECT $n || '_log', $p, 'L'", null, out _,
				("$n", Path.GetFileNameWithoutExtension(bak)), ("$p", bak)));
			return;
		}
		string name = t.Count > 2 ? Arg(2) : "";
		string file = server.DbFile(name);
		switch (f + " " + t[1].Text.ToUpperInvariant())
		{
			case "CREATE DATABASE":
				if (file != null) throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
				CreateFile(Path.Combine(server.DataDir, name + ".mdf"));
				server.Databases();
				return;
			case "DROP DATABASE":
				if (file == null) throw new SqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
				if (name.Equals(e.Database, StringComparison.OrdinalIgnoreCase) || server.Live().Any(s => s != session && s.Engine?.Database.Equals(name, StringComparison.OrdinalIgnoreCase) == true))
					throw new SqlError(3702, $"Cannot drop database \"{name}\" because it is currently in use.");
				foreach (var x in new[] { file, file + "-wal", file + "-shm" }) if (File.Exists(x)) File.Delete(x);
				server.Databases();
				return;
			case "ALTER DATABASE":
				// SET RECOVERY/SINGLE_USER/MULTI_USER/RESTRICTED_USER ...: ohne Bedeutung für eine SQLite-Datei
				if (file == null && !name.Equals("CURRENT", StringComparison.OrdinalIgnoreCase)) throw new SqlError(5011, $"User does not have permission to alter database '{name}', the database does not exist, or the database is not in a state that allows access checks.");
				return;
			case "BACKUP DATABASE":
			{
				if (file == null) throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
				string dest = Disk();
				Directory.CreateDirectory(Path.GetDirectoryName(dest));
				bool init = t.Any(x => x.Is("INIT") || x.Is("FORMAT"));
				if (File.Exists(dest) && !init && t[0].Is("BACKUP") && t.Any(x => x.Is("NOINIT"))) throw new SqlError(3201, $"Cannot open backup device '{dest}'. The backup set would be appended; only INIT is supported.");
				if (File.Exists(dest)) File.Delete(dest);
				using (var src = OpenFile(file))
				using (var dst = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dest, Pooling = false }.ToString()))
				{
					dst.Open();
					src.BackupDatabase(dst);
					// die Sicherung ist eine einzige Datei (ohne -wal)
					using var cmd = dst.CreateCommand();
					cmd.CommandText = "PRAGMA journal_mode = DELETE";
					cmd.ExecuteNonQuery();
				}
				long pages = new FileInfo(dest).Length / 8192;
				session.Info(4035, $"Processed {pages} pages for database '{name}', file '{name}' on file 1.");
				session.Info(3014, $"BACKUP DATABASE successfully processed {pages} pages.");
				return;
			}
			case "RESTORE DATABASE":
			{
				string src = Disk();
				if (!File.Exists(src)) throw new SqlError(3201, $"Cannot open backup device '{src}'. Operating system error 2(The system cannot find the file specified.).");
				if (file != null && !t.Any(x => x.Is("REPLACE")) && server.Live().Any(s => s != session && s.Engine?.Database.Equals(name, StringComparison.OrdinalIgnoreCase) == true))
					throw new SqlError(3101, "Exclusive access could not be obtained because the database is in use.");
				if (name.Equals(e.Database, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3102, $"RESTORE cannot process database '{name}' because it is in use by this session.");
				file ??= Path.Combine(server.DataDir, name + ".mdf");
				using (var from = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = src, Pooling = false, Mode = SqliteOpenMode.ReadOnly }.ToString()))
				using (var to = OpenFile(file))
				{
					from.Open();
					from.BackupDatabase(to);
				}
				server.Databases();
				long pages = new FileInfo(file).Length / 8192;
				session.Info(3014, $"RESTORE DATABASE successfully processed {pages} pages.");
				return;
			}
		}
		throw new SqlError(102, $"Incorrect syntax near '{t[1].Text}'. (This form is not supported by the SQL Server stand-in.)", 15);
	}

	/// <summary>Pfad des Servers: ein Unix-Pfad gilt wie er ist; ein Windows-Pfad (C:\\..., \\\\host\\...) oder ein relativer liegt unter DATA/backup.</summary>
	public static string MapPath(Server server, string path) =>
		Path.IsPathRooted(path) && !path.Contains('\\') ? path
		: Path.Combine(server.DataDir, "backup", string.Join('/', path.Replace(':', '/').Split('\\', '/').Where(p => p.Length > 0)));

	/// <summary>xp_dirtree, xp_fileexist, xp_create_subdir: Dateisystem des Servers.</summary>
	public static bool ExtendedProc(Engine e, Session session, string proc, List<object> args, List<string> outVars)
	{
		switch (proc.ToLowerInvariant())
		{
			case "xp_create_subdir":
				Directory.CreateDirectory(MapPath(e.Server, Convert.ToString(args[0])));
				return true;
			case "xp_fileexist":
			{
				string path = MapPath(e.Server, Convert.ToString(args[0]));
				bool file = File.Exists(path), dir = Directory.Exists(path), parent = Directory.Exists(Path.GetDirectoryName(path) ?? "/");
				if (outVars.Count > 0) { e.SetVar(outVars[0], file ? 1L : 0L); return true; }
				var rs = new ResultSet();
				foreach (var n in new[] { "File Exists", "File is a Directory", "Parent Directory Exists" }) rs.Columns.Add(new Column { Name = n, Type = new SqlType(SqlType.K.TinyInt) });
				rs.Rows.Add(new object[] { (byte)(file ? 1 : 0), (byte)(dir ? 1 : 0), (byte)(parent ? 1 : 0) });
				session.Result(rs);
				return true;
			}
			case "xp_dirtree":
			{
				string root = MapPath(e.Server, Convert.ToString(args[0]));
				int maxDepth = args.Count > 1 ? Convert.ToInt32(args[1]) : 0;
				bool files = args.Count > 2 && Convert.ToInt32(args[2]) != 0;
				var rs = new ResultSet();
				rs.Columns.Add(new Column { Name = "subdirectory", Type = new SqlType(SqlType.K.NVarChar) });
				rs.Columns.Add(new Column { Name = "depth", Type = new SqlType(SqlType.K.Int) });
				if (files) rs.Columns.Add(new Column { Name = "file", Type = new SqlType(SqlType.K.Int) });
				void Walk(string dir, int depth)
				{
					if (!Directory.Exists(dir) || (maxDepth > 0 && depth > maxDepth)) return;
					foreach (var d in Directory.GetDirectories(dir).OrderBy(x => x))
					{
						rs.Rows.Add(files ? new object[] { Path.GetFileName(d), depth, 0 } : new object[] { Path.GetFileName(d), depth });
						Walk(d, depth + 1);
					}
					if (files) foreach (var f in Directory.GetFiles(dir).OrderBy(x => x)) rs.Rows.Add(new object[] { Path.GetFileName(f), depth, 1 });
				}
				Walk(root, 1);
				session.Result(rs);
				return true;
			}
		}
		return false;
	}

	/// <summary>sp_spaceused: Grösse der Datenbankdatei und ihre Belegung (aus SQLite page_count/freelist_count).</summary>
	public static void SpaceUsed(Engine e, Session session)
	{
		long pageSize = Convert.ToInt64(e.Query("PRAGMA page_size", null, out _).Rows[0][0]);
		long pages = Convert.ToInt64(e.Query("PRAGMA page_count", null, out _).Rows[0][0]);
		long free = Convert.ToInt64(e.Query("PRAGMA freelist_count", null, out _).Rows[0][0]);
		string Mb(long bytes) => (bytes / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB";
		string Kb(long bytes) => (bytes / 1024).ToString(CultureInfo.InvariantCulture) + " KB";
		var a = new ResultSet();
		foreach (var n in new[] { "database_name", "database_size", "unallocated space" }) a.Columns.Add(new Column { Name = n, Type = new SqlType(SqlType.K.NVarChar) });
		a.Rows.Add(new object[] { e.Database, Mb(pages * pageSize), Mb(free * pageSize) });
		session.Result(a);
		session.Done(0xFF, 0, 0xC1, 1);
		var b = new ResultSet();
		foreach (var n in new[] { "reserved", "data", "index_size", "unused" }) b.Columns.Add(new Column { Name = n, Type = new SqlType(SqlType.K.NVarChar) });
		b.Rows.Add(new object[] { Kb(pages * pageSize), Kb((pages - free) * pageSize), "0 KB", Kb(free * pageSize) });
		session.Result(b);
	}
	#endregion
}
