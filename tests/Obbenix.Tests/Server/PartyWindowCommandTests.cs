using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle des Parteifensters und der Seite Party Address von 015 PelvaTor, geschickt wie TzFormParty und
    /// PartyDVManager sie schicken: Debitor und Kreditor speichern und löschen, die Vorschau einer Partei, die Orte einer PLZ.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class PartyWindowCommandTests
    {
        readonly TzServerFixture fixture;

        public PartyWindowCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        Connection Open(string name, string code, out int clientID)
        {
            Guid clientGuid;
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1))))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
            }
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        static int Insert(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        static object Scalar(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql, db))
                return cmd.ExecuteScalar();
        }

        /// <summary>Wie TzFormParty.SaveDebtor/SaveCreditor: Zahlungswege (TzGridPayMethod.GetPayMethods), die Zeile der Rolle, ihre Person</summary>
        static DataSet RoleQuery(TzTable table, int partyID, string lastName, params string[] payMethods)
        {
            var ds = new DataSet("DS");
            var pay = new TzDataRow(TzTable.PayMethod).ExportToDataTable();
            pay.Rows.Clear();
            foreach (string name in payMethods)
            {
                var row = new TzDataRow(TzTable.PayMethod);
                row[TzPayMethodFilter.payMethodID].Value = -1;
                row[TzPayMethodFilter.name].Value = name;
                row[TzPayMethodFilter.payTypeFID].Value = 1;
                pay.ImportRow(row.ExportToDataTable().Rows[0]);
            }
            ds.Tables.Add(pay);
            var role = new TzDataRow(table);
            role[table == TzTable.Debtor ? (Enum)TzDebtorFilter.partyFID : TzCreditorFilter.partyFID].Value = partyID;
            role[table == TzTable.Debtor ? (Enum)TzDebtorFilter.payMethodFID : TzCreditorFilter.payMethodFID].Value = -1;
            ds.Tables.Add(role.ExportToDataTable());
            var person = new TzDataRow(TzTable.Person);
            person[TzPersonFilter.partyFID].Value = partyID;
            person[TzPersonFilter.lastName].Value = lastName;
            ds.Tables.Add(person.ExportToDataTable());
            return ds;
        }

        static DataSet PartyFID(string table, int partyID)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add(table);
            t.Columns.Add(table == "Party" ? "partyID" : "partyFID", typeof(int));
            t.Rows.Add(partyID);
            return ds;
        }

        [Fact]
        public void DebtorAndCreditorAreSavedWithPayMethodAndPersonAndDeleted()
        {
            int partyID;
            using (Connection c = Open("Rollen AG", "RO", out int clientID))
            {
                using (var db = fixture.OpenDatabase())
                    partyID = Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 1, 'Kunde', 'Kunde AG')");

                using (TzQuery answer = c.Ask(TzCommand.UpdateDebtor, RoleQuery(TzTable.Debtor, partyID, "Muster", "Bank")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(partyID, (int)answer.DS.Tables["Party"].Rows[0]["partyID"]);
                    Assert.Single(answer.DS.Tables["Debtor"].Rows);
                    Assert.Equal("Muster", ((string)answer.DS.Tables["Person"].Rows[0]["lastName"]).Trim());
                }
                using (TzQuery answer = c.Ask(TzCommand.UpdateCreditor, RoleQuery(TzTable.Creditor, partyID, "Lieferung", "Post", "Bar")))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                {
                    // der Vorgabe-Zahlungsweg ist der erste gesandte
                    Assert.Equal("Bank", Scalar(db, $"SELECT p.[name] FROM [Debtor] d JOIN [PayMethod] p ON p.[payMethodID] = d.[payMethodFID] WHERE d.[partyFID] = {partyID}"));
                    Assert.Equal(2, Convert.ToInt32(Scalar(db, $"SELECT COUNT(*) FROM [PayMethod] WHERE [partyFID] = {partyID} AND [personRole] = 3")));
                }

                using (TzQuery answer = c.Ask(TzCommand.DeleteDebtor, PartyFID("Debtor", partyID)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(0, Convert.ToInt32(Scalar(db, $"SELECT COUNT(*) FROM [Debtor] WHERE [partyFID] = {partyID}")));
                    Assert.Equal(1, Convert.ToInt32(Scalar(db, $"SELECT COUNT(*) FROM [Creditor] WHERE [partyFID] = {partyID}")));
                }
            }
        }

        [Fact]
        public void RoleWithoutPayMethodOrOfAnotherClientIsRefused()
        {
            int foreign, partyID;
            using (Connection other = Open("Fremdrolle AG", "FO", out int otherID))
            using (var db = fixture.OpenDatabase())
                foreign = Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({otherID}, 1, 'Fremd', 'Fremd AG')");
            using (Connection c = Open("Ohne Weg AG", "OW", out int clientID))
            {
                using (var db = fixture.OpenDatabase())
                    partyID = Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 1, 'Eigen', 'Eigen AG')");
                using (TzQuery answer = c.Ask(TzCommand.UpdateDebtor, RoleQuery(TzTable.Debtor, partyID, "Muster")))
                    Assert.Equal(TzCommandError.DebtorPayMethodMissing, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.UpdateCreditor, RoleQuery(TzTable.Creditor, foreign, "Muster", "Bank")))
                    Assert.Equal(TzCommandError.PARTY_NOT_FOUND, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.DeleteCreditor, PartyFID("Creditor", partyID)))
                    Assert.Equal(TzCommandError.PARTY_CANT_FIND_CREDITOR, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.GetPartyInfo, PartyFID("Party", foreign)))
                    Assert.Equal(TzCommandError.PARTY_NOT_FOUND, answer.Result);
            }
        }

        [Fact]
        public void PartyWindowReadsANewPartyWithItsSelectionData()
        {
            using (Connection c = Open("Fenster AG", "FE", out int clientID))
            {
                using (var db = fixture.OpenDatabase())
                    Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 4, 'Vier', 'Vier AG')");
                // wie TzFormParty.GetPartyAsync beim ersten Lesen (NewParty: partyID -1)
                DataSet ds = PartyFID("Party", -1);
                DataTable settings = ds.Tables.Add("Settings");
                settings.Columns.Add("withAdditionalData", typeof(bool));
                settings.Rows.Add(true);
                using (TzQuery answer = c.Ask(TzCommand.GetParty, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(5, (int)answer.DS.Tables["Party"].Rows[0]["partyNum"]);
                    Assert.Single(answer.DS.Tables["PartyPerson"].Rows);
                    Assert.Single(answer.DS.Tables["IsDefault"].Rows);
                    Assert.NotEmpty(answer.DS.Tables["PayType"].Rows);
                }
            }
        }

        [Fact]
        public void PartyInfoAndCitiesOfAZipCodeAreAnswered()
        {
            using (Connection c = Open("Vorschau AG", "VO", out int clientID))
            {
                int partyID;
                using (var db = fixture.OpenDatabase())
                {
                    int country = Insert(db, $"INSERT INTO [Country] ([clientFID], [code], [name]) VALUES ({clientID}, 'CH', 'Schweiz')");
                    partyID = Insert(db, $"INSERT INTO [Party] ([clientFID], [countryFID], [partyNum], [shortName], [name], [zip], [city]) VALUES ({clientID}, {country}, 7, 'Vorschau', 'Vorschau AG', '3000', 'Bern')");
                    Insert(db, $"INSERT INTO [Person] ([partyFID], [personRoleFID], [firstName], [lastName]) VALUES ({partyID}, 1, 'Anna', 'Muster')");
                    Insert(db, "INSERT INTO [ZipCode] ([country], [zip], [city]) VALUES ('CH', '9999', 'Oberdorf')");
                    Insert(db, "INSERT INTO [ZipCode] ([country], [zip], [city]) VALUES ('CH', '9999', 'Niederdorf')");
                }
                using (TzQuery answer = c.Ask(TzCommand.GetPartyInfo, PartyFID("Party", partyID)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = answer.DS.Tables["Party"].Rows[0];
                    Assert.Equal("CH", ((string)row["country"]).Trim());
                    Assert.Equal("Anna", row["personFirstName"]);
                }

                var ds = new DataSet("DS");
                DataTable city = ds.Tables.Add("City");
                city.Columns.Add("country", typeof(string));
                city.Columns.Add("zip", typeof(string));
                city.Rows.Add("CH", "9999");
                using (TzQuery answer = c.Ask(TzCommand.Get_PartyCities_ByZip, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new[] { "Niederdorf", "Oberdorf" }, answer.DS.Tables["City"].Rows.Cast<DataRow>().Select(r => ((string)r["city"]).Trim()));
                }
            }
        }
    }
}
