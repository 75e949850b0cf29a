using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Application.Commands.StandingOrders.Delete;
using Obbenix.Core.Application.Commands.StandingOrders.Save;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile;
using Obbenix.Core.Application.Queries.CamtReports.ContentList;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Application.Queries.CamtReports.ReconciliationList;
using Obbenix.Core.Application.Queries.StandingOrders.Generate;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.Infrastructure;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.Comparers;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;
using Obbenix.Core.Common.Reconciliation.Rules;
using Obbenix.Core.Infrastructure.Localization;
using Obbenix.Core.Server.Features.AccountSynchronization;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Tests.Core
{
    // Die Registrierungen aus Obbenix.Core.Server.Startup (009), soweit ihre Klassen gebaut werden;
    // Startup selbst wartet auf die EF-Repositories (Datenbankschema) und PaymentService (Rechnungs-DTOs).
    // Die Datenquellen (Datenbank, CAMT-Datei) setzt jeder Test selbst.
    public static class CoreServices
    {
        public static IMediator Create(Action<IServiceCollection> dataSources) =>
            CreateProvider(dataSources).GetRequiredService<IMediator>();

        public static IServiceProvider CreateProvider(Action<IServiceCollection> dataSources)
        {
            var services = new ServiceCollection();
            var assembly = typeof(MessageProxy).Assembly;

            services.AddLogging(loggingBuilder => { });
            services.AddAutoMapper(assembly);
            services.AddMediatR(assembly);
            services.AddTransient(typeof(IPipelineBehavior<,>), typeof(LoggerPipelineBehavior<,>));
            services.AddTransient(typeof(IPipelineBehavior<,>), typeof(ValidationPipelineBehavior<,>));

            services.AddTransient<IMessageProxy, MessageProxy>();
            services.AddTransient<IObjectSerializer, ObjectSerializer>();
            services.AddTransient<ITypeNameProvider, TypeNameProvider>();
            services.AddTransient<ITextLocalizer, TextLocalizer>();

            // AddFileServer
            services.AddTransient<IHashProviderFactory, HashProviderFactory>();
            services.AddTransient<IFileServer, FileServer>();
            services.AddTransient<IHashProvider, HashProvider>();

            // AddReconciliation
            services.AddTransient<IBankAccountSelector, BankAccountSelector>();
            services.AddTransient<ISourceStatementSource, CamtStatementSource>();
            services.AddTransient<IReportReconciliator, ReportReconciliator>();
            services.AddTransient<IReportStatementProvider, ReportStatementProvider>();
            services.AddTransient<ICompareResultPostProcessor, CompareResultPostProcessor>();
            services.AddTransient<IDbTransactionPostProcessor, DbTransactionPostProcessor>();
            services.AddTransient<ICamtTransactionPostProcessor, CamtTransactionPostProcessor>();
            services.AddTransient<Obbenix.Core.Application.Services.CamtReports.Reports.IReportSaver, Obbenix.Core.Application.Services.CamtReports.Reports.ReportSaver>();
            services.AddTransient<IReportAutoprocessor, ReportAutoprocessor>();
            services.AddTransient<IReconciliator<CamtStatement, DbStatement, StatementCompareResult>, StatementReconciliator>();
            services.AddTransient<IReconciliator<CamtTransaction[], DbTransaction[], TransactionCompareResult>, TransactionReconciliator>();
            services.AddTransient<IReconciliator<CamtPosting[], DbPosting[], PostingCompareResult>, PostingReconciliator>();
            services.AddTransient<IEntityComparer<CamtStatement, DbStatement>, StatementComparer>();
            services.AddTransient<IEntityComparer<CamtTransaction, DbTransaction>, TransactionComparer>();
            services.AddTransient<IEntityComparer<CamtPosting, DbPosting>, PostingComparer>();
            services.AddTransient<ISameTransactionsRule, SameTransactionsRule>();
            services.AddTransient<ICanBeSameTransactionsRuleStrong, CanBeSameTransactionsRuleStrong>();
            services.AddTransient<ICanBeSameTransactionsRuleSoft, CanBeSameTransactionsRuleSoft>();
            services.AddTransient<ISamePostingsRule, SamePostingsRule>();
            services.AddTransient<ICanBeSamePostingsRuleStrong, CanBeSamePostingsRuleStrong>();
            services.AddTransient<ICanBeSamePostingsRuleSoft, CanBeSamePostingsRuleSoft>();

            // AddPostingSynchronizer
            services.AddTransient<IPostingParser, PostingParser>();
            services.AddTransient<IDataReaderSelector, DataReaderSelector>();
            services.AddTransient<ExcelFileDataReader, ExcelFileDataReader>();
            services.AddTransient<CsvFileDataReader, CsvFileDataReader>();
            services.AddTransient<IPostingFactory, PostingFactory>();
            services.AddTransient<ICellsValidator, CellsValidator>();

            // AddUseCases (die Regeln der automatischen Verarbeitung brauchen Zahlungen und Rechnungen aus der Datenbank)
            services.AddTransient<Obbenix.Core.Application.Commands.CamtReports.SaveReport.ISaveReportUseCase, Obbenix.Core.Application.Commands.CamtReports.SaveReport.SaveReportUseCase>();
            services.AddTransient<IContentListQuery, ContentListQuery>();
            services.AddTransient<IReportReconciliationListQuery, ReportReconciliationListQuery>();
            services.AddTransient<IParseFileQuery, ParseFileQuery>();
            services.AddScoped<IGenerateStandingOrderFromTemplateUseCase, GenerateStandingOrderFromTemplateUseCase>();
            services.AddScoped<IRegenerateStandingOrderUseCase, RegenerateStandingOrderUseCase>();

            dataSources(services);
            return services.BuildServiceProvider();
        }
    }

    // Datenquellen der Tests: was sonst aus der Datenbank bzw. der CAMT-Datei käme
    public class TestData : IFiscalYearsProvider, IInvoiceRepository, IAccountRepository, ICamtReportRepository,
        IReportStatementProvider, ITargetStatementSource, ICreatePaymentRule, IFileRepository, Obbenix.Core.Application.Providers.ClientInfos.IClientInfosProvider,
        Obbenix.Core.Application.Providers.BankAccounts.IBankAccountsProvider
    {
        public List<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> InsertedReports = new List<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>();
        public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public List<Obbenix.Core.Domain.Invoices.Invoice> Invoices = new List<Obbenix.Core.Domain.Invoices.Invoice>();
        public CamtStatement CamtStatement;
        public CamtStatement[] CamtStatements;
        public DbStatement DbStatement;

        public Task<IEnumerable<Obbenix.Core.Application.Providers.FiscalYears.DTO.FiscalYear>> GetAll(CancellationToken cancellationToken) =>
            Task.FromResult<IEnumerable<Obbenix.Core.Application.Providers.FiscalYears.DTO.FiscalYear>>(new[]
            {
                new Obbenix.Core.Application.Providers.FiscalYears.DTO.FiscalYear { Id = 1, DateFrom = new DateTime(2024, 1, 1), DateUntil = new DateTime(2024, 12, 31) }
            });

        public Task<List<Obbenix.Core.Domain.Invoices.Invoice>> Get(Guid[] invoiceIds, CancellationToken cancellationToken) =>
            Task.FromResult(Invoices.Where(i => invoiceIds.Contains(i.Id)).ToList());

        public Task Save(IEnumerable<Obbenix.Core.Domain.Invoices.Invoice> invoices, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task Delete(Guid[] invoiceIds, CancellationToken cancellationToken) => throw new NotSupportedException();

        public Task<Template> GetTemplate(string accountCode, CancellationToken cancellationToken) => Task.FromResult<Template>(null);
        public Task<Obbenix.Core.Application.Services.Accounting.DTO.Account> GetByCode(string code, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<Obbenix.Core.Application.Services.Accounting.DTO.AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<Obbenix.Core.Domain.Shared.ValueObjects.Account> GetAccountDataByCode(string code, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task SaveTemplate(string accountCode, Template template, CancellationToken cancellationToken) => throw new NotSupportedException();

        public Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport Report =
            new Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport(7, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "", "CH9300762011623852957", null, 53, false, "file-7");

        public Task<IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>> GetReports(string bankAcconunt, string IBAN, string altIban, DateTime dateFrom, DateTime dateUntil, int? type, int[] reportIds, CancellationToken cancellationToken) =>
            Task.FromResult<IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>>(new[] { Report });

        public Task<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> Insert(Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport camtReport, CancellationToken cancellationToken)
        {
            camtReport.Id = 100 + InsertedReports.Count;
            InsertedReports.Add(camtReport);
            return Task.FromResult(camtReport);
        }
        public Task<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> Update(Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport camtReport, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> GetById(int id, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken) =>
            Task.FromResult(new[] { Report }.Where(r => id.Contains(r.Id)));
        public Task<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> GetByFileIdAndAccountNumbers(string fileId, string bankAccountNumber, string Iban, string AltIban, CancellationToken cancellationToken) =>
            Task.FromResult(InsertedReports.FirstOrDefault(r => r.FileId == fileId && r.IBAN == Iban));

        // Bankkonto der Buchhaltung zur IBAN der Auszüge
        Task<IEnumerable<Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount>> Obbenix.Core.Application.Providers.BankAccounts.IBankAccountsProvider.GetAll(CancellationToken cancellationToken) =>
            Task.FromResult<IEnumerable<Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount>>(new[]
            {
                new Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount(1, "PostFinance", "", "CH9300762011623852957", null,
                    new Obbenix.Core.Domain.Shared.ValueObjects.Account("1020", Obbenix.Core.Domain.Shared.ValueObjects.Currency.Of("CHF")), true)
            });
        // keine Bankverbindung mit automatischem Abruf
        Task<IEnumerable<Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccountSettings>> Obbenix.Core.Application.Providers.BankAccounts.IBankAccountsProvider.GetBankAccountSettings(CancellationToken cancellationToken) =>
            Task.FromResult<IEnumerable<Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccountSettings>>(new Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccountSettings[0]);
        Task<IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>> ICamtReportRepository.GetAll(CancellationToken cancellationToken) => throw new NotSupportedException();
        Task ICamtReportRepository.Delete(int id, CancellationToken cancellationToken) => throw new NotSupportedException();

        public Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport> reports, Obbenix.Core.Common.DTO.CamtReports.CamtParsingSettings parsingSetttings, CancellationToken cancellationToken) =>
            Task.FromResult<IEnumerable<CamtStatement>>(reports.Any() ? CamtStatements ?? new[] { CamtStatement } : new CamtStatement[0]);

        public Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken) =>
            Task.FromResult(DbStatement == null ? new DbStatement[0] : new[] { DbStatement });

        public Task<Obbenix.Core.Application.Providers.ClientInfos.DTO.ClientInfo> Get(CancellationToken cacellationToken) =>
            Task.FromResult(new Obbenix.Core.Application.Providers.ClientInfos.DTO.ClientInfo { Currency = Obbenix.Core.Domain.Shared.ValueObjects.Currency.Of("CHF") });

        // keine offenen Rechnungen: keine Zahlung zu erstellen
        public Task<bool> CanProcess(StatementCompareResult statementCompareResult, TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken) =>
            Task.FromResult(false);

        public async Task SaveFromStreamAsync(string id, System.IO.Stream stream, CancellationToken cancellationToken)
        {
            var copy = new System.IO.MemoryStream();
            await stream.CopyToAsync(copy);
            Files.Add(id, copy.ToArray());
        }

        public Task<System.IO.Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken) =>
            Task.FromResult<System.IO.Stream>(new System.IO.MemoryStream(Files[id]));

        public Task<bool> CheckFileExistsAsync(string id, CancellationToken cancellationToken) => Task.FromResult(Files.ContainsKey(id));

        public Task DeleteFileAsync(string id, CancellationToken cancellationToken)
        {
            Files.Remove(id);
            return Task.CompletedTask;
        }

        public void Register(IServiceCollection services)
        {
            services.AddSingleton<IFileRepository>(this);
            services.AddSingleton<IFiscalYearsProvider>(this);
            services.AddSingleton<IInvoiceRepository>(this);
            services.AddSingleton<IAccountRepository>(this);
            services.AddSingleton<ICamtReportRepository>(this);
            if (CamtStatement != null || CamtStatements != null)
                services.AddSingleton<IReportStatementProvider>(this);
            services.AddSingleton<Obbenix.Core.Application.Providers.ClientInfos.IClientInfosProvider>(this);
            services.AddSingleton<Obbenix.Core.Application.Providers.BankAccounts.IBankAccountsProvider>(this);
            services.AddSingleton<ITargetStatementSource>(this);
            services.AddSingleton<ICreatePaymentRule>(this);
        }
    }
}
