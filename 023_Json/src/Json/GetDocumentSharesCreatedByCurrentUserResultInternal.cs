/*
 * Holds one DocumentShareContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentSharesCreatedByCurrentUserResultInternal
    {
        public DocumentShareContract[] GetDocumentSharesCreatedByCurrentUserResult;

    }
}
