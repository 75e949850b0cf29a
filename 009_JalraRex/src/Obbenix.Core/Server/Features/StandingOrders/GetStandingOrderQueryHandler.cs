/*
 * Loads one standing order by the request's id through the injected query and returns it.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.StandingOrders.Get;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;
using GetStandingOrderQuery = Obbenix.Core.Messages.StandingOrders.GetStandingOrderQuery;

namespace Obbenix.Core.Server.Features.StandingOrders
{
    /// <summary>
    /// The using alias makes the name GetStandingOrderQuery refer to the Messages type, even though
    /// the application Get query namespace is imported too.
    /// </summary>
    public class GetStandingOrderQueryHandler : 
        IRequestHandler<GetStandingOrderQuery, StandingOrder>
    {
        private readonly IGetStandingOrderQuery _getStandingOrderQuery;

        public GetStandingOrderQueryHandler(IGetStandingOrderQuery getStandingOrderQuery)
        {
            _getStandingOrderQuery = getStandingOrderQuery;
        }

        public Task<StandingOrder> Handle(GetStandingOrderQuery request,
            CancellationToken cancellationToken)
        {
            return _getStandingOrderQuery.Get(request.StandingOrderId, cancellationToken); 
        }
    }
}
