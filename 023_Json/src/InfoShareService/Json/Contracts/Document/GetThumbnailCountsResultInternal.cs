/*
 * Holds an array of ThumbnailCountsResultContract, the plural form of the count result.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetThumbnailCountsResultInternal
    {
         public  ThumbnailCountsResultContract[] GetThumbnailCountsResult = default(ThumbnailCountsResultContract[]);
    }
}
