/*
 * Returns the client's payment types for a data view. The PayType view settings are loaded into a
 * TzDBManager, the ClientID parameter is set, and the filled table is added to the reply.
 */
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using IxtaVik;
namespace JalraRex
{
    class OnMDPayType : SQLTransaction
    {
        #region GET
        internal static TzCommandError bllGet(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
        {
            //Instance of the object that fills client views (grids, comboboxes, etc)
            TzDBDataViewManager dataviewManager = null;
            TzCommandError err = TzCommandError.Fail;
            TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.PayType);

            if ((err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PayType, ref dataviewManager)) != TzCommandError.None)
                return err;
            
            //Fill the DBManager with global filters, procedures and columns.
            if ((err = dataviewManager.FillDBManager(dbManager, true)) != TzCommandError.None)
                return err;

            //Get the TzDataTable to fill the client view.
            DataTable ds = null;

            bool esrSupported;
            if ((err = IsEsrSupported(TZ_CI, TZ_CI.FiscalYearID, out esrSupported)) != TzCommandError.None)
                return err;
            // When IsEsrSupported reports false for the session's fiscal year, types flagged IsISR
            // are left out by requiring IsISR = 0.
            if (!esrSupported)
                dbManager.Criteria.Add(TzPayTypeFrnFilter.IsISR, TzSQLOperator.Equal, 0, true);

            dbManager.SetParam(TzFieldParam.ClientID, TZ_CI.ClientID);
            if ((err = dataviewManager.FillDBTable(dbManager, ref ds)) != TzCommandError.None)
                return err;

            TZ_CI.AddOutTable(ds);
            return err;
        }
        #endregion
    }
}
