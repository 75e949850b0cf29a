/*
 * Result wrapper that holds a request result, an edited-entries flag and an array of translated
 * content records.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TranslatedContentsResultContract
	{
		public RequestResultContract RequestResult;
		public bool HasEditedEntries;
		public TranslatedContentContract[] TranslatedContents;
	}
}
