/*
 * Saves the standing order carried by the command through the injected use case and returns the
 * int that the use case yields.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.StandingOrders.Save;
using Obbenix.Core.Messages.StandingOrders;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class SaveStandingOrderCommandHandler:IRequestHandler<SaveStandingOrderCommand, int>
    {
        /// <summary>
        /// Unlike the other handlers' dependencies, this field is not readonly, though only the
        /// constructor assigns it.
        /// </summary>
        private ISaveStandingOrderUseCase _saveStandingOrderUseCase;

        public SaveStandingOrderCommandHandler(ISaveStandingOrderUseCase saveStandingOrderUseCase)
        {
            _saveStandingOrderUseCase = saveStandingOrderUseCase;
        }

        public Task<int> Handle(SaveStandingOrderCommand request, CancellationToken cancellationToken)
        {
            return _saveStandingOrderUseCase.Save(request.StandingOrder, cancellationToken);
        }
    }
}
