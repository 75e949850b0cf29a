/*
 * Envelope whose one field holds the RequestResultContract returned for country updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCountriesResultInternal
	{
		public RequestResultContract UpdateCountriesResult;
	}
}
