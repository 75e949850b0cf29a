/*
 * Carries a single web service URL string, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class WebServiceUrlContract
	{
		public string WebServiceUrl;
	}
}
