using System.Data;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Befehle der Seiten des Server-Agenten (SQL-Konsole, Protokoll, Zustand des Servers) gegen einen im Test gestarteten
    /// TzServer: sie gehören dem Systembenutzer des Agenten.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentCommandTests
    {
        readonly TzServerFixture fixture;

        public AgentCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static string Message(TzQuery answer)
        {
            string caption, message, description;
            answer.GetErrorMessage(out caption, out message, out description);
            return message + " " + description;
        }

        static DataSet SqlQuery(string sql)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            t.Columns.Add("sqlQuery", typeof(string));
            t.Rows.Add(sql);
            return ds;
        }

        // Die SQL-Konsole (ExecuteSqlQuery) antwortet dem Systembenutzer mit der Tabelle ResultTable; eine fehlerhafte
        // Anweisung kommt als Fehler mit der Meldung des SQL Servers zurück.
        [Fact]
        public void SqlConsoleAnswersTheSystemUserAndReportsSqlErrors()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);

                using (TzQuery answer = c.Ask(TzCommand.ExecuteSqlQuery, SqlQuery("SELECT [name] FROM [Client]")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    DataTable result = answer.DS.Tables["ResultTable"];
                    Assert.Contains(result.Rows.Cast<DataRow>(), r => ((string)r["name"]).Trim() == TzServerFixture.ClientName);
                }

                using (TzQuery answer = c.Ask(TzCommand.ExecuteSqlQuery, SqlQuery("SELECT * FROM [KeineTabelle]")))
                {
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
                    Assert.Contains("KeineTabelle", Message(answer));
                }
            }
        }

        static DataSet SqlServer(string instance, ObbenixSQLServer server)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            t.Columns.Add("instance", typeof(string));
            t.Columns.Add("login", typeof(string));
            t.Columns.Add("password", typeof(string));
            t.Columns.Add("sspi", typeof(bool));
            t.Columns.Add("database", typeof(string));
            t.Rows.Add(instance, server.Login, server.Password, false, string.Empty);
            return ds;
        }

        // Die Datenbanken der SQL-Instanz (CMD_SYSTEM_GET_SQL_DATABASES) nennen die Firmendatenbank; eine Instanz, die nicht
        // antwortet, kommt als Fehler mit Meldung zurück.
        [Fact]
        public void SqlDatabasesListTheCompanyDatabaseAndReportAnUnreachableInstance()
        {
            ObbenixSQLServer server = JalraRex.TzServer.Settings.Current.DBSettings.Servers[0];
            DradeRen db = JalraRex.TzServer.Settings.Current.GetDatabases(true).Single();
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);

                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_GET_SQL_DATABASES, SqlServer(server.Name, server)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    Assert.Contains(answer.DS.Tables["Database"].Rows.Cast<DataRow>(), r => (string)r["name"] == db.Database);
                    Assert.Equal(server.Name, answer.DS.Tables["Instance"].Rows[0]["name"]);
                }

                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_GET_SQL_DATABASES, SqlServer("127.0.0.1,1", server)))
                {
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
                    Assert.False(string.IsNullOrWhiteSpace(Message(answer)));
                }
            }
        }

        // Ein gewöhnlicher Benutzer darf weder SQL ausführen noch den Server anhalten noch sein Protokoll lesen noch sein
        // Fehlerprotokoll leeren noch seine Einstellungen speichern.
        [Fact]
        public void AgentCommandsAreRefusedToOrdinaryUsers()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, login.Result);

                using (TzQuery answer = c.Ask(TzCommand.ExecuteSqlQuery, SqlQuery("SELECT 1")))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                var state = new DataSet("DS");
                DataTable t = state.Tables.Add("ServerState");
                t.Columns.Add("state", typeof(bool));
                t.Rows.Add(false);
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_SET, state))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.GetCommandLog))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.ClearErrorLog))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                c.Ask(TzCommand.CMD_GLOBAL_LOGOUT).Dispose();
            }
            Assert.True(fixture.Server.IsRunning);
        }

        // Eine Ausnahme, die der Server protokolliert, steht im Fehlerprotokoll, das der Agent als Anhang "log" bekommt
        // (GetErrorLog); nach dem Leeren (ClearErrorLog) ist sie nicht mehr darin.
        [Fact]
        public void TheErrorLogShowsALoggedExceptionUntilItIsCleared()
        {
            string marker = "Fehlerprotokoll-" + System.Guid.NewGuid().ToString("N");
            JalraRex.TzServer.LogException("AgentCommandTests", new System.InvalidOperationException(marker));
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);

                using (TzQuery answer = c.Ask(TzCommand.GetErrorLog))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    string log = System.IO.File.ReadAllText(answer.Attachments["log"].filePath);
                    Assert.Contains(marker, log);
                    Assert.Contains("EXCEPTION", log);
                }

                using (TzQuery answer = c.Ask(TzCommand.ClearErrorLog))
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                using (TzQuery answer = c.Ask(TzCommand.GetErrorLog))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    Assert.DoesNotContain(marker, System.IO.File.ReadAllText(answer.Attachments["log"].filePath));
                }
            }
        }

        // Start/Stopp ohne Tabelle ServerState wird als ungültige Eingabe abgewiesen, der Server läuft weiter; das Protokoll
        // des Servers kommt als Anhang "log".
        [Fact]
        public void ServerStateNeedsItsTableAndTheLogComesAsAttachment()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);

                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_SET))
                    Assert.Equal(TzCommandError.INVALID_INPUT_TABLENAME, answer.Result);
                Assert.True(fixture.Server.IsRunning);

                using (TzQuery answer = c.Ask(TzCommand.GetCommandLog))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Message(answer));
                    Assert.True(answer.Attachments.Count > 0);
                    Assert.NotNull(answer.Attachments["log"]);
                }
            }
        }
    }
}
