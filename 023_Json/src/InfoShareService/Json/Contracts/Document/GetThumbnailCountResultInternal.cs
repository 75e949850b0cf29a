/*
 * Holds a single thumbnail count as an int, which is 0 by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetThumbnailCountResultInternal
    {
         public  int GetThumbnailCountResult = default(int);
    }
}
