using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle der Hauptbuch-Bildschirme von 015 PelvaTor, die zuvor keinen Handler hatten, geschickt wie die
    /// Bildschirme sie schicken: Auszug einer Kostenstelle (CMD_CC_STATEMENT_GET wie TzGridCCStatement.GetData),
    /// periodische Abgrenzung von Rechnungen (CMD_PERIODICAL_ACCRUAL wie TzTransactionForm.PeriodicalAccrualDialog),
    /// gelöschte Belege entfernen (CMD_COMMIT_DELETED_TRANSACTION_PREPARE und ClearClient wie TzFormDeleteTransaction).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class GLHandlerTests
    {
        readonly TzServerFixture fixture;

        public GLHandlerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Neuer Mandant (Geschäftsjahr 2026) mit den Konten Kasse (1000) und Bank (1020)</summary>
        (Guid clientGuid, int clientID, int coaID, int cashID, int bankID) ClientWithTwoAccounts(string name, string code)
        {
            int clientID;
            Guid clientGuid;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                    clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
                }
            }
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                int cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                int bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
                return (clientGuid, clientID, coaID, cashID, bankID);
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

        /// <summary>Speichert einen Beleg wie 024 TzClientManager.SaveTransaction; zurück seine ID</summary>
        static Guid Save(Connection c, DataSet transaction)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, transaction))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                return (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
            }
        }

        static int Insert(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        #region Kostenstellen-Auszug

        /// <summary>Die Anfrage von TzGridCCStatement.GetData</summary>
        static DataSet CCStatementQuery(int costCenterID)
        {
            var ds = new DataSet("DS");
            var row = new TzCostCenterDataRow();
            row.ID = costCenterID;
            ds.Tables.Add(row.ExportToDataTable());
            return ds;
        }

        [Fact]
        public void CostCenterStatementListsItsPostingsWithRunningBalanceAndABalanceLine()
        {
            var books = ClientWithTwoAccounts("Kostenstelle AG", "KS");
            int ccID;
            using (var db = fixture.OpenDatabase())
                ccID = Insert(db, $"INSERT INTO [CostCenter] ([clientFID], [code], [name]) VALUES ({books.clientID}, 'K10', 'Werkstatt')");
            using (Connection c = Open(books.clientGuid))
            {
                Guid first = Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3), (books.cashID, 300m, true), (books.bankID, 300m, false)));
                Guid second = Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 4, 9), (books.bankID, 120m, true), (books.cashID, 120m, false)));
                // ein Beleg ohne Kostenstelle gehört nicht in den Auszug
                Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 1), (books.cashID, 999m, true), (books.bankID, 999m, false)));
                using (var db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand($"UPDATE [Posting] SET [costCenterFID] = {ccID} WHERE [accountFID] = {books.cashID} AND [transactionFID] IN ('{first}', '{second}')", db))
                    Assert.Equal(2, cmd.ExecuteNonQuery());

                using (TzQuery answer = c.Ask(TzCommand.CMD_CC_STATEMENT_GET, CCStatementQuery(ccID)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow[] rows = answer.DS.Tables["Posting"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(3, rows.Length);
                    Assert.Equal(new[] { first, second, Guid.Empty }, rows.Select(r => (Guid)r["transactionFID"]));
                    Assert.Equal(new[] { 300m, 180m, 180m }, rows.Select(r => (decimal)r["balance"]));
                    Assert.Equal(new[] { 300m, 0m, 0m }, rows.Select(r => (decimal)r["debitAmount"]));
                    Assert.Equal(new[] { 0m, 120m, 0m }, rows.Select(r => (decimal)r["creditAmount"]));
                    Assert.Equal(new[] { false, false, true }, rows.Select(r => (bool)r["isBalancePosting"]));
                    Assert.Equal("1000", ((string)rows[0]["accountCode"]).Trim());
                    Assert.Equal("K10", ((string)rows[1]["costCenterCode"]).Trim());
                }
                // eine Kostenstelle ohne Buchungen: nur die Saldozeile
                using (TzQuery answer = c.Ask(TzCommand.CMD_CC_STATEMENT_GET, CCStatementQuery(ccID + 1000)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = Assert.Single(answer.DS.Tables["Posting"].Rows.Cast<DataRow>());
                    Assert.Equal(0m, (decimal)row["balance"]);
                }
            }
        }

        #endregion

        #region Periodische Abgrenzung

        /// <summary>Die Anfrage von TzTransactionForm.PeriodicalAccrualDialog</summary>
        static DataSet PeriodicalAccrualQuery(Guid recurrentTransactionID, params Guid[] invoiceIDs)
        {
            var ds = new DataSet("DS");
            DataTable invoices = ds.Tables.Add("Invoice");
            invoices.Columns.Add("invoiceID", typeof(Guid));
            foreach (Guid invoiceID in invoiceIDs)
                invoices.Rows.Add(invoiceID);
            if (recurrentTransactionID != Guid.Empty)
            {
                DataTable recurrent = ds.Tables.Add("RecurrentTransaction");
                recurrent.Columns.Add("recurrentTransactionID", typeof(Guid));
                recurrent.Rows.Add(recurrentTransactionID);
            }
            return ds;
        }

        /// <summary>Ein Rechnungsbeleg am Datum: Parteizeile (Kasse) an Ertrag (Bank)</summary>
        static DataSet InvoiceQuery(DateTime date, int partyAccount, int revenueAccount, decimal amount)
        {
            DataSet invoice = TzBooksTests.TransactionQuery(date, (partyAccount, amount, true), (revenueAccount, amount, false));
            invoice.Tables["Transaction"].Rows[0]["transactionTypeFID"] = (int)TzTransactionType.Invoice;
            invoice.Tables["Posting"].Rows[0]["postingTypeFID"] = (int)TzPostingType.Invoice;
            return invoice;
        }

        [Fact]
        public void PeriodicalAccrualOfAnInvoiceBecomesARecurrentTransactionOverTheFiscalYear()
        {
            var books = ClientWithTwoAccounts("Periodisch AG", "PA");
            int accrualID, deferralID;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                accrualID = TzBooksTests.InsertAccount(info, books.coaID, "1300", "Aktive Rechnungsabgrenzung", TzAccountTypeEnum.Assets, 0m);
                deferralID = TzBooksTests.InsertAccount(info, books.coaID, "2300", "Passive Rechnungsabgrenzung", TzAccountTypeEnum.Liabilities, 0m);
                Assert.Equal(1, new SqlCommand($"UPDATE [IsDefault] SET [defAccrualAccountFID] = {accrualID}, [defDeferralAccountFID] = {deferralID} WHERE [clientFID] = {books.clientID}", db).ExecuteNonQuery());
            }
            using (Connection c = Open(books.clientGuid))
            {
                Guid invoiceID = Save(c, InvoiceQuery(new DateTime(2026, 3, 12), books.cashID, books.bankID, 1200m));

                using (TzQuery answer = c.Ask(TzCommand.CMD_PERIODICAL_ACCRUAL, PeriodicalAccrualQuery(Guid.Empty, invoiceID)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow header = Assert.Single(answer.DS.Tables["RecurrentTransaction"].Rows.Cast<DataRow>());
                    Assert.Equal(new DateTime(2026, 1, 1), (DateTime)header["dateFrom"]);
                    Assert.Equal(new DateTime(2026, 3, 12), (DateTime)header["dateValue"]);
                    Assert.Equal(accrualID, Convert.ToInt32(header["accrualAccountFID"]));
                    Assert.Equal(deferralID, Convert.ToInt32(header["deferralAccountFID"]));
                    DataRow[] postings = answer.DS.Tables["RecurrentPosting"].Rows.Cast<DataRow>().ToArray();
                    // Gegenbuchung auf dem Konto der Partei mit der Summe der Ertragszeilen, dann die Ertragszeile
                    Assert.Equal(new[] { books.cashID, books.bankID }, postings.Select(p => Convert.ToInt32(p["accountFID"])));
                    Assert.Equal(new[] { 1200m, 1200m }, postings.Select(p => (decimal)p["amount"]));
                    Assert.Equal(new[] { true, false }, postings.Select(p => (bool)p["isDebit"]));
                    Assert.Equal(new[] { 1, 2 }, postings.Select(p => Convert.ToInt32(p["postingIndex"])));
                    Assert.All(postings, p => Assert.Equal(header["recurrentTransactionID"], p["recurrentTransactionFID"]));
                }

                // Rechnungen verschiedener Daten lassen sich nicht zusammen abgrenzen
                Guid other = Save(c, InvoiceQuery(new DateTime(2026, 5, 2), books.cashID, books.bankID, 80m));
                using (TzQuery answer = c.Ask(TzCommand.CMD_PERIODICAL_ACCRUAL, PeriodicalAccrualQuery(Guid.Empty, invoiceID, other)))
                    Assert.Equal(TzCommandError.PostingsNotOnSameDate, answer.Result);
            }
        }

        #endregion

        #region Gelöschte Belege entfernen

        /// <summary>Die Tabelle Settings von TzFormDeleteTransaction (GetData ohne, OK mit clientGUID)</summary>
        static DataSet DeletedSettings(Guid? clientGuid)
        {
            var ds = new DataSet("DS");
            DataTable settings = ds.Tables.Add("Settings");
            settings.Columns.Add("dateFrom", typeof(DateTime));
            settings.Columns.Add("dateUntil", typeof(DateTime));
            if (clientGuid == null)
                settings.Rows.Add(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));
            else
            {
                settings.Columns.Add("clientGUID", typeof(Guid));
                settings.Rows.Add(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), clientGuid.Value);
            }
            return ds;
        }

        [Fact]
        public void DeletedTransactionsAreCountedAndRemovedForGood()
        {
            var books = ClientWithTwoAccounts("Papierkorb AG", "PK");
            using (Connection c = Open(books.clientGuid))
            {
                Guid deleted = Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3), (books.cashID, 300m, true), (books.bankID, 300m, false)));
                Guid kept = Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 4, 9), (books.bankID, 120m, true), (books.cashID, 120m, false)));
                var delete = new DataSet("DS");
                delete.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
                delete.Tables["Transaction"].Rows.Add(deleted);
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_DELETE, delete))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                using (TzQuery answer = c.Ask(TzCommand.DeletedTransactions, DeletedSettings(null)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow client = answer.DS.Tables["Client"].Rows.Cast<DataRow>().Single(r => (Guid)r["GUID"] == books.clientGuid);
                    Assert.Equal("PK", ((string)client["code"]).Trim());
                    Assert.Equal(1, (int)client["count"]);
                }
                using (TzQuery answer = c.Ask(TzCommand.ClearClient, DeletedSettings(books.clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(0, Convert.ToInt32(new SqlCommand($"SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = '{deleted}'", db).ExecuteScalar()));
                    Assert.Equal(0, Convert.ToInt32(new SqlCommand($"SELECT COUNT(*) FROM [Posting] WHERE [transactionFID] = '{deleted}'", db).ExecuteScalar()));
                    Assert.Equal(1, Convert.ToInt32(new SqlCommand($"SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = '{kept}'", db).ExecuteScalar()));
                }

                // ein Mandant, den der Benutzer nicht hat
                using (TzQuery answer = c.Ask(TzCommand.ClearClient, DeletedSettings(Guid.NewGuid())))
                    Assert.Equal(TzCommandError.errAccessDenied, answer.Result);
            }
        }

        #endregion

        #region Salden, Saldovorträge, erzeugte Belege

        /// <summary>Buchung 500 Kasse an Bank im Januar 2026 über CMD_TRANSACTION_SAVE</summary>
        static void PostCashFromBank(Connection c, int cashID, int bankID)
        {
            Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 1, 15), (cashID, 500m, true), (bankID, 500m, false)));
        }

        [Fact]
        public void RecalculateBalancesMendsAWrongBalanceRowAndThenFindsThemCorrect()
        {
            var books = ClientWithTwoAccounts("Saldenrechnung AG", "SR");
            using (Connection c = Open(books.clientGuid))
            {
                PostCashFromBank(c, books.cashID, books.bankID);
                using (var db = fixture.OpenDatabase())
                    new SqlCommand($"UPDATE [Balance] SET amountDebit = 900 WHERE accountFID = {books.cashID}", db).ExecuteNonQuery();

                // wie 015 mbi_RecalculateBalances_Click: ohne Tabellen, Antwort Result.changed
                using (TzQuery answer = c.Ask(TzCommand.RecalculateBalances, new DataSet("DS")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.True((bool)answer.DS.Tables["Result"].Rows[0]["changed"]);
                }
                using (var db = fixture.OpenDatabase())
                    Assert.Equal(500m, Convert.ToDecimal(new SqlCommand($"SELECT amountDebit FROM [Balance] WHERE accountFID = {books.cashID}", db).ExecuteScalar()));
                using (TzQuery answer = c.Ask(TzCommand.RecalculateBalances, new DataSet("DS")))
                    Assert.False((bool)answer.DS.Tables["Result"].Rows[0]["changed"]);
            }
        }

        [Fact]
        public void BackPostingsCFAnswerTheBalanceAccountsWithTheirBalanceAndTheNumRanges()
        {
            var books = ClientWithTwoAccounts("Rückbuchung AG", "RB");
            using (Connection c = Open(books.clientGuid))
            {
                PostCashFromBank(c, books.cashID, books.bankID);
                // wie TzFormBackPostingsCF.Get: Settings.date
                var ds = new DataSet("DS");
                ds.Tables.Add("Settings").Columns.Add("date", typeof(DateTime));
                ds.Tables["Settings"].Rows.Add(new DateTime(2026, 12, 31));
                using (TzQuery answer = c.Ask(TzCommand.GetBackPostingsCF, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.True(answer.DS.Tables.Contains("NumRange"));
                    DataRow cash = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => (int)r["accountID"] == books.cashID);
                    Assert.Equal(500m, (decimal)cash["balanceCF"]);
                    Assert.Equal((int)TzAccountTypeEnum.Assets, (int)cash["accTypeFID"]);
                }
                // ohne Settings
                using (TzQuery answer = c.Ask(TzCommand.GetBackPostingsCF, new DataSet("DS")))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void BackPostingsCFShowEveryLiabilityAccountWithItsCreditBalancePositive()
        {
            var books = ClientWithTwoAccounts("Passiven AG", "PA");
            int loanID;
            using (var db = fixture.OpenDatabase())
                loanID = TzBooksTests.InsertAccount(new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser"), books.coaID, "2400", "Darlehen", TzAccountTypeEnum.Liabilities, 0m);
            using (Connection c = Open(books.clientGuid))
            {
                PostCashFromBank(c, books.cashID, books.bankID);
                Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 1, 20), (books.bankID, 800m, true), (loanID, 800m, false)));
                var ds = new DataSet("DS");
                ds.Tables.Add("Settings").Columns.Add("date", typeof(DateTime));
                ds.Tables["Settings"].Rows.Add(new DateTime(2026, 12, 31));
                using (TzQuery answer = c.Ask(TzCommand.GetBackPostingsCF, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    // das Passivkonto steht nicht in der ersten Zeile: auch sein Haben-Saldo kommt positiv
                    DataRow loan = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => (int)r["accountID"] == loanID);
                    Assert.Equal(800m, (decimal)loan["balanceCF"]);
                }
            }
        }

        [Fact]
        public void RecurrentTransactionsCreatedAreSavedWithTheirLink()
        {
            var books = ClientWithTwoAccounts("Erzeugte Belege AG", "EB");
            Guid recurrentID = Guid.NewGuid(), transactionID = Guid.NewGuid();
            using (var db = fixture.OpenDatabase())
                new SqlCommand($"INSERT INTO RecurrentTransaction (recurrentTransactionID, clientFID, dateFrom, dateUntil, dateValue) VALUES ('{recurrentID}', {books.clientID}, '2026-01-01', '2026-12-31', '2026-01-01')", db).ExecuteNonQuery();
            using (Connection c = Open(books.clientGuid))
            {
                // wie TzFormRecurrentTransactionCreate.Save: Transaction, Posting und RecurrentTransactionLink
                DataSet ds = TzBooksTests.TransactionQuery(new DateTime(2026, 2, 1), (books.cashID, 100m, true), (books.bankID, 100m, false));
                ds.Tables["Transaction"].Rows[0]["transactionID"] = transactionID;
                ds.Tables["Transaction"].Rows[0]["transactionTypeFID"] = (int)TzTransactionType.Recurrent;
                foreach (DataRow posting in ds.Tables["Posting"].Rows)
                    posting["transactionFID"] = transactionID;
                var link = new TzDataTable(TzTable.RecurrentTransactionLink);
                TzDataRow row = link.NewRow();
                row[TzRecurrentTransactionLinkFilter.PostingID].Value = recurrentID;
                row[TzRecurrentTransactionLinkFilter.TransactionFID].Value = transactionID;
                link.Rows.Add(row);
                ds.Tables.Add(link.ExportPrimary());
                using (TzQuery answer = c.Ask(TzCommand.CreateRecurrentTransaction, ds))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            }
            using (var db = fixture.OpenDatabase())
            {
                Assert.Equal(2, Convert.ToInt32(new SqlCommand($"SELECT COUNT(*) FROM [Posting] WHERE [transactionFID] = '{transactionID}'", db).ExecuteScalar()));
                Assert.Equal(recurrentID, (Guid)new SqlCommand($"SELECT recurrentTransactionFID FROM RecurrentTransactionLink WHERE transactionFID = '{transactionID}'", db).ExecuteScalar());
            }
        }

        #endregion
    }
}
