using System;
using System.Data;
using System.IO;
using System.Linq;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Sicherung der Datenbanken durch den Server, wie der Agent sie schickt (TzBackupDBControl:
    /// CMD_SYSTEM_DB_BACKUP_BATCH mit den gewählten Datenbanken als dbSettings), gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class DatabaseBackupTests
    {
        readonly TzServerFixture fixture;

        public DatabaseBackupTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet Request(TzDBSettings settings)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            t.Columns.Add("dbSettings", typeof(string));
            t.Rows.Add(settings.ToXML(TzSettingsKey.withChecked, TzSettingsKey.withBackupPath, TzSettingsKey.withBackups));
            return ds;
        }

        static TzDBSettings CompanyDatabase(string folder, bool isChecked)
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            var db = new DradeRen
            {
                Instance = served.Instance, Database = served.Database, Login = served.Login, Password = served.Password,
                SSPI = false, Checked = isChecked, BackupPath = Path.Combine(folder, served.Database + ".bak")
            };
            var settings = new TzDBSettings();
            settings.AddDB(db);
            settings.Servers[0].Checked = true;
            settings.Servers[0].BackupPath = folder;
            return settings;
        }

        // Die gewählte Firmendatenbank landet als Sicherungsdatei im Ordner; das Ergebnis nennt ihren Pfad.
        [Fact]
        public void BackupBatchWritesTheCompanyDatabaseIntoTheBackupFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obbenix-backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (Connection c = fixture.Connect())
                {
                    using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                        Assert.Equal(TzCommandError.OK, login.Result);
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH, Request(CompanyDatabase(folder, true))))
                    {
                        Assert.Equal(TzCommandError.OK, answer.Result);
                        TzDBSettings done = TzDBSettings.SettingsFromXML((string)answer.DS.Tables["Result"].Rows[0]["dbSettings"]);
                        DradeRen db = Assert.Single(done.Databases);
                        Assert.True(db.Error == TzCommandError.None, db.Message);
                        Assert.StartsWith(folder, db.BackupPath);
                        Assert.True(File.Exists(db.BackupPath), db.BackupPath);
                        Assert.True(new FileInfo(db.BackupPath).Length > 0);
                    }
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Ohne gewählte Datenbank sichert der Server nichts und sagt es.
        [Fact]
        public void BackupBatchWithoutAChosenDatabaseIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH, Request(CompanyDatabase(Path.GetTempPath(), false))))
                    Assert.Equal(TzCommandError.InvalidBackupParameter, answer.Result);
            }
        }
    }
}
