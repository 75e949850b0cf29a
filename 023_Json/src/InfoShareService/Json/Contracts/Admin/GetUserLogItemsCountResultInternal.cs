/*
 * Holds the user log item count as an int, which is 0 by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserLogItemsCountResultInternal
    {
         public  int GetUserLogItemsCountResult = default(int);
    }
}
