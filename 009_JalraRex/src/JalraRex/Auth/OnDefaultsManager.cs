using IxtaVik;
using JalraRex.Utils;
using System;
using System.Data;

namespace JalraRex
{
    public static class OnDefaultsManager
    {
        /// <summary>
        /// Get all Defaults
        /// </summary>
        /// <param name="TZ_CI"></param>
        /// <returns></returns>
        internal static TzCommandError GetDefaults(TzNetClient TZ_CI)
        {
        

            TzDBManager dbm;

            dbm = new TzDBManager(TZ_CI);

            dbm.Table = TzTable.Defaults;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzIsDefaultFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

            TzCommandError err = dbm.dbSelect(out TzDataTable dtDefaults);
            if (err != TC.tzOK)
            {
                return err;
            }

            TzDataRow dr = dtDefaults.Rows[0];

            // Konten mit gesetzten defaults laden, um die Anzeige in den Formularen zu befüllen und durchsuchbar zu machen
            DataTable accountFids = new DataTable();
            accountFids.Columns.Add("accountFID", typeof(int));
            DataRow newRowAccFid;
            //Debitor
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsDebitorAccountAuditFID].IntValue; 
            accountFids.Rows.Add(newRowAccFid);
            //Kreditor
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsCreditorAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Kreditordiff
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsCreditorDiffAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Mwst
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMWSTAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //MwstSatz
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMWSTSatzAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //MwstAutoBooking
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMWSTAutoBookingAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Skonto
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsDiscountAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Bilanz
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsBalanceSheetAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);

            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsAdjustmentAccountFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Ertrag
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsReturnAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //CurrencyDiff
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsCurrencyDiffAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //MultiBalance
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMultibalanceAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Importbooking
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsImportBookkeepingAccountFID1].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Etikette
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsLabelAccountAuditFID].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Misc
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMiscAccountFID1].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            //Misc1
            newRowAccFid = accountFids.NewRow();
            newRowAccFid["accountFID"] = dr[TzIsDefaultFilter.DefaultsMiscAccountFID2].IntValue;
            accountFids.Rows.Add(newRowAccFid);
            
            DataTable tbl = null;
            err = OnAT.GetAccountTable(TZ_CI, accountFids, false, ref tbl);
            if (err != TC.tzOK)
            {
                return err;
            }

            dbm.Table = TzTable.PayTypes;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzPayTypeFrnFilter.IsSysType;
            err = dbm.dbSelect(out DataTable dtPayTypes);
            if (err != TC.tzOK)
            {
                return err;
            }

            DataTable dtAll = dtDefaults.Export();
            if (dtDefaults.Rows.Count > 0)
            {
                var extString = ConfigHelper.ExtractConfigString(dtDefaults, string.Empty);


                dtAll.Columns.Add("clientConfigString", typeof(string));
                dtAll.Rows[0]["clientConfigString"] = extString;
            }
             
            TZ_CI.AddOutTable(dtPayTypes, null, true);
            TZ_CI.AddOutTable(dtAll, null, true);
            TZ_CI.AddOutTable(tbl); 

            err = OnDefaultText.bllGet(TZ_CI);
            if (err != TC.tzOK)
                return err;

            // AT-3454: Add auto text
            err = OnAutoText.GetList(TZ_CI);
            return err;
        }

        internal static TzCommandError SaveDefaults(TzNetClient TZ_CI)
        {
            
            // check for mandatory fields
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Defaults, 1, new TzFilter(typeof(TzIsDefaultFilter)).All ^ TzIsDefaultFilter.DefaultsClientID);
            if (err != TC.tzOK)
            {
                return err;
            }

            // and update
            DataTable dataTable = TZ_CI.GetDataTableIn(TzTable.Defaults);

            TzDBManager dbmDef = new TzDBManager(TZ_CI) {Table = TzTable.Defaults};
            dbmDef.UpdFlt = dbmDef.UpdFlt.All ^ TzIsDefaultFilter.DefaultsClientID ^ TzIsDefaultFilter.Unknown;
            dbmDef.DataRow.Import(dataTable.Rows[0],false);
            dbmDef.Criteria.Add(TzIsDefaultFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            err = dbmDef.dbUpdate();
            if (err != TC.tzOK)
            {
                return err;
            }

            // Save Configuration String
            err = TZ_CI.SaveClientConfig();
            if (err != TC.tzOK)
            {
                return err;
            }

            return TC.tzOK;
        }

    internal static TzCommandError CopyDefaults(TzNetClient TZ_CI)
    {

      // check for default client id
      // -------------------------------
      DataTable dtIn = TZ_CI.ds_in.Tables["DefaultsSettings"];
      TzCommandError comErr = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "DefaultsSettings", 1, "sourceClientGuid", "System.Guid");
      if (comErr != TC.tzOK)
        return comErr;
      // assign all the variables needed
      // now we start to assign them ...

      var sourceClientGuid = (Guid)dtIn.Rows[0]["sourceClientGuid"];
      var targetClientGuid = TZ_CI.ClientGUID;

      comErr = CopyDefault(false, TZ_CI, sourceClientGuid, TZ_CI.ClientID, targetClientGuid);
      if (comErr != TC.tzOK)
        return comErr;

      return GetDefaults(TZ_CI);
    }

    /// <summary>
    /// Copy the Defaults of a existing client in the existing one
    /// </summary>
    public static TzCommandError CopyDefault(bool ignoreErrors, TzNetClient TZ_CI, Guid sourceClientGuid, int targetClientID, Guid targetClientGuid, IDBManager targetDbm = null)
    {
      using (DataSet ds = new DataSet())
      {
        TzDefaultsManager dm = new TzDefaultsManager(TZ_CI);

        TzCommandError comErr = dm.PrepareDefaults(false, sourceClientGuid, targetClientID, targetClientGuid, ds, targetDbm);
        if (comErr != TC.tzOK)
          return comErr;

        TzDataManager dMan = new TzDataManager(TZ_CI, false);
        dMan.ignoreErrors = ignoreErrors;
        comErr = dMan.ImportDefaults(ds, targetClientID);

        return comErr;
      }
    }
  }
}
