using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle der Bildschirme von 015 PelvaTor ohne Handler, geschickt wie die Bildschirme sie schicken:
    /// die Berichtssammlungen (CMD_REPORT_COLLECTION_GET/SAVE/DELETE wie TzReportCollectionListView) und die mobilen
    /// Geräte der Lizenz (CMD_LICENSE_MOBILE_USERS_GET, CMD_LICENSE_MOBILE_DEVICE_REMOVE wie TzFormMobileUsers), diese
    /// hinter dem Lizenz-Stand-in, der jede Sitzung verweigert.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ReportCollectionMobileTests
    {
        readonly TzServerFixture fixture;

        public ReportCollectionMobileTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Angemeldet als TopUser in einem neuen Mandanten</summary>
        Connection OpenNewClient(string name, string code)
        {
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid;
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1))))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
            }
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        /// <summary>Die Anfrage von TzReportCollectionListView.Save: Sammlung und ihre Einträge (hier Dateien)</summary>
        static DataSet SaveQuery(int id, string name, params string[] files)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("ReportCollection");
            table.Columns.Add("reportCollectionID", typeof(int));
            table.Columns.Add("reportLanguageFID", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("description", typeof(string));
            table.Columns.Add("reportGroup", typeof(int));
            table.Rows.Add(id, -1, name, string.Empty, (int)TzReportGroup.Total);
            DataTable items = ds.Tables.Add("ReportCollectionItem");
            items.Columns.Add("reportFID", typeof(Guid));
            items.Columns.Add("reportFilterFID", typeof(int));
            items.Columns.Add("reportOrder", typeof(int));
            items.Columns.Add("filePath", typeof(string));
            for (int i = 0; i < files.Length; i++)
                items.Rows.Add(Guid.Empty, -1, i, files[i]);
            return ds;
        }

        static DataSet IDQuery(int id)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("ReportCollection");
            table.Columns.Add("reportCollectionID", typeof(int));
            table.Rows.Add(id);
            return ds;
        }

        static string[] Files(Connection c, int id)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTION_GET, IDQuery(id)))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                return answer.DS.Tables["ReportCollectionItem"].Rows.Cast<DataRow>().Select(r => (string)r["filePath"]).ToArray();
            }
        }

        [Fact]
        public void CollectionIsSavedReadRenamedAndDeleted()
        {
            using (Connection c = OpenNewClient("Sammlung AG", "SA"))
            {
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTION_SAVE, SaveQuery(-1, "Abschluss", "/tmp/b.pdf", "/tmp/a.pdf")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    id = Convert.ToInt32(answer.DS.Tables["ReportCollection"].Rows[0]["reportCollectionID"]);
                }
                Assert.Equal(new[] { "/tmp/b.pdf", "/tmp/a.pdf" }, Files(c, id));

                // Umbenennen speichert die Einträge der Liste neu
                using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTION_SAVE, SaveQuery(id, "Jahresabschluss", "/tmp/c.pdf")))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Equal(new[] { "/tmp/c.pdf" }, Files(c, id));
                using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTIONS_GET))
                    Assert.Equal("Jahresabschluss", Assert.Single(answer.DS.Tables["ReportCollection"].Rows.Cast<DataRow>())["name"]);

                using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTION_DELETE, IDQuery(id)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTIONS_GET))
                    Assert.Empty(answer.DS.Tables["ReportCollection"].Rows);
                Assert.Empty(Files(c, id));
            }
        }

        [Fact]
        public void EntryWithoutReportOrFileIsRefused()
        {
            using (Connection c = OpenNewClient("Sammlung Leer AG", "SL"))
            using (TzQuery answer = c.Ask(TzCommand.CMD_REPORT_COLLECTION_SAVE, SaveQuery(-1, "Leer", " ")))
                Assert.Equal(TzCommandError.IncompleteDataset, answer.Result);
        }

        [Fact]
        public void MobileDevicesOfTheDemoLicenceAreNone_AndRemovingOneIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_LICENSE_MOBILE_USERS_GET))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["MobileClients"].Rows);
                    Assert.Contains(answer.DS.Tables["UserAccount"].Rows.Cast<DataRow>(), r => (string)r["login"] == "TopUser");
                }

                var ds = new DataSet("DS");
                DataTable table = ds.Tables.Add("LicenseInfo");
                table.Columns.Add("computername", typeof(string));
                table.Columns.Add("installationcode", typeof(string));
                table.Rows.Add("Tablet", "ABCD1234");
                using (TzQuery answer = c.Ask(TzCommand.CMD_LICENSE_MOBILE_DEVICE_REMOVE, ds))
                    Assert.Equal(TzCommandError.ecATLAS_CANNOT_REGISTER_DEVICE, answer.Result);
            }
        }
    }
}
