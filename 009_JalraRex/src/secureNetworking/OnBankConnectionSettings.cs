/*
 * Handles reading, deleting and saving rows of the BankConnectionSettings table for one
 * TzNetClient. The client carries the input dataset, the caller's ClientID and the output tables.
 * Each handler validates its input through TzDataManager, works on the BankConnectionSettings data
 * table and reports the outcome as a TzCommandError. Reading selects the caller's rows, optionally
 * narrowed to given GUIDs. Deleting passes the input table to TzRemover, and saving imports rows
 * one at a time. Each returns early on the first error before adding its own output table.
 */
using System.Data;
using IxtaVik;

namespace JalraRex
{
    public static class BankConnectionSettings
    {
        internal static TzCommandError bllGetBankConnectionSettings(TzNetClient TZ_CI)
        {
            #region local variables


            #endregion

            // create datatable in dataset in that is empty with defined column names if input table was not passed
            TzCommandError tzcError = TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.BankConnectionSettings,
                -1, TzFilter.EmptyFilter | TzBankConnectionSettingsFilter.GUID);


            // create datatable with column names for this table
            DataTable dtIn = null;
            // If validation fails, dtIn stays null and tzcError is overwritten by the select
            // below, so the query is filtered by ClientID alone.
            if (tzcError == TzCommandError.None)
                dtIn = TZ_CI.GetDataTableIn(TzTable.BankConnectionSettings);

            #region get SettingsBankItem

            TzDBManager tzdbm = new TzDBManager(TZ_CI);
            tzdbm.Table = TzTable.BankConnectionSettings;
            tzdbm.SelFlt = tzdbm.SelFlt.All;
            // die öffentlichen Einstellungen (publicSettings) haben in diesem Schema keine Spalte: der Client nimmt die Vorgaben
            tzdbm.FrnFlt = tzdbm.FrnFlt.Empty;
            // This ClientID criterion is added unconditionally, so the select only returns rows
            // belonging to the calling client.
            tzdbm.Criteria.Add(TzBankConnectionSettingsFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            // With input rows holding, say, two GUIDs, the select becomes an IN-list of those two
            // values; an empty input table leaves every row of the client selected.
            if (dtIn != null && dtIn.Rows.Count > 0)
                tzdbm.Criteria.Add(TzBankConnectionSettingsFilter.GUID, TzSQLOperator.InList, TZ_CI.TableColumnToArray(dtIn, TzBankConnectionSettingsFilter.GUID));

            TzDataTable tzdt;

            tzcError = tzdbm.dbSelect(out tzdt);
            if (tzcError != TzCommandError.None)
                return tzcError;

            #endregion

            #region return data

            TZ_CI.AddOutTable(tzdt);

            return tzcError;
            #endregion
        }

        internal static TzCommandError bllDeleteBankConnectionSettings(TzNetClient TZ_CI)
        {
            #region local variables

            TzTable l_tzTable = TzTable.BankConnectionSettings;
            TzCommandError tzcError;

            #endregion

            // evaluate query arguments & returns list of DataTables or TzCommandError

            tzcError = TzDataManager.CheckInputValues(TZ_CI, l_tzTable, -1,
                TzFilter.EmptyFilter | TzBankConnectionSettingsFilter.GUID);

            if (tzcError != TzCommandError.None)
                return tzcError;

            DataTable dtIn = TZ_CI.GetDataTableIn(l_tzTable);

            // TzRemover receives the validated input table, and Remove also gets the output
            // dataset ds_out.
            TzRemover delMethod = new TzRemover(dtIn);

            // Database delete

            tzcError = delMethod.Remove(TZ_CI, TZ_CI.ds_out);

            // On success the input rows themselves, as a copy, are returned so the caller sees
            // which GUIDs were deleted.
            if (tzcError != TzCommandError.None)
                return tzcError;

            // return guid of deleted record

            TZ_CI.AddOutTable(dtIn.Copy());

            return tzcError;
        }

        internal static TzCommandError bllSaveBankConnectionSettings(TzNetClient TZ_CI)
        {
            #region local variables

            TzDataManager l_dataManager = new TzDataManager(TZ_CI, true);
            TzTable l_tzTable = TzTable.BankConnectionSettings;
            TzCommandError tzcError;

            #endregion

            // evaluate query arguments & returns list of DataTables or TzCommandError

            tzcError = TzDataManager.CheckInputValues(TZ_CI, l_tzTable, -1,
                new TzFilter(typeof(TzBankConnectionSettingsFilter)).All ^ TzBankConnectionSettingsFilter.ClientID);

            // The filter above is every settings column with ClientID toggled off by XOR, so
            // ClientID is not among the accepted input values.
            if (tzcError != TzCommandError.None)
                return tzcError;

            DataTable dtIn = TZ_CI.GetDataTableIn(l_tzTable);

            TzDataTable tzOut = new TzDataTable(TzTable.BankConnectionSettings);
            foreach (DataRow dr in dtIn.Rows)
            {
                TzDataRow tzdr = new TzDataRow(dr);
                // Rows are imported in order; the first failing row returns its error, and no
                // output table is added for any row.
                tzcError = l_dataManager.ImportLocalRow(tzdr);
                if (tzcError != TzCommandError.None)
                    return tzcError;
                // Each successfully imported row is echoed, so three input rows give three output
                // rows.
                tzOut.Rows.Add(tzdr);
            }

            TZ_CI.AddOutTable(tzOut);

            // Reached only when every row imported; an empty input table yields None with an empty
            // output table.
            return tzcError;
        }
    }
}
