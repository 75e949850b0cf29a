/*
 * Moves rows with encrypted settings between the client and the server through TzClientManager
 * queries. Reading sends one SelectEncryptedCells query, then, for each encrypted table, takes the
 * same-named table from the response dataset and wraps its rows. Saving groups rows by their table
 * enum, exports every group into one UpdateEncryptedCells query and reports whether the server
 * answered Ok.
 */
using System.Collections.Generic;
using IxtaVik;
using IxtaVik.Encryption;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementation of <see cref="ITzDataRowStorage"/>
    /// </summary>
    public class TzDataRowStorage : ITzDataRowStorage
    {
        #region fields
        private readonly TzClientManager _manager;
        #endregion

        public TzDataRowStorage(TzClientManager manger)
        {
            _manager = manger;
        }

        public IList<TzDataRow> GetSettingsDataRows()
        {
            List<TzDataRow> dataRows = new List<TzDataRow>();

            using (TzQuery query = new TzQuery(this, TzCommand.SelectEncryptedCells))
            using (TzQuery response = _manager.ProcessQuery(query))
            {
                // A failed query yields an empty list rather than an exception.
                if (response.Result == TzCommandError.Ok)
                {
                    foreach (EncryptionTable et in EncryptionHelper.GetEncryptedTables())
                    {
                        string tableName = TzTableProvider.Instance.GetTableName(et.Table);


                        // Encrypted tables missing from the response are skipped, so the result
                        // may cover only some of them.
                        if (response.DS.Tables.Contains(tableName))
                        {
                            TzDataTable table = new TzDataTable(response.DS.Tables[tableName]);
                            foreach (TzDataRow row in table.Rows)
                            {
                                dataRows.Add(row);
                            }
                        }
                    }
                }
            }

            return dataRows;
        }

        public bool SaveSettingsDataRows(IList<TzDataRow> dataRows)
        {
            // One TzDataTable per table enum: rows from tables X, Y, X produce two tables, X
            // holding two rows.
            Dictionary<System.Enum, TzDataTable> tzDataTables = new Dictionary<System.Enum, TzDataTable>();

            foreach (TzDataRow dr in dataRows)
            {
                if (!tzDataTables.ContainsKey(dr.TableEnum))
                {
                    tzDataTables.Add(dr.TableEnum, new TzDataTable(dr.TableEnum));
                }

                tzDataTables[dr.TableEnum].Rows.Add(dr);
            }

            // Every group goes into a single query; with an empty input the query is still sent
            // with no tables.
            using (TzQuery query = new TzQuery(this, TzCommand.UpdateEncryptedCells))
            {
                foreach (TzDataTable tzDataTable in tzDataTables.Values)
                {
                    tzDataTable.ExportToDataSet(query.DS);
                }

                using (TzQuery response = _manager.ProcessQuery(query))
                {
                    // True only when the server reports Ok; any other result returns false without
                    // throwing.
                    return response.Result == TzCommandError.Ok;
                }
            }
        }
    }
}
