/*
 * Predicates that select rows or objects. DataRowFilter reads one named column from a DataRow, a
 * TzDataRow or any object with a string indexer, then compares trimmed text with its stored value.
 * The account filters fix the column name. FRFilter matches TzDataRow rows by formula name,
 * optionally qualified by tree name.
 */
namespace DradaVel.DataCache.ObbenixCache;

using System.Reflection;
using System;
using IxtaVik;
using System.Data;

internal class DataRowFilter : IDataFilter
{
    private string _columnName;
    private object _value;
    private bool _caseSensitive;

    public DataRowFilter(string columnName, object value, bool caseSensitive = false)
    {
        // An empty column name is allowed only with a null value, which makes a filter that
        // matches everything.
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

        object columnValue = null;

        if (data is DataRow)
        {
            columnValue = ((DataRow)data)[_columnName];
        }
        else if (data is TzDataRow)
        {
            columnValue = ((TzDataRow)data)[_columnName].Value;
        }
        else
        {
            bool find = false;
            // Uses the first public property whose indexer takes exactly one string; objects
            // without one never match.
            foreach (var pi in data.GetType().GetProperties())
            {
                if (pi.GetIndexParameters().Length != 1 || !pi.GetIndexParameters()[0].ParameterType.Equals(typeof(System.String)))
                {
                    continue;
                }

                columnValue = pi.GetValue(data, new object[] { _columnName });

                find = true;
                break;
            }

            if (!find)
            {
                return false;
            }
        }

        // Both sides compare as trimmed text. An int 42 matches a column holding " 42 ", and an
        // empty column matches a null value.
        var d = columnValue != null ? columnValue.ToString().Trim() : string.Empty;
        var f = _value != null ? _value.ToString().Trim() : string.Empty;

        // Comparison is case-insensitive ordinal by default; the other path uses culture-aware
        // string.Compare.
        if (!_caseSensitive)
        {
            return StringComparer.OrdinalIgnoreCase.Compare(d, f) == 0;
        }
        return string.Compare(d, f) == 0;
    }
}

internal class AccountIDFilter : DataRowFilter
{
    public AccountIDFilter(int accountFID)
        : base("accountID", accountFID)
    {
    }
}

internal class AccountCodeFilter : DataRowFilter
{
    public AccountCodeFilter(string code)
        : base("code", code)
    {
    }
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
        this.withTreeName = !string.IsNullOrEmpty(treeName);
    }

    public bool IsEquals(object data)
    {
        if (!(data is TzDataRow))
            throw new Exception("Data not is TzDataRow");

        TzDataRow dataRow = data as TzDataRow;
        // With a tree name, both sides become tree\formula, so "T\F" matches treeName "t" and name
        // "f".
        string strSrc = withTreeName ? treeName + @"\" + formulaName : formulaName;
        string strDst = withTreeName ? dataRow["treeName"].StringTrimValue + @"\" + dataRow["name"].StringTrimValue : dataRow["name"].StringTrimValue;
        return StringComparer.OrdinalIgnoreCase.Compare(strSrc, strDst) == 0;
    }
}
