using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{

	public class GetStandingOrderQuery : IRequestQuery<StandingOrder>
	{
		/// <summary>
		/// Id of standings order
		/// </summary>
		public int StandingOrderId { get; set; }
	}
}
