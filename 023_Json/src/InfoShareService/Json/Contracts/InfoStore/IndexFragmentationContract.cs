/*
 * Holds one row of index data: the table and index name, PageCount as a long, and Fragmentation as
 * an int.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class IndexFragmentationContract
    {
         public  string Table = default(string);
         public  string IndexName = default(string);
         public  long PageCount = default(long);
         public  int Fragmentation = default(int);
    }
}
