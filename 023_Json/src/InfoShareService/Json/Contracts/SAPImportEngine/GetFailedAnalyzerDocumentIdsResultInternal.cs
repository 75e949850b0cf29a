/*
 * Holds document ids as a string array, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFailedAnalyzerDocumentIdsResultInternal
    {
         public  string[] GetFailedAnalyzerDocumentIdsResult = default(string[]);
    }
}
