using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Vorgaben des Mandanten und automatische Texte (009 OnDefaultsManager.GetDefaults, OnAutoText), geschickt wie 015
    /// TzFormDefaults (Mandant ▸ Set Defaults): Text anlegen (CreateAutoText), Vorgaben lesen (COMCMD_LOAD_DEFAULTS), Text
    /// löschen (SetAutomaticTexts), über TCP an den TzServer der Testsammlung.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ClientDefaultsTests
    {
        readonly TzServerFixture fixture;

        public ClientDefaultsTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Die Tabelle AutoText, wie TzFormDefaults sie schickt</summary>
        static DataSet AutoTextQuery(int autoTextID, string name = null, string text = null)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("AutoText");
            table.Columns.Add("autoTextID", typeof(int));
            if (name != null)
            {
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("text", typeof(string));
                table.Rows.Add(autoTextID, name, text);
            }
            else
                table.Rows.Add(autoTextID);
            return ds;
        }

        [Fact]
        public void DefaultsComeWithAccountsPayTypesAndAutoTexts()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid otherGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Vorgaben Kopie AG", "VK", new DateTime(2026, 1, 1)), out _);
                Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Vorgaben AG", "VG", new DateTime(2026, 1, 1)), out int clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                int autoTextID;
                using (TzQuery answer = c.Ask(TzCommand.CreateAutoText, AutoTextQuery(-1, "MR", "Miete [%Month]")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    autoTextID = (int)answer.DS.Tables["AutoText"].Rows[0]["autoTextID"];
                }

                using (TzQuery answer = c.Ask(TzCommand.COMCMD_LOAD_DEFAULTS))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(clientID, Convert.ToInt32(answer.DS.Tables["IsDefault"].Rows[0]["clientFID"]));
                    Assert.NotNull(answer.DS.Tables["Account"]);
                    Assert.NotEmpty(answer.DS.Tables["PayType"].Rows);
                    Assert.NotNull(answer.DS.Tables["DefaultText"]);
                    DataRow text = Assert.Single(answer.DS.Tables["AutoText"].Rows.Cast<DataRow>());
                    Assert.Equal("Miete [%Month]", text["text"]);
                }

                // in einen anderen Mandanten kopieren, wie "Copy to other clients" es schickt
                var copy = new DataSet("DS");
                copy.Tables.Add("Client").Columns.Add("GUID", typeof(Guid));
                copy.Tables["Client"].Rows.Add(otherGuid);
                using (TzQuery answer = c.Ask(TzCommand.SendAutomaticTexts, copy))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // die Zeile löschen, wie TzFormDefaults (BeforeRowsDeleted) es schickt
                using (TzQuery answer = c.Ask(TzCommand.SetAutomaticTexts, AutoTextQuery(autoTextID)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.autoText))
                    Assert.Empty(answer.DS.Tables["AutoText"].Rows);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(otherGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.autoText))
                    Assert.Equal("MR", Assert.Single(answer.DS.Tables["AutoText"].Rows.Cast<DataRow>())["name"]);
            }
        }

        [Fact]
        public void AutoTextWithoutNameAndTextIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CreateAutoText, AutoTextQuery(-1)))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    }
}
