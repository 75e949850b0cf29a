// Stand-in für Microsoft SQL Server (der Server von Obbenix, 009/030 TzDBManager, 014 TzSQLManager, MasterDB, EF).
// Hört auf 127.0.0.1 (Port aus der Befehlszeile, 1433 als Vorgabe) und spricht den Teil von TDS 7.x, den
// System.Data.SqlClient (Mono, .NET Framework) benutzt: Prelogin ohne Verschlüsselung, Login, SQL-Batches,
// RPC sp_executesql mit typisierten Parametern, Transaktionen, Resultsets, Zeilenzahlen, Fehler-Token.
// Jede SQL-Server-Datenbank ist eine SQLite-Datei <Name>.mdf im Datenordner; das T-SQL wird übersetzt (Translator.cs).
// Start: dotnet stubs/SqlServer/bin/Debug/SqlServer.dll [--port 1433] [--data DIR]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
	static int Main(string[] args)
	{
		int port = 1433;
		string data = Path.Combine(Environment.CurrentDirectory, "sqldata");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (int.TryParse(args[i], out int p)) port = p;
			else { Console.Error.WriteLine("usage: SqlServer [--port N] [--data DIR]"); return 2; }
		}
		var server = new Server(Path.GetFullPath(data));
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, data in {server.DataDir}");
		while (true)
		{
			var client = listener.AcceptTcpClient();
			var session = new Session(server, client);
			new Thread(session.Run) { IsBackground = true }.Start();
		}
	}
}

/// <summary>Gemeinsamer Zustand: Datenordner, Datenbanken, laufende Sitzungen.</summary>
sealed class Server
{
	public readonly string DataDir;
	public readonly List<Session> Sessions = new();
	int nextSpid = 51;
	static readonly string[] SystemDbs = { "master", "tempdb", "model", "msdb" };

	public Server(string dataDir)
	{
		DataDir = dataDir;
		Directory.CreateDirectory(dataDir);
		foreach (var db in SystemDbs)
			if (DbFile(db) == null) Catalog.CreateFile(Path.Combine(dataDir, db + ".mdf"));
	}

	public int NewSpid() { lock (this) return nextSpid++; }

	/// <summary>Datei einer Datenbank (Name ohne Rücksicht auf Gross/Klein) oder null.</summary>
	public string DbFile(string name)
	{
		foreach (var f in Directory.GetFiles(DataDir, "*.mdf"))
			if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return f;
		return null;
	}

	/// <summary>Alle Datenbanken mit ihrer dbid: die Systemdatenbanken 1-4, dann die übrigen in der Reihenfolge ihrer Erstellung
	/// (Liste databases.txt im Datenordner).</summary>
	public List<(int Id, string Name, string File)> Databases()
	{
		lock (this)
		{
			string listFile = Path.Combine(DataDir, "databases.txt");
			var names = File.Exists(listFile) ? File.ReadAllLines(listFile).Where(l => l.Length > 0).ToList() : new List<string>();
			var files = Directory.GetFiles(DataDir, "*.mdf").Select(Path.GetFileNameWithoutExtension).ToList();
			names.RemoveAll(n => !files.Contains(n, StringComparer.OrdinalIgnoreCase));
			foreach (var f in files.OrderBy(f => f))
				if (!names.Contains(f, StringComparer.OrdinalIgnoreCase)) names.Add(f);
			foreach (var s in SystemDbs) names.RemoveAll(n => n.Equals(s, StringComparison.OrdinalIgnoreCase));
			names.InsertRange(0, SystemDbs);
			File.WriteAllLines(listFile, names);
			return names.Select((n, i) => (i + 1, n, Path.Combine(DataDir, n + ".mdf"))).ToList();
		}
	}

	public Session[] Live() { lock (Sessions) return Sessions.ToArray(); }
}
