using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle der Bildschirme von 015 PelvaTor, die bis srv10 keinen Handler hatten, geschickt wie die Bildschirme sie
    /// schicken: die Mahntexte (CMD_REMINDER_MESSAGE_GET wie TzFormReminder, TzFormDefaults) und die Liste der
    /// Daueraufträge (CMD_STANDING_ORDER_GET_LIST wie TzStandingOrderDVManager).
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
    }
}
