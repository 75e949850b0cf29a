/*
 * Loads all standing orders and projects each into a lightweight list item for display.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Queries.StandingOrders.GetAll
{
    public class GetStandingOrderListQuery : IGetStandingOrderListQuery
    {
        private IStandingOrderRepository _standingOrderRepository;

        public GetStandingOrderListQuery(IStandingOrderRepository standingOrderRepository)
        {
            _standingOrderRepository = standingOrderRepository;
        }

        public async Task<IEnumerable<StandinOrderListItem>> Get(CancellationToken cancellationToken)
        {
            var items = await _standingOrderRepository.GetAll(cancellationToken);

            // ToList runs the projection before returning. Amount takes the value of the domain
            // amount, Periodicity casts the domain periodicity's Id to the DTO enum, and
            // Recurrences becomes its count.
            return items.Select(s => new StandinOrderListItem
            {
                Id = s.Id,
                Amount = s.Amount.Value,
                Date = s.StartDate,
                IsDebit = s.PersonRole.IsDebit,
                Name = s.Name,
                Periodicity = (Periodicity)s.Periodicity.Id,
                Recurrences = s.Recurrences.Count

            }).ToList();
        }
    }
}
