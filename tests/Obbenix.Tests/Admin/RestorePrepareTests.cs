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
    /// Erster Schritt der Wiederherstellung im Agenten (TzRestoreDBControl.GetData: CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE mit
    /// den Servern und Datenbanken als dbSettings): der Server sucht im Sicherungsordner die Dateien "PathID.backup".
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class RestorePrepareTests
    {
        readonly TzServerFixture fixture;

        public RestorePrepareTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static TzDBSettings Prepare(Connection c, string backupFolder)
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            var settings = new TzDBSettings();
            settings.AddDB(new DradeRen(served, false, true));
            settings.Servers[0].BackupPath = backupFolder;
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            t.Columns.Add("dbSettings", typeof(string));
            // wie der Agent: _settings.ToXML(TzSettingsKey.DB)
            t.Rows.Add(settings.ToXML(TzSettingsKey.DB));

            using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                Assert.Equal(TzCommandError.OK, login.Result);
            using (TzQuery answer = c.Ask(TzCommand.GetRestoreServers, ds))
            {
                Assert.Equal(TzCommandError.OK, answer.Result);
                return TzSettings.FromXML<TzDBSettings>((string)answer.DS.Tables["DB"].Rows[0]["dbSettings"]);
            }
        }

        // Die Sicherungen der Datenbank im Ordner und im Datumsordner werden ihr zugeordnet (relativ zum Ordner, wie
        // GetSubFolders sie liest); die Datei einer anderen Datenbank nicht.
        [Fact]
        public void BackupsOfTheDatabaseAreFoundInTheFolderAndItsSubfolders()
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            string folder = Path.Combine(Path.GetTempPath(), "obbenix-prepare-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "2026-12-01"));
            File.WriteAllText(Path.Combine(folder, served.PathID + ".backup"), "x");
            File.WriteAllText(Path.Combine(folder, "2026-12-01", served.PathID + ".backup"), "x");
            File.WriteAllText(Path.Combine(folder, "Andere(" + served.Instance + ").backup"), "x");
            try
            {
                using (Connection c = fixture.Connect())
                {
                    TzDBSettings prepared = Prepare(c, folder);
                    ObbenixSQLServer server = Assert.Single(prepared.Servers);
                    Assert.Equal(string.Empty, server.Message ?? string.Empty);
                    DradeRen db = Assert.Single(server.Databases);
                    Assert.Equal(new[] { Path.Combine("2026-12-01", served.PathID + ".backup"), served.PathID + ".backup" }, db.Backups.ToArray());
                    Assert.Equal(new[] { string.Empty, "2026-12-01" }, server.GetSubFolders().ToArray());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Ein Sicherungsordner, den es nicht gibt, steht als Meldung beim Server; keine Datenbank hat Sicherungen.
        [Fact]
        public void MissingBackupFolderIsReportedOnTheServer()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obbenix-prepare-" + Guid.NewGuid().ToString("N"));
            using (Connection c = fixture.Connect())
            {
                ObbenixSQLServer server = Assert.Single(Prepare(c, folder).Servers);
                Assert.Contains(folder, server.Message);
                Assert.Empty(Assert.Single(server.Databases).Backups);
            }
        }
    }
}
