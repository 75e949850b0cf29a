/*
 * Rebuilds a standing order from the values a caller has edited plus the invoices it already has.
 * First an accounting amount is built from amount, foreign amount, exchange rate and currency.
 * Then the date range comes from the fiscal years. The domain StandingOrder regenerates the order
 * from these values and the existing invoices, which are mapped from DTOs to domain objects. The
 * result is mapped back to the DTO with the localizer.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.StandingOrders;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders;
using OrderType = Obbenix.Core.Common.DTO.StandingOrders.OrderType;
using Periodicity = Obbenix.Core.Common.DTO.StandingOrders.Periodicity;
using Obbenix.Core.Common.Localization;
using StandingOrder = Obbenix.Core.Common.DTO.StandingOrders.StandingOrder;

namespace Obbenix.Core.Application.Queries.StandingOrders.Generate
{
    public class RegenerateStandingOrderUseCase : IRegenerateStandingOrderUseCase
    {
        private readonly IFiscalYearsProvider _fiscalYearsProvider;

        private readonly ITextLocalizer _localizer;

        public RegenerateStandingOrderUseCase(IFiscalYearsProvider fiscalYearsProvider, ITextLocalizer localizer)
        {
            _fiscalYearsProvider = fiscalYearsProvider;
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        /// <summary>
        /// Although nullable, orderType, periodicity, invoiceCount and amount are required. Reading
        /// .Value, or casting a null nullable enum to int, throws InvalidOperationException.
        /// startDate, foreignAmount and exchangeRate may be null.
        /// </summary>
        public async Task<StandingOrder> Generate(OrderType? orderType,
            Periodicity? periodicity, int? invoiceCount,
            DateTime? startDate, decimal? amount, decimal? foreignAmount,
            decimal? exchangeRate, string currencycode,
            Common.DTO.StandingOrders.StandingOrderInvoice[] existingInvoices,
            CancellationToken cancellationToken)
        {
            // The amount is built before the fiscal-year lookup, so a null amount fails before any
            // provider call.
            AccountingAmount accAmount = AccountingAmountBuilder.Create()
                .WithAmount(amount.Value)
                .WithForeignAmount(foreignAmount)
                .WithExchangeRate(exchangeRate, null)
                .OfCurrency(currencycode)
                .Build();

            var dateRange = await DateRangeProvider.GetDataRange(_fiscalYearsProvider, cancellationToken);

            // A null startDate is passed on as a null Date. existingInvoices must not be null,
            // because Select throws on a null source.
            return StandingOrderMapper.Map(
                Domain.StandingOrders.StandingOrder.Regenerate(dateRange, Domain.StandingOrders.OrderType.OfId((int)orderType),
                Domain.StandingOrders.Periodicity.OfId((int)periodicity),
                Recurrences.Of(invoiceCount.Value), startDate.HasValue ? (Date)startDate.Value : null,
                accAmount, existingInvoices.Select(i => StandingOrderMapper.Map(i, _localizer)).ToArray()), _localizer);
        }
    }
}
