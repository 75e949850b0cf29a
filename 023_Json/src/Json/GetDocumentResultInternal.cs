/*
 * Wraps a single DocumentContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentResultInternal
    {
        public DocumentContract GetDocumentResult;

    }
}
