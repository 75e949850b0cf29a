using System.Data;
using System.IO;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Datenbank anlegen und prüfen (CMD_SYSTEM_DB_CREATE, CMD_SYSTEM_CHECK_DB, 013 TzServerAgent als IDBQueryManager) und die
    /// Ablage der Dokumente ändern (SetArchivePath, 013 TzFormMain) durch den Server-Agenten gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentDatabaseTests
    {
        readonly TzServerFixture fixture;

        public AgentDatabaseTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            // die Instanz steht in der Liste der Instanzen, wie FenvaVik -install sie schreibt (der Archivpfad wird dort gespeichert)
            if (TzServer.Settings.GetInstanceByName(TzServer.Settings.Current.Name) == null)
                TzServer.Settings.Instances.Add(TzServer.Settings.Current);
        }

        /// <summary>Eine Datenbank auf dem SQL Server der Instanz (Anmeldung wie die Firmendatenbank)</summary>
        static DradeRen OnSqlServer(string database)
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            return new DradeRen { Instance = served.Instance, Login = served.Login, Password = served.Password, SSPI = false, Database = database };
        }

        // Der Agent legt eine Datenbank mit Daten aus dem Skript an; der Server prüft sie danach (Versionen), sie steht in der Liste
        // des SQL Servers und besteht die Prüfung des Agenten. Ein zweites Anlegen mit demselben Namen weist der SQL Server ab,
        // die Meldung kommt beim Agenten an; die Prüfung einer fehlenden Datenbank scheitert mit der Meldung der Verbindung.
        [Fact]
        public void AgentCreatesAndChecksADatabase()
        {
            using (TzServerAgent agent = AgentServerTests.Connect(fixture))
            {
                DradeRen db = OnSqlServer("AgentNeu");
                db.WithData = true;
                db.UseScript = true;
                db.IsDefaultPath = true;
                string message;
                Assert.True(agent.CreateDB(db, out message), message);

                string dbPath, backupPath;
                bool? isLocal;
                Assert.Contains("AgentNeu", agent.GetSQLDatabases(db, out dbPath, out backupPath, out isLocal, out message));
                Assert.Equal(TzCommandError.None, agent.CheckDB(db, out message));

                DradeRen noServer = OnSqlServer("AgentNeu2");
                noServer.Instance = "127.0.0.1,1";
                noServer.WithData = true;
                Assert.False(agent.CreateDB(noServer, out message));
                Assert.False(string.IsNullOrEmpty(message));

                DradeRen missing = OnSqlServer("AgentFehlt");
                Assert.NotEqual(TzCommandError.None, agent.CheckDB(missing, out message));
                Assert.StartsWith("Cannot create connection to DataBase 'AgentFehlt'", message);
            }
        }

        // Anlegen, Prüfen und Archivpfad sind Befehle des Agenten: ein gewöhnlicher Benutzer wird abgewiesen.
        [Fact]
        public void UserIsRefusedTheAgentsDatabaseCommands()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login("TopUser", ""))
                    Assert.Equal(TzCommandError.OK, login.Result);
                foreach (TzCommand cmd in new[] { TzCommand.CMD_SYSTEM_DB_CREATE, TzCommand.CMD_SYSTEM_CHECK_DB, TzCommand.SetArchivePath })
                    using (TzQuery answer = c.Ask(cmd))
                        Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
            }
        }

        // Der Agent setzt die Ablage der Dokumente auf ein neues Verzeichnis: der Server zieht die Dateien der alten Ablage mit um und
        // speichert den Pfad in den Einstellungen der Instanz; ein Pfad ohne Verzeichnis (die Wurzel) wird mit seinem Fehler
        // abgewiesen und ändert nichts.
        [Fact]
        public void AgentMovesTheArchivePath()
        {
            string before = TzServer.Settings.Current.ArchivePath;
            string old = Path.Combine(Path.GetTempPath(), "obbenix-archiv-" + System.Guid.NewGuid().ToString("N"));
            string target = old + "-neu";
            try
            {
                Directory.CreateDirectory(Path.Combine(old, "Muster AG"));
                File.WriteAllText(Path.Combine(old, "Muster AG", "beleg.pdf"), "%PDF");
                TzServer.Settings.Current.ArchivePath = old;
                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                {
                    using (TzQuery answer = agent.ProcessQuery(ArchivePathQuery(target), false))
                        Assert.True(answer.Result == TzCommandError.None, Message(answer));
                    Assert.Equal(target, TzServer.Settings.Current.ArchivePath);
                    Assert.True(File.Exists(Path.Combine(target, "Muster AG", "beleg.pdf")));
                    Assert.False(Directory.Exists(old));

                    using (TzQuery answer = agent.ProcessQuery(ArchivePathQuery(Path.GetPathRoot(target)), false))
                        Assert.Equal(TzCommandError.e_7458_ARCHIVE_PATH_INVALID, answer.Result);
                    Assert.Equal(target, TzServer.Settings.Current.ArchivePath);
                }
            }
            finally
            {
                TzServer.Settings.Current.ArchivePath = before;
                foreach (string dir in new[] { old, target })
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
            }
        }

        static string Message(TzQuery answer)
        {
            string caption, message, description;
            answer.GetErrorMessage(out caption, out message, out description);
            return message;
        }

        /// <summary>Die Anfrage wie 013 TzFormMain.SetArchivePath</summary>
        static TzQuery ArchivePathQuery(string archivePath)
        {
            var query = new TzQuery(TzCommand.SetArchivePath);
            DataTable settingsTable = query.DS.Tables.Add("Settings");
            settingsTable.Columns.Add("archivePath", typeof(string));
            settingsTable.Rows.Add(archivePath);
            return query;
        }
    }
}
