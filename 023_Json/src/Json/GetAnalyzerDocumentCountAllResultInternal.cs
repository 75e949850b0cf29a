/*
 * Holds one int field, which reads zero before it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnalyzerDocumentCountAllResultInternal
    {
        public int GetAnalyzerDocumentCountAllResult;

    }
}
