using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex {
    /// <summary>
    /// Allows access to database and manage Consolidation data 
    /// <remarks>
    /// Konsolidierung (015 TzGridConsolidation, TzFormConsolidationAddClient, 024 TzClientManager.LoadConsolidatedClients):
    /// die Mandanten der Konsolidierung lesen, hinzufügen, entfernen und prüfen, die Daten für den Lauf. Aus
    /// TransactionSQL_consolidation.cs (OnConsolidation) in dieses Schema gebracht: der "ShortName" des Mandanten ist dort
    /// die Schlüsselwährung (Fehler 7307 CONSOLIDATION_KEY_CURRENCY), die "AccountNumberType" des Kontos seine Währung
    /// (7305 CONSOLIDATION_MASTER_CLIENT_ACCOUNT_CURRENCY), hier die Währungscodes; Adresse ist die Strasse, Land der
    /// Ländercode, die Kontonummer der Code. Der Lauf selbst (GenerateConsolidationTransaction) bleibt dort, noch nicht im Build.
    /// </remarks>
    /// </summary>
    internal class OnConsolidation : SQLTransaction {
       #region GetConsolidationClients 
       /// <summary>
       /// Gets list of Client Guids of Consolidation
       /// </summary>
       /// <param name="TZ_CI"> INetClient with all infos regarding system.</param>
       /// <returns>
       /// Errors:
       /// 1303: Server can not initialize query
       /// 1305: Query(SQL syntaxproblem or constraint error)
       /// </returns>
       internal static TzCommandError GetConsolidationClients(TzNetClient TZ_CI) {
          TzDataTable dtConsolidation = null;

          TzDBManager dbm = new TzDBManager(TZ_CI) { Table = TzTable.Consolidation };
          dbm.SelFlt = dbm.SelFlt.Empty | TzConsolidationClientFilter.ConsolidationClientGUID;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);

          TzCommandError err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          HashSet<Guid> clientGuids = new HashSet<Guid>();
          foreach(TzDataRow guidRow in dtConsolidation.Rows) {
             clientGuids.Add(guidRow[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue);
          }

          TzDataTable dtClient = new TzDataTable(TzTable.Clients);
          dtClient.Rows.AddRows(TZ_CI.sqlHelper.ClientCache.Clients.Where(c => clientGuids.Contains(c[TzClientFilter.GUID].GuidValue)).ToList());
          TZ_CI.AddOutTable(dtClient);
          return err;
       }
       #endregion
       #region GetConsolidatedClientList 
       /// <summary>
       /// Gets list of Consolidated clients of a client as a child
       /// </summary>
       /// <param name="TZ_CI"> INetClient with all infos regarding system.</param>
       /// <returns>
       /// Errors:
       /// 1303: Server can not initialize query
       /// 1305: Query(SQL syntaxproblem or constraint error)
       /// </returns>
       internal static TzCommandError GetConsolidatedClientList(TzNetClient TZ_CI) {
          TzDBManager dbm = new TzDBManager(TZ_CI) { Table = TzTable.Consolidation };

          dbm.SelFlt = dbm.SelFlt.All;
          dbm.FrnFlt = dbm.FrnFlt.All;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);

          TzDataTable dtConsolidation;
          TzCommandError err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          err = FillConsolidationData(TZ_CI, dtConsolidation, null);
          if(err != TzCommandError.tcNoError) return err;

          TZ_CI.AddOutTable(dtConsolidation);

          return err;
       }
       #endregion
       #region AddConsolidatedClient 
       /// <summary>
       /// Addt A Client as a child of consolidated
       /// </summary>
       /// <returns>
       /// 7301: This client already has been added before
       /// 7302: Client not exist
       /// 7304: Child account Not Find
       /// 7305: Child Account Number Not Exact Match
       /// 7306: Validation Failed
       /// 7307: Lower Name Not Equals
       /// 7308: FiscalYear not found
       /// 7309: Master client already has transactions
       /// </returns>
       internal static TzCommandError AddConsolidatedClient(TzNetClient TZ_CI) {
          TzCommandError err;

          err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, -1, TzFilter.EmptyFilter | TzClientFilter.GUID);
          if(err != TzCommandError.tcNoError) return err;

          List<Guid> childClientGuids = TZ_CI.GetDataTableIn(TzTable.Clients).AsEnumerable()
             .Select(dr => IxtaVik.DataRowHelper.GetValue<Guid>(dr, TzClientFilter.GUID)).ToList();

          int masterClientId = TZ_CI.ClientID;
          Guid masterClientGuid = TZ_CI.ClientGUID;

          TzDBManager dbm = new TzDBManager(TZ_CI);
          dbm.Table = TzTable.Consolidation;
          dbm.SelFlt = dbm.SelFlt.All;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, masterClientGuid);
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.isIn, childClientGuids);

          TzDataTable dtConsolidation;
          err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          if(dtConsolidation.Rows.Count > 0) return TzCommandError.tcConsolidatedChildAlreadyAdded;

          dbm.Table = TzTable.Transaction;
          dbm.TopValue = 1;
          dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.date;
          dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, masterClientId);
          dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);

          DataTable dtMaxPosting;
          err = dbm.dbSelect(out dtMaxPosting);
          if(err != TzCommandError.tcNoError) return err;

          if(dtMaxPosting.Rows.Count > 0) return TzCommandError.tcConsolidationMasterClientCantHaveTransaction;

          DataSet masterDS;
          err = FillMasterDataSet(TZ_CI, dbm, out masterDS);
          if(err != TzCommandError.tcNoError) return err;

          foreach(Guid childClientGuid in childClientGuids) {
             err = GetConsolidationClientError(TZ_CI, childClientGuid, dbm, masterDS);
             if(err != TzCommandError.tcNoError) return err;
             
             dbm.Table = TzTable.Consolidation;

             dbm.SelFlt = dbm.SelFlt.All;
             dbm.FrnFlt = dbm.FrnFlt.All;
             dbm.DataRow[TzConsolidationClientFilter.ConsolidationGUID].Value = masterClientGuid;
             dbm.DataRow[TzConsolidationClientFilter.ConsolidationClientGUID].Value = childClientGuid;

             err = dbm.dbInsert();
             if(err != TzCommandError.tcNoError) return err;
          }

          dbm.Table = TzTable.Consolidation;

          dbm.SelFlt = dbm.SelFlt.All;
          dbm.FrnFlt = dbm.FrnFlt.All;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.isIn, childClientGuids);
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, masterClientGuid);

          TzDataTable dtConsolidationWithData;
          err = dbm.dbSelect(out dtConsolidationWithData);
          if(err != TzCommandError.tcNoError) return err;

          err = FillConsolidationData(TZ_CI, dtConsolidationWithData, masterDS);
          if(err != TzCommandError.tcNoError) return err;

          TZ_CI.AddOutTable(dtConsolidationWithData);

          return err;
       }
       #endregion
       #region RemoveConsolidatedClient 
       /// <summary>
       /// Removes Clients from the children of consolidated
       /// </summary>
       ///  <returns>
       /// 7310: Clients have transactions with master
       /// </returns>
       internal static TzCommandError RemoveConsolidatedClient(TzNetClient TZ_CI) {
          TzCommandError err;

          err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, -1, TzFilter.EmptyFilter | TzClientFilter.GUID);
          if(err != TzCommandError.tcNoError) return err;

          TzDBManager dbm = new TzDBManager(TZ_CI);

          dbm.Table = TzTable.Transaction;
          dbm.TopValue = 1;
          dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.date;
          dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);
          dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);

          DataTable dtMaxPosting;
          err = dbm.dbSelect(out dtMaxPosting);
          if(err != TzCommandError.tcNoError) return err;

          if(dtMaxPosting.Rows.Count > 0) return TzCommandError.tcConsolidatedClientHaveTransaction;

          List<Guid> childClientGuids = TZ_CI.GetDataTableIn(TzTable.Clients).AsEnumerable()
             .Select(dr => IxtaVik.DataRowHelper.GetValue<Guid>(dr, TzClientFilter.GUID)).ToList();

          foreach(Guid childClientGuid in childClientGuids) {
             dbm.Table = TzTable.Consolidation;
             dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);
             dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.isEqual, childClientGuid);
             err = dbm.dbDelete();
             if(err != TzCommandError.tcNoError) return err;
          }         
          return err;
       }
       #endregion
       #region GetConsolidationData 
       /// <summary>
       /// Returns the number ranges of the fiscal year and the account table of the client
       /// </summary>
       internal static TzCommandError GetConsolidationData(TzNetClient TZ_CI) {
         TzDBManager dbm = new TzDBManager(TZ_CI) { Table = TzTable.NumberRange };

         dbm.SelFlt = dbm.SelFlt.All;
         dbm.Criteria.Add(TzNumRangeFilter.FiscalYearID, TzSQLOperator.isEqual, TZ_CI.FiscalYearID);

         TzCommandError err;         
         TzDataTable dtNumRange;
         //Select all from NumRange
         err = dbm.dbSelect(out dtNumRange);
         if(err != TzCommandError.tcNoError) return err;
                  
         DataTable dtClientAccount = null;
         // Get Client Account
         OnAT.GetAccountTable(TZ_CI, ref dtClientAccount);
         if(err != TzCommandError.tcNoError) return err;

         TZ_CI.AddOutTable(dtNumRange);
         TZ_CI.AddOutTable(dtClientAccount);
         return TzCommandError.tcNoError;
       }
       #endregion
       #region GetConsolidationClientError 
       /// <summary>
       /// Validates a Child Client against the Consolidation Master Client
       /// </summary>
       internal static TzCommandError GetConsolidationClientError(TzNetClient TZ_CI) {
            TzCommandError err;
            err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, 1, TzFilter.EmptyFilter | TzClientFilter.GUID);
            if(err != TzCommandError.tcNoError) return err;

            Guid clientGuid = IxtaVik.DataRowHelper.GetValue<Guid>(TZ_CI.GetDataTableIn(TzTable.Clients).Rows[0], TzClientFilter.GUID);

            return GetConsolidationClientError(TZ_CI, clientGuid, TZ_CI.sqlHelper.DBM, null);
       }
       #endregion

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
