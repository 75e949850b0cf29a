using System;
using System.Data;
using System.Linq;
using DradaVel;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Belege lesen (OnAT): einen gespeicherten Beleg über 024 TzClientManager.LoadTransaction (MD_TRX_Transaction_SELECT,
    /// derselbe Befehl wie CMD_TRANSACTION_GET der Buchungsmaske), die Tabellen der Maske, die Belege des Geschäftsjahrs
    /// und die Buchungsliste, über TCP an den TzServer der Testsammlung.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzTransactionReadTests
    {
        readonly TzServerFixture fixture;

        public TzTransactionReadTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026, Kasse (1000) und Bank (1020), zwei gespeicherte Belege</summary>
        (Guid clientGuid, int cashID, int bankID, Guid first, Guid second) ClientWithTwoTransactions(string name, string code)
        {
            Guid clientGuid;
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
            }
            int cashID, bankID;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
            }
            Guid first, second;
            using (Connection c = Open(clientGuid))
            {
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 15), (cashID, 300m, true), (bankID, 300m, false))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    first = (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 4, 1), (bankID, 120m, true), (cashID, 120m, false))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    second = (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
                }
            }
            return (clientGuid, cashID, bankID, first, second);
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

        /// <summary>Ein Nummernkreis des Geschäftsjahrs ab startNum</summary>
        static int InsertNumRange(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int fiscalYearID, string code, string name, int startNum)
        {
            var range = new TzDBManager(info, TzTable.NumRange);
            range.DataRow[TzNumRangeFilter.fiscalYearFID].Value = fiscalYearID;
            range.DataRow[TzNumRangeFilter.code].Value = code;
            range.DataRow[TzNumRangeFilter.name].Value = name;
            range.DataRow[TzNumRangeFilter.startNum].Value = startNum;
            range.DataRow[TzNumRangeFilter.currNum].Value = startNum;
            Assert.True(range.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            return range.DataRow.ID;
        }

        /// <summary>Anfrage der Buchungsmaske (015 TzTransactionForm.GetTransaction): Tabelle Transaction mit ID und Art</summary>
        static DataSet GetQuery(Guid id, TzTransactionType type, TzTransactionEditorType editorType)
        {
            var ds = new DataSet("DS");
            DataTable filter = ds.Tables.Add("Transaction");
            filter.Columns.Add("transactionID", typeof(Guid));
            filter.Columns.Add("transactionTypeFID", typeof(int));
            filter.Columns.Add("transactionEditorTypeFID", typeof(int));
            filter.Rows.Add(id, (int)type, (int)editorType);
            return ds;
        }

        [Fact]
        public void SavedTransactionIsLoadedBackThroughTheClientManager()
        {
            var (clientGuid, cashID, bankID, _, _) = ClientWithTwoTransactions("Laden AG", "LD");

            using (var manager = new TzClientManager(true, false))
            {
                manager.Settings.IsReadOnly = true;
                manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                manager.LoginName = "TopUser";
                manager.Password = string.Empty;
                string message;
                Assert.True(manager.Connect(out message), message);
                Assert.True(manager.Login(out message), message);
                Assert.Equal(TzCommandError.OK, manager.LoadClients());
                Assert.Equal(TzCommandError.OK, manager.SetGlobalClient(manager.Clients.Single(c => c.GUID == clientGuid)));

                // Beleg über den Client speichern: Bank an Kasse 75.50
                var saved = new Transaction();
                saved.TransactionType = TzTransactionType.Simple;
                saved.DocDate = new DateTime(2026, 5, 20);
                saved.DocNum = -1;
                saved.IsConfirmed = true;
                saved.AddPosting(new Posting { AccountFID = bankID, Amount = 75.5m, IsDebit = true });
                saved.AddPosting(new Posting { AccountFID = cashID, Amount = 75.5m, IsDebit = false });
                Assert.Equal(TzCommandError.OK, manager.SaveTransaction(saved));
                Assert.Equal(3, saved.DocNum);

                // und zurücklesen: Kopf und Buchungen, wie sie gespeichert sind
                var loaded = new Transaction { ID = saved.ID };
                Assert.Equal(TzCommandError.OK, manager.LoadTransaction(loaded));
                Assert.Equal(saved.ID, loaded.ID);
                Assert.Equal(3, loaded.DocNum);
                Assert.Equal(new DateTime(2026, 5, 20), loaded.DocDate.Date);
                Assert.Equal(new[] { (bankID, 75.5m, true), (cashID, 75.5m, false) },
                    loaded.Postings.Cast<Posting>().OrderBy(p => p.PostingIndex).Select(p => (p.AccountFID, p.Amount, p.IsDebit)));
                Assert.All(loaded.Postings.Cast<Posting>(), p => Assert.Equal(saved.ID, p.TransactionFID));

                // ein Beleg, den es nicht gibt
                Assert.Equal(TzCommandError.TRANSACTION_NOT_FOUND, manager.LoadTransaction(new Transaction { ID = Guid.NewGuid() }));
            }
        }

        [Fact]
        public void BookingWindowGetsTheTransactionWithItsTablesAndANewOneWithoutPostings()
        {
            var (clientGuid, cashID, bankID, first, second) = ClientWithTwoTransactions("Maske AG", "MA");
            int fiscalYearID;
            using (Connection c = Open(clientGuid))
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                fiscalYearID = (int)answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"];

            // zwei Nummernkreise: "Allgemein" ab 1 (darin die Belege 1 und 2) und "Bank" ab 100, die Vorgabe des Geschäftsjahrs
            int generalRange, bankRange;
            DataTable topUser;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                generalRange = InsertNumRange(info, fiscalYearID, "AL", "Allgemein", 1);
                bankRange = InsertNumRange(info, fiscalYearID, "BA", "Bank", 100);
                var fy = new TzDBManager(info, TzTable.FiscalYear);
                fy.UpdFlt = fy.UpdFlt.Empty | TzFiscalYearFilter.defDocumentNumberFID;
                fy.DataRow[TzFiscalYearFilter.defDocumentNumberFID].Value = bankRange;
                fy.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.Equal, fiscalYearID);
                Assert.True(fy.dbUpdate() == TzCommandError.OK, info.LastError?.Message);

                // den ersten Beleg hat TopUser erfasst, zuletzt bearbeitet hat ihn ein anderer Benutzer
                var users = new TzDBManager(info, TzTable.UserAccount);
                users.SelFlt = users.SelFlt.Empty | TzUserAccountFilter.userID | TzUserAccountFilter.name;
                users.Criteria.Add(TzUserAccountFilter.login, TzSQLOperator.Equal, "TopUser");
                Assert.True(users.dbSelect(out topUser) == TzCommandError.OK, info.LastError?.Message);
                var editor = new TzDBManager(info, TzTable.UserAccount);
                editor.DataRow[TzUserAccountFilter.name].Value = "Erika Editor";
                editor.DataRow[TzUserAccountFilter.login].Value = "editor" + fiscalYearID;
                Assert.True(editor.dbInsert() == TzCommandError.OK, info.LastError?.Message);
                var trx = new TzDBManager(info, TzTable.Transaction);
                trx.UpdFlt = trx.UpdFlt.Empty | TzTransactionFilter.creatorFID | TzTransactionFilter.userFID;
                trx.DataRow[TzTransactionFilter.creatorFID].Value = topUser.Rows[0]["userID"];
                trx.DataRow[TzTransactionFilter.userFID].Value = editor.DataRow.ID;
                trx.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.Equal, first);
                Assert.True(trx.dbUpdate() == TzCommandError.OK, info.LastError?.Message);
            }

            using (Connection c = Open(clientGuid))
            {
                using (TzQuery answer = c.Ask(TzCommand.GetTransactionByGuid, GetQuery(first, TzTransactionType.Simple, TzTransactionEditorType.SimpleTransaction)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow transaction = Assert.Single(answer.DS.Tables["Transaction"].Rows.Cast<DataRow>());
                    Assert.Equal(first, transaction["transactionID"]);
                    Assert.Equal((int)TzTransactionEditorType.SimpleTransaction, transaction["transactionEditorTypeFID"]);
                    Assert.Equal("Erika Editor", transaction["userName"].ToString().Trim());
                    Assert.Equal(topUser.Rows[0]["name"].ToString().Trim(), transaction["creatorName"].ToString().Trim());
                    Assert.False((bool)transaction["isClosedFY"]);
                    Assert.Equal(new[] { ("1000", 300m, true), ("1020", 300m, false) },
                        answer.DS.Tables["Posting"].Rows.Cast<DataRow>().Select(p => (((string)p["accountCode"]).Trim(), (decimal)p["amount"], (bool)p["isDebit"])));
                    // die Konten des Mandanten mit ihren Salden: Kasse 300 - 120
                    DataRow cash = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => (int)r["accountID"] == cashID);
                    Assert.Equal(180m, Convert.ToDecimal(cash["balance"]));
                    // die Nummernkreise des Geschäftsjahrs: gewählt ist der, in dem die Belegnummer liegt
                    Assert.Equal(generalRange, transaction["numRangeFID"]);
                    DataRow numRange = Assert.Single(answer.DS.Tables["NumRange"].Rows.Cast<DataRow>(), r => (bool)r["isDefault"]);
                    Assert.Equal(generalRange, numRange["numRangeID"]);
                    foreach (string table in new[] { "VAT", "Costcenter", "AutoText", "Currency", "CurrencyRate", "Template", "TransactionReport" })
                        Assert.True(answer.DS.Tables.Contains(table), table);
                    // der zuletzt gespeicherte einfache Beleg des Benutzers
                    Assert.Equal(second, answer.DS.Tables["UserSettings"].Rows[0]["lastTransactionFID"]);
                }

                // neuer Beleg: Kopf mit Datum im Geschäftsjahr, keine Buchungen
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_GET, GetQuery(Guid.Empty, TzTransactionType.Simple, TzTransactionEditorType.SimpleTransaction)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow transaction = Assert.Single(answer.DS.Tables["Transaction"].Rows.Cast<DataRow>());
                    Assert.Equal(Guid.Empty, transaction["transactionID"]);
                    Assert.Equal(2026, ((DateTime)transaction["docDate"]).Year);
                    Assert.Empty(answer.DS.Tables["Posting"].Rows);
                    Assert.Equal(2, answer.DS.Tables["Account"].Rows.Count);
                    // ohne Vorgabe des Benutzers der Vorgabe-Nummernkreis des Geschäftsjahrs
                    DataRow numRange = Assert.Single(answer.DS.Tables["NumRange"].Rows.Cast<DataRow>(), r => (bool)r["isDefault"]);
                    Assert.Equal(bankRange, numRange["numRangeID"]);
                }

                // ein neuer Beleg bekommt die nächste Nummer des Vorgabe-Nummernkreises; die Antwort trägt die Vorgaben
                // des Benutzers (UserFiscalYear, wie 024 FillDefaultsFromUserFiscalYear sie liest)
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 5, 4), (cashID, 10m, true), (bankID, 10m, false))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(101, answer.DS.Tables["Transaction"].Rows[0]["docNum"]);
                    DataRow defaults = Assert.Single(answer.DS.Tables["UserFiscalYear"].Rows.Cast<DataRow>());
                    Assert.Equal(bankRange, defaults["defSimpleNumRangeFID"]);
                    Assert.Equal(101, defaults["defSimpleCurrNum"]);
                }

                // ohne Belegart weist die Eingabeprüfung die Anfrage ab
                var incomplete = new DataSet("DS");
                incomplete.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
                incomplete.Tables["Transaction"].Rows.Add(first);
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_GET, incomplete))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void TransactionsOfTheFiscalYearAreListedAndFoundByNumber()
        {
            var (clientGuid, cashID, bankID, first, second) = ClientWithTwoTransactions("Leseliste AG", "LL");
            using (Connection c = Open(clientGuid))
            {
                // alle Belege des Geschäftsjahrs mit ihren Buchungen (024 LoadTransactions)
                using (TzQuery answer = c.Ask(TzCommand.MD_TRX_Transaction_LOAD))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new[] { first, second }, answer.DS.Tables["Transaction"].Rows.Cast<DataRow>().Select(r => (Guid)r["transactionID"]));
                    Assert.Equal(4, answer.DS.Tables["Posting"].Rows.Count);
                    Assert.Equal(new[] { first, first, second, second }, answer.DS.Tables["Posting"].Rows.Cast<DataRow>().Select(r => (Guid)r["transactionFID"]));
                    Assert.Equal("1020", ((string)answer.DS.Tables["Posting"].Rows[2]["accountCode"]).Trim());
                }

                // die Buchungsliste der Datenansicht (GL-Bereich): die Buchungen beider Belege
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTIONS_GET))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataTable list = answer.DS.Tables.Cast<DataTable>().Single(t => t.Columns.Contains("transactionFID"));
                    Assert.Equal(new[] { first, second }, list.Rows.Cast<DataRow>().Select(r => (Guid)r["transactionFID"]).Distinct().OrderBy(g => g == second));
                }

                // ein Beleg nach Belegnummer; eine Nummer, die es nicht gibt
                var find = new DataSet("DS");
                find.Tables.Add("Transaction").Columns.Add("docNum", typeof(int));
                find.Tables["Transaction"].Rows.Add(2);
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_FIND, find))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(second, answer.DS.Tables["Transaction"].Rows[0]["transactionID"]);
                }
                find.Tables["Transaction"].Rows[0]["docNum"] = 99;
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_FIND, find))
                    Assert.Equal(TzCommandError.defErrCodeNoRecordsFound, answer.Result);
            }
        }

        /// <summary>Saldo eines Bilanzkontos aus der Ansicht der Geschäftsjahre (Balance-Zeilen)</summary>
        static decimal BalanceOf(Connection c, string code)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                object balance = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == code)["balance"];
                return balance == DBNull.Value ? 0m : Convert.ToDecimal(balance);
            }
        }

        /// <summary>Löschanfrage wie 024 TzClientManager.DeleteTransactions (Tabellen Transaction und Settings)</summary>
        static DataSet DeleteQuery(Guid id)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
            ds.Tables["Transaction"].Rows.Add(id);
            ds.Tables.Add("Settings").Columns.Add("withWarning", typeof(bool));
            ds.Tables["Settings"].Rows.Add(true);
            return ds;
        }

        [Fact]
        public void DeletedTransactionLeavesTheBalancesAndTheListButNotInALockedPeriod()
        {
            var (clientGuid, cashID, bankID, first, second) = ClientWithTwoTransactions("Storno AG", "ST");
            using (Connection c = Open(clientGuid))
            {
                Assert.Equal(180m, BalanceOf(c, "1000"));

                // der erste Beleg (Kasse an Bank 300) wird als gelöscht markiert: seine Buchungen gehen aus den Salden
                using (TzQuery answer = c.Ask(TzCommand.MD_TRX_Transaction_DELETE, DeleteQuery(first)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Equal(-120m, BalanceOf(c, "1000"));
                Assert.Equal(120m, BalanceOf(c, "1020"));
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTIONS_LOAD))
                    Assert.Equal(new[] { second }, answer.DS.Tables["Transaction"].Rows.Cast<DataRow>().Select(r => (Guid)r["transactionID"]));
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_GET, GetQuery(first, TzTransactionType.Simple, TzTransactionEditorType.SimpleTransaction)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.True((bool)answer.DS.Tables["Transaction"].Rows[0]["isDeleted"]);
                }
                // ein zweites Löschen ändert nichts mehr
                using (TzQuery answer = c.Ask(TzCommand.MD_TRX_Transaction_DELETE, DeleteQuery(first)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Equal(-120m, BalanceOf(c, "1000"));
            }

            // die Buchungsperiode des Mandanten ist bis Ende Juni gesperrt: der zweite Beleg (April) bleibt
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                var client = new TzDBManager(info, TzTable.Client);
                client.SelFlt = client.SelFlt.Empty | TzClientFilter.clientID;
                client.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.Equal, clientGuid);
                Assert.True(client.dbSelect(out DataTable clients) == TzCommandError.OK, info.LastError?.Message);
                var lockRow = new TzDBManager(info, TzTable.MandaLink);
                lockRow.DataRow[TzMandaLinkFilter.clientFID].Value = (int)clients.Rows[0]["clientID"];
                lockRow.DataRow[TzMandaLinkFilter.lockDocDate].Value = new DateTime(2026, 6, 30);
                lockRow.DataRow[TzMandaLinkFilter.lockModifyDate].Value = DateTime.Now.AddDays(1);
                Assert.True(lockRow.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            }
            using (Connection c = Open(clientGuid))
            {
                using (TzQuery answer = c.Ask(TzCommand.MD_TRX_Transaction_DELETE, DeleteQuery(second)))
                    Assert.Equal(TzCommandError.ex_cantDelete_bookingPeriod, answer.Result);
                Assert.Equal(-120m, BalanceOf(c, "1000"));
            }
        }

        /// <summary>Vorlage wie 015 TzTemplateManager.SaveTemplate sie schickt: Template und ihre Eingaben TemplateRecord</summary>
        static DataSet TemplateQuery(Guid id, string code, TzTransactionEditorType editorType, params (int control, string value)[] records)
        {
            var ds = new DataSet("DS");
            DataTable template = ds.Tables.Add("Template");
            template.Columns.Add("templateID", typeof(Guid));
            template.Columns.Add("transactionTypeFID", typeof(int));
            template.Columns.Add("code", typeof(string));
            template.Columns.Add("description", typeof(string));
            template.Rows.Add(id, (int)editorType, code, "Vorlage " + code);
            DataTable record = ds.Tables.Add("TemplateRecord");
            record.Columns.Add("sessionIndex", typeof(int));
            record.Columns.Add("orderID", typeof(int));
            record.Columns.Add("controlID", typeof(int));
            record.Columns.Add("controlValue", typeof(string));
            record.Columns.Add("actionID", typeof(int));
            for (int i = 0; i < records.Length; i++)
                record.Rows.Add(-1, i, records[i].control, records[i].value, 1);
            return ds;
        }

        [Fact]
        public void TemplateIsSavedReadAndDeletedAndAnnouncedToTheWindowsOfTheClient()
        {
            var (clientGuid, _, _, _, _) = ClientWithTwoTransactions("Vorlagen AG", "VO");
            using (Connection c = Open(clientGuid))
            {
                // gespeichert; die Fenster des Mandanten (auch das eigene) bekommen die Vorlagen des Mandanten für ihre
                // Vorlagenleiste als Systemanfrage
                c.Send(TzCommand.CMD_TEMPLATE_SAVE, TemplateQuery(Guid.Empty, "MIETE", TzTransactionEditorType.SimpleTransaction, (10, "01.05.2026"), (20, "1000"), (30, "1500")));
                Guid templateID = Guid.Empty;
                TzQuery announced = null;
                for (int i = 0; i < 6 && (announced == null || templateID == Guid.Empty); i++)
                {
                    TzQuery next = c.Read();
                    if (next.Cmd == TzCommand.CMD_SYSTEM_TEMPLATES_UPDATED)
                    {
                        announced = next;
                        continue;
                    }
                    if (next.Cmd == TzCommand.CMD_TEMPLATE_SAVE && next.QueryType != TzQueryType.System)
                    {
                        Assert.True(next.Result == TzCommandError.OK, TzBooksTests.Describe(next));
                        templateID = (Guid)next.DS.Tables["Template"].Rows[0]["templateID"];
                        Assert.Equal(3, next.DS.Tables["TemplateRecord"].Rows.Count);
                    }
                    next.Dispose();
                }
                Assert.NotEqual(Guid.Empty, templateID);
                Assert.NotNull(announced);
                Assert.Equal(new[] { "MIETE" }, announced.DS.Tables["Template"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
                announced.Dispose();

                // die Vorlage mit ihren Eingaben in ihrer Reihenfolge; die Liste der Vorlagen einer Maskenart
                var get = new DataSet("DS");
                get.Tables.Add("Template").Columns.Add("templateID", typeof(Guid));
                get.Tables["Template"].Rows.Add(templateID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_TEMPLATE_GET, get))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new[] { "01.05.2026", "1000", "1500" },
                        answer.DS.Tables["TemplateRecord"].Rows.Cast<DataRow>().OrderBy(r => (int)r["orderID"]).Select(r => ((string)r["controlValue"]).Trim()));
                }
                var list = new DataSet("DS");
                list.Tables.Add("Template").Columns.Add("transactionTypeFID", typeof(int));
                list.Tables["Template"].Rows.Add((int)TzTransactionEditorType.CompoundTransaction);
                using (TzQuery answer = c.Ask(TzCommand.CMD_TEMPLATE_GET_LIST, list))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["Template"].Rows);
                }

                using (TzQuery answer = c.Ask(TzCommand.CMD_TEMPLATE_DELETE, get))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_TEMPLATE_GET, get))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["Template"].Rows);
                    Assert.Empty(answer.DS.Tables["TemplateRecord"].Rows);
                }
            }
        }
    }
}
