/*
 * Returns the standing order list items from the injected list query; nothing in the request is
 * read.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.StandingOrders.GetAll;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;
using GetStandingOrderListQuery = Obbenix.Core.Messages.StandingOrders.GetStandingOrderListQuery;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    public class GetStandingOrdeListrQueryHandler : IRequestHandler<GetStandingOrderListQuery, IEnumerable<StandinOrderListItem>>
    {
        private readonly IGetStandingOrderListQuery _getStandingListOrderQuery;

        public GetStandingOrdeListrQueryHandler(IGetStandingOrderListQuery getStandingListOrderQuery)
        {
            _getStandingListOrderQuery = getStandingListOrderQuery;
        }

        public Task<IEnumerable<StandinOrderListItem>> Handle(GetStandingOrderListQuery request,
            CancellationToken cancellationToken)
        {
            // Only the cancellation token is passed on, so every GetStandingOrderListQuery leads
            // to the same Get call whatever it contains.
            return _getStandingListOrderQuery.Get(cancellationToken);
        }
    }
}
