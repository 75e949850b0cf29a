// Stand-in für Microsoft SQL Server: die T-SQL-Funktionen als SQLite-Funktionen, und SQLite-Fehler als SQL-Server-Fehlernummern.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

static class Functions
{
	public static void Register(Engine e, Server server, Session session)
	{
		var c = e.Conn;
		// Vergleich wie SQL_Latin1_General_CP1_CI_AS: ohne Rücksicht auf Gross/Klein, auch für Umlaute
		c.CreateCollation("CI_AS", (x, y) => string.Compare(x, y, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase));
		c.CreateFunction("GETDATE", () => DateTime.Now.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture), false);
		c.CreateFunction("GETUTCDATE", () => DateTime.UtcNow.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture), false);
		c.CreateFunction("SCOPE_IDENTITY", () => e.IdentityOverride ?? raw.sqlite3_last_insert_rowid(c.Handle), false);
		c.CreateFunction("ROW_COUNT", () => e.LastRowCount, false);
		c.CreateFunction("SPID", () => (long)session.Spid, false);
		c.CreateFunction("TRANCOUNT", () => (long)e.TranCount, false);
		c.CreateFunction("LAST_ERROR", () => (long)e.LastError, false);
		c.CreateFunction("FETCH_STATUS", () => (long)e.FetchStatus, false);
		c.CreateFunction("SERVER_NAME", () => Environment.MachineName, false);
		c.CreateFunction("SERVER_VERSION", () => Catalog.Version, false);
		c.CreateFunction("SERVERPROPERTY", (string p) => Catalog.ServerProperty(p, session), false);
		c.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
		c.CreateFunction("DB_NAME", (object[] a) => a.Length == 0 || a[0] == null ? e.Database : server.Databases().Where(d => d.Id == Convert.ToInt64(a[0])).Select(d => d.Name).FirstOrDefault(), false);
		c.CreateFunction("DB_ID", (object[] a) =>
		{
			string name = a.Length == 0 || a[0] == null ? e.Database : a[0].ToString();
			return server.Databases().Where(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(d => (long?)d.Id).FirstOrDefault();
		}, false);
		c.CreateFunction("OBJECT_ID", (object[] a) => Catalog.ObjectId(e, server, a[0]?.ToString()), false);
		c.CreateFunction("IDENT_CURRENT", (string t) => Catalog.IdentCurrent(e, t), false);
		c.CreateFunction("QUOTENAME", (object[] a) =>
		{
			if (a[0] == null) return null;
			string q = a.Length > 1 ? a[1]?.ToString() : "[";
			return q switch { "\"" => "\"" + a[0].ToString().Replace("\"", "\"\"") + "\"", "'" => "'" + a[0].ToString().Replace("'", "''") + "'", _ => "[" + a[0].ToString().Replace("]", "]]") + "]" };
		}, true);
		c.CreateFunction("TSQL_LEN", (string s) => s == null ? (long?)null : s.TrimEnd(' ').Length, true);
		c.CreateFunction("CHARINDEX", (object[] a) =>
		{
			if (a[0] == null || a[1] == null) return (long?)null;
			int start = a.Length > 2 && a[2] != null ? Math.Max(0, Convert.ToInt32(a[2]) - 1) : 0;
			string hay = a[1].ToString();
			return start > hay.Length ? 0 : hay.IndexOf(a[0].ToString(), start, StringComparison.OrdinalIgnoreCase) + 1;
		}, true);
		c.CreateFunction("LEFT", (string s, long n) => s?.Substring(0, (int)Math.Min(n, s.Length)), true);
		c.CreateFunction("RIGHT", (string s, long n) => s?.Substring(s.Length - (int)Math.Min(n, s.Length)), true);
		c.CreateFunction("CEILING", (double d) => Math.Ceiling(d), true);
		c.CreateFunction("FLOOR", (double d) => Math.Floor(d), true);
		c.CreateFunction("TSQL_DATETIME", (object v) => v switch
		{
			null => null,
			string str when SqlType.TryDate(str.Trim(), out var d) => d.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture),
			string str when DateTime.TryParseExact(str.Trim(), new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss" },
				CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) => d.ToString(SqlType.DateFormat, CultureInfo.InvariantCulture),
			long or double => new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)).ToString(SqlType.DateFormat, CultureInfo.InvariantCulture),
			_ => throw new SqlError(241, "Conversion failed when converting date and/or time from character string.")
		}, true);
		c.CreateFunction("YEAR", (string d) => Date(d)?.Year, true);
		c.CreateFunction("MONTH", (string d) => Date(d)?.Month, true);
		c.CreateFunction("DAY", (string d) => Date(d)?.Day, true);
		c.CreateFunction("DATEADD", (string part, double n, string d) => Date(d) is DateTime dt ? Add(part, n, dt).ToString(SqlType.DateFormat, CultureInfo.InvariantCulture) : null, true);
		c.CreateFunction("DATEDIFF", (string part, string a, string b) => Date(a) is DateTime x && Date(b) is DateTime y ? Diff(part, x, y) : (long?)null, true);
		c.CreateFunction("DATEPART", (string part, string d) => Date(d) is DateTime dt ? Part(part, dt) : (long?)null, true);
		// LIKE mit den Mustern von SQL Server ([a-z], [^a], %, _), ohne Rücksicht auf Gross/Klein
		c.CreateFunction("like", (string pattern, string value) => pattern == null || value == null ? (long?)null : Like(pattern, value, null) ? 1 : 0, true);
		c.CreateFunction("like", (string pattern, string value, string esc) => pattern == null || value == null ? (long?)null : Like(pattern, value, esc) ? 1 : 0, true);
	}

	static readonly Dictionary<string, Regex> likeCache = new();

	static bool Like(string pattern, string value, string esc)
	{
		// Muster mit char(1) davor: COLLATE ..._CS_ (Gross/Klein zählt)
		bool cs = pattern.StartsWith('\u0001');
		if (cs) pattern = pattern.Substring(1);
		Regex re;
		lock (likeCache)
			if (!likeCache.TryGetValue(pattern + "\0" + esc + cs, out re))
			{
				var sb = new StringBuilder("^");
				for (int i = 0; i < pattern.Length; i++)
				{
					char ch = pattern[i];
					if (esc != null && esc.Length > 0 && ch == esc[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
					if (ch == '%') sb.Append(".*");
					else if (ch == '_') sb.Append('.');
					else if (ch == '[' && pattern.IndexOf(']', i + 1) is int close and > 0)
					{
						string set = pattern.Substring(i + 1, close - i - 1);
						sb.Append('[').Append(set.StartsWith('^') ? "^" + set.Substring(1).Replace("\\", "\\\\") : set.Replace("\\", "\\\\")).Append(']');
						i = close;
					}
					else sb.Append(Regex.Escape(ch.ToString()));
				}
				re = new Regex(sb.Append('$').ToString(), (cs ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.Singleline | RegexOptions.CultureInvariant);
				likeCache[pattern + "\0" + esc + cs] = re;
			}
		return re.IsMatch(value);
	}

	static DateTime? Date(string s) => s != null && SqlType.TryDate(s, out var d) ? d : null;

	static string Norm(string part) => part.ToLowerInvariant() switch
	{
		"yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dy" or "y" => "dayofyear", "dd" or "d" => "day",
		"wk" or "ww" => "week", "dw" => "weekday", "hh" => "hour", "mi" or "n" => "minute", "ss" or "s" => "second", "ms" => "millisecond", var p => p
	};

	static DateTime Add(string part, double n, DateTime d) => Norm(part) switch
	{
		"year" => d.AddYears((int)n), "quarter" => d.AddMonths(3 * (int)n), "month" => d.AddMonths((int)n), "week" => d.AddDays(7 * (int)n),
		"hour" => d.AddHours((int)n), "minute" => d.AddMinutes((int)n), "second" => d.AddSeconds((int)n), "millisecond" => d.AddMilliseconds((int)n),
		_ => d.AddDays((int)n)
	};

	static long Diff(string part, DateTime a, DateTime b) => Norm(part) switch
	{
		"year" => b.Year - a.Year,
		"quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
		"month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
		"week" => ((b.Date - a.Date).Days + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7,
		"hour" => (long)Math.Floor((Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours),
		"minute" => (long)Math.Floor((Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes),
		"second" => (long)Math.Floor((Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds),
		"millisecond" => (long)(b - a).TotalMilliseconds,
		_ => (b.Date - a.Date).Days
	};

	static DateTime Trunc(DateTime d, long ticks) => new(d.Ticks - d.Ticks % ticks);

	static long Part(string part, DateTime d) => Norm(part) switch
	{
		"year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "week" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
		"weekday" => (int)d.DayOfWeek + 1, "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond, _ => d.Day
	};
}

static class Errors
{
	/// <summary>SQLite-Fehlermeldung → Fehler mit der Nummer, die SQL Server für denselben Fall meldet.</summary>
	public static SqlError FromSqlite(string msg, SqliteConnection conn)
	{
		msg = msg.Replace("SQLite Error 1: ", "").Trim('\'', ' ');
		Match m;
		if ((m = Regex.Match(msg, @"no such table: (?:main\.|temp\.)?(.+)")).Success) return new SqlError(208, $"Invalid object name '{m.Groups[1].Value}'.");
		if ((m = Regex.Match(msg, @"no such column: (.+)")).Success) return new SqlError(207, $"Invalid column name '{m.Groups[1].Value}'.");
		if ((m = Regex.Match(msg, @"(?:UNIQUE|PRIMARY KEY) constraint failed: (\w+)\.(\w+)")).Success)
			return new SqlError(2627, $"Violation of UNIQUE KEY constraint on column '{m.Groups[2].Value}'. Cannot insert duplicate key in object 'dbo.{m.Groups[1].Value}'.", 14);
		if ((m = Regex.Match(msg, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success)
			return new SqlError(515, $"Cannot insert the value NULL into column '{m.Groups[2].Value}', table '{m.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
		if (msg.Contains("FOREIGN KEY constraint failed")) return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint.");
		if ((m = Regex.Match(msg, @"(?:table|index|view) (?:""?)(\S+?)(?:""?) already exists")).Success) return new SqlError(2714, $"There is already an object named '{m.Groups[1].Value}' in the database.");
		if ((m = Regex.Match(msg, @"no such function: (\w+)")).Success) return new SqlError(195, $"'{m.Groups[1].Value}' is not a recognized built-in function name.", 15);
		if ((m = Regex.Match(msg, @"near ""(.*?)"": syntax error")).Success) return new SqlError(102, $"Incorrect syntax near '{m.Groups[1].Value}'.", 15);
		if (msg.Contains("database is locked") || msg.Contains("database table is locked")) return new SqlError(1222, "Lock request time out period exceeded.");
		if (msg.Contains("cannot commit") || msg.Contains("no transaction is active")) return new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		if (msg.Contains("CHECK constraint failed")) return new SqlError(547, "The statement conflicted with a CHECK constraint.");
		if (msg.Contains("Conversion failed")) return new SqlError(241, msg);
		if (msg.Contains("datatype mismatch")) return new SqlError(245, "Conversion failed (datatype mismatch).");
		return new SqlError(50000, msg);
	}
}
