/*
 * Command naming by integer ID the standing order to delete.
 */
using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{
	public class DeleteStandingOrderCommand : IRequestCommand
	{
		public int StandingOrderId { get; set; }
	}
}
