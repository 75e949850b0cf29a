/*
 * Pairs an info store Id and Name with its InfoStoreConfigurationContract and a long SessionCount.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InfoStoreContract
    {
         public  string Id = default(string);
         public  StringGlobalContract Name;
         public  InfoStoreConfigurationContract Configuration;
         public  long SessionCount = default(long);
    }
}
