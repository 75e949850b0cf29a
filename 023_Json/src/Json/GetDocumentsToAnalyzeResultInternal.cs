/*
 * Holds one DocumentToAnalyzeContract array, null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentsToAnalyzeResultInternal
    {
        public DocumentToAnalyzeContract[] GetDocumentsToAnalyzeResult;

    }
}
