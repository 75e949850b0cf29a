using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AlmeDex;
using ATM;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Befehle der Seiten des Server-Agenten ohne bisherigen Handler (SQL-Instanzen, Passwort des Systemlogins, BizBus-Registrierung,
    /// Mandanten für die Migration) und die Vorbereitung der Sicherung von 026 TzFormDBBackup gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentSystemTests
    {
        readonly TzServerFixture fixture;

        public AgentSystemTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            // die Instanz steht in der Liste der Instanzen, wie FenvaVik -install sie schreibt (ihre Einstellungen werden dort gespeichert)
            if (TzServer.Settings.GetInstanceByName(TzServer.Settings.Current.Name) == null)
                TzServer.Settings.Instances.Add(TzServer.Settings.Current);
        }

        static string Message(TzQuery answer)
        {
            string caption, message, description;
            answer.GetErrorMessage(out caption, out message, out description);
            return answer.Result + " " + message + " " + description;
        }

        // Die Auswahl der SQL-Instanz (TzServerAgent.GetSQLInstances) bekommt die Instanzen, die der SQL-Verwalter des Servers findet:
        // die registrierten, jede einmal; mit useCache dieselbe Liste ohne neue Suche.
        [Fact]
        public void AgentListsTheSqlInstancesOfTheServer()
        {
            using (TzServerAgent agent = AgentServerTests.Connect(fixture))
            {
                string message;
                List<string> instances = agent.GetSQLInstances(false, out message);
                Assert.Null(message);
                Assert.Equal(TzTypesSettings.RegInstances.Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(i => i), instances.OrderBy(i => i));
                Assert.Equal(instances, agent.GetSQLInstances(true, out message));
            }
        }

        /// <summary>Die Anfrage der Seite "System User" (TzFormMain.btn_SysOK_Click)</summary>
        static TzQuery SysPasswordQuery(string password, string newPassword, string verifyPassword)
        {
            TzQuery sendQuery = new TzQuery(TzCommand.UpdateSysPassword);
            DataTable settingsTable = sendQuery.DS.Tables.Add("SystemLogin");
            settingsTable.Columns.Add("password", typeof(string));
            settingsTable.Columns.Add("newPassword", typeof(string));
            settingsTable.Columns.Add("verifyPassword", typeof(string));
            settingsTable.Columns.Add("installCode", typeof(string));
            settingsTable.Rows.Add(password, newPassword, verifyPassword, "agent-test");
            return sendQuery;
        }

        // Der Agent ändert das Passwort des Systemlogins: ein falsches altes Passwort und eine abweichende Wiederholung weist der Server
        // mit den Fehlern ab, auf die die Seite ihre Felder setzt; sonst gilt das neue Passwort für die Anmeldung, das alte nicht mehr,
        // und der zurückgegebene Passkey ist der des neuen Hashes.
        [Fact]
        public void AgentChangesTheSystemPassword()
        {
            ObbenixInstance current = TzServer.Settings.Current;
            string oldHash = current.SysPassHash;
            byte[] oldSalt = current.Salt;
            string oldPassKey = current.GeneratePassKey("AGENT-TEST");
            try
            {
                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                {
                    using (TzQuery q = SysPasswordQuery("falsch", "Neu-1", "Neu-1"))
                    using (TzQuery answer = agent.ProcessQuery(q, false))
                        Assert.Equal(TzCommandError.SysPasswordNotValid, answer.Result);
                    using (TzQuery q = SysPasswordQuery(TzTypesSettings.SysPassword, "Neu-1", "Neu-2"))
                    using (TzQuery answer = agent.ProcessQuery(q, false))
                        Assert.Equal(TzCommandError.NewSysPasswordNotValid, answer.Result);
                    using (TzQuery q = SysPasswordQuery(TzTypesSettings.SysPassword, "Neu-1", "Neu-1"))
                    using (TzQuery answer = agent.ProcessQuery(q, false))
                    {
                        Assert.True(answer.Result == TzCommandError.None, Message(answer));
                        string passKey = (string)answer.DS.Tables["Info"].Rows[0]["passkey"];
                        Assert.Equal(current.GeneratePassKey("AGENT-TEST"), passKey);
                        Assert.NotEqual(oldPassKey, passKey);
                    }
                }
                using (Connection c = fixture.Connect())
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.InvalidLoginOrPassword, login.Result);
                using (Connection c = fixture.Connect())
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, "Neu-1", true))
                    Assert.Equal(TzCommandError.OK, login.Result);
            }
            finally
            {
                current.SysPassword = null;
                current.SysPassHash = oldHash;
                current.Salt = oldSalt;
                ServiceLocator.SettingsProvider.SaveInstanceSettings(current, null);
            }
        }

        /// <summary>Die BizBus-Plattform: beantwortet eine Bestätigung der Registrierung mit Verbindungsdaten oder mit 401</summary>
        sealed class Platform : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;
            public string Authorization, Body;

            public Platform(bool accept)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/registration/";
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    Authorization = context.Request.Headers["Authorization"];
                    using (var reader = new StreamReader(context.Request.InputStream))
                        Body = reader.ReadToEnd();
                    context.Response.StatusCode = accept ? 200 : 401;
                    byte[] answer = Encoding.UTF8.GetBytes(accept ? "{\"rabbitMqHost\":\"mq.bizbus.test\",\"rabbitMqPort\":5671,\"rabbitMqVhost\":\"obbenix\",\"useTls\":true}" : "");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });
            }

            public void Dispose() => listener.Close();
        }

        /// <summary>Die Anfrage von TzFormMain.BizBusRegister mit den Angaben des Registrierungsdialogs</summary>
        static TzQuery RegisterQuery(string url)
        {
            var settings = new AlmeDex.Classes.BizBusRegisterSettings { Url = url, PlatformId = "P-17", IntegrationKey = "key-1", ActivatingUser = "anna", Bearer = "token-1" };
            TzQuery sendQuery = new TzQuery(TzCommand.BizBusRegister);
            DataTable settingsTable = sendQuery.DS.Tables.Add("Settings");
            settingsTable.Columns.Add("bbSettings", typeof(string));
            settingsTable.Rows.Add(new ObbenixObjectSerializer().Serialize(settings));
            return sendQuery;
        }

        // Der Agent registriert die Instanz bei BizBus: der Server bestätigt bei der Plattform (mit dem Token des Benutzers) und
        // speichert die Verbindungsdaten, die sie liefert, in der Instanz; eine abgelehnte Bestätigung kommt mit dem Grund beim
        // Agenten an und ändert nichts; die Abmeldung setzt die Einstellungen zurück.
        [Fact]
        public void AgentRegistersAndUnregistersBizBus()
        {
            BizBusSettings before = TzServer.Settings.Current.BizBusSettings;
            try
            {
                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                {
                    using (Platform refusing = new Platform(false))
                    using (TzQuery q = RegisterQuery(refusing.Url))
                    using (TzQuery answer = agent.ProcessQuery(q, false))
                    {
                        Assert.Equal(TzCommandError.ERROR_MESSAGE, answer.Result);
                        Assert.Contains("Unauthorized", Message(answer));
                        Assert.Same(before, TzServer.Settings.Current.BizBusSettings);
                    }

                    using (Platform platform = new Platform(true))
                    {
                        using (TzQuery q = RegisterQuery(platform.Url))
                        using (TzQuery answer = agent.ProcessQuery(q, false))
                        {
                            Assert.True(answer.Result == TzCommandError.None, Message(answer));
                            var answered = (BizBusSettings)new ObbenixObjectSerializer().Deserialize((string)answer.DS.Tables["Settings"].Rows[0]["bbSettings"], typeof(BizBusSettings));
                            Assert.Equal("mq.bizbus.test", answered.rabbitMqHost);
                            Assert.Equal("P-17", answered.platformId);
                        }
                        Assert.Equal("Bearer token-1", platform.Authorization);
                        Assert.Contains("\"BizBusApplicationIntegrationKey\":\"key-1\"", platform.Body);
                        BizBusSettings saved = TzServer.Settings.Current.BizBusSettings;
                        Assert.True(saved.Enabled);
                        Assert.Equal(5671, saved.rabbitMqPort);
                        Assert.Equal(platform.Url, saved.url);
                    }

                    using (TzQuery q = new TzQuery(TzCommand.BizBusUnregister))
                    using (TzQuery answer = agent.ProcessQuery(q, false))
                        Assert.True(answer.Result == TzCommandError.None, Message(answer));
                    Assert.False(TzServer.Settings.Current.BizBusSettings.Enabled);
                    Assert.Null(TzServer.Settings.Current.BizBusSettings.rabbitMqHost);
                }
            }
            finally
            {
                TzServer.Settings.Current.BizBusSettings = before;
            }
        }

        // Vor der Mandantenmigration (TzFormMain.Migrate) holt der Agent die Mandanten mit ihrer Datenbank und die Datenbanken der
        // Instanz: der Mandant der Testsammlung steht darin mit der ID einer dieser Datenbanken.
        [Fact]
        public void AgentGetsTheClientsForTheMigration()
        {
            using (TzServerAgent agent = AgentServerTests.Connect(fixture))
            using (TzQuery q = new TzQuery(TzCommand.GetCDInstances))
            using (TzQuery answer = agent.ProcessQuery(q, false))
            {
                Assert.True(answer.Result == TzCommandError.None, Message(answer));
                TzDBSettings dbSettings = TzSettings.FromXML<TzDBSettings>(answer.DS.Tables["DB"].Rows[0][0].ToString());
                DataRow client = answer.DS.Tables["Client"].Rows.Cast<DataRow>().Single(r => (string)r["name"] == TzServerFixture.ClientName);
                Assert.Contains(dbSettings.Databases, d => d.ID == (string)client["dbID"]);
            }
        }

        /// <summary>Die Anfrage der Migration eines Mandanten wie 013 TzFormDBClientMigration.btn_Migrate_Click</summary>
        static TzQuery MigrationQuery(Guid clientGUID, DradeRen target, bool isNew)
        {
            var query = new TzQuery(TzCommand.ClientMigrateDBBegin);
            DataTable table = query.DS.Tables.Add("Settings");
            table.Columns.Add("clientGUID", typeof(Guid));
            table.Columns.Add("dbSettings", typeof(string));
            table.Columns.Add("isNew", typeof(bool));
            table.Rows.Add(clientGUID, DradeRen.ToXML(target), isNew);
            return query;
        }

        // Der Agent zieht einen Mandanten mit seinem Geschäftsjahr in eine neue Datenbank um: der Server legt sie an, meldet sie in der
        // Instanz an, lädt den Mandanten unter seinem Namen und seiner GUID hinein und löscht ihn in der alten Datenbank (DeleteClient);
        // die Firmendatenbank, die noch Mandanten hat, bleibt. Ein unbekannter Mandant wird abgewiesen.
        [Fact]
        public void AgentMigratesAClientIntoANewDatabase()
        {
            Guid clientGUID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login("TopUser", ""))
                    Assert.Equal(TzCommandError.OK, login.Result);
                clientGUID = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Umzug AG", "UMZ", new DateTime(2026, 1, 1)), out int clientID);
            }
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            var target = new DradeRen { Instance = served.Instance, Login = served.Login, Password = served.Password, SSPI = false, Database = "UmzugZiel", IsDefaultPath = true, UseScript = true };

            using (TzServerAgent agent = AgentServerTests.Connect(fixture))
            {
                using (TzQuery answer = agent.ProcessQuery(MigrationQuery(clientGUID, target, true), false))
                    Assert.True(answer.Result == TzCommandError.None, Message(answer));

                using (TzQuery q = new TzQuery(TzCommand.GetCDInstances))
                using (TzQuery answer = agent.ProcessQuery(q, false))
                {
                    DataRow client = answer.DS.Tables["Client"].Rows.Cast<DataRow>().Single(r => (string)r["name"] == "Umzug AG");
                    Assert.Equal(clientGUID, (Guid)client["clientGUID"]);
                    Assert.Equal(target.ID, (string)client["dbID"]);
                    Assert.Contains(answer.DS.Tables["Client"].Rows.Cast<DataRow>(), r => (string)r["name"] == TzServerFixture.ClientName && (string)r["dbID"] == served.ID);
                }
                using (var db = fixture.OpenDatabase())
                using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM [Client] WHERE [name] LIKE 'Umzug AG%'", db))
                    Assert.Equal(0, Convert.ToInt32(cmd.ExecuteScalar()));

                using (TzQuery answer = agent.ProcessQuery(MigrationQuery(Guid.NewGuid(), target, false), false))
                    Assert.Equal(TzCommandError.ClientNotFound, answer.Result);
            }
        }

        // Die Befehle des Agenten gehören dem Systembenutzer; die Vorbereitung der Sicherung (026 TzFormDBBackup beim Öffnen) darf
        // auch ein Benutzer: Dokumente werden nur mit der Datenbank des Servers mitgesichert, wenn seine Ablage welche hat.
        [Fact]
        public void UserIsRefusedTheAgentsCommandsButPreparesABackup()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login("TopUser", ""))
                    Assert.Equal(TzCommandError.OK, login.Result);
                foreach (TzCommand cmd in new[] { TzCommand.CMD_SYSTEM_GET_SQL_INSTANCES, TzCommand.UpdateSysPassword, TzCommand.BizBusRegister,
                    TzCommand.BizBusUnregister, TzCommand.GetCDInstances, TzCommand.ClientMigrateDBBegin })
                    using (TzQuery answer = c.Ask(cmd))
                        Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);

                var ds = new DataSet("DS");
                DataTable settings = ds.Tables.Add("Settings");
                settings.Columns.Add("instance", typeof(string));
                settings.Columns.Add("database", typeof(string));
                settings.Rows.Add(TzServer.Settings.Current.DBSettings.Databases[0].Instance, "AndereDB");
                using (TzQuery answer = c.Ask(TzCommand.GetDBInformation, ds))
                {
                    Assert.True(answer.Result == TzCommandError.None, Message(answer));
                    Assert.False((bool)answer.DS.Tables["Settings"].Rows[0]["withDocs"]);
                }

                // die Datenbank des Servers mit Dokumenten in seiner Ablage: sie werden mitgesichert
                string before = TzServer.Settings.Current.ArchivePath;
                string archive = Path.Combine(Path.GetTempPath(), "obbenix-archiv-" + Guid.NewGuid().ToString("N"));
                try
                {
                    Directory.CreateDirectory(Path.Combine(archive, "Muster AG"));
                    File.WriteAllText(Path.Combine(archive, "Muster AG", "belege.zip"), "PK");
                    TzServer.Settings.Current.ArchivePath = archive;
                    settings.Rows[0]["database"] = TzServer.Settings.Current.DBSettings.Databases[0].Database;
                    using (TzQuery answer = c.Ask(TzCommand.GetDBInformation, ds))
                        Assert.True((bool)answer.DS.Tables["Settings"].Rows[0]["withDocs"], Message(answer));
                }
                finally
                {
                    TzServer.Settings.Current.ArchivePath = before;
                    Directory.Delete(archive, true);
                }
            }
        }

        // Ein Import in den Mandanten meldet dem Client seinen Verlauf, wie das Importprotokoll (013 TzImportProtocol) ihn liest:
        // IMP_INIT mit den Tabellen des Imports, je Tabelle IMP_START (Zeilen), IMP_PROCESSING (Zähler) und IMP_END, alle mit der
        // Tabelle "Manager".
        [Fact]
        public void ImportReportsItsProgressToTheImportProtocol()
        {
            string path = Path.Combine(Path.GetTempPath(), "obbenix-imp-" + Guid.NewGuid().ToString("N") + ".taf");
            File.WriteAllLines(path, new[] { "{FCur CurId=NOK Rate=0.09 Unit=1}" });
            var received = new List<TzQuery>();
            try
            {
                using (PelvaTor.TzClient client = Client.ImportIntoClientTests.Login(fixture))
                {
                    client.QueryProcessed += q =>
                    {
                        if (q.Cmd == TzCommand.IMP_INIT || q.Cmd == TzCommand.IMP_START || q.Cmd == TzCommand.IMP_PROCESSING || q.Cmd == TzCommand.IMP_END)
                            lock (received)
                            {
                                q.AutoDisposingDS = false;
                                received.Add(q);
                            }
                    };
                    TelbeNix.TzImportSettings settings = Client.ImportIntoClientTests.Settings();
                    using (TAFParser parser = new TAFParser(settings, path, TAFParserSource.TAF))
                    {
                        parser.ClientFID = client.Client.ID;
                        parser.ClientGuid = client.Client.GUID;
                        Assert.Null(Client.ImportIntoClientTests.Parse(parser));
                        using (TzQuery answer = Client.ImportIntoClientTests.Import(client, parser, settings))
                            Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    }
                    client.Disconnect();
                }
                lock (received)
                {
                    TzQuery init = received.First();
                    Assert.Equal(TzCommand.IMP_INIT, init.Cmd);
                    Assert.Contains(init.DS.Tables["Manager"].Rows.Cast<DataRow>(), r => (TzTable)(int)r["table"] == TzTable.Currency);
                    TzQuery start = received.First(q => q.Cmd == TzCommand.IMP_START && (TzTable)(int)q.DS.Tables["Manager"].Rows[0]["table"] == TzTable.Currency);
                    Assert.Equal(1, (int)start.DS.Tables["Manager"].Rows[0]["rows"]);
                    Assert.Contains(received, q => q.Cmd == TzCommand.IMP_PROCESSING);
                    Assert.Contains(received, q => q.Cmd == TzCommand.IMP_END && (TzTable)(int)q.DS.Tables["Manager"].Rows[0]["table"] == TzTable.Currency);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
