/*
 * Envelope whose one field holds the RequestResultContract returned for cost unit updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCostUnitsResultInternal
	{
		public RequestResultContract UpdateCostUnitsResult;
	}
}
