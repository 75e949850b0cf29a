/*
 * Deletes the standing order with the request's id through the injected use case, then returns
 * MediatR's empty Unit.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.StandingOrders.Delete;
using Obbenix.Core.Messages.StandingOrders;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class DeleteStandingOrderCommandHandler: IRequestHandler<DeleteStandingOrderCommand>
    {
        private readonly IDeleteStandingOrderUseCase _deleteStandingOrderUseCase;

        public DeleteStandingOrderCommandHandler(IDeleteStandingOrderUseCase deleteStandingOrderUseCase)
        {
            _deleteStandingOrderUseCase = deleteStandingOrderUseCase;
        }

        public async Task<Unit> Handle(DeleteStandingOrderCommand request,
            CancellationToken cancellationToken)
        {
            // Any failure from Delete propagates; Unit.Value is returned only after the deletion
            // task completes.
            await _deleteStandingOrderUseCase.Delete(request.StandingOrderId, cancellationToken);
            return Unit.Value;
        }
    }
}
