/*
 * Result wrapper that pairs a request result and an edited-entries flag with a ServiceTypeContract
 * array.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class ServiceTypesResultContract
	{
		public RequestResultContract RequestResult;
		public bool HasEditedEntries;
		public ServiceTypeContract[] ServiceTypes;
	}
}
