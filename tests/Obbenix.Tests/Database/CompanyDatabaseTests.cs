using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Database
{
	/// <summary>Neue Firmendatenbank aus dem Skript (014 TzSQLManager.CreateDradeRen) auf dem SQL-Server-Stand-in.</summary>
	public class CompanyDatabaseTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public CompanyDatabaseTests(SqlStandInFixture server) { this.server = server; }

		/// <summary>Mandantendatenbank mit offener Verbindung für TzDBManager.</summary>
		internal sealed class OpenDBInfo : IDBInfo
		{
			public OpenDBInfo(SqlConnection c, string login) { SQLConnection = c; Login = login; }
			public int LocLanguageID => 1;
			public string Login { get; }
			public string DatabaseID => SQLConnection.Database;
			public SqlConnection SQLConnection { get; }
			public SqlTransaction SQLTransaction => null;
			public DateTime LastTimeStamp { get; set; }
			public List<TzDataRow> UserClients { get; } = new List<TzDataRow>();
			public List<TzDataRow> Users { get; } = new List<TzDataRow>();
			public IErrorManager ErrorManager { get; } = new TzErrorManager();
			public IObbenixSqlConnection ObbenixSQLConnection => null;
			// wie der Server (TzNetClient.CheckSqlCommandState): ein SQL-Fehler wird gemeldet
			public SqlException LastError;
			public TzCommandError CheckSqlCommandState(SqlCommand cmd, SqlException ex)
			{
				if (ex == null) return TzCommandError.OK;
				LastError = ex;
				return TzCommandError.SQL_INTERNAL_FAULT;
			}
			public bool IsTestMode => true;
		}

		void Create(string database, bool withUser = true)
		{
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
				Assert.Null(manager.CreateDradeRen(database, true, true, null, null, withUser));
				manager.Disconnect();
			}
		}

		static TzDataTable Select(SqlConnection c, TzTable table, params Enum[] fields)
		{
			var dbm = new TzDBManager(new OpenDBInfo(c, "TopUser"), table) { CheckLicense = false };
			dbm.SelFlt = dbm.SelFlt.Empty;
			foreach (Enum f in fields) dbm.SelFlt = dbm.SelFlt | f;
			Assert.Equal(TzCommandError.OK, dbm.dbSelect(out TzDataTable dt));
			return dt;
		}

		[Fact]
		public void CreateMakesEveryTableWithTheVersionAndTheDefaultUser()
		{
			Create("Firma");
			using (SqlConnection c = server.Open("Firma"))
			{
				foreach (TzTable table in Enum.GetValues(typeof(TzTable)))
				{
					TzTableSettingsAttribute st = TzAttributProvider.GetTableSettingsAttribute(table);
					if (st == null || st.IsVirtual) continue;
					Assert.True(Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @t", null, new SqlParameter("@t", st.Name))) == 1, st.Name);
				}

				TzDataTable info = Select(c, TzTable.DBInfo, TzDBInfoFilter.dbVersion);
				Assert.Equal(new TzVersion("10.1.5.1060"), new TzVersion(info.Rows[0][TzDBInfoFilter.dbVersion].StringValue));

				// Anmeldung wie der Server sie prüft: SHA256(login klein + Passwort, salt), Vorgabe-Passwort leer
				TzDataTable users = Select(c, TzTable.UserAccount, TzUserAccountFilter.login, TzUserAccountFilter.passHash, TzUserAccountFilter.salt, TzUserAccountFilter.userGroupFID);
				TzDataRow user = Assert.Single(users.Rows.Cast<TzDataRow>());
				Assert.Equal("TopUser", user[TzUserAccountFilter.login].StringTrimValue);
				Assert.Equal(TzUtils.getHashSHA256("topuser" + string.Empty, user[TzUserAccountFilter.salt].BytesValue), user[TzUserAccountFilter.passHash].StringTrimValue);
				Assert.NotEqual(TzUtils.getHashSHA256("topuser" + "x", user[TzUserAccountFilter.salt].BytesValue), user[TzUserAccountFilter.passHash].StringTrimValue);
				Assert.Equal("Administrator", SqlStandInFixture.Exec(c, "SELECT name FROM [UserGroup] WHERE userGroupID = " + user[TzUserAccountFilter.userGroupFID].IntValue));
			}
		}

		[Fact]
		public void CreateWithoutUserLeavesOutTheDefaultGroupAndUserButNotTheSystemRows()
		{
			Create("OhneBenutzer", withUser: false);
			using (SqlConnection c = server.Open("OhneBenutzer"))
			{
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM [UserAccount]")));
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM [UserGroup]")));
				Assert.Equal(Enum.GetValues(typeof(TzPaymentType)).Cast<int>().Where(v => v > 0).Distinct().Count(), Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM [PayType]")));
				Assert.Equal("Debtor", SqlStandInFixture.Exec(c, "SELECT name FROM [PersonRole] WHERE personRoleID = " + (int)TzPersonRole.DebtorPerson));
			}
		}

		[Fact]
		public void CreateOnAnExistingDatabaseLeavesItAsItIs()
		{
			Create("Bestehend");
			using (SqlConnection c = server.Open("Bestehend"))
				SqlStandInFixture.Exec(c, "DELETE FROM [PayType]");
			Create("Bestehend");
			using (SqlConnection c = server.Open("Bestehend"))
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM [PayType]")));
		}
	
		static TzDataRow Insert(SqlConnection c, TzTable table, Action<TzDataRow> fill)
		{
			var info = new OpenDBInfo(c, "TopUser");
			var dbm = new TzDBManager(info, table);
			fill(dbm.DataRow);
			Assert.True(dbm.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			return dbm.DataRow;
		}

		[Fact]
		public void DBManagerInsertsAndSelectsClientAccountAndTransaction()
		{
			Create("Buchhaltung");
			using (SqlConnection c = server.Open("Buchhaltung"))
			{
				int client = Insert(c, TzTable.Client, r => { r[TzClientFilter.name].Value = "Muster AG"; r[TzClientFilter.code].Value = "MU"; }).ID;
				int account = Insert(c, TzTable.Account, r => { r[TzAccountFilter.accTypeFID].Value = (int)TzAccountTypeEnum.Assets; r[TzAccountFilter.startingBalance].Value = 12.5m; }).ID;
				Guid transaction = Insert(c, TzTable.Transaction, r => r[TzTransactionFilter.docNum].Value = 4711).Guid;
				Assert.True(client > 0, "client " + client);
				Assert.True(account > 0, "account " + account);
				Assert.NotEqual(Guid.Empty, transaction);

				var dbm = new TzDBManager(new OpenDBInfo(c, "TopUser"), TzTable.Client);
				dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.clientID | TzClientFilter.name;
				dbm.Criteria.Add(TzClientFilter.code, TzSQLOperator.EQUAL, "MU", true);
				Assert.Equal(TzCommandError.OK, dbm.dbSelect(out TzDataTable clients));
				TzDataRow row = Assert.Single(clients.Rows.Cast<TzDataRow>());
				Assert.Equal(client, row[TzClientFilter.clientID].IntValue);
				Assert.Equal("Muster AG", row[TzClientFilter.name].StringTrimValue);

				Assert.Equal(12.5m, Select(c, TzTable.Account, TzAccountFilter.accountID, TzAccountFilter.startingBalance).Rows.Cast<TzDataRow>().Single(r => r.ID == account)[TzAccountFilter.startingBalance].DecimalValue);
				Assert.Equal(4711, Select(c, TzTable.Transaction, TzTransactionFilter.transactionID, TzTransactionFilter.docNum).Rows.Cast<TzDataRow>().Single(r => r.Guid == transaction)[TzTransactionFilter.docNum].IntValue);
			}
		}

		[Fact]
		public void DemoLicenceRefusesTheBudgetTablesAndWritesNothing()
		{
			Create("Budgetiert");
			using (SqlConnection c = server.Open("Budgetiert"))
			{
				var dbm = new TzDBManager(new OpenDBInfo(c, "TopUser"), TzTable.Budget);
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, dbm.dbInsert());
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, dbm.dbSelect(out TzDataTable _));
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT count(*) FROM [Budget]")));
			}
		}

		[Fact]
		public void BackupRestoresTheCompanyDatabaseAndAMissingBackupFileIsRefused()
		{
			Create("Gesichert");
			string file = System.IO.Path.Combine(server.DataDir, "backups", "Gesichert.bak");
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
				Assert.Null(manager.BackupDB("Gesichert", file));
				Assert.Null(manager.RestoreDB("Wiederhergestellt", file));
				Assert.Contains("Cannot open backup device", manager.RestoreDB("Fehlt", file + ".fehlt"));
				manager.Disconnect();
			}
			using (SqlConnection c = server.Open("Wiederhergestellt"))
				Assert.Equal("TopUser", SqlStandInFixture.Exec(c, "SELECT login FROM [UserAccount]"));
		}

		/// <summary>Startet 016 "Obbenix SQL Restore" (build/programs/SqlRestore) mit eigenem, leerem Anwendungsordner.</summary>
		int RunSqlRestore(string home, string verb, string database, string file)
		{
			string root = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			string exe = System.IO.Path.Combine(root, "build/programs/SqlRestore/bin/Debug/SqlRestore.exe");
			// Argumente mit Wert wie -path="..." (TzCommandLineManager.GetArgValue liest die Anführungszeichen mit)
			string Arg(string name, string value) => $"-{name}=\\\"{value}\\\"";
			string args = string.Join(" ", verb, Arg("instance", "127.0.0.1," + server.Port), Arg("database", database), Arg("login", "sa"), Arg("password", "sa"), Arg("path", file));
			bool mono = Type.GetType("Mono.Runtime") != null;
			var psi = new System.Diagnostics.ProcessStartInfo(mono ? "mono" : exe, (mono ? $"\"{exe}\" " : "") + args) { UseShellExecute = false };
			psi.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
			using (var p = System.Diagnostics.Process.Start(psi))
			{
				Assert.True(p.WaitForExit(60000), verb + " did not end");
				return p.ExitCode;
			}
		}

		[Fact]
		public void SqlRestoreProgramEndsWithTheExitCodeOfItsVerb()
		{
			// 0 nach Sicherung und Wiederherstellung, 4 für eine fehlende Sicherungsdatei; der Protokollordner fehlt anfangs
			Create("Programm");
			string home = System.IO.Path.Combine(server.DataDir, "sqlrestore-home");
			string file = System.IO.Path.Combine(server.DataDir, "backups", "Programm.bak");
			Assert.Equal(0, RunSqlRestore(home, "-backup", "Programm", file));
			Assert.Equal(0, RunSqlRestore(home, "-restore", "ProgrammZurueck", file));
			Assert.Equal(4, RunSqlRestore(home, "-restore", "ProgrammFehlt", file + ".fehlt"));
			using (SqlConnection c = server.Open("ProgrammZurueck"))
				Assert.Equal("TopUser", SqlStandInFixture.Exec(c, "SELECT login FROM [UserAccount]"));
		}
}
}
