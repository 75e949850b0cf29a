/*
 * Loads one standing order by id and maps it to the DTO with the localizer; a missing order yields
 * null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.StandingOrders;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Common.Localization;

namespace Obbenix.Core.Application.Queries.StandingOrders.Get
{
    public class GetStandingOrderQuery : IGetStandingOrderQuery
    {
        private IStandingOrderRepository _standingOrderRepository;

        private readonly ITextLocalizer _localizer;

        public GetStandingOrderQuery(
            IStandingOrderRepository standingOrderRepository,
            ITextLocalizer localizer)
        {
            _standingOrderRepository = standingOrderRepository;
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public async Task<StandingOrder> Get(int statndinOrderId, CancellationToken cancellationToken)
        {
            var item= await _standingOrderRepository.GetById(statndinOrderId, cancellationToken);
            if (item == null)
            {
                // Null is returned instead of throwing, so callers must check for it.
                return null;
            }

            return StandingOrderMapper.Map(item,_localizer);
        }
    }
}
