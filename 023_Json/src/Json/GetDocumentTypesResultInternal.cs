/*
 * Holds one DocumentTypesResultContract reference, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentTypesResultInternal
    {
        public DocumentTypesResultContract GetDocumentTypesResult;

    }
}
