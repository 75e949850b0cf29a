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

        static TzDBSettings AgentDBSettings(TzServerAgent agent)
        {
            object settings = typeof(TzServerAgent).GetField("settings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent);
            return (TzDBSettings)settings.GetType().GetField("dbSettings").GetValue(settings);
        }

        // Die Einstellungen der Instanz (CMD_SYSTEM_GET_SERVER_SETTINGS) bringen die Datenbanken, die der Server bedient.
        [Fact]
        public void AgentReadsTheServedDatabasesFromTheServerSettings()
        {
            using (TzServerAgent agent = Connect())
            {
                Assert.True(agent.GetServerSettings(null, false));
                DradeRen db = Assert.Single(AgentDBSettings(agent).Databases);
                Assert.Equal(TzServer.Settings.Current.DBSettings.Databases[0].Database, db.Database);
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
    }
}
