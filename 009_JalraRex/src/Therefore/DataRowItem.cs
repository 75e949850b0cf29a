/*
 * One cell of a table row, with a slot for each kind of typed index value and an access mask of
 * its own.
 */
using Newtonsoft.Json;
namespace Therefore
{
    public class DataRowItem
    {
        public DateIndexData DateIndexData { get; set; }
        public IntIndexData IntIndexData { get; set; }
        public LogicalIndexData LogicalIndexData { get; set; }
        public MoneyIndexData MoneyIndexData { get; set; }
        public SingleKeywordData SingleKeywordData { get; set; }
        public StringIndexData StringIndexData { get; set; }
        public DateTimeIndexData DateTimeIndexData { get; set; }
        public AccessMask AccessMask { get; set; }
    }
}
