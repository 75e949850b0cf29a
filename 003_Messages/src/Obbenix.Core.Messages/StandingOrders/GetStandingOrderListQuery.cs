/*
 * Parameterless query typed to a sequence of StandinOrderListItem entries.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{
	public class GetStandingOrderListQuery : IRequestQuery<IEnumerable<StandinOrderListItem>>
	{
	}
}
