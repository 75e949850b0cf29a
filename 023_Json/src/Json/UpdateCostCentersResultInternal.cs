/*
 * Envelope whose one field holds the RequestResultContract returned for cost center updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCostCentersResultInternal
	{
		public RequestResultContract UpdateCostCentersResult;
	}
}
