/*
 * Row filters and cache keys for the data cache. Filters implement IsEquals, which tests one row
 * or object against a stored column/value pair or formula name. Keys pass their values in order
 * into BaseKey.KeyValues, which drives equality and hashing. The typed accessors read those values
 * back by index, so constructor argument order must match the accessor indexes.
 */
using System;
using System.Data;

namespace TelneZa.DataCache.ObbenixCache
{
    #region DataFilter

    /// <summary>
    /// Matches the "accountID" column by trimmed, case-insensitive string form, so an int 42
    /// matches a cell holding "42".
    /// </summary>
    class AccountIDFilter : DataRowFilter
    {
        public AccountIDFilter(int accountFID)
            : base("accountID", accountFID) { }
    }

    class AccountCodeFilter : DataRowFilter
    {
        public AccountCodeFilter(string code)
            : base("code", code) { }
    }

    /// <summary>
    /// dateFrom and dateUntil cast KeyValues[0] and [1], the order the constructor passes them to
    /// BaseKey.
    /// </summary>
    internal class BalKey : BaseKey
    {
        public DateTime dateFrom { get { return (DateTime)this.KeyValues[0]; } }
        public DateTime dateUntil { get { return (DateTime)this.KeyValues[1]; } }

        public BalKey(DateTime dateFrom, DateTime dateUntil)
            : base(dateFrom, dateUntil)
        {
        }
    }

    internal class CodeKey : BaseKey
    {
        public string ccCode { get { return (string)this.KeyValues[0]; } }

        public CodeKey(string ccCode)
            : base(ccCode)
        {
        }
    }

    /// <summary>
    /// Two BalanceKeys are equal only when all five values match position by position.
    /// </summary>
    internal class BalanceKey : BaseKey
    {
        public DateTime dateFrom { get { return (DateTime)this.KeyValues[0]; } }
        public DateTime dateUntil { get { return (DateTime)this.KeyValues[1]; } }
        public bool includeMonth { get { return (bool)this.KeyValues[2]; } }
        public bool plainBalance { get { return (bool)this.KeyValues[3]; } }
        public bool withMirrors { get { return (bool)this.KeyValues[4]; } }

        public BalanceKey(DateTime dateFrom, DateTime dateUntil, bool includeMonth, bool plainBalance, bool withMirrors)
            : base(dateFrom, dateUntil, includeMonth, plainBalance, withMirrors)
        {
        }
    }

    internal class ClientKey : BaseKey
    {
        public int clientID { get { return (int)this.KeyValues[0]; } }

        public ClientKey(int clientID) : base(clientID) { }
    }

    internal class DateKey : BaseKey
    {
        public DateKey(DateTime date) : base(date) { }
    }

    internal class FRFilter : IDataFilter
    {
        private string treeName;
        private string formulaName;
        private bool withTreeName;

        public FRFilter(string treeName, string formulaName)
        {
            this.treeName = treeName;
            this.formulaName = formulaName;
            // With a null or empty tree name, only the bare formula name is compared against the
            // row's "name" column.
            this.withTreeName = !string.IsNullOrEmpty(treeName);
        }

        public bool IsEquals(object data)
        {
            // Only DataRow is accepted here; any other input throws, with no reflection fallback
            // as in DataRowFilter.
            if (!(data is DataRow))
            {
                throw new Exception("Data not is DataRow");
            }

            var dr = data as DataRow;
            // Example: treeName "T1" and formulaName "Sum" give "T1\Sum", which matches a row with
            // treeName "t1" and name "sum" because the comparison ignores case.
            var f = withTreeName ? treeName + @"\" + formulaName : formulaName;
            var t = withTreeName ? dr["treeName"].ToString() + @"\" + dr["name"].ToString() : dr["name"].ToString();

            return StringComparer.OrdinalIgnoreCase.Compare(f, t) == 0;
        }
    }

    internal class DataRowFilter : IDataFilter
    {
        private string _columnName;
        private object _value;
        private bool _caseSensitive;

        public DataRowFilter(string columnName, object value, bool caseSensitive = false)
        {
            // A filter with no column and no value is allowed and matches everything (see
            // IsEquals). A value without a column is rejected.
            if (string.IsNullOrEmpty(columnName) && value != null)
            {
                throw new ArgumentNullException("columnName");
            }
            _columnName = columnName;
            _value = value;
            _caseSensitive = caseSensitive;
        }

        public bool IsEquals(object data)
        {
            if (string.IsNullOrEmpty(_columnName) && _value == null)
            {
                return true;
            }

            object propValue = null;

            if (data is DataRow)
            {
                propValue = ((DataRow)data)[_columnName];
            }
            else if (data is TzDataRow)
            {
                propValue = ((TzDataRow)data)[_columnName];
            }
            else
            {
                // Other objects are read through their first public indexer that takes one string.
                // If there is none, the filter does not match.
                bool propFound = false;
                foreach (var prop in data.GetType().GetProperties())
                {
                    var parameters = prop.GetIndexParameters();
                    if (parameters.Length == 1 && parameters[0].ParameterType.Equals(typeof(string)))
                    {
                        propValue = prop.GetValue(data, new object[] { _columnName });// indexer
                        propFound = true;
                        break;
                    }
                }
                if (!propFound)
                {
                    return false;
                }
            }

            // Both sides are trimmed. Null and DBNull cells become empty strings, so they match a
            // null filter value.
            string propValString = propValue != null ? propValue.ToString().Trim() : string.Empty;
            string valueString = _value != null ? _value.ToString().Trim() : string.Empty;
            if (!_caseSensitive)
                return StringComparer.OrdinalIgnoreCase.Compare(propValString, valueString) == 0;
            else
                return String.Compare(propValString, valueString) == 0;
        }
    }

    #endregion

    #region DataCache keys

    /// <summary>
    /// The key holds only the value in keyColumnName, so rows with equal key values give equal
    /// keys.
    /// </summary>
    internal class DataRowKey : BaseKey
    {
        public DataRowKey(string keyColumnName, DataRow row)
            : base(row[keyColumnName])
        {
        }
    }

    /// <summary>
    /// Keyed by table name alone, so two tables with the same name give equal keys.
    /// </summary>
    internal class DataTableKey : BaseKey
    {
        public DataTableKey(DataTable dt)
            : base(dt.TableName)
        {
        }
    }

    internal class IDKey : BaseKey
    {
        public IDKey(object id)
            : base(id)
        {
        }
    }

    /// <summary>
    /// A Guid-based and an int-based key never compare equal, because the element values differ in
    /// type.
    /// </summary>
    internal class TzDataRowKey<T> : BaseKey where T : struct
    {
        public TzDataRowKey(TzDataRow<T> row)
            : base(row.ID)
        {
        }
        public TzDataRowKey(Guid id)
            : base(id)
        {
        }
        public TzDataRowKey(int id)
            : base(id)
        {
        }

    }

    /// <summary>
    /// BaseKey equality ignores the key class, so a DatesKey and a BalKey with the same two dates
    /// are equal and hash alike.
    /// </summary>
    internal class DatesKey : BaseKey
    {
        public DatesKey(DateTime dateFrom, DateTime dateUntil)
            : base(dateFrom, dateUntil)
        {
        }
    }

    #endregion
}
