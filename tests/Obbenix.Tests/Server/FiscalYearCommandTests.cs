using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Geschäftsjahre (009 TzNetClient.FiscalYear.cs/.Save.cs), geschickt wie 015 TzFormFiscalYear (Assistent, neues Jahr)
    /// und TzFiscalYearDVManager (speichern, löschen), über TCP an den TzServer der Testsammlung
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class FiscalYearCommandTests
    {
        readonly TzServerFixture fixture;

        public FiscalYearCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Mandant mit Geschäftsjahr 2026 und Saldo 500 auf dem Aktivkonto 1000, 200 auf dem Aufwandkonto 6000;
        /// angemeldet und als aktueller Mandant gesetzt</summary>
        Connection ClientWithBalances(string code, out int clientID, out int cashID, out int fyID)
        {
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Jahr " + code + " AG", code, new DateTime(2026, 1, 1)), out clientID);
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                int rentID = TzBooksTests.InsertAccount(info, coaID, "6000", "Miete", TzAccountTypeEnum.Cost, 0m);
                fyID = Convert.ToInt32(new SqlCommand("SELECT fiscalYearID FROM [FiscalYear] WHERE clientFID = " + clientID, db).ExecuteScalar());
                foreach (var (account, amount) in new[] { (cashID, 500), (rentID, 200) })
                    new SqlCommand(string.Format("INSERT INTO [Balance] (fiscalYearFID, accountFID, amountDebit, amountCredit, resultCFDebitAmount, resultCFCreditAmount, " +
                        "amountDebitFC, amountCreditFC, numDebit, numCredit) VALUES ({0}, {1}, {2}, 0, 0, 0, {2}, 0, 1, 0)", fyID, account, amount), db).ExecuteNonQuery();
            }
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        /// <summary>Neues Jahr, wie TzFormFiscalYear.btn_Create_Click es schickt (ohne Nummernkreise und Budgets zu kopieren)</summary>
        internal static DataSet NewYearQuery(DateTime from)
        {
            var fy = new TzDataRow(TzTable.FiscalYear);
            fy["name"].Value = from.Year.ToString();
            fy["dateFrom"].Value = from;
            fy["dateUntil"].Value = fy["docdateUntil"].Value = from.AddYears(1).AddDays(-1);
            fy["docdateFrom"].Value = from;
            fy["resultAccountFID"].Value = -1;
            var ds = new DataSet("DS");
            ds.Tables.Add(fy.ExportToDataTable(TzFilter.EmptyFilter | TzFiscalYearFilter.IgnoreID | TzFiscalYearFilter.ResultAccount |
                TzFiscalYearFilter.BudgetDist | TzFiscalYearFilter.JournalAccess | TzFiscalYearFilter.ViewPermission |
                TzFiscalYearFilter.CostCandDistReceipt | TzFiscalYearFilter.CostCandDistIssue | TzFiscalYearFilter.Status));
            DataTable wiz = ds.Tables.Add("FiscalYearWizardSettings");
            wiz.Columns.Add("copyNumRange", typeof(bool));
            wiz.Columns.Add("resetNumRange", typeof(bool));
            wiz.Columns.Add("copyBudgetKind", typeof(int));
            wiz.Columns.Add("copyBudget", typeof(bool));
            wiz.Rows.Add(false, false, (int)TzCopyBudgetKind.EquallyToHundretPercent, false);
            return ds;
        }

        internal static DataSet YearQuery(int fyID)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("FiscalYear");
            t.Columns.Add("fiscalYearID", typeof(int));
            t.Rows.Add(fyID);
            return ds;
        }

        [Fact]
        public void NewYearFollowsTheLastWithBalancesCarriedForward()
        {
            using (Connection c = ClientWithBalances("FYN", out int clientID, out int cashID, out int fyID))
            {
                using (TzQuery answer = c.Ask(TzCommand.GetFiscalYearWizardData))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal(new DateTime(2026, 12, 31), (DateTime)answer.DS.Tables["FiscalYear"].Rows[0]["dateUntil"]);
                    Assert.Equal(2, answer.DS.Tables["Account"].Rows.Count);
                }
                int newID;
                using (TzQuery answer = c.Ask(TzCommand.NewFiscalYear, NewYearQuery(new DateTime(2027, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    newID = (int)answer.DS.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
                }
                // ein Jahr, das nicht an das letzte anschliesst, wird abgewiesen
                using (TzQuery answer = c.Ask(TzCommand.NewFiscalYear, NewYearQuery(new DateTime(2029, 1, 1))))
                    Assert.Equal(TzCommandError.INVALID_FISCALYEAR_CHAIN, answer.Result);

                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(2L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM [FiscalYear] WHERE clientFID = " + clientID, db).ExecuteScalar()));
                    // Aktivkonto vorgetragen, Aufwandkonto nicht; ein Standard-Nummernkreis
                    Assert.Equal(500m, Convert.ToDecimal(new SqlCommand("SELECT amountDebit FROM [Balance] WHERE fiscalYearFID = " + newID + " AND accountFID = " + cashID, db).ExecuteScalar()));
                    Assert.Equal(0L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM [Balance] WHERE amountDebit > 0 AND fiscalYearFID = " + newID + " AND accountFID <> " + cashID, db).ExecuteScalar()));
                    Assert.Equal(1L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM [NumRange] WHERE fiscalYearFID = " + newID, db).ExecuteScalar()));
                }
                // die Geschäftsjahr-Seite (CMD_FISCALYEAR_LOAD) listet das neue Jahr
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearGetData))
                    Assert.Contains(answer.DS.Tables["FiscalYear"].Rows.Cast<DataRow>(), r => (int)r["fiscalYearID"] == newID && (string)r["name"] == "2027");
            }
        }

        [Fact]
        public void SaveWritesTheRowAndAnswersIt()
        {
            using (Connection c = ClientWithBalances("FYS", out _, out _, out int fyID))
            {
                // die Zeile der Geschäftsjahr-Seite (CMD_FISCALYEAR_LOAD), geändert wie TzFiscalYearDVManager.SaveRow
                var ds = new DataSet("DS");
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearGetData))
                {
                    var fyr = new TzFiscalYearDataRow(answer.DS.Tables["FiscalYear"].Rows[0]);
                    fyr["name"].Value = "GJ 2026";
                    fyr["closedFlag"].Value = true;
                    fyr["resultAccountFID"].Value = -1;
                    ds.Tables.Add(fyr.ExportToDataTable());
                }
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearSave, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = answer.DS.Tables["FiscalYear"].Rows[0];
                    Assert.Equal("GJ 2026", row["name"]);
                    Assert.True((bool)row["closedFlag"]);
                    Assert.Equal("TopUser", row["userName"]);
                }
            }
        }

        [Fact]
        public void DeleteRefusesAYearWithTransactionsAndTheOnlyYear()
        {
            using (Connection c = ClientWithBalances("FYD", out int clientID, out _, out int fyID))
            {
                int newID;
                using (TzQuery answer = c.Ask(TzCommand.NewFiscalYear, NewYearQuery(new DateTime(2027, 1, 1))))
                    newID = (int)answer.DS.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
                using (var db = fixture.OpenDatabase())
                    new SqlCommand("INSERT INTO [Transaction] (transactionID, fiscalYearFID) VALUES ('" + Guid.NewGuid() + "', " + newID + ")", db).ExecuteNonQuery();
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearDelete, YearQuery(newID)))
                    Assert.Equal(TzCommandError.FISCAL_YEAR_DELETE, answer.Result);

                using (var db = fixture.OpenDatabase())
                    new SqlCommand("DELETE FROM [Transaction] WHERE fiscalYearFID = " + newID, db).ExecuteNonQuery();
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearDelete, YearQuery(newID)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.FiscalYearDelete, YearQuery(fyID)))
                    Assert.Equal(TzCommandError.FISCAL_YEAR_DELETE_ALL_FAILED, answer.Result);
                using (var db = fixture.OpenDatabase())
                    Assert.Equal(0L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM [Balance] WHERE fiscalYearFID = " + newID, db).ExecuteScalar()));
            }
        }
    }
}
