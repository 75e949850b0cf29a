/*
 * Holds one DocumentShareContract array, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentSharesForCurrentUserResultInternal
    {
        public DocumentShareContract[] GetDocumentSharesForCurrentUserResult;

    }
}
