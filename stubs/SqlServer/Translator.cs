// Stand-in für Microsoft SQL Server: übersetzt die T-SQL-Formen, die Obbenix sendet, in SQLite-SQL
// (TOP, ISNULL, CONVERT, DATEADD, IDENTITY, @@IDENTITY/SCOPE_IDENTITY(), Schema-Präfixe, Systemsichten, Tabellenhinweise, '+' für Texte).
namespace SqlServerStandIn;

static class Translator
{
	static Tok W(string text, string ws = " ") => new(TK.Word, text, ws);
	static Tok S(string text, string ws = "") => new(TK.Sym, text, ws);

	/// <summary>Systemsichten, die Catalog als TEMP-Tabellen füllt: T-SQL-Name → Name in SQLite.</summary>
	public static readonly Dictionary<string, string> SystemViews = new(StringComparer.OrdinalIgnoreCase)
	{
		["sys.databases"] = "sys_databases", ["sys.master_files"] = "sys_master_files", ["sys.objects"] = "sys_objects",
		["INFORMATION_SCHEMA.TABLES"] = "INFORMATION_SCHEMA_TABLES", ["sysdatabases"] = "sysdatabases", ["sysprocesses"] = "sysprocesses", ["sysfiles"] = "sysfiles",
		["sys.schemas"] = "sys_schemas", ["sys.indexes"] = "sys_indexes", ["sys.partitions"] = "sys_partitions",
		["sys.dm_db_index_physical_stats"] = "sys_dm_db_index_physical_stats", ["sys.dm_os_volume_stats"] = "sys_dm_os_volume_stats",
	};

	/// <summary>Übersetzt eine Anweisung; castTypes erhält je Spalte der äussersten Auswahl den Typ aus CAST/CONVERT (oder null).</summary>
	public static string Translate(List<Tok> input, Func<string, object> varValue, HashSet<string> views, out List<SqlType> castTypes)
	{
		var t = new List<Tok>(input.Select(x => new Tok(x.Kind, x.Text, x.Ws)));
		// nvarchar(max) → nvarchar(-1): SQLite verlangt eine Zahl im Typnamen
		for (int i = 2; i + 1 < t.Count; i++)
			if (t[i].Is("max") && t[i - 1].IsSym("(") && t[i + 1].IsSym(")") && t[i - 2].IsName && SqlType.FromDeclared(t[i - 2].Name) != null)
				t[i] = new Tok(TK.Num, "-1", t[i].Ws);
		// INSERT [t] → INSERT INTO [t], DELETE [t] WHERE → DELETE FROM [t] WHERE
		if (t.Count > 1 && (t[0].Is("INSERT") || t[0].Is("DELETE")) && t[1].IsName && !t[1].Is("INTO") && !t[1].Is("FROM") && !t[1].Is("TOP"))
			t.Insert(1, W(t[0].Is("INSERT") ? "INTO" : "FROM"));
		if (t.Count > 2 && t[0].Is("INSERT")) InsertColumns(t);
		if (t.Count > 3 && t[0].Is("UPDATE")) UpdateColumns(t);
		Names(t, views, varValue);
		if (t.Count > 1 && t[0].Is("CREATE") && t[1].Is("TABLE")) CreateTable(t);
		else if (t.Count > 1 && t[0].Is("CREATE") && t.Take(4).Any(x => x.Is("INDEX"))) CreateIndex(t);
		Collations(t);
		Functions(t);
		Top(t);
		Hints(t);
		Concat(t, varValue);
		Aliases(t);
		castTypes = CastTypes(t);
		return Parser.Render(t);
	}

	#region Namen
	/// <summary>INSERT INTO t ([t].a, [t].b) → INSERT INTO t (a, b): SQL Server nimmt Spalten mit Tabellennamen an, SQLite nicht</summary>
	static void InsertColumns(List<Tok> t)
	{
		int open = t.FindIndex(x => x.IsSym("("));
		if (open < 0 || t.Take(open).Any(x => x.Is("SELECT") || x.Is("VALUES") || x.Is("EXEC") || x.Is("EXECUTE"))) return;
		int close = Match(t, open);
		for (int i = close - 1; i > open; i--)
			if (t[i].IsSym(".") && t[i - 1].IsName && t[i + 1].IsName)
			{
				t[i + 1].Ws = t[i - 1].Ws;
				int from = i - 1;
				// auch dbo.t.a
				if (from - 2 > open && t[from - 1].IsSym(".") && t[from - 2].IsName) from -= 2;
				t.RemoveRange(from, i - from + 1);
				i = from;
			}
	}

	/// <summary>UPDATE t SET [t].a = x, [t].b = y → SET a = x, b = y: SQL Server nimmt Zielspalten mit Tabellennamen an, SQLite nicht</summary>
	static void UpdateColumns(List<Tok> t)
	{
		int set = t.FindIndex(x => x.Is("SET"));
		if (set < 0) return;
		int depth = 0;
		for (int i = set + 1; i < t.Count; i++)
		{
			if (t[i].IsSym("(")) depth++;
			else if (t[i].IsSym(")")) depth--;
			else if (depth == 0 && (t[i].Is("WHERE") || t[i].Is("FROM") || t[i].Is("OUTPUT"))) return;
			// Ziel: gleich nach SET oder nach einem Komma der obersten Ebene
			bool target = i == set + 1 || (depth == 0 && t[i - 1].IsSym(","));
			if (target && i + 3 < t.Count && t[i].IsName && t[i + 1].IsSym(".") && t[i + 2].IsName && t[i + 3].IsSym("="))
			{
				t[i + 2].Ws = t[i].Ws;
				t.RemoveRange(i, 2);
			}
		}
	}

