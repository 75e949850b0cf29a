/*
 * Holds one AnalyzerDocumentCountContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnalyzerDocumentCountResultInternal
    {
        public AnalyzerDocumentCountContract[] GetAnalyzerDocumentCountResult;

    }
}
