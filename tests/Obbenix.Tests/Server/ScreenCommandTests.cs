using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle der Bildschirme von 015 PelvaTor, die zuvor keinen Handler hatten, geschickt wie die Bildschirme sie
    /// schicken: die Mahntexte (CMD_REMINDER_MESSAGE_GET wie TzFormReminder, TzFormDefaults) und die Liste der
    /// Daueraufträge (CMD_STANDING_ORDER_GET_LIST wie TzStandingOrderDVManager), Parteien löschen (CMD_PARTY_DELETE wie
    /// TzClient.DeleteParties) und die Produkte eines Kreditors (CMD_PARTY_PARTYPRODUCT* wie TzFormPartyProduct).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ScreenCommandTests
    {
        readonly TzServerFixture fixture;

        public ScreenCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Neuer Mandant; zurück seine GUID und ID</summary>
        Guid NewClient(string name, string code, out int clientID)
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                    return (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
                }
            }
        }

        /// <summary>Angemeldet als TopUser im Mandanten clientGuid</summary>
        Connection Open(Guid clientGuid)
        {
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        static int Insert(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        [Fact]
        public void ReminderTextsAreReadBackWithTheirLevelAndLanguage()
        {
            Guid clientGuid = NewClient("Mahntext AG", "MT", out int clientID);
            int languageID, feeID;
            using (var db = fixture.OpenDatabase())
            {
                languageID = Insert(db, $"INSERT INTO [Language] ([clientFID], [code], [name]) VALUES ({clientID}, 'DE', 'Deutsch')");
                feeID = Insert(db, $"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({clientID}, 2, 10, 20)");
            }

            using (Connection c = Open(clientGuid))
            {
                // speichern wie TzFormReminderTexts (CMD_REMINDER_MESSAGE_SAVE): Text der zweiten Mahnstufe auf Deutsch
                var ds = new DataSet("DS");
                DataTable message = ds.Tables.Add("ReminderMessage");
                foreach (string column in new[] { "header", "body", "footer", "salutation" })
                    message.Columns.Add(column, typeof(string));
                message.Columns.Add("languageFID", typeof(int));
                message.Columns.Add("reminderFeeFID", typeof(int));
                message.Rows.Add("Zweite Mahnung", "Wir bitten um Zahlung.", "Freundliche Grüsse", "Sehr geehrte Damen und Herren", languageID, feeID);
                DataTable title = ds.Tables.Add("ReminderMessageTitle");
                title.Columns.Add("languageFID", typeof(int));
                string[] titles = { "invoiceNum", "invoiceDate", "dueDate", "text", "currency", "totalAmount", "balance", "currentReminderLevel",
                    "totalLine", "customerNum", "invoiceFreeNum", "paymentConsUntil", "reminderFee" };
                foreach (string column in titles)
                    title.Columns.Add(column, typeof(string));
                title.Rows.Add(new object[] { languageID }.Concat(titles.Select(t => (object)t)).ToArray());
                // mit den Fenstereinstellungen (Adresse im Bericht, Lage des Textes)
                DataTable window = ds.Tables.Add("IsDefault");
                window.Columns.Add("inclAddressInReport", typeof(bool));
                window.Columns.Add("isLeftPosition", typeof(bool));
                window.Rows.Add(false, false);
                using (TzQuery answer = c.Ask(TzCommand.CMD_REMINDER_MESSAGE_SAVE, ds))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // lesen wie TzFormReminder (ReadReminderLevels): Sprachen, Mahnstufen, Texte mit ihrer Stufe, Titel, Vorgaben
                using (TzQuery answer = c.Ask(TzCommand.ReadReminderLevels))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow language = Assert.Single(answer.DS.Tables["Language"].Rows.Cast<DataRow>());
                    Assert.Equal("DE", ((string)language["code"]).Trim());
                    DataRow fee = Assert.Single(answer.DS.Tables["ReminderFee"].Rows.Cast<DataRow>());
                    Assert.Equal(2, Convert.ToInt32(fee["dayorder"]));
                    DataRow text = Assert.Single(answer.DS.Tables["ReminderMessage"].Rows.Cast<DataRow>());
                    Assert.Equal("Zweite Mahnung", text["header"]);
                    Assert.Equal(2, Convert.ToInt32(text["reminderLevel"]));
                    Assert.Equal("invoiceNum", ((string)Assert.Single(answer.DS.Tables["ReminderMessageTitle"].Rows.Cast<DataRow>())["invoiceNum"]).Trim());
                    DataRow defaults = Assert.Single(answer.DS.Tables["IsDefault"].Rows.Cast<DataRow>());
                    Assert.False(Convert.ToBoolean(defaults["inclAddressInReport"]));
                    Assert.False(Convert.ToBoolean(defaults["isLeftPosition"]));
                }
            }
        }

        [Fact]
        public void StandingOrderListShowsOnlyTheOrdersOfTheCurrentClient()
        {
            Guid clientGuid = NewClient("Dauerauftrag AG", "DA", out int clientID);
            NewClient("Andere Dauer AG", "AD", out int otherID);
            using (var db = fixture.OpenDatabase())
            {
                foreach (var (client, name, amount) in new[] { (clientID, "Miete Lager", 1500m), (otherID, "Leasing", 700m) })
                {
                    int currency = Insert(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, 'CHF', 'Franken', 1, 1)");
                    Insert(db, "INSERT INTO [StandingOrder] ([clientFID], [orderType], [startDate], [periodicity], [isDebit], [amount], [amountFc], [exchangeRate], [currencyFID], [recurrence], [name]) " +
                        $"VALUES ({client}, 0, '2026-02-01', 1, 1, {amount}, {amount}, 1, {currency}, 12, '{name}')");
                }
            }

            using (Connection c = Open(clientGuid))
            using (TzQuery answer = c.Ask(TzCommand.CMD_STANDING_ORDER_GET_LIST))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                DataRow order = Assert.Single(answer.DS.Tables["StandingOrder"].Rows.Cast<DataRow>());
                Assert.Equal("Miete Lager", ((string)order["name"]).Trim());
                Assert.Equal(1500m, Convert.ToDecimal(order["amount"]));
                Assert.Equal(12, Convert.ToInt32(order["recurrence"]));
            }
        }

        static int Count(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql, db))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        static DataSet PartyIDs(params int[] ids)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("Party");
            table.Columns.Add("partyID", typeof(int));
            foreach (int id in ids)
                table.Rows.Add(id);
            return ds;
        }

        static int InsertParty(SqlConnection db, int clientID, int partyNum, string name) =>
            Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city]) VALUES ({clientID}, {partyNum}, '{name}', '{name}', '3000', 'Bern')");

        [Fact]
        public void PartyIsDeletedWithItsDebtorCardAndProducts()
        {
            Guid clientGuid = NewClient("Parteien AG", "PA", out int clientID);
            int partyID;
            using (var db = fixture.OpenDatabase())
            {
                partyID = InsertParty(db, clientID, 300, "Kunde Alt");
                Insert(db, $"INSERT INTO [Debtor] ([partyFID], [noReminders], [maxReminderLevel]) VALUES ({partyID}, 0, 0)");
                Insert(db, $"INSERT INTO [PartyProduct] ([partyFID], [productCode]) VALUES ({partyID}, 'P-1')");
            }

            using (Connection c = Open(clientGuid))
            using (TzQuery answer = c.Ask(TzCommand.DeleteParties, PartyIDs(partyID)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

            using (var db = fixture.OpenDatabase())
            {
                Assert.Equal(0, Count(db, $"SELECT COUNT(*) FROM [Party] WHERE [partyID] = {partyID}"));
                Assert.Equal(0, Count(db, $"SELECT COUNT(*) FROM [Debtor] WHERE [partyFID] = {partyID}"));
                Assert.Equal(0, Count(db, $"SELECT COUNT(*) FROM [PartyProduct] WHERE [partyFID] = {partyID}"));
            }
        }

        [Fact]
        public void PartyWithAnInvoiceOrOfAnotherClientIsNotDeleted()
        {
            Guid clientGuid = NewClient("Rechnungspartei AG", "RP", out int clientID);
            NewClient("Fremdpartei AG", "FP", out int otherID);
            int withInvoice, foreign;
            using (var db = fixture.OpenDatabase())
            {
                withInvoice = InsertParty(db, clientID, 400, "Kunde mit Rechnung");
                foreign = InsertParty(db, otherID, 401, "Kunde anderer Mandant");
                using (var cmd = new SqlCommand($"INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [invoiceNum], [invoiceDate], [dueDate], [totalAmount], [isDeleted]) " +
                    $"VALUES (NEWID(), {clientID}, {withInvoice}, 1, '2026-03-01', '2026-03-31', 100, 0)", db))
                    cmd.ExecuteNonQuery();
            }

            using (Connection c = Open(clientGuid))
            {
                // die Rechnung braucht die Partei: der TzRemover bricht ab und schickt sein Protokoll
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_DELETE, PartyIDs(withInvoice)))
                {
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
                    Assert.NotEmpty(answer.DS.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()));
                }
                // die Partei eines anderen Mandanten gibt es für diesen nicht
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_DELETE, PartyIDs(foreign)))
                    Assert.Equal(TzCommandError.PARTY_NOT_FOUND, answer.Result);
            }

            using (var db = fixture.OpenDatabase())
                Assert.Equal(2, Count(db, $"SELECT COUNT(*) FROM [Party] WHERE [partyID] IN ({withInvoice}, {foreign})"));
        }

        static DataSet Product(int partyID, int productID, string code, int accountID)
        {
            var row = new TzDataRow(TzTable.PartyProduct);
            row[TzPartyProductFilter.partyProductID].Value = productID;
            row[TzPartyProductFilter.partyFID].Value = partyID;
            row[TzPartyProductFilter.productCode].Value = code;
            row[TzPartyProductFilter.accountFID].Value = accountID;
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable());
            return ds;
        }

        static DataSet Column(string column, int value)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("PartyProduct");
            table.Columns.Add(column, typeof(int));
            table.Rows.Add(value);
            return ds;
        }

        [Fact]
        public void CreditorProductIsSavedOnceReadChangedAndDeleted()
        {
            Guid clientGuid = NewClient("Produkte AG", "PR", out int clientID);
            NewClient("Fremdprodukte AG", "FR", out int otherID);
            int partyID, foreign, foreignProduct;
            using (var db = fixture.OpenDatabase())
            {
                partyID = InsertParty(db, clientID, 500, "Lieferant");
                foreign = InsertParty(db, otherID, 501, "Fremder Lieferant");
                foreignProduct = Insert(db, $"INSERT INTO [PartyProduct] ([partyFID], [productCode]) VALUES ({foreign}, 'Toner')");
            }

            using (Connection c = Open(clientGuid))
            {
                int productID;
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, Product(partyID, -1, " Papier A4 ", 4200)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    productID = (int)answer.DS.Tables["PartyProduct"].Rows[0]["partyProductID"];
                    Assert.True(productID > 0);
                }
                // derselbe Code ein zweites Mal bei derselben Partei
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, Product(partyID, -1, "Papier A4", 4300)))
                    Assert.Equal(TzCommandError.PartyProductContainsDuplicateRow, answer.Result);
                // ein anderes Konto für das Produkt
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, Product(partyID, productID, "Papier A4", 4300)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                // die Partei eines anderen Mandanten
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, Product(foreign, -1, "Toner", 4200)))
                    Assert.Equal(TzCommandError.PARTY_NOT_FOUND, answer.Result);

                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCTS_GET, Column("partyFID", partyID)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow product = Assert.Single(answer.DS.Tables["PartyProduct"].Rows.Cast<DataRow>());
                    Assert.Equal("Papier A4", ((string)product["productCode"]).Trim());
                    Assert.Equal(4300, (int)product["accountFID"]);
                }

                // das Produkt eines anderen Mandanten bleibt
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_DELETE, Column("partyProductID", foreignProduct)))
                    Assert.Equal(TzCommandError.PARTY_NOT_FOUND, answer.Result);

                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCT_DELETE, Column("partyProductID", productID)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_PARTY_PARTYPRODUCTS_GET, Column("partyFID", partyID)))
                    Assert.Empty(answer.DS.Tables["PartyProduct"].Rows);
            }
            using (var db = fixture.OpenDatabase())
                Assert.Equal(1, Count(db, $"SELECT COUNT(*) FROM [PartyProduct] WHERE [partyProductID] = {foreignProduct}"));
        }
    }
}
