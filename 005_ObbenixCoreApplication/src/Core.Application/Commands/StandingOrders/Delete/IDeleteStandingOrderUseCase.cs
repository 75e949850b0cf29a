/*
 * Contract for deleting the standing order with the given integer id.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.StandingOrders.Delete
{
    public interface IDeleteStandingOrderUseCase
    {
        Task Delete(int standingOrderId, CancellationToken cancellationToken);
    }
}
