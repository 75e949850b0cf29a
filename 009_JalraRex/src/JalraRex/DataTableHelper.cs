/*
 * Extension helpers that wrap a DataTable in TzDataTable to index its rows by ID or group them by
 * a column value. Others append small one-row parameter tables named _INIT_ or Settings to a
 * DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex {
    public static class DataTableHelper {
        /// <summary>
        /// Keys each row by its ID. Dictionary.Add throws ArgumentException if two rows share an
        /// ID, so IDs must be unique within the table.
        /// </summary>
        public static IDictionary<Int32, TzDataRow> ToDictionary(this DataTable dt) {
            IDictionary<Int32, TzDataRow> gg = new Dictionary<Int32, TzDataRow>();
            TzDataTable dtx = new TzDataTable(dt);
            foreach (TzDataRow row in dtx.Rows)
                gg.Add(row.ID, row);
            return gg;
        }
        public static IDictionary<T, List<TzDataRow>> ToDictionary<T>(this DataTable dt, Enum groupField) {
            IDictionary<T, List<TzDataRow>> d = new Dictionary<T, List<TzDataRow>>();
            TzDataTable datatable = new TzDataTable(dt);
            foreach (TzDataRow row in datatable.Rows) {
                List<TzDataRow> list;
                // The value is cast to object and then to T, so T must match the column's runtime
                // type exactly: an Int32 column read with T = Int64 throws InvalidCastException. A
                // null value also throws, either while unboxing to a value-type T or as a null
                // dictionary key.
                T groupingKey = (T)(object)row[groupField].Value;
                if (!d.TryGetValue(groupingKey, out list)) {
                    list = new List<TzDataRow>();
                    d.Add(groupingKey, list);
                }
                list.Add(row);
            }
            return d;
        }
        public static void AddInitTable(this DataSet ds, String clientGuid, Boolean withValidation = false, String userLogin = null) {
            // Tables.Add throws DuplicateNameException if the DataSet already has an _INIT_ table,
            // so call only one AddInitTable overload, once per DataSet.
            DataTable ds_init = ds.Tables.Add("_INIT_");
            ds_init.Columns.Add("clientGuid", typeof(Guid));
            ds_init.Columns.Add("isSysUser", typeof(Boolean));
            ds_init.Columns.Add("userLogin", typeof(String));
            ds_init.Columns.Add("withValidation", typeof(Boolean));
            ds_init.Columns.Add("fireEvent", typeof(Boolean));
            // A null userLogin is stored as an empty string, and isSysUser and fireEvent are
            // always written as false.
            ds_init.Rows.Add(clientGuid, false, userLogin == null ? String.Empty : userLogin, withValidation, false);
        }
        /// <summary>
        /// Unlike the other overload, this one stores only withValidation, defaults it to true and
        /// returns the DataSet for chaining.
        /// </summary>
        public static DataSet AddInitTable(this DataSet ds, Boolean withValidation = true) {
            DataTable dt_init = ds.Tables.Add("_INIT_");
            dt_init.Columns.Add("withValidation", typeof(Boolean));
            dt_init.Rows.Add(withValidation);
            return ds;
        }
        /// <summary>
        /// Adds a one-row Settings table, and throws in the same way if a Settings table already
        /// exists.
        /// </summary>
        public static DataSet AddSettings(this DataSet ds, Boolean withWarning = false) {
            DataTable dt_settings = ds.Tables.Add("Settings");
            dt_settings.Columns.Add("withWarning", typeof(Boolean));
            dt_settings.Rows.Add(withWarning);
            return ds;
        }
    }
}
