/*
 * Attribute that ties a table column to a list of alias strings. The column is given by table and
 * column names, by a table-field enum resolved through TzTableProvider, or by a DataColumn. When
 * an alias enum is supplied, it provides the description and the localized name, and only such
 * attributes report IsPublic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace IxtaVik
{
    public class TzDSStringAliasAttribute : Attribute
    {
        public readonly string[] Aliases;
        public readonly string ColumnName;
        public readonly Enum AliasEnum;
        private TzAliasLocNameAttribute m_locName;
        public readonly string m_tableName = string.Empty;
        public TzDSStringAliasAttribute(object aliasEnum, string tableName, string columnName, params string[] aliases)
        {
            AliasEnum = (Enum)aliasEnum;
            m_tableName = tableName.Trim();
            ColumnName = columnName;
            Aliases = aliases;
            // The localized-name attribute is looked up once here; LocName returns an empty string
            // when the enum has none.
            m_locName = TzAttributProvider.GetAttribute(AliasEnum, typeof(TzAliasLocNameAttribute)) as TzAliasLocNameAttribute;
        }
        public TzDSStringAliasAttribute(string tableName, string columnName, params string[] aliases)
        {
            m_tableName = tableName.Trim();
            ColumnName = columnName;
            Aliases = aliases;
        }
        public TzDSStringAliasAttribute(object aliasEnum, object tableField, params string[] aliases)
        {
            Enum field = (Enum)tableField;
            AliasEnum = (Enum)aliasEnum;
            // Both names come from the field enum: the table info found for it supplies the table
            // name, and its AllEnumString map supplies the column name.
            TzTableInfo info = TzTableProvider.Instance.FindTableInfoByFilter(field);
            m_tableName = info.TableName;
            ColumnName = info.AllEnumString[field];
            Aliases = aliases;
            m_locName = TzAttributProvider.GetAttribute(AliasEnum, typeof(TzAliasLocNameAttribute)) as TzAliasLocNameAttribute;
        }
        // Form [TzDSStringAlias(alias, feld, readOnly, "Name")]: das Feld ist im Ausdruck nur lesbar
        public TzDSStringAliasAttribute(object aliasEnum, object tableField, bool readOnly, params string[] aliases) : this(aliasEnum, tableField, aliases)
        {
            ReadOnly = readOnly;
        }
        public bool ReadOnly { get; set; }
        public TzDSStringAliasAttribute(object tableField, params string[] aliases)
        {
            Enum field = (Enum)tableField;
            TzTableInfo info = TzTableProvider.Instance.FindTableInfoByFilter(field);
            m_tableName = info.TableName;
            ColumnName = info.AllEnumString[field];
            Aliases = aliases;
        }
        public TzDSStringAliasAttribute(DataColumn column)
        {
            ColumnName = column.ColumnName;
            m_tableName = column.Table.TableName;
            // Built this way, the column's only alias is its own name and there is no alias enum,
            // so IsPublic is false.
            Aliases = new string[] { ColumnName };
        }
        public string TableName
        {
            // A table name that is empty after trimming is reported as "ReportFilter".
            get { return m_tableName == string.Empty ? "ReportFilter" : m_tableName; }
        }
        public string Description
        {
            get { return AliasEnum != null ? TzLocalization.GetEnumText(AliasEnum, false) : string.Empty; }
        }
        public string LocName
        {
            get { return m_locName != null ? m_locName.Name : string.Empty; }
        }
        public bool IsPublic
        {
            get { return (AliasEnum != null); }
        }
    }
}
