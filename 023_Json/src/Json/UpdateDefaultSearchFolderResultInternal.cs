/*
 * Envelope whose one field holds the SearchFolderContract returned by a default search folder
 * update.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateDefaultSearchFolderResultInternal
	{
		public SearchFolderContract UpdateDefaultSearchFolderResult;
	}
}
