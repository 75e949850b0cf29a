/*
 * Registers the Entity Framework data layer with dependency injection: a context provider, the
 * ObbenixContext obtained from it, and one concrete repository for each repository interface.
 * Every registration is transient, so each resolution runs the factory or constructor again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Data.Repositories;
using Obbenix.Core.Server.DocumentService;
using Obbenix.Core.Server.Domain.Accounting;
using Obbenix.Core.Server.Domain.VAT;
using Obbenix.Core.Server.Domain.Transactions;
using Obbenix.Core.Server.Domain.FiscalYears;
using Obbenix.Core.Server.Domain.CamtReports;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Server.Domain.PaymentOrders;

namespace Obbenix.Core.Data.Extensions;

public static class ServiceCollectionaExtensions
{
  public static IServiceCollection AddEntityFrameworkRepositories(this IServiceCollection services)
  {
    // Consumers that ask for ObbenixContext get whatever the provider's GetContext returns. The
    // lambda runs only at resolution time, so the provider can be registered after it.
    services.AddTransient(sp => sp.GetService<IObbenixContextProvider>().GetContext());
    services.AddTransient<IObbenixContextProvider, ObbenixContextProvider>();

    // Each repository is bound to its interface here. Changing an implementation means swapping
    // the class on its line.
    services.AddTransient<IFileRepository, EfFileRepository>();
    services.AddTransient<IAccountRepository, AccountRepository>();
    services.AddTransient<IVatRepository, VatRepository>();
    services.AddTransient<IPostingRepository, PostingRepository>();
    services.AddTransient<IFiscalYearRepository, FiscalYearRepository>();
    services.AddTransient<ICamtReportRepository, CamtReportRepository>();
    services.AddTransient<IBankAccountRepository, BankAccountRepository>();
    services.AddTransient<IBankAccountSettingsRepository, BankAccountSettingsRepository>();
    services.AddTransient<IInvoiceRepository, InvoiceRepository>();
    services.AddTransient<IPaymentOrderRepository, PaymentOrderRepository>();
    services.AddTransient<IReconciliationSettingsRepository, ReconciliationSettingsRepository>();

    // Returns the same collection so further registrations can be chained.
    return services;
  }
}