	static void Names(List<Tok> t, HashSet<string> views, Func<string, object> varValue)
	{
		for (int i = 0; i < t.Count; i++)
		{
			// @tabellenvariable → ihre TEMP-Tabelle "@name"
			if (t[i].Kind == TK.Var && varValue?.Invoke(t[i].Text) is TableVariable tv) { t[i] = new Tok(TK.Quoted, "[" + tv.Table + "]", t[i].Ws); continue; }
			// db.dbo.X, db..X, dbo.X → X
			if (t[i].IsName && i + 2 < t.Count && t[i + 1].IsSym(".") && t[i + 2].IsSym(".") && i + 3 < t.Count && t[i + 3].IsName)
			{ t[i + 3].Ws = t[i].Ws; t.RemoveRange(i, 3); }
			if (t[i].IsName && i + 4 < t.Count && t[i + 1].IsSym(".") && t[i + 2].IsName && t[i + 2].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 3].IsSym(".") && t[i + 4].IsName
				&& !(i > 0 && t[i - 1].IsSym(".")))
			{ t[i + 4].Ws = t[i].Ws; t.RemoveRange(i, 4); }
			if (t[i].IsName && t[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 2 < t.Count && t[i + 1].IsSym(".") && t[i + 2].IsName && !(i > 0 && t[i - 1].IsSym(".")))
			{ t[i + 2].Ws = t[i].Ws; t.RemoveRange(i, 2); }
			// sys.X, INFORMATION_SCHEMA.X
			if (t[i].IsName && i + 2 < t.Count && t[i + 1].IsSym(".") && t[i + 2].IsName && SystemViews.TryGetValue(t[i].Name + "." + t[i + 2].Name, out var v))
			{
				views.Add(v); t[i] = W(v, t[i].Ws); t.RemoveRange(i + 1, 2);
				// CROSS APPLY sys.dm_os_volume_stats(db, file) a → JOIN sys_dm_os_volume_stats a ON a.database_id = db AND a.file_id = file
				if (v == "sys_dm_os_volume_stats" && i >= 2 && t[i - 1].Is("APPLY") && t[i - 2].Is("CROSS") && i + 1 < t.Count && t[i + 1].IsSym("("))
				{
					var args = Split(t, i + 2, Match(t, i + 1));
					int after = Match(t, i + 1) + 1;
					var alias = after < t.Count && t[after].IsName && !t[after].Is("WHERE") ? t[after] : W(v);
					var on = new List<Tok> { W("ON"), W(alias.Text), S("."), W("database_id", "") , S("=", " ") };
					on.AddRange(args[0]);
					on.AddRange(new[] { W("AND"), W(alias.Text), S("."), W("file_id", ""), S("=", " ") });
					on.AddRange(args[1]);
					t.RemoveRange(i + 1, after - i - 1);
					t.InsertRange(i + (ReferenceEquals(alias, t.ElementAtOrDefault(i + 1)) ? 2 : 1), on);
					t[i - 2] = W("JOIN", t[i - 2].Ws);
					t.RemoveAt(i - 1);
					i--;
				}
				// Tabellenwertfunktion sys.dm_...(...): die Argumente gelten nicht, die Sicht zeigt die aktuelle Datenbank
				else if (v.StartsWith("sys_dm_") && i + 1 < t.Count && t[i + 1].IsSym("(")) t.RemoveRange(i + 1, Match(t, i + 1) - i);
				continue;
			}
			if (t[i].IsName && SystemViews.TryGetValue(t[i].Name, out var v2) && !(i > 0 && t[i - 1].IsSym("."))) { views.Add(v2); t[i] = W(v2, t[i].Ws); }
			// #temp → [#temp]
			if (t[i].Kind == TK.Word && t[i].Text.StartsWith('#')) t[i] = new Tok(TK.Quoted, "[" + t[i].Text + "]", t[i].Ws);
		}
	}
	#endregion

