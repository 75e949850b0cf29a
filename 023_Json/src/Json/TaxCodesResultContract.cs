/*
 * Result wrapper that holds a request result, an edited-entries flag and a TaxCodeContract array.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaxCodesResultContract
	{
		public RequestResultContract RequestResult;
		public bool HasEditedEntries;
		public TaxCodeContract[] TaxCodes;
	}
}
