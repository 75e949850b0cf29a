using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Kontenplan: die Kontenliste mit den Salden eines Zeitraums (CMD_COA_ACCOUNTS_GET, bllGetAccounts über
    /// TzReportCalculator), gefragt wie 024 TzClientManager.LoadAccountsCore (Tabelle Account: clientGUID, dateFrom,
    /// dateUntil) und gelesen aus der Antworttabelle Account.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzAccountsTests
    {
        readonly TzServerFixture fixture;

        public TzAccountsTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet AccountsQuery(Guid clientGuid, DateTime from, DateTime until)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Account");
            t.Columns.Add("clientGUID", typeof(Guid));
            t.Columns.Add("dateFrom", typeof(DateTime));
            t.Columns.Add("dateUntil", typeof(DateTime));
            t.Rows.Add(clientGuid, from, until);
            return ds;
        }

        static string Describe(TzQuery answer) =>
            string.Join(" | ", answer.DS.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>().Select(r => t.TableName + ": " + string.Join("; ", r.ItemArray))));

        static int Insert(SqlConnection db, string sql) => Convert.ToInt32(SqlStandInFixture.Exec(db, sql + "; SELECT SCOPE_IDENTITY()"));

        /// <summary>Konto mit Knoten im Kontenplan und seiner Saldozeile im Geschäftsjahr (wie sie der Import anlegt)</summary>
        internal static int Account(SqlConnection db, int coa, int fiscalYear, string code, TzAccountTypeEnum type, decimal startingBalance, decimal debit, decimal credit)
        {
            int node = Insert(db, $"INSERT INTO [COATreeView] ([coaFID], [type], [code], [name]) VALUES ({coa}, {(int)TzTreeItemType.Account}, '{code}', 'Konto {code}')");
            int account = Insert(db, $"INSERT INTO [Account] ([coaTreeViewFID], [accTypeFID], [startingBalance], [startingBalanceFC], [isInactiv]) VALUES ({node}, {(int)type}, {startingBalance}, {startingBalance}, 0)");
            SqlStandInFixture.Exec(db, $"INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                $"VALUES ({fiscalYear}, {account}, {debit}, {credit}, 0, 0, {debit}, {credit}, {(debit > 0 ? 1 : 0)}, {(credit > 0 ? 1 : 0)})");
            return account;
        }

        static void Post(SqlConnection db, int fiscalYear, DateTime date, bool confirmed, int debitAccount, int creditAccount, decimal amount)
        {
            Guid transaction = Guid.NewGuid();
            SqlStandInFixture.Exec(db, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) VALUES (@t, @fy, 1, @d, @c, 0)", null,
                new SqlParameter("@t", transaction), new SqlParameter("@fy", fiscalYear), new SqlParameter("@d", date), new SqlParameter("@c", confirmed));
            foreach (var (account, isDebit) in new[] { (debitAccount, true), (creditAccount, false) })
                SqlStandInFixture.Exec(db, "INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [amount], [fcAmount], [vatAmount], [vatFcAmount], [isDebit], [postingIndex]) " +
                    "VALUES (@p, @t, @a, @x, @x, 0, 0, @debit, 0)", null,
                    new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@a", account), new SqlParameter("@x", amount), new SqlParameter("@debit", isDebit));
        }

        [Fact]
        public void AccountsOfTheClientComeWithTheBalancesOfTheYearAndOfAPeriod()
        {
            Guid clientGuid;
            int clientID, fiscalYear;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Saldo AG", "SA", new DateTime(2026, 1, 1)), out clientID);
            }

            int bank, creditors, rent;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}"));
                int coa = Insert(db, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({clientID}, 'KMU', 1)");
                // Jahresverkehr der Saldotabelle: Bank Soll 500 / Haben 200, Kreditoren Haben 300, Miete Soll 200
                bank = Account(db, coa, fiscalYear, "1020", TzAccountTypeEnum.Assets, 1000m, 500m, 200m);
                creditors = Account(db, coa, fiscalYear, "2000", TzAccountTypeEnum.Liabilities, 400m, 0m, 300m);
                rent = Account(db, coa, fiscalYear, "6000", TzAccountTypeEnum.Cost, 0m, 200m, 0m);
                // Buchungen: Miete an Bank 120 im März; dazu ein unbestätigter Beleg und einer nach dem Halbjahr
                Post(db, fiscalYear, new DateTime(2026, 3, 10), true, rent, bank, 120m);
                Post(db, fiscalYear, new DateTime(2026, 4, 1), false, rent, bank, 50m);
                Post(db, fiscalYear, new DateTime(2026, 8, 1), true, rent, bank, 70m);
            }

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // das ganze Geschäftsjahr: Salden aus der Saldotabelle mit den Anfangssalden der Bilanzkonten; der Saldo
                // eines Passivkontos kommt positiv
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTS_GET, AccountsQuery(clientGuid, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow[] rows = answer.DS.Tables["Account"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { "1020", "2000", "6000" }, rows.Select(r => ((string)r["code"]).Trim()));
                    Assert.Equal(new[] { bank, creditors, rent }, rows.Select(r => (int)r["accountID"]));
                    Assert.Equal(new[] { 1300m, 700m, 200m }, rows.Select(r => Convert.ToDecimal(r["balance"])));
                    Assert.Equal(500m, Convert.ToDecimal(rows[0]["debitAmount"]));
                    Assert.Equal(200m, Convert.ToDecimal(rows[0]["creditAmount"]));
                    Assert.Equal(2, (int)rows[0]["postingsCount"]);
                }

                // das erste Halbjahr: Salden aus den bestätigten Buchungen des Zeitraums, die Bilanzkonten ab ihrem Anfangssaldo
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTS_GET, AccountsQuery(clientGuid, new DateTime(2026, 1, 1), new DateTime(2026, 6, 30))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow[] rows = answer.DS.Tables["Account"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { 880m, 400m, 120m }, rows.Select(r => Convert.ToDecimal(r["balance"])));
                    Assert.Equal(new[] { 1, 0, 1 }, rows.Select(r => (int)r["postingsCount"]));
                    Assert.Equal(120m, Convert.ToDecimal(rows[0]["creditAmount"]));
                }
            }
        }

        [Fact]
        public void AccountListOfAnUnknownClientNameIsRefused()
        {
            // ohne Mandant und Zeitraum nennt die Anfrage den Mandanten beim Namen (Tabelle Account, Spalte clientName)
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Account");
            t.Columns.Add("clientName", typeof(string));
            t.Rows.Add("Gibt es nicht AG");
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTS_GET, ds))
                    Assert.Equal(TzCommandError.ClientNotFound, answer.Result);
            }
        }

        [Fact]
        public void AccountsOfTheNamedClientComeByAccountType()
        {
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Kontenart AG", "KA", new DateTime(2026, 1, 1)), out clientID);
            }
            int bank;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}"));
                int coa = Insert(db, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({clientID}, 'KMU', 1)");
                bank = Account(db, coa, fiscalYear, "1020", TzAccountTypeEnum.Assets, 0m, 0m, 0m);
                Account(db, coa, fiscalYear, "6000", TzAccountTypeEnum.Cost, 0m, 0m, 0m);
            }

            // der Mandant beim Namen, dazu die Kontoart (Tabelle Account, Spalten clientName und accountType)
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Account");
            t.Columns.Add("clientName", typeof(string));
            t.Columns.Add("accountType", typeof(int));
            t.Rows.Add("Kontenart AG", (int)TzAccountTypeEnum.Assets);
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTS_GET, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow account = Assert.Single(answer.DS.Tables["Account"].Rows.Cast<DataRow>());
                    Assert.Equal(bank, (int)account["accountID"]);
                }
            }
        }
    }
}
