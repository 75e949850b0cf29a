/*
 * Single DocumentShareContract array field, null before assignment.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentSharesResultInternal
    {
        public DocumentShareContract[] GetDocumentSharesResult;

    }
}
