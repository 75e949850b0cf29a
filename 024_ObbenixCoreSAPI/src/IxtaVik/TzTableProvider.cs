using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Linq;
using System.Security;

#if !CLR2
#endif

namespace IxtaVik
{
	/// <summary>
	/// Класс провайдер таблиц. Поддерживает множество свойств объекта таблицы.
	/// </summary>
	public class TzTableProvider
	{
        public readonly Type tableEnumType;

        public readonly Dictionary<string, TzTableInfo> dictTablesByString;
        public readonly Dictionary<System.Enum, TzTableInfo> dictTablesByEnum;
        public readonly Dictionary<System.Enum, string> dictEnumString;
        public readonly Dictionary<System.Enum, TzTableInfo> dictFindByFilter;

        public readonly Dictionary<string, System.Enum> dictStringEnum;
        public readonly List<System.Enum> enumList;
        public readonly List<TzTableInfo> tableInfoList;

        #region Indexer

        public TzTableInfo this[string tableName]
        {
            get
            {
                if (dictTablesByString.ContainsKey(tableName))
                    return dictTablesByString[tableName];
                else
                    return null;
            }
        }

        public TzTableInfo this[System.Enum tableEnum]
        {
            get
            {
                if (dictTablesByEnum.ContainsKey(tableEnum))
                    return dictTablesByEnum[tableEnum];
                else
                    return null;
            }
        }

        #endregion Indexer

        public TzFilter AllTableFilter
        {
            get
            {
                TzFilter res = new TzFilter();
                foreach (TzTable ts in tableInfoList.Select(t => t.Table))
                    res = res | ts;
                return res;
            }
        }

        #region Constructor

        protected TzTableProvider(Type tableEnumType)
        {
            this.tableEnumType = tableEnumType;
            enumList = TzAttributProvider.GetEnums(tableEnumType);
            int countElements = enumList.Count;

            tableInfoList = new List<TzTableInfo>(countElements);

            dictTablesByString = new Dictionary<string, TzTableInfo>(countElements);
            dictTablesByEnum = new Dictionary<System.Enum, TzTableInfo>(countElements);
            dictEnumString = new Dictionary<System.Enum, string>(countElements);

            dictStringEnum = new Dictionary<string, System.Enum>(countElements);
            dictFindByFilter = new Dictionary<System.Enum, TzTableInfo>();

            foreach (System.Enum table in enumList)
            {
                TzTableInfo info = new TzTableInfo(table);

                tableInfoList.Add(info);

                dictTablesByString.Add(info.TableName, info);
                dictTablesByEnum.Add(table, info);
                dictEnumString.Add(table, info.TableName);

                dictStringEnum.Add(info.TableName, table);
            }
        }

        public static TzTableProvider Instance = new TzTableProvider(typeof(TzTable));

        public static void CreateInstance(Type tableEnumType)
        {
            Instance = new TzTableProvider(tableEnumType);
        }

        public bool ContainTable(string tableName)
        {
            return dictTablesByString.ContainsKey(tableName);
        }

        #endregion Constructor

        public System.Enum GetTableEnum(string tableName)
        {
            return dictStringEnum[tableName];
        }

        public string GetTableName(System.Enum tableEnum)
        {
            return dictEnumString[tableEnum];
        }

        public TzTableInfo FindTableInfoByFilter(System.Enum refEnum)
        {
            TzTableInfo res = null;
            bool isCached = true;

            if (dictFindByFilter.ContainsKey(refEnum))
                res = dictFindByFilter[refEnum];
            else
                isCached = false;

            if (!isCached)
            {
                foreach (TzTableInfo tableInfo in tableInfoList)
                {
                    Type filterType = tableInfo.settingsAttribute.FilterType;
                    Type frnFilterType = tableInfo.settingsAttribute.ForeignFilterType;
                    if (refEnum.GetType() == filterType || refEnum.GetType() == frnFilterType)
                    {
                        res = tableInfo;
                        break;
                    }
                }
                dictFindByFilter.Add(refEnum, res);
            }

            return res;
        }
    }
}
