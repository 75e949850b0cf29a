/*
 * Builds one TzTableInfo for each member of a table enum type and indexes them by table name and
 * by enum, so callers can translate between the two and reach table metadata. The static Instance
 * starts on TzTable, and CreateInstance replaces it. FindTableInfoByFilter maps a filter enum
 * value to the table whose settings name that value's enum type, and caches each answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik {
    public class TzTableProvider {
        /// <summary>
        /// Public and reassignable, so code that holds an earlier reference keeps the old provider
        /// after CreateInstance.
        /// </summary>
        public static TzTableProvider Instance = new TzTableProvider(typeof(TzTable));

        public readonly Type tableEnumType;
        public readonly Dictionary< string, TzTableInfo > dictTablesByString;
        public readonly Dictionary< Enum, TzTableInfo > dictTablesByEnum;
        public readonly Dictionary< Enum, string > dictEnumString;
        public readonly Dictionary< Enum, TzTableInfo > dictFindByFilter;
        public readonly Dictionary< string, Enum > dictStringEnum;
        public readonly List< Enum > enumList;
        public readonly List< TzTableInfo > tableInfoList;

        /// <summary>
        /// Both indexers return null for unknown keys, while GetTableEnum and GetTableName throw
        /// KeyNotFoundException.
        /// </summary>
        public TzTableInfo this[ string tableName ] {
            get { return dictTablesByString.ContainsKey( tableName ) ? dictTablesByString[ tableName ] : null; }
        }
        public TzTableInfo this[ Enum tableEnum ] {
            get { return dictTablesByEnum.ContainsKey( tableEnum ) ? dictTablesByEnum[ tableEnum ] : null; }
        }

        public TzFilter AllTableFilter {
            get {
                var res = new TzFilter();
                // Combines every known table into one filter with the | operator of TzFilter.
                foreach ( TzTable table in from TzTableInfo t in tableInfoList select t.Table ) {
                    res |= table;
                }
                return res;
            }
        }

        protected TzTableProvider( Type tableEnumType ) {
            this.tableEnumType = tableEnumType;
            this.enumList = TzAttributProvider.GetEnums( tableEnumType );

            int dim = enumList.Count;

            tableInfoList = new List< TzTableInfo >( dim );
            dictTablesByString = new Dictionary< string, TzTableInfo >( dim );
            dictTablesByEnum = new Dictionary< Enum, TzTableInfo >( dim );
            dictEnumString = new Dictionary< Enum, string >( dim );
            dictStringEnum = new Dictionary< string, Enum >( dim );
            // Created without a capacity because FindTableInfoByFilter fills this cache lazily.
            dictFindByFilter = new Dictionary< Enum, TzTableInfo >();

            foreach ( var item in enumList ) {
                var info = new TzTableInfo( item );
                this.tableInfoList.Add( info );
                // Add throws ArgumentException if two enum members yield the same TableName, so
                // table names must be unique.
                this.dictTablesByString.Add( info.TableName, info );
                this.dictTablesByEnum.Add( item, info );
                this.dictEnumString.Add( item, info.TableName );
                this.dictStringEnum.Add( info.TableName, item );
            }
        }

        public static void CreateInstance( Type tableEnumType ) {
            Instance = new TzTableProvider( tableEnumType );
        }

        public bool ContainTable( string tableName ) {
            return dictTablesByString.ContainsKey( tableName );
        }

        public Enum GetTableEnum( string tableName ) {
            return dictStringEnum[ tableName ];
        }

        public string GetTableName( Enum tableEnum ) {
            return dictEnumString[ tableEnum ];
        }

        public TzTableInfo FindTableInfoByFilter( Enum refEnum ) {
            TzTableInfo info = null;
            bool res = true;
            if ( dictFindByFilter.ContainsKey( refEnum ) ) {
                info = dictFindByFilter[ refEnum ];
            } else {
                res = false;
            }

            if ( !res ) {
                foreach ( var item in tableInfoList ) {
                    var filterFieldType = item.settingsAttribute.FilterType;
                    var foreignFilterFieldType = item.settingsAttribute.ForeignFilterType;

                    // Compares runtime types, so every value of one filter enum resolves to the
                    // same table; the first table in enum order wins.
                    if ( ( refEnum.GetType() == ( filterFieldType ) ) || ( refEnum.GetType() == ( foreignFilterFieldType ) ) ) {
                        info = item;
                        break;
                    }
                }
                // Misses are cached too: an unmatched value is stored as null, and later calls
                // return null without scanning.
                dictFindByFilter.Add( refEnum, info );
            }

            return info;
        }
    }
}