	#region CREATE TABLE / INDEX
	static readonly HashSet<string> TextTypes = new(StringComparer.OrdinalIgnoreCase) { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" };
	// uniqueidentifier steht als Text; SQL Server vergleicht ihn mit einem Text-Literal als GUID, ohne Rücksicht auf Gross/Klein
	// ([invoiceFID] IN ('ca15130d-...') trifft den gespeicherten Wert 'CA15130D-...'): dieselbe Sortierfolge wie Text

	static void CreateTable(List<Tok> t)
	{
		// CREATE TABLE [#x] → CREATE TEMP TABLE
		int open = t.FindIndex(x => x.IsSym("("));
		if (open < 0) return;
		if (t.Take(open).Any(x => x.Name.StartsWith('#'))) t.Insert(1, W("TEMP"));
		open = t.FindIndex(x => x.IsSym("("));
		int close = Match(t, open);
		var items = Split(t, open + 1, close);
		string identity = null;
		var outItems = new List<List<Tok>>();
		foreach (var item in items)
		{
			var it = item.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
			if (it.Count == 0) continue;
			RemoveWith(it);
			int idn = it.FindIndex(x => x.Is("IDENTITY"));
			if (idn >= 0 && !it[0].Is("CONSTRAINT"))
			{
				identity = it[0].Name;
				// Name INTEGER PRIMARY KEY AUTOINCREMENT (SQLite vergibt die Werte wie IDENTITY)
				int end = idn + 1;
				if (end < it.Count && it[end].IsSym("(")) end = Match(it, end) + 1;
				var rest = it.Skip(end).Where(x => !x.Is("PRIMARY") && !x.Is("KEY")).ToList();
				rest.RemoveAll(x => x.Is("NOT") || x.Is("FOR") || x.Is("REPLICATION"));
				rest.RemoveAll(x => x.Is("NULL"));
				var col = new List<Tok> { it[0], W("INTEGER"), W("PRIMARY"), W("KEY"), W("AUTOINCREMENT") };
				// IDENTITY(seed, increment) bleibt als Kommentar im Schema (sqlite_master.sql); Identity setzt die Werte danach
				if (idn + 5 < it.Count && it[idn + 1].IsSym("(") && it[idn + 3].IsSym(",") && Identity.Number(it[idn + 2]) is long seed && Identity.Number(it[idn + 4]) is long incr)
					col.Add(W(Identity.Comment(seed, incr)));
				col.AddRange(rest);
				outItems.Add(col);
				continue;
			}
			if (!it[0].Is("CONSTRAINT") && !it[0].Is("PRIMARY") && !it[0].Is("UNIQUE") && !it[0].Is("FOREIGN") && !it[0].Is("CHECK") && it.Count > 1
				&& it[1].IsName && (TextTypes.Contains(it[1].Name) || string.Equals(it[1].Name, "uniqueidentifier", StringComparison.OrdinalIgnoreCase)) && !it.Any(x => x.Is("COLLATE")))
			{
				int at = 2;
				if (at < it.Count && it[at].IsSym("(")) at = Match(it, at) + 1;
				it.Insert(at, W("COLLATE")); it.Insert(at + 1, W("CI_AS"));
			}
			for (int k = 0; k + 1 < it.Count; k++)
				if (it[k].Is("COLLATE") && !it[k + 1].Is("CI_AS")) it[k + 1] = W(it[k + 1].Name.Contains("_CS_", StringComparison.OrdinalIgnoreCase) ? "BINARY" : "CI_AS");
			outItems.Add(it);
		}
		// PRIMARY KEY auf der IDENTITY-Spalte ist schon gesetzt; ein anderer PRIMARY KEY wird UNIQUE
		if (identity != null)
			for (int k = 0; k < outItems.Count; k++)
			{
				var it = outItems[k];
				int pk = it.FindIndex(x => x.Is("PRIMARY"));
				if (pk < 0 || it[1].Is("INTEGER") && it[0].Name == identity) continue;
				var cols = pk + 2 < it.Count && it[pk + 2].IsSym("(") ? it.GetRange(pk + 3, Match(it, pk + 2) - pk - 3).Where(x => !x.Is("ASC") && !x.Is("DESC")).ToList() : null;
				bool onIdentity = cols != null && cols.Count == 1 && cols[0].Name.Equals(identity, StringComparison.OrdinalIgnoreCase);
				if (onIdentity) { outItems.RemoveAt(k--); continue; }
				it[pk] = W("UNIQUE"); it.RemoveAt(pk + 1);
			}
		var res = t.Take(open + 1).ToList();
		for (int k = 0; k < outItems.Count; k++)
		{
			if (k > 0) res.Add(S(","));
			res.AddRange(outItems[k]);
		}
		res.Add(S(")"));
		t.Clear();
		t.AddRange(res);
	}

	static void CreateIndex(List<Tok> t)
	{
		t.RemoveAll(x => x.Is("CLUSTERED") || x.Is("NONCLUSTERED"));
		RemoveWith(t);
	}

	/// <summary>Entfernt WITH (...)-Optionen und ON [PRIMARY] / TEXTIMAGE_ON [PRIMARY] (Speicheroptionen).</summary>
	static void RemoveWith(List<Tok> t)
	{
		for (int i = 0; i < t.Count; i++)
		{
			if (t[i].Is("WITH") && i + 1 < t.Count && t[i + 1].IsSym("(")) { t.RemoveRange(i, Match(t, i + 1) - i + 1); i--; }
			else if ((t[i].Is("ON") || t[i].Is("TEXTIMAGE_ON")) && i + 1 < t.Count && t[i + 1].IsName && t[i + 1].Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))
			{ t.RemoveRange(i, 2); i--; }
		}
	}
	#endregion

