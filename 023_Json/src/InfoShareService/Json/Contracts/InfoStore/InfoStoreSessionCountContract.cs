/*
 * Pairs a store Id with its long SessionCount, which is 0 by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InfoStoreSessionCountContract
    {
         public  string Id = default(string);
         public  long SessionCount = default(long);
    }
}
