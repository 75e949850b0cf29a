using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using JalraRex.Core;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.BankAccounts;
using Obbenix.Core.Application.Commands.CamtReports.Synchronize;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using Obbenix.Core.Common.Infrastructure;
using Obbenix.Tests.Ebics;
using IxtaVik.Encryption;
using LanviRa;
using Obbenix.Core.Application.Queries.CamtReports.List;
using Obbenix.Core.Application.Services.Accounting.Balance;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Invoices;
using Obbenix.Core.Application.Services.PaymentService;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Infrastructure.Extensions;
using Obbenix.Core.Infrastructure.Providers;
using Obbenix.Tests.Core;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Obbenix.Core im Server: CMD_SEND_MEDIATOR_COMMAND/QUERY über JalraRex.Action.Mediator, im Scope der Dienste mit der
    /// Verbindung und Transaktion der Sitzung (ObbenixContextAccessor), gegen die Firmendatenbank des Servers.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class MediatorCommandTests : IClassFixture<EbicsBankStandIn>
    {
        const string Iban = "CH9300762011623852957";
        readonly TzServerFixture fixture;
        readonly EbicsBankStandIn bank;
        static readonly object setup = new object();
        static bool bankCreated;

        public MediatorCommandTests(TzServerFixture fixture, EbicsBankStandIn bank)
        {
            this.fixture = fixture;
            this.bank = bank;
            lock (setup)
            {
                TzServer.CoreServices = Services();
                if (!bankCreated)
                {
                    CreateBankAccount();
                    bankCreated = true;
                }
            }
        }

        // Die Registrierungen von Startup, soweit gebaut (CoreServices), mit den EF-Repositories und der Sitzung; die Regel,
        // die zu offenen Rechnungen Zahlungen anlegt (CreatePaymentRule), findet die Rechnungen in der Datenbank (InvoicesProvider);
        // das Anlegen der Zahlung selbst wartet (NoPayments)
        static IServiceProvider Services() => CoreServices.CreateProvider(services =>
        {
            services.AddTransient<ICreatePaymentRule, CreatePaymentRule>();
            services.AddTransient<IInvoiceFinder, InvoiceFinder>();
            services.AddTransient<IReferenceNumberParser, ReferenceNumberParser>();
            services.AddTransient<IInvoicesProvider, InvoicesProvider>();
            services.AddSingleton<IInvoiceReadOnlyRepository>(new NoPayments());
            services.AddSingleton<IPaymentService>(new NoPayments());
            services.AddTransient<ITargetStatementSource, DbStatementSource>();
            services.AddScoped<IBalanceProvider, BalanceProvider>();
            services.AddTransient<IPostingsProvider, PostingsProvider>();
            services.AddEntityFrameworkRepositories();
            services.AddTransient<IBankAccountsProvider, BankAccountsProvider>();
            services.AddTransient<IMasterStringEncryptor, MasterStringEncryptor>();
            services.AddTransient<IReportRetreiver, ReportRetreiver>();
            services.AddTransient<ISynchronizeUseCase, SynchronizeUseCase>();
            services.AddTransient<IReportListQuery, ReportListQuery>();
            services.AddScoped<INetClientProvider, NetClientProvider>();
            services.AddScoped<ObbenixContextAccessor>();
            services.AddScoped<IDbContextAccessor>(sp => sp.GetRequiredService<ObbenixContextAccessor>());
            services.AddScoped<IClientContextAccessor>(sp => sp.GetRequiredService<ObbenixContextAccessor>());
        });

        // Zahlung zu einer Rechnung anlegen (CreatePaymentRule.Process, automatische Verarbeitung): wartet auf die Rechnung als
        // Domänenobjekt (009 InvoiceRepository: Sicht InvoicePosKpi eines anderen Schemas) und OnPayment (PaymentRepository);
        // der Abgleich (CanProcess) braucht beides nicht
        sealed class NoPayments : IInvoiceReadOnlyRepository, IPaymentService
        {
            public System.Threading.Tasks.Task<Obbenix.Core.Domain.Invoices.Invoice> Get(Guid invoiceId, System.Threading.CancellationToken cancellationToken) =>
                throw new NotSupportedException();
            public System.Threading.Tasks.Task<Obbenix.Core.Domain.Payments.Payment> PayInvoices(Obbenix.Core.Domain.Shared.ValueObjects.PersonRole personRole, DateTime date,
                string IBAN, string accountNum, bool isConfirmed, Obbenix.Core.Domain.Payments.PaymentDetail[] details, System.Threading.CancellationToken cancellationToken) =>
                throw new NotSupportedException();
        }

        // Bankkonto des Mandanten auf Konto 1020 in CHF, der Leitwährung
        void CreateBankAccount()
        {
            using (SqlConnection c = fixture.OpenDatabase())
            {
                int Insert(string sql) => Convert.ToInt32(SqlStandInFixture.Exec(c, sql + "; SELECT SCOPE_IDENTITY()"));
                int client = Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT [clientID] FROM [Client]"));
                int chf = Insert($"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, 'CHF', 'Franken', 1, 1)");
                // die Einstellungen des Abgleichs (CreatePaymentRule) liest EF mit der ganzen Zeile des Mandanten, isInvoiceAuthorized
                // als bool; das Anlegen des Mandanten schreibt die Spalte nicht (NULL; 014 Obbenix.sql: bit NULL)
                SqlStandInFixture.Exec(c, $"UPDATE [Client] SET [isInvoiceAuthorized] = 0 WHERE [clientID] = {client}");
                SqlStandInFixture.Exec(c, $"UPDATE [IsDefault] SET [defCurrencyFID] = {chf} WHERE [clientFID] = {client}");
                int coa = Insert($"INSERT INTO [Coa] ([clientFID], [name], [isMaster]) VALUES ({client}, 'KMU', 1)");
                // jeder Knoten gehört zu einem Kontobereich (die Clients lesen ihn zu jedem Knoten, 024 LoadCOATreeCore)
                int area = Insert($"INSERT INTO [AccountArea] ([clientFID], [name], [balanceOrNominal]) VALUES ({client}, 'Bank', 1)");
                int node = Insert($"INSERT INTO [CoaTreeView] ([coaFID], [accAreaFID], [code], [name], [type]) VALUES ({coa}, {area}, '1020', 'Bank', 1)");
                int account = Insert($"INSERT INTO [Account] ([accTypeFID], [currencyFID], [coaTreeViewFID], [startingBalance], [startingBalanceFC]) VALUES (1, {chf}, {node}, 0, 0)");
                SqlStandInFixture.Exec(c, "INSERT INTO [BankAccount] ([clientFID], [accountFID], [bankFID], [bankConnectionSettingsFID], [bankAccountTypeFID], [accountNum], [name], [iban], [altIban]) " +
                    $"VALUES ({client}, {account}, 0, 0, 1, '', 'PostFinance', '{Iban}', '')");
                int fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {client}"));
                SqlStandInFixture.Exec(c, "INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                    $"VALUES ({fiscalYear}, {account}, 0, 0, 0, 0, 0, 0, 0, 0)");
                // gebucht: Zahlungseingang von 250 am 5.5.2026, Bank an Erlös 3200 (die Gutschrift des Auszugs ist die Sollbuchung
                // auf dem Bankkonto)
                int revenueNode = Insert($"INSERT INTO [CoaTreeView] ([coaFID], [accAreaFID], [code], [name], [type]) VALUES ({coa}, {area}, '3200', 'Erlös', 1)");
                int revenue = Insert($"INSERT INTO [Account] ([accTypeFID], [currencyFID], [coaTreeViewFID], [startingBalance], [startingBalanceFC]) VALUES (4, {chf}, {revenueNode}, 0, 0)");
                // wie jedes Konto mit seiner Saldozeile im Geschäftsjahr (die Saldenrechnung des Servers setzt sie voraus)
                SqlStandInFixture.Exec(c, "INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                    $"VALUES ({fiscalYear}, {revenue}, 0, 0, 0, 0, 0, 0, 0, 0)");
                Guid transaction = Guid.NewGuid();
                SqlStandInFixture.Exec(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [userFID], [creatorFID], [docNum], [docType], [docDate], [modifyDate], [creationDate], [isConfirmed], [isDeleted], [barCode], [hasDocument]) " +
                    $"VALUES (@t, {fiscalYear}, 1, 1, 1, 17, '', @d, @d, @d, 1, 0, '', 0)", null,
                    new SqlParameter("@t", transaction), new SqlParameter("@d", new DateTime(2026, 5, 5)));
                int index = 0;
                foreach (var (acc, contra, debit) in new[] { (account, revenue, true), (revenue, account, false) })
                    SqlStandInFixture.Exec(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [contraAccountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [freeCode], [isDebit], [isInclusive], [isInvisible], [postingIndex]) " +
                        $"VALUES (@p, @t, {acc}, {contra}, 1, 250, 250, 1, 0, 0, 0, 0, 'Zahlung Muster', '', {(debit ? 1 : 0)}, 0, 0, {index++})", null,
                        new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction));
            }
        }

        static string Camt053(string iban, string reference, decimal amount) => Camt053(iban, 3, (reference, 5, amount));

        static string Camt053(string iban, int month, params (string reference, int day, decimal amount)[] entries) =>
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt>" +
            $"<GrpHdr><MsgId>STMT-2026-{month:00}</MsgId><CreDtTm>2026-{month + 1:00}-01T06:00:00</CreDtTm></GrpHdr><Stmt><Id>STMT-{month}</Id><CreDtTm>2026-{month + 1:00}-01T06:00:00</CreDtTm>" +
            $"<Acct><Id><IBAN>{iban}</IBAN></Id></Acct>" +
            $"<Bal><Tp><CdOrPrtry><Cd>OPBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">0.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-{month:00}-01</Dt></Dt></Bal>" +
            "<Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">" + Amount(entries.Sum(e => e.amount)) +
            $"</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-{month:00}-{DateTime.DaysInMonth(2026, month)}</Dt></Dt></Bal>" +
            string.Concat(entries.Select(e =>
                "<Ntry><Amt Ccy=\"CHF\">" + Amount(e.amount) + "</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts>" +
                $"<BookgDt><Dt>2026-{month:00}-{e.day:00}</Dt></BookgDt><ValDt><Dt>2026-{month:00}-{e.day:00}</Dt></ValDt><AcctSvcrRef>{e.reference}</AcctSvcrRef></Ntry>")) +
            "</Stmt></BkToCstmrStmt></Document>";

        static string Amount(decimal amount) => amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

        static DataSet Message(string type, object body)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Message");
            t.Columns.Add("messageType", typeof(string));
            t.Columns.Add("messageBody", typeof(string));
            t.Rows.Add(type, JObject.FromObject(body).ToString());
            return ds;
        }

        /// <summary>Sitzung als TopUser mit gewähltem Mandanten; meldet sich am Ende ab (andere Tests melden TopUser an)</summary>
        sealed class Sitzung : IDisposable
        {
            public readonly Connection Connection;
            public Sitzung(Connection connection) { Connection = connection; }
            public TzQuery Ask(TzCommand cmd, DataSet ds = null) => Connection.Ask(cmd, ds);
            public void Dispose()
            {
                using (Connection)
                using (Connection.Ask(TzCommand.CMD_GLOBAL_LOGOUT)) { }
            }
        }

        // angemeldet als TopUser, Mandant gewählt (wie 024 SetGlobalClientQuery)
        Sitzung Session()
        {
            var c = new Sitzung(fixture.Connect());
            using (TzQuery answer = c.Connection.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid;
            using (SqlConnection db = fixture.OpenDatabase())
                clientGuid = (Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]");
            var ds = new DataSet("DS");
            ds.Tables.Add("Current").Columns.Add("currClientGUID", typeof(Guid));
            ds.Tables["Current"].Rows.Add(clientGuid);
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
                Assert.Equal(TzCommandError.OK, answer.Result);
            return c;
        }

        static string Result(TzQuery answer)
        {
            Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
            return (string)answer.DS.Tables["Result"].Rows[0]["resultBody"];
        }

        [Fact]
        public void ClientProxySendsCoreMessagesAndReadsTheirTypedAnswers()
        {
            // wie der Client (015 CamtReportRepository, StandingOrderService): Befehl und Anfrage über ObbenixProxyClient
            string camt = Camt053(Iban, "PXY-1", 42m);
            Guid clientGuid;
            using (SqlConnection db = fixture.OpenDatabase())
                clientGuid = (Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]");
            using (var manager = new PelvaTor.TzClientManager(true, false))
            {
                manager.Settings.IsReadOnly = true;
                manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                manager.LoginName = "TopUser";
                manager.Password = string.Empty;
                string message;
                Assert.True(manager.Connect(out message), message);
                Assert.True(manager.Login(out message), message);
                Assert.Equal(TzCommandError.OK, manager.LoadClients());
                Assert.Equal(TzCommandError.OK, manager.SetGlobalClient(manager.Clients.Single(c => c.GUID == clientGuid)));

                var proxy = new PelvaTor.ObbenixProxyClient(manager);
                int[] ids = proxy.Send(clientGuid, new Obbenix.Core.Messages.CamtReports.CreateCommand { Content = new[] { camt } }).Result;
                int id = Assert.Single(ids);

                var list = proxy.Send(clientGuid, new Obbenix.Core.Messages.CamtReports.ListQuery
                    { IBAN = Iban, DateFrom = new DateTime(2026, 3, 1), DateUntil = new DateTime(2026, 3, 31), OnlyUnprocessed = false }).Result;
                Obbenix.Core.Common.DTO.CamtReports.Report report = Assert.Single(list.Reports, r => r.camtReportId == id);
                Assert.Equal(camt, report.Content);

                // die Abgleichsliste mit den Fehlern in ihren Typen (CompareError[], wie der Abgleich des Clients sie liest), für die
                // Vorgabe der Seite "Kontoauszüge" (TzReconciliationNavPane)
                var statements = proxy.Send(clientGuid, new Obbenix.Core.Messages.CamtReports.ReconciliationListQuery
                    { IBAN = Iban, DateFrom = new DateTime(2026, 3, 1), DateUntil = new DateTime(2026, 3, 31), Type = (int)global::IxtaVik.ReconciliationTypeEnum.TvDtaOut }).Result;
                var entry = statements.SelectMany(st => st.TransactionCompareResults).Single(t => t.Source.Id == "PXY-1");
                Assert.IsType<Obbenix.Core.Common.Reconciliation.Unrecognized>(Assert.Single(entry.Errors));

                // ohne gewählten Mandanten schickt der Proxy nichts
                var ex = Assert.ThrowsAny<Exception>(() => proxy.Send(Guid.Empty, new Obbenix.Core.Messages.CamtReports.ListQuery()).Wait());
                Assert.IsType<ObbenixException>(ex is AggregateException agg ? agg.InnerException : ex);

                manager.Logout();
            }
        }

        [Fact]
        public void Camt053ImportedThroughTheCoreCommandIsStoredInTheClientsDatabase()
        {
            string camt = Camt053(Iban, "MED-1", 250m);
            using (Sitzung c = Session())
            {
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                    Message("Obbenix.Core.Messages.CamtReports.CreateCommand", new { Content = new[] { camt }, AutoResolve = false })))
                    id = JArray.Parse(Result(answer)).Single().Value<int>();

                // in der Datenbank: Auszug des Mandanten mit Zeitraum und Konto, Inhalt unter seinem Hash in Files
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand($"SELECT r.[ClientId], r.[IBAN], r.[dateFrom], r.[dateUntil], f.[content] FROM [CamtReport] r JOIN [Files] f ON f.[id] = r.[FileId] WHERE r.[camtReportID] = {id}", db))
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(Convert.ToInt32(SqlStandInFixture.Exec(fixture.OpenDatabase(), "SELECT [clientID] FROM [Client]")), r.GetInt32(0));
                    Assert.Equal(Iban, r.GetString(1));
                    Assert.Equal(new DateTime(2026, 3, 1), r.GetDateTime(2));
                    Assert.Equal(new DateTime(2026, 3, 31), r.GetDateTime(3));
                    Assert.Equal(camt, System.Text.Encoding.UTF8.GetString((byte[])r[4]));
                }

                // die Liste der Auszüge (CMD_SEND_MEDIATOR_QUERY) bringt ihn mit seinem Inhalt zurück
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY,
                    Message("Obbenix.Core.Messages.CamtReports.ListQuery", new { IBAN = Iban, DateFrom = new DateTime(2026, 3, 1), DateUntil = new DateTime(2026, 3, 31) })))
                {
                    JToken report = JObject.Parse(Result(answer))["Reports"].Single(t => (int)t["camtReportId"] == id);
                    Assert.Equal(camt, (string)report["Content"]);
                }
            }
        }

        [Fact]
        public void ImportedStatementIsReconciledAgainstThePostingsOfTheBankAccount()
        {
            // Mai: 250 am 5.5. ist gebucht, 80 am 12.5. nicht
            string camt = Camt053(Iban, 5, ("MED-5A", 5, 250m), ("MED-5B", 12, 80m));
            using (Sitzung c = Session())
            {
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                    Message("Obbenix.Core.Messages.CamtReports.CreateCommand", new { Content = new[] { camt } })))
                    Assert.Single(JArray.Parse(Result(answer)));

                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY,
                    Message("Obbenix.Core.Messages.CamtReports.ReconciliationListQuery", new { IBAN = Iban, DateFrom = new DateTime(2026, 5, 1), DateUntil = new DateTime(2026, 5, 31) })))
                {
                    JToken statement = JArray.Parse(Result(answer)).Single();
                    var transactions = statement["TransactionCompareResults"].ToDictionary(t => (string)t["Source"]["Id"]);
                    Assert.Equal(new[] { "MED-5A", "MED-5B" }, transactions.Keys.OrderBy(k => k));
                    // gefunden: die Buchung vom 5.5. über 250 auf Konto 1020
                    JToken booked = transactions["MED-5A"];
                    Assert.Equal(JTokenType.Object, booked["Target"].Type);
                    Assert.Equal(250m, (decimal)booked["Target"]["Postings"][0]["Amount"]);
                    Assert.Empty(booked["Errors"]);
                    // nicht gebucht
                    Assert.Equal(JTokenType.Null, transactions["MED-5B"]["Target"]?.Type ?? JTokenType.Null);
                    Assert.NotEmpty(transactions["MED-5B"]["Errors"]);
                }
            }
        }

        // offene Kreditorenrechnung des Lieferanten auf seinen QR-Zahlungsweg (Konto in CHF), wie der Server sie schreibt (die
        // Demo-Lizenz sperrt das Schreiben der Rechnungen: SQL über die Datenbank); bezahlt: Buchungen eines anderen Belegs
        static Guid OpenInvoice(SqlConnection db, int party, int payMethod, int invoiceNum, decimal amount, string reference, decimal paid)
        {
            int client = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client]"));
            int fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {client}"));
            int account = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [accountFID] FROM [PayMethod] WHERE [payMethodID] = {payMethod}"));
            Guid invoice = Guid.NewGuid();
            SqlStandInFixture.Exec(db, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [payMethodFID], [payTermFID], [invoiceNum], [invoiceDate], " +
                "[dueDate], [totalAmount], [totalAmountFC], [exchangeRate], [payslipCode], [isDeleted]) " +
                $"VALUES (@i, {client}, {party}, 3, {payMethod}, -1, {invoiceNum}, '2026-06-01', '2026-06-30', @a, @a, 1, @r, 0)", null,
                new SqlParameter("@i", invoice), new SqlParameter("@a", amount), new SqlParameter("@r", reference));
            foreach (var (transaction, amountOf) in new[] { (invoice, 0m), (Guid.NewGuid(), paid) })
            {
                if (transaction != invoice && paid == 0m)
                    continue;
                SqlStandInFixture.Exec(db, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [userFID], [creatorFID], [docNum], [docType], [docDate], [modifyDate], [creationDate], [isConfirmed], [isDeleted], [barCode], [hasDocument]) " +
                    $"VALUES (@t, {fiscalYear}, 1, 1, 1, {invoiceNum}, '', '2026-06-01', '2026-06-01', '2026-06-01', 1, 0, '', 0)", null, new SqlParameter("@t", transaction));
                if (transaction != invoice)
                    SqlStandInFixture.Exec(db, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [contraAccountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [freeCode], [isDebit], [isInclusive], [isInvisible], [postingIndex]) " +
                        $"VALUES (@p, @t, @i, {account}, -1, {(int)TzPostingType.Payment}, @a, @a, 1, 0, 0, 0, 0, 'Anzahlung', '', 1, 0, 0, 0)", null,
                        new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@i", invoice), new SqlParameter("@a", amountOf));
            }
            return invoice;
        }

        // camt.053 mit Belastungen an Lieferanten, je mit der Referenz der Zahlung (TxDtls/RmtInf)
        static string Camt053Debits(string iban, int month, params (string bankReference, string reference, int day, decimal amount)[] entries) =>
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt>" +
            $"<GrpHdr><MsgId>STMT-2026-{month:00}</MsgId><CreDtTm>2026-{month + 1:00}-01T06:00:00</CreDtTm></GrpHdr><Stmt><Id>STMT-{month}</Id><CreDtTm>2026-{month + 1:00}-01T06:00:00</CreDtTm>" +
            $"<Acct><Id><IBAN>{iban}</IBAN></Id></Acct>" +
            "<Bal><Tp><CdOrPrtry><Cd>OPBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">" + Amount(entries.Sum(e => e.amount)) + $"</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-{month:00}-01</Dt></Dt></Bal>" +
            $"<Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">0.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-{month:00}-{DateTime.DaysInMonth(2026, month)}</Dt></Dt></Bal>" +
            string.Concat(entries.Select(e =>
                "<Ntry><Amt Ccy=\"CHF\">" + Amount(e.amount) + "</Amt><CdtDbtInd>DBIT</CdtDbtInd><Sts>BOOK</Sts>" +
                $"<BookgDt><Dt>2026-{month:00}-{e.day:00}</Dt></BookgDt><ValDt><Dt>2026-{month:00}-{e.day:00}</Dt></ValDt><AcctSvcrRef>{e.bankReference}</AcctSvcrRef>" +
                "<BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>ICDT</Cd><SubFmlyCd>AUTT</SubFmlyCd></Fmly></Domn></BkTxCd><NtryDtls><TxDtls>" +
                "<Amt Ccy=\"CHF\">" + Amount(e.amount) + "</Amt><CdtDbtInd>DBIT</CdtDbtInd><RltdPties><Cdtr><Nm>Muster Holz AG</Nm></Cdtr></RltdPties>" +
                $"<RmtInf><Strd><CdtrRefInf><Ref>{e.reference}</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls></Ntry>")) +
            "</Stmt></BkToCstmrStmt></Document>";

        [Fact]
        public void ImportedStatementIsReconciledAgainstTheOpenInvoicesOfTheSupplier()
        {
            const string paidInFull = "210000000003139471430009017", restAfterDeposit = "210000000003139471430009020", unknown = "210000000003139471430009033",
                partly = "210000000003139471430009046";
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int client = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client]"));
                // Kreditorenkonto in der Währung des Bankkontos
                int currency = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [a].[currencyFID] FROM [Account] [a] JOIN [BankAccount] [b] ON [b].[accountFID] = [a].[accountID] WHERE [b].[iban] = @i",
                    null, new SqlParameter("@i", Iban)));
                int account = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [Account] ([accTypeFID], [currencyFID], [startingBalance], [startingBalanceFC]) " +
                    $"VALUES (2, {currency}, 0, 0); SELECT SCOPE_IDENTITY()"));
                int party = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [normalName]) " +
                    $"VALUES ({client}, 4100, 'Muster', 'Muster Holz AG', 'MUSTERHOLZAG'); SELECT SCOPE_IDENTITY()"));
                int payMethod = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
                    $"VALUES ({party}, {(int)TzPaymentType.QR}, {account}, 3, 'CH44 3199 9123 0008 8901 2', 'Muster Holz AG'); SELECT SCOPE_IDENTITY()"));
                OpenInvoice(db, party, payMethod, 901, 1081m, paidInFull, 0m);
                OpenInvoice(db, party, payMethod, 902, 600m, restAfterDeposit, 200m);
                OpenInvoice(db, party, payMethod, 903, 800m, partly, 0m);
            }
            // Juni: bezahlt 1081 (ganze Rechnung), 400 (Rest nach der Anzahlung von 200), 300 auf eine Referenz ohne Rechnung,
            // 500 an eine Rechnung über 800
            string camt = Camt053Debits(Iban, 6, ("MED-6A", paidInFull, 10, 1081m), ("MED-6B", restAfterDeposit, 12, 400m), ("MED-6C", unknown, 15, 300m),
                ("MED-6D", partly, 18, 500m));
            using (Sitzung c = Session())
            {
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                    Message("Obbenix.Core.Messages.CamtReports.CreateCommand", new { Content = new[] { camt }, AutoResolve = false })))
                    Assert.Single(JArray.Parse(Result(answer)));

                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY,
                    Message("Obbenix.Core.Messages.CamtReports.ReconciliationListQuery", new { IBAN = Iban, DateFrom = new DateTime(2026, 6, 1), DateUntil = new DateTime(2026, 6, 30) })))
                {
                    JToken statement = JArray.Parse(Result(answer)).Single();
                    var transactions = statement["TransactionCompareResults"].ToDictionary(t => (string)t["Source"]["Id"]);
                    Assert.Equal(new[] { "MED-6A", "MED-6B", "MED-6C", "MED-6D" }, transactions.Keys.OrderBy(k => k));
                    // ungebucht, aber zu einer offenen Rechnung: die Zahlung kann angelegt werden (PaymentNotCreated, automatisch
                    // lösbar); ohne Rechnung bleibt die Zahlung unerkannt (Unrecognized)
                    foreach (string id in new[] { "MED-6A", "MED-6B", "MED-6D" })
                        Assert.True((bool)transactions[id]["Errors"].Single()["AutoResolvable"], id);
                    Assert.False((bool)transactions["MED-6C"]["Errors"].Single()["AutoResolvable"]);
                    // der ganze Betrag bzw. der Rest nach der Anzahlung: die Buchung ohne Zahlungsfehler; 500 an 800: Teilzahlung
                    Assert.Single(transactions["MED-6A"]["PostingCompareResults"].Single()["Errors"]);
                    Assert.Single(transactions["MED-6B"]["PostingCompareResults"].Single()["Errors"]);
                    Assert.Equal(2, transactions["MED-6D"]["PostingCompareResults"].Single()["Errors"].Count());
                }
            }
        }

        // Lieferant mit QR-Zahlungsweg auf ein Kreditorenkonto in CHF (wie oben)
        static int SupplierPayMethod(SqlConnection db, int partyNum, string name)
        {
            int client = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client]"));
            int currency = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [a].[currencyFID] FROM [Account] [a] JOIN [BankAccount] [b] ON [b].[accountFID] = [a].[accountID] WHERE [b].[iban] = @i",
                null, new SqlParameter("@i", Iban)));
            // im Kontenplan des Mandanten und mit Saldozeile (die Buchung der Zahlung prüft beides)
            int node = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [CoaTreeView] ([coaFID], [accAreaFID], [code], [name], [type]) " +
                $"SELECT [coaID], (SELECT MIN([accAreaID]) FROM [AccountArea] WHERE [clientFID] = {client}), '{2000 + partyNum % 100}', '{name}', 1 FROM [Coa] WHERE [clientFID] = {client}; SELECT SCOPE_IDENTITY()"));
            int account = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Account] ([accTypeFID], [currencyFID], [coaTreeViewFID], [startingBalance], [startingBalanceFC]) VALUES (2, {currency}, {node}, 0, 0); SELECT SCOPE_IDENTITY()"));
            SqlStandInFixture.Exec(db, "INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                $"SELECT [fiscalYearID], {account}, 0, 0, 0, 0, 0, 0, 0, 0 FROM [FiscalYear] WHERE [clientFID] = {client}");
            int party = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name], [normalName]) " +
                $"VALUES ({client}, {partyNum}, '{name}', '{name}', '{name.Replace(" ", "").ToUpperInvariant()}'); SELECT SCOPE_IDENTITY()"));
            return Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
                $"VALUES ({party}, {(int)TzPaymentType.QR}, {account}, 3, 'CH44 3199 9123 0008 8901 2', '{name}'); SELECT SCOPE_IDENTITY()"));
        }

        [Fact]
        public void Camt053ImportedWithTheServersServicesPaysTheOpenInvoice()
        {
            // die Registrierungen des Servers selbst (TzServer.CreateCoreServices, wie FenvaVik sie setzt)
            TzServer.CoreServices = TzServer.CreateCoreServices();
            const string reference = "210000000003139471430009059";
            Guid invoice;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int payMethod = SupplierPayMethod(db, 4107, "Tanne Holz AG");
                invoice = OpenInvoice(db, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [partyFID] FROM [PayMethod] WHERE [payMethodID] = {payMethod}")), payMethod, 907, 700m, reference, 0m);
            }
            using (Sitzung c = Session())
            {
                // mit automatischer Verarbeitung: die Regel legt zur Rechnung die Zahlung an (PaymentService, PaymentRepository)
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                    Message("Obbenix.Core.Messages.CamtReports.CreateCommand", new { Content = new[] { Camt053Debits(Iban, 8, ("MED-8A", reference, 9, 700m)) }, AutoResolve = true })))
                    Assert.Single(JArray.Parse(Result(answer)));

                using (SqlConnection db = fixture.OpenDatabase())
                {
                    Assert.Equal(700m, Convert.ToDecimal(SqlStandInFixture.Exec(db, "SELECT SUM([amount]) FROM [Posting] WHERE [invoiceFID] = @i AND [transactionFID] <> @i", null, new SqlParameter("@i", invoice))));
                    Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [PaymentRun] [r] JOIN [Posting] [p] ON [p].[transactionFID] = [r].[paymentRunID] WHERE [p].[invoiceFID] = @i", null, new SqlParameter("@i", invoice))));
                }

                // in der Abgleichsliste steht der Eintrag nun bei seiner Zahlung
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY,
                    Message("Obbenix.Core.Messages.CamtReports.ReconciliationListQuery", new { IBAN = Iban, DateFrom = new DateTime(2026, 8, 1), DateUntil = new DateTime(2026, 8, 31) })))
                {
                    JToken entry = JArray.Parse(Result(answer)).Single()["TransactionCompareResults"].Single();
                    Assert.Equal("MED-8A", (string)entry["Source"]["Id"]);
                    Assert.Equal(JTokenType.Object, entry["Target"].Type);
                }
            }
        }

        [Fact]
        public void AccountSynchronizationRunsWithTheServersServices()
        {
            // wie die Aufgabe "Account synchronization" (AccountSynchronizationAction): SyncCommand mit den Registrierungen des
            // Servers; die Regeln fragen nach MWST-Code und Vorgabekonto (VatsProvider, DefaultsProvider): Erlös 3200, UN81 ab
            // 1.1.2026, in einem eigenen Mandanten (MWST-Periode und Vorgaben des Mandanten der anderen Tests bleiben)
            TzServer.CoreServices = TzServer.CreateCoreServices();
            using (Sitzung c = Session())
            {
                Guid guid = TzBooksTests.NewClient(c.Connection, TzBooksTests.NewClientQuery("Sync AG", "SYN", new DateTime(2026, 1, 1)), out int client);
                int vat;
                using (SqlConnection db = fixture.OpenDatabase())
                {
                    int Insert(string sql) => Convert.ToInt32(SqlStandInFixture.Exec(db, sql + "; SELECT SCOPE_IDENTITY()"));
                    int chf = Insert($"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, 'CHF', 'Franken', 1, 1)");
                    SqlStandInFixture.Exec(db, $"UPDATE [Client] SET [isInvoiceAuthorized] = 0 WHERE [clientID] = {client}");
                    int coa = Insert($"INSERT INTO [Coa] ([clientFID], [name], [isMaster]) VALUES ({client}, 'KMU', 1)");
                    int area = Insert($"INSERT INTO [AccountArea] ([clientFID], [name], [balanceOrNominal]) VALUES ({client}, 'Bank', 1)");
                    int fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {client}"));
                    int Account(string code, int type)
                    {
                        int node = Insert($"INSERT INTO [CoaTreeView] ([coaFID], [accAreaFID], [code], [name], [type]) VALUES ({coa}, {area}, '{code}', '{code}', 1)");
                        int account = Insert($"INSERT INTO [Account] ([accTypeFID], [currencyFID], [coaTreeViewFID], [startingBalance], [startingBalanceFC]) VALUES ({type}, {chf}, {node}, 0, 0)");
                        SqlStandInFixture.Exec(db, "INSERT INTO [Balance] ([fiscalYearFID], [accountFID], [amountDebit], [amountCredit], [resultCFDebitAmount], [resultCFCreditAmount], [amountDebitFC], [amountCreditFC], [numDebit], [numCredit]) " +
                            $"VALUES ({fiscalYear}, {account}, 0, 0, 0, 0, 0, 0, 0, 0)");
                        return account;
                    }
                    Account("1020", 1);
                    int revenue = Account("3200", 4);
                    SqlStandInFixture.Exec(db, $"UPDATE [IsDefault] SET [defCurrencyFID] = {chf}, [defCostAccountFID] = {revenue}, [defRevenueAccountFID] = {revenue} WHERE [clientFID] = {client}");
                    vat = Insert($"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({client}, 'UN81', 'Normalsatz', 1)");
                    int period = Insert($"INSERT INTO [VATPeriod] ([clientFID], [dateFrom]) VALUES ({client}, '2026-01-01')");
                    SqlStandInFixture.Exec(db, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [accountFID], [isInputTax], [rate], [quote]) VALUES ({vat}, {period}, {revenue}, 0, 8.1, 100)");
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(guid)))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // Vorschau, dann die Buchungen der Vorschau buchen
                using (TzQuery preview = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY, Message("Obbenix.Core.Messages.Accounting.Synchronization.SyncPreviewQuery",
                    new { MoneyAccountCode = "1020", Postings = new[] { new { Date = new DateTime(2026, 10, 2), Text = "Miete Oktober", Amount = 1200m, IsDebit = true, VatCode = "UN81", IsValid = true } } })))
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND, Message("Obbenix.Core.Messages.Accounting.Synchronization.SyncCommand",
                    new { MoneyAccountCode = "1020", IgnoreErrors = true, Postings = JArray.Parse(Result(preview)) })))
                    Assert.Equal("true", Result(answer));
                using (SqlConnection db = fixture.OpenDatabase())
                    Assert.NotEqual(0, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Posting] WHERE [vatFID] = {vat} AND [text] = 'Miete Oktober'")));
            }
        }

        [Fact]
        public void PaymentOfTheStatementIsSavedWithItsInvoicePostings()
        {
            // wie 015 TzFormReconcilationPaymentRun (SaveReconciliationPayment): Beleg, Zahlung, Lauf, Verknüpfung zum Auszug, Rechnungen
            Guid invoice;
            int bankAccount;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int payMethod = SupplierPayMethod(db, 4108, "Eiche Holz AG");
                invoice = OpenInvoice(db, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [partyFID] FROM [PayMethod] WHERE [payMethodID] = {payMethod}")), payMethod, 908, 450m, "210000000003139471430009062", 0m);
                bankAccount = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [b].[bankAccountID] FROM [BankAccount] [b] JOIN [Account] [a] ON [a].[accountID] = [b].[accountFID] WHERE [b].[iban] = @i", null, new SqlParameter("@i", Iban)));
            }
            DataSet Payment(Guid invoiceId)
            {
                var ds = new DataSet("DS");
                ds.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
                ds.Tables["Transaction"].Columns.Add("docDate", typeof(DateTime));
                ds.Tables["Transaction"].Rows.Add(Guid.NewGuid(), new DateTime(2026, 9, 3));
                DataTable payment = ds.Tables.Add("Payment");
                payment.Columns.Add("personRoleFID", typeof(int));
                payment.Rows.Add((int)TzPersonRole.PPRole_Creditor);
                DataTable run = ds.Tables.Add("PaymentRun");
                run.Columns.Add("bankAccountFID", typeof(int));
                run.Rows.Add(bankAccount);
                ds.Tables.Add("BankLink").Columns.Add("entryID", typeof(string));
                ds.Tables["BankLink"].Rows.Add("MED-9A");
                DataTable detail = ds.Tables.Add("PaymentDetail");
                detail.Columns.Add("invoiceFID", typeof(Guid));
                foreach (string column in new[] { "toPay", "toPayKC", "discount", "writeOff", "paymentRate" })
                    detail.Columns.Add(column, typeof(decimal));
                detail.Rows.Add(invoiceId, 450m, 450m, 0m, 0m, 1m);
                return ds;
            }
            using (Sitzung c = Session())
            {
                Guid paymentId;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MANUAL_PAYMENT_SAVE, Payment(invoice)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
                    paymentId = (Guid)answer.DS.Tables["Payment"].Rows[0]["paymentID"];
                    Assert.Equal(450m, (decimal)answer.DS.Tables["Payment"].Rows[0]["amount"]);
                }
                using (SqlConnection db = fixture.OpenDatabase())
                {
                    // Buchung auf das Konto des Zahlungswegs mit der Rechnung, gegen das Bankkonto; Lauf und Verknüpfung zum Auszug
                    Assert.Equal(450m, Convert.ToDecimal(SqlStandInFixture.Exec(db, "SELECT SUM([amount]) FROM [Posting] WHERE [invoiceFID] = @i AND [transactionFID] = @p", null,
                        new SqlParameter("@i", invoice), new SqlParameter("@p", paymentId))));
                    Assert.Equal(bankAccount, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [bankAccountFID] FROM [PaymentRun] WHERE [paymentRunID] = @p", null, new SqlParameter("@p", paymentId))));
                    Assert.Equal("MED-9A", (string)SqlStandInFixture.Exec(db, "SELECT [entryID] FROM [BankLink] WHERE [transactionFID] = @p", null, new SqlParameter("@p", paymentId)));
                }
                // ohne Rechnung keine Zahlung
                using (TzQuery answer = c.Ask(TzCommand.CMD_MANUAL_PAYMENT_SAVE, Payment(Guid.Empty)))
                    Assert.Equal(TzCommandError.BankPaymentMissingInvoices, answer.Result);
            }
        }

        [Fact]
        public void PaymentOfTheStatementIsReadWithItsDiscountAndWriteOff()
        {
            // Zahlung 400 mit Skonto 20 und Abschreibung 10 auf eine Rechnung über 430 (SaveReconciliationPayment mit den Konten
            // für Skonto und Abschreibung), gelesen wie 024 LoadManualPayment (CMD_PAYMENT_GET): PaymentDetail je Rechnung
            Guid invoice;
            int bankAccount, discountAccount, writeOffAccount;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int payMethod = SupplierPayMethod(db, 4110, "Ahorn Holz AG");
                invoice = OpenInvoice(db, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [partyFID] FROM [PayMethod] WHERE [payMethodID] = {payMethod}")), payMethod, 910, 430m, "210000000003139471430009101", 0m);
                int AccountOf(int method) => Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [accountFID] FROM [PayMethod] WHERE [payMethodID] = {method}"));
                discountAccount = AccountOf(SupplierPayMethod(db, 4111, "Skonto Holz AG"));
                writeOffAccount = AccountOf(SupplierPayMethod(db, 4112, "Verlust Holz AG"));
                bankAccount = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [b].[bankAccountID] FROM [BankAccount] [b] JOIN [Account] [a] ON [a].[accountID] = [b].[accountFID] WHERE [b].[iban] = @i", null, new SqlParameter("@i", Iban)));
            }
            var ds = new DataSet("DS");
            ds.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
            ds.Tables["Transaction"].Columns.Add("docDate", typeof(DateTime));
            ds.Tables["Transaction"].Rows.Add(Guid.NewGuid(), new DateTime(2026, 9, 4));
            DataTable payment = ds.Tables.Add("Payment");
            payment.Columns.Add("personRoleFID", typeof(int));
            payment.Columns.Add("discountAccountFID", typeof(int));
            payment.Columns.Add("writeOffAccountFID", typeof(int));
            payment.Rows.Add((int)TzPersonRole.PPRole_Creditor, discountAccount, writeOffAccount);
            ds.Tables.Add("PaymentRun").Columns.Add("bankAccountFID", typeof(int));
            ds.Tables["PaymentRun"].Rows.Add(bankAccount);
            DataTable detail = ds.Tables.Add("PaymentDetail");
            detail.Columns.Add("invoiceFID", typeof(Guid));
            foreach (string column in new[] { "toPay", "toPayKC", "discount", "writeOff", "paymentRate" })
                detail.Columns.Add(column, typeof(decimal));
            detail.Rows.Add(invoice, 400m, 400m, 20m, 10m, 1m);
            using (Sitzung c = Session())
            {
                Guid paymentId;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MANUAL_PAYMENT_SAVE, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
                    paymentId = (Guid)answer.DS.Tables["Payment"].Rows[0]["paymentID"];
                }
                var query = new DataSet("DS");
                query.Tables.Add("Transaction").Columns.Add("transactionID", typeof(Guid));
                query.Tables["Transaction"].Rows.Add(paymentId);
                using (TzQuery answer = c.Ask(TzCommand.CMD_PAYMENT_GET, query))
                {
                    Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
                    DataRow read = Assert.Single(answer.DS.Tables["PaymentDetail"].Rows.Cast<DataRow>());
                    Assert.Equal(invoice, (Guid)read["invoiceFID"]);
                    Assert.Equal((400m, 400m, 20m, 10m), ((decimal)read["toPay"], (decimal)read["toPayKC"], (decimal)read["discount"], (decimal)read["writeOff"]));
                }
            }
        }

        [Fact]
        public void PaymentOfTheStatementFindsItsInvoiceByReference()
        {
            // wie 015 TzFormReconcilationPaymentRun beim Öffnen (FillPaymentRun_Detail): Zeile mit Referenz und Betrag
            const string reference = "210000000003139471430009075";
            Guid invoice;
            int bankAccount;
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int payMethod = SupplierPayMethod(db, 4109, "Linde Holz AG");
                invoice = OpenInvoice(db, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [partyFID] FROM [PayMethod] WHERE [payMethodID] = {payMethod}")), payMethod, 909, 320m, reference, 0m);
                bankAccount = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [b].[bankAccountID] FROM [BankAccount] [b] JOIN [Account] [a] ON [a].[accountID] = [b].[accountFID] WHERE [b].[iban] = @i", null, new SqlParameter("@i", Iban)));
            }
            var ds = new DataSet("DS");
            DataTable settings = ds.Tables.Add("Settings");
            settings.Columns.Add("personRole", typeof(int));
            settings.Columns.Add("docDate", typeof(DateTime));
            settings.Columns.Add("bankAccountID", typeof(int));
            settings.Rows.Add((int)TzPersonRole.PPRole_Creditor, new DateTime(2026, 6, 20), bankAccount);
            new global::IxtaVik.ESR.ESRSettings().ToDataTable().ExportToDataSet(ds);
            DataTable detail = ds.Tables.Add("PaymentDetail");
            detail.Columns.Add("payslip", typeof(string));
            detail.Columns.Add("partyName", typeof(string));
            detail.Columns.Add("toPay", typeof(decimal));
            detail.Columns.Add("toPayKC", typeof(decimal));
            detail.Rows.Add(reference, "Linde Holz AG", 320m, 320m);
            var c = (TzNetClient)fixture.Server.CreateNetClient();
            try
            {
                CommandSession.LoginTopUser(c);
                var current = new DataSet("DS");
                current.Tables.Add("Current").Columns.Add("currClientGUID", typeof(Guid));
                using (SqlConnection db = fixture.OpenDatabase())
                    current.Tables["Current"].Rows.Add((Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]"));
                using (TzQuery answer = CommandSession.Ask(c, TzCommand.CMD_GLOBAL_CLIENT_SET, current))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // die Demo-Lizenz verbirgt die Kreditorenrechnungen (Rolle im Kriterium, TzDBManager.CheckLicensing): die Zeile
                // bleibt ohne Rechnung; ohne die Rolle fand der Handler sie
                Guid Found(DataSet query)
                {
                    using (TzQuery answer = CommandSession.Ask(c, TzCommand.FillPaymentRun_Detail, query.Copy()))
                    {
                        Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
                        Assert.True(answer.DS.Tables.Contains("Account") && answer.DS.Tables.Contains("IsDefault") && answer.DS.Tables.Contains("NumRange"));
                        return (Guid)Assert.Single(answer.DS.Tables["PaymentDetail"].Rows.Cast<DataRow>())["invoiceFID"];
                    }
                }
                Assert.Equal(Guid.Empty, Found(ds));
            }
            finally
            {
                c.Close();
            }
        }

        [Fact]
        public void StatementsOfTheBankAreFetchedOverEbicsAndStoredBySynchronize()
        {
            // Bankverbindung des Bankkontos mit den Einstellungen des Abrufs (EBICS-Teilnehmer USER1, mit dem Master-Passwort
            // des Servers verschlüsselt, wie der Server sie liest)
            var settings = bank.CreateSettings("USER1");
            bank.InitialiseAsync(settings).GetAwaiter().GetResult().Dispose();
            if (string.IsNullOrEmpty(TzServer.Settings.MasterPassword))
                TzServer.Settings.MasterPassword = Guid.NewGuid().ToString();
            string automation = new SettingsEncryptor(new EncryptionProvider()).Encrypt(TzServer.Settings.MasterPassword, CustomSerializer.Serialize(settings, false));
            using (SqlConnection c = fixture.OpenDatabase())
            {
                int client = Convert.ToInt32(SqlStandInFixture.Exec(c, "SELECT [clientID] FROM [Client]"));
                int connection = Convert.ToInt32(SqlStandInFixture.Exec(c, $"INSERT INTO [BankConnectionSettings] ([clientFID], [name], [description], [settings], [automationSettings]) VALUES ({client}, 'EBICS Bank', '', '', @a); SELECT SCOPE_IDENTITY()",
                    null, new SqlParameter("@a", automation)));
                SqlStandInFixture.Exec(c, $"UPDATE [BankAccount] SET [bankConnectionSettingsFID] = {connection} WHERE [iban] = '{Iban}'");
            }
            // bei der Bank: der Auszug November (erstellt am 1.12.2026)
            string folder = System.IO.Path.Combine(bank.DataDir, "download", "camt.053");
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.Copy(EbicsTestData.Camt053File, System.IO.Path.Combine(folder, "stmt-2026-11.xml"), true);

            using (Sitzung c = Session())
            using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                Message("Obbenix.Core.Messages.CamtReports.SynchronizeCommand", new { AutoConfirm = false, DateFrom = new DateTime(2026, 12, 1), DateUntil = new DateTime(2026, 12, 31) })))
                Result(answer);

            using (SqlConnection db = fixture.OpenDatabase())
            using (var cmd = new SqlCommand("SELECT f.[content] FROM [CamtReport] r JOIN [Files] f ON f.[id] = r.[FileId] WHERE r.[IBAN] = @i", db))
            {
                cmd.Parameters.AddWithValue("@i", Iban);
                var contents = new System.Collections.Generic.List<string>();
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        contents.Add(System.Text.Encoding.UTF8.GetString((byte[])r[0]));
                Assert.Single(contents, content => content.Contains("<MsgId>STMT-2026-11</MsgId>"));
            }
        }

        [Fact]
        public void StatementOfAnAccountWithoutBankAccountIsNotStored()
        {
            using (Sitzung c = Session())
            using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND,
                Message("Obbenix.Core.Messages.CamtReports.CreateCommand", new { Content = new[] { Camt053("CH5604835012345678009", "MED-2", 80m) } })))
            {
                Assert.Empty(JArray.Parse(Result(answer)));
                using (SqlConnection db = fixture.OpenDatabase())
                    Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [CamtReport] WHERE [IBAN] = 'CH5604835012345678009'")));
            }
        }

        [Fact]
        public void MessageWithoutItsTableOrOfAnUnknownTypeOrWithoutServicesIsRefused()
        {
            using (Sitzung c = Session())
            {
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_COMMAND, Message("Obbenix.Core.Messages.CamtReports.NoSuchCommand", new { })))
                {
                    Assert.Equal(TzCommandError.ServerInternal, answer.Result);
                    Assert.Contains("Unknown message type", answer.GetErrorMessage());
                }
                // ein Server, dessen Host keine Dienste gesetzt hat (FenvaVik, solange Startup nicht übersetzt)
                IServiceProvider services = TzServer.CoreServices;
                TzServer.CoreServices = null;
                try
                {
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY, Message("Obbenix.Core.Messages.CamtReports.ListQuery", new { IBAN = Iban })))
                        Assert.Equal(TzCommandError.ServerInternal, answer.Result);
                }
                finally
                {
                    TzServer.CoreServices = services;
                }
            }
        }
    }
}
