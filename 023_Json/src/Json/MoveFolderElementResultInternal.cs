/*
 * Wraps a folder path contract under the field MoveFolderElementResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MoveFolderElementResultInternal {
        public FolderPathContract MoveFolderElementResult;
    }
}
