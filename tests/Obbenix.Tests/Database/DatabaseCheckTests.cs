using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Admin;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Database
{
	/// <summary>
	/// Die Prüfung einer Datenbank (009 CheckDatabase), wie der Agent sie anstösst (CMD_SYSTEM_CHECK_DB) und der Start des
	/// Servers sie macht: Version (eine ältere wird gesichert und aktualisiert, eine neuere abgelehnt) und die Berichtssammlung
	/// des Programmordners (029 Reports.xml), die nur importiert wird, wenn sie neuer ist als die Berichte der Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class DatabaseCheckTests
	{
		readonly TzServerFixture fixture;
		public DatabaseCheckTests(TzServerFixture fixture) { this.fixture = fixture; }

		// eine neue Firmendatenbank aus dem Skript auf dem SQL Server der Instanz, noch nicht geprüft
		static DradeRen NewDatabase(string name)
		{
			DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect(served.Instance, false, "sa", "sa"));
				Assert.Null(manager.CreateDradeRen(name, true, true, null, null, false));
				manager.Disconnect();
			}
			return new DradeRen { Instance = served.Instance, Login = served.Login, Password = served.Password, SSPI = false, Database = name };
		}

		static SqlConnection Open(DradeRen db)
		{
			var c = new SqlConnection($"Data Source={db.Instance};Initial Catalog={db.Database};User ID=sa;Password=sa;Pooling=false");
			c.Open();
			return c;
		}

		static object Exec(DradeRen db, string sql)
		{
			using (SqlConnection c = Open(db))
				return SqlStandInFixture.Exec(c, sql);
		}

		TzCommandError Check(DradeRen db, out string message)
		{
			using (TzServerAgent agent = AgentServerTests.Connect(fixture))
				return agent.CheckDB(db, out message);
		}

		// Eine Datenbank, deren DBInfo.dbVersion älter ist als die des Servers: die Prüfung sichert sie (AutoBackupDB) in den
		// Sicherungsordner des SQL Servers und bringt sie über die Upgrade-Skripte auf TzServer.DBVersion.
		[Fact]
		public void AnOlderDatabaseIsBackedUpAndBroughtToTheServersVersion()
		{
			DradeRen db = NewDatabase("Veraltet");
			Exec(db, "UPDATE [DBInfo] SET [dbVersion] = '10.1.0.0'");
			ObbenixInstance instance = TzServer.Settings.Current;
			bool autoBackup = instance.AutoBackupDB;
			instance.AutoBackupDB = true;
			try
			{
				string backup = instance.DBSettings.GetServer(db.Instance).GetAutoBackupPath(db);
				Assert.False(File.Exists(backup), backup);

				string message;
				Assert.True(Check(db, out message) == TzCommandError.None, message);
				Assert.Equal(TzServer.DBVersion, new TzVersion((string)Exec(db, "SELECT [dbVersion] FROM [DBInfo]")));
				Assert.True(File.Exists(backup), backup);
			}
			finally
			{
				instance.AutoBackupDB = autoBackup;
			}
		}

		// Eine Datenbank, die neuer ist als der Server, wird mit der Meldung des Codes abgewiesen und bleibt, wie sie ist.
		[Fact]
		public void ADatabaseNewerThanTheServerIsRefused()
		{
			DradeRen db = NewDatabase("ZuNeu");
			Exec(db, "UPDATE [DBInfo] SET [dbVersion] = '99.0.0.0'");

			string message;
			Assert.Equal(TzCommandError.DB_VERSION_TOO_NEW, Check(db, out message));
			Assert.Equal(TzErrorProvider.ErrorMessage(TzCommandError.DB_VERSION_TOO_NEW), message);
			Assert.Equal("99.0.0.0", Exec(db, "SELECT [dbVersion] FROM [DBInfo]"));
		}

		// Eine neue Datenbank bekommt die Berichte der Sammlung in der Standard-Berichtssprache (-1) und deren Version. Fehlt
		// danach ein Bericht, bringt ihn eine weitere Prüfung nicht zurück (die Sammlung ist nicht neuer als die Datenbank),
		// wohl aber, wenn die Berichte der Datenbank älter sind als die Sammlung.
		[Fact]
		public void TheReportCollectionIsImportedOnlyWhenItIsNewerThanTheDatabasesReports()
		{
			var collection = new DataSet();
			collection.ReadXml(TzTypesSettings.ReportsFileName);
			DataRow[] entries = collection.Tables["Report"].Select();
			Assert.True(TzVersionUtils.GetReportVersion(out TzNameVersion version));

			DradeRen db = NewDatabase("Berichte");
			string message;
			Assert.True(Check(db, out message) == TzCommandError.None, message);
			Assert.Equal(version.ToString(), Exec(db, "SELECT [reportVersion] FROM [DBInfo]"));
			foreach (DataRow entry in entries)
				Assert.Equal(entry["name"], Exec(db, $"SELECT b.[name] FROM [Report] r JOIN [ReportBody] b ON b.[reportFID] = r.[reportID] " +
					$"WHERE r.[reportID] = '{entry["reportID"]}' AND r.[reportType] = {entry["reportType"]} AND b.[repLanguageFID] = -1"));

			Guid removed = (Guid)entries[0]["reportID"];
			Exec(db, $"DELETE FROM [ReportBody] WHERE [reportFID] = '{removed}'");
			Exec(db, $"DELETE FROM [Report] WHERE [reportID] = '{removed}'");
			Assert.True(Check(db, out message) == TzCommandError.None, message);
			Assert.Equal(entries.Length - 1, Convert.ToInt32(Exec(db, "SELECT count(*) FROM [Report]")));

			Exec(db, "UPDATE [DBInfo] SET [reportVersion] = '1.0.0.0'");
			Assert.True(Check(db, out message) == TzCommandError.None, message);
			Assert.Equal(entries.Length, Convert.ToInt32(Exec(db, "SELECT count(*) FROM [Report]")));
			Assert.Equal(entries[0]["name"], Exec(db, $"SELECT [name] FROM [ReportBody] WHERE [reportFID] = '{removed}' AND [repLanguageFID] = -1"));
			Assert.Equal(version.ToString(), Exec(db, "SELECT [reportVersion] FROM [DBInfo]"));
		}
	}
}
