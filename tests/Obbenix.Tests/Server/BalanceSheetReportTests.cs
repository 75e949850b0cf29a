using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using combit.Reporting;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Die Bilanz (GL_BALANCE_SHEET, TzGLBalanceSheetReport über TzCOABaseReport) aus dem Kontenplan-Baum und den Buchungen:
    /// Druck über den Befehl des Clients (CMD_REPORT_EXPORT_FILE, der List &amp; Label-Stand-in schreibt die Berichtsdaten als
    /// XML), in-process auf einem TzNetClient des im Test gestarteten TzServer. Kontenplan, Konten und Belege legt der Test
    /// mit den Befehlen von 024 TzClientManager an, die zwei Gruppen des Baums (Aktiven, Passiven) über SQL.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class BalanceSheetReportTests
    {
        readonly TzServerFixture fixture;
        public BalanceSheetReportTests(TzServerFixture fixture) { this.fixture = fixture; }

        internal sealed class Books : IDisposable
        {
            public TzNetClient Client;
            public void Dispose() => Client.Close();
            public int ClientID, Coa, Area;
            public int Cash, Bank, Creditors, Equity;
            public Guid BalanceSheet;
        }

        static TzQuery Ask(TzNetClient client, TzCommand command, DataSet ds) => AskWithFiles(client, command, ds);

        static DataSet Single(TzDataRow row)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable());
            return ds;
        }

        // Mandant mit Geschäftsjahr 2025, als aktueller Mandant gewählt; mit Kontenplan: Hauptkontenplan und Kontenbereich Bilanz
        internal Books OpenClient(string name, string code, bool withChart)
        {
            var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
            LoginTopUser(books.Client);
            books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));

            if (withChart)
            {
                // Hauptkontenplan und Kontenbereich wie 024 TzClientManager.SaveCOA/SaveAccountArea
                var coa = new TzDataRow(TzTable.COA);
                coa[TzCOAFilter.name].Value = "KMU";
                coa[TzCOAFilter.isMaster].Value = true;
                using (TzQuery answer = Ask(books.Client, TzCommand.CMD_COA_SAVE, Single(coa)))
                    Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
                var area = new TzDataRow(TzTable.AccountArea);
                area[TzAccountAreaFilter.name].Value = "Bilanz";
                area[TzAccountAreaFilter.balanceOrNominal].Value = true;
                using (TzQuery answer = Ask(books.Client, TzCommand.CMD_COA_ACCOUNTAREA_SAVE, Single(area)))
                    Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
            }

            CommandSession.Open(books.Client);
            TzNetClient c = books.Client;
            if (withChart)
            {
                books.Coa = Convert.ToInt32(Scalar(c, $"SELECT [coaID] FROM [COA] WHERE [clientFID] = {books.ClientID}"));
                books.Area = Convert.ToInt32(Scalar(c, $"SELECT [accAreaID] FROM [AccountArea] WHERE [clientFID] = {books.ClientID}"));
            }
            books.BalanceSheet = Report(c, books.ClientID, TzReportType.GL_BALANCE_SHEET, "Bilanz");
            CommandSession.Done(books.Client);
            return books;
        }

        // die Bilanz mit Kasse und Bank (Aktiven), Kreditoren und Eigenkapital (Passiven, im Bericht im Haben gezeigt); Bank und
        // Eigenkapital mit Eröffnungssaldo 5000; Belege: Kasse an Bank 800 (10.2.), Bank an Kreditoren 1200 (5.3.)
        internal Books CreateBooks(string name, string code)
        {
            Books books = OpenClient(name, code, true);
            TzNetClient c = books.Client;
            CommandSession.Open(c);
            int assets = Group(c, books, "A", "Aktiven", false, null);
            Group(c, books, "P", "Passiven", true, assets);
            CommandSession.Done(c);

            books.Cash = NewAccount(c, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m, "A", false);
            books.Bank = NewAccount(c, "1020", "Bank", TzAccountTypeEnum.Assets, 5000m, "1000", false);
            books.Creditors = NewAccount(c, "2000", "Kreditoren", TzAccountTypeEnum.Liabilities, 0m, "P", true);
            books.Equity = NewAccount(c, "2800", "Eigenkapital", TzAccountTypeEnum.Liabilities, 5000m, "2000", true);

            Post(c, new DateTime(2025, 2, 10), (books.Cash, 800m, true), (books.Bank, 800m, false));
            Post(c, new DateTime(2025, 3, 5), (books.Bank, 1200m, true), (books.Creditors, 1200m, false));
            return books;
        }

        // eine Gruppe der obersten Ebene des Baums (groupID NULL; parentID NULL für die erste, sonst ihr Vorgänger)
        internal static int Group(TzNetClient c, Books books, string code, string name, bool isCredit, int? previous) =>
            Insert(c, "INSERT INTO [COATreeView] ([coaFID], [accAreaFID], [type], [code], [name], [name2], [parentID], [isCredit], " +
                "[isInvisible], [name2usage], [pageBefore], [noAccBalance], [linesBefore]) VALUES (@coa, @area, @type, @code, @name, '', @prev, @credit, 0, 0, 0, 0, 0)",
                new SqlParameter("@coa", books.Coa), new SqlParameter("@area", books.Area), new SqlParameter("@type", (int)TzTreeItemType.Group),
                new SqlParameter("@code", code), new SqlParameter("@name", name), new SqlParameter("@credit", isCredit),
                new SqlParameter("@prev", (object)previous ?? DBNull.Value));

        // Konto wie 024 TzClientManager.NewAccount: Account, COATreeView (Vorzeichen im Bericht) und parentCode
        internal static int NewAccount(TzNetClient c, string code, string name, TzAccountTypeEnum type, decimal startingBalance, string parentCode, bool isCredit)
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
            node[TzCOATreeViewFilter.isCredit].Value = isCredit;
            ds.Tables.Add(account.ExportToDataTable());
            ds.Tables.Add(node.ExportToDataTable());
            DataTable settings = ds.Tables.Add("Settings");
            settings.Columns.Add("parentCode", typeof(string));
            settings.Rows.Add(parentCode);
            using (TzQuery answer = Ask(c, TzCommand.CMD_ACCOUNT_NEW, ds))
            {
                Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
                return (int)answer.DS.Tables["Account"].Rows[0]["accountID"];
            }
        }

        // gebuchter Beleg wie 024 TzClientManager.SaveTransaction
        internal static void Post(TzNetClient c, DateTime docDate, params (int account, decimal amount, bool isDebit)[] postings) =>
            Post(c, docDate, postings.Select(p => (p.account, p.amount, p.isDebit, -1)).ToArray());

        // mit der Kostenstelle je Buchung (-1: keine)
        internal static void Post(TzNetClient c, DateTime docDate, params (int account, decimal amount, bool isDebit, int costCenter)[] postings)
        {
            var ds = new DataSet("DS");
            var transaction = new TzDataRow(TzTable.Transaction);
            transaction[TzTransactionFilter.transactionTypeFID].Value = (int)TzTransactionType.Simple;
            transaction[TzTransactionFilter.docDate].Value = docDate;
            transaction[TzTransactionFilter.docNum].Value = -1;
            transaction[TzTransactionFilter.isConfirmed].Value = true;
            ds.Tables.Add(transaction.ExportToDataTable());
            DataTable postingTable = null;
            foreach (var p in postings)
            {
                var posting = new TzDataRow(TzTable.Posting);
                posting.Guid = Guid.NewGuid();
                posting[TzPostingFilter.accountFID].Value = p.account;
                posting[TzPostingFilter.amount].Value = p.amount;
                posting[TzPostingFilter.isDebit].Value = p.isDebit;
                posting[TzPostingFilter.text].Value = "Beleg";
                if (p.costCenter != -1)
                    posting[TzPostingFilter.costCenterFID].Value = p.costCenter;
                DataTable row = posting.ExportToDataTable();
                if (postingTable == null)
                    ds.Tables.Add(postingTable = row.Clone());
                postingTable.ImportRow(row.Rows[0]);
            }
            using (TzQuery answer = Ask(c, TzCommand.CMD_TRANSACTION_SAVE, ds))
                Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
        }

        // ein Bericht des Mandanten wie im Test des MWST-Berichts (Jobs.VatReportTests)
        static Guid Report(TzNetClient c, int client, TzReportType type, string name) =>
            Jobs.VatReportTests.Report(c, client, type, name);

        // Anfrage wie 024 TzClientManager.PrintReport(Filter): Bericht, Ausgabeziel XML, der Filter des Clients (ohne ihn der des Servers)
        internal static DataSet ReportQuery(Guid report, DataTable filter)
        {
            var ds = new DataSet("DS");
            DataTable dtReport = ds.Tables.Add("Report");
            dtReport.Columns.Add("reportID", typeof(Guid));
            dtReport.Columns.Add("reportFilterFID", typeof(int));
            dtReport.Rows.Add(report, -1);
            DataTable settings = ds.Tables.Add("ReportSettings");
            settings.Columns.Add("exportTarget", typeof(int));
            settings.Columns.Add("saveFilter", typeof(bool));
            settings.Rows.Add((int)LlExportTarget.Xml, false);
            if (filter != null)
                ds.Tables.Add(filter);
            return ds;
        }

        // dasselbe mit dem Zeitraum (die übrigen Filterwerte gibt der Server vor)
        internal static DataSet ReportQuery(Guid report, DateTime from, DateTime until) =>
            ReportQuery(report, Jobs.ManagementReportTests.Filter(("dateFrom", from), ("dateUntil", until)));

        // gedruckt über CMD_REPORT_EXPORT_FILE: die Berichtsdaten, die der List & Label-Stand-in als XML schreibt
        internal static DataSet Printed(TzNetClient c, DataSet query)
        {
            string file;
            using (TzQuery answer = AskWithFiles(c, TzCommand.CMD_REPORT_EXPORT_FILE, query))
            {
                Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
                file = c.sendQuery.Attachments["report"].filePath;
            }
            try
            {
                var printed = new DataSet();
                printed.ReadXml(file);
                return printed;
            }
            finally
            {
                File.Delete(file);
            }
        }

        // die gedruckten Zeilen des Baums (Tabelle COATreeView der Berichtsdaten) nach Code
        static DataRow[] Print(Books books, DateTime from, DateTime until) => Print(books, books.BalanceSheet, from, until);

        internal static DataRow[] Print(Books books, Guid report, DateTime from, DateTime until) =>
            Printed(books.Client, ReportQuery(report, from, until)).Tables["_Report_COATreeView"].Rows.Cast<DataRow>().ToArray();

        // eine Gruppe steht zweimal im Druck: als Titel und (doubledGroup) als Summe nach ihren Konten, beide mit ihrem Saldo
        internal static decimal Balance(DataRow[] rows, string code)
        {
            // die Codes sind über die Kontenbereiche eindeutig
            decimal[] balances = rows.Where(r => ((string)r["code"]).Trim() == code).Select(r => Convert.ToDecimal(r["balance"])).Distinct().ToArray();
            return Assert.Single(balances);
        }

        // Saldo eines Kontos (Soll minus Haben) aus der Datenbank: Eröffnungssaldo (bei Passiven im Haben) und die gebuchten
        // Belege bis zum Stichtag
        internal static decimal PostedBalance(TzNetClient c, int account, DateTime until)
        {
            CommandSession.Open(c);
            try
            {
                return Convert.ToDecimal(Scalar(c,
                    "SELECT (SELECT CASE WHEN [accTypeFID] = @liabilities THEN -[startingBalance] ELSE [startingBalance] END FROM [Account] WHERE [accountID] = @a) + " +
                    "ISNULL((SELECT SUM(CASE WHEN p.[isDebit] = 1 THEN p.[amount] ELSE -p.[amount] END) FROM [Posting] p " +
                    "INNER JOIN [Transaction] t ON t.[transactionID] = p.[transactionFID] " +
                    "WHERE p.[accountFID] = @a AND t.[isConfirmed] = 1 AND t.[isDeleted] = 0 AND t.[docDate] <= @until), 0)",
                    new SqlParameter("@a", account), new SqlParameter("@until", until),
                    new SqlParameter("@liabilities", (int)TzAccountTypeEnum.Liabilities)));
            }
            finally
            {
                CommandSession.Done(c);
            }
        }

        [Fact]
        public void PrintedBalanceSheetHoldsTheBalancesOfThePostingsPerAccountAndGroup()
        {
            using (Books books = CreateBooks("Bilanz AG", "BI"))
            {
                // das ganze Jahr (Salden der Tabelle Balance): Aktiven 800 + 5400, Passiven 1200 + 5000, die Passiven im Haben positiv
                DateTime yearEnd = new DateTime(2025, 12, 31);
                DataRow[] year = Print(books, new DateTime(2025, 1, 1), yearEnd);
                Assert.Equal(new[] { "A", "1000", "1020", "A", "P", "2000", "2800", "P" }, year.Select(r => ((string)r["code"]).Trim()));
                Assert.Equal(new[] { false, false, false, true, false, false, false, true }, year.Select(r => Convert.ToBoolean(r["doubledGroup"])));
                Assert.Equal(PostedBalance(books.Client, books.Cash, yearEnd), Balance(year, "1000"));
                Assert.Equal(PostedBalance(books.Client, books.Bank, yearEnd), Balance(year, "1020"));
                Assert.Equal(-PostedBalance(books.Client, books.Creditors, yearEnd), Balance(year, "2000"));
                Assert.Equal(-PostedBalance(books.Client, books.Equity, yearEnd), Balance(year, "2800"));
                Assert.Equal(800m, Balance(year, "1000"));
                Assert.Equal(5400m, Balance(year, "1020"));
                Assert.Equal(6200m, Balance(year, "A"));
                Assert.Equal(1200m, Balance(year, "2000"));
                Assert.Equal(6200m, Balance(year, "P"));
                Assert.Equal("group", (string)year[0]["typeName"]);
                Assert.Equal("account", (string)year.Single(r => ((string)r["code"]).Trim() == "1020")["typeName"]);

                // Ende Februar (Salden aus den Buchungen des Zeitraums): die Kreditoren ohne Saldo fallen weg (inclZeroAccount)
                DateTime february = new DateTime(2025, 2, 28);
                DataRow[] feb = Print(books, new DateTime(2025, 1, 1), february);
                Assert.Equal(new[] { "A", "1000", "1020", "A", "P", "2800", "P" }, feb.Select(r => ((string)r["code"]).Trim()));
                Assert.Equal(PostedBalance(books.Client, books.Bank, february), Balance(feb, "1020"));
                Assert.Equal(4200m, Balance(feb, "1020"));
                Assert.Equal(5000m, Balance(feb, "A"));
                Assert.Equal(5000m, Balance(feb, "P"));
            }
        }

        // Export der Berichtsseite des PelvaTor (015 TzReportManager.PrintReport mit isExport): der Bericht mit seinen Daten
        // über PrintFilteredReport (Bericht, Einstellungen, Filter der Eigenschaften), dann schreibt der Berichtsmanager des
        // Clients (TzReportManagerCore, List & Label-Stand-in) die Daten in die gewählte Exportdatei
        [Fact]
        public void BalanceSheetExportedLikeTheReportsPaneWritesItsBalancesToTheExportFile()
        {
            using (Books books = CreateBooks("Export AG", "EX"))
            {
                var ds = new DataSet("DS");
                DataTable report = ds.Tables.Add("Report");
                report.Columns.Add("reportID", typeof(Guid));
                report.Columns.Add("reportFilterID", typeof(int));
                report.Rows.Add(books.BalanceSheet, -1);
                DataTable settings = ds.Tables.Add("ReportSettings");
                settings.Columns.Add("saveFilter", typeof(bool));
                settings.Columns.Add("useReportDataview", typeof(bool));
                settings.Rows.Add(false, false);
                DataTable filter = ds.Tables.Add("ReportFilter");
                filter.Columns.Add("dateFrom", typeof(DateTime));
                filter.Columns.Add("dateUntil", typeof(DateTime));
                filter.Rows.Add(new DateTime(2025, 1, 1), new DateTime(2025, 12, 31));

                string file = Path.Combine(Path.GetTempPath(), "bilanz-" + Guid.NewGuid().ToString("N") + ".xml");
                try
                {
                    using (TzQuery answer = Ask(books.Client, TzCommand.PrintFilteredReport, ds))
                    {
                        Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
                        using (var manager = new TzReportManagerCore(LlLanguage.Default, null))
                        {
                            string message;
                            Assert.True(manager.Export(answer.DS, file, LlExportTarget.Xml, false, out message), message);
                        }
                    }
                    var exported = new DataSet();
                    exported.ReadXml(file);
                    DataRow[] rows = exported.Tables["_Report_COATreeView"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(800m, Balance(rows, "1000"));
                    Assert.Equal(5400m, Balance(rows, "1020"));
                    Assert.Equal(6200m, Balance(rows, "A"));
                    Assert.Equal(6200m, Balance(rows, "P"));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void ProfitAndLossShowsTheResultOfThePeriodFromTheNominalAccountsAndTheBalancesFromTheYearsStart()
        {
            using (Books books = CreateBooks("Erfolg AG", "ER"))
            {
                // Kontenbereich Erfolgsrechnung mit Ertrag (im Haben gezeigt), Aufwand und dem Ergebnis (Gewinn, sonst Verlust)
                TzNetClient c = books.Client;
                var area = new TzDataRow(TzTable.AccountArea);
                area[TzAccountAreaFilter.name].Value = "Erfolgsrechnung";
                area[TzAccountAreaFilter.balanceOrNominal].Value = false;
                using (TzQuery answer = Ask(c, TzCommand.CMD_COA_ACCOUNTAREA_SAVE, Single(area)))
                    Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
                Guid profitLoss;
                CommandSession.Open(c);
                var nominal = new Books { Coa = books.Coa, Area = Convert.ToInt32(Scalar(c, $"SELECT [accAreaID] FROM [AccountArea] WHERE [clientFID] = {books.ClientID} AND [name] = 'Erfolgsrechnung'")) };
                int revenueGroup = Group(c, nominal, "E", "Ertrag", true, null);
                int costGroup = Group(c, nominal, "K", "Aufwand", false, revenueGroup);
                Insert(c, "INSERT INTO [COATreeView] ([coaFID], [accAreaFID], [type], [code], [name], [name2], [parentID], [isCredit], " +
                    "[isInvisible], [name2usage], [pageBefore], [noAccBalance], [linesBefore]) VALUES (@coa, @area, @type, 'R', 'Gewinn', 'Verlust', @prev, 0, 0, 1, 0, 0, 0)",
                    new SqlParameter("@coa", books.Coa), new SqlParameter("@area", nominal.Area), new SqlParameter("@type", (int)TzTreeItemType.Result),
                    new SqlParameter("@prev", costGroup));
                profitLoss = Report(c, books.ClientID, TzReportType.GL_PROFIT_LOSS, "Erfolgsrechnung");
                CommandSession.Done(c);
                int revenue = NewAccount(c, "3200", "Warenerlös", TzAccountTypeEnum.Revenue, 0m, "E", true);
                int material = NewAccount(c, "4000", "Materialaufwand", TzAccountTypeEnum.Cost, 0m, "K", false);
                Post(c, new DateTime(2025, 2, 15), (books.Bank, 3000m, true), (revenue, 3000m, false));
                Post(c, new DateTime(2025, 3, 10), (material, 1200m, true), (books.Bank, 1200m, false));

                // das erste Quartal: Ertrag 3000, Aufwand 1200, Gewinn 1800
                DataRow[] quarter = Print(books, profitLoss, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31));
                Assert.Equal(3000m, Balance(quarter, "3200"));
                Assert.Equal(3000m, Balance(quarter, "E"));
                Assert.Equal(1200m, Balance(quarter, "K"));
                Assert.Equal(1800m, Balance(quarter, "R"));
                Assert.Equal("result", (string)quarter.Single(r => ((string)r["code"]).Trim() == "R")["typeName"]);
                Assert.Equal("Gewinn", ((string)quarter.Single(r => ((string)r["code"]).Trim() == "R")["name"]).Trim());

                // nur der März: die Erfolgskonten zählen den Monat (der Ertrag vom Februar fehlt, Verlust 1200), die Bilanzkonten
                // den Saldo seit Jahresbeginn (Bank 5000 - 800 + 3000 + 1200 - 1200)
                DataRow[] march = Print(books, profitLoss, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
                Assert.DoesNotContain(march, r => ((string)r["code"]).Trim() == "3200");
                Assert.Equal(1200m, Balance(march, "4000"));
                Assert.Equal(-1200m, Balance(march, "R"));
                Assert.Equal("Verlust", ((string)march.Single(r => ((string)r["code"]).Trim() == "R")["name"]).Trim());
                Assert.Equal(PostedBalance(c, books.Bank, new DateTime(2025, 3, 31)), Balance(march, "1020"));
                Assert.Equal(7200m, Balance(march, "1020"));
            }
        }

        [Fact]
        public void CounterAddsAndSubtractsItsItemsAndACounterOfItselfIsRefused()
        {
            using (Books books = CreateBooks("Zaehler AG", "ZA"))
            {
                // Zähler "Aktiven ohne Kasse" nach den Passiven: die Gruppe Aktiven dazu, die Kasse ab (CounterDetail.state)
                TzNetClient c = books.Client;
                CommandSession.Open(c);
                int passiven = Convert.ToInt32(Scalar(c, $"SELECT [coaTreeViewID] FROM [COATreeView] WHERE [coaFID] = {books.Coa} AND [code] = 'P'"));
                int aktiven = Convert.ToInt32(Scalar(c, $"SELECT [coaTreeViewID] FROM [COATreeView] WHERE [coaFID] = {books.Coa} AND [code] = 'A'"));
                int kasse = Convert.ToInt32(Scalar(c, $"SELECT [coaTreeViewID] FROM [COATreeView] WHERE [accountFID] = {books.Cash}"));
                int counter = Insert(c, "INSERT INTO [COATreeView] ([coaFID], [accAreaFID], [type], [code], [name], [name2], [parentID], [isCredit], " +
                    "[isInvisible], [name2usage], [pageBefore], [noAccBalance], [linesBefore]) VALUES (@coa, @area, @type, 'S', 'Aktiven ohne Kasse', '', @prev, 0, 0, 0, 0, 0, 0)",
                    new SqlParameter("@coa", books.Coa), new SqlParameter("@area", books.Area), new SqlParameter("@type", (int)TzTreeItemType.Counter),
                    new SqlParameter("@prev", passiven));
                Scalar(c, $"INSERT INTO [CounterDetail] ([counterFID], [coaTreeViewFID], [state]) VALUES ({counter}, {aktiven}, 1)");
                Scalar(c, $"INSERT INTO [CounterDetail] ([counterFID], [coaTreeViewFID], [state]) VALUES ({counter}, {kasse}, 0)");
                CommandSession.Done(c);

                DataRow[] year = Print(books, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31));
                Assert.Equal("counter", (string)year.Last()["typeName"]);
                Assert.Equal(6200m - 800m, Balance(year, "S"));

                // ein Zähler, der sich selbst zählt, wird abgewiesen
                CommandSession.Open(c);
                Scalar(c, $"INSERT INTO [CounterDetail] ([counterFID], [coaTreeViewFID], [state]) VALUES ({counter}, {counter}, 1)");
                CommandSession.Done(c);
                using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_EXPORT_FILE,
                    ReportQuery(books.BalanceSheet, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31))))
                    Assert.True(answer.Result == TzCommandError.cmCOACounterReferensed, ErrorText(answer));
            }
        }

        [Fact]
        public void BalanceSheetOfAClientWithoutMasterChartOfAccountsIsRefused()
        {
            using (Books books = OpenClient("Ohne Kontenplan AG", "OK", false))
            using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE,
                ReportQuery(books.BalanceSheet, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31))))
                // CreateFilter findet keinen aktiven Kontenplan
                Assert.Equal(TzCommandError.cmNotFound, answer.Result);
        }

        internal static string ErrorText(TzQuery answer) =>
            answer.Result + " " + string.Join(" | ", answer.DS.Tables.Cast<DataTable>().Where(t => t.TableName.IndexOf("rror", StringComparison.Ordinal) >= 0)
                .SelectMany(t => t.Rows.Cast<DataRow>()).Select(r => string.Join("; ", r.ItemArray)));
    }
}
