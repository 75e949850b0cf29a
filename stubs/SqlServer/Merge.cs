// Stand-in für Microsoft SQL Server: Tabellenvariablen (DECLARE @t TABLE (...)) und MERGE in der Form, die EF Core für
// mehrere Einfügungen in einem SaveChanges sendet:
//   DECLARE @inserted0 TABLE ([id] int, [_Position] [int]);
//   MERGE [T] USING (VALUES (@p0, 0), (@p1, 1)) AS i ([a], _Position) ON 1=0
//   WHEN NOT MATCHED THEN INSERT ([a]) VALUES (i.[a]) OUTPUT INSERTED.[id], i._Position INTO @inserted0;
// Eine Tabellenvariable ist eine TEMP-Tabelle "@name" der Sitzung; sie gilt bis zum Ende des Batches.
namespace SqlServerStandIn;

/// <summary>Wert einer Tabellenvariablen unter den Variablen des Batches (der Translator setzt dafür die TEMP-Tabelle ein).</summary>
sealed class TableVariable
{
	public readonly string Table;
	public TableVariable(string table) { Table = table; }
}

sealed partial class Engine
{
	readonly List<string> tableVariables = new();

	/// <summary>DECLARE @name TABLE (spalten): TEMP-Tabelle "@name".</summary>
	void DeclareTable(List<Tok> item)
	{
		string name = item[0].Text;
		int open = item.FindIndex(x => x.IsSym("("));
		if (open < 0) throw Unsupported("DECLARE " + name + " TABLE");
		var create = new List<Tok> { new(TK.Word, "CREATE", ""), new(TK.Word, "TABLE", " "), new(TK.Quoted, "[" + name + "]", " ") };
		create.AddRange(item.GetRange(open, Translator.Match(item, open) - open + 1));
		string sql = Translator.Translate(create, Var, new HashSet<string>(), out _);
		if (tableVariables.Contains(name, StringComparer.OrdinalIgnoreCase) || vars.ContainsKey(name))
			throw new SqlError(134, $"The variable name '{name}' has already been declared. Variable names must be unique within a query batch or stored procedure.", 15);
		Sql($"DROP TABLE IF EXISTS temp.\"{name.Replace("\"", "\"\"")}\"");
		Sql("CREATE TEMP TABLE" + sql.Substring("CREATE TABLE".Length));
		tableVariables.Add(name);
		vars[name] = new TableVariable(name);
	}

	/// <summary>Am Ende des Batches: seine Tabellenvariablen (ab der Stelle mark der Liste) verschwinden.</summary>
	void DropTableVariables(int mark)
	{
		for (int k = tableVariables.Count - 1; k >= mark; k--)
		{
			try { Sql($"DROP TABLE IF EXISTS temp.\"{tableVariables[k].Replace("\"", "\"\"")}\""); } catch (SqlError) { }
			tableVariables.RemoveAt(k);
		}
	}

	/// <summary>MERGE ziel USING (VALUES ...) AS quelle (spalten) ON bedingung WHEN NOT MATCHED THEN INSERT ... [OUTPUT ... [INTO @t]]:
	/// je Quellzeile ohne Treffer eine Einfügung; OUTPUT liefert INSERTED.* und quelle.* der eingefügten Zeile.</summary>
	void Merge(List<Tok> t, bool inProc)
	{
		int at = 1;
		if (at < t.Count && t[at].Is("INTO")) at++;
		int nameStart = at;
		while (at < t.Count && (t[at].IsName && !t[at].Is("USING") && !t[at].Is("AS") || t[at].IsSym("."))) at++;
		var targetToks = t.GetRange(nameStart, at - nameStart);
		string target = targetToks.LastOrDefault(x => x.IsName)?.Name ?? throw Unsupported("MERGE");
		string targetAlias = target;
		if (at < t.Count && t[at].Is("AS")) at++;
		if (at < t.Count && t[at].IsName && !t[at].Is("USING")) targetAlias = t[at++].Name;
		if (at >= t.Count || !t[at].Is("USING")) throw Unsupported("MERGE");
		at++;

		// Quelle: (VALUES (...), (...)) AS alias (spalten)
		if (at >= t.Count || !t[at].IsSym("(") || !(at + 1 < t.Count && t[at + 1].Is("VALUES"))) throw Unsupported("MERGE USING (only a VALUES source is supported)");
		int srcClose = Translator.Match(t, at);
		var tuples = new List<List<List<Tok>>>();
		foreach (var tuple in Translator.Split(t, at + 2, srcClose))
		{
			if (tuple.Count < 2 || !tuple[0].IsSym("(")) throw Unsupported("MERGE USING (VALUES");
			tuples.Add(Translator.Split(tuple, 1, Translator.Match(tuple, 0)));
		}
		at = srcClose + 1;
		if (at < t.Count && t[at].Is("AS")) at++;
		if (at >= t.Count || !t[at].IsName || t[at].Is("ON")) throw new SqlError(102, "Incorrect syntax near 'ON': the MERGE source needs an alias.", 15);
		string sourceAlias = t[at++].Name;
		var sourceCols = new List<string>();
		if (at < t.Count && t[at].IsSym("("))
		{
			int close = Translator.Match(t, at);
			sourceCols.AddRange(Translator.Split(t, at + 1, close).Select(c => c[0].Name));
			at = close + 1;
		}
		else sourceCols.AddRange(Enumerable.Range(1, tuples.Count > 0 ? tuples[0].Count : 0).Select(k => "column" + k));
		if (tuples.Any(x => x.Count != sourceCols.Count))
			throw new SqlError(8158, $"'{sourceAlias}' has more columns than were specified in the column list.", 16);

		// ON bedingung WHEN ...
		if (at >= t.Count || !t[at].Is("ON")) throw Unsupported("MERGE");
		int when = IndexAtDepth0(t, at + 1, "WHEN");
		if (when < 0) throw new SqlError(10710, "An action of type 'WHEN NOT MATCHED' is expected in the MERGE statement.", 15);
		var on = t.GetRange(at + 1, when - at - 1);
		bool never = Parser.Render(on).Replace(" ", "") is "1=0" or "(1=0)";

		// WHEN NOT MATCHED [BY TARGET] THEN INSERT (spalten) VALUES (...)
		int then = IndexAtDepth0(t, when, "THEN");
		var cond = t.GetRange(when + 1, then < 0 ? 0 : then - when - 1);
		if (then < 0 || !(cond.Count >= 2 && cond[0].Is("NOT") && cond[1].Is("MATCHED")) || cond.Any(x => x.Is("SOURCE")))
			throw Unsupported("MERGE WHEN " + Parser.Render(cond) + " (only WHEN NOT MATCHED THEN INSERT is supported)");
		int output = IndexAtDepth0(t, then, "OUTPUT");
		int end = output < 0 ? t.Count : output;
		if (IndexAtDepth0(t, then + 1, "WHEN") is int next and >= 0 && next < end) throw Unsupported("MERGE with more than one WHEN clause");
		var insert = t.GetRange(then + 1, end - then - 1);
		if (insert.Count == 0 || !insert[0].Is("INSERT")) throw Unsupported("MERGE WHEN NOT MATCHED THEN " + (insert.Count > 0 ? insert[0].Text : ""));

		// OUTPUT liste [INTO @t [(spalten)]]
		List<List<Tok>> outItems = null;
		string outInto = null;
		List<string> outIntoCols = null;
		if (output >= 0)
		{
			int into = IndexAtDepth0(t, output + 1, "INTO");
			outItems = Translator.Split(t, output + 1, into < 0 ? t.Count : into);
			if (into >= 0)
			{
				if (into + 1 >= t.Count) throw new SqlError(102, "Incorrect syntax near 'INTO'.", 15);
				var dest = t[into + 1];
				outInto = dest.Kind == TK.Var ? (Var(dest.Text) as TableVariable)?.Table ?? throw new SqlError(1087, $"Must declare the table variable \"{dest.Text}\".", 15) : dest.Name;
				if (into + 2 < t.Count && t[into + 2].IsSym("("))
					outIntoCols = Translator.Split(t, into + 3, Translator.Match(t, into + 2)).Select(c => c[0].Name).ToList();
			}
		}

		var outRows = new List<object[]>();
		List<Column> outColumns = null;
		long inserted = 0;
		foreach (var tuple in tuples)
		{
			// quelle.spalte → (ausdruck der Zeile)
			List<Tok> Source(List<Tok> expr)
			{
				var res = new List<Tok>();
				for (int k = 0; k < expr.Count; k++)
				{
					if (k + 2 < expr.Count && expr[k].IsName && expr[k].Name.Equals(sourceAlias, StringComparison.OrdinalIgnoreCase) && expr[k + 1].IsSym(".") && expr[k + 2].IsName)
					{
						int col = sourceCols.FindIndex(c => c.Equals(expr[k + 2].Name, StringComparison.OrdinalIgnoreCase));
						if (col < 0) throw new SqlError(207, $"Invalid column name '{expr[k + 2].Name}'.", 16);
						res.Add(new Tok(TK.Sym, "(", expr[k].Ws));
						res.AddRange(tuple[col]);
						res.Add(new Tok(TK.Sym, ")", ""));
						k += 2;
						continue;
					}
					res.Add(expr[k]);
				}
				return res;
			}

			if (!never)
			{
				var exists = new List<Tok> { new(TK.Word, "EXISTS", ""), new(TK.Sym, "(", ""), new(TK.Word, "SELECT", ""), new(TK.Num, "1", " "), new(TK.Word, "FROM", " ") };
				exists.AddRange(targetToks);
				exists.Add(new Tok(TK.Word, "AS", " "));
				exists.Add(new Tok(TK.Quoted, "[" + targetAlias + "]", " "));
				exists.Add(new Tok(TK.Word, "WHERE", " "));
				exists.AddRange(Source(on));
				exists.Add(new Tok(TK.Sym, ")", ""));
				if (Truth(exists)) continue;
			}

			// INSERT INTO ziel (spalten) VALUES (ausdrücke dieser Zeile)
			var ins = new List<Tok> { new(TK.Word, "INSERT", ""), new(TK.Word, "INTO", " ") };
			ins.AddRange(targetToks);
			ins.AddRange(Source(insert.Skip(1).ToList()));
			long rowid = InsertRow(ins, target);
			inserted++;
			if (outItems == null) continue;

			var row = Query($"SELECT * FROM main.\"{target.Replace("\"", "\"\"")}\" WHERE rowid = $r", null, out _, ("$r", rowid));
			var values = new List<object>();
			var types = new List<Column>();
			foreach (var item in outItems)
			{
				// INSERTED.spalte / INSERTED.* aus der eingefügten Zeile, sonst der Ausdruck über der Quellzeile
				if (item.Count >= 3 && item[0].Is("INSERTED") && item[1].IsSym("."))
				{
					if (item[2].IsSym("*")) { for (int c = 0; c < row.Columns.Count; c++) { values.Add(row.Rows[0][c]); types.Add(row.Columns[c]); } continue; }
					int col = row.Columns.FindIndex(c => c.Name.Equals(item[2].Name, StringComparison.OrdinalIgnoreCase));
					if (col < 0) throw new SqlError(207, $"Invalid column name '{item[2].Name}'.", 16);
					values.Add(row.Rows[0][col]);
					types.Add(new Column { Name = AliasOf(item) ?? row.Columns[col].Name, Type = row.Columns[col].Type });
					continue;
				}
				if (item.Count >= 1 && item[0].Is("DELETED")) throw Unsupported("OUTPUT DELETED");
				var expr = AliasOf(item) != null ? item.Take(item.Count - 2).ToList() : item;
				object v = Eval(Source(expr));
				values.Add(v);
				types.Add(new Column { Name = AliasOf(item) ?? (expr.Count == 3 && expr[2].IsName ? expr[2].Name : ""), Type = v == null ? null : SqlType.FromValues(new[] { v }) });
			}
			outColumns ??= types;
			outRows.Add(values.ToArray());
		}

		if (outInto != null)
		{
			string cols = outIntoCols == null ? "" : "(" + string.Join(", ", outIntoCols.Select(c => "\"" + c.Replace("\"", "\"\"") + "\"")) + ")";
			foreach (var r in outRows)
				Sql($"INSERT INTO \"{outInto.Replace("\"", "\"\"")}\" {cols} VALUES ({string.Join(", ", r.Select((_, k) => "$o" + k))})", r.Select((v, k) => ("$o" + k, v)).ToArray());
		}
		else if (outItems != null)
		{
			var rs = new ResultSet();
			for (int c = 0; c < (outColumns?.Count ?? outItems.Count); c++)
			{
				var known = outColumns?[c];
				var type = known?.Type ?? SqlType.FromValues(outRows.Select(r => r[c]));
				rs.Columns.Add(new Column { Name = known?.Name ?? "", Type = type });
			}
			rs.Rows.AddRange(outRows);
			session.Result(rs);
		}
		LastRowCount = inserted;
		Done(0xFD, true, 0xC3, inserted, inProc);
	}

	/// <summary>Führt ein übersetztes INSERT einer Zeile aus (mit IDENTITY-Schritt) und liefert die rowid der neuen Zeile.</summary>
	long InsertRow(List<Tok> ins, string target)
	{
		var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		string sql = Translator.Translate(ins, Var, views, out _);
		Catalog.FillViews(this, server, views);
		if (Session.Trace) Console.Error.WriteLine($"spid {session.Spid} sqlite: {sql}");
		var identity = Identity.Before(this, target, ins);
		Query(sql, null, out long changes);
		long rowid = Conn.Handle == null ? 0 : SQLitePCL.raw.sqlite3_last_insert_rowid(Conn.Handle);
		IdentityOverride = identity != null && changes > 0 ? Identity.After(this, identity.Value) : null;
		return IdentityOverride ?? rowid;
	}

	/// <summary>Alias eines Ausgabeelements (ausdruck AS name) oder null.</summary>
	static string AliasOf(List<Tok> item) => item.Count >= 3 && item[^2].Is("AS") && item[^1].IsName ? item[^1].Name : null;

	static int IndexAtDepth0(List<Tok> t, int from, string word)
	{
		int depth = 0;
		for (int j = from; j < t.Count; j++)
		{
			if (t[j].IsSym("(")) depth++;
			else if (t[j].IsSym(")")) depth--;
			else if (depth == 0 && t[j].Is(word)) return j;
		}
		return -1;
	}
}
