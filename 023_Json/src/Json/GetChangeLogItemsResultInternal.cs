/*
 * Holds one ChangeLogItemContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetChangeLogItemsResultInternal
    {
        public ChangeLogItemContract[] GetChangeLogItemsResult;

    }
}
