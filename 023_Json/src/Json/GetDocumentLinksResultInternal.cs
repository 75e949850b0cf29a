/*
 * Holds one LinkInfoContract array; the field is null before assignment.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentLinksResultInternal
    {
        public LinkInfoContract[] GetDocumentLinksResult;

    }
}
