/*
 * Recomputes a standing order from explicit values instead of a template. Order type, periodicity,
 * invoice count, start date, amounts, exchange rate, currency and invoices from the query go to
 * the injected use case, and its StandingOrder is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.StandingOrders.Generate;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class RegenerateStandingOrderQueryHandler : IRequestHandler<RegenerateStadingOrderQuery, StandingOrder>
    {
        private readonly IRegenerateStandingOrderUseCase _generateStandingOrder;

        public RegenerateStandingOrderQueryHandler(IRegenerateStandingOrderUseCase generateStandingOrder)
        {
            _generateStandingOrder = generateStandingOrder;
        }

        public Task<StandingOrder> Handle(RegenerateStadingOrderQuery request,
            CancellationToken cancellationToken)
        {
            // The ten arguments are positional, so their order has to follow the Generate
            // signature.
            return _generateStandingOrder.Generate(
                request.OrderType,
                request.Periodicity,
                request.InvoiceCount, 
                request.StartDate,
                request.Amount,
                request.ForeignAmount,
                request.ExchangeRate,
                request.CurrencyCode,
                request.Invoices,
                cancellationToken);
        }
    }
}
