/*
 * Thumbnail count for one combination of document, document data and rendition id.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class ThumbnailCountsResultContract
	{
		public string DocumentId;
		public string DocumentDataId;
		public string RenditionId;
		public int Count;
	}
}
