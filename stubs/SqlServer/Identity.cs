// Stand-in für Microsoft SQL Server: IDENTITY(seed, increment). SQLite vergibt AUTOINCREMENT-Werte mit Schritt 1
// ab 1; hier beginnt die Zählung beim Startwert und ein INSERT ohne die IDENTITY-Spalte erhält Werte im Abstand des
// Schritts. sqlite_sequence.seq hält wie SQL Servers IDENT_CURRENT den zuletzt vergebenen Wert.
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Identity
{
	static readonly Regex Spec = new(@"/\*IDENTITY\((-?\d+),(-?\d+)\)\*/", RegexOptions.Compiled);

	public static long? Number(Tok t) => t.Kind == TK.Num && long.TryParse(t.Text, out long v) ? v : null;

	public static string Comment(long seed, long incr) => $"/*IDENTITY({seed},{incr})*/";

	/// <summary>Startwert und Schritt der IDENTITY-Spalte einer Tabelle (aus ihrem Schema); null für (1, 1) oder ohne Angabe.</summary>
	static (string column, long seed, long incr)? Of(Engine e, string table)
	{
		var rs = e.Query("SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name = $n COLLATE NOCASE", null, out _, ("$n", table));
		if (rs == null || rs.Rows.Count == 0 || rs.Rows[0][0] is not string sql) return null;
		var m = Spec.Match(sql);
		if (!m.Success) return null;
		long seed = long.Parse(m.Groups[1].Value), incr = long.Parse(m.Groups[2].Value);
		if (seed == 1 && incr == 1 || incr == 0) return null;
		// der Spaltenname steht vor "INTEGER PRIMARY KEY AUTOINCREMENT /*IDENTITY*/"
		var col = Regex.Match(sql.Substring(0, m.Index), @"[\[""`]?([^\s\[\]""`(,]+)[\]""`]?\s+INTEGER\s+PRIMARY\s+KEY\s+AUTOINCREMENT\s*$", RegexOptions.IgnoreCase);
		return col.Success ? (col.Groups[1].Value, seed, incr) : null;
	}

	static long? Current(Engine e, string table)
	{
		var rs = e.Query("SELECT seq FROM main.sqlite_sequence WHERE name = $n COLLATE NOCASE", null, out _, ("$n", table));
		return rs != null && rs.Rows.Count > 0 && rs.Rows[0][0] is { } v and not DBNull ? Convert.ToInt64(v) : null;
	}

	static void SetCurrent(Engine e, string table, long value)
	{
		e.Sql("DELETE FROM main.sqlite_sequence WHERE name = $n COLLATE NOCASE", ("$n", table));
		e.Sql("INSERT INTO main.sqlite_sequence (name, seq) VALUES ($n, $s)", ("$n", table), ("$s", value));
	}

	/// <summary>Nach CREATE TABLE: der erste vergebene Wert ist der Startwert.</summary>
	public static void Created(Engine e, string table)
	{
		if (Of(e, table) is { } id) SetCurrent(e, table, id.seed - id.incr);
	}

	/// <summary>Vor einem INSERT: merkt den aktuellen Wert, wenn die Tabelle einen eigenen Schritt hat und die Spalte nicht angegeben ist.</summary>
	public static (string table, string column, long incr, long current, long floor)? Before(Engine e, string table, List<Tok> t)
	{
		if (Of(e, table) is not { } id) return null;
		if (id.incr == 1) return null;

		int open = t.FindIndex(x => x.IsSym("("));
		int values = t.FindIndex(x => x.Is("VALUES") || x.Is("SELECT") || x.Is("DEFAULT"));
		if (open >= 0 && (values < 0 || open < values) && t.Skip(open).TakeWhile(x => !x.IsSym(")")).Any(x => x.IsName && x.Name.Equals(id.column, StringComparison.OrdinalIgnoreCase)))
			return null;
		long current = Current(e, table) ?? id.seed - id.incr;
		string q = "\"" + id.column.Replace("\"", "\"\"") + "\"";
		long max = e.Query($"SELECT IFNULL(MAX({q}), $c) FROM \"{table.Replace("\"", "\"\"")}\"", null, out _, ("$c", current)).Rows[0][0] is { } m and not DBNull ? Convert.ToInt64(m) : current;
		return (table, id.column, id.incr, current, Math.Max(current, max));
	}

	/// <summary>Nach dem INSERT: setzt die von SQLite vergebenen Werte (über dem bisher grössten) auf current+incr, +2*incr, ...; liefert den letzten.</summary>
	public static long? After(Engine e, (string table, string column, long incr, long current, long floor) s)
	{
		string q = "\"" + s.column.Replace("\"", "\"\"") + "\"", tq = "\"" + s.table.Replace("\"", "\"\"") + "\"";
		var rs = e.Query($"SELECT {q} FROM {tq} WHERE {q} > $c ORDER BY {q}", null, out _, ("$c", s.floor));
		var ids = rs?.Rows.Select(r => Convert.ToInt64(r[0])).ToList() ?? new List<long>();
		if (ids.Count == 0) return null;
		// absteigend, damit kein neuer Wert auf einen noch nicht verschobenen trifft (bei positivem Schritt)
		var order = Enumerable.Range(0, ids.Count);
		if (s.incr > 0) order = order.Reverse();
		foreach (int k in order)
			e.Sql($"UPDATE {tq} SET {q} = $v WHERE {q} = $o", ("$v", s.current + s.incr * (k + 1)), ("$o", ids[k]));
		long last = s.current + s.incr * ids.Count;
		SetCurrent(e, s.table, last);
		return last;
	}
}
