/*
 * Declares loading one standing order DTO by its integer id, with cancellation support.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Queries.StandingOrders.Get
{
    public interface IGetStandingOrderQuery
    {
        Task<StandingOrder> Get(int statndinOrderId, CancellationToken cancellationToken);
    }
}
