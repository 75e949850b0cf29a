/*
 * Maps a row object between its typed properties and ADO.NET DataRow and DataTable form. Property
 * lookups go through one static PropertiesProvider shared by all instances and keyed by the
 * runtime type, so each subclass exposes its own properties. Names with no matching property fall
 * back to a per-instance case-insensitive dictionary of extra values, which the string indexer
 * fills and ExportToDataTable appends as extra columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using TelneZa.Mapper;

namespace TelneZa
{
    public class TzDataRow
    {
        /// <summary>
        /// Created on the first write of an unknown name; it holds only non-null values because
        /// writing null removes the key.
        /// </summary>
        Dictionary<string, object> dictValues;

        internal string TableName
        {
            get
            {
                var map = GetType();
                var n = map.GetAttributeValue((MapAttribute a) => a.Alias);

                return n;
            }
        }

        [MapHide]
        internal object this[string propertyName]
        {
            get
            {
                // Real properties take precedence over extra values; a name found in neither
                // throws ArgumentException carrying that name.
                var nameMap = propProvider.GetTypeProperties(GetType());
                if (!nameMap.ContainsKey(propertyName))
                {
                    if (dictValues != null && dictValues.ContainsKey(propertyName))
                    {
                        return dictValues[propertyName];
                    }

                    throw new ArgumentException(propertyName);
                }

                return nameMap[propertyName].GetValue(this);
            }

            set
            {
                var nameMap = propProvider.GetTypeProperties(GetType());
                if (!nameMap.ContainsKey(propertyName))
                {
                    // Writing null to a name not yet stored adds nothing, and writing null to a
                    // stored name removes it, so the dictionary never keeps null.
                    if (dictValues == null) dictValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                    if (!dictValues.ContainsKey(propertyName))
                    {
                        if (value != null) dictValues.Add(propertyName, value);
                        return;
                    }
                    else
                    {
                        if (value == null) dictValues.Remove(propertyName);
                        else dictValues[propertyName] = value;
                        return;
                    }
                }

                nameMap[propertyName].SetValue(this, value, null);
            }
        }

        static PropertiesProvider propProvider = new PropertiesProvider();

        public TzDataRow()
        {
            Reset();
        }

        /// <summary>
        /// Try to initialize the values with -1 for fields
        /// named 'ID' or ending by 'FID'
        /// </summary>
        public virtual void Reset()
        {
            var nameMap = propProvider.GetTypeProperties(GetType());
            var list = nameMap.Values;
            foreach (PropertyInfo pi in list)
            {
                // For example, int properties ID and ParentFID become -1, while a long ID or a
                // string ending in FID is left unchanged.
                if (pi.Name == "ID" || pi.Name.EndsWith("FID"))
                {
                    if (pi.PropertyType == typeof(int))
                    {
                        pi.SetValue(this, -1, null);
                    }
                }
            }
        }

        internal TzDataRow(DataRow dr)
        {
            // Unlike the public constructor, this one does not run Reset; the values come from the
            // DataRow.
            Import(dr);
        }

        #region Import/Export
        internal virtual void Import(DataRow dr)
        {
            var mapper = TelneZa.Mapper.DataTableMapper.Mapper;
            mapper.MapSingle(dr, this);
        }

        internal virtual void Import(TzDataRow row)
        {
            var nameMap = propProvider.GetTypeProperties(GetType());
            var nameMapRow = propProvider.GetTypeProperties(row.GetType());

            // Only names present on both types are copied; extra dictionary values of the source
            // row are not copied.
            foreach (var pi in nameMap.Keys)
            {
                if (nameMapRow.ContainsKey(pi))
                {
                    nameMap[pi].SetValue(this, nameMapRow[pi].GetValue(row, null), null);
                }
            }
        }

        internal DataTable ExportToDataTable(params string[] columns)
        {
            var mapper = TelneZa.Mapper.DataTableMapper.Mapper;
            var dt = mapper.MapSingle(this);

            if (columns.Length > 0)
            {
                var hashColumns = new HashSet<string>(columns, StringComparer.OrdinalIgnoreCase);

                // The index advances only when a column is kept, because RemoveAt shifts later
                // columns down: with columns A, B, C and filter b, A is removed at 0, B is kept at
                // 0, and C is removed at 1.
                for (int i = 0; i < dt.Columns.Count; )
                {
                    DataColumn c = dt.Columns[i];
                    if (!hashColumns.Contains(c.ColumnName))
                    {
                        dt.Columns.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            // Extra values are added after filtering, so they are exported whatever columns were
            // requested; each column takes its value's runtime type, which never meets null since
            // the setter removes nulls.
            if (dictValues != null)
            {
                foreach (string key in dictValues.Keys)
                {
                    object v = dictValues[key];
                    dt.Columns.Add(key, v.GetType());
                    dt.Rows[0][key] = v;
                }
            }

            return dt;
        }

        internal DataRow ExportToDataRow(DataTable dt)
        {
            var dtRow = ExportToDataTable();
            // ImportRow copies the single exported row into dt, so the row returned is that copy
            // at the end of dt.
            dt.ImportRow(dtRow.Rows[0]);
            return dt.Rows[dt.Rows.Count -1];
        }

        internal DataTable CreateTableSchema()
        {
            DataTable dt = this.ExportToDataTable();
            // Clearing the rows keeps every column, including those for extra values.
            dt.Rows.Clear();

            return dt;
        }
        #endregion

        internal T GetPropertyValue<T>(string propertyName)
        {
            // Goes through the indexer, so extra values are reachable too; the cast throws if the
            // stored type does not match T.
            return (T)this[propertyName];
        }

        internal void SetPropertyValue<T>(string propertyName, T value)
        {
            this[propertyName] = value;
        }
    }
}
