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
    /// schicken: die Zahlungswege einer Partei (CMD_PAYMETHODS_GET wie TzClient.GetPayMethods der Rechnungsmaske),
    /// Zahlungsläufe bestätigen (CMD_PAYMENT_SET_MODIFY wie TzClient.ConfirmPaymentRuns), Rückbuchungen
    /// (CMD_TRANSACTION_REVERSE_GET/SAVE wie TzGeneralLedgerNavPane.CreateBackPostings und TzFormBackPostings), Abgrenzung
    /// einer Rechnung (CMD_SINGLE_ACCRUAL wie TzTransactionForm.SingleAccrualDialog), wiederkehrende Buchung speichern
    /// (CMD_RECURRENT_TRANSACTION_SAVE wie TzRecurrentTransactionEditor, hinter der Demo-Lizenz), Konsolidierung
    /// (CMD_CONSOLIDATION_* wie TzGridConsolidation und TzFormConsolidationAddClient, hinter der Demo-Lizenz), Bewertung der
    /// Fremdwährungskonten (TzCommand.Valuation wie TzFormValuationFCAccounts).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ScreenHandlerTests
    {
        readonly TzServerFixture fixture;

        public ScreenHandlerTests(TzServerFixture fixture)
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

        static void Exec(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql, db))
                cmd.ExecuteNonQuery();
        }

        #region Zahlungswege

        /// <summary>Die Anfrage von TzClient.GetPayMethods</summary>
        static DataSet PayMethodQuery(int partyID, TzPersonRole role, bool withAddons = false)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("PayMethod");
            table.Columns.Add("partyFID", typeof(int));
            table.Columns.Add("personRoleFID", typeof(int));
            table.Columns.Add("withAddons", typeof(bool));
            table.Columns.Add("docDate", typeof(DateTime));
            table.Rows.Add(partyID, (int)role, withAddons, new DateTime(2026, 3, 1));
            return ds;
        }

        [Fact]
        public void PayMethodsOfThePartyInTheRoleComeWithTheirDefault()
        {
            Guid clientGuid = NewClient("Zahlungsweg AG", "ZW", out int clientID);
            int partyID, postal, bank;
            using (var db = fixture.OpenDatabase())
            {
                int chf = Insert(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({clientID}, 'CHF', 'Franken', 1, 1)");
                int account = Insert(db, $"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
                partyID = Insert(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [zip], [city]) VALUES ({clientID}, 700, 'Kunde', 'Kunde AG', '3000', 'Bern')");
                postal = Insert(db, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
                    $"VALUES ({partyID}, {(int)TzPaymentType.ESR}, {account}, 2, '', 'Post')");
                bank = Insert(db, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
                    $"VALUES ({partyID}, {(int)TzPaymentType.QR}, {account}, 2, 'CH44 3199 9123 0008 8901 2', 'Bank')");
                // derselbe Partner als Kreditor: sein Zahlungsweg gehört nicht zur Debitorenrolle
                Insert(db, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
                    $"VALUES ({partyID}, {(int)TzPaymentType.QR}, {account}, 3, 'CH93 0076 2011 6238 5295 7', 'Lieferung')");
                Insert(db, $"INSERT INTO [Debtor] ([partyFID], [payMethodFID], [noReminders], [maxReminderLevel]) VALUES ({partyID}, {bank}, 0, 0)");
            }

            using (Connection c = Open(clientGuid))
            {
                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMETHODS_GET, PayMethodQuery(partyID, TzPersonRole.Debtor)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow[] rows = answer.DS.Tables["PayMethod"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { postal, bank }, rows.Select(r => Convert.ToInt32(r["payMethodID"])));
                    Assert.Equal(new[] { false, true }, rows.Select(r => Convert.ToInt32(r["isDefault"]) != 0));
                    Assert.Equal("CHF", ((string)rows[1]["currencyCode"]).Trim());
                }
                // die Zusätze der alten Maske (Banken, Zahlungsarten ...) gibt es nicht
                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMETHODS_GET, PayMethodQuery(partyID, TzPersonRole.Debtor, true)))
                    Assert.Equal(TzCommandError.ValueIncorrect, answer.Result);
            }
        }

        #endregion

        #region Buchhaltung

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026, Kasse (1000) und Bank (1020)</summary>
        (Guid clientGuid, int clientID, int cashID, int bankID) ClientWithTwoAccounts(string name, string code)
        {
            Guid clientGuid = NewClient(name, code, out int clientID);
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                int cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                int bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
                return (clientGuid, clientID, cashID, bankID);
            }
        }

        /// <summary>Speichert einen Beleg wie 024 TzClientManager.SaveTransaction; zurück seine ID</summary>
        static Guid Save(Connection c, DateTime docDate, bool isConfirmed, params (int account, decimal amount, bool isDebit)[] postings)
        {
            DataSet ds = TzBooksTests.TransactionQuery(docDate, postings);
            ds.Tables["Transaction"].Rows[0]["isConfirmed"] = isConfirmed;
            using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, ds))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                return (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
            }
        }

        /// <summary>Saldo eines Bilanzkontos aus der Ansicht der Geschäftsjahre</summary>
        static decimal BalanceOf(Connection c, string code)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                object balance = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == code)["balance"];
                return balance == DBNull.Value ? 0m : Convert.ToDecimal(balance);
            }
        }

        /// <summary>Die Anfrage von TzClient.ConfirmPaymentRuns</summary>
        static DataSet PaymentRunQuery(bool isConfirmed, params Guid[] runs)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("PaymentRun");
            table.Columns.Add("paymentRunID", typeof(Guid));
            table.Columns.Add("isConfirmed", typeof(bool));
            foreach (Guid id in runs)
                table.Rows.Add(id, isConfirmed);
            return ds;
        }

        [Fact]
        public void ConfirmedPaymentRunCountsInTheBalanceAndUnconfirmedNoLonger()
        {
            var books = ClientWithTwoAccounts("Zahlungslauf AG", "ZL");
            using (Connection c = Open(books.clientGuid))
            {
                Guid run = Save(c, new DateTime(2026, 3, 20), false, (books.bankID, 250m, true), (books.cashID, 250m, false));
                Assert.Equal(0m, BalanceOf(c, "1020"));

                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMENT_SET_MODIFY, PaymentRunQuery(true, run)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = Assert.Single(answer.DS.Tables["PaymentRun"].Rows.Cast<DataRow>());
                    Assert.Equal(run, (Guid)row["paymentRunID"]);
                    Assert.True((bool)row["isConfirmed"]);
                }
                Assert.Equal(250m, BalanceOf(c, "1020"));

                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMENT_SET_MODIFY, PaymentRunQuery(false, run)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Equal(0m, BalanceOf(c, "1020"));

                // ein Lauf, den es im Mandanten nicht gibt: nichts wird geändert
                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMENT_SET_MODIFY, PaymentRunQuery(true, run, Guid.NewGuid())))
                    Assert.Equal(TzCommandError.DATA_NOT_AVAILABLE, answer.Result);
                Assert.Equal(0m, BalanceOf(c, "1020"));
            }
        }

        /// <summary>Die Anfrage von TzFormBackPostings.ReverseTransactions (Tabellen Transaction und ReverseFilter)</summary>
        static DataSet ReverseQuery(bool swapDebit, string customText, params (Guid id, int docNum)[] transactions)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("Transaction");
            table.Columns.Add("transactionID", typeof(Guid));
            table.Columns.Add("docNum", typeof(int));
            table.Columns.Add("numRangeFID", typeof(int));
            foreach (var t in transactions)
                table.Rows.Add(t.id, t.docNum, -1);
            DataTable filter = ds.Tables.Add("ReverseFilter");
            filter.Columns.Add("swapDebit", typeof(bool));
            filter.Columns.Add("useCustomText", typeof(bool));
            filter.Columns.Add("customText", typeof(string));
            filter.Columns.Add("docGroup", typeof(string));
            filter.Rows.Add(swapDebit, customText != null, customText ?? string.Empty, "ST");
            return ds;
        }

        [Fact]
        public void BackPostingsOfTheSelectionAreBookedTheNextDayAndLinkedToTheirOriginals()
        {
            var books = ClientWithTwoAccounts("Storno AG", "SA");
            Guid first;
            using (Connection c = Open(books.clientGuid))
            {
                first = Save(c, new DateTime(2026, 6, 30), true, (books.cashID, 300m, true), (books.bankID, 300m, false));
                Guid second = Save(c, new DateTime(2026, 6, 30), true, (books.bankID, 120m, true), (books.cashID, 120m, false));
                Assert.Equal(180m, BalanceOf(c, "1000"));

                // die Auswahl des Journals (ohne gehaltenen Filter: alle Buchungen des Geschäftsjahrs), wie CreateBackPostings sie liest
                using (TzQuery answer = c.Ask(TzCommand.GeneralLedgerBackpostingData))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow info = answer.DS.Tables["ReferenceInfo"].Rows[0];
                    Assert.Equal(2, Convert.ToInt32(info["selectionResult"]));
                    Assert.True(Convert.ToInt32(info["reverseSelectionCount"]) >= 2);
                    Assert.Equal(4, answer.DS.Tables["Posting"].Rows.Count);
                    Assert.NotNull(answer.DS.Tables["NumRange"]);
                }

                // Vorzeichen umgekehrt, eigener Text: der Saldo ist wieder null, die Stornobelege stehen am 1. Juli
                using (TzQuery answer = c.Ask(TzCommand.BackPostingsReverse, ReverseQuery(false, "Storno", (first, 50), (second, 51))))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                Assert.Equal(0m, BalanceOf(c, "1000"));
                Assert.Equal(0m, BalanceOf(c, "1020"));

                // ein Beleg an einem anderen Tag kommt nicht mit den beiden in einen Storno
                Guid third = Save(c, new DateTime(2026, 7, 2), true, (books.cashID, 80m, true), (books.bankID, 80m, false));
                using (TzQuery answer = c.Ask(TzCommand.BackPostingsReverse, ReverseQuery(true, null, (first, 52), (third, 53))))
                    Assert.Equal(TzCommandError.ReverseDatesNotEqual, answer.Result);
            }

            using (var db = fixture.OpenDatabase())
            using (var cmd = new SqlCommand("SELECT [T].[docNum], [T].[docDate], [T].[docType], [P].[amount], [P].[isDebit], [P].[text], [L].[originTransactionFID] " +
                "FROM [TransactionLink] [L] JOIN [Transaction] [T] ON [T].[transactionID] = [L].[linkedTransactionFID] " +
                "JOIN [Posting] [P] ON [P].[transactionFID] = [T].[transactionID] ORDER BY [T].[docNum], [P].[postingIndex]", db))
            using (var reader = cmd.ExecuteReader())
            {
                var rows = new System.Collections.Generic.List<object[]>();
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                }
                Assert.Equal(4, rows.Count);
                Assert.All(rows, r => Assert.Equal(new DateTime(2026, 7, 1), Convert.ToDateTime(r[1])));
                Assert.All(rows, r => Assert.Equal("ST", ((string)r[2]).Trim()));
                Assert.All(rows, r => Assert.Equal("Storno", ((string)r[5]).Trim()));
                Assert.Equal(new[] { 50, 50, 51, 51 }, rows.Select(r => Convert.ToInt32(r[0])));
                Assert.Equal(-300m, Convert.ToDecimal(rows[0][3]));
                Assert.True(Convert.ToBoolean(rows[0][4]));
                Assert.Equal(first, (Guid)rows[0][6]);
            }
        }

        /// <summary>Die Anfrage von TzTransactionForm.SingleAccrualDialog</summary>
        static DataSet AccrualQuery(Guid invoiceID, DateTime date, bool isUserDate)
        {
            var ds = new DataSet("DS");
            DataTable accrual = ds.Tables.Add("Accrual");
            accrual.Columns.Add("invoiceID", typeof(Guid));
            accrual.Columns.Add("date", typeof(DateTime));
            accrual.Columns.Add("isUserDate", typeof(bool));
            accrual.Rows.Add(invoiceID, date, isUserDate);
            return ds;
        }

        [Fact]
        public void AccrualOfAnInvoiceMovesThePartyLineToTheAccrualAccountAtTheMonthEnd()
        {
            var books = ClientWithTwoAccounts("Abgrenzung AG", "AB");
            int accrualID;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = Convert.ToInt32(new SqlCommand($"SELECT [coaFID] FROM [COATreeView] [T] JOIN [Account] [A] ON [A].[coaTreeViewFID] = [T].[coaTreeViewID] WHERE [A].[accountID] = {books.cashID}", db).ExecuteScalar());
                accrualID = TzBooksTests.InsertAccount(info, coaID, "1300", "Aktive Rechnungsabgrenzung", TzAccountTypeEnum.Assets, 0m);
                Assert.Equal(1, new SqlCommand($"UPDATE [IsDefault] SET [defAccrualAccountFID] = {accrualID} WHERE [clientFID] = {books.clientID}", db).ExecuteNonQuery());
            }
            using (Connection c = Open(books.clientGuid))
            {
                // ein Rechnungsbeleg: Debitorenzeile (Kasse als Debitorenkonto) an Ertrag (Bank)
                DataSet invoice = TzBooksTests.TransactionQuery(new DateTime(2026, 3, 12), (books.cashID, 500m, true), (books.bankID, 500m, false));
                invoice.Tables["Transaction"].Rows[0]["transactionTypeFID"] = (int)TzTransactionType.Invoice;
                invoice.Tables["Posting"].Rows[0]["postingTypeFID"] = (int)TzPostingType.Invoice;
                Guid invoiceID;
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, invoice))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    invoiceID = (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
                }

                using (TzQuery answer = c.Ask(TzCommand.CMD_SINGLE_ACCRUAL, AccrualQuery(invoiceID, new DateTime(2026, 3, 20), false)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow transaction = Assert.Single(answer.DS.Tables["Transaction"].Rows.Cast<DataRow>());
                    Assert.NotEqual(invoiceID, (Guid)transaction["transactionID"]);
                    Assert.Equal(new DateTime(2026, 3, 31), (DateTime)transaction["docDate"]);
                    DataRow[] postings = answer.DS.Tables["Posting"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { accrualID, books.bankID }, postings.Select(p => Convert.ToInt32(p["accountFID"])));
                    Assert.Equal("1300", ((string)postings[0]["accountCode"]).Trim());
                    Assert.All(postings, p => Assert.Equal(transaction["transactionID"], p["transactionFID"]));
                }
                // ein Beleg, den es nicht gibt
                using (TzQuery answer = c.Ask(TzCommand.CMD_SINGLE_ACCRUAL, AccrualQuery(Guid.NewGuid(), new DateTime(2026, 3, 20), true)))
                    Assert.Equal(TzCommandError.TRANSACTION_NOT_FOUND, answer.Result);
            }
        }

        [Fact]
        public void SavingARecurrentTransactionStopsAtTheDemoLicence()
        {
            var books = ClientWithTwoAccounts("Dauerbuchung AG", "DB");
            // die Anfrage von TzRecurrentTransactionEditor.SaveTransaction: Kopf und Buchungen im Schema der Datenzeilen
            var header = new TzRecurrentTransactionDataRow();
            header[TzRecurrentTransactionFilter.docType].Value = "WK";
            header[TzRecurrentTransactionFilter.dateValue].Value = new DateTime(2026, 1, 31);
            header[TzRecurrentTransactionFilter.dateFrom].Value = new DateTime(2026, 1, 1);
            header[TzRecurrentTransactionFilter.dateUntil].Value = new DateTime(2026, 12, 31);
            header[TzRecurrentTransactionFilter.accrualAccountFID].Value = books.cashID;
            header[TzRecurrentTransactionFilter.deferralAccountFID].Value = books.bankID;
            var ds = new DataSet("DS");
            ds.Tables.Add(header.ExportToDataTable());
            DataTable postings = new TzRecurrentPostingDataRow().CreateTableSchema(null);
            foreach (var (account, debit) in new[] { (books.cashID, true), (books.bankID, false) })
            {
                var posting = new TzRecurrentPostingDataRow();
                posting[TzRecurrentPostingFilter.accountFID].Value = account;
                posting[TzRecurrentPostingFilter.amount].Value = 100m;
                posting[TzRecurrentPostingFilter.isDebit].Value = debit;
                posting.ExportToDataRow(postings, null, -1);
            }
            ds.Tables.Add(postings);

            // die Demo-Lizenz enthält keine wiederkehrenden Buchungen: der Handler schreibt nichts
            using (Connection c = Open(books.clientGuid))
            using (TzQuery answer = c.Ask(TzCommand.cWriteRecurrentTransaction, ds))
                Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, answer.Result);
            using (var db = fixture.OpenDatabase())
                Assert.Equal(0, Convert.ToInt32(new SqlCommand($"SELECT COUNT(*) FROM [RecurrentTransaction] WHERE [clientFID] = {books.clientID}", db).ExecuteScalar()));
        }

        [Fact]
        public void ValuationTransactionsOfTheFormAreBooked()
        {
            var books = ClientWithTwoAccounts("Bewertung AG", "BW");
            // die Anfrage von TzFormValuationFCAccounts: ValuationSettings, Transaction (TzTransactionInfo) und Posting
            var ds = new DataSet("DS");
            DataTable settings = ds.Tables.Add("ValuationSettings");
            settings.Columns.Add("withWarnings", typeof(bool));
            settings.Rows.Add(true);
            Guid transactionID = Guid.NewGuid();
            var info = new TzTransactionInfo();
            info["transactionID"].Value = transactionID;
            info["transactionTypeFID"].Value = 1;
            info["docType"].Value = "BW";
            info["docNum"].Value = 90;
            info["docDate"].Value = new DateTime(2026, 6, 30);
            info["isConfirmed"].Value = true;
            ds.Tables.Add(info.CreateDataTable("Transaction"));
            ds.Tables["Transaction"].Rows.Add(info.Export(ds.Tables["Transaction"]));
            foreach (var (account, debit) in new[] { (books.bankID, true), (books.cashID, false) })
            {
                var posting = new TzPostingDataRow();
                posting.Guid = Guid.NewGuid();
                posting[TzPostingFilter.transactionFID].Value = transactionID;
                posting[TzPostingFilter.accountFID].Value = account;
                posting[TzPostingFilter.amount].Value = 45m;
                posting[TzPostingFilter.isDebit].Value = debit;
                posting[TzPostingFilter.text].Value = "Kursdifferenz";
                if (!ds.Tables.Contains("Posting"))
                    ds.Tables.Add(posting.CreateTableSchema());
                posting.ExportToDataRow(ds.Tables["Posting"], null, -1);
            }

            using (Connection c = Open(books.clientGuid))
            {
                using (TzQuery answer = c.Ask(TzCommand.Valuation, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(transactionID, (Guid)answer.DS.Tables["UserSettings"].Rows[0]["lastTransactionFID"]);
                }
                Assert.Equal(45m, BalanceOf(c, "1020"));
                Assert.Equal(-45m, BalanceOf(c, "1000"));
            }
        }

        /// <summary>Die Anfrage von TzValuationFCAccountsNavPane.GetValuationAccounts (ValuationInfo ab dem zweiten Aufruf)</summary>
        static DataSet ValuationInfo(DateTime valuationDate, bool useDailyRates)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("ValuationInfo");
            table.Columns.Add("valuationDate", typeof(DateTime));
            table.Columns.Add("useDailyRates", typeof(bool));
            table.Rows.Add(valuationDate, useDailyRates);
            return ds;
        }

        [Fact]
        public void ValuationListsTheEuroAccountWithRateAndDifference()
        {
            var books = ClientWithTwoAccounts("Bewertung FW AG", "BF");
            int euroID;
            using (var db = fixture.OpenDatabase())
            {
                euroID = Insert(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit], [profitAccountFID], [lossAccountFID]) VALUES ({books.clientID}, 'EUR', 'Euro', 1.05, 1, {books.cashID}, {books.cashID})");
                Exec(db, $"UPDATE [Account] SET [currencyFID] = {euroID}, [inclInValuation] = 1 WHERE [accountID] = {books.bankID}");
                Exec(db, $"INSERT INTO [CurrencyRate] ([currencyFID], [dateFrom], [rate]) VALUES ({euroID}, '2026-06-01', 0.95)");
            }
            using (Connection c = Open(books.clientGuid))
            {
                // 1000 EUR zu 1.08 auf die Bank
                DataSet ds = TzBooksTests.TransactionQuery(new DateTime(2026, 3, 1), (books.bankID, 1080m, true), (books.cashID, 1080m, false));
                ds.Tables["Posting"].Rows[0]["fcAmount"] = 1000m;
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, ds))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // Tageskurs 0.95 am 30.6.: 950 statt 1080, Differenz -130 auf das Kursdifferenzkonto (Kasse)
                using (TzQuery answer = c.Ask(TzCommand.ValuationGetFCAccounts, ValuationInfo(new DateTime(2026, 6, 30), true)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = Assert.Single(answer.DS.Tables["ValuationAccount"].Rows.Cast<DataRow>());
                    Assert.Equal(books.bankID, (int)row["accountID"]);
                    Assert.Equal("EUR", ((string)row["CurrencyCode"]).Trim());
                    Assert.Equal(new[] { 0.95m, 1000m, 1080m, 950m, -130m }, new[] { "CurrencyRate", "balanceFC", "balance", "calBalance", "difference" }.Select(n => Convert.ToDecimal(row[n])));
                    Assert.Equal(books.cashID, (int)row["currencyAccountFID"]);
                    Assert.Equal(0, answer.DS.Tables["ValuationInvoices"].Rows.Count);
                }

                // der erste Aufruf der Maske ohne ValuationInfo: Datum und Kursart, wie sie das Geschäftsjahr gespeichert hat
                using (TzQuery answer = c.Ask(TzCommand.ValuationGetFCAccounts))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new DateTime(2026, 6, 30), (DateTime)answer.DS.Tables["ValuationInfo"].Rows[0]["valuationDate"]);
                    Assert.True((bool)answer.DS.Tables["ValuationInfo"].Rows[0]["useDailyRates"]);
                }

                // die Belegmaske (TzFormValuationFCAccounts.FillAsync): Nummernkreise, Texte und die freien Belegnummern ab 2
                using (TzQuery answer = c.Ask(TzCommand.GetValuation))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.NotNull(answer.DS.Tables["NumRange"]);
                    Assert.NotNull(answer.DS.Tables["DefaultText"]);
                    var free = (System.Collections.Generic.List<Range<int>>)new ObbenixObjectSerializer().Deserialize((string)answer.DS.Tables["FreeNums"].Rows[0][0], typeof(System.Collections.Generic.List<Range<int>>));
                    Assert.Equal(2, free.Single().Minimum);
                }
            }

            // ohne geöffneten Mandanten kein Geschäftsjahr: die Anfrage wird abgewiesen
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.ValuationGetFCAccounts))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        #endregion

        #region Konsolidierung

        /// <summary>Tabelle Client mit den GUIDs, wie TzFormConsolidationAddClient und TzGridConsolidation sie schicken</summary>
        static DataSet ClientGuids(params Guid[] guids)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("Client");
            table.Columns.Add("GUID", typeof(Guid));
            foreach (Guid guid in guids)
                table.Rows.Add(guid);
            return ds;
        }

        /// <summary>Neuer Mandant mit Kontenplan und den Konten codes; zurück seine GUID</summary>
        Guid ClientWithAccounts(string name, string code, params string[] codes)
        {
            Guid clientGuid = NewClient(name, code, out int clientID);
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                foreach (string account in codes)
                    TzBooksTests.InsertAccount(info, coaID, account, "Konto " + account, TzAccountTypeEnum.Assets, 0m);
            }
            return clientGuid;
        }

        [Fact]
        public void ConsolidationChecksTheMembersAccountsAndStopsAtTheDemoLicence()
        {
            Guid master = ClientWithAccounts("Holding AG", "HO", "1000", "1020");
            Guid member = ClientWithAccounts("Tochter AG", "TO", "1000");
            Guid stranger = ClientWithAccounts("Fremd AG", "FR", "1000", "1099");
            using (Connection c = Open(master))
            {
                // ein Mitglied mit einem Konto, das die Holding nicht hat: das Protokoll nennt es
                using (TzQuery answer = c.Ask(TzCommand.ConsolidationValidateClient, ClientGuids(stranger)))
                {
                    Assert.True(answer.Result == TzCommandError.CONSOLIDATION_ERROR_PROTOCOL, TzBooksTests.Describe(answer));
                    DataRow[] protocol = answer.DS.Tables["ErrorProtocol"].Rows.Cast<DataRow>().ToArray();
                    Assert.All(protocol, r => Assert.Equal((int)TzCommandError.tcConsolidationChildAccountNotFound, (int)r["err"]));
                    // ein Eintrag (1099); 1000 hat die Holding
                    Assert.Single(protocol.Select(r => (Guid)r["id"]).Distinct());
                }
                // ein passendes Mitglied: die Demo-Lizenz enthält keine Konsolidierung, es wird nicht eingetragen
                using (TzQuery answer = c.Ask(TzCommand.ConsolidationAdd, ClientGuids(member)))
                    Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, answer.Result);
                // die Liste der Konsolidierung für beide Aufrufer (Client für 024, ConsolidationClient für 015)
                using (TzQuery answer = c.Ask(TzCommand.ConsolidationGetClient))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["Client"].Rows);
                    Assert.Empty(answer.DS.Tables["ConsolidationClient"].Rows);
                }
            }
            using (var db = fixture.OpenDatabase())
                Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [ConsolidationClient]", db).ExecuteScalar()));
        }

        #endregion
    }
}
