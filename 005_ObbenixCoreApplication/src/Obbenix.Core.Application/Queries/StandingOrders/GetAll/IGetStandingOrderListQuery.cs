/*
 * Declares listing all standing orders as StandinOrderListItem entries; the call takes no filter,
 * only a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Queries.StandingOrders.GetAll
{
    public interface IGetStandingOrderListQuery
    {
        Task<IEnumerable<StandinOrderListItem>> Get(CancellationToken cancellationToken);
    }
}
