/*
 * Handles a clone-standing-order command sent through MediatR by passing the command's standing
 * order id and cancellation token to the injected clone use case and returning its standing order
 * DTO.
 */
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Commands.StandingOrders.Clone;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class CloneStandingOrdeQueryHandler : IRequestHandler<CloneStandingOrderCommand, Core.Common.DTO.StandingOrders.StandingOrder>
    {
        private readonly ICloneStandingOrderUseCase _cloneStandingOrder;
        public CloneStandingOrdeQueryHandler(
            ICloneStandingOrderUseCase cloneStandingOrder
        )
        {
            _cloneStandingOrder = cloneStandingOrder;
        }

        public Task<Core.Common.DTO.StandingOrders.StandingOrder> Handle(CloneStandingOrderCommand request, CancellationToken cancellationToken)
        {

            // The task is returned without awaiting, so the use case's result, faults and
            // cancellation reach the MediatR caller unchanged.
            return _cloneStandingOrder.Clone(request.StandingOrderId, cancellationToken);
        }
    }
}
