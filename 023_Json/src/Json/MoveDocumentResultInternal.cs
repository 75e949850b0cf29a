/*
 * Wraps a document contract under the field MoveDocumentResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MoveDocumentResultInternal {
        public DocumentContract MoveDocumentResult;
    }
}
