/*
 * Builds a read-only view of one document from a list of column definitions and a list of string
 * values. The constructor pairs the two lists by position, stores every value under its column
 * name, and turns each non-empty value into a typed FieldValue. GetColumnValue then reads from
 * that name map.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using TelbeNix;
using System.Linq;

namespace Therefore
{
    public class Document
    {
        #region Members

        private List<Column> _columns;
        private List<FieldValue> _fields;
        private Dictionary<string, string> _metadata = new Dictionary<string, string>();

        #endregion

        #region Properties

        public int DocNo { get; private set; }

        public IReadOnlyDictionary<string, string> Metadata => _metadata;

        public IReadOnlyList<Column> Columns => _columns;

        public IReadOnlyList<FieldValue> Fields => _fields;

        #endregion

        #region Constructors

        public Document(int docNo, List<Column> columns, List<string> values)
        {
            DocNo = docNo;
            _fields = new List<FieldValue>();
            var count = 0;
            foreach (var column in columns)
            {
                // Values must have at least as many entries as columns, or this indexer throws;
                // any extra values are ignored.
                var value = values[count++];
                _metadata[column.ColName] = value;
                // Null or empty values are still stored in metadata but produce no FieldValue, so
                // Fields can be shorter than Columns.
                if (!string.IsNullOrEmpty(value))
                {
                    _fields.Add(new FieldValue() { FieldID = column.FieldID, Value = value, FieldName = column.ColName, DataType = GetFieldType(column) });
                }
            }
            _columns = columns;
        }

        #endregion

        #region Methods

        public string GetColumnValue(string columnName)
        {
            var column = Columns.Where(c => c.ColName == columnName).FirstOrDefault();
            if (column != null)
            {
                if (Metadata.ContainsKey(columnName))
                {
                    return Metadata[columnName];
                }
            }
            return null;
        }

        private string GetFieldType(Column column) {
            return FieldTypeResolver.GetType(column.FieldType).Name;
        }

        #endregion
    }
}
