/*
 * Holds per-store totals: the InfoStoreId with DocumentCount and DocumentVersionCount, both long
 * and 0 by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InfoStoreDocumentCountContract
    {
         public  string InfoStoreId = default(string);
         public  long DocumentCount = default(long);
         public  long DocumentVersionCount = default(long);
    }
}
