/*
 * Envelope whose one field holds the DocumentContract returned by a plain document update.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateDocumentResultInternal
	{
		public DocumentContract UpdateDocumentResult;
	}
}
