/*
 * Holds an array of InfoStoreContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetInfoStoresResultInternal
    {
         public  InfoStoreContract[] GetInfoStoresResult = default(InfoStoreContract[]);
    }
}
