/*
 * Request message that carries one standing order id and expects a StandingOrder result.
 */
using MediatR;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Messages.StandingOrders
{
    public class CloneStandingOrderCommand : IRequestCommand<StandingOrder>
    {
        public int StandingOrderId { get; set; }
    }
}
