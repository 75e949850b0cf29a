// Stand-in für Microsoft SQL Server: zerlegt einen T-SQL-Batch in Token und Anweisungen (IF/ELSE, WHILE, BEGIN...END).
using System.Text;

namespace SqlServerStandIn;

enum TK { Word, Quoted, Str, Num, Var, Sym }

sealed class Tok
{
	public TK Kind;
	public string Text;
	public string Ws;
	public Tok(TK kind, string text, string ws) { Kind = kind; Text = text; Ws = ws; }
	public bool Is(string word) => (Kind == TK.Word) && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
	public bool IsSym(string s) => Kind == TK.Sym && Text == s;
	/// <summary>Name ohne [ ] oder " ".</summary>
	public string Name => Kind == TK.Quoted ? Text.Substring(1, Text.Length - 2).Replace("]]", "]") : Text;
	public bool IsName => Kind == TK.Word || Kind == TK.Quoted;
	public override string ToString() => Text;
}

sealed class Stmt
{
	public string Kind = "SQL"; // SQL, BLOCK, IF, WHILE
	public List<Tok> Toks = new();
	public List<Tok> Cond;
	public Stmt Then, Else;
	public List<Stmt> Block;
	public string First => Toks.Count > 0 ? Toks[0].Text.ToUpperInvariant() : "";
}

