/*
 * Wraps a single string result under the field MergeDocumentsResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MergeDocumentsResultInternal {
        public string MergeDocumentsResult;
    }
}
