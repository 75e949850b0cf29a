/*
 * Serves the interest master data (Interest) and its rates (InterestRate) through static handlers
 * that take a TzNetClient, check its input tables, run the database or data-view work and put the
 * result back on it with AddOutTable. Each handler checks the error after every step and returns
 * the first TzCommandError that is not OK. When that happens, no output table is added. Interest
 * reads are scoped to TZ_CI.ClientID. Rate reads are scoped to the interestFID of the first input
 * row. Saves and deletes follow one pattern in both classes: CheckInputValues, then ImportLocalRow
 * or TzRemover, then the processed rows are added as output.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Groups the two handler classes so their static bll methods are reached as
    /// OnMDInterestCommon.OnMDInterest and OnMDInterestCommon.OnMDInterestRate.
    /// </summary>
    internal class OnMDInterestCommon
    {
        /// <summary>
        /// Handlers for the Interest table. Rows are scoped by the fid_Client column.
        /// </summary>
        internal class OnMDInterest : SQLTransaction
        {
            /// <summary>
            /// Bereitstellung der Interestsätze
            /// </summary>
            /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
            /// <returns></returns>
            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;

                TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Interest);
                // Restricts the read to the caller's client, so one client never receives another
                // client's interest rows.
                dbm.Criteria.Add(TzInterestFilter.fid_Client, TzSQLOperator.EQUAL, TZ_CI.ClientID);

                TzDBDataViewManager dv = null;
                // The data view for Interest is obtained before any query runs. If it cannot be
                // obtained, its error is returned and nothing is read.
                tzErr = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Interest, ref dv);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // Lets the data view configure dbm, which already carries the client criterion,
                // before FillDBTable uses it.
                dv.FillDBManager(dbm, true);

                DataTable dt = null;
                // dt stays null until FillDBTable sets it through ref, so it is only added as
                // output after an OK result.
                tzErr = dv.FillDBTable(dbm, ref dt);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                TZ_CI.AddOutTable(dt);

                return tzErr;
            }

            /// <summary>
            /// Speichern eines einzelnen Datensatzes
            /// </summary>
            /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
            /// <returns></returns>
            internal static TzCommandError bllSave(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;
                // dm is built before validation but used only for ImportLocalRow. A failed check
                // returns before anything is imported.
                TzDataManager dm = new TzDataManager(TZ_CI, true);

                //Felder prüfen
                TzTable table = TzTable.Interest;

                //Felder prüfen
                tzErr = TzDataManager.CheckInputValues(TZ_CI, table, 1, new TzFilter(typeof(TzInterestFilter)).All ^ TzInterestFilter.fid_Client);
                // The XOR takes fid_Client out of the All field set, so the client reference is
                // not among the fields checked here.
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // Only the first input row is saved, even if the Interest input table holds more.
                TzDataRow tzRow = new TzDataRow(TZ_CI.GetDataTableIn(table).Rows[0]);

                //Datensatz importieren
                tzErr = dm.ImportLocalRow(tzRow);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // Returns the row as exported after ImportLocalRow, not the raw input table.
                TZ_CI.AddOutTable(tzRow.ExportToDataTable());

                return tzErr;
            }

            /// <summary>
            /// Löschen eines einzelnen Datensatzes
            /// </summary>
            /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
            /// <returns></returns>
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;

                //Felder prüfen
                TzTable table = TzTable.Interest;
                var tableName = TzTableProvider.Instance.GetTableName(table);

                //Felder prüfen
                tzErr = TzDataManager.CheckInputValues(TZ_CI, table, -1, TzFilter.EmptyFilter | TzInterestFilter.ID);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // The input rows, already checked to carry ID, are what TzRemover works on.
                DataTable tableIn = TZ_CI.GetDataTableIn(table);

                TzRemover remover = new TzRemover(tableIn);
                // Removal reports through TZ_CI.ds_out. On a non-OK result the deleted rows are
                // not echoed.
                tzErr = remover.Remove(TZ_CI, TZ_CI.ds_out);

                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // A copy of the input rows is sent back, so the output table is a separate
                // DataTable object from the one TzRemover was built on.
                TZ_CI.AddOutTable(tableIn.Copy(), null, true);

                return tzErr;
            }
        }

        /// <summary>
        /// Handlers for InterestRate. Rows are keyed by their parent interest via fid_Interest
        /// rather than by client.
        /// </summary>
        internal class OnMDInterestRate : SQLTransaction
        {
            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;
                //Felder prüfen
                TzTable table = TzTable.InterestRate;
                var tableName = TzTableProvider.Instance.GetTableName(table);

                //Felder prüfen
                tzErr = TzDataManager.CheckInputValues(TZ_CI, table, 1, TzFilter.EmptyFilter | TzInterestRateFilter.fid_Interest);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                DataTable tableIn = TZ_CI.GetDataTableIn(table);
                // The parent key is read from the first input row's interestFID column and unboxed
                // as int.
                int InterestFID = (int)tableIn.Rows[0]["interestFID"];

                //Daten holen
                TzDBManager dbm = new TzDBManager(TZ_CI, false, null) { Table = TzTable.InterestRate };
                // All columns are selected, and the only criterion is the parent interest. For
                // example, interestFID 7 returns every rate row whose fid_Interest is 7.
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzInterestRateFilter.fid_Interest, TzSQLOperator.EQUAL, InterestFID);

                // tableIn is reused as the out target, so from here on it holds the query result,
                // not the input.
                tzErr = dbm.dbSelect(out tableIn);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                TZ_CI.AddOutTable(tableIn, null, true);

                return tzErr;
            }

            /// <summary>
            /// Speichern eines einzelnen Datensatzes
            /// </summary>
            /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
            /// <returns></returns>
            internal static TzCommandError bllSave(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;
                // Validation here uses the full InterestRate field set, so unlike the Interest
                // save it also checks the foreign key fid_Interest.
                TzDataManager dm = new TzDataManager(TZ_CI, true);

                //Felder prüfen
                TzTable table = TzTable.InterestRate;

                //Felder prüfen
                tzErr = TzDataManager.CheckInputValues(TZ_CI, table, 1, new TzFilter(typeof(TzInterestRateFilter)).All);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // Only the first row of the InterestRate input table is imported.
                TzDataRow tzRow = new TzDataRow(TZ_CI.GetDataTableIn(table).Rows[0]);

                //Datensatz importieren
                tzErr = dm.ImportLocalRow(tzRow);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // The exported row becomes the output, same as in the Interest save.
                TZ_CI.AddOutTable(tzRow.ExportToDataTable());

                return tzErr;
            }

            /// <summary>
            /// Löschen eines einzelnen Datensatzes
            /// </summary>
            /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
            /// <returns></returns>
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError tzErr = TzCommandError.OK;

                //Felder prüfen
                TzTable table = TzTable.InterestRate;
                var tableName = TzTableProvider.Instance.GetTableName(table);

                //Felder prüfen
                tzErr = TzDataManager.CheckInputValues(TZ_CI, table, -1, TzFilter.EmptyFilter | TzInterestRateFilter.ID);
                if (tzErr != TzCommandError.OK)
                    return tzErr;

                DataTable tableIn = TZ_CI.GetDataTableIn(table);

                TzRemover remover = new TzRemover(tableIn);
                // Same delete flow as the Interest handler, applied to rows validated for
                // InterestRate.ID.
                tzErr = remover.Remove(TZ_CI, TZ_CI.ds_out);

                if (tzErr != TzCommandError.OK)
                    return tzErr;

                // Echoes a copy of the deleted input rows only after the remover reports OK.
                TZ_CI.AddOutTable(tableIn.Copy(), null, true);

                return tzErr;
            }
        }
    }
}