static class Parser
{
	public static List<Tok> Tokenize(string sql)
	{
		var list = new List<Tok>();
		int i = 0, n = sql.Length;
		var ws = new StringBuilder();
		while (i < n)
		{
			char c = sql[i];
			if (char.IsWhiteSpace(c)) { ws.Append(c); i++; continue; }
			if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; ws.Append(' '); continue; }
			if (c == '/' && i + 1 < n && sql[i + 1] == '*')
			{
				int depth = 0;
				do
				{
					if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
					else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; }
					else i++;
				} while (i < n && depth > 0);
				ws.Append(' ');
				continue;
			}
			int start = i;
			TK kind;
			string text;
			if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; text = ReadQuoted(sql, ref i, '\'', '\''); kind = TK.Str; }
			else if (c == '\'') { text = ReadQuoted(sql, ref i, '\'', '\''); kind = TK.Str; }
			else if (c == '[') { text = ReadQuoted(sql, ref i, '[', ']'); kind = TK.Quoted; }
			else if (c == '"') { text = ReadQuoted(sql, ref i, '"', '"'); kind = TK.Quoted; }
			else if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
			{
				i += 2;
				while (i < n && Uri.IsHexDigit(sql[i])) i++;
				text = "X'" + sql.Substring(start + 2, i - start - 2) + "'";
				kind = TK.Num;
			}
			else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
			{
				while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
				if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
				text = sql.Substring(start, i - start);
				kind = TK.Num;
			}
			else if (c == '@')
			{
				i++;
				while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
				text = sql.Substring(start, i - start);
				kind = TK.Var;
			}
			else if (char.IsLetter(c) || c == '_' || c == '#')
			{
				while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
				text = sql.Substring(start, i - start);
				kind = TK.Word;
			}
			else if (c == '!' && sql.Substring(i + 1).TrimStart().StartsWith('='))
			{
				i = sql.IndexOf('=', i) + 1;
				text = "!=";
				kind = TK.Sym;
			}
			else
			{
				string two = i + 1 < n ? sql.Substring(i, 2) : "";
				if (two is "<>" or "!=" or ">=" or "<=" or "!<" or "!>" or "||" or "+=" or "-=" or "*=" or "/=") { text = two; i += 2; }
				else { text = c.ToString(); i++; }
				kind = TK.Sym;
			}
			list.Add(new Tok(kind, text, ws.ToString()));
			ws.Clear();
		}
		return list;
	}

	static string ReadQuoted(string s, ref int i, char open, char close)
	{
		int start = i;
		i++;
		while (i < s.Length)
		{
			if (s[i] == close)
			{
				if (i + 1 < s.Length && s[i + 1] == close) { i += 2; continue; }
				i++;
				return s.Substring(start, i - start);
			}
			i++;
		}
		throw new SqlError(105, $"Unclosed quotation mark after the character string '{s.Substring(start + 1)}'.", 15);
	}

	public static string Render(IEnumerable<Tok> toks)
	{
		var sb = new StringBuilder();
		Tok prev = null;
		foreach (var t in toks)
		{
			if (prev != null) sb.Append(t.Ws.Length > 0 ? t.Ws : prev.Kind != TK.Sym && t.Kind != TK.Sym ? " " : "");
			sb.Append(t.Text);
			prev = t;
		}
		return sb.ToString();
	}

	static readonly HashSet<string> StmtStarts = new(StringComparer.OrdinalIgnoreCase)
	{
		"SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "IF", "ELSE", "WHILE", "BEGIN", "END", "COMMIT", "ROLLBACK", "SAVE",
		"EXEC", "EXECUTE", "CREATE", "DROP", "ALTER", "TRUNCATE", "USE", "PRINT", "BACKUP", "RESTORE", "DBCC", "RETURN", "KILL",
		"GO", "MERGE", "OPEN", "FETCH", "CLOSE", "DEALLOCATE", "BREAK", "CONTINUE"
	};

	public static List<Stmt> ParseBatch(List<Tok> t)
	{
		int i = 0;
		var list = new List<Stmt>();
		while (i < t.Count)
		{
			var s = ParseStmt(t, ref i);
			if (s != null) list.Add(s);
		}
		return list;
	}

	static Stmt ParseStmt(List<Tok> t, ref int i)
	{
		while (i < t.Count && t[i].IsSym(";")) i++;
		if (i >= t.Count) return null;
		var w = t[i];
		if (w.Is("GO")) { i++; return null; }
		if (w.Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION") || t[i + 1].Is("DISTRIBUTED"))))
		{
			if (i + 1 < t.Count && (t[i + 1].Is("TRY") || t[i + 1].Is("CATCH")))
				throw new SqlError(102, $"Incorrect syntax near '{t[i + 1].Text}'. (BEGIN TRY/CATCH is not supported by this server.)", 15);
			i++;
			var block = new Stmt { Kind = "BLOCK", Block = new List<Stmt>() };
			while (true)
			{
				while (i < t.Count && t[i].IsSym(";")) i++;
				if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near 'BEGIN': END expected.", 15);
				if (t[i].Is("END")) { i++; break; }
				var s = ParseStmt(t, ref i);
				if (s != null) block.Block.Add(s);
			}
			return block;
		}
		if (w.Is("IF") || w.Is("WHILE"))
		{
			var s = new Stmt { Kind = w.Text.ToUpperInvariant() };
			i++;
			s.Cond = ReadUntilStatement(t, ref i, null);
			s.Then = ParseStmt(t, ref i);
			if (s.Kind == "IF")
			{
				int j = i;
				while (j < t.Count && t[j].IsSym(";")) j++;
				if (j < t.Count && t[j].Is("ELSE")) { i = j + 1; s.Else = ParseStmt(t, ref i); }
			}
			return s;
		}
		var stmt = new Stmt();
		stmt.Toks.Add(w);
		i++;
		if (w.Is("CREATE") && i < t.Count && (t[i].Is("VIEW") || t[i].Is("PROCEDURE") || t[i].Is("PROC") || t[i].Is("FUNCTION") || t[i].Is("TRIGGER")))
		{
			while (i < t.Count) stmt.Toks.Add(t[i++]);
			return stmt;
		}
		stmt.Toks.AddRange(ReadUntilStatement(t, ref i, stmt.Toks[0]));
		if (i < t.Count && t[i].IsSym(";")) i++;
		return stmt;
	}

	/// <summary>Liest Token bis zum Beginn der nächsten Anweisung (auf Klammertiefe 0, ausserhalb von CASE...END).</summary>
	static List<Tok> ReadUntilStatement(List<Tok> t, ref int i, Tok first)
	{
		var res = new List<Tok>();
		int depth = 0, caseDepth = 0;
		bool seenSet = false, seenSelect = false, seenDml = false;
		string f = first?.Text.ToUpperInvariant();
		while (i < t.Count)
		{
			var k = t[i];
			if (k.IsSym("(")) depth++;
			else if (k.IsSym(")")) depth--;
			else if (k.Is("CASE")) caseDepth++;
			else if (depth == 0 && k.IsSym(";")) break;
			else if (k.Is("END") && caseDepth > 0) caseDepth--;
			else if (depth == 0 && caseDepth == 0 && k.Kind == TK.Word && StmtStarts.Contains(k.Text))
			{
				var prev = res.Count > 0 ? res[^1] : first;
				string u = k.Text.ToUpperInvariant();
				bool part = false;
				if (prev != null && ((prev.Is("ON") && u is "DELETE" or "UPDATE") || prev.Is("WITH") || prev.Is("FOR") || prev.Is("OF"))) part = true;
				else if (u == "SET" && ((f == "UPDATE" && !seenSet) || f == "ALTER" || (prev != null && (prev.Is("DELETE") || prev.Is("UPDATE"))))) { part = true; seenSet = true; }
				else if (u == "SELECT" && prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) part = true;
				else if (u == "SELECT" && f == "INSERT" && !seenSelect && !res.Any(x => x.Is("VALUES"))) { part = true; seenSelect = true; }
				else if (f == "WITH" && !seenDml && u is "SELECT" or "INSERT" or "UPDATE" or "DELETE") { part = true; seenDml = true; }
				else if (u == "EXEC" || u == "EXECUTE") part = f == "INSERT" && !seenSelect;
				else if (u == "FETCH" && prev != null && (prev.Is("ROWS") || prev.Is("ROW"))) part = true;
				else if (f == "MERGE" && prev != null && prev.Is("THEN") && u is "INSERT" or "UPDATE" or "DELETE") part = true;
				if (!part) break;
			}
			res.Add(k);
			i++;
		}
		return res;
	}
}
