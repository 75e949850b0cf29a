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
    /// Die Benutzerliste (UserListControl, im Agenten die Seite "Users") über einen angemeldeten TzClientManager
    /// gegen einen im Test gestarteten TzServer (CMD_USERS_GET).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class UserListScreenTests
    {
        readonly TzServerFixture fixture;

        public UserListScreenTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Anmeldung des TzClientManager als TopUser am Server der Testsammlung; ein Test mit falschem Passwort
        /// sperrt TopUser eine Sekunde lang: dann einmal nachher wieder versuchen</summary>
        internal static void LoginTopUser(TzClientManager manager, TzServerFixture fixture)
        {
            manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
            manager.LoginName = "TopUser";
            manager.Password = string.Empty;
            manager.UseSSL = false;
            string message;
            Assert.True(manager.Connect(out message), message);
            if (!manager.Login(out message))
            {
                System.Threading.Thread.Sleep(1500);
                Assert.True(manager.Login(out message), message);
            }
        }

        // Der Systembenutzer TopUser erscheint mit dem Namen seiner Gruppe und ist gewählt.
        [Fact]
        public void TopUserIsListedWithGroup()
        {
            using (var manager = new TzClientManager(true, false))
            using (var control = new UserListControl())
            {
                LoginTopUser(manager, fixture);

                control.RefreshData(manager, "TopUser");
                var grid = (TzGrid)typeof(UserListControl).GetField("gridUsers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                TzRow row = Assert.Single(grid.Rows.Cast<TzRow>(), r => (string)r["login"].Value == "TopUser");
                Assert.Equal("Administrator", row["group"].Value);
                Assert.Same(row, grid.SelectedRow);
                manager.Logout();
            }
        }
    }
}
