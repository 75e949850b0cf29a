/*
 * Contract for saving a standing order DTO and returning an integer, the same type that Delete
 * takes as its id.
 */
using System.Threading;
using System.Threading.Tasks;
using DTO = Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Commands.StandingOrders.Save
{
    public interface ISaveStandingOrderUseCase
    {
        Task<int> Save(
            DTO.StandingOrder standingOrder,
            CancellationToken cancellationToken);
    }
}
