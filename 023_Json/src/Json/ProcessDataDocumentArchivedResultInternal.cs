/*
 * Wraps a document-archived result under one field of its own type.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessDataDocumentArchivedResultInternal {
        public WDP_ProcessDataDocumentArchivedContract ProcessDataDocumentArchivedResult;
    }
}
