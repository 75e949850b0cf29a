using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Der Server-Agent (013 TzServerAgent) mit seiner Systemanmeldung gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentServerTests
    {
        readonly TzServerFixture fixture;

        public AgentServerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        TzServerAgent Connect() => Connect(fixture);

        /// <summary>Der Agent mit seiner Systemanmeldung am Server der Testsammlung</summary>
        internal static TzServerAgent Connect(TzServerFixture fixture)
        {
            var agent = new TzServerAgent();
            agent.Settings.IsReadOnly = true;
            agent.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
            agent.UseSSL = false;
            string message;
            Assert.True(agent.Connect(out message), message);
            Assert.True(agent.Login(out message), message);
            return agent;
        }

        static object AgentSetting(TzServerAgent agent, string name)
        {
            object settings = typeof(TzServerAgent).GetField("settings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent);
            return settings.GetType().GetField(name).GetValue(settings);
        }

        static TzDBSettings AgentDBSettings(TzServerAgent agent) => (TzDBSettings)AgentSetting(agent, "dbSettings");

        // Die Einstellungen der Instanz (CMD_SYSTEM_GET_SERVER_SETTINGS) bringen die Datenbanken, die der Server bedient, und
        // was die Seite "Obbenix Server" zeigt: die Version des Servers, die der Datenbank und den Archivordner.
        [Fact]
        public void AgentReadsTheServedDatabasesFromTheServerSettings()
        {
            using (TzServerAgent agent = Connect())
            {
                Assert.True(agent.GetServerSettings(null, false));
                DradeRen db = Assert.Single(AgentDBSettings(agent).Databases);
                Assert.Equal(TzServer.Settings.Current.DBSettings.Databases[0].Database, db.Database);
                Assert.Equal(TzUtils.GetFileVersion(), AgentSetting(agent, "serverVersion"));
                Assert.Equal(TzServer.DBVersion.ToString(), AgentSetting(agent, "dbVersion"));
                Assert.Equal(TzServer.Settings.Current.ArchivePath, AgentSetting(agent, "archivePath"));
                Assert.NotEmpty((string)AgentSetting(agent, "archivePath"));
            }
        }

        // Eine Abfrage über die Warteschlange (QueryWithCallback), wie der Agent seine Sicherung schickt: der Aufrufer gibt
        // sie gleich nach dem Einreihen frei (using), ihre Tabellen kommen trotzdem beim Server an und die Sicherung entsteht.
        [Fact]
        public void QueuedBackupKeepsItsSettingsUntilSent()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obbenix-agent-backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (TzServerAgent agent = Connect())
                {
                    Assert.True(agent.GetServerSettings(null, false));
                    TzDBSettings settings = AgentDBSettings(agent);
                    settings.Servers[0].Checked = true;
                    settings.Servers[0].BackupPath = folder;
                    foreach (DradeRen d in settings.Databases)
                    {
                        d.Checked = true;
                        d.BackupPath = settings.GetBackupPath(d);
                    }

                    TzQuery answer = null;
                    var done = new ManualResetEvent(false);
                    using (TzQuery query = new TzQuery(TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH))
                    {
                        DataTable t = query.DS.Tables.Add("Settings");
                        t.Columns.Add("dbSettings", typeof(string));
                        t.Rows.Add(settings.ToXML(TzSettingsKey.withChecked, TzSettingsKey.withBackupPath, TzSettingsKey.withBackups));
                        agent.QueryWithCallback(null, query, q => { answer = (TzQuery)q.Clone(); answer.Copy(q, true, true); done.Set(); });
                    }
                    Assert.True(done.WaitOne(30000));
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DradeRen db = Assert.Single(TzDBSettings.SettingsFromXML((string)answer.DS.Tables["Result"].Rows[0]["dbSettings"]).Databases);
                    Assert.True(db.Error == TzCommandError.None, db.Message);
                    Assert.StartsWith(Path.Combine(folder, settings.SubDir), db.BackupPath);
                    Assert.True(File.Exists(db.BackupPath), db.BackupPath);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Die Protokollseite des Agenten (026 ServerLogRetreiver über den Agenten): die Protokolle des Servers mit ihren
        // Archiven und ihrem Text; Leeren lässt die Datei leer stehen und nimmt die Archive weg.
        [Fact]
        public void LogPageListsReadsAndClearsTheServerLogs()
        {
            string name = "AgentLog" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string log = Path.Combine(TzTypesSettings.LogDirectory, name + ".log");
            string archives = Path.Combine(TzTypesSettings.LogDirectory, "Archives");
            Directory.CreateDirectory(archives);
            File.WriteAllText(log, "Zeile des Protokolls");
            File.WriteAllText(Path.Combine(archives, name + "-20261201.log"), "alt");
            try
            {
                using (TzServerAgent agent = Connect())
                {
                    var logs = new ServerLogRetreiver(agent);
                    LogInfo info = Assert.Single(logs.GetExistingLogs(), l => l.LogName == name);
                    Assert.Equal("Zeile des Protokolls", logs.GetLogContent(info));
                    Assert.Equal(name + "-20261201.log", Assert.Single(logs.GetLogArchives(info)).FileName);

                    // an den Anfang geblättert zeigt die Seite das (einzige) Archiv vor dem Protokoll
                    using (var viewer = new LogViewerControl(logs))
                    {
                        viewer.ShowLog(info);
                        typeof(LogViewerControl).GetMethod("tb_Content_ScrolledToTop", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(viewer, new object[] { null, EventArgs.Empty });
                        Assert.StartsWith("alt", viewer.Controls.Find("tb_Content", true).Single().Text);
                    }

                    logs.ClearLog(info);
                    Assert.Equal(string.Empty, File.ReadAllText(log));
                    Assert.Empty(logs.GetLogArchives(info));
                }
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
