using System;
using JalraRex.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Commands.CamtReports.Synchronize;
using Obbenix.Core.Application.Providers.BankAccounts;
using Obbenix.Core.Application.Providers.Defaults;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Providers.Vats;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using Obbenix.Core.Common.Infrastructure;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Infrastructure.Providers;

namespace JalraRex
{
    public partial class TzServer
    {
        #region Obbenix.Core

        /// <summary>
        /// Dienste von Obbenix.Core für den Server: die Registrierungen von Obbenix.Core.Server.Startup, dazu die Sitzung
        /// (INetClientProvider, von TzNetClient.GetServiceScope gesetzt) mit dem Zugang des EF-Kontexts zu ihrer Verbindung
        /// und Transaktion (ObbenixContextAccessor) und die Provider über der Datenbank des Servers, die Startup voraussetzt
        /// </summary>
        public static IServiceProvider CreateCoreServices()
        {
            var services = new ServiceCollection();
            new Obbenix.Core.Server.Startup(new ConfigurationBuilder().Build()).ConfigureServices(services);

            // die Sitzung des Befehls
            services.AddScoped<INetClientProvider, NetClientProvider>();
            services.AddScoped<ObbenixContextAccessor>();
            services.AddScoped<IDbContextAccessor>(sp => sp.GetRequiredService<ObbenixContextAccessor>());
            services.AddScoped<IClientContextAccessor>(sp => sp.GetRequiredService<ObbenixContextAccessor>());

            // Provider über der Datenbank (Abgleich, Rechnungen, Bankkonten und ihr automatischer Abruf)
            services.AddTransient<IPostingsProvider, PostingsProvider>();
            services.AddTransient<IInvoicesProvider, InvoicesProvider>();
            services.AddTransient<IBankAccountsProvider, BankAccountsProvider>();
            services.AddTransient<IMasterStringEncryptor, MasterStringEncryptor>();
            services.AddTransient<IReportRetreiver, ReportRetreiver>();
            services.AddTransient<ISynchronizeUseCase, SynchronizeUseCase>();
            // Belege der Buchungs-Synchronisation (SyncronizeUseCase)
            services.AddTransient<ITransactionRepository, JalraRex.Core.Data.Repositories.TransactionRepository>();
            // Belege bestätigen (camt-Import, AutoConfirmationRule)
            services.AddTransient<Obbenix.Core.Application.Services.CamtReports.Reports.ITransactionModifier, JalraRex.Core.TransactionModifier>();
            // Rechnung und Zahlung der Regeln des camt-Imports (CreatePaymentRule, PaymentService, FixPaymentRunRule)
            services.AddTransient<IInvoiceReadOnlyRepository, Obbenix.Core.Infrastructure.Repositories.InvoiceRepository>();
            services.AddTransient<IPaymentRepository, JalraRex.Core.Data.Repositories.PaymentRepository>();
            // MWST-Codes und Vorgabekonten des Mandanten der Konten-Synchronisation (VatRule, VatValidationRule, AccountValidationRule)
            services.AddTransient<IVatsProvider, VatsProvider>();
            services.AddTransient<IDefaultsProvider, DefaultsProvider>();

            return services.BuildServiceProvider();
        }

        #endregion
    }
}
