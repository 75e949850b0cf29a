using System.Data;
using System.Data.SqlClient;
using System.IO;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Sicherung und Wiederherstellung einer Datenbank, wie 026 TzFormDBBackup und TzFormDBRestore sie schicken
    /// (CMD_SYSTEM_DB_BACKUP/_RESTORE, Tabelle Settings, die Sicherungsdatei als Anhang "backup"), über einen
    /// angemeldeten TzClientManager gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class SingleDatabaseBackupTests
    {
        readonly TzServerFixture fixture;

        public SingleDatabaseBackupTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataTable Settings(TzQuery query)
        {
            DataTable settings = query.DS.Tables.Add("Settings");
            settings.Columns.Add("withCompression", typeof(bool));
            settings.Columns.Add("withDocs", typeof(bool));
            settings.Rows.Add(false, false);
            return settings;
        }

        // Die Datenbank kommt als Anhang "backup" zurück; wiederhergestellt unter neuem Namen (Spalten instance/database,
        // wie das Formular mit Settings) enthält sie den Mandanten.
        [Fact]
        public void BackupComesBackAsAttachmentAndRestoresIntoANewDatabase()
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            string file = Path.Combine(Path.GetTempPath(), "obbenix-dbbackup-" + System.Guid.NewGuid().ToString("N") + ".backup");
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                using (TzQuery query = new TzQuery(null, TzCommand.BackupDB))
                {
                    query.UseMemory = false;
                    Settings(query);
                    using (TzQuery answer = manager.ProcessQuery(query))
                    {
                        Assert.Equal(TzCommandError.OK, answer.Result);
                        File.Copy(answer.Attachments["backup"].filePath, file);
                    }
                }
                Assert.True(new FileInfo(file).Length > 0);

                using (TzQuery query = new TzQuery(null, TzCommand.RestoreServerDB))
                {
                    query.UseMemory = false;
                    DataTable settings = Settings(query);
                    settings.Columns.Add("instance", typeof(string));
                    settings.Columns.Add("database", typeof(string));
                    settings.Rows[0]["instance"] = served.Instance;
                    settings.Rows[0]["database"] = "Obbenix_R29";
                    query.Attachments.Add(new TzQueryAttachment("backup", file, false, 0));
                    using (TzQuery answer = manager.ProcessQuery(query))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                }
                manager.Logout();
            }
            using (var c = new SqlConnection($"Data Source={served.Instance};Initial Catalog=Obbenix_R29;User ID=sa;Password=sa;Pooling=false"))
            using (var cmd = new SqlCommand("SELECT COUNT(*) FROM [Client] WHERE [name] = @n", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("@n", TzServerFixture.ClientName);
                Assert.Equal(1, System.Convert.ToInt32(cmd.ExecuteScalar()));
            }
        }

        // Ohne Sicherungsdatei weist der Server die Wiederherstellung ab.
        [Fact]
        public void RestoreWithoutBackupFileIsRefused()
        {
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                using (TzQuery query = new TzQuery(null, TzCommand.RestoreServerDB))
                {
                    Settings(query);
                    using (TzQuery answer = manager.ProcessQuery(query))
                        Assert.Equal(TzCommandError.InvalidSettingsTable, answer.Result);
                }
                manager.Logout();
            }
        }
    }
}
