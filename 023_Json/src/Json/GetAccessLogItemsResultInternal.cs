/*
 * Holds one AccessLogItemContract array; the field stays null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAccessLogItemsResultInternal
    {
        public AccessLogItemContract[] GetAccessLogItemsResult;

    }
}
