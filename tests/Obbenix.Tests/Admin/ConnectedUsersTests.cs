using System.Linq;
using System.Reflection;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using TelbeNix.UserManagement;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Liste der verbundenen Benutzer der CLib (ActiveConnectionsControl, im Agenten der Knoten "connections")
    /// über einen angemeldeten TzClientManager gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ConnectedUsersTests
    {
        readonly TzServerFixture fixture;

        public ConnectedUsersTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static TzGrid Grid(ActiveConnectionsControl control)
        {
            return (TzGrid)typeof(ActiveConnectionsControl)
                .GetField("gridUsers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        // Der angemeldete Benutzer erscheint mit seiner Adresse und der Art seiner Anwendung (024s Client meldet sich
        // als "OBBENIX API" an); eine Systemanmeldung (wie die des Agenten) als "SYS", bis sie sich abmeldet.
        [Fact]
        public void ConnectedUserIsListedUntilLogout()
        {
            using (var manager = new TzClientManager(true, false))
            using (var control = new ActiveConnectionsControl())
            {
                UserListScreenTests.LoginTopUser(manager, fixture);

                control.RefreshData(manager);
                TzRow row = Assert.Single(Grid(control).Rows.Cast<TzRow>());
                Assert.Equal("TopUser", row["login"].Value);
                Assert.Equal("API", row["type"].Value);
                Assert.Contains("127.0.0.1", (string)row["ip"].Value);

                using (Connection second = fixture.Connect())
                {
                    using (TzQuery answer = second.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                    control.RefreshData(manager);
                    TzRow sys = Assert.Single(Grid(control).Rows.Cast<TzRow>(), r => (string)r["login"].Value == TzTypesSettings.SysLogin);
                    Assert.Equal("SYS", sys["type"].Value);
                    using (TzQuery answer = second.Ask(TzCommand.CMD_GLOBAL_LOGOUT))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                }
                control.RefreshData(manager);
                Assert.Single(Grid(control).Rows.Cast<TzRow>());
                manager.Logout();
            }
        }

        // "Kick Users" trennt die angehakte Verbindung (hier die Systemanmeldung): der Server schickt ihr die Meldung
        // KICKED und schliesst sie; die Liste zeigt sie danach nicht mehr.
        [Fact]
        public void KickUserDropsTheCheckedConnection()
        {
            using (var manager = new TzClientManager(true, false))
            using (var control = new ActiveConnectionsControl())
            using (Connection sysConnection = fixture.Connect())
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                using (TzQuery answer = sysConnection.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                control.RefreshData(manager);
                TzRow sys = Assert.Single(Grid(control).Rows.Cast<TzRow>(), r => (string)r["login"].Value == TzTypesSettings.SysLogin);
                sys["check"].Value = true;
                typeof(ActiveConnectionsControl).GetMethod("btn_KickUser_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { control, System.EventArgs.Empty });

                // die getrennte Verbindung erhält (nach den Protokollzeilen, die der Server Systemclients schickt) die Meldung
                bool kicked = false;
                for (int i = 0; i < 100 && !kicked; i++)
                    using (TzQuery q = sysConnection.Read())
                        kicked = q.Cmd == TzCommand.CMD_SYSTEM_MESSAGE && q.Result == TzCommandError.KICKED;
                Assert.True(kicked);
                for (int i = 0; i < 50 && fixture.Server.GetSysClients().Count > 0; i++)
                    System.Threading.Thread.Sleep(100);
                control.RefreshData(manager);
                Assert.DoesNotContain(Grid(control).Rows.Cast<TzRow>(), r => (string)r["login"].Value == TzTypesSettings.SysLogin);
                Assert.Single(Grid(control).Rows.Cast<TzRow>(), r => (string)r["login"].Value == "TopUser");
                manager.Logout();
            }
        }
    }
}
