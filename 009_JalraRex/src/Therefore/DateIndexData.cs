/*
 * A date field value as ISO 8601 and display text, keyed by field.
 */
using Newtonsoft.Json;
namespace Therefore
{
    public class DateIndexData
    {
        public string DataISO8601Value { get; set; }
        public string DataValue { get; set; }
        public string FieldName { get; set; }
        public int FieldNo { get; set; }
    }
}
