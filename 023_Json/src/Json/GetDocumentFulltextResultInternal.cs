/*
 * Single string field, which is null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentFulltextResultInternal
    {
        public string GetDocumentFulltextResult;

    }
}
