using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Budget (009 OnBudget), geschickt wie 015 TzFormBudgetProperties und TzBudgetNavPane: speichern (CMD_BUDGET_SET), die
    /// Budgets (CMD_BUDGETS_GET) und ein Budget mit seinen Perioden (CMD_BUDGET_GET) lesen, über TCP an den TzServer der
    /// Testsammlung. Die Demo-Lizenz enthält kein Budget (TzTableLicense Budget): Schreiben wird abgewiesen, Lesen liefert
    /// leere Tabellen.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class BudgetCommandTests
    {
        readonly TzServerFixture fixture;

        public BudgetCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Budget speichern, wie TzFormBudgetProperties.SaveBudget es schickt (ein Konto ohne Kostenstelle)</summary>
        static DataSet SaveQuery(string name, int accountID)
        {
            var ds = new DataSet("DS");
            DataTable accounts = ds.Tables.Add("BudgetAccounts");
            accounts.Columns.Add("accountFID", typeof(int));
            accounts.Columns.Add("costCenterFID", typeof(int));
            accounts.Rows.Add(accountID, -1);
            DataTable budget = ds.Tables.Add("Budget");
            budget.Columns.Add("budgetID", typeof(int));
            budget.Columns.Add("name", typeof(string));
            budget.Columns.Add("comment", typeof(string));
            budget.Columns.Add("templateFID", typeof(int));
            budget.Columns.Add("fiscalYearFID", typeof(int));
            budget.Columns.Add("updateAmounts", typeof(bool));
            budget.Rows.Add(-1, name, "Plan", -1, -1, true);
            return ds;
        }

        /// <summary>Ein Budget lesen, wie TzBudgetNavPane.GetBudget es schickt (costCenterID -1: alle Konten)</summary>
        static DataSet GetQuery(int budgetID, bool withCostCenter = true)
        {
            var ds = new DataSet("DS");
            DataTable budget = ds.Tables.Add("Budget");
            budget.Columns.Add("budgetID", typeof(int));
            if (withCostCenter)
                budget.Columns.Add("costCenterID", typeof(int));
            DataRow row = budget.NewRow();
            row["budgetID"] = budgetID;
            if (withCostCenter)
                row["costCenterID"] = -1;
            budget.Rows.Add(row);
            return ds;
        }

        [Fact]
        public void BudgetUnderDemoLicenceIsRefusedAndReadBackEmpty()
        {
            Guid clientGuid;
            int clientID, accountID, budgetID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Budget Plan AG", "BP", new DateTime(2026, 1, 1)), out clientID);
            }
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                accountID = TzBooksTests.InsertAccount(info, TzBooksTests.InsertChart(info, clientID), "6000", "Miete", TzAccountTypeEnum.Cost, 0m);
            }

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // speichern: die Demo-Lizenz enthält kein Budget
                using (TzQuery answer = c.Ask(TzCommand.CMD_BUDGET_SET, SaveQuery("Budget 2026", accountID)))
                    Assert.True(answer.Result == TzCommandError.LICENSE_NO_LICENSE, TzBooksTests.Describe(answer));

                // das Budget, wie eine lizenzierte Installation es gespeichert hätte, direkt in die Datenbank
                using (var db = fixture.OpenDatabase())
                {
                    new SqlCommand("INSERT INTO [Budget] (fiscalYearFID, name, comment) SELECT fiscalYearID, 'Budget 2026', 'Plan' FROM [FiscalYear] WHERE clientFID = " + clientID, db).ExecuteNonQuery();
                    budgetID = Convert.ToInt32(new SqlCommand("SELECT budgetID FROM [Budget] b JOIN [FiscalYear] f ON b.fiscalYearFID = f.fiscalYearID WHERE f.clientFID = " + clientID, db).ExecuteScalar());
                    new SqlCommand(string.Format("INSERT INTO [BudgetPeriod] (accountFID, budgetFID, periodDate, amount) VALUES ({0}, {1}, '2026-01-01', 100)", accountID, budgetID), db).ExecuteNonQuery();
                }

                // lesen: die Befehle antworten, die Lizenz verbirgt aber die Budgets (TzDBManager.dbFill mit HideLicenseError)
                using (TzQuery answer = c.Ask(TzCommand.CMD_BUDGETS_GET))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["Budget"].Rows);
                    Assert.True(answer.DS.Tables["IsDefault"].Columns.Contains("defBudgetFID"));
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_BUDGET_GET, GetQuery(budgetID)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["Budget"].Rows);
                    // die Spalten der Perioden (Vorgabe des Mandanten): das Geschäftsjahr 2026 in Quartalen
                    DataTable periods = answer.DS.Tables["Periods"];
                    Assert.Equal("1[%Quarter]", periods.Columns[0].ColumnName);
                    Assert.Equal(new DateTime(2026, 10, 1), (DateTime)periods.Rows[0]["4[%Quarter]"]);
                }
            }
        }

        [Fact]
        public void ReadingABudgetWithoutCostCenterIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // CMD_BUDGET_GET verlangt budgetID und costCenterID
                using (TzQuery answer = c.Ask(TzCommand.CMD_BUDGET_GET, GetQuery(1, false)))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    }
}
