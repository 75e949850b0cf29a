/*
 * Envelope whose one field holds the RequestResultContract returned for company updates.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCompaniesResultInternal
	{
		public RequestResultContract UpdateCompaniesResult;
	}
}
