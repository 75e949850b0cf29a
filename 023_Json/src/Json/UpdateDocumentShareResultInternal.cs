/*
 * Envelope whose one field holds the DocumentShareContract returned by a document share update.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateDocumentShareResultInternal
	{
		public DocumentShareContract UpdateDocumentShareResult;
	}
}
