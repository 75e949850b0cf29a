/*
 * Wraps one SearchFolderContract as GetSearchFolderResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSearchFolderResultInternal
    {
         public  SearchFolderContract GetSearchFolderResult = default(SearchFolderContract);
    }
}
