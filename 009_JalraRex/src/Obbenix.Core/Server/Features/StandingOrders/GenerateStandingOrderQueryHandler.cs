/*
 * Builds a standing order from a template invoice. The template id, order type, periodicity and
 * invoice count from the query go to the injected generator, and its StandingOrder is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.StandingOrders.Generate;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class GenerateStandingOrderQueryHandler : IRequestHandler<GenerateStandingFromTemaplateOrderQuery, StandingOrder>
    {
        private readonly IGenerateStandingOrderFromTemplateUseCase _generateStandingOrder;

        public GenerateStandingOrderQueryHandler(IGenerateStandingOrderFromTemplateUseCase generateStandingOrder)
        {
            _generateStandingOrder = generateStandingOrder;
        }

        public Task<StandingOrder> Handle(GenerateStandingFromTemaplateOrderQuery request,
            CancellationToken cancellationToken)
        {
            // Only these four request fields are used, passed in this order.
            return _generateStandingOrder.Generate(
                request.TemplateInvoiceId, 
                request.OrderType, 
                request.Periodicity, 
                request.InvoiceCount, 
                cancellationToken);
        }
    }
}
