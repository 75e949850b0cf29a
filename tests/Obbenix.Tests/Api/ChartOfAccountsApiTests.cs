using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using IxtaVik;
using Newtonsoft.Json.Linq;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using SeldaRio;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Kontenplan über die Client-APIs gegen einen im Test gestarteten TzServer: der Mandant der Fixture bekommt Kontenplan, Kontobereich,
    /// einer Gruppe "Aktiven" mit zwei Konten und einem Konto ausserhalb, Saldozeilen im Geschäftsjahr. IxvaLia
    /// antwortet mit den Konten (CMD_COA_ACCOUNTS_GET) und den Kontobereichen, das Excel-Add-in füllt das Blatt "COA" mit dem
    /// Baum (beides CMD_COA_TREEVIEWS_GET_TREE über TzClientManager.LoadCOATree).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ChartOfAccountsApiTests
    {
        const string ClientName = TzServerFixture.ClientName;
        const string AreaName = "Bilanz";
        const string COAName = "KMU API";
        readonly TzServerFixture fixture;
        static readonly object setupLock = new object();
        static int clientId, fiscalYearId, areaId;
        // IxvaLia nummeriert die Mandanten der SAPI-Sitzung selbst (nach Namen): der Pfad nennt den Mandanten mit seinem GUID
        static Guid clientGuid;
        // der Mandant der Fixture ist geteilt: andere Tests legen ihm eigene Konten an, geprüft werden die dieses Tests
        static readonly System.Collections.Generic.HashSet<int> ownAccounts = new System.Collections.Generic.HashSet<int>();

        public ChartOfAccountsApiTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            lock (setupLock)
            {
                if (clientId == 0)
                    CreateClientWithChart();
            }
        }

        static int Insert(SqlConnection db, string sql) => Convert.ToInt32(SqlStandInFixture.Exec(db, sql + "; SELECT SCOPE_IDENTITY()"));

        /// <summary>Knoten im Baum (Vorgänger parent, Gruppe group); bei einem Konto das Konto mit Saldozeile</summary>
        static int Node(SqlConnection db, int coa, int area, TzTreeItemType type, string code, string name, int parent, int group,
            TzAccountTypeEnum accType = TzAccountTypeEnum.Assets, decimal debit = 0, decimal credit = 0)
        {
            int node = Insert(db, $"INSERT INTO [COATreeView] ([coaFID], [accAreaFID], [type], [code], [name], [parentID], [groupID]) " +
                $"VALUES ({coa}, {area}, {(int)type}, '{code}', '{name}', {(parent > 0 ? parent.ToString() : "NULL")}, {(group > 0 ? group.ToString() : "NULL")})");
            if (type == TzTreeItemType.Account)
            {
                int account = Insert(db, $"INSERT INTO [Account] ([coaTreeViewFID], [accTypeFID], [startingBalance], [startingBalanceFC], [isInactiv]) VALUES ({node}, {(int)accType}, 0, 0, 0)");
                ownAccounts.Add(account);
                SqlStandInFixture.Exec(db, $"INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                    $"VALUES ({fiscalYearId}, {account}, {debit}, {credit}, 0, 0, {debit}, {credit}, {(debit > 0 ? 1 : 0)}, {(credit > 0 ? 1 : 0)})");
            }
            return node;
        }

        void CreateClientWithChart()
        {
            using (SqlConnection db = fixture.OpenDatabase())
            {
                clientId = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [clientID] FROM [Client] WHERE [name] = '{ClientName}'"));
                clientGuid = (Guid)SqlStandInFixture.Exec(db, $"SELECT [GUID] FROM [Client] WHERE [clientID] = {clientId}");
                fiscalYearId = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientId}"));
                int coa = Insert(db, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({clientId}, '{COAName}', 1)");
                int area = areaId = Insert(db, $"INSERT INTO [AccountArea] ([clientFID], [name], [balanceOrNominal]) VALUES ({clientId}, '{AreaName}', 1)");
                // der Vorgänger steht nach seinem Nachfolger in der Tabelle: die Reihenfolge kommt aus der Kette
                int assets = Node(db, coa, area, TzTreeItemType.AccountGroup, "1", "Aktiven", 0, 0);
                int debtors = Node(db, coa, area, TzTreeItemType.Account, "1100", "Debitoren", 0, assets, TzAccountTypeEnum.Assets, 300m, 0m);
                int bank = Node(db, coa, area, TzTreeItemType.Account, "1020", "Bank", 0, assets, TzAccountTypeEnum.Assets, 800m, 100m);
                SqlStandInFixture.Exec(db, $"UPDATE [COATreeView] SET [parentID] = {bank} WHERE [coaTreeViewID] = {debtors}");
                Node(db, coa, area, TzTreeItemType.Account, "2000", "Kreditoren", assets, 0, TzAccountTypeEnum.Liabilities, 0m, 250m);
            }
        }

        [Fact]
        public async Task IxvaLia_AccountsOfTheClient_ComeFromTheServerWithTheirBalances()
        {
            using (var ixvalia = new IxvaLiaServer(fixture.Server.Port))
            using (var http = new HttpClient { BaseAddress = ixvalia.Url })
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await IxvaLiaLoginTests.Login(http));

                var answer = await http.GetAsync($"api/v1/clients/{clientGuid}/fiscalYears/{fiscalYearId}/accounts");
                string body = await answer.Content.ReadAsStringAsync();
                Assert.True(answer.StatusCode == HttpStatusCode.OK, body);
                var accounts = JArray.Parse(body).Where(a => ownAccounts.Contains((int)a["id"])).ToDictionary(a => (string)a["code"]);
                Assert.Equal(new[] { "1020", "1100", "2000" }, accounts.Keys.OrderBy(k => k));
                Assert.Equal(700m, (decimal)accounts["1020"]["balance"]);
                Assert.Equal(250m, (decimal)accounts["2000"]["balance"]);

                // Kontobereiche aus demselben Kontenplan-Baum (TzClientManager.LoadCOATree)
                answer = await http.GetAsync($"api/v1/clients/{clientGuid}/accountareas");
                body = await answer.Content.ReadAsStringAsync();
                Assert.True(answer.StatusCode == HttpStatusCode.OK, body);
                var area = JArray.Parse(body).Single(a => (int)a["id"] == areaId);
                Assert.Equal(AreaName, (string)area["name"]);
                Assert.True((bool)area["balanceOrNominal"]);
            }
        }

        [Fact]
        public void ExcelAddin_COASheet_ListsTheChartWithItsBalances()
        {
            SeldaRioAddin.Application = new Microsoft.Office.Interop.Excel.Application();
            SeldaRioAddin.showSettings = false;
            var manager = SeldaRioAddin.Manager;
            manager.Settings.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
            manager.Settings.LoginName = "TopUser";
            manager.Settings.Password = "";
            if (manager.IsLogined)
                SeldaRioAddin.ObbenixLogin();
            SeldaRioAddin.ObbenixLogin();
            try
            {
                Assert.True(manager.IsLogined, SeldaRioAddin.LastError);
                SeldaRioAddin.ObbenixSetGlobalClient(manager.Clients.Single(c => c.Name == ClientName));

                SeldaRioAddin.ObbenixGetCOATree();

                Assert.True(SeldaRioAddin.LastError == null, SeldaRioAddin.LastError + " " + manager.InternalException);
                Microsoft.Office.Interop.Excel.Worksheet sheet = SeldaRioAddin.Application.ActiveWorkbook.Worksheets["COA"];
                Assert.Equal("Code", sheet.Cells[1, 4].Value2);
                var rows = Enumerable.Range(2, sheet.UsedRange.Rows.Count - 1).Where(r => Convert.ToString(sheet.Cells[r, 1].Value2) == COAName)
                    .ToDictionary(r => Convert.ToString(sheet.Cells[r, 4].Value2));
                // Gruppe vor ihren Konten, diese nach der Vorgängerkette: Bank vor Debitoren
                Assert.True(rows["1"] < rows["1020"] && rows["1020"] < rows["1100"]);
                Assert.Equal(700m, Convert.ToDecimal(sheet.Cells[rows["1020"], 6].Value2));
                Assert.Equal(1000m, Convert.ToDecimal(sheet.Cells[rows["1"], 6].Value2));
            }
            finally
            {
                SeldaRioAddin.ObbenixLogin();
                // das Add-in bleibt nach der Abmeldung verbunden (solange Excel läuft); ohne Trennung verbindet sich sein
                // Manager nach dem Stopp des geteilten Servers neu, und dieser Versuch hielt am Ende des Laufs Mono auf
                manager.Disconnect();
            }
        }
    }
}
