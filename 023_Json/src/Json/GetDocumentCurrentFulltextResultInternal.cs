/*
 * Holds one string of text, null rather than empty until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentCurrentFulltextResultInternal
    {
        public string GetDocumentCurrentFulltextResult;

    }
}
