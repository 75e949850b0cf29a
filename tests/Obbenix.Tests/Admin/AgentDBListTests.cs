using System.Linq;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Mandanten, Benutzer und Verkleinern einer Datenbank über den Server-Agenten (013 TzFormMain: CMD_SYSTEM_DB_CLIENTS,
    /// CMD_SYSTEM_DB_USERS, CMD_SYSTEM_REINDEX_SHRINK_DB) und Löschen einer Datenbank (CMD_SYSTEM_DB_DELETE) gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentDBListTests
    {
        readonly TzServerFixture fixture;

        public AgentDBListTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheAgentGetsTheClientsAndUsersOfTheServedDatabaseAndShrinksIt()
        {
            var agent = new TzServerAgent();
            agent.Settings.IsReadOnly = true;
            agent.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
            agent.UseSSL = false;
            string message;
            Assert.True(agent.Connect(out message), message);
            Assert.True(agent.Login(out message), message);
            using (agent)
            {
                string db = TzServer.Settings.Current.DBSettings.Databases[0].ID;
                var clients = new DBClientsQueryData();
                using (TzQuery answer = agent.ProcessQuery(clients.ClientSend(db), false))
                    Assert.Equal(TzCommandError.OK, clients.ClientRead(answer));
                Assert.NotEmpty(clients.clients);
                var users = new DBUsersQueryData();
                using (TzQuery answer = agent.ProcessQuery(users.ClientSend(db), false))
                    Assert.Equal(TzCommandError.OK, users.ClientRead(answer));
                Assert.NotEmpty(users.users);
                var shrink = new ShrinkDBQueryData();
                using (TzQuery answer = agent.ProcessQuery(shrink.ClientSend(db), false))
                    Assert.Equal(TzCommandError.OK, shrink.ClientRead(answer));
                Assert.False(string.IsNullOrEmpty(shrink.dbSize));
            }
        }

        [Fact]
        public void TheAgentDeletesADatabaseItCreated()
        {
            using (TzServerAgent agent = AgentServerTests.Connect(fixture))
            {
                DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
                var db = new DradeRen { Instance = served.Instance, Login = served.Login, Password = served.Password, SSPI = false, Database = "AgentWeg", WithData = true, UseScript = true, IsDefaultPath = true };
                string message;
                Assert.True(agent.CreateDB(db, out message), message);
                Assert.True(agent.DeleteDB(db, out message), message);
                Assert.DoesNotContain("AgentWeg", agent.GetSQLDatabases(db, out _, out _, out bool? _, out message));
            }
        }
    }
}
