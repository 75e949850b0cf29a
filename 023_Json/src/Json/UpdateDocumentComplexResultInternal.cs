/*
 * Envelope whose one field holds the DocumentContract returned by a complex document update.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateDocumentComplexResultInternal
	{
		public DocumentContract UpdateDocumentComplexResult;
	}
}
