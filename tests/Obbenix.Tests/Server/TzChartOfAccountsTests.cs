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
    /// Kontenplan: neues Konto (CMD_ACCOUNT_NEW) und Kostenstelle (CMD_CC_TREEITEM_SAVE), geschickt wie
    /// 024 TzClientManager.NewAccount/SaveCostCenter. Ein neuer Mandant hat noch keinen Kontenplan: der Test legt den
    /// Hauptkontenplan und einen Kontenbereich über CMD_COA_SAVE und CMD_COA_ACCOUNTAREA_SAVE an.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzChartOfAccountsTests
    {
        readonly TzServerFixture fixture;

        public TzChartOfAccountsTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static string Describe(TzQuery answer) =>
            (int)answer.Result + " " + string.Join(" | ", answer.DS.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>().Select(r => t.TableName + ": " + string.Join("; ", r.ItemArray))));

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026, als aktueller Mandant gewählt; dann sein Hauptkontenplan und Kontenbereich</summary>
        internal static Guid OpenNewClient(Connection c, string name, string code, out int clientID)
        {
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.Equal(TzCommandError.OK, answer.Result);
            // Hauptkontenplan und Kontenbereich wie 024 TzClientManager.SaveCOA/SaveAccountArea
            var coa = new TzDataRow(TzTable.COA);
            coa[TzCOAFilter.name].Value = "KMU";
            coa[TzCOAFilter.isMaster].Value = true;
            using (TzQuery answer = c.Ask(TzCommand.CMD_COA_SAVE, Single(coa)))
            {
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                // mit seinen Ansichten (015 TzCOATree.NewCOA hängt sie unter den neuen Kontenplan)
                Assert.True(answer.DS.Tables["COAView"]?.Rows.Count > 0, Describe(answer));
            }
            var area = new TzDataRow(TzTable.AccountArea);
            area[TzAccountAreaFilter.name].Value = "Bilanz";
            area[TzAccountAreaFilter.balanceOrNominal].Value = true;
            using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTAREA_SAVE, Single(area)))
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
            return clientGuid;
        }

        static DataSet Single(TzDataRow row)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable());
            return ds;
        }

        /// <summary>Anfrage wie 024 TzClientManager.NewAccount: Account, COATreeView und Settings (parentCode)</summary>
        internal static DataSet NewAccountQuery(string code, string name, TzAccountTypeEnum type, decimal startingBalance, string parentCode)
        {
            var ds = new DataSet("DS");
            var account = new TzDataRow(TzTable.Account);
            account[TzAccountFrnFilter.code].Value = code;
            account[TzAccountFrnFilter.name].Value = name;
            account[TzAccountFilter.accTypeFID].Value = (int)type;
            account[TzAccountFilter.startingBalance].Value = startingBalance;
            var node = new TzDataRow(TzTable.COATreeView);
            node[TzCOATreeViewFilter.code].Value = code;
            node[TzCOATreeViewFilter.name].Value = name;
            ds.Tables.Add(account.ExportToDataTable());
            ds.Tables.Add(node.ExportToDataTable());
            DataTable settings = ds.Tables.Add("Settings");
            settings.Columns.Add("parentCode", typeof(string));
            settings.Rows.Add(parentCode);
            return ds;
        }

        [Fact]
        public void NewAccountsJoinTheChartOfAccountsAndAreListedWithTheirStartingBalance()
        {
            using (Connection c = fixture.Connect())
            {
                Guid clientGuid = OpenNewClient(c, "Kontenplan AG", "KP", out int clientID);
                int bankNode;
                using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, NewAccountQuery("1020", "Bank", TzAccountTypeEnum.Assets, 1500m, null)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow account = Assert.Single(answer.DS.Tables["Account"].Rows.Cast<DataRow>());
                    DataRow node = Assert.Single(answer.DS.Tables["COATreeView"].Rows.Cast<DataRow>());
                    bankNode = (int)node["coaTreeViewID"];
                    Assert.Equal(bankNode, (int)account["coaTreeViewFID"]);
                    Assert.Equal((int)account["accountID"], (int)node["accountFID"]);
                    Assert.Equal((int)TzTreeItemType.Account, Convert.ToInt32(node["type"]));
                }
                // ein Aufwandkonto hinter der Bank (parentCode nennt das Element, dem es folgt)
                using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, NewAccountQuery("6000", "Miete", TzAccountTypeEnum.Cost, 0m, "1020")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Equal(bankNode, (int)answer.DS.Tables["COATreeView"].Rows[0]["parentID"]);
                }

                var query = new DataSet("DS");
                DataTable t = query.Tables.Add("Account");
                t.Columns.Add("clientGUID", typeof(Guid));
                t.Columns.Add("dateFrom", typeof(DateTime));
                t.Columns.Add("dateUntil", typeof(DateTime));
                t.Rows.Add(clientGuid, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTS_GET, query))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow[] rows = answer.DS.Tables["Account"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { "1020", "6000" }, rows.Select(r => ((string)r["code"]).Trim()));
                    Assert.Equal(new[] { 1500m, 0m }, rows.Select(r => Convert.ToDecimal(r["balance"])));
                }
            }
        }

        [Fact]
        public void AccountNumberUsedTwiceAndUnknownAccountTypeAreRefused()
        {
            using (Connection c = fixture.Connect())
            {
                OpenNewClient(c, "Doppel AG", "DP", out int clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, NewAccountQuery("1000", "Kasse", TzAccountTypeEnum.Assets, 0m, null)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, NewAccountQuery("1000", "Kasse 2", TzAccountTypeEnum.Assets, 0m, null)))
                    Assert.Equal(TzCommandError.COA_TREE_CANT_DUPLICATE_ACC_CODE, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, NewAccountQuery("1001", "Ohne Art", TzAccountTypeEnum.None, 0m, null)))
                    Assert.Equal(TzCommandError.ACCOUNT_TYPE_UNKNOWN, answer.Result);
                using (SqlConnection db = fixture.OpenDatabase())
                    Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db,
                        $"SELECT COUNT(*) FROM [COATreeView] t INNER JOIN [COA] a ON a.[coaID] = t.[coaFID] WHERE a.[clientFID] = {clientID}")));
            }
        }

        [Fact]
        public void CostCenterIsSavedAndReadBackAndItsCodeIsUnique()
        {
            using (Connection c = fixture.Connect())
            {
                OpenNewClient(c, "Kostenstelle AG", "KS", out int clientID);
                // wie 024 SaveCostCenter (nicht IsProject: CMD_CC_TREEITEM_SAVE mit der Zeile CostCenter)
                var costCenter = new TzDataRow(TzTable.CostCenter);
                costCenter[TzCostCenterFilter.code].Value = "K10";
                costCenter[TzCostCenterFilter.name].Value = "Verwaltung";
                var ds = new DataSet("DS");
                ds.Tables.Add(costCenter.ExportToDataTable());
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_CC_TREEITEM_SAVE, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow saved = Assert.Single(answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>());
                    id = (int)saved["costcenterID"];
                    Assert.False((bool)saved["isProject"]);
                    Assert.Equal(clientID, (int)saved["clientFID"]);
                }
                // gelesen wie 024 LoadCostCenters (CMD_CC_TREEITEM_GET): die Kostenstellen des Mandanten
                using (TzQuery answer = c.Ask(TzCommand.CMD_CC_TREEITEM_GET))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow read = Assert.Single(answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>());
                    Assert.Equal(id, (int)read["costcenterID"]);
                    Assert.Equal("Verwaltung", ((string)read["name"]).Trim());
                    Assert.NotNull(answer.DS.Tables["CostCenterMethod"]);
                }

                costCenter[TzCostCenterFilter.name].Value = "Andere";
                ds = new DataSet("DS");
                ds.Tables.Add(costCenter.ExportToDataTable());
                using (TzQuery answer = c.Ask(TzCommand.CMD_CC_TREEITEM_SAVE, ds))
                    Assert.Equal(TzCommandError.COST_CENTER_CODE_DUPLICATION, answer.Result);
            }
        }
    }
}
