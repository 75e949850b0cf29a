/*
 * Declares create, read, update and delete persistence for domain standing orders keyed by an
 * integer id; Insert and Update return a StandingOrder, while Delete returns a bare Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.StandingOrders;

namespace Obbenix.Core.Application.Repositories
{
    public interface IStandingOrderRepository
    {
        Task<StandingOrder> Insert(StandingOrder standingOrder, CancellationToken cancellationToken);

        Task<StandingOrder> Update(StandingOrder standingOrder, CancellationToken cancellationToken);

        Task<StandingOrder> GetById(int id, CancellationToken cancellationToken);

        Task<IEnumerable<StandingOrder>> GetAll(CancellationToken cancellationToken);

        Task Delete(int id, CancellationToken cancellationToken);
    }
}
