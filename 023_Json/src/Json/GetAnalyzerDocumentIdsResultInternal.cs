/*
 * Holds one string array of ids, null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnalyzerDocumentIdsResultInternal
    {
        public string[] GetAnalyzerDocumentIdsResult;

    }
}
