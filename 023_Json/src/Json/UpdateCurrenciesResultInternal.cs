/*
 * Envelope whose one field holds the RequestResultContract returned for currency updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCurrenciesResultInternal
	{
		public RequestResultContract UpdateCurrenciesResult;
	}
}
