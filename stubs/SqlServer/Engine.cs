// Stand-in für Microsoft SQL Server: führt die Anweisungen einer Sitzung auf der SQLite-Datei der aktuellen Datenbank aus
// (Variablen, IF/WHILE, Transaktionen, USE, EXEC, sp_executesql) und schreibt Resultsets, Zeilenzahlen und Fehler.
using System.Globalization;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

sealed partial class Engine : IDisposable
{
	readonly Server server;
	readonly Session session;
	public SqliteConnection Conn;
	public string Database;
	Dictionary<string, object> vars = new(StringComparer.OrdinalIgnoreCase);
	bool nocount;
	public int TranCount;
	long txDescriptor;
	public int LastError;
	public long LastRowCount;
	bool returned;

	public Engine(Server server, Session session, string database)
	{
		this.server = server;
		this.session = session;
		Open(database);
	}

	void Open(string database)
	{
		var file = server.DbFile(database) ?? throw new SqlError(911, $"Database '{database}' does not exist. Make sure that the name is entered correctly.");
		Conn?.Dispose();
		Conn = Catalog.OpenFile(file);
		Database = Path.GetFileNameWithoutExtension(file);
		Functions.Register(this, server, session);
	}

	public void Dispose() => Conn?.Dispose();

	/// <summary>sp_reset_connection: offene Transaktion zurück, Datenbank der Anmeldung, Optionen zurück.</summary>
	public void Reset(bool keepTransaction)
	{
		if (!keepTransaction && TranCount > 0) { Sql("ROLLBACK"); TranCount = 0; }
		if (!Database.Equals(session.LoginDb, StringComparison.OrdinalIgnoreCase) && TranCount == 0) Open(session.LoginDb);
		nocount = false;
	}

	#region Transaktionen
	public void Begin(string name)
	{
		if (TranCount == 0) { Sql("BEGIN IMMEDIATE"); txDescriptor = DateTime.UtcNow.Ticks ^ ((long)session.Spid << 48); session.EnvChangeTx(8, txDescriptor); }
		TranCount++;
	}

	public void Commit()
	{
		if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		if (--TranCount == 0) { Sql("COMMIT"); session.EnvChangeTx(9, txDescriptor); }
	}

	public void Rollback(string savepoint)
	{
		if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		if (!string.IsNullOrEmpty(savepoint) && savepoints.Contains(savepoint)) { Sql($"ROLLBACK TO \"{savepoint}\""); return; }
		Sql("ROLLBACK");
		TranCount = 0;
		savepoints.Clear();
		session.EnvChangeTx(10, txDescriptor);
	}

	readonly HashSet<string> savepoints = new(StringComparer.OrdinalIgnoreCase);

	public void Save(string name)
	{
		if (TranCount == 0) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
		Sql($"SAVEPOINT \"{name}\"");
		savepoints.Add(name);
	}
	#endregion

