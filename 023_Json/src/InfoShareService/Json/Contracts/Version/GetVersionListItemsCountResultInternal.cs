/*
 * Holds the version list item count as an int, which is 0 by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetVersionListItemsCountResultInternal
    {
         public  int GetVersionListItemsCountResult = default(int);
    }
}
