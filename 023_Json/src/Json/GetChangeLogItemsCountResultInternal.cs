/*
 * Holds one int count field, which reads zero until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetChangeLogItemsCountResultInternal
    {
        public int GetChangeLogItemsCountResult;

    }
}
