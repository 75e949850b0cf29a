/*
 * Holds one DocumentContract field for a version, null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentVersionResultInternal
    {
        public DocumentContract GetDocumentVersionResult;

    }
}
