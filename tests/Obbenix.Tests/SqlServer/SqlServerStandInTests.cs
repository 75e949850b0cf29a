using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Obbenix.Tests.SqlServer
{
	/// <summary>Startet den SQL-Server-Stand-in (stubs/SqlServer) als eigenen Prozess auf einem freien Loopback-Port.</summary>
	public sealed class SqlStandInFixture : IDisposable
	{
		readonly Process process;
		public readonly string DataDir;
		public readonly int Port;

		public SqlStandInFixture()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "Obbenix.sln"))) root = Path.GetDirectoryName(root);
			string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "SqlServer.dll");
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			DataDir = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
			process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {Port} --data \"{DataDir}\"") { UseShellExecute = false, RedirectStandardOutput = true });
			for (int i = 0; i < 200; i++)
			{
				try { using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, Port); return; } }
				catch (SocketException) { Thread.Sleep(100); }
			}
			throw new InvalidOperationException("SQL Server stand-in did not start: " + dll);
		}

		public SqlConnection Open(string database, bool mars = false)
		{
			var c = new SqlConnection($"Data Source=127.0.0.1,{Port};Initial Catalog={database};User ID=sa;Password=sa;Pooling=false;MultipleActiveResultSets={mars}");
			c.Open();
			return c;
		}

		/// <summary>Legt eine neue Datenbank an und öffnet sie.</summary>
		public SqlConnection NewDatabase(string name)
		{
			using (var master = Open("master")) Exec(master, $"CREATE DATABASE [{name}]");
			return Open(name);
		}

		public static object Exec(SqlConnection c, string sql, SqlTransaction tx = null, params SqlParameter[] pars)
		{
			using (var cmd = new SqlCommand(sql, c, tx))
			{
				cmd.Parameters.AddRange(pars);
				return cmd.ExecuteScalar();
			}
		}

		public void Dispose()
		{
			if (!process.HasExited) process.Kill();
			process.WaitForExit(5000);
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}

	public class SqlServerStandInTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public SqlServerStandInTests(SqlStandInFixture server) { this.server = server; }

		const string CreateClient = "CREATE TABLE [dbo].[Client] ( clientID int IDENTITY(1,1) NOT NULL, name [nvarchar](50) NULL, amount [numeric](19, 4) NULL, docDate [datetime] NULL, isDeleted [bit] NULL, CONSTRAINT [PK_Client] PRIMARY KEY (clientID))";

		static SqlParameter P(string name, object value) => new SqlParameter(name, value);

		[Fact]
		public void IdentityColumnNumbersRowsAndScopeIdentityReturnsTheNewId()
		{
			using (var c = server.NewDatabase("Identity"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				var first = SqlStandInFixture.Exec(c, "INSERT INTO [Client] (name) VALUES (@n); SELECT SCOPE_IDENTITY()", null, P("@n", "A"));
				SqlStandInFixture.Exec(c, "INSERT INTO [Client] (name) VALUES (@n)", null, P("@n", "B"));
				var second = SqlStandInFixture.Exec(c, "SELECT @@IDENTITY");
				Assert.Equal(1m, first);
				Assert.Equal(2m, second);
				Assert.Equal("B", SqlStandInFixture.Exec(c, "SELECT name FROM [dbo].[Client] WHERE clientID = 2"));
			}
		}

		[Fact]
		public void TopLimitsTheOuterSelectAndASubquery()
		{
			using (var c = server.NewDatabase("Top"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				foreach (var n in new[] { "c", "a", "b" }) SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES (@n)", null, P("@n", n));
				using (var cmd = new SqlCommand("SELECT TOP 2 name, (SELECT TOP 1 x.name FROM Client x ORDER BY x.name DESC) AS last FROM Client ORDER BY name", c))
				using (var r = cmd.ExecuteReader())
				{
					Assert.True(r.Read()); Assert.Equal("a", r.GetString(0)); Assert.Equal("c", r.GetString(1));
					Assert.True(r.Read()); Assert.Equal("b", r.GetString(0));
					Assert.False(r.Read());
				}
			}
		}

		[Fact]
		public void RolledBackTransactionLeavesNoRowsAndCommittedOneKeepsThem()
		{
			using (var c = server.NewDatabase("Tx"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				using (var tx = c.BeginTransaction())
				{
					SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES (@n)", tx, P("@n", "gone"));
					Assert.Equal(1, SqlStandInFixture.Exec(c, "SELECT COUNT(*) FROM Client", tx));
					tx.Rollback();
				}
				using (var tx = c.BeginTransaction())
				{
					SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES (@n)", tx, P("@n", "kept"));
					tx.Commit();
				}
				Assert.Equal("kept", SqlStandInFixture.Exec(c, "SELECT name FROM Client"));
			}
		}

		[Fact]
		public void MarsConnectionRunsACommandWhileAReaderIsOpenInOneTransaction()
		{
			// ObbenixSqlConnection öffnet mit MultipleActiveResultSets = true
			using (var c = server.NewDatabase("Mars")) SqlStandInFixture.Exec(c, CreateClient);
			using (var c = server.Open("Mars", mars: true))
			using (var tx = c.BeginTransaction())
			{
				foreach (var n in new[] { "a", "b" }) SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES (@n)", tx, P("@n", n));
				using (var cmd = new SqlCommand("SELECT clientID FROM Client ORDER BY clientID", c, tx))
				using (var r = cmd.ExecuteReader())
					while (r.Read())
						SqlStandInFixture.Exec(c, "UPDATE Client SET name = name + '!' WHERE clientID = @id", tx, P("@id", r.GetInt32(0)));
				tx.Commit();
			}
			using (var c = server.Open("Mars"))
				Assert.Equal("a!", SqlStandInFixture.Exec(c, "SELECT name FROM Client WHERE clientID = 1"));
		}

		[Theory]
		[InlineData("SELECT * FROM [NoSuchTable]", 208)]
		[InlineData("EXEC sp_nosuchproc", 2812)]
		[InlineData("MERGE [Client] AS t USING [Client] AS s ON 1 = 1 WHEN MATCHED THEN DELETE;", 102)]
		public void ErrorsComeAsSqlServerErrorNumbersAndTheConnectionGoesOn(string sql, int number)
		{
			using (var c = server.Open("master"))
			{
				var e = Assert.Throws<SqlException>(() => SqlStandInFixture.Exec(c, sql));
				Assert.Equal(number, e.Number);
				Assert.Equal(1, SqlStandInFixture.Exec(c, "SELECT 1"));
			}
		}

		[Fact]
		public void TypedParametersComeBackWithTheirColumnTypes()
		{
			using (var c = server.NewDatabase("Types"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				var date = new DateTime(2024, 2, 29, 13, 45, 10);
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name, amount, docDate, isDeleted) VALUES (@n, @a, @d, @b)", null,
					P("@n", "Müller"), P("@a", 1234.5678m), P("@d", date), P("@b", true));
				using (var cmd = new SqlCommand("SELECT name, amount, docDate, isDeleted FROM Client WHERE name = @n AND docDate = @d", c))
				{
					cmd.Parameters.AddWithValue("@n", "MÜLLER");
					cmd.Parameters.AddWithValue("@d", date);
					using (var r = cmd.ExecuteReader())
					{
						Assert.True(r.Read());
						Assert.Equal("Müller", r.GetString(0));
						Assert.Equal(1234.5678m, r.GetDecimal(1));
						Assert.Equal(date, r.GetDateTime(2));
						Assert.True(r.GetBoolean(3));
					}
				}
			}
		}

		[Fact]
		public void RankTableFormsOfTzDBManagerPageThroughATempTable()
		{
			// die Formen, die TzDBManager für Ranglisten-Tabellen baut (GetCheckAndDeleteString, GetCreateString, GetInsertIntoString)
			using (var c = server.NewDatabase("Rank"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "SET IDENTITY_INSERT [dbo].[Client] ON INSERT INTO [Client] ( clientID, name ) VALUES ( @id, @n )  SET IDENTITY_INSERT [dbo].[Client] OFF", null, P("@id", 7), P("@n", "z"));
				SqlStandInFixture.Exec(c, "INSERT INTO [Client] ( name ) VALUES ( 'y' )");
				const string drop = "IF OBJECT_ID('tempdb..##Client') IS NOT NULL \n                                DROP TABLE [##Client]";
				SqlStandInFixture.Exec(c, drop);
				SqlStandInFixture.Exec(c, "CREATE TABLE [##Client] ( rank int identity not null, [clientID] int NULL, [name] [nvarchar](50) NULL, CONSTRAINT [PK_RANK_Client] PRIMARY KEY (rank))");
				SqlStandInFixture.Exec(c, "INSERT INTO [##Client](clientID, name) SELECT clientID, name FROM [Client]   ORDER BY name");
				using (var cmd = new SqlCommand("SELECT * FROM [##Client] WHERE rank BETWEEN 2 AND 2", c))
				using (var r = cmd.ExecuteReader())
				{
					Assert.True(r.Read());
					Assert.Equal(7, r["clientID"]);
					Assert.Equal("z", r["name"]);
					Assert.False(r.Read());
				}
				SqlStandInFixture.Exec(c, drop);
				Assert.Equal(DBNull.Value, SqlStandInFixture.Exec(c, "SELECT OBJECT_ID('tempdb..##Client')"));
			}
		}

		[Fact]
		public void MaintenanceBatchSetsRecoveryThroughDynamicSqlAndShrinks()
		{
			// SQLServerQueries: Recovery-Modell per EXECUTE(@SQLString), dann DBCC SHRINKDATABASE(@dbname)
			using (var c = server.NewDatabase("Shrink"))
			{
				SqlStandInFixture.Exec(c, "DECLARE @DBName nvarchar(256)\r\nSET @DBName = QUOTENAME(DB_NAME())\r\nDECLARE @SQLString nvarchar(300)\r\nSET @SQLString = 'ALTER DATABASE ' + @DBName + ' SET RECOVERY SIMPLE'\r\nEXECUTE( @SQLString )");
				SqlStandInFixture.Exec(c, "DBCC SHRINKDATABASE(@dbname)", null, P("@dbname", "Shrink"));
				var e = Assert.Throws<SqlException>(() => SqlStandInFixture.Exec(c, "EXECUTE('ALTER DATABASE [NoSuchDb] SET RECOVERY SIMPLE')"));
				Assert.Equal(5011, e.Number);
			}
		}

		[Fact]
		public void IndexMaintenanceScriptOfSQLServerQueriesReorganizesTheIndexes()
		{
			// das Skript "Simple Rebuild and Reorganize Table indexes" aus 009 (Cursor, WHILE/BREAK, SELECT INTO #tmp, EXEC(@command));
			// mit Untergrenze -1 %, damit jeder Index behandelt wird
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "Obbenix.sln"))) root = Path.GetDirectoryName(root);
			string line = File.ReadAllLines(Path.Combine(root, "009_JalraRex/src/JalraRex/SQLQUERIES/SQLServerQueries.cs")).First(l => l.Contains("Simple Rebuild"));
			string script = System.Text.RegularExpressions.Regex.Unescape(line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1))
				.Replace("SET @frag_lower_limit =  5.0;", "SET @frag_lower_limit = -1.0;");
			using (var c = server.NewDatabase("Reindex"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "CREATE INDEX IX_Client_name ON Client (name)");
				var messages = new List<string>();
				c.InfoMessage += (s, e) => messages.Add(e.Message);
				SqlStandInFixture.Exec(c, script);
				Assert.Contains("Executed: ALTER INDEX [IX_Client_name] ON [dbo].[Client] REORGANIZE", string.Join("\n", messages));
			}
		}

		[Fact]
		public void BackupAndRestoreBringBackTheSavedRows()
		{
			string bak = Path.Combine(server.DataDir, "saved.bak");
			using (var c = server.NewDatabase("Backup"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES ('saved')");
				SqlStandInFixture.Exec(c, $"BACKUP DATABASE [Backup] TO DISK = '{bak}' WITH INIT");
				SqlStandInFixture.Exec(c, "DELETE FROM Client");
			}
			using (var master = server.Open("master"))
				SqlStandInFixture.Exec(master, $"RESTORE DATABASE [Backup] FROM DISK = '{bak}' WITH REPLACE");
			using (var c = server.Open("Backup"))
				Assert.Equal("saved", SqlStandInFixture.Exec(c, "SELECT name FROM Client"));
		}

		// So sendet EF Core 3.1 vier und mehr Einfügungen mit IDENTITY in einem SaveChanges
		const string EfInsertBatch = @"SET NOCOUNT ON;
DECLARE @inserted0 TABLE ([clientID] int, [_Position] [int]);
MERGE [Client] USING (
VALUES (@p0, @p1, 0),
(@p2, @p3, 1),
(@p4, @p5, 2),
(@p6, @p7, 3)) AS i ([name], [amount], _Position) ON 1=0
WHEN NOT MATCHED THEN
INSERT ([name], [amount])
VALUES (i.[name], i.[amount])
OUTPUT INSERTED.[clientID], i._Position
INTO @inserted0;

SELECT [t].[clientID], [t].[name] FROM [Client] t
INNER JOIN @inserted0 i ON ([t].[clientID] = [i].[clientID])
ORDER BY [i].[_Position];";

		[Fact]
		public void MergeBatchOfEfCoreInsertsEveryRowAndReturnsTheNewIdsInPositionOrder()
		{
			using (var c = server.NewDatabase("MergeBatch"))
			{
				SqlStandInFixture.Exec(c, CreateClient.Replace("IDENTITY(1,1)", "IDENTITY(10,5)"));
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES ('vorher')");
				var names = new[] { "d", "a", "c", "b" };
				var ids = new List<(int, string)>();
				using (var cmd = new SqlCommand(EfInsertBatch, c))
				{
					for (int k = 0; k < 4; k++) { cmd.Parameters.AddWithValue("@p" + 2 * k, names[k]); cmd.Parameters.AddWithValue("@p" + (2 * k + 1), 1.25m * k); }
					using (var r = cmd.ExecuteReader())
						while (r.Read()) ids.Add((r.GetInt32(0), r.GetString(1)));
				}
				Assert.Equal(new[] { (15, "d"), (20, "a"), (25, "c"), (30, "b") }, ids);
				Assert.Equal(3.75m, SqlStandInFixture.Exec(c, "SELECT amount FROM Client WHERE clientID = 30"));
				// die Tabellenvariable gilt nur im Batch
				Assert.Throws<SqlException>(() => SqlStandInFixture.Exec(c, "SELECT COUNT(*) FROM @inserted0"));
			}
		}

		[Fact]
		public void MergeInsertsOnlyTheSourceRowsWithoutAMatchAndOutputsThem()
		{
			using (var c = server.NewDatabase("MergeMatch"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name) VALUES ('a')");
				var output = new List<(int, string)>();
				using (var cmd = new SqlCommand("MERGE INTO Client AS t USING (VALUES ('a'), ('b'), ('c')) AS s (name) ON t.name = s.name WHEN NOT MATCHED BY TARGET THEN INSERT (name) VALUES (s.name) OUTPUT INSERTED.clientID, s.name;", c))
				using (var r = cmd.ExecuteReader())
					while (r.Read()) output.Add((r.GetInt32(0), r.GetString(1)));
				Assert.Equal(new[] { (2, "b"), (3, "c") }, output);
				Assert.Equal(3, SqlStandInFixture.Exec(c, "SELECT COUNT(*) FROM Client"));
				var e = Assert.Throws<SqlException>(() => SqlStandInFixture.Exec(c, "MERGE Client AS t USING (VALUES ('a')) AS s (name) ON t.name = s.name WHEN MATCHED THEN DELETE;"));
				Assert.Equal(102, e.Number);
			}
		}

		[Fact]
		public void TextConcatenationAfterACastAndSumKeepTheTypesOfSqlServer()
		{
			using (var c = server.NewDatabase("Concat"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name, amount) VALUES ('Bern', 12.5), ('Thun', 0.25)");
				// EF Core: c.Id + ""/"" + c.Name
				Assert.Equal("1/Bern", SqlStandInFixture.Exec(c, "SELECT (CAST([c].[clientID] AS nvarchar(max)) + N'/') + [c].[name] FROM [Client] AS [c] WHERE [c].[clientID] = 1"));
				Assert.Equal("Thun: 2", SqlStandInFixture.Exec(c, "SELECT [c].[name] + (N': ' + CAST([c].[clientID] AS nvarchar(max))) FROM [Client] AS [c] WHERE [c].[clientID] = 2"));
				Assert.Equal(3, SqlStandInFixture.Exec(c, "SELECT [c].[clientID] + (1 + 1) FROM [Client] AS [c] WHERE [c].[clientID] = 1"));
				// SUM über numeric(19,4) ist decimal(38,4), auch in COALESCE wie bei EF Core
				using (var cmd = new SqlCommand("SELECT COALESCE(SUM([c].[amount]), 0.0), SUM(amount) FROM [Client] AS [c]", c))
				using (var r = cmd.ExecuteReader())
				{
					Assert.True(r.Read());
					Assert.Equal(12.75m, r.GetDecimal(0));
					Assert.Equal(4, r.GetSqlDecimal(0).Scale);
					Assert.Equal(4, r.GetSqlDecimal(1).Scale);
				}
			}
		}

		// Rechnen mit einer numeric-Spalte gibt decimal, auch wenn das Ergebnis ganzzahlig ist (Saldo der Rechnung: der Server
		// liest ihn mit (decimal))
		[Fact]
		public void ArithmeticWithANumericColumnIsDecimal()
		{
			using (var c = server.NewDatabase("Arithmetic"))
			{
				SqlStandInFixture.Exec(c, CreateClient);
				SqlStandInFixture.Exec(c, "INSERT INTO Client (name, amount) VALUES ('Bern', 1081)");
				using (var cmd = new SqlCommand("SELECT ([Client].amount) * -((3 - 2) * 2 - 1) AS balance, [Client].clientID + 1 AS next FROM [Client]", c))
				using (var r = cmd.ExecuteReader())
				{
					Assert.True(r.Read());
					Assert.Equal(typeof(decimal), r.GetFieldType(0));
					Assert.Equal(-1081m, r.GetDecimal(0));
					Assert.Equal(typeof(int), r.GetFieldType(1));
				}
			}
		}
	}
}
