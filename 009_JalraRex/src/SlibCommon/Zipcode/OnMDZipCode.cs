using IxtaVik;
using System.Data;

namespace JalraRex
{
    /// <summary>
    /// Zip code master data
    /// </summary>
    internal class OnMDZipCode : SQLTransaction
    {
        #region Online BLLs

        /// <summary>
        /// Get zip codes
        /// </summary>
        /// <param name="TZ_CI">Client interface</param>
        /// <returns>Command error</returns>
        internal static TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError R = 0;

            // Define and initialise database request
            TzDBManager DBMan = new TzDBManager(TZ_CI, TzTable.ZipCode);
            TzDBDataViewManager VMan = null;
            R = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ZipCode, ref VMan);
            if (R != 0) return R;
            VMan.FillDBManager(DBMan, true);

            // Get data from database
            DataTable dtbRes = null;
            R = VMan.FillDBTable(DBMan, ref dtbRes);
            if (R != 0) return R;

            TZ_CI.AddOutTable(dtbRes, null, true);

            return R;
        }
        /// <summary>
        /// Write zip code
        /// </summary>
        /// <param name="TZ_CI">Client interface</param>
        /// <returns>Command error</returns>
        internal static TzCommandError bllSave(TzNetClient TZ_CI)
        {
            TzCommandError R = 0;

            // Define database handler
            TzDataManager DBMan = new TzDataManager(TZ_CI, true);

            // Check local input values
            TzTable tblData = TzTable.ZipCode;
            R = TzDataManager.CheckInputValues(TZ_CI, tblData, 1, new TzFilter(typeof(TzZipCodeFilter)).All);
            if (R != 0) return R;

            // Store input table in temp environment
            TzDataRow rowData = new TzDataRow(TZ_CI.GetDataTableIn(tblData).Rows[0]);

            // Store input data to local database
            R = DBMan.ImportLocalRow(rowData);
            if (R != 0) return R;

            TZ_CI.AddOutTable(rowData.ExportToDataTable(), null, true);

            return R;
        }
        /// <summary>
        /// Delete zip codes
        /// </summary>
        /// <param name="TZ_CI">Client interface</param>
        /// <returns>Command error</returns>
        internal static TzCommandError bllDelete(TzNetClient TZ_CI)
        {
            TzCommandError R = 0;

            // Define table context
            TzTable tblData = TzTable.ZipCode;
            TzTableProvider.Instance.GetTableName(tblData);

            // Check input data
            R = TzDataManager.CheckInputValues(TZ_CI, tblData, -1, TzFilter.EmptyFilter
                  | TzZipCodeFilter.ZipCode);
            if (R != 0) return R;
            DataTable dtbZipCodes = TZ_CI.GetDataTableIn(tblData);
            int intCount = 0;

            // Read the zip codes to delete
            TzDBManager dbman = new TzDBManager(TZ_CI, false, null);
            dbman.Table = TzTable.ZipCode;
            dbman.SelFlt = dbman.SelFlt.Empty | TzZipCodeFilter.Autonumber | TzZipCodeFilter.ZipCode;
            dbman.Criteria.Add(TzZipCodeFilter.ZipCode, TzSQLOperator.Equal, TableColumnToArray(dtbZipCodes, TzZipCodeFilter.ZipCode), true);
            R = dbman.dbSelect(out dtbZipCodes);
            if (R != 0) return R;

            // Check whether the zip codes are still in use
            dbman.Table = TzTable.Party;
            dbman.Criteria.Add(TzPartyFilter.ZipCode, TzSQLOperator.Equal, TableColumnToArray(dtbZipCodes, TzZipCodeFilter.Autonumber), true);
            R = dbman.dbCount(out intCount);
            if (R != 0) return R;
            if (intCount > 0) return TzCommandError.ObbenixProfileInUse;

            // Remove background data
            TzRemover THn = new TzRemover(dtbZipCodes);
            R = THn.Remove(TZ_CI, TZ_CI.ds_out);
            if (R != 0) return R;

            TZ_CI.AddOutTable(dtbZipCodes.Copy(), null, true);

            return R;
        }

        #endregion
    }
}
