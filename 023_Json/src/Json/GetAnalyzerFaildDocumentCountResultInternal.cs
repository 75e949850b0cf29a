/*
 * Single int count field, zero until a value is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnalyzerFaildDocumentCountResultInternal
    {
        public int GetAnalyzerFaildDocumentCountResult;

    }
}
