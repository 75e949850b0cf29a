// Der Restore-Test braucht im SQL-Server-Stand-in RESTORE FILELISTONLY (SMO Restore.ReadFileList).
using System;
using System.Data.SqlClient;
using System.IO;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.SqlAdmin
{
	/// <summary>TzSQLManager (014) über den SMO-Ersatz (stubs/Smo) gegen den SQL-Server-Stand-in (stubs/SqlServer).</summary>
	public class TzSQLManagerTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public TzSQLManagerTests(SqlStandInFixture server) { this.server = server; }

		TzSQLManager Connected()
		{
			var manager = new TzSQLManager();
			Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
			return manager;
		}

		string BackupFile(string name) => Path.Combine(server.DataDir, "backups", name + ".bak");

		[Fact]
		public void ConnectReadsTheServerVersionAndSeesTheServerOnThisMachine()
		{
			using (TzSQLManager manager = Connected())
			{
				Assert.True(manager.IsConnected);
				Assert.True(manager.SqlProductVersion.Major >= 10);
				Assert.True(manager.isLocal);
				manager.Disconnect();
			}
		}

		[Fact]
		public void ConnectToAPortWithoutServerReportsTheErrorAndStaysDisconnected()
		{
			using (var manager = new TzSQLManager())
			{
				Assert.NotNull(manager.Connect("127.0.0.1,1", false, "sa", "sa"));
				Assert.False(manager.IsConnected);
			}
		}

		[Fact]
		public void CreatedDatabaseIsListedAndExistDBReportsIt()
		{
			using (TzSQLManager manager = Connected())
			{
				Assert.Null(manager.ExistDB("Created"));
				Assert.Null(manager.CreateDB("Created", true, null, null));
				Assert.NotNull(manager.ExistDB("created"));
				Assert.Contains(manager.ListDatabases(), d => d.Name == "Created" && !string.IsNullOrEmpty(d.PrimaryFilePath));
				Assert.Contains("Created", manager.ListInstalledDatabases(false));
			}
		}

		[Fact]
		public void BackupWritesTheFileAndRefusesToOverwriteItWhenNotAllowed()
		{
			using (TzSQLManager manager = Connected())
			{
				Assert.Null(manager.CreateDB("Saved", true, null, null));
				string file = BackupFile("Saved");
				Assert.Null(manager.BackupDB("Saved", file));
				Assert.True(File.Exists(file));
				Assert.NotEmpty(manager.backupSize);
				Assert.Contains("exists", manager.BackupDB("Saved", file, null, false));
				Assert.True(File.Exists(file));
			}
		}

		[Fact]
		public void RestoreCreatesTheDatabaseFromTheBackupWithItsRows()
		{
			using (SqlConnection c = server.NewDatabase("Source"))
			{
				SqlStandInFixture.Exec(c, "CREATE TABLE [Client] (clientID int NOT NULL, name nvarchar(50) NULL)");
				SqlStandInFixture.Exec(c, "INSERT INTO [Client] (clientID, name) VALUES (1, N'Muster AG')");
			}
			using (TzSQLManager manager = Connected())
			{
				string file = BackupFile("Source");
				Assert.Null(manager.BackupDB("Source", file));
				Assert.Null(manager.RestoreDB("Copy", file));
			}
			using (SqlConnection c = server.Open("Copy"))
				Assert.Equal("Muster AG", SqlStandInFixture.Exec(c, "SELECT name FROM [Client] WHERE clientID = 1"));
		}

		[Fact]
		public void DeleteDropsTheDatabaseEvenWhileAnotherConnectionUsesIt()
		{
			using (TzSQLManager manager = Connected())
			{
				Assert.Null(manager.CreateDB("Doomed", true, null, null));
				using (SqlConnection other = server.Open("Doomed"))
				{
					Assert.Null(manager.DeleteDB("Doomed"));
					Assert.Null(manager.ExistDB("Doomed"));
				}
			}
		}
	}
}
