// Stand-in für Microsoft SQL Server: ALTER TABLE ... ADD CONSTRAINT ... FOREIGN KEY (...) REFERENCES t (...) [ON DELETE CASCADE],
// wie es EF6 beim Anlegen einer Datenbank schickt. SQLite kann einer bestehenden Tabelle keinen Fremdschlüssel geben; die
// Prüfung übernehmen Trigger (Fehler 547 wie SQL Server), vorhandene Zeilen werden wie WITH CHECK geprüft.
namespace SqlServerStandIn;

static class ForeignKey
{
	static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

	/// <summary>Name vor "(" ohne Schema (letzter Namensteil)</summary>
	static string LastName(List<Tok> t, int from, int to)
	{
		string name = null;
		for (int i = from; i < to; i++) if (t[i].IsName) name = t[i].Name;
		return name;
	}

	static List<string> Columns(List<Tok> t, int open) =>
		t.GetRange(open + 1, Translator.Match(t, open) - open - 1).Where(x => x.IsName).Select(x => x.Name).ToList();

	/// <summary>true, wenn die Anweisung ein ADD CONSTRAINT ... FOREIGN KEY war (und ausgeführt ist)</summary>
	public static bool Add(Engine e, List<Tok> t)
	{
		int add = t.FindIndex(x => x.Is("ADD"));
		int fk = t.FindIndex(x => x.Is("FOREIGN"));
		int refs = t.FindIndex(x => x.Is("REFERENCES"));
		if (add < 0 || fk < 0 || refs < 0 || !t[add + 1].Is("CONSTRAINT")) return false;
		string child = LastName(t, 2, t.FindIndex(x => x.Is("WITH") || x.Is("ADD")));
		string name = t[add + 2].Name;
		var cols = Columns(t, fk + 2);
		int popen = t.FindIndex(refs, x => x.IsSym("("));
		string parent = LastName(t, refs + 1, popen);
		var pcols = Columns(t, popen);
		int onDelete = t.FindIndex(refs, x => x.Is("DELETE"));
		bool cascade = onDelete > 0 && onDelete + 1 < t.Count && t[onDelete + 1].Is("CASCADE");
		if (cols.Count != pcols.Count || cols.Count == 0) throw new SqlError(1769, $"Foreign key '{name}' references invalid column list.");

		string match(string c, string p) => string.Join(" AND ", cols.Select((x, i) => $"{p}.{Q(pcols[i])} = {c}.{Q(x)}"));
		string notNull(string c) => string.Join(" AND ", cols.Select(x => $"{c}.{Q(x)} IS NOT NULL"));
		string missing(string c) => $"{notNull(c)} AND NOT EXISTS (SELECT 1 FROM {Q(parent)} p WHERE {match(c, "p")})";

		// WITH CHECK: vorhandene Zeilen müssen passen
		var bad = e.Query($"SELECT count(*) FROM {Q(child)} c WHERE {missing("c")}", null, out _);
		if (Convert.ToInt64(bad.Rows[0][0]) > 0)
			throw new SqlError(547, $"The ALTER TABLE statement conflicted with the FOREIGN KEY constraint \"{name}\". The conflict occurred in table \"dbo.{parent}\".");

		string fail = "SELECT RAISE(ABORT, 'FOREIGN KEY constraint failed');";
		e.Sql($"CREATE TRIGGER {Q(name + "$ins")} BEFORE INSERT ON {Q(child)} WHEN {missing("NEW")} BEGIN {fail} END");
		e.Sql($"CREATE TRIGGER {Q(name + "$upd")} BEFORE UPDATE ON {Q(child)} WHEN {missing("NEW")} BEGIN {fail} END");
		string children = $"SELECT 1 FROM {Q(child)} c WHERE {match("c", "OLD")}";
		e.Sql(cascade
			? $"CREATE TRIGGER {Q(name + "$del")} AFTER DELETE ON {Q(parent)} BEGIN DELETE FROM {Q(child)} WHERE {string.Join(" AND ", cols.Select((x, i) => $"{Q(x)} = OLD.{Q(pcols[i])}"))}; END"
			: $"CREATE TRIGGER {Q(name + "$del")} BEFORE DELETE ON {Q(parent)} WHEN EXISTS ({children}) BEGIN {fail} END");
		e.Sql($"CREATE TRIGGER {Q(name + "$key")} BEFORE UPDATE ON {Q(parent)} WHEN ({string.Join(" OR ", pcols.Select(x => $"OLD.{Q(x)} IS NOT NEW.{Q(x)}"))}) AND EXISTS ({children}) BEGIN {fail} END");
		return true;
	}
}
