/*
 * Holds one int count field, which reads zero until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAccessLogItemsCountResultInternal
    {
        public int GetAccessLogItemsCountResult;

    }
}
