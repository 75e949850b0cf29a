/*
 * Contract for cloning a standing order by id, returning the newly created order as a DTO.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Commands.StandingOrders.Clone
{
	public interface ICloneStandingOrderUseCase
	{
		Task<StandingOrder> Clone(int standingOrderId, CancellationToken cancellationToken);
	}
}