	#region Funktionen
	static readonly HashSet<string> DateParts = new(StringComparer.OrdinalIgnoreCase)
	{ "year", "yy", "yyyy", "quarter", "qq", "q", "month", "mm", "m", "dayofyear", "dy", "y", "day", "dd", "d", "week", "wk", "ww", "weekday", "dw", "hour", "hh", "minute", "mi", "n", "second", "ss", "s", "millisecond", "ms" };

	static void Functions(List<Tok> t)
	{
		for (int i = 0; i < t.Count; i++)
		{
			var k = t[i];
			bool call = i + 1 < t.Count && t[i + 1].IsSym("(");
			if (k.Kind == TK.Var && k.Text.StartsWith("@@"))
			{
				string name = k.Text.Substring(2).ToUpperInvariant();
				string fn = name switch
				{
					"IDENTITY" => "SCOPE_IDENTITY", "ROWCOUNT" => "ROW_COUNT", "SPID" => "SPID", "VERSION" => "SERVER_VERSION", "TRANCOUNT" => "TRANCOUNT",
					"ERROR" => "LAST_ERROR", "SERVERNAME" => "SERVER_NAME", "DBTS" => "SCOPE_IDENTITY", "FETCH_STATUS" => "FETCH_STATUS", _ => null
				};
				if (fn == null) throw new SqlError(137, $"Must declare the scalar variable \"{k.Text}\".", 15);
				t[i] = W(fn, k.Ws);
				t.Insert(i + 1, S("(")); t.Insert(i + 2, S(")"));
				continue;
			}
			if (k.Kind != TK.Word || !call) continue;
			switch (k.Text.ToUpperInvariant())
			{
				case "ISNULL": t[i] = W("IFNULL", k.Ws); break;
				case "LEN": t[i] = W("TSQL_LEN", k.Ws); break;
				case "DATALENGTH": t[i] = W("length", k.Ws); break;
				case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": t[i] = W("GETDATE", k.Ws); break;
				case "SUBSTRING": t[i] = W("substr", k.Ws); break;
				case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME":
					if (i + 2 < t.Count && t[i + 2].Kind == TK.Word && DateParts.Contains(t[i + 2].Text)) t[i + 2] = new Tok(TK.Str, "'" + t[i + 2].Text.ToLowerInvariant() + "'", t[i + 2].Ws);
					break;
				case "CONVERT":
				{
					// CONVERT(type, expr[, style]) → CAST(expr AS type)
					int close = Match(t, i + 1);
					var args = Split(t, i + 2, close);
					if (args.Count < 2) break;
					var type = args[0];
					var repl = new List<Tok> { W("CAST", k.Ws), S("(") };
					repl.AddRange(args[1]);
					repl.Add(W("AS"));
					repl.AddRange(type);
					repl.Add(S(")"));
					t.RemoveRange(i, close - i + 1);
					t.InsertRange(i, repl);
					i--;
					break;
				}
			}
		}
		// EXISTS((SELECT ...)) → EXISTS(SELECT ...)
		for (int i = 0; i + 2 < t.Count; i++)
			if (t[i].Is("EXISTS") && t[i + 1].IsSym("(") && t[i + 2].IsSym("(") && Match(t, i + 2) + 1 == Match(t, i + 1))
			{ t.RemoveAt(Match(t, i + 2)); t.RemoveAt(i + 2); i--; }
		// CAST(x AS datetime/varchar) → Typ so, dass SQLite den Wert als Text lässt; Typ für die Spalte merkt CastTypes
		for (int i = 0; i + 1 < t.Count; i++)
		{
			if (!(t[i].Is("CAST") && t[i + 1].IsSym("("))) continue;
			int close = Match(t, i + 1);
			int asAt = LastAtDepth(t, i + 2, close, "AS");
			if (asAt < 0) continue;
			var tt = SqlType.FromDeclared(Parser.Render(t.GetRange(asAt + 1, close - asAt - 1)));
			if (tt == null) continue;
			string sqliteType = tt.Kind switch
			{
				SqlType.K.DateTime or SqlType.K.NVarChar or SqlType.K.NVarCharMax or SqlType.K.Guid => "TEXT",
				SqlType.K.Float or SqlType.K.Real => "REAL",
				SqlType.K.VarBinary or SqlType.K.VarBinaryMax => "BLOB",
				SqlType.K.Decimal => "NUMERIC",
				_ => "INTEGER"
			};
			var marker = new Tok(TK.Word, sqliteType, " ") { };
			t.RemoveRange(asAt + 1, close - asAt - 1);
			t.Insert(asAt + 1, marker);
			castMarks[marker] = tt;
			// Datum als Text in der Form, die der Stand-in speichert ('2024-01-31T10:00:00' → '2024-01-31 10:00:00.000')
			if (tt.Kind == SqlType.K.DateTime) { t.Insert(asAt, S(")")); t.Insert(i + 2, W("TSQL_DATETIME", "")); t.Insert(i + 3, S("(")); }
		}
	}

	[ThreadStatic] static Dictionary<Tok, SqlType> castMarksField;
	static Dictionary<Tok, SqlType> castMarks => castMarksField ??= new Dictionary<Tok, SqlType>(ReferenceEqualityComparer.Instance);
	#endregion

