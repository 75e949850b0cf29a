/*
 * Command carrying a StandingOrder, typed to an integer result.
 */
using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{
	public class SaveStandingOrderCommand : IRequestCommand<int>
	{
		public StandingOrder StandingOrder { get; set; }
	}
}
