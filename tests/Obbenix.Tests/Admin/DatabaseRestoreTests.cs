using System;
using System.Data;
using System.IO;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Wiederherstellung der Datenbanken durch den Server, wie der Agent sie schickt (TzRestoreDBControl:
    /// CMD_SYSTEM_DB_RESTORE_BATCH mit den gewählten Datenbanken und ihren Sicherungsdateien als dbSettings).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class DatabaseRestoreTests
    {
        readonly TzServerFixture fixture;

        public DatabaseRestoreTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet Request(string database, string backupFile, TzRestoreDBAction action)
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            var db = new DradeRen
            {
                Instance = served.Instance, Database = database, Login = served.Login, Password = served.Password,
                SSPI = false, Checked = true, BackupPath = backupFile, RestoreAction = action
            };
            var settings = new TzDBSettings();
            settings.AddDB(db);
            settings.Servers[0].Checked = true;
            settings.Servers[0].BackupPath = Path.GetDirectoryName(backupFile);
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            t.Columns.Add("dbSettings", typeof(string));
            t.Rows.Add(settings.ToXML(TzSettingsKey.withChecked, TzSettingsKey.withBackupPath, TzSettingsKey.withRestoreAction));
            return ds;
        }

        static DradeRen RestoreOne(Connection c, DataSet request)
        {
            using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                Assert.Equal(TzCommandError.OK, login.Result);
            using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH, request))
            {
                Assert.Equal(TzCommandError.OK, answer.Result);
                TzDBSettings done = TzDBSettings.SettingsFromXML((string)answer.DS.Tables["Result"].Rows[0]["dbSettings"]);
                return Assert.Single(done.Databases);
            }
        }

        // Eine fehlende Sicherungsdatei wird mit der Meldung des SQL-Servers abgewiesen; es entsteht keine Datenbank.
        [Fact]
        public void RestoreFromAMissingFileIsRefusedWithTheSqlMessage()
        {
            string missing = Path.Combine(Path.GetTempPath(), "obbenix-restore-" + Guid.NewGuid().ToString("N"), "Fehlt.bak");
            using (Connection c = fixture.Connect())
            {
                DradeRen db = RestoreOne(c, Request("Wiederhergestellt" + Guid.NewGuid().ToString("N").Substring(0, 6), missing, TzRestoreDBAction.Add));
                Assert.Equal(TzCommandError.ceSQLError, db.Error);
                Assert.Contains("Cannot open backup device", db.Message);
            }
        }

        // Die Datenbank, die der laufende Server bedient, wird nicht überschrieben.
        [Fact]
        public void RestoreOverTheServedDatabaseIsRefused()
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            string file = Path.Combine(Path.GetTempPath(), "obbenix-restore-" + Guid.NewGuid().ToString("N") + ".bak");
            using (Connection c = fixture.Connect())
            {
                DradeRen db = RestoreOne(c, Request(served.Database, file, TzRestoreDBAction.Overwrite));
                Assert.Equal(TzCommandError.SERVER_STOPPED_BEFORE_RESTORE_DATABASE, db.Error);
                Assert.Equal(TzLocalization.GetEnumText(TzCommandError.SERVER_STOPPED_BEFORE_RESTORE_DATABASE), db.Message);
            }
        }
    }
}
