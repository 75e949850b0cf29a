/*
 * Wraps one WatchListsContract as GetWatchListsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetWatchListsResultInternal
    {
         public  WatchListsContract GetWatchListsResult = default(WatchListsContract);
    }
}
