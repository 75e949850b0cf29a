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
                manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                manager.LoginName = "TopUser";
                manager.Password = string.Empty;
                manager.UseSSL = false;
                string message;
                Assert.True(manager.Connect(out message), message);
                // ein Test mit falschem Passwort sperrt TopUser eine Sekunde lang: dann einmal nachher wieder versuchen
                if (!manager.Login(out message))
                {
                    System.Threading.Thread.Sleep(1500);
                    Assert.True(manager.Login(out message), message);
                }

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
    }
}