	/// <summary>COLLATE *_CS_* → BINARY, sonst CI_AS; bei LIKE muster COLLATE *_CS_* wird das Muster für like() markiert.</summary>
	static void Collations(List<Tok> t)
	{
		for (int i = 1; i + 1 < t.Count; i++)
		{
			if (!t[i].Is("COLLATE") || !t[i + 1].IsName) continue;
			bool cs = t[i + 1].Name.Contains("_CS", StringComparison.OrdinalIgnoreCase) || t[i + 1].Name.EndsWith("_BIN", StringComparison.OrdinalIgnoreCase) || t[i + 1].Name.EndsWith("_BIN2", StringComparison.OrdinalIgnoreCase);
			if (cs && i >= 2 && t[i - 2].Is("LIKE") && t[i - 1].Kind is TK.Var or TK.Str)
			{
				t.InsertRange(i - 1, new[] { W("char", t[i - 1].Ws), S("("), new Tok(TK.Num, "1", ""), S(")"), S("||", " ") });
				t.RemoveRange(i + 5, 2);
				continue;
			}
			t[i + 1] = W(cs ? "BINARY" : "CI_AS");
		}
	}

	#region TOP, Hinweise, Texte, Aliasse
	static void Top(List<Tok> t)
	{
		for (int i = 0; i < t.Count; i++)
		{
			if (!t[i].Is("TOP") || i == 0) continue;
			int sel = i - 1;
			if (t[sel].Is("DISTINCT") || t[sel].Is("ALL")) sel--;
			if (sel < 0 || !(t[sel].Is("SELECT") || t[sel].Is("DELETE") || t[sel].Is("UPDATE"))) continue;
			List<Tok> n;
			int end;
			if (t[i + 1].IsSym("(")) { end = Match(t, i + 1); n = t.GetRange(i + 2, end - i - 2); }
			else { end = i + 1; n = new List<Tok> { t[i + 1] }; }
			int remove = end - i + 1;
			if (end + 1 < t.Count && t[end + 1].Is("PERCENT")) throw new SqlError(102, "Incorrect syntax near 'PERCENT'. (TOP n PERCENT is not supported by this server.)", 15);
			t.RemoveRange(i, remove);
			// Ende dieser Auswahl: schliessende Klammer der Tiefe oder Ende der Anweisung
			int depth = 0, j = i;
			for (; j < t.Count; j++)
			{
				if (t[j].IsSym("(")) depth++;
				else if (t[j].IsSym(")")) { if (depth == 0) break; depth--; }
				else if (depth == 0 && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT"))) break;
			}
			var lim = new List<Tok> { W("LIMIT") };
			lim.AddRange(n.Select(x => new Tok(x.Kind, x.Text, " ")));
			t.InsertRange(j, lim);
		}
		// OFFSET n ROWS FETCH NEXT m ROWS ONLY → LIMIT m OFFSET n
		for (int i = 0; i + 3 < t.Count; i++)
			if (t[i].Is("OFFSET") && (t[i + 2].Is("ROWS") || t[i + 2].Is("ROW")))
			{
				var off = t[i + 1];
				int end = i + 3;
				Tok count = null;
				if (end + 4 < t.Count && t[end].Is("FETCH")) { count = t[end + 2]; end += 5; }
				t.RemoveRange(i, end - i);
				t.InsertRange(i, new[] { W("LIMIT"), new Tok(count?.Kind ?? TK.Num, count?.Text ?? "-1", " "), W("OFFSET"), new Tok(off.Kind, off.Text, " ") });
			}
	}

	static readonly HashSet<string> TableHints = new(StringComparer.OrdinalIgnoreCase)
	{ "NOLOCK", "NOWAIT", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX", "XLOCK", "READUNCOMMITTED", "READCOMMITTED", "PAGLOCK", "SERIALIZABLE", "REPEATABLEREAD", "INDEX" };

	static void Hints(List<Tok> t)
	{
		for (int i = 0; i + 2 < t.Count; i++)
			if (t[i].Is("WITH") && t[i + 1].IsSym("(") && t[i + 2].Kind == TK.Word && TableHints.Contains(t[i + 2].Text))
				t.RemoveRange(i, Match(t, i + 1) - i + 1);
		for (int i = 0; i + 1 < t.Count; i++)
			if (t[i].IsSym("(") && t[i + 1].Kind == TK.Word && TableHints.Contains(t[i + 1].Text) && i > 0 && t[i - 1].IsName && !t[i - 1].Is("INDEX"))
			{
				int close = Match(t, i);
				if (t.GetRange(i + 1, close - i - 1).All(x => x.IsSym(",") || (x.Kind == TK.Word && TableHints.Contains(x.Text)))) t.RemoveRange(i, close - i + 1);
			}
	}

	static readonly HashSet<string> TextFunctions = new(StringComparer.OrdinalIgnoreCase)
	{ "QUOTENAME", "DB_NAME", "UPPER", "LOWER", "LTRIM", "RTRIM", "substr", "REPLACE", "LEFT", "RIGHT", "SERVER_NAME", "SERVER_VERSION", "NEWID" };

	/// <summary>'+' mit einem Text daneben (Literal, Textvariable, Textfunktion, CAST AS TEXT) wird '||'.</summary>
	static void Concat(List<Tok> t, Func<string, object> varValue)
	{
		bool IsText(int j, bool left)
		{
			if (j < 0 || j >= t.Count) return false;
			var k = t[j];
			if (k.Kind == TK.Str) return true;
			if (k.Kind == TK.Var) return varValue(k.Text) is string;
			if (left && k.IsSym(")"))
			{
				int open = MatchBack(t, j);
				if (open > 0 && t[open - 1].Kind == TK.Word && TextFunctions.Contains(t[open - 1].Text)) return true;
				if (open > 0 && t[open - 1].Is("CAST") && j > 0 && t[j - 1].Is("TEXT")) return true;
				return open >= 0 && GroupIsText(open, j);
			}
			if (!left && k.Kind == TK.Word && j + 1 < t.Count && t[j + 1].IsSym("(")) return TextFunctions.Contains(k.Text) || (k.Is("CAST") && CastIsText(j + 1));
			if (!left && k.IsSym("(")) return GroupIsText(j, Match(t, j));
			return false;
		}
		bool CastIsText(int open) { int close = Match(t, open); return close > 0 && t[close - 1].Is("TEXT"); }
		// (a || b) als Operand: eine Klammer ohne Funktionsnamen davor, deren Inhalt schon Text verkettet (EF Core: (CAST(x AS nvarchar) + N'/') + [City])
		bool GroupIsText(int open, int close)
		{
			if (open > 0 && (t[open - 1].Kind == TK.Word || t[open - 1].Kind == TK.Quoted) && !t[open - 1].Is("AND") && !t[open - 1].Is("OR") && !t[open - 1].Is("SELECT") && !t[open - 1].Is("THEN") && !t[open - 1].Is("ELSE") && !t[open - 1].Is("WHEN")) return false;
			int depth = 0;
			for (int x = open + 1; x < close; x++)
			{
				if (t[x].IsSym("(")) depth++;
				else if (t[x].IsSym(")")) depth--;
				else if (depth == 0 && t[x].IsSym("||")) return true;
			}
			return false;
		}
		// bis nichts mehr wechselt: eine verkettete Klammer macht auch das '+' davor oder danach zur Verkettung
		for (bool changed = true; changed; )
		{
			changed = false;
			for (int i = 1; i + 1 < t.Count; i++)
				if (t[i].IsSym("+") && (IsText(i - 1, true) || IsText(i + 1, false))) { t[i] = S("||", t[i].Ws); changed = true; }
		}
	}

	/// <summary>SELECT alias = ausdruck → ausdruck AS alias (nicht für @variablen).</summary>
	static void Aliases(List<Tok> t)
	{
		for (int i = 0; i < t.Count; i++)
		{
			if (!t[i].Is("SELECT")) continue;
			int end = SelectListEnd(t, i + 1);
			int start = i + 1;
			while (start < end && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
			var items = SplitRanges(t, start, end);
			for (int k = items.Count - 1; k >= 0; k--)
			{
				var (a, b) = items[k];
				if (b - a >= 3 && t[a].IsName && t[a + 1].IsSym("="))
				{
					var alias = t[a];
					t.RemoveRange(a, 2);
					t[a].Ws = alias.Ws;
					t.Insert(b - 2, W("AS"));
					t.Insert(b - 1, new Tok(alias.Kind, alias.Text, " "));
				}
			}
		}
	}

	/// <summary>Typen aus CAST(... AS typ) je Spalte der äussersten Auswahl (nur solange kein * davor steht).</summary>
	static List<SqlType> CastTypes(List<Tok> t)
	{
		var res = new List<SqlType>();
		int sel = t.FindIndex(x => x.Is("SELECT"));
		if (sel < 0) return res;
		int start = sel + 1;
		while (start < t.Count && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
		foreach (var (a0, b0) in SplitRanges(t, start, SelectListEnd(t, start)))
		{
			int a = a0, b = b0;
			if (t.Skip(a).Take(b - a).Any(x => x.IsSym("*") && b - a <= 3)) break;
			SqlType type = null;
			// ( CAST(x AS bit) ) AS name, wie 030 die berechneten Felder schreibt: der Typ des Ausdrucks in der Klammer
			while (t[a].IsSym("(") && Match(t, a) is int pc && pc > a && (pc == b - 1 || (pc + 1 < b && t[pc + 1].Is("AS")) || (pc + 2 == b && t[pc + 1].IsName)))
			{
				a++;
				b = pc;
			}
			if (t[a].Is("CAST") && a + 1 < b && t[a + 1].IsSym("("))
			{
				int close = Match(t, a + 1);
				if (close > 0 && castMarks.TryGetValue(t[close - 1], out var ct) && (close == b - 1 || (close + 1 < b && t[close + 1].Is("AS")) || (close + 2 == b && t[close + 1].IsName))) type = ct;
			}
			else if (t[a].Is("CASE"))
			{
				// CASE ... THEN CAST(x AS bit) ELSE CAST(y AS bit) END: der gemeinsame Typ der Zweige
				var types = new List<SqlType>();
				for (int j = a; j + 2 < b; j++)
					if ((t[j].Is("THEN") || t[j].Is("ELSE")) && t[j + 1].Is("CAST") && t[j + 2].IsSym("(") && castMarks.TryGetValue(t[Match(t, j + 2) - 1], out var bt)) types.Add(bt);
					else if (t[j].Is("THEN") || t[j].Is("ELSE")) types.Add(null);
				if (types.Count > 0 && types.All(x => x != null && x.Kind == types[0].Kind)) type = types[0];
			}
			else if (AggregateType(t, a, b) is SqlType agg) type = agg;
			else if (ArithmeticType(t, a, b) is SqlType arith) type = arith;
			else if (t[a].Is("SCOPE_IDENTITY")) type = new SqlType(SqlType.K.Decimal, 38, 0);
			else if (t[a].Is("COUNT") || t[a].Is("TSQL_LEN") || t[a].Is("DATEDIFF") || t[a].Is("DATEPART") || t[a].Is("CHARINDEX")) type = new SqlType(SqlType.K.Int);
			else if (t[a].Is("GETDATE") || t[a].Is("DATEADD")) type = new SqlType(SqlType.K.DateTime);
			res.Add(type);
		}
		castMarks.Clear();
		return res;
	}
	#endregion

	/// <summary>Typ der Spalte einer Tabelle der aktuellen Datenbank (setzt die Engine der Sitzung), oder null.</summary>
	[ThreadStatic] public static Func<string, string, SqlType> ColumnTypeOf;

	/// <summary>SUM/MIN/MAX/AVG über eine Tabellenspalte (auch in COALESCE/IFNULL als erstes Argument) haben wie bei SQL Server
	/// den Typ der Spalte: SUM(decimal(p,s)) ist decimal(38,s), AVG(decimal(p,s)) decimal(38,max(s,6)). ISNULL(spalte, x) hat wie
	/// bei SQL Server den Typ der Spalte (ISNULL(int, '0') ist int).</summary>
	static SqlType AggregateType(List<Tok> t, int a, int b)
	{
		if (a + 1 >= b || !t[a + 1].IsSym("(") || ColumnTypeOf == null) return null;
		int close = Match(t, a + 1);
		if ((t[a].Is("COALESCE") || t[a].Is("IFNULL")) && close < b)
		{
			var (fa, fb) = SplitRanges(t, a + 2, close)[0];
			if (t[a].Is("IFNULL") && fb - fa == 3 && t[fa].IsName && t[fa + 1].IsSym(".") && t[fa + 2].IsName)
				return ColumnRefType(t, t[fa].Name, t[fa + 2].Name);
			return AggregateType(t, a + 2, fb);
		}
		string fn = t[a].Text.ToUpperInvariant();
		if (fn is not ("SUM" or "MIN" or "MAX" or "AVG")) return null;
		// Argument: [alias].[spalte] oder [spalte]
		var arg = t.GetRange(a + 2, close - a - 2);
		string alias = null, column;
		if (arg.Count == 3 && arg[0].IsName && arg[1].IsSym(".") && arg[2].IsName) { alias = arg[0].Name; column = arg[2].Name; }
		else if (arg.Count == 1 && arg[0].IsName) column = arg[0].Name;
		else return null;
		SqlType ct = ColumnRefType(t, alias, column) ?? (alias == null ? DerivedColumnType(t, column, a) : null);
		if (ct == null) return null;
		return fn switch
		{
			"SUM" when ct.Kind == SqlType.K.Decimal => new SqlType(SqlType.K.Decimal, 38, ct.Scale),
			"SUM" when ct.Kind is SqlType.K.SmallInt or SqlType.K.TinyInt => new SqlType(SqlType.K.Int),
			"AVG" when ct.Kind == SqlType.K.Decimal => new SqlType(SqlType.K.Decimal, 38, Math.Max(ct.Scale, 6)),
			"AVG" when ct.Kind is SqlType.K.SmallInt or SqlType.K.TinyInt => new SqlType(SqlType.K.Int),
			_ => ct
		};
	}

	/// <summary>Typ einer Spalte [alias].[spalte] (ohne Alias: der einzigen Tabelle); die Tabelle zum Alias aus FROM/JOIN name [AS] alias</summary>
	static SqlType ColumnRefType(List<Tok> t, string alias, string column)
	{
		var tables = new List<(string table, string alias)>();
		for (int i = 0; i + 1 < t.Count; i++)
			if ((t[i].Is("FROM") || t[i].Is("JOIN")) && t[i + 1].IsName)
			{
				string al = t[i + 1].Name;
				int k = i + 2;
				if (k < t.Count && t[k].Is("AS")) k++;
				if (k < t.Count && t[k].Kind == TK.Quoted || k < t.Count && t[k].Kind == TK.Word && !SqlKeywords.Contains(t[k].Text)) al = t[k].Name;
				tables.Add((t[i + 1].Name, al));
			}
		var from = alias == null ? (tables.Count == 1 ? tables[0].table : null) : tables.FirstOrDefault(x => x.alias.Equals(alias, StringComparison.OrdinalIgnoreCase)).table;
		return from == null ? null : ColumnTypeOf(from, column);
	}

	/// <summary>Typ der Spalte einer abgeleiteten Tabelle (FROM (SELECT ... Ausdruck AS spalte ...) AS x), über die aggregiert
	/// wird: der Typ ihres Ausdrucks (Rechnung mit einer decimal-Spalte oder Aggregat), oder null</summary>
	static SqlType DerivedColumnType(List<Tok> t, string column, int self)
	{
		for (int k = 1; k + 1 < t.Count; k++)
		{
			if (!t[k].Is("AS") || !t[k + 1].IsName || !t[k + 1].Name.Equals(column, StringComparison.OrdinalIgnoreCase)) continue;
			// Beginn des Ausdrucks: das Komma oder SELECT davor auf derselben Klammertiefe
			int depth = 0, a = k - 1;
			for (; a >= 0; a--)
			{
				if (t[a].IsSym(")")) depth++;
				else if (t[a].IsSym("(") && depth-- == 0) break;
				else if (depth == 0 && (t[a].IsSym(",") || t[a].Is("SELECT"))) break;
			}
			// die Spalte der äusseren Auswahl, die selbst über sie aggregiert, zählt nicht
			if (a + 1 <= self && self < k) continue;
			return ArithmeticType(t, a + 1, k + 2) ?? AggregateType(t, a + 1, k);
		}
		return null;
	}

	/// <summary>Rechnung mit einer decimal-Spalte ([alias].[spalte] +, -, *, / ...) ist wie bei SQL Server decimal (SQLite liefert
	/// ganzzahlige Ergebnisse als INTEGER): decimal(38, grösste Stellenzahl der Spalten)</summary>
	static SqlType ArithmeticType(List<Tok> t, int a, int b)
	{
		if (ColumnTypeOf == null) return null;
		// ohne "AS alias" bzw. Alias am Ende
		if (b - a > 2 && t[b - 2].Is("AS")) b -= 2;
		if (!t.Skip(a).Take(b - a).Any(x => x.IsSym("+") || x.IsSym("-") || x.IsSym("*") || x.IsSym("/"))) return null;
		int scale = -1;
		for (int j = a; j + 2 < b; j++)
			if (t[j].IsName && t[j + 1].IsSym(".") && t[j + 2].IsName && ColumnRefType(t, t[j].Name, t[j + 2].Name) is SqlType ct && ct.Kind == SqlType.K.Decimal)
				scale = Math.Max(scale, ct.Scale);
		return scale < 0 ? null : new SqlType(SqlType.K.Decimal, 38, scale);
	}

	static readonly HashSet<string> SqlKeywords = new(StringComparer.OrdinalIgnoreCase)
	{ "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "GROUP", "ORDER", "HAVING", "UNION", "LIMIT", "OFFSET", "WITH", "AS", "SET", "VALUES", "EXCEPT", "INTERSECT" };

	#region Hilfen
	public static int Match(List<Tok> t, int open)
	{
		int depth = 0;
		for (int j = open; j < t.Count; j++)
		{
			if (t[j].IsSym("(")) depth++;
			else if (t[j].IsSym(")") && --depth == 0) return j;
		}
		throw new SqlError(102, "Incorrect syntax near '('.", 15);
	}

	static int MatchBack(List<Tok> t, int close)
	{
		int depth = 0;
		for (int j = close; j >= 0; j--)
		{
			if (t[j].IsSym(")")) depth++;
			else if (t[j].IsSym("(") && --depth == 0) return j;
		}
		return -1;
	}

	static int LastAtDepth(List<Tok> t, int from, int to, string word)
	{
		int depth = 0, found = -1;
		for (int j = from; j < to; j++)
		{
			if (t[j].IsSym("(")) depth++;
			else if (t[j].IsSym(")")) depth--;
			else if (depth == 0 && t[j].Is(word)) found = j;
		}
		return found;
	}

	static int SelectListEnd(List<Tok> t, int from)
	{
		int depth = 0;
		for (int j = from; j < t.Count; j++)
		{
			if (t[j].IsSym("(")) depth++;
			else if (t[j].IsSym(")")) { if (depth == 0) return j; depth--; }
			else if (depth == 0 && (t[j].Is("FROM") || t[j].Is("WHERE") || t[j].Is("INTO") || t[j].Is("UNION") || t[j].Is("ORDER") || t[j].Is("GROUP") || t[j].Is("LIMIT") || t[j].Is("HAVING"))) return j;
		}
		return t.Count;
	}

	public static List<List<Tok>> Split(List<Tok> t, int from, int to) => SplitRanges(t, from, to).Select(r => t.GetRange(r.Item1, r.Item2 - r.Item1)).ToList();

	static List<(int, int)> SplitRanges(List<Tok> t, int from, int to)
	{
		var res = new List<(int, int)>();
		int depth = 0, start = from;
		for (int j = from; j < to; j++)
		{
			if (t[j].IsSym("(")) depth++;
			else if (t[j].IsSym(")")) depth--;
			else if (depth == 0 && t[j].IsSym(",")) { res.Add((start, j)); start = j + 1; }
		}
		if (to > start) res.Add((start, to));
		return res;
	}
	#endregion
}
