/*
 * Manages the link between a consolidation master client and its child clients: it lists the
 * linked children, adds and removes links, returns number ranges with the account table, and
 * validates a single child. Every entry point reads its input from TZ_CI, runs queries through a
 * TzDBManager, returns at the first result other than tcNoError, and hands its results back with
 * AddOutTable. A consolidation row pairs the master's GUID (ConsolidationGUID, taken from
 * TZ_CI.ClientGUID) with a child's GUID (ConsolidationClientGUID). Adding and removing both refuse
 * to run when the current client has a transaction that is not deleted. AddConsolidatedClient
 * reuses one TzDBManager for several queries and inserts, setting its Table, filters and criteria
 * again before each one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex {
    /// <summary>
    /// Allows access to database and manage Consolidation data 
    /// </summary>
    internal partial class OnConsolidation : SQLTransaction {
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

          // Only the child GUID column is selected, from rows whose master GUID equals the current
          // client's GUID.
          TzDBManager dbm = new TzDBManager(TZ_CI) { Table = TzTable.Consolidation };
          dbm.SelFlt = dbm.SelFlt.Empty | TzConsolidationClientFilter.ConsolidationClientGUID;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);

          TzCommandError err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          // The set merges duplicate child GUIDs, so each child appears once, and it gives fast
          // Contains checks in the filter below.
          HashSet<Guid> clientGuids = new HashSet<Guid>();
          foreach(TzDataRow guidRow in dtConsolidation.Rows) {
             clientGuids.Add(guidRow[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue);
          }

          TzDataTable dtClient = new TzDataTable(TzTable.Clients);
          // Client rows come from the cached client list, not from a query, so a linked GUID with
          // no cached client adds no row. Example: consolidation rows A, B, A give the set {A, B},
          // and only the cached clients A and B are output.
          dtClient.Rows.AddRows(TZ_CI.sqlHelper.ClientCache.Clients.Where(c => clientGuids.Contains(c[TzClientFilter.GUID].GuidValue)).ToList());
          TZ_CI.AddOutTable(dtClient);
          // err is always tcNoError at this point, because every failure has already returned.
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

          // All columns and foreign columns are selected, so the output carries the full
          // consolidation rows.
          dbm.SelFlt = dbm.SelFlt.All;
          dbm.FrnFlt = dbm.FrnFlt.All;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);

          TzDataTable dtConsolidation;
          TzCommandError err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          // Passes null for the master data set, where AddConsolidatedClient passes the set it
          // loaded.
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

          // The Clients input must pass this check before any GUID is read from it.
          err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, -1, TzFilter.EmptyFilter | TzClientFilter.GUID);
          if(err != TzCommandError.tcNoError) return err;

          // Takes the GUID of every input row, in input order, keeping duplicates.
          List<Guid> childClientGuids = TZ_CI.GetDataTableIn(TzTable.Clients).AsEnumerable()
             .Select(dr => IxtaVik.DataRowHelper.GetValue<Guid>(dr, TzClientFilter.GUID)).ToList();

          int masterClientId = TZ_CI.ClientID;
          Guid masterClientGuid = TZ_CI.ClientGUID;

          TzDBManager dbm = new TzDBManager(TZ_CI);
          dbm.Table = TzTable.Consolidation;
          dbm.SelFlt = dbm.SelFlt.All;
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, masterClientGuid);
          // The isIn criterion matches any of the requested children. One existing link to this
          // master aborts the whole add with tcConsolidatedChildAlreadyAdded, before anything is
          // inserted.
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.isIn, childClientGuids);

          TzDataTable dtConsolidation;
          err = dbm.dbSelect(out dtConsolidation);
          if(err != TzCommandError.tcNoError) return err;

          if(dtConsolidation.Rows.Count > 0) return TzCommandError.tcConsolidatedChildAlreadyAdded;

          // Switches the same manager to the transaction table. TopValue 1 is enough, because a
          // single row proves that a transaction exists.
          dbm.Table = TzTable.Transaction;
          dbm.TopValue = 1;
          dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.date;
          dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, masterClientId);
          dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);

          DataTable dtMaxPosting;
          err = dbm.dbSelect(out dtMaxPosting);
          if(err != TzCommandError.tcNoError) return err;

          // A master client with any transaction that is not deleted cannot take on children.
          if(dtMaxPosting.Rows.Count > 0) return TzCommandError.tcConsolidationMasterClientCantHaveTransaction;

          DataSet masterDS;
          // The master's data is loaded once here, then shared by every child validation and by
          // FillConsolidationData.
          err = FillMasterDataSet(TZ_CI, dbm, out masterDS);
          if(err != TzCommandError.tcNoError) return err;

          // Each child is validated and then inserted, one at a time, and the loop stops at the
          // first error.
          foreach(Guid childClientGuid in childClientGuids) {
             err = GetConsolidationClientError(TZ_CI, childClientGuid, dbm, masterDS);
             if(err != TzCommandError.tcNoError) return err;
             
             // The table is set again on every pass because dbm is also handed to the validation
             // call above.
             dbm.Table = TzTable.Consolidation;

             dbm.SelFlt = dbm.SelFlt.All;
             dbm.FrnFlt = dbm.FrnFlt.All;
             // The new row holds this master/child pair.
             dbm.DataRow[TzConsolidationClientFilter.ConsolidationGUID].Value = masterClientGuid;
             dbm.DataRow[TzConsolidationClientFilter.ConsolidationClientGUID].Value = childClientGuid;

             err = dbm.dbInsert();
             if(err != TzCommandError.tcNoError) return err;
          }

          dbm.Table = TzTable.Consolidation;

          dbm.SelFlt = dbm.SelFlt.All;
          dbm.FrnFlt = dbm.FrnFlt.All;
          // Selects again just the requested pairs, so the output carries the full data of the
          // links.
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.isIn, childClientGuids);
          dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, masterClientGuid);

          TzDataTable dtConsolidationWithData;
          err = dbm.dbSelect(out dtConsolidationWithData);
          if(err != TzCommandError.tcNoError) return err;

          // Reuses the master data set that was loaded before the loop.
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

          // The input check comes first and applies even before any child GUID is read.
          err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, -1, TzFilter.EmptyFilter | TzClientFilter.GUID);
          if(err != TzCommandError.tcNoError) return err;

          TzDBManager dbm = new TzDBManager(TZ_CI);

          dbm.Table = TzTable.Transaction;
          dbm.TopValue = 1;
          dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.date;
          // Checks for transactions of the current (master) client. One row is enough to refuse
          // the removal with tcConsolidatedClientHaveTransaction.
          dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);
          dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);

          DataTable dtMaxPosting;
          err = dbm.dbSelect(out dtMaxPosting);
          if(err != TzCommandError.tcNoError) return err;

          if(dtMaxPosting.Rows.Count > 0) return TzCommandError.tcConsolidatedClientHaveTransaction;

          List<Guid> childClientGuids = TZ_CI.GetDataTableIn(TzTable.Clients).AsEnumerable()
             .Select(dr => IxtaVik.DataRowHelper.GetValue<Guid>(dr, TzClientFilter.GUID)).ToList();

          // Deletes one consolidation row per requested child, matched on both the master GUID and
          // the child GUID, and stops at the first delete error.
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
         // Number ranges are read only for the fiscal year held in TZ_CI.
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
         err = OnAT.GetAccountTable(TZ_CI, ref dtClientAccount);
         if(err != TzCommandError.tcNoError) return err;

         // The number ranges table is added before the account table.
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
            // The input is checked before Rows[0] is read below.
            err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Clients, 1, TzFilter.EmptyFilter | TzClientFilter.GUID);
            if(err != TzCommandError.tcNoError) return err;

            Guid clientGuid = IxtaVik.DataRowHelper.GetValue<Guid>(TZ_CI.GetDataTableIn(TzTable.Clients).Rows[0], TzClientFilter.GUID);

            // Uses the shared DBM from sqlHelper and passes no master data set, so the master data
            // has not been loaded beforehand, unlike in AddConsolidatedClient.
            return GetConsolidationClientError(TZ_CI, clientGuid, TZ_CI.sqlHelper.DBM, null);
       }
       #endregion
       #region Subs
       // GetConsolidationClientError, FillMasterDataSet und FillConsolidationData: in diesem Schema in
       // TransactionSQL_consolidation.Clients.cs (Schlüsselwährung, Kontowährung, Adresse und Land des Mandanten)

       #endregion
    }
}
