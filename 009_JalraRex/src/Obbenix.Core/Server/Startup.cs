/*
 * Builds the server's service container. It registers logging, AutoMapper and MediatR, with a
 * logging and a validation pipeline behavior around each request, plus the message proxy and
 * serializer that feed MediatR. It also registers the account-synchronization, reconciliation,
 * report, VAT and use-case services. Most services are transient, but the balance provider,
 * payment service and standing-order use cases are scoped. Merge rules, synchronization validation
 * rules and FluentValidation validators are found by reflection and registered by interface, with
 * IsAssignableToGenericType deciding which types count as validators.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Commands.AccountSynchronization.SaveTemplate;
using Obbenix.Core.Application.Commands.AccountSynchronization.Synchronize;
using Obbenix.Core.Application.Commands.CamtReports.AutoResolve;
using Obbenix.Core.Application.Commands.CamtReports.DeleteReport;
using Obbenix.Core.Application.Commands.CamtReports.MarkProcessed;
using Obbenix.Core.Application.Commands.CamtReports.SaveReport;
using Obbenix.Core.Application.Commands.Reports.SaveFile;
using Obbenix.Core.Application.Commands.StandingOrders.Delete;
using Obbenix.Core.Application.Commands.StandingOrders.Save;
using Obbenix.Core.Application.Queries.AccountSynchronization.ParseCamtReport;
using Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile;
using Obbenix.Core.Application.Queries.AccountSynchronization.Validate;
using Obbenix.Core.Application.Queries.CamtReports.ContentList;
using Obbenix.Core.Application.Queries.CamtReports.List;
using Obbenix.Core.Application.Queries.CamtReports.Parse;
using Obbenix.Core.Application.Queries.CamtReports.ReconciliationList;
using Obbenix.Core.Application.Queries.Reports;
using Obbenix.Core.Application.Queries.StandingOrders.Generate;
using Obbenix.Core.Application.Queries.StandingOrders.Get;
using Obbenix.Core.Application.Queries.StandingOrders.GetAll;
using Obbenix.Core.Application.Services.Accounting.Balance;
using Obbenix.Core.Application.Services.Accounting.Synchronization;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Merging;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;
using Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Validation;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Application.Services.Invoices;
using Obbenix.Core.Application.Services.PaymentService;
using Obbenix.Core.Application.Services.Reports;
using Obbenix.Core.Common.Infrastructure;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.Comparers;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;
using Obbenix.Core.Common.Reconciliation.Rules;
using Obbenix.Core.Domain;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Infrastructure.Extensions;
using Obbenix.Core.Infrastructure.Localization;
using Obbenix.Core.Server.Infrastructure;
using IValidationRule = Obbenix.Core.Application.Services.Accounting.Synchronization.Validation.IValidationRule;

namespace Obbenix.Core.Server
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // Makes code-page encodings such as Windows-1252 available to Encoding.GetEncoding on
            // .NET Core; without this registration those lookups throw.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            AddLogger(services);


            // AutoMapper profiles are scanned only in the three assemblies that contain these
            // marker types; a profile in any other assembly is not picked up.
            services.AddAutoMapper(typeof(Startup), typeof(ObbenixContextProvider), typeof(Application.IClientContextAccessor));
            // Request handlers are discovered only in the assembly that contains Startup.
            services.AddMediatR(typeof(Startup));

            // MediatR runs behaviors in registration order, so logging is the outer step and runs
            // before validation on each request.
            services.AddTransient(typeof(IPipelineBehavior<,>), typeof(LoggerPipelineBehavior<,>));
            services.AddTransient(typeof(IPipelineBehavior<,>), typeof(ValidationPipelineBehavior<,>));


            AddFileServer(services);

            // The proxy, its serializer and its type-name provider are transient, so each
            // resolution gets new instances with no shared state.
            services.AddTransient<IMessageProxy, MessageProxy>();
            services.AddTransient<IObjectSerializer, ObjectSerializer>();
            services.AddTransient<ITypeNameProvider, TypeNameProvider>();
            services.AddTransient<Common.Localization.ITextLocalizer, TextLocalizer>();

            // Scoped means one instance per scope, shared by everything resolved in that scope,
            // unlike the transient services around it.
            services.AddScoped<IBalanceProvider, BalanceProvider>();
            services.AddScoped<Application.Services.PaymentService.IPaymentService, Application.Services.PaymentService.PaymentService>();

            services.AddEntityFrameworkRepositories();

            AddReconciliation(services);
            AddPostingSynchronizer(services);
            AddEVat(services);
            AddUseCases(services);
            AddReports(services);

            // Finds every type in Startup's assembly that implements, or inherits from a type
            // implementing, a closed IValidator<> interface, so validators there register
            // themselves just by existing.
            var types = Assembly.GetAssembly(typeof(Startup)).GetTypes().Where(
                t => IsAssignableToGenericType(t, typeof(IValidator<>)));

            foreach (var validator in types)
            {
                // Abstract bases cannot be instantiated, so only concrete validators are
                // registered.
                if (validator.IsAbstract)
                {
                    continue;
                }

                // Single throws at startup if a validator matches zero or several IValidator<>
                // interfaces, for example one class validating two models. Each validator is
                // registered as transient under its closed interface, such as IValidator<Foo>.
                var inter = validator.GetInterfaces().Single(i => IsAssignableToGenericType(i, typeof(IValidator<>)));
                services.AddTransient(inter, validator);
            }

        }

        private static IServiceCollection AddReports(IServiceCollection services)
        {
            services.AddTransient<IReportManager, ReportManager>();
            return services;
        }

        /// <summary>
        /// The declaration classes are registered under their own concrete types, so consumers must
        /// ask for the class itself, not an interface.
        /// </summary>
        private IServiceCollection AddEVat(IServiceCollection services)
        {
            services.AddTransient<IxtaVik.E_VAT.Classes.EffectiveReportingVATDeclaration>();
            services.AddTransient<IxtaVik.E_VAT.Classes.FlatTaxRateVATDeclaration>();

            return services;
        }

        private static IServiceCollection AddFileServer(IServiceCollection services)
        {
            // The hash provider and its factory are both registered, so consumers can take either
            // one.
            services.AddTransient<IHashProviderFactory, HashProviderFactory>();
            services.AddTransient<IFileServer, FileServer>();
            services.AddTransient<IHashProvider, HashProvider>();
            return services;
        }

        private static IServiceCollection AddPostingSynchronizer(IServiceCollection services)
        {
            services.AddTransient<IPostingParser, PostingParser>();
            services.AddTransient<IDataReaderSelector, DataReaderSelector>();
            // Both readers are registered by concrete class only and are not resolvable through
            // any interface.
            services.AddTransient<ExcelFileDataReader, ExcelFileDataReader>();
            services.AddTransient<CsvFileDataReader, CsvFileDataReader>();
            services.AddTransient<IPostingFactory, PostingFactory>();
            services.AddTransient<ICellsValidator, CellsValidator>();
            services.AddTransient<IPostingSynchronizer, PostingSynchronizer>();
            services.AddTransient<ITargetPostingSelector, TargetPostingSelector>();
            services.AddTransient<ISelectionRulesFactory, SelectionRulesFactory>();
            services.AddTransient<IResultPostingFactory, ResultPostingFactory>();
            services.AddTransient<ISyncPreviewProvider, SyncPreviewProvider>();
            services.AddTransient<IPostingValidator, PostingValidator>();


            // Scans the assembly that defines IMergeRule for types having an interface that
            // IMergeRule can be assigned to, meaning IMergeRule itself or one of its base
            // interfaces.
            var mergeRules =
                Assembly.GetAssembly(typeof(IMergeRule)).GetTypes().Where(t =>
                t.GetInterfaces().Any(i => i.IsAssignableFrom(typeof(IMergeRule))));

            foreach (var rule in mergeRules)
            {
                // Each match is added as another IMergeRule, so resolving IEnumerable<IMergeRule>
                // yields an instance of every rule found.
                services.AddTransient(typeof(IMergeRule), rule);
            }

            // The same scan runs for the synchronization IValidationRule, which the using alias at
            // the top selects over any other IValidationRule.
            var validationRules =
                Assembly.GetAssembly(typeof(IValidationRule)).GetTypes().Where(t =>
                t.GetInterfaces().Any(i => i.IsAssignableFrom(typeof(IValidationRule))));

            foreach (var rule in validationRules)
            {
                services.AddTransient(typeof(IValidationRule), rule);
            }

            return services;
        }

        private static IServiceCollection AddUseCases(IServiceCollection services)
        {
            services.AddTransient<ISaveReportUseCase, SaveReportUseCase>();
            services.AddTransient<IDeleteReportUseCase, DeleteReportUseCase>();
            services.AddTransient<IAutoResolveUseCase, AutoResolveUseCase>();
            services.AddTransient<IMarkProcessedUseCase, MarkProcessedUseCase>();

            services.AddTransient<IContentListQuery, ContentListQuery>();
            services.AddTransient<IReportListQuery, ReportListQuery>();
            services.AddTransient<IParseReportQuery, ParseReportQuery>();
            services.AddTransient<IReportReconciliationListQuery, ReportReconciliationListQuery>();


            services.AddTransient<IReportQuery, ReportQuery>();
            // Fully qualified names keep these Reports use cases apart from the CamtReports
            // interfaces of the same short name registered above.
            services.AddTransient<Obbenix.Core.Application.Commands.Reports.Save.ISaveReportUseCase, Obbenix.Core.Application.Commands.Reports.Save.SaveReportUseCase>();
            services.AddTransient<Obbenix.Core.Application.Commands.Reports.Delete.IDeleteReportUseCase, Obbenix.Core.Application.Commands.Reports.Delete.DeleteReportUseCase>();
            services.AddTransient<Obbenix.Core.Application.Commands.Reports.SaveFile.ISaveReportFileUseCase, Obbenix.Core.Application.Commands.Reports.SaveFile.SaveReportFileUseCase>();
            services.AddTransient<ISaveTemplateUseCase, SaveTemplateUseCase>();

            services.AddTransient<ISyncronizeUseCase, SyncronizeUseCase>();

            services.AddTransient<IParseFileQuery, ParseFileQuery>();
            services.AddTransient<IValidateQuery, ValidateQuery>();
            services.AddTransient<IParseCamtReportQuery, ParseCamtReportQuery>();

            // The standing-order use cases and queries are scoped, one instance per scope, unlike
            // the transient use cases above.
            services.AddScoped<IGenerateStandingOrderFromTemplateUseCase, GenerateStandingOrderFromTemplateUseCase>();
            services.AddScoped<IRegenerateStandingOrderUseCase, RegenerateStandingOrderUseCase>();
            services.AddScoped<ISaveStandingOrderUseCase, SaveStandingOrderUseCase>();
            services.AddScoped<IDeleteStandingOrderUseCase, DeleteStandingOrderUseCase>();
            services.AddScoped<IGetStandingOrderQuery, GetStandingOrderQuery>();
            services.AddScoped<IGetStandingOrderListQuery, GetStandingOrderListQuery>();

            return services;
        }

        private static IServiceCollection AddReconciliation(IServiceCollection services)
        {
            services.AddTransient<IBankAccountSelector, BankAccountSelector>();
            services.AddTransient<ISourceStatementSource, CamtStatementSource>();
            services.AddTransient<ITargetStatementSource, DbStatementSource>();
            services.AddTransient<IReportReconciliator, ReportReconciliator>();
            services.AddTransient<IReportStatementProvider, ReportStatementProvider>();
            services.AddTransient<ICompareResultPostProcessor, CompareResultPostProcessor>();
            services.AddTransient<IDbTransactionPostProcessor, DbTransactionPostProcessor>();
            services.AddTransient<ICamtTransactionPostProcessor, CamtTransactionPostProcessor>();
            services.AddTransient<IReportSaver, ReportSaver>();
            services.AddTransient<IReportAutoprocessor, ReportAutoprocessor>();
            // Three rules share IAutoprocessorRule, and resolving IEnumerable<IAutoprocessorRule>
            // returns them in this order.
            services.AddTransient<IAutoprocessorRule, AutoConfirmationRule>();
            services.AddTransient<IAutoprocessorRule, CreatePaymentRule>();
            services.AddTransient<IAutoprocessorRule, FixPaymentRunRule>();
            // CreatePaymentRule is also exposed as ICreatePaymentRule. Because it is transient,
            // that resolution yields an instance separate from the one in the rule list.
            services.AddTransient<ICreatePaymentRule, CreatePaymentRule>();
            services.AddTransient<IInvoiceFinder, InvoiceFinder>();
            services.AddTransient<IReferenceNumberParser, ReferenceNumberParser>();

            // Reconciliation is registered at three levels: statements, transaction arrays and
            // posting arrays. Each level has its own reconciliator and entity comparer, keyed by
            // its Camt and Db type pair.
            services.AddTransient<IReconciliator<CamtStatement, DbStatement, StatementCompareResult>, StatementReconciliator>();
            services.AddTransient<IReconciliator<CamtTransaction[], DbTransaction[], TransactionCompareResult>, TransactionReconciliator>();
            services.AddTransient<IReconciliator<CamtPosting[], DbPosting[], PostingCompareResult>, PostingReconciliator>();
            services.AddTransient<IEntityComparer<CamtStatement, DbStatement>, StatementComparer>();
            services.AddTransient<IEntityComparer<CamtTransaction, DbTransaction>, TransactionComparer>();
            services.AddTransient<IEntityComparer<CamtPosting, DbPosting>, PostingComparer>();
            // The same, can-be-same strong and can-be-same soft rules each have their own
            // interface for transactions and for postings, so each is injected individually rather
            // than as a list.
            services.AddTransient<ISameTransactionsRule, SameTransactionsRule>();
            services.AddTransient<ICanBeSameTransactionsRuleStrong, CanBeSameTransactionsRuleStrong>();
            services.AddTransient<ICanBeSameTransactionsRuleSoft, CanBeSameTransactionsRuleSoft>();
            services.AddTransient<ISamePostingsRule, SamePostingsRule>();
            services.AddTransient<ICanBeSamePostingsRuleStrong, CanBeSamePostingsRuleStrong>();
            services.AddTransient<ICanBeSamePostingsRuleSoft, CanBeSamePostingsRuleSoft>();


            return services;
        }

        private static void AddLogger(IServiceCollection services)
        {
            // Registers the logging infrastructure so that ILogger<T>, which
            // LoggerPipelineBehavior requires, can be resolved.
            services.AddLogging(loggingBuilder =>
            {
            });

        }

        /// <summary>
        /// Returns true when givenType implements, is, or inherits from a closed form of the open
        /// generic genericType. genericType must be an open definition such as IValidator&lt;&gt;,
        /// since a closed type never equals a generic type definition. For example, with
        /// FooValidator : AbstractValidator&lt;Foo&gt;, the interface loop finds
        /// IValidator&lt;Foo&gt; and returns true.
        /// </summary>
        public static bool IsAssignableToGenericType(Type givenType, Type genericType)
        {
            var interfaceTypes = givenType.GetInterfaces();

            // Checks every interface, including those inherited from base classes, by its open
            // definition.
            foreach (var it in interfaceTypes)
            {
                if (it.IsGenericType && it.GetGenericTypeDefinition() == genericType)
                    return true;
            }

            // Covers givenType being itself a closed form of genericType, such as a generic base
            // class reached by recursion.
            if (givenType.IsGenericType && givenType.GetGenericTypeDefinition() == genericType)
                return true;

            var baseType = givenType.BaseType;
            // Object and interfaces have no base type, which ends the recursion with false.
            if (baseType == null) return false;

            // Walks up the class hierarchy one base type at a time.
            return IsAssignableToGenericType(baseType, genericType);
        }
    }
}
