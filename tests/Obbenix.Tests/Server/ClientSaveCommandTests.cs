using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Mandanteneigenschaften speichern (CMD_CLIENT_SAVE), geschickt wie 015 TzClient.ClientProperties über
    /// 024 TzClientManager.SaveClient: der Mandant aus der Mandantenliste des Servers, geändert, als ganze Zeile.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ClientSaveCommandTests
    {
        readonly TzServerFixture fixture;

        public ClientSaveCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Neuer Mandant (CMD_CLIENT_NEW); zurück seine GUID</summary>
        static Guid NewClient(Connection c, string name, string code)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, null)))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                return (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
            }
        }

        /// <summary>Der Mandant clientGuid aus der Mandantenliste des Benutzers (wie 024 LoadClients)</summary>
        static DradaVel.Client ListedClient(Connection c, Guid clientGuid)
        {
            using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                DataRow row = answer.DS.Tables["Client"].Rows.Cast<DataRow>().SingleOrDefault(r => (Guid)r["GUID"] == clientGuid);
                Assert.NotNull(row);
                var client = new DradaVel.Client();
                client.Import(row);
                return client;
            }
        }

        /// <summary>Die Anfrage von 024 SaveClient: die ganze Zeile des Mandanten</summary>
        static DataSet SaveQuery(DradaVel.Client client)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(client.ExportToFullDataTable());
            return ds;
        }

        [Fact]
        public void SavedPropertiesAreAnsweredAndListedByTheServer()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid = NewClient(c, "Eigenschaften AG", "EG");

                DradaVel.Client client = ListedClient(c, clientGuid);
                int clientID = client.ID;
                client.Name = "Eigenschaften Treuhand AG";
                client.Street = "Bahnhofstrasse 1";
                client.City = "Zürich";
                client.VatNumber = "CHE-123.456.789";
                client.VatRequired = true;
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_SAVE, SaveQuery(client)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow saved = Assert.Single(answer.DS.Tables["Client"].Rows.Cast<DataRow>());
                    Assert.Equal("Eigenschaften Treuhand AG", ((string)saved["name"]).Trim());
                    Assert.Equal(clientID, (int)saved["clientID"]);
                }

                // die Mandantenliste des Servers zeigt die neuen Werte unter derselben GUID
                DradaVel.Client listed = ListedClient(c, clientGuid);
                Assert.Equal("Eigenschaften Treuhand AG", listed.Name.Trim());
                Assert.Equal("Bahnhofstrasse 1", listed.Street.Trim());
                Assert.Equal("Zürich", listed.City.Trim());
                Assert.Equal("CHE-123.456.789", listed.VatNumber.Trim());
                Assert.True(listed.VatRequired);
                Assert.Equal("EG", listed.Code.Trim());
            }
        }

        [Fact]
        public void TheNameOfAnotherClientIsRefusedAndNothingIsSaved()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid = NewClient(c, "Erster Name AG", "E1");
                NewClient(c, "Zweiter Name AG", "Z2");

                DradaVel.Client client = ListedClient(c, clientGuid);
                client.Name = "zweiter name ag";
                client.City = "Bern";
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_SAVE, SaveQuery(client)))
                    Assert.Equal(TzCommandError.CLIENT_NAME_ALLREADY_EXISTS, answer.Result);

                DradaVel.Client listed = ListedClient(c, clientGuid);
                Assert.Equal("Erster Name AG", listed.Name.Trim());
                Assert.Equal(string.Empty, (listed.City ?? string.Empty).Trim());
            }
        }
    }
}
