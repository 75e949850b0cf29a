using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Die MWST-Kontrolle (GL_VAT_CONTROL, TzVATControlReport): je MWST-Code und Konto die gebuchten Umsätze und Steuern der
    /// Periode neben der aus dem Umsatz gerechneten Steuer und der Differenz, mit den Buchungen als Detail. Druck über den
    /// Befehl des Clients (CMD_REPORT_EXPORT_FILE, der List &amp; Label-Stand-in schreibt die Berichtsdaten als XML),
    /// in-process auf einem TzNetClient des im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class VatControlReportTests
    {
        readonly TzServerFixture fixture;
        public VatControlReportTests(TzServerFixture fixture) { this.fixture = fixture; }

        sealed class Books : IDisposable
        {
            public TzNetClient Client;
            public void Dispose() => Client.Close();
            public int ClientID, FiscalYear, Sales, Input, Revenue, Material;
            public Guid Report;
        }

        // Mandant mit Geschäftsjahr 2025, Leitwährung CHF, den Codes USt und VSt zu 8.1 %, dem Bericht und den Buchungen des
        // ersten Quartals (eine mit falsch gerechneter Steuer) und einer danach
        Books CreateBooks(string name, string code)
        {
            var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
            LoginTopUser(books.Client);

            books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));

            // die Daten schreibt der Test in einer eigenen Sitzung des Mandanten; ihr Ende bestätigt sie für die Befehle
            CommandSession.Open(books.Client);
            TzNetClient c = books.Client;
            int cl = books.ClientID;
            books.FiscalYear = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
            int period = Convert.ToInt32(Scalar(c, $"SELECT [vatPeriodID] FROM [VATPeriod] WHERE [clientFID] = {cl}"));
            books.Sales = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl}, 'USt', 'Umsatzsteuer', 0)");
            books.Input = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl}, 'VSt', 'Vorsteuer', 0)");
            Scalar(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({books.Sales}, {period}, 0, 8.1, 100)");
            Scalar(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({books.Input}, {period}, 1, 8.1, 100)");
            int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
            Scalar(c, $"UPDATE [IsDefault] SET [defCurrencyFID] = {chf} WHERE [clientFID] = {cl}");
            int coa = Insert(c, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({cl}, 'KMU', 1)");
            books.Revenue = Account(c, coa, chf, "3200", "Warenerlös");
            books.Material = Account(c, coa, chf, "4000", "Materialaufwand");
            books.Report = Report(c, cl, TzReportType.GL_VAT_CONTROL, "MWST-Kontrolle");

            Post(c, books, 1, new DateTime(2025, 2, 10), books.Revenue, books.Sales, 1000m, 81m, false);
            Post(c, books, 2, new DateTime(2025, 3, 5), books.Revenue, books.Sales, 500m, 40.5m, false);
            // Steuer von Hand falsch erfasst: 9.00 statt 8.10
            Post(c, books, 3, new DateTime(2025, 3, 12), books.Revenue, books.Sales, 100m, 9m, false);
            Post(c, books, 4, new DateTime(2025, 3, 20), books.Material, books.Input, 200m, 16.2m, true);
            // nach dem Quartal: zählt nicht
            Post(c, books, 5, new DateTime(2025, 4, 1), books.Revenue, books.Sales, 900m, 72.9m, false);
            CommandSession.Done(books.Client);
            return books;
        }

        // Konto und Bericht wie im Test des MWST-Berichts (Jobs.VatReportTests)
        static int Account(TzNetClient c, int coa, int currency, string code, string name) =>
            Jobs.VatReportTests.Account(c, coa, currency, code, name);

        static Guid Report(TzNetClient c, int client, TzReportType type, string name) =>
            Jobs.VatReportTests.Report(c, client, type, name);

        static void Post(TzNetClient c, Books books, int docNum, DateTime date, int account, int vat, decimal net, decimal tax, bool isDebit)
        {
            Guid transaction = Guid.NewGuid();
            Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
                "VALUES (@t, @fy, @num, @date, 1, 0)",
                new SqlParameter("@t", transaction), new SqlParameter("@fy", books.FiscalYear), new SqlParameter("@num", docNum),
                new SqlParameter("@date", date));
            Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [vatFID], [postingTypeFID], [amount], [fcAmount], " +
                "[exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [isDebit], [isInclusive], [isInvisible], [postingIndex]) " +
                "VALUES (@p, @t, @acc, @vat, @type, @net, @net, 1, @tax, @tax, 8.1, 100, @text, @debit, 0, 0, 0)",
                new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@acc", account),
                new SqlParameter("@vat", vat), new SqlParameter("@net", net), new SqlParameter("@tax", tax), new SqlParameter("@debit", isDebit),
                new SqlParameter("@text", "Beleg " + docNum), new SqlParameter("@type", (int)TzPostingType.Compound));
        }

        // Druck wie 024 TzClientManager.PrintReport mit dem Filter der MWST-Kontrolle (030 TzReportFilter_VAT_Control)
        static DataSet Print(Books books, DateTime from, DateTime until, bool withDetails) =>
            BalanceSheetReportTests.Printed(books.Client, BalanceSheetReportTests.ReportQuery(books.Report,
                new TzReportFilter_VAT_Control(-1, string.Empty) { DateFrom = from, DateUntil = until, WithDetails = withDetails }.GetReportFilter()));

        [Fact]
        public void VatControlSumsThePostingsOfThePeriodPerCodeAndAccountAndShowsTheMiscalculatedTax()
        {
            using (Books books = CreateBooks("Mwst Kontrolle AG", "MK"))
            {
                DataSet printed = Print(books, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31), true);
                DataRow[] rows = printed.Tables["_Report_VATControl"].Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { "USt", "VSt" }, rows.Select(r => (string)r["vatCode"]));

                // Umsatz 1000 + 500 + 100, gebuchte Steuer 81 + 40.50 + 9; gerechnet 8.1 % von 1600 = 129.60
                DataRow sales = rows[0];
                Assert.Equal("3200", ((string)sales["accountCode"]).Trim());
                Assert.Equal(1600m, (decimal)sales["amount"]);
                Assert.Equal(130.5m, (decimal)sales["vatAmount"]);
                Assert.Equal(129.6m, (decimal)sales["vatCalculatedAmount"]);
                Assert.Equal(-0.9m, (decimal)sales["difference"]);
                Assert.False((bool)sales["isInputTax"]);
                Assert.Equal("CHF", (string)sales["currencyCode"]);

                // Vorsteuer auf 200: richtig gerechnet
                DataRow input = rows[1];
                Assert.Equal("4000", ((string)input["accountCode"]).Trim());
                Assert.Equal(200m, (decimal)input["amount"]);
                Assert.Equal(16.2m, (decimal)input["vatAmount"]);
                Assert.Equal(0m, (decimal)input["difference"]);
                Assert.True((bool)input["isInputTax"]);

                // die Buchungen der Periode als Detail, je mit Beleg, gebuchter und gerechneter Steuer, über vatRel/accountRel verknüpft
                DataRow[] details = printed.Tables["_Report_Posting"].Rows.Cast<DataRow>().ToArray();
                Assert.Equal(4, details.Length);
                DataRow wrong = details.Single(r => Convert.ToInt32(r["docNum"]) == 3);
                Assert.Equal(9m, Convert.ToDecimal(wrong["vatAmount"]));
                Assert.Equal(8.1m, Convert.ToDecimal(wrong["vatAmountCalculated"]));
                Assert.Equal(new DateTime(2025, 3, 12), Convert.ToDateTime(wrong["docDate"]));
                Assert.Equal(Convert.ToInt32(sales["accountRel"]), Convert.ToInt32(wrong["accountRel"]));
                Assert.Equal(Convert.ToInt32(sales["vatRel"]), Convert.ToInt32(wrong["vatRel"]));
            }
        }

        static string ErrorText(TzQuery answer) =>
            answer.Result + " " + string.Join(" | ", answer.DS.Tables.Cast<DataTable>().Where(t => t.TableName.IndexOf("rror", StringComparison.Ordinal) >= 0)
                .SelectMany(t => t.Rows.Cast<DataRow>()).Select(r => string.Join("; ", r.ItemArray)));
    }
}
