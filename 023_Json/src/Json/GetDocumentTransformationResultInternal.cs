/*
 * Holds one DocumentTransformationContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentTransformationResultInternal
    {
        public DocumentTransformationContract[] GetDocumentTransformationResult;

    }
}
