/*
 * Two bool option flags; both read false until they are set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentOptionsContract
    {
        public bool IgnoreDocumentNotFoundExceptions;
        public bool IgnoreNotEnoughRightsException;

    }
}
