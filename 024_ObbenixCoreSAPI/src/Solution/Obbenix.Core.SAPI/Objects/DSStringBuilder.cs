using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace IxtaVik
{
    public class TzTransactionDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> enums = base.OnGetAliasesEnums();
            enums.Add(typeof(TzAutomationStringAliases));
            enums.Add(typeof(TzTransactionStringAliases));
            return enums;
        }
    }
    public class TzInvoiceDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> enums = base.OnGetAliasesEnums();
            enums.Add(typeof(TzAutomationStringAliases));
            enums.Add(typeof(TzInvoiceStringAliases));
            return enums;
        }
    }
    public class TzReportDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> enums = base.OnGetAliasesEnums();
            enums.Add(typeof(TzAutomationStringAliases));
            enums.Add(typeof(TzReportStringAliases));
            return enums;
        }
    }
    public class TzClientDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> enums = base.OnGetAliasesEnums();
            enums.Add(typeof(TzAutomationStringAliases));
            return enums;
        }
    }
    public class TzDSStringAlias : Attribute
    {
        public readonly string[] Aliases;
        public readonly string ColumnName;
        public readonly Enum AliasEnum;
        private TzAliasLocName m_locName;
        public readonly string m_tableName = string.Empty;
        public TzDSStringAlias(object aliasEnum, string tableName, string columnName, params string[] aliases)
        {
            AliasEnum = (Enum)aliasEnum;
            m_tableName = tableName.Trim();
            ColumnName = columnName;
            Aliases = aliases;
            m_locName = TzAttributProvider.GetAttribute(AliasEnum, typeof(TzAliasLocName)) as TzAliasLocName;
        }
        public TzDSStringAlias(string tableName, string columnName, params string[] aliases)
        {
            m_tableName = tableName.Trim();
            ColumnName = columnName;
            Aliases = aliases;
        }
        public TzDSStringAlias(object aliasEnum, object tableField, params string[] aliases)
        {
            Enum field = (Enum)tableField;
            AliasEnum = (Enum)aliasEnum;
            TzTableInfo info = TzTableProvider.Instance.FindTableInfoByFilter(field);
            m_tableName = info.TableName;
            ColumnName = info.AllEnumString[field];
            Aliases = aliases;
            m_locName = TzAttributProvider.GetAttribute(AliasEnum, typeof(TzAliasLocName)) as TzAliasLocName;
        }
        public TzDSStringAlias(object tableField, params string[] aliases)
        {
            Enum field = (Enum)tableField;
            TzTableInfo info = TzTableProvider.Instance.FindTableInfoByFilter(field);
            m_tableName = info.TableName;
            ColumnName = info.AllEnumString[field];
            Aliases = aliases;
        }
        public TzDSStringAlias(DataColumn column)
        {
            ColumnName = column.ColumnName;
            m_tableName = column.Table.TableName;
            Aliases = new string[] { ColumnName };
        }
        public string TableName
        {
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

    public class TzDSStringItem
    {
        public const string pathRegex = @"\[(?<TableName>\w*)\].\[(?<ColumnName>\w*)\]";
        public const string aliasRegex = @"\[(?<AliasName>[^]]*)\]";
        public readonly string TableName;
        public readonly string ColumnName;
        private TzDSStringBuilder m_parentBuilder;
        private string m_path;
        public TzDSStringItem(string path, TzDSStringBuilder parent)
        {
            m_path = path;
            m_parentBuilder = parent;
            //[TableName].[ColumnName]
            Regex r = new Regex(pathRegex);
            Match mTable = r.Match(path);
            if (mTable.Success)
            {
                TableName = mTable.Groups["TableName"].Value;
                ColumnName = mTable.Groups["ColumnName"].Value;
                return;
            }
            //[AliasName]
            Regex a = new Regex(aliasRegex);
            Match mAlias = a.Match(path);
            if (mAlias.Success)
            {
                TzDSStringAlias alias = m_parentBuilder.Aliases[mAlias.Groups["AliasName"].Value];
                if (alias != null)
                {
                    TableName = alias.TableName;
                    ColumnName = alias.ColumnName;
                }
            }
        }
        public string Value
        {
            get
            {
                return GetValue();
            }
        }
        private string GetValue()
        {
            if (m_parentBuilder.DS.Tables.Contains("_Report_" + TableName) && m_parentBuilder.DS.Tables["_Report_" + TableName].Columns.Contains(ColumnName))
                return ConvertValue(m_parentBuilder.DS.Tables["_Report_" + TableName].Rows[0][ColumnName]);
            if (m_parentBuilder.DS.Tables.Contains(TableName) && m_parentBuilder.DS.Tables[TableName].Columns.Contains(ColumnName))
                return ConvertValue(m_parentBuilder.DS.Tables[TableName].Rows[0][ColumnName]);
            return m_path;
        }
        private string ConvertValue(object columnValue)
        {
            if (Convert.IsDBNull(columnValue) || columnValue == null)
                return string.Empty;
            if (columnValue is DateTime)
                return ((DateTime)columnValue).ToShortDateString();
            if (columnValue is decimal)
                return ((decimal)columnValue).ToString("G99");
            return columnValue.ToString();
        }
    }

    public class TzCustomIndexer<IndexerType, ItemType> : IEnumerable
    {
        private Hashtable ht;
        public TzCustomIndexer()
        {
            ht = new Hashtable();
        }

        public void Add(IndexerType indexerValue, ItemType itemValue)
        {
            ht.Add(OnFormatIndexer(indexerValue), itemValue);
        }

        public bool Contains(IndexerType indexerValue)
        {
            return ht.Contains(OnFormatIndexer(indexerValue));
        }

        protected virtual IndexerType OnFormatIndexer(IndexerType index)
        {
            return index;
        }

        public ItemType this[IndexerType index]
        {
            get { return (ItemType)ht[OnFormatIndexer(index)]; }
            set { ht[OnFormatIndexer(index)] = value; }
        }
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return ht.Keys.GetEnumerator();
        }
        #endregion
    }
    public class AliasIndexer : TzCustomIndexer<string, TzDSStringAlias>
    {
        protected override string OnFormatIndexer(string index)
        {
            return index.ToLower();
        }
    }
    public class TzAliasLocName : Attribute
    {
        public readonly int StringID;
        public readonly string DefaultName;
        public readonly string Prefix = string.Empty;
        public TzAliasLocName(int stringID, string defaultName)
        {
            StringID = stringID;
            DefaultName = defaultName;
        }
        public TzAliasLocName(string defaultName, string prefix = null)
        {
            StringID = 0;
            DefaultName = defaultName;
            Prefix = string.IsNullOrEmpty(prefix) ? string.Empty : (prefix + "_");
        }
        public string Name
        {
            get { return StringID != 0 ? TzLocalization.CreateText(StringID, DefaultName) : TzLocalization.LocalizeDef(Prefix + DefaultName, DefaultName); }
        }
    }
}
