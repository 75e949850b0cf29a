/*
 * Holds one DocumentContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentsResultInternal
    {
        public DocumentContract[] GetDocumentsResult;

    }
}
