using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Application.Providers;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Providers.Currencies;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Providers.PaymentOrders;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Application.Services.Reports;
using Obbenix.Core.Data.Repositories;
using Obbenix.Core.Infrastructure.CRUD;
using Obbenix.Core.Infrastructure.Providers;
using Obbenix.Core.Infrastructure.Repositories;

namespace Obbenix.Core.Infrastructure.Extensions
{
    public static class ServiceCollectionExtensions
    {
        // EF-Kontext auf der Verbindung und Transaktion des Servers, dazu die Repositories und Provider darüber
        public static IServiceCollection AddEntityFrameworkRepositories(this IServiceCollection services)
        {
            services.AddTransient(sp => sp.GetService<IObbenixContextProvider>().GetContext());
            services.AddTransient<IObbenixContextProvider, ObbenixContextProvider>();
            services.AddTransient<IDbCreator, DbCreator>();

            services.AddTransient<IFileRepository, EfFileRepository>();
            services.AddTransient<IAccountRepository, AccountRepository>();
            services.AddTransient<ICamtReportRepository, CamtReportRepository>();
            services.AddTransient<IStandingOrderRepository, StandingOrderRepository>();
            services.AddTransient<IReportRepository, ClientReportRepository>();
            services.AddTransient<IReconciliationSettingsRepository, ReconciliationSettingsRepository>();

            services.AddTransient<IClientConfigProvider, ClientConfigProvider>();
            services.AddTransient<IClientInfosProvider, ClientInfosProvider>();
            services.AddTransient<ICurrencyProvider, CurrencyProvider>();
            services.AddTransient<IFiscalYearsProvider, FiscalYearsProvider>();
            services.AddTransient<IPaymentOrdersProvider, PaymentOrdersProvider>();

            return services;
        }
    }
}