	#region Batch und RPC
	/// <summary>Führt einen Batch aus; Fehler enden den Batch mit einem ERROR-Token (die Transaktion bleibt offen wie bei SQL Server).</summary>
	public void ExecuteBatch(string sql, Dictionary<string, object> parameters, bool inProc)
	{
		var saved = vars;
		int tableMark = tableVariables.Count;
		Translator.ColumnTypeOf = ColumnType;
		vars = parameters ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		returned = false;
		try
		{
			var stmts = Parser.ParseBatch(Parser.Tokenize(sql));
			foreach (var s in stmts) { Exec(s, inProc); if (returned) break; }
			if (!inProc && !session.HasPendingDone) session.Done(0xFD, 0, 0, 0);
			LastError = 0;
		}
		catch (SqlError e) { Fail(e, inProc); }
		catch (SqliteException e) { Fail(Errors.FromSqlite(e.Message, Conn), inProc); }
		catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException or ArgumentException or IOException or UnauthorizedAccessException or InvalidOperationException)
		{ Fail(new SqlError(50000, e.Message), inProc); }
		finally { DropTableVariables(tableMark); vars = saved; }
	}

	void Fail(SqlError e, bool inProc)
	{
		if (Session.Trace) Console.Error.WriteLine($"spid {session.Spid} error {e.Number}: {e.Message}");
		LastError = e.Number;
		session.Error(e.Number, e.Message, e.Class);
		session.Done(inProc ? (ushort)0xFF : (ushort)0xFD, 0x02, 0, 0);
	}

	public void ExecuteRpc(string proc, List<RpcParam> pars)
	{
		if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && pars.Count > 0)
		{
			var p = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (var prm in pars.Skip(2)) p[prm.Name] = prm.Value;
			if (Session.Trace) Console.Error.WriteLine($"spid {session.Spid}: sp_executesql {pars[0].Value}");
			ExecuteBatch(pars[0].Value as string ?? "", p, true);
			int ord = 0;
			foreach (var prm in pars)
			{
				if (prm.Output && p.TryGetValue(prm.Name, out var v))
				{
					var type = SqlType.FromTds(prm);
					session.ReturnValue(ord, prm.Name, type, type.TryConvert(Catalog.ToSqlite(v), out var cv) ? cv : null);
				}
				ord++;
			}
			session.ReturnStatus(LastError == 0 ? 0 : 1);
			session.Done(0xFE, (ushort)(LastError == 0 ? 0 : 0x02), 0xE0, 0);
			return;
		}
		// gespeicherte Prozedur: wie EXEC name @p = wert, ...
		var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		var text = proc + " " + string.Join(", ", pars.Select((q, i) => { string n = string.IsNullOrEmpty(q.Name) ? "@__p" + i : q.Name; args[n] = q.Value; return string.IsNullOrEmpty(q.Name) ? n : q.Name + " = " + q.Name; }));
		ExecuteBatch("EXEC " + text, args, true);
		session.ReturnStatus(LastError == 0 ? 0 : 1);
		session.Done(0xFE, (ushort)(LastError == 0 ? 0 : 0x02), 0xE0, 0);
	}
	#endregion

	#region Anweisungen
	void Exec(Stmt s, bool inProc)
	{
		switch (s.Kind)
		{
			case "BLOCK": foreach (var b in s.Block) { Exec(b, inProc); if (returned || breaking || continuing) return; } return;
			case "IF":
				if (Truth(s.Cond)) { if (s.Then != null) Exec(s.Then, inProc); }
				else if (s.Else != null) Exec(s.Else, inProc);
				return;
			case "WHILE":
				for (int n = 0; Truth(s.Cond); n++)
				{
					if (n > 100000) throw new SqlError(50000, "WHILE loop ran more than 100000 times; stopped by the stand-in.");
					Exec(s.Then, inProc);
					if (returned) return;
					continuing = false;
					if (breaking) { breaking = false; break; }
				}
				return;
		}
		var t = s.Toks;
		string f = s.First;
		string second = t.Count > 1 ? t[1].Text.ToUpperInvariant() : "";
		switch (f)
		{
			case "DECLARE": Declare(t); return;
			case "SET": Set(t); return;
			case "PRINT": session.Info(0, Convert.ToString(Eval(t.Skip(1).ToList()), CultureInfo.InvariantCulture) ?? ""); return;
			case "RETURN": returned = true; return;
			case "USE": Use(t[1].Name); return;
			case "BEGIN": Begin(t.Count > 2 ? t[2].Name : ""); return;
			case "COMMIT": Commit(); return;
			case "ROLLBACK": Rollback(t.Count > 2 ? t[2].Name : ""); return;
			case "SAVE": Save(t[^1].Name); return;
			case "EXEC": case "EXECUTE": Execute(t, inProc); return;
			case "KILL": Catalog.Kill(server, Convert.ToInt32(Eval(t.Skip(1).ToList()))); Done(0xFD, false, 0, 0, inProc); return;
			case "BACKUP": case "RESTORE": case "DBCC": Catalog.Admin(this, server, session, t); Done(0xFD, false, 0, 0, inProc); return;
		}
		if ((f == "CREATE" || f == "DROP" || f == "ALTER") && second == "DATABASE") { Catalog.Admin(this, server, session, t); Done(0xFD, false, 0, 0, inProc); return; }
		if (f == "CREATE" && (second is "PROCEDURE" or "PROC" or "FUNCTION" or "TRIGGER" or "TYPE" or "SCHEMA" or "LOGIN" or "USER"))
			throw Unsupported(t[0].Text + " " + t[1].Text);
		if (f == "DROP" && second == "INDEX" && t.FindIndex(x => x.Is("ON")) is int on and > 0) t = t.Take(on).ToList();
		if (f == "ALTER" && second == "TABLE") { AlterTable(t, inProc); return; }
		if (f == "BREAK") { breaking = true; return; }
		if (f == "CONTINUE") { continuing = true; return; }
		if (f is "OPEN" or "FETCH" or "CLOSE" or "DEALLOCATE") { Cursor(t); return; }
		if (f == "ALTER" && second == "INDEX" && t.FindIndex(x => x.Is("ON")) is int onAt and > 2)
		{
			// ALTER INDEX ix ON t REORGANIZE/REBUILD → REINDEX (ALL: alle Indizes der Tabelle)
			string target = t[2].Is("ALL") ? t[onAt + 1 + (t.Count > onAt + 3 && t[onAt + 2].IsSym(".") ? 2 : 0)].Name : t[2].Name;
			Sql($"REINDEX \"{target.Replace("\"", "\"\"")}\"");
			Done(0xFD, false, 0, 0, inProc);
			return;
		}
		if (f == "MERGE") { Merge(t, inProc); return; }
		if (f == "ALTER") throw Unsupported(t[0].Text);
		if (f == "SELECT" && t.Count > 2 && t[1].Kind == TK.Var && t[2].IsSym("=")) { SelectAssign(t); return; }
		if (f == "SELECT" && SelectIntoAt(t) > 0)
		{
			// SELECT ... INTO neu FROM ... → CREATE TABLE neu AS SELECT ...
			int at = SelectIntoAt(t);
			var name = t[at + 1];
			var rest = new List<Tok>(t);
			rest.RemoveRange(at, 2);
			var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			string sql = Translator.Translate(rest, Var, views, out _);
			Catalog.FillViews(this, server, views);
			bool temp = name.Name.StartsWith('#');
			Query($"CREATE {(temp ? "TEMP " : "")}TABLE \"{name.Name}\" AS {sql}", null, out _);
			LastRowCount = Convert.ToInt64(Query($"SELECT count(*) FROM \"{name.Name}\"", null, out _).Rows[0][0]);
			Done(0xFD, true, 0xC1, LastRowCount, inProc);
			return;
		}
		Run(t, inProc);
	}

	bool breaking, continuing;
	public int FetchStatus = -1;
	readonly Dictionary<string, List<Tok>> cursors = new(StringComparer.OrdinalIgnoreCase);
	readonly Dictionary<string, Queue<object[]>> openCursors = new(StringComparer.OrdinalIgnoreCase);

	/// <summary>Stelle von INTO in SELECT liste INTO ziel FROM (auf Klammertiefe 0), sonst -1.</summary>
	static int SelectIntoAt(List<Tok> t)
	{
		int depth = 0;
		for (int i = 1; i + 1 < t.Count; i++)
		{
			if (t[i].IsSym("(")) depth++;
			else if (t[i].IsSym(")")) depth--;
			else if (depth == 0 && t[i].Is("FROM")) return -1;
			else if (depth == 0 && t[i].Is("INTO") && t[i + 1].IsName) return i;
		}
		return -1;
	}

	/// <summary>Cursor (nur vorwärts): OPEN liest die Auswahl, FETCH [NEXT FROM] ... INTO @a, @b weist den nächsten Datensatz zu.</summary>
	void Cursor(List<Tok> t)
	{
		string f = t[0].Text.ToUpperInvariant();
		int from = t.FindIndex(x => x.Is("FROM"));
		int nameAt = f == "FETCH" ? (from >= 0 ? from + 1 : 1) : f == "DEALLOCATE" || f == "CLOSE" || f == "OPEN" ? 1 : -1;
		string name = t[nameAt].Name;
		switch (f)
		{
			case "OPEN":
			{
				if (!cursors.TryGetValue(name, out var sel)) throw new SqlError(16916, $"A cursor with the name '{name}' does not exist.");
				var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				string sql = Translator.Translate(sel, Var, views, out var castTypes);
				Catalog.FillViews(this, server, views);
				var rs = Query(sql, castTypes, out _);
				openCursors[name] = new Queue<object[]>(rs?.Rows ?? new List<object[]>());
				return;
			}
			case "FETCH":
			{
				if (!openCursors.TryGetValue(name, out var rows)) throw new SqlError(16917, $"Cursor '{name}' is not open.");
				int into = t.FindIndex(x => x.Is("INTO"));
				if (rows.Count == 0) { FetchStatus = -1; return; }
				var row = rows.Dequeue();
				FetchStatus = 0;
				var targets = into < 0 ? new List<Tok>() : t.Skip(into + 1).Where(x => x.Kind == TK.Var).ToList();
				for (int i = 0; i < targets.Count && i < row.Length; i++) vars[targets[i].Text] = Typed(row[i], varTypes.GetValueOrDefault(targets[i].Text));
				return;
			}
			case "CLOSE": openCursors.Remove(name); return;
			default: cursors.Remove(name); openCursors.Remove(name); return;
		}
	}

	static SqlError Unsupported(string what) => new(102, $"Incorrect syntax near '{what}'. (This form is not supported by the SQL Server stand-in.)", 15);

	/// <summary>Führt eine übersetzte Anweisung auf SQLite aus und schreibt Resultset bzw. Zeilenzahl.</summary>
	void Run(List<Tok> t, bool inProc)
	{
		var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		string sql = Translator.Translate(t, Var, views, out var castTypes);
		Catalog.FillViews(this, server, views);
		if (Session.Trace) Console.Error.WriteLine($"spid {session.Spid} sqlite: {sql}");
		string f = t[0].Text.ToUpperInvariant();
		// IDENTITY(seed, increment): Zieltabelle von CREATE TABLE / INSERT [INTO] name
		string target = (f == "CREATE" && t.Count > 2 && t[1].Is("TABLE")) || f == "INSERT" ? TargetTable(t) : null;
		var identity = f == "INSERT" && target != null ? Identity.Before(this, target, t) : null;
		var rs = Query(sql, castTypes, out long changes);
		if (f == "CREATE" && target != null) Identity.Created(this, target);
		if (f == "INSERT") IdentityOverride = identity != null && changes > 0 ? Identity.After(this, identity.Value) : null;
		ushort cmd = f switch { "SELECT" or "WITH" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0xC6 };
		if (rs != null)
		{
			session.Result(rs);
			LastRowCount = rs.Rows.Count;
			Done(0xFD, true, 0xC1, rs.Rows.Count, inProc);
		}
		else if (f is "INSERT" or "UPDATE" or "DELETE" or "WITH") { LastRowCount = changes; Done(0xFD, true, cmd, changes, inProc); }
		else { LastRowCount = 0; Done(0xFD, false, cmd, 0, inProc); }
	}

	/// <summary>Letzter IDENTITY-Wert, wenn er nicht SQLites rowid ist (Schritt ungleich 1); SCOPE_IDENTITY() liefert ihn.</summary>
	public long? IdentityOverride;

	/// <summary>Name der Tabelle nach CREATE TABLE / INSERT [INTO] (ohne Schema); null für temporäre Tabellen.</summary>
	static string TargetTable(List<Tok> t)
	{
		int i = t[0].Is("CREATE") ? 2 : t.Count > 1 && t[1].Is("INTO") ? 2 : 1;
		string name = null;
		for (; i < t.Count && (t[i].IsName || t[i].IsSym(".")); i++)
			if (t[i].IsName) name = t[i].Name;
		return name == null || name.StartsWith('#') ? null : name;
	}

	void Done(ushort token, bool withCount, ushort cmd, long count, bool inProc)
	{
		ushort status = (ushort)(withCount && !nocount ? 0x10 : 0);
		session.Done(inProc ? (ushort)0xFF : token, status, cmd, count);
	}

	/// <summary>Führt SQL mit den Variablen des Batches als Parametern aus; liefert das Resultset (null ohne Spalten).</summary>
	public ResultSet Query(string sql, List<SqlType> castTypes, out long changes, params (string, object)[] extra)
	{
		var db = Conn.Handle;
		changes = 0;
		ResultSet rs = null;
		string rest = sql;
		while (!string.IsNullOrWhiteSpace(rest))
		{
			int rc = raw.sqlite3_prepare_v2(db, rest, out sqlite3_stmt stmt, out string tail);
			if (rc != raw.SQLITE_OK) throw Errors.FromSqlite(raw.sqlite3_errmsg(db).utf8_to_string(), Conn);
			rest = tail;
			if (stmt == null || stmt.IsInvalid) continue;
			using (stmt)
			{
				int np = raw.sqlite3_bind_parameter_count(stmt);
				for (int i = 1; i <= np; i++)
				{
					string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
					object v;
					var ex = extra.FirstOrDefault(e => e.Item1 == name);
					if (ex.Item1 != null) v = ex.Item2;
					else if (!vars.TryGetValue(name, out v)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
					Bind(stmt, i, Catalog.ToSqlite(v));
				}
				int n = raw.sqlite3_column_count(stmt);
				List<object[]> rows = n > 0 ? new() : null;
				while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
				{
					var row = new object[n];
					for (int i = 0; i < n; i++)
						row[i] = raw.sqlite3_column_type(stmt, i) switch
						{
							raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
							raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
							raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
							raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
							_ => null
						};
					rows.Add(row);
				}
				if (rc != raw.SQLITE_DONE) throw Errors.FromSqlite(raw.sqlite3_errmsg(db).utf8_to_string(), Conn);
				changes = raw.sqlite3_changes(db);
				if (n > 0)
				{
					rs = new ResultSet();
					for (int i = 0; i < n; i++)
					{
						string name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "";
						string decl = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
						string origin = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string();
						var type = (decl != null && !decl.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) ? SqlType.FromDeclared(decl) : null)
							?? (castTypes != null && i < castTypes.Count ? castTypes[i] : null);
						int col = i;
						var values = rows.Select(r => r[col]).ToList();
						var converted = new object[values.Count];
						bool ok = type != null;
						for (int k = 0; ok && k < values.Count; k++) ok = type.TryConvert(values[k], out converted[k]);
						if (!ok)
						{
							type = SqlType.FromValues(values);
							for (int k = 0; k < values.Count; k++) if (!type.TryConvert(values[k], out converted[k])) converted[k] = null;
						}
						for (int k = 0; k < rows.Count; k++) rows[k][col] = converted[k];
						// Ausdrücke ohne Alias haben bei SQL Server keinen Spaltennamen
						bool expr = origin == null && !IsPlainName(name);
						rs.Columns.Add(new Column { Name = expr ? "" : name, Type = type });
					}
					rs.Rows.AddRange(rows);
				}
			}
		}
		return rs;
	}

	static bool IsPlainName(string s) => s.Length > 0 && (char.IsLetter(s[0]) || s[0] == '_' || s[0] == '#') && s.All(c => char.IsLetterOrDigit(c) || c is '_' or '#' or '$' or '@' or ' ' or '-' or '.') && !s.Contains("  ");

	static void Bind(sqlite3_stmt stmt, int i, object v)
	{
		switch (v)
		{
			case null: raw.sqlite3_bind_null(stmt, i); break;
			case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
			case double d: raw.sqlite3_bind_double(stmt, i, d); break;
			case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
			default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
		}
	}

	/// <summary>SQL ohne Resultat (intern).</summary>
	public void Sql(string sql, params (string, object)[] extra) => Query(sql, null, out _, extra);

	public int Spid => session.Spid;
	public Server Server => server;
	public void SetVar(string name, object value) => vars[name] = value;
	public object VarValue(string name) => Var(name);
	public object EvalPublic(List<Tok> expr) => Eval(expr);

	object Var(string name) => vars.TryGetValue(name, out var v) ? v : null;

	/// <summary>Deklarierter Typ einer Spalte (für die Typen von SUM/MIN/MAX/AVG), null wenn unbekannt.</summary>
	SqlType ColumnType(string table, string column)
	{
		var rs = Query("SELECT type FROM pragma_table_info($t) WHERE name = $c COLLATE NOCASE", null, out _, ("$t", table), ("$c", column));
		return rs != null && rs.Rows.Count > 0 && rs.Rows[0][0] is string decl ? SqlType.FromDeclared(decl) : null;
	}

	/// <summary>Wert eines T-SQL-Ausdrucks.</summary>
	object Eval(List<Tok> expr)
	{
		var t = new List<Tok> { new(TK.Word, "SELECT", "") };
		t.AddRange(expr);
		var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		string sql = Translator.Translate(t, Var, views, out var castTypes);
		Catalog.FillViews(this, server, views);
		var rs = Query(sql, castTypes, out _);
		return rs == null || rs.Rows.Count == 0 ? null : rs.Rows[0][0];
	}

	bool Truth(List<Tok> cond)
	{
		var t = new List<Tok> { new(TK.Word, "CASE", ""), new(TK.Word, "WHEN", " ") };
		t.AddRange(cond);
		t.AddRange(new[] { new Tok(TK.Word, "THEN", " "), new Tok(TK.Num, "1", " "), new Tok(TK.Word, "ELSE", " "), new Tok(TK.Num, "0", " "), new Tok(TK.Word, "END", " ") });
		return Convert.ToInt64(Eval(t) ?? 0L) == 1;
	}

	void Declare(List<Tok> t)
	{
		foreach (var item in Translator.Split(t, 1, t.Count))
		{
			if (item.Count < 2 || (item[0].Kind != TK.Var && !item[1].Is("CURSOR"))) throw Unsupported("DECLARE");
			if (item.Count > 3 && item[1].Is("CURSOR") && item.FindIndex(x => x.Is("SELECT")) is int sel and > 0) { cursors[item[0].Name] = item.Skip(sel).ToList(); continue; }
			if (item[0].Kind == TK.Var && item[1].Is("TABLE")) { DeclareTable(item); continue; }
			if (item.Skip(1).Any(x => x.Is("TABLE") || x.Is("CURSOR"))) throw Unsupported("DECLARE " + item[0].Text + " TABLE/CURSOR");
			int eq = item.FindIndex(x => x.IsSym("="));
			var type = SqlType.FromDeclared(Parser.Render(item.GetRange(1, (eq < 0 ? item.Count : eq) - 1)));
			vars[item[0].Text] = eq < 0 ? null : Typed(Eval(item.Skip(eq + 1).ToList()), type);
			varTypes[item[0].Text] = type;
		}
	}

	readonly Dictionary<string, SqlType> varTypes = new(StringComparer.OrdinalIgnoreCase);

	static object Typed(object v, SqlType type) => type != null && type.TryConvert(v, out var r) ? r : v;

	void Set(List<Tok> t)
	{
		if (t.Count > 2 && t[1].Kind == TK.Var)
		{
			string op = t[2].Text;
			var value = Eval(t.Skip(3).ToList());
			if (op.Length == 2) value = Eval(new List<Tok> { t[1], new(TK.Sym, op.Substring(0, 1), " "), new(TK.Word, "__v", " ") }.Select(x => x.Text == "__v" ? Literal(value) : x).ToList());
			vars[t[1].Text] = Typed(value, varTypes.GetValueOrDefault(t[1].Text));
			return;
		}
		if (t.Count > 2 && t[1].Is("NOCOUNT")) { nocount = t[2].Is("ON"); return; }
		// Sitzungsoptionen (IDENTITY_INSERT, ANSI_*, DATEFORMAT, LANGUAGE, XACT_ABORT, ISOLATION LEVEL ...) haben in SQLite keine Entsprechung
	}

	static Tok Literal(object v) => v switch
	{
		null => new Tok(TK.Word, "NULL", " "),
		long or double or int or decimal => new Tok(TK.Num, Convert.ToString(v, CultureInfo.InvariantCulture), " "),
		_ => new Tok(TK.Str, "'" + Convert.ToString(Catalog.ToSqlite(v), CultureInfo.InvariantCulture).Replace("'", "''") + "'", " ")
	};

	void SelectAssign(List<Tok> t)
	{
		// SELECT @a = x, @b = y FROM ... → SELECT x, y FROM ...; der letzte Datensatz gilt
		var q = new List<Tok>(t);
		var names = new List<string>();
		for (int i = 1; i + 1 < q.Count; i++)
		{
			if (q[i].Kind == TK.Var && q[i + 1].IsSym("=") && (q[i - 1].Is("SELECT") || q[i - 1].IsSym(",")))
			{ names.Add(q[i].Text); q[i + 2].Ws = q[i].Ws; q.RemoveRange(i, 2); }
		}
		var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		string sql = Translator.Translate(q, Var, views, out var castTypes);
		Catalog.FillViews(this, server, views);
		var rs = Query(sql, castTypes, out _);
		if (rs != null && rs.Rows.Count > 0)
			for (int i = 0; i < names.Count; i++) vars[names[i]] = Typed(rs.Rows[^1][i], varTypes.GetValueOrDefault(names[i]));
	}

	void Use(string db)
	{
		if (TranCount > 0) throw new SqlError(3902, "USE is not allowed inside a transaction on this server.");
		string old = Database;
		Open(db);
		session.EnvChange(1, Database, old);
		session.Info(5701, $"Changed database context to '{Database}'.");
	}

	void Execute(List<Tok> t, bool inProc)
	{
		if (t.Count > 1 && t[1].IsSym("("))
		{
			string sql = Convert.ToString(Eval(t.GetRange(2, Translator.Match(t, 1) - 2)));
			var outer = vars;
			ExecuteBatch(sql, null, true);
			vars = outer;
			return;
		}
		int at = 1;
		if (t.Count > 3 && t[1].Kind == TK.Var && t[2].IsSym("=")) at = 3;
		// Prozedurname, evtl. master.dbo.x / sys.x
		var nameParts = new List<string>();
		while (at < t.Count && (t[at].IsName || t[at].IsSym(".")))
		{
			if (t[at].IsName) nameParts.Add(t[at].Name);
			at++;
			if (at < t.Count && !t[at].IsSym(".") && nameParts.Count > 0 && t[at - 1].IsName) break;
		}
		string proc = nameParts.LastOrDefault() ?? "";
		var args = Translator.Split(t, at, t.Count);
		switch (proc.ToLowerInvariant())
		{
			case "sp_spaceused": Catalog.SpaceUsed(this, session); Done(0xFD, false, 0xE0, 0, inProc); return;
			case "sp_executesql":
			{
				var inner = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				string sql = Convert.ToString(Eval(args[0]));
				foreach (var a in args.Skip(2))
					if (a.Count > 2 && a[0].Kind == TK.Var && a[1].IsSym("=")) inner[a[0].Text] = Eval(a.Skip(2).ToList());
				var outer = vars;
				ExecuteBatch(sql, inner, true);
				vars = outer;
				return;
			}
		}
		if (proc.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
		{
			// Argumente: Werte; "@v OUT" / "@v OUTPUT" sind Ausgabevariablen
			var values = new List<object>();
			var outs = new List<string>();
			foreach (var a in args)
			{
				if (a.Count == 2 && a[0].Kind == TK.Var && (a[1].Is("OUT") || a[1].Is("OUTPUT"))) outs.Add(a[0].Text);
				else values.Add(Eval(a));
			}
			if (Catalog.ExtendedProc(this, session, proc, values, outs)) { Done(0xFD, false, 0xE0, 0, inProc); return; }
		}
		throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
	}

	void AlterTable(List<Tok> t, bool inProc)
	{
		// ALTER TABLE x ADD a typ, b typ → je Spalte ADD COLUMN; ALTER TABLE x DROP COLUMN a
		int add = t.FindIndex(x => x.Is("ADD"));
		string table = Parser.Render(t.GetRange(2, (add < 0 ? t.Count : add) - 2));
		if (add > 0 && !(add + 1 < t.Count && (t[add + 1].Is("CONSTRAINT") || t[add + 1].Is("PRIMARY") || t[add + 1].Is("FOREIGN") || t[add + 1].Is("UNIQUE") || t[add + 1].Is("CHECK"))))
		{
			foreach (var col in Translator.Split(t, add + 1, t.Count))
			{
				var stmt = Parser.Tokenize($"CREATE TABLE x (");
				stmt.AddRange(col);
				stmt.Add(new Tok(TK.Sym, ")", ""));
				string created = Translator.Translate(stmt, Var, new HashSet<string>(), out _);
				string colDef = created.Substring(created.IndexOf('(') + 1).TrimEnd(')');
				Sql($"ALTER TABLE {Translator.Translate(Parser.Tokenize(table), Var, new HashSet<string>(), out _)} ADD COLUMN {colDef}");
			}
			Done(0xFD, false, 0, 0, inProc);
			return;
		}
		if (t.Count > 5 && t[3].Is("DROP") && t[4].Is("COLUMN")) { Run(t, inProc); return; }
		if (ForeignKey.Add(this, t)) { Done(0xFD, false, 0, 0, inProc); return; }
		throw Unsupported("ALTER TABLE " + (add > 0 && add + 1 < t.Count ? "ADD " + t[add + 1].Text : ""));
	}
	#endregion
}
