/*
 * One sort element: a column name and its sort order as a string.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class OrderByClauseElementContract{
        public string ColumnName;
        public string SortOrder;
    }
}
