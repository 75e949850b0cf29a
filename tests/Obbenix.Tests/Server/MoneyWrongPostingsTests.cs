using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Geldseite des Hauptbuchs (CMD_MONEYINFO_GET/CMD_MONEYVIEW_GET wie 015 TzMoneyNavPane) und Fehlbuchungen der Bewertung
    /// und der MWST (CMD_VALUATION_WRONG_POSTING_GET/UPDATE, CMD_VAT_WRONG_POSTING_GET, CMD_VAT_POSTING_PERCENT_UPDATE wie
    /// TzClientUI und TzFormValuationWrongPostings sie schicken).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class MoneyWrongPostingsTests
    {
        readonly TzServerFixture fixture;

        public MoneyWrongPostingsTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026, Kasse (1000, Geldkonto) und Bank (1020); angemeldet in ihm</summary>
        Connection Books(string name, string code, out int clientID, out int cashID, out int bankID)
        {
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid;
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1))))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
            }
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
                Exec(db, $"UPDATE [Account] SET [isMoneyAcc] = 1 WHERE [accountID] = {cashID}");
            }
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        static object Exec(SqlConnection db, string sql)
        {
            using (var cmd = new SqlCommand(sql, db))
                return cmd.ExecuteScalar();
        }

        static Guid Save(Connection c, DataSet ds, bool isConfirmed = true)
        {
            ds.Tables["Transaction"].Rows[0]["isConfirmed"] = isConfirmed;
            using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, ds))
            {
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                return (Guid)answer.DS.Tables["Transaction"].Rows[0]["transactionID"];
            }
        }

        static DataSet Table(string name, params (string column, object value)[] values)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add(name);
            foreach (var v in values)
                table.Columns.Add(v.column, v.value.GetType());
            table.Rows.Add(values.Select(v => v.value).ToArray());
            return ds;
        }

        [Fact]
        public void MoneyPaneListsTheCashAccountItsPeriodsAndThePostingsOfTheMonth()
        {
            using (Connection c = Books("Geldseite AG", "GS", out _, out int cashID, out int bankID))
            {
                Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 1, 10), (cashID, 500m, true), (bankID, 500m, false)));
                Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 5), (cashID, 120m, false), (bankID, 120m, true)));
                Save(c, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 6), (cashID, 7m, true), (bankID, 7m, false)), false);

                // TzMoneyNavPane.GetMoneyInfo: nur das Geldkonto; das Geschäftsjahr, dann seine zwölf Monate
                using (TzQuery answer = c.Ask(TzCommand.ActionGetMoneyFormInfo))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal("1000", ((string)Assert.Single(answer.DS.Tables["MoneyAccount"].Rows.Cast<DataRow>())["code"]).Trim());
                    DataTable periods = answer.DS.Tables["Period"];
                    Assert.Equal(13, periods.Rows.Count);
                    Assert.Equal("FiscalYear", periods.Rows[0]["name"]);
                    Assert.Equal(new DateTime(2026, 3, 31), (DateTime)periods.Rows[3]["dateUntil"]);
                }

                // TzMoneyNavPane.GetMoneyView für März, nur bestätigte Belege: die Ausgabe von 120, Saldo 500 - 120
                DataSet search = Table("Search", ("accountID", cashID), ("dateFrom", new DateTime(2026, 3, 1)),
                    ("dateUntil", new DateTime(2026, 3, 31)), ("onlyConfirmed", true));
                using (TzQuery answer = c.Ask(TzCommand.ActionGetMoneyFrmView, search))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = Assert.Single(answer.DS.Tables["Posting"].Rows.Cast<DataRow>());
                    Assert.Equal(new[] { 0m, 120m, 380m }, new[] { "debitAmount", "creditAmount", "balance" }.Select(n => (decimal)row[n]));
                    Assert.Equal(new DateTime(2026, 3, 5), (DateTime)row["docDate"]);
                    Assert.Equal("Div.", ((string)row["contraAccountCode"]).Trim());
                }

                // ohne Konto wird die Anfrage abgewiesen
                using (TzQuery answer = c.Ask(TzCommand.ActionGetMoneyFrmView, Table("Search", ("onlyConfirmed", true))))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void WrongValuationPostingIsListedAndRecalculatedWithTheRateOfItsCurrency()
        {
            using (Connection c = Books("Fehlbewertung AG", "FB", out int clientID, out int cashID, out int bankID))
            {
                using (var db = fixture.OpenDatabase())
                {
                    int euroID = Convert.ToInt32(Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({clientID}, 'EUR', 'Euro', 0.95, 1); SELECT SCOPE_IDENTITY()"));
                    Exec(db, $"UPDATE [Account] SET [currencyFID] = {euroID} WHERE [accountID] = {bankID}");
                }
                // Bewertungsbuchung mit Betrag FW gleich Betrag auf dem Euro-Konto, und eine richtige
                DataSet ds = TzBooksTests.TransactionQuery(new DateTime(2026, 6, 30), (bankID, 45m, true), (cashID, 45m, false));
                ds.Tables["Posting"].Rows[0]["fcAmount"] = 45m;
                Guid wrong = Save(c, ds);
                ds = TzBooksTests.TransactionQuery(new DateTime(2026, 7, 1), (bankID, 95m, true), (cashID, 95m, false));
                ds.Tables["Posting"].Rows[0]["fcAmount"] = 100m;
                Save(c, ds);

                using (TzQuery answer = c.Ask(TzCommand.ValuationViceDei))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new[] { wrong, wrong }, answer.DS.Tables["Posting"].Rows.Cast<DataRow>().Select(r => (Guid)r["transactionFID"]));
                }

                // TzFormValuationWrongPostings.RecalculatePostings: die gewählten Belege
                using (TzQuery answer = c.Ask(TzCommand.REVVALU_RecalculatePostings, Table("Transaction", ("transactionID", wrong))))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(0m, Convert.ToDecimal(Exec(db, $"SELECT [fcAmount] FROM [Posting] WHERE [transactionFID] = '{wrong}' AND [accountFID] = {bankID}")));
                    Assert.Equal(0.95m, Convert.ToDecimal(Exec(db, $"SELECT [exchangeRate] FROM [Posting] WHERE [transactionFID] = '{wrong}' AND [accountFID] = {bankID}")));
                    // Saldo FW der Bank: nur noch die 100 EUR des richtigen Belegs
                    Assert.Equal(100m, Convert.ToDecimal(Exec(db, $"SELECT [amountDebitFC] FROM [Balance] WHERE [accountFID] = {bankID}")));
                }
                using (TzQuery answer = c.Ask(TzCommand.ValuationViceDei))
                    Assert.Equal(0, answer.DS.Tables["Posting"].Rows.Count);

                // ohne Belege wird die Anfrage abgewiesen
                using (TzQuery answer = c.Ask(TzCommand.REVVALU_RecalculatePostings))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void VatPostingWithAnOldRateIsRecalculatedAndZeroPercentsOfASimplifiedClientGetTheRate()
        {
            using (Connection c = Books("MWST Satz AG", "MS", out int clientID, out int cashID, out int bankID))
            {
                int vatID;
                using (var db = fixture.OpenDatabase())
                {
                    int period = Convert.ToInt32(Exec(db, $"SELECT [vatPeriodID] FROM [VATPeriod] WHERE [clientFID] = {clientID}"));
                    vatID = Convert.ToInt32(Exec(db, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({clientID}, 'USt', 'Umsatzsteuer', 0); SELECT SCOPE_IDENTITY()"));
                    Exec(db, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({vatID}, {period}, 0, 8.1, 100)");
                    Exec(db, $"UPDATE [VATPeriod] SET [dateFrom] = '2024-01-01' WHERE [vatPeriodID] = {period}");
                }
                DataSet ds = TzBooksTests.TransactionQuery(new DateTime(2026, 2, 2), (cashID, 108.1m, true), (bankID, 108.1m, false));
                ds.Tables["Posting"].Rows[1]["vatFID"] = vatID;
                ds.Tables["Posting"].Rows[1]["vatPercent"] = 7.7m;
                Guid old = Save(c, ds);
                ds = TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3), (cashID, 50m, true), (bankID, 50m, false));
                ds.Tables["Posting"].Rows[1]["vatFID"] = vatID;
                ds.Tables["Posting"].Rows[1]["vatPercent"] = 0m;
                Guid zero = Save(c, ds);

                // Extras ▸ Recalculate ▸ Recalculate VAT Postings: beide Belege haben nicht den Satz 8.1
                using (TzQuery answer = c.Ask(TzCommand.VatValuationViceDei))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new[] { old, zero }, answer.DS.Tables["Posting"].Rows.Cast<DataRow>().Select(r => (Guid)r["transactionFID"]).Distinct());
                }

                // TzFormVATWrongPostings OK mit dem ersten Beleg: Satz 8.1, 108.10 brutto = 100.00 + 8.10 Steuer
                using (TzQuery answer = c.Ask(TzCommand.Recalculate_VAT_Failed_Postings, Table("Transaction", ("transactionID", old))))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                {
                    string where = $"FROM [Posting] WHERE [transactionFID] = '{old}' AND [vatFID] = {vatID}";
                    Assert.Equal(new[] { 8.1m, 100m, 8.1m }, new[] { "vatPercent", "amount", "vatAmount" }.Select(n => Convert.ToDecimal(Exec(db, $"SELECT [{n}] {where}"))));
                    Exec(db, $"UPDATE [Client] SET [vatSimplefied] = 1 WHERE [clientID] = {clientID}");
                }

                // VAT Period ▸ Recalculate VAT Postings Percent (vereinfachte Abrechnung): der Satz 0 bekommt 8.1
                using (TzQuery answer = c.Ask(TzCommand.VatValuationAmountConvertToPercent))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                    Assert.Equal(8.1m, Convert.ToDecimal(Exec(db, $"SELECT [vatPercent] FROM [Posting] WHERE [transactionFID] = '{zero}' AND [vatFID] = {vatID}")));
                using (TzQuery answer = c.Ask(TzCommand.VatValuationViceDei))
                    Assert.Equal(0, answer.DS.Tables["Posting"].Rows.Count);

                // ohne Belege wird die Anfrage abgewiesen
                using (TzQuery answer = c.Ask(TzCommand.Recalculate_VAT_Failed_Postings))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    }
}
