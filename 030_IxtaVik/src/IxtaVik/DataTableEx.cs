/*
 * DataTable and DataSet extensions. They filter a table into a copy with the same schema and index
 * TzDataTable rows by ID or group them by a field value. Other helpers append the one-row "_INIT_"
 * and "Settings" tables to a DataSet. A DataSet rejects a second table with the same name, so only
 * one of the two AddInitTable overloads can be used per DataSet, once.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    public static class DataTableHelper
    {
        /// <summary>
        /// Копия таблицы, включающая строки, удовлетворяющие заданнному условию
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static DataTable CloneWhere(this DataTable dt, Func<DataRow, bool> predicate)
        {
            // Clone copies only the schema and constraints. ImportRow then copies each matching
            // row with its values and row state, leaving the source table unchanged.
            var clone = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                if (predicate(row))
                    clone.ImportRow(row);
            }
            return clone;
        }

        public static IDictionary<int, TzDataRow> ToDictionary(this DataTable dt)
        {
            var dict = new Dictionary<int, TzDataRow>();
            foreach (TzDataRow row in new TzDataTable(dt).Rows)
                dict.Add(row.ID, row);
            return dict;
        }

        public static IDictionary<T, List<TzDataRow>> ToDictionary<T>(this DataTable dt, Enum groupField)
        {
            var dict = new Dictionary<T, List<TzDataRow>>();
            foreach (TzDataRow row in new TzDataTable(dt).Rows)
            {
                // The cast unboxes the field value, so T must match the stored type exactly: an
                // int column read as long, or a DBNull value, throws InvalidCastException.
                var key = (T)row[groupField].Value;
                List<TzDataRow> values;
                // The first row with a new key creates its list, and later rows with that key are
                // appended, so rows keep their table order within each group.
                if (!dict.TryGetValue(key, out values))
                {
                    values = new List<TzDataRow>();
                    dict.Add(key, values);
                }
                values.Add(row);
            }

            return dict;
        }

        public static void AddInitTable(this DataSet ds, string clientGuid, bool withValidation = false, string userLogin = null)
        {
            var initTable = ds.Tables.Add("_INIT_");
            initTable.Columns.Add("clientGuid", typeof(Guid));
            initTable.Columns.Add("isSysUser", typeof(bool));
            initTable.Columns.Add("userLogin", typeof(string));
            initTable.Columns.Add("withValidation", typeof(bool));
            initTable.Columns.Add("fireEvent", typeof(bool));
            // isSysUser and fireEvent are always false here, and a null login is stored as an
            // empty string rather than DBNull.
            initTable.Rows.Add(clientGuid, false, userLogin == null ? string.Empty : userLogin, withValidation, false);
        }

        public static DataSet AddInitTable(this DataSet ds, bool withValidation = true)
        {
            var initTable = ds.Tables.Add("_INIT_");
            initTable.Columns.Add("withValidation", typeof(bool));
            initTable.Rows.Add(withValidation);
            return ds;
        }

        public static DataSet AddSettings(this DataSet ds, bool withWarning = false)
        {
            var settingsTable = ds.Tables.Add("Settings");
            settingsTable.Columns.Add("withWarning", typeof(bool));
            settingsTable.Rows.Add(withWarning);
            return ds;
        }
    }
}
