/*
 * Holds one SearchFolderContract field, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDefaultSearchFolderResultInternal
    {
        public SearchFolderContract GetDefaultSearchFolderResult;

    }
}
