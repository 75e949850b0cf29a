using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex {
    /// <summary>
    /// Konsolidierung (015 TzGridConsolidation, TzFormConsolidationAddClient, 024 TzClientManager.LoadConsolidatedClients):
    /// die Prüfung der Mitglieder und ihre Daten, aus TransactionSQL_consolidation.cs (OnConsolidation) in dieses Schema
    /// gebracht: der "ShortName" des Mandanten ist dort
    /// die Schlüsselwährung (Fehler 7307 CONSOLIDATION_KEY_CURRENCY), die "AccountNumberType" des Kontos seine Währung
    /// (7305 CONSOLIDATION_MASTER_CLIENT_ACCOUNT_CURRENCY), hier die Währungscodes; Adresse ist die Strasse, Land der
    /// Ländercode, die Kontonummer der Code.
    /// </summary>
    internal partial class OnConsolidation {
       #region Subs
       private static TzCommandError GetConsolidationClientError(TzNetClient TZ_CI, Guid clientGuid, TzDBManager masterDBM, DataSet masterDS) {
            TzCommandError err;
            #region Fill MasterClient Set
            if(masterDS == null) { 
               err = FillMasterDataSet(TZ_CI, masterDBM, out masterDS);
                if(err != TzCommandError.tcNoError) return err;
            }
            DradeRen db = TZ_CI.sqlHelper.DB;
            #endregion

            TzErrorProtocol errProtocol = new TzErrorProtocol(TzTable.Account);

            TzDataTable masterClient          = new TzDataTable (TzTable.Clients,      masterDS);
            TzDataTable masterFiscalYear      = new TzDataTable (TzTable.FiscalYear,   masterDS);
            TzDataTable dtMasterAccount       = new TzDataTable (TzTable.Account,      masterDS);

            err = TZ_CI.sqlHelper.SetClientDB(clientGuid, false);
            if(err != TzCommandError.tcNoError) return err;

            TzDBManager dbmChildClient = TZ_CI.sqlHelper.DBM;
            dbmChildClient.Table = TzTable.Clients;

            dbmChildClient.SelFlt = dbmChildClient.SelFlt.All;
            dbmChildClient.FrnFlt = dbmChildClient.FrnFlt.Empty | TzClientFrnFilter.currencyCode;
            dbmChildClient.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.isEqual, clientGuid);

            TzDataTable childDataTableClient;
            err = dbmChildClient.dbSelect(out childDataTableClient);
            if(err != TzCommandError.tcNoError) return err;

            if( childDataTableClient.Rows[0][TzClientFrnFilter.currencyCode].StringTrimValue.ToLower() != 
                masterClient.Rows[0][TzClientFrnFilter.currencyCode].StringTrimValue.ToLower()) {

               // 7307 des Originals: die Schlüsselwährung (Währungscode des Mandanten) ist verschieden
               errProtocol.Add(new TzErrorItem(TzCommandError.CONSOLIDATION_KEY_CURRENCY, childDataTableClient.Rows[0]));
               TZ_CI.AddOutTable(errProtocol.ToDataTable());
               TZ_CI.sqlHelper.InitSQL(db);
               return TzCommandError.tcValidationFailed;
            }
            // Checking FiscalYear

            dbmChildClient.Table = TzTable.FiscalYear;
            dbmChildClient.SelFlt = dbmChildClient.SelFlt.All;
            dbmChildClient.Criteria.Add(TzFiscalYearFrnFilter.ClientFID, TzSQLOperator.isEqual, clientGuid);
            dbmChildClient.Criteria.Add(TzFiscalYearFilter.BeginDate, TzSQLOperator.isEqual, masterFiscalYear.Rows[0][TzFiscalYearFilter.BeginDate].DateValue);
            dbmChildClient.Order.Add(TzFiscalYearFilter.BeginDate);

            TzDataTable childDataTableFiscalYear;
            err = dbmChildClient.dbSelect(out childDataTableFiscalYear);
            if(err != TzCommandError.tcNoError) return err;

            if(childDataTableFiscalYear.Rows.Count == 0) {
               errProtocol.Add(new TzErrorItem(TzCommandError.tcConsolidationClientFiscalYearMismatch, childDataTableClient.Rows[0]));
               TZ_CI.AddOutTable(errProtocol.ToDataTable());
               TZ_CI.sqlHelper.InitSQL(db);
               return TzCommandError.tcValidationFailed;
            } 
            
            #region Checking Accounts

            dbmChildClient.Table = TzTable.Account;
            dbmChildClient.SelFlt = dbmChildClient.SelFlt.Empty;
            dbmChildClient.FrnFlt = dbmChildClient.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.currencyCode;
            // über die ID des Mandanten: die Kette der Fremdspalte clientGUID des Kontos (über COATreeView) hat hier kein Feld am Ende
            dbmChildClient.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, childDataTableClient.Rows[0].ID);

            TzDataTable childDataTableAccounts; 
            err = dbmChildClient.dbSelect(out childDataTableAccounts);
            if(err != TzCommandError.tcNoError) return err;

            foreach(TzDataRow drChildAccount in childDataTableAccounts.Rows) {
               TzDataRow[] matchDataRow = dtMasterAccount.Rows.Where(i => i[TzAccountFrnFilter.FullNumber].StringTrimValue == drChildAccount[TzAccountFrnFilter.FullNumber].StringTrimValue).ToArray();
               if(matchDataRow.Length == 0) {
                  errProtocol.Add(new TzErrorItem(TzCommandError.tcConsolidationChildAccountNotFound, new TzDataRow(drChildAccount)));
               } else {
                  // 7305 des Originals: die Währung des Kontos ist im Mitglied eine andere
                  if(!TzIxtaVikHelper.EqualNoCase(matchDataRow[0][TzAccountFrnFilter.currencyCode].StringTrimValue, drChildAccount[TzAccountFrnFilter.currencyCode].StringTrimValue, false)) {
                     errProtocol.Add(new TzErrorItem(TzCommandError.CONSOLIDATION_MASTER_CLIENT_ACCOUNT_CURRENCY, new TzDataRow(drChildAccount)));
                  }
               }
            }
            if(errProtocol.Count > 0) {
               TZ_CI.AddOutTable(errProtocol.ToDataTable());
               TZ_CI.sqlHelper.InitSQL(db);
               return TzCommandError.tcValidationFailed;
            }

            #endregion

            err = TZ_CI.sqlHelper.InitSQL(db);
            if(err != TzCommandError.tcNoError) return err;

            return TzCommandError.tcNoError;
       }

       private static TzCommandError FillMasterDataSet(TzNetClient TZ_CI, TzDBManager masterDBM, out DataSet ds) {
         ds = null;
         // Select Master Client
         masterDBM.Table = TzTable.Clients;
         masterDBM.SelFlt = masterDBM.SelFlt.All;
         masterDBM.FrnFlt = masterDBM.FrnFlt.Empty | TzClientFrnFilter.currencyCode;
         masterDBM.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.isEqual, TZ_CI.ClientID);

         TzCommandError err;
         DataTable dtMasterClient;
         err = masterDBM.dbSelect(out dtMasterClient);
         if(err != TzCommandError.tcNoError) return err;

         // Select Master Client Fiscal Year
         masterDBM.Table = TzTable.FiscalYear;
         masterDBM.SelFlt = masterDBM.SelFlt.All;
         masterDBM.Criteria.Add(TzFiscalYearFilter.FiscalID, TzSQLOperator.isEqual, TZ_CI.FiscalYearID);

         DataTable dtMasterFiscalYear;
         err = masterDBM.dbSelect(out dtMasterFiscalYear);
         if(err != TzCommandError.tcNoError) return err;

         // Select Master Client Accounts
         masterDBM.Table = TzTable.Account;
         masterDBM.SelFlt = masterDBM.SelFlt.Empty;
         masterDBM.FrnFlt = masterDBM.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.currencyCode;
         masterDBM.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);

         DataTable dtMasterAccount;
         err = masterDBM.dbSelect(out dtMasterAccount);
         if(err != TzCommandError.tcNoError) return err;

         ds = new DataSet();
         ds.Tables.Add(dtMasterClient);
         ds.Tables.Add(dtMasterFiscalYear);
         ds.Tables.Add(dtMasterAccount);
         return err;
       }

       /// <summary>
       /// Fill Input dataset "dtConsolidation" With Other Information Of Client
       /// </summary>
       /// <param name="TZ_CI">Current obbenix net client</param>
       /// <param name="dtConsolidation">Input Consolidation table</param>
       /// <param name="masterDS">Optional Master dataset where all of needed table where filled</param>
       /// <returns></returns>
       private static TzCommandError FillConsolidationData(TzNetClient TZ_CI, TzDataTable dtConsolidation, DataSet masterDS) {
         DradeRen db = TZ_CI.sqlHelper.DB;
         TzCommandError err;
         foreach(Guid clientChieldGuid in
            dtConsolidation.Rows.Select(i => i[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue).ToList()) {
            TzDataRow clientDataRow = TZ_CI.sqlHelper.ClientCache.Clients.FirstOrDefault(c => c[TzClientFilter.GUID].GuidValue == clientChieldGuid);
            if(clientDataRow == null) {
               return TzCommandError.tcConsolidatedClientNotFound;
            }
         }

         TzDataTable dtMasterAccount = masterDS == null ? null : new TzDataTable(TzTable.Account, masterDS);

         if(dtMasterAccount == null) {
            // Select Master Client Accounts
            err = TZ_CI.sqlHelper.SetClientDB(TZ_CI.ClientGUID, null, true);
            if(err != TzCommandError.tcNoError) return err;

            TzDBManager dbmMaster = new TzDBManager(TZ_CI) { Table = TzTable.Account };
            dbmMaster.SelFlt = dbmMaster.SelFlt.Empty;
            dbmMaster.FrnFlt = dbmMaster.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.currencyCode;
            dbmMaster.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);

            err = dbmMaster.dbSelect(out dtMasterAccount);
            if(err != TzCommandError.tcNoError) return err;
         }
         // Fill Account
         HashSet<String> accounts = dtMasterAccount.Rows.Select(i => i[TzAccountFrnFilter.FullNumber].StringValue).ToHashSet<string>();


         foreach (TzDataRow dr in dtConsolidation.Rows) {
            TzDataRow clientDataRow = TZ_CI.sqlHelper.ClientCache.Clients.FirstOrDefault(c => c[TzClientFilter.GUID].GuidValue == dr[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue);
            if(clientDataRow == null) {
               return TzCommandError.tcConsolidatedClientNotFound;
            }

            dr[TzConsolidationClientFrnFilter.MasterClientShortName].Value = TZ_CI.ClientName;
            dr[TzConsolidationClientFrnFilter.ChildClientShortName].Value = clientDataRow[TzClientFilter.ClientName].Value;
            dr[TzConsolidationClientFrnFilter.ChildClientFulName].Value   = clientDataRow[TzClientFilter.FullName].Value;
            dr[TzConsolidationClientFrnFilter.ChildClientAddress].Value   = clientDataRow[TzClientFilter.street].Value;
            dr[TzConsolidationClientFrnFilter.ChildClientCity].Value      = clientDataRow[TzClientFilter.City].Value;
            dr[TzConsolidationClientFrnFilter.ChildClientZip].Value       = clientDataRow[TzClientFilter.Zip].Value;
            dr[TzConsolidationClientFrnFilter.ChildClientCountry].Value   = clientDataRow[TzClientFrnFilter.countryCode].Value;
            err = TZ_CI.sqlHelper.SetClientDB(dr[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue, false);
            if(err != TzCommandError.tcNoError) return err;

            TzDBManager dbm = TZ_CI.sqlHelper.DBM;
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.currencyCode;
            dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, clientDataRow.ID);

            TzDataTable dtCientAccounts;
            err = dbm.dbSelect(out dtCientAccounts);
            if(err != TzCommandError.tcNoError) return err;
            // Check if consolidation account structure Match
            dr[TzConsolidationClientFrnFilter.AccountStructureMismatch].Value = false;
            foreach(TzDataRow drAccount in dtCientAccounts.Rows) {
               if(!accounts.Contains(drAccount[TzAccountFrnFilter.FullNumber].StringValue)) {
                  dr[TzConsolidationClientFrnFilter.AccountStructureMismatch].Value = true;
                  break;
               }
            }
         }
         err = TZ_CI.sqlHelper.InitSQL(db);
         if(err != TzCommandError.tcNoError) return err;
         return TzCommandError.tcNoError;
       }
       #endregion
    }
}
