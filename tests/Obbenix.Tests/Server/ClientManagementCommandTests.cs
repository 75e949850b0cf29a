using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle von 015 PelvaTor zu Mandanten und Server, geschickt wie PelvaTor sie schickt: Mandanten löschen
    /// (CMD_CLIENT_DELETE wie TzClient.DeleteClients), kopieren (CMD_CLIENT_CLONE wie TzClient.CloneClient), prüfen
    /// (CMD_CLIENT_VERIFY wie TzClient.VerifyClient), Demo-Modus (CMD_SYSTEM_SET_SERVER_MODE wie TzClient.SetServerMode).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ClientManagementCommandTests
    {
        readonly TzServerFixture fixture;

        public ClientManagementCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static Guid NewClient(Connection c, string name, string code, out int clientID)
        {
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            return TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
        }

        static string[] ListedNames(Connection c)
        {
            using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
            {
                Assert.Equal(TzCommandError.OK, answer.Result);
                return answer.DS.Tables["Client"].Rows.Cast<DataRow>().Select(r => ((string)r["name"]).Trim()).ToArray();
            }
        }

        static DataSet DeleteQuery(int clientID, Guid clientGuid)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("Client");
            table.Columns.Add("clientID", typeof(int));
            table.Columns.Add("GUID", typeof(Guid));
            table.Columns.Add("removeDMS", typeof(bool));
            table.Rows.Add(clientID, clientGuid, false);
            return ds;
        }

        static DataSet Table(string name, string column, Type type, object value)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add(name);
            table.Columns.Add(column, type);
            table.Rows.Add(value);
            return ds;
        }

        [Fact]
        public void DeletedClientLeavesTheListAndAnUnknownOneIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                Guid guid = NewClient(c, "Loesch AG", "LO", out int clientID);
                Assert.Contains("Loesch AG", ListedNames(c));
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_DELETE, DeleteQuery(clientID, guid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.DoesNotContain("Loesch AG", ListedNames(c));
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_DELETE, DeleteQuery(clientID, guid)))
                    Assert.Equal(TzCommandError.ClientNotFound, answer.Result);
            }
        }

        [Fact]
        public void DeletedClientLeavesTheCostCentersOfOthers()
        {
            using (Connection c = fixture.Connect())
            {
                Guid guid = NewClient(c, "Kosten AG", "KO", out int clientID);
                // eine Kostenstelle eines andern Mandanten mit der Nummer des gelöschten
                using (var db = fixture.OpenDatabase())
                    if (Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [CostCenter] WHERE costcenterID = " + clientID, db).ExecuteScalar()) == 0)
                        new SqlCommand("SET IDENTITY_INSERT [CostCenter] ON; INSERT INTO [CostCenter] (costcenterID, clientFID, code, name) VALUES (" + clientID + ", " +
                            new SqlCommand("SELECT MIN(clientID) FROM [Client] WHERE clientID <> " + clientID, db).ExecuteScalar() + ", 'K9', 'Werkstatt'); SET IDENTITY_INSERT [CostCenter] OFF", db).ExecuteNonQuery();
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_DELETE, DeleteQuery(clientID, guid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                    Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [CostCenter] WHERE costcenterID = " + clientID, db).ExecuteScalar()));
            }
        }

        [Fact]
        public void ClonedClientIsListedWithCopyName()
        {
            using (Connection c = fixture.Connect())
            {
                Guid guid = NewClient(c, "Vorlage AG", "VO", out _);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_CLONE, Table("Client", "clientGUID", typeof(Guid), guid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Contains("Vorlage AG_copy", ListedNames(c));
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_CLONE, Table("Client", "clientGUID", typeof(Guid), Guid.NewGuid())))
                    Assert.Equal(TzCommandError.ClientNotFound, answer.Result);
            }
        }

        [Fact]
        public void ClonedClientIsMarkedAsEditedNow()
        {
            using (Connection c = fixture.Connect())
            {
                Guid guid = NewClient(c, "Aenderung AG", "AE", out int clientID);
                using (var db = fixture.OpenDatabase())
                    new SqlCommand("UPDATE [Client] SET modifyDate = '2001-01-01' WHERE clientID = " + clientID, db).ExecuteNonQuery();
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_CLONE, Table("Client", "clientGUID", typeof(Guid), guid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                // die Kopie ist heute bearbeitet, das Original bleibt unverändert
                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(DateTime.Today, Convert.ToDateTime(new SqlCommand("SELECT modifyDate FROM [Client] WHERE name = 'Aenderung AG_copy'", db).ExecuteScalar()).Date);
                    Assert.Equal(new DateTime(2001, 1, 1), Convert.ToDateTime(new SqlCommand("SELECT modifyDate FROM [Client] WHERE clientID = " + clientID, db).ExecuteScalar()).Date);
                }
            }
        }

        [Fact]
        public void ChosenClientIsVerified()
        {
            using (Connection c = fixture.Connect())
            {
                Guid guid = NewClient(c, "Pruef AG", "PR", out int clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(guid)))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (var db = fixture.OpenDatabase())
                    new SqlCommand("UPDATE [Client] SET version = NULL WHERE clientID = " + clientID, db).ExecuteNonQuery();
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_VERIFY, Table("VerifySettings", "toVerify", typeof(bool), true)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                // die Prüfung trägt die Programmversion beim Mandanten ein
                using (var db = fixture.OpenDatabase())
                    Assert.NotEqual(DBNull.Value, new SqlCommand("SELECT version FROM [Client] WHERE clientID = " + clientID, db).ExecuteScalar());
            }
        }

        [Fact]
        public void DemoModeOnlyWhenNoOtherUserIsLoggedIn()
        {
            // ein zweiter Benutzer (die Demolizenz erlaubt einen neben TopUser, den der Rechte-Tests)
            TzBooksTests.GroupAndUser(fixture, new SaR().SetAdminRights());
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (Connection other = fixture.Connect())
                {
                    using (TzQuery answer = other.Login("erfasser", "geheim"))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_MODE, Table("Settings", "isDemo", typeof(bool), true)))
                        Assert.Equal(TzCommandError.ERR_SHOWCASE_LOGINED_USERS, answer.Result);
                }
                Assert.False(fixture.Server.IsDemoMode);
                // allein angemeldet: der Server schaltet nach der Antwort um (QueueMethod)
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_MODE, Table("Settings", "isDemo", typeof(bool), true)))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_GET)) { }
                Assert.True(fixture.Server.IsDemoMode);
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_MODE, Table("Settings", "isDemo", typeof(bool), false)))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_GET)) { }
                Assert.False(fixture.Server.IsDemoMode);
            }
        }
    }
}
