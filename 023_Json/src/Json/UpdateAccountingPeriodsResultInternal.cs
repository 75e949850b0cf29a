/*
 * Envelope whose one field holds the RequestResultContract returned for accounting period updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateAccountingPeriodsResultInternal
	{
		public RequestResultContract UpdateAccountingPeriodsResult;
	}
}
