/*
 * Holds an array of VersionItemContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetVersionListItemsResultInternal
    {
         public  VersionItemContract[] GetVersionListItemsResult = default(VersionItemContract[]);
    }
}
