using System.Data;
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
    /// Die Mandantenliste der Benutzerverwaltung (ClientListControl, im Agenten der Knoten "clients") über einen
    /// angemeldeten TzClientManager gegen einen im Test gestarteten TzServer (CMD_CLIENTS_GET).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ClientListScreenTests
    {
        readonly TzServerFixture fixture;

        public ClientListScreenTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Ein neuer Mandant des Benutzers erscheint mit Code und Namen; RefreshData wählt die Zeile des verlangten Codes.
        [Fact]
        public void NewClientIsListedAndSelected()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                var ds = new DataSet("DS");
                var client = new TzDataRow(TzTable.Client);
                client[TzClientFilter.name].Value = "Liste AG";
                client[TzClientFilter.code].Value = "LI";
                ds.Tables.Add(client.ExportToDataTable());
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, ds))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_LOGOUT))
                    Assert.Equal(TzCommandError.OK, answer.Result);
            }

            using (var manager = new TzClientManager(true, false))
            using (var control = new ClientListControl())
            {
                UserListScreenTests.LoginTopUser(manager, fixture);

                control.RefreshData(manager, "LI");
                var grid = (TzGrid)typeof(ClientListControl).GetField("gridClients", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                TzRow row = Assert.Single(grid.Rows.Cast<TzRow>(), r => (string)r["code"].Value == "LI");
                Assert.Equal("Liste AG", row["name"].Value);
                Assert.Same(row, grid.SelectedRow);
                manager.Logout();
            }
        }
    }
}
