/*
 * Implements server-side handlers for chart-of-accounts tree rows: deleting a tree element with
 * its subtree (and, for a root element, its accounts), inserting a new element, and saving access
 * states of group elements. Each handler reads its request from the ds_in DataSet and runs queries
 * through a TzDBManager whose Table, filters and Criteria are set again between calls. Each
 * handler stops at the first TzCommandError other than None. Results reach ds_out through
 * TzRemover and AddOutTable. ClientID scopes the tree lookups in the delete path and the returned
 * state list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalraRex.SqlQueries.TransactionCommon;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        /// <summary>
        /// Funktion Löschen
        /// <para/>create 9021 - ok
        /// </summary>
        /// <returns></returns>
        internal TzCommandError bllDeleteCOATreeView()
        {
            // Deletes the requested tree element and everything below it, then repoints surviving
            // rows that referenced a deleted row. Any failing step returns its error code at once,
            // and the later steps do not run.
            TzCommandError error = TzCommandError.None;
            // Only the first row of the input COATreeView table is read, so that table must exist
            // and hold at least one row whose coaTreeViewID converts to an int.
            int id = Convert.ToInt32(ds_in.Tables["COATreeView"].Rows[0]["coaTreeViewID"]);
            TzDBManager manCOATreeView = new TzDBManager(this, TzTable.COATreeView);
            manCOATreeView.SelFlt = manCOATreeView.SelFlt.All;
            // The foreign filter joins the client and root-type columns; the root-type column is
            // read back below as isRoot.
            manCOATreeView.FrnFlt = manCOATreeView.FrnFlt | TzCOATreeViewFrnFilter.Client | TzCOATreeViewFrnFilter.RootTypeID;
            // Matching on both the row ID and ClientID limits the lookup to this client's tree, so
            // an ID owned by another client finds no row and ends in ASA09_ID_INVALID.
            manCOATreeView.Criteria.Add(TzCOATreeViewFilter.Rowguid, TzSQLOperator.Equal, id);
            manCOATreeView.Criteria.Add(TzCOATreeViewFrnFilter.Client, TzSQLOperator.Equal, ClientID);
            TzDataTable dt_COATreeView;
            error = manCOATreeView.dbSelect(out dt_COATreeView);
            if (error != TzCommandError.None)
                return error;
            // Exactly one row is required; zero rows means the ID does not exist for this client.
            if (dt_COATreeView == null || dt_COATreeView.Rows.Count != 1)
                return TzCommandError.ASA09_ID_INVALID;

            // Daten des zu löschenden Items auslesen
            TzDataRow row_COATreeViewRemove = new TzDataRow(dt_COATreeView.Rows[0], false);
            // isRoot decides later whether the linked accounts are deleted or only the tree nodes
            // that point to them. parentID is taken from the COAViewID column, so it identifies
            // the chart view the element belongs to, not a parent node.
            Boolean isRoot = row_COATreeViewRemove[TzCOATreeViewFrnFilter.RootTypeID].BooleanValue;
            Int32 parentID = row_COATreeViewRemove[TzCOATreeViewFilter.COAViewID].IntValue;
            TzTreeItemType itemtype = (TzTreeItemType)row_COATreeViewRemove[TzCOATreeViewFilter.TreeItemTypeID].IntValue;

            // Each item type needs Delete rights on its own access area; item types not listed in
            // these checks pass without a check.
            if (itemtype == TzTreeItemType.AccGroup && !Access(TzAccessArea.Area440301, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.CounterGroup && !Access(TzAccessArea.Area440302, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.COAViewGroup && !Access(TzAccessArea.Area440105, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.Account && !Access(TzAccessArea.Area440303, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.VATRate && !Access(TzAccessArea.AccMetavatViews, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.EUStateGroup && !Access(TzAccessArea.Area440304, TzAccessMethod.Delete))
                return TzCommandError.Access;
            if (itemtype == TzTreeItemType.Session && !Access(TzAccessArea.Area440402, TzAccessMethod.Delete))
                return TzCommandError.Access;


            // Der letzte Root Knoten darf nicht gelöscht werden
            if (isRoot && itemtype == TzTreeItemType.Session)
            {
                // For a root session element, this counts session rows of the same chart view,
                // account area and type. A count of 1 means this is the last one, and the delete
                // is refused with SameRecordAlreadyExists.
                manCOATreeView.Table = TzTable.COATreeView;
                manCOATreeView.SelFlt = manCOATreeView.SelFlt.Empty | TzCOATreeViewFilter.Rowguid;
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.COAViewID, TzSQLOperator.Equal, row_COATreeViewRemove[TzCOATreeViewFilter.COAViewID].IntValue);
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.AccAreaID, TzSQLOperator.Equal, row_COATreeViewRemove[TzCOATreeViewFilter.AccAreaID].IntValue);
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.TreeItemTypeID, TzSQLOperator.Equal, (int)itemtype);
                int count = 0;
                error = manCOATreeView.dbCount(out count);
                if (error != TzCommandError.None)
                    return error;
                if (count == 1)
                    return TzCommandError.SameRecordAlreadyExists;
            }

            // Konten der zu löschenden Elemente
            List<int> list_accountids = new List<int>();
            // Ordner auf denen der Benutzer noch nicht berechtigt ist
            List<int> list_unaccessableparents = new List<int>();
            // Alle zu löschenden Elemente
            Dictionary<int, TzDataRow> dict_coatreeviewstateall = new Dictionary<int, TzDataRow>();

            // The loop bound is read again on every pass, and group rows append their children to
            // dt_COATreeView, so the loop walks the whole subtree level by level. Example:
            // deleting group 10, which holds group 12, which holds account node 15: the pass on 10
            // adds 12, the pass on 12 adds 15, and the dictionary ends with 10, 12 and 15.
            for (int i = 0; i < dt_COATreeView.Rows.Count; i++)
            {
                TzDataRow row_CoaTreeView = dt_COATreeView.Rows[i];
                int rowguid = row_CoaTreeView.ID;
                // dict_coatreeviewstateall keys every row to be deleted by its ID. It supplies the
                // delete criteria and the repointing walk at the end.
                dict_coatreeviewstateall.Add(rowguid, row_CoaTreeView);
                itemtype = (TzTreeItemType)row_CoaTreeView[TzCOATreeViewFilter.TreeItemTypeID].IntValue;
                switch (itemtype)
                {
                    case TzTreeItemType.Account:
                        // Account nodes without a positive COAAccountID add nothing to
                        // list_accountids.
                        if (row_CoaTreeView[TzCOATreeViewFilter.COAAccountID].IntValue > 0)
                            list_accountids.Add(row_CoaTreeView[TzCOATreeViewFilter.COAAccountID].IntValue);
                        break;

                    case TzTreeItemType.COAViewGroup:
                        // Group IDs are kept so that their COATreeViewState rows can be deleted
                        // later.
                        list_unaccessableparents.Add(rowguid);
                        manCOATreeView.Table = TzTable.COATreeView;
                        manCOATreeView.SelFlt = manCOATreeView.SelFlt | TzCOATreeViewFilter.Rowguid | TzCOATreeViewFilter.ContentNodeID |
                            TzCOATreeViewFilter.ParentID | TzCOATreeViewFilter.TreeItemTypeID | TzCOATreeViewFilter.COAAccountID;
                        // Children are the tree rows whose ContentNodeID equals this group's ID.
                        // The selected columns include ParentID and ContentNodeID, which the
                        // repointing walk reads from these rows.
                        manCOATreeView.Criteria.Add(TzCOATreeViewFilter.ContentNodeID, TzSQLOperator.Equal, rowguid);
                        TzDataTable dt_COATreeViewSelect = null;
                        error = manCOATreeView.dbSelect(out dt_COATreeViewSelect);
                        if (error != TzCommandError.None)
                            return error;
                        // Appended rows are visited by later passes of the same loop.
                        foreach (TzDataRow item in dt_COATreeViewSelect.Rows)
                        {
                            dt_COATreeView.Rows.Add(item);
                        }
                        break;

                    default:
                        break;
                }
            }

            // Löschen ist nicht möglich wenn sie VBos gebucht wurden
            DataTable dt_rv_accRowsTable = new DataTable("Account");
            dt_rv_accRowsTable.Columns.Add("accountID", typeof(int));
            foreach (int id_account in list_accountids)
            {
                DataRow row_acc = dt_rv_accRowsTable.NewRow();
                row_acc["accountID"] = id_account;
                dt_rv_accRowsTable.Rows.Add(row_acc);
            }

            // Accounts are checked and deleted only when the removed element is a root. For a
            // non-root element only the tree nodes referencing them go. The checks come first, so
            // an account with postings, a VAT rate or a bank account referring to it blocks the
            // delete before anything is removed.
            if (list_accountids.Count > 0 & isRoot)
            {
                int count = 0;
                DataTable dt_count = null;
                bool isUsedInJEs = false;

                // isUsedInJEs reports whether any of the listed accounts appears in postings.
                error = Posting.dbIsAccountsUsedInPostings(this, ref dt_count, ref isUsedInJEs, list_accountids, string.Empty);
                if (error != TzCommandError.None)
                    return error;
                if (isUsedInJEs)
                    return TzCommandError.AccountHasBookings;

                manCOATreeView.Table = TzTable.VATRate;
                manCOATreeView.Criteria.Add(TzVATRateFilter.AccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbCount(out count);
                if (error != TzCommandError.None)
                    return error;
                if (count > 0)
                    return TzCommandError.AccountUsed;

                manCOATreeView.Table = TzTable.BankAccount;
                manCOATreeView.Criteria.Add(TzBankAccountFilter.AccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbCount(out count);
                if (error != TzCommandError.None)
                    return error;
                if (count > 0)
                    return TzCommandError.AccountUsedByBankAccount;

                // Anfangsbilanzwerte in Tabelle AccountStartingBalance löschen
                error = TzResultManager.RemoveAccountStartingBalance(this, list_accountids);
                if (error != TzCommandError.None)
                    return error;

                manCOATreeView = new TzDBManager(this, TzTable.Account);
                manCOATreeView.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;
                manCOATreeView.Table = TzTable.Balance;
                manCOATreeView.Criteria.Add(TzBalanceFilter.AccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;
                manCOATreeView.Table = TzTable.BudgetPeriod;
                manCOATreeView.Criteria.Add(TzBudgetPeriodFilter.AccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;

                // Currency rows that use a deleted account as conversion or exchange account get
                // that column updated, one call per column.
                manCOATreeView.Table = TzTable.Currency;
                manCOATreeView.UpdFlt |= TzCurrencyFilter.ConversationAccountID;
                manCOATreeView.Criteria.Add(TzCurrencyFilter.ConversationAccountID, TzSQLOperator.Exists, list_accountids);
                DataTable dt_currency = null;
                error = manCOATreeView.dbUpdate(out dt_currency);
                if (error != TzCommandError.None)
                    return error;

                manCOATreeView.Table = TzTable.Currency;
                manCOATreeView.UpdFlt |= TzCurrencyFilter.ExchangeAccountID;
                manCOATreeView.Criteria.Add(TzCurrencyFilter.ExchangeAccountID, TzSQLOperator.Exists, list_accountids);
                error = manCOATreeView.dbUpdate(out dt_currency);
                if (error != TzCommandError.None)
                    return error;
            }

            // Further tree nodes linked to the collected accounts join the deletion set. For a
            // non-root element the search stays within the same chart view. ContainsKey keeps
            // nodes already found by the subtree walk from being added twice.
            if (list_accountids.Count > 0)
            {
                manCOATreeView.Table = TzTable.COATreeView;
                manCOATreeView.SelFlt = manCOATreeView.SelFlt | TzCOATreeViewFilter.Rowguid | TzCOATreeViewFilter.ContentNodeID | TzCOATreeViewFilter.ParentID;
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.COAAccountID, TzSQLOperator.Exists, list_accountids);
                if (!isRoot)
                    manCOATreeView.Criteria.Add(TzCOATreeViewFilter.COAViewID, TzSQLOperator.Equal, parentID);
                TzDataTable dt_COATreeViewSelect = null;
                error = manCOATreeView.dbSelect(out dt_COATreeViewSelect);
                if (error != TzCommandError.None)
                    return error;
                foreach (TzDataRow item in dt_COATreeViewSelect.Rows)
                {
                    int rowguid = item.ID;
                    if (!dict_coatreeviewstateall.ContainsKey(rowguid))
                    {
                        dict_coatreeviewstateall.Add(rowguid, item);
                        dt_COATreeView.Rows.Add(item);
                    }
                }
            }

            // Array erstellen für Bedingung Remove
            List<int> Array_RowguidCOAView = new List<int>(dict_coatreeviewstateall.Count);
            Array_RowguidCOAView.AddRange(dict_coatreeviewstateall.Keys);


            // Zu löschende Elemente für die Rückgabe laden
            DataTable dt_COATreeView_New = null;
            // The rows are loaded before they are deleted, ordered by Position and limited to the
            // element's chart view, because this snapshot is what AddOutTable returns at the end.
            if (Array_RowguidCOAView.Count > 0)
            {
                manCOATreeView.Table = TzTable.COATreeView;
                manCOATreeView.SelFlt = manCOATreeView.SelFlt.All;
                manCOATreeView.FrnFlt = manCOATreeView.FrnFlt.Empty | TzCOATreeViewFrnFilter.ContenNodes;
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.Rowguid, TzSQLOperator.Exists, Array_RowguidCOAView);
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.COAViewID, TzSQLOperator.Equal, parentID);
                manCOATreeView.Order.Add(TzCOATreeViewFilter.Position);
                error = manCOATreeView.dbSelect(out dt_COATreeView_New);
                if (error != TzCommandError.None)
                    return error;
            }

            // State löschen
            if (list_unaccessableparents.Count > 0)
            {
                // State rows of deleted groups are removed before the tree rows themselves.
                manCOATreeView.Table = TzTable.COATreeViewState;
                manCOATreeView.Criteria.Add(TzCOATreeViewStateFilter.COATreeViewID, TzSQLOperator.Exists, list_unaccessableparents);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }

            if (Array_RowguidCOAView.Count > 0)
            {
                // CounterDetail rows whose ContenNodeID or COAViewID matches a deleted ID are
                // removed.
                manCOATreeView.Table = TzTable.CounterDetail;
                manCOATreeView.Criteria.Add(TzCounterDetailFilter.ContenNodeID, TzSQLOperator.Exists, Array_RowguidCOAView);
                manCOATreeView.Criteria.GroupOperator(TzSQLGroupOperator.OR);
                manCOATreeView.Criteria.Add(TzCounterDetailFilter.COAViewID, TzSQLOperator.Exists, Array_RowguidCOAView);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }
            if (Array_RowguidCOAView.Count > 0)
            {
                // Only now are the tree rows themselves deleted, after all rows that depend on
                // them.
                manCOATreeView.Table = TzTable.COATreeView;
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.Rowguid, TzSQLOperator.Exists, Array_RowguidCOAView);
                error = manCOATreeView.dbDelete();
                if (error != TzCommandError.None)
                    return error;
            }

            // parentID bzw contentnodeid bereinigen
            manCOATreeView.Table = TzTable.COATreeView;
            // Survivors are this client's rows whose ParentID or ContentNodeID points at a deleted
            // row. The OR pair is grouped so that the client condition applies to both.
            manCOATreeView.SelFlt = manCOATreeView.SelFlt.Empty | TzCOATreeViewFilter.Rowguid | TzCOATreeViewFilter.ContentNodeID | TzCOATreeViewFilter.ParentID;
            manCOATreeView.Criteria.BeginGroup();
            manCOATreeView.Criteria.Add(TzCOATreeViewFilter.ParentID, TzSQLOperator.Exists, Array_RowguidCOAView);
            manCOATreeView.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            manCOATreeView.Criteria.Add(TzCOATreeViewFilter.ContentNodeID, TzSQLOperator.Exists, Array_RowguidCOAView);
            manCOATreeView.Criteria.EndGroup();
            manCOATreeView.Criteria.GroupOperator(TzSQLGroupOperator.AND);
            manCOATreeView.Criteria.Add(TzCOATreeViewFrnFilter.Client, TzSQLOperator.Equal, ClientID);
            TzDataTable dt_ParentCOATreeViewSelect = null;
            error = manCOATreeView.dbSelect(out dt_ParentCOATreeViewSelect);
            if (error != TzCommandError.None)
                return error;

            foreach (TzDataRow row_CoaTreeViewSelect in dt_ParentCOATreeViewSelect.Rows)
            {
                int parentid = row_CoaTreeViewSelect[TzCOATreeViewFilter.ParentID].IntValue;
                int contentnodeid = row_CoaTreeViewSelect[TzCOATreeViewFilter.ContentNodeID].IntValue;
                manCOATreeView.DataRow = row_CoaTreeViewSelect;
                manCOATreeView.UpdFlt = manCOATreeView.UpdFlt.Empty;
                // Each survivor is updated by its own ID, and UpdFlt is reset first so only the
                // columns changed below are written.
                manCOATreeView.Criteria.Add(TzCOATreeViewFilter.Rowguid, TzSQLOperator.Equal, row_CoaTreeViewSelect.ID);

                // update parentid if parent was deleted
                if (parentid != 0 && dict_coatreeviewstateall.ContainsKey(parentid))
                {
                    bool istoRoot = false;
                    // The walk follows ParentID through deleted rows until it reaches an ID
                    // outside the set, which reattaches the survivor to its nearest remaining
                    // ancestor. Example: a survivor under 12, where 12 had parent 10 and 10 had
                    // parent 4 that stays: parentid goes 12, 10, 4, and 4 is written. A chain
                    // ending in 0 writes 0, the root.
                    while (dict_coatreeviewstateall.ContainsKey(parentid))
                    {
                        parentid = dict_coatreeviewstateall[parentid][TzCOATreeViewFilter.ParentID].IntValue;
                        istoRoot = true;
                    }
                    // Wenn ID 0 sich auf das alte Object bezieht dann gilt 0 (Root)
                    if (istoRoot == false)
                        parentid = 0;
                    manCOATreeView.UpdFlt |= TzCOATreeViewFilter.ParentID;
                    row_CoaTreeViewSelect[TzCOATreeViewFilter.ParentID].Value = parentid;
                }

                // update contentnodeid if contenmodeid was deleted
                if (contentnodeid != 0 && dict_coatreeviewstateall.ContainsKey(contentnodeid))
                {
                    bool istoRoot = false;
                    // The same walk runs along ContentNodeID, moving the survivor to the nearest
                    // content node that was not deleted.
                    while (dict_coatreeviewstateall.ContainsKey(contentnodeid))
                    {
                        contentnodeid = dict_coatreeviewstateall[contentnodeid][TzCOATreeViewFilter.ContentNodeID].IntValue;
                        istoRoot = true;
                    }
                    // Wenn ID 0 sich auf das alte Object bezieht dann gilt null
                    if (istoRoot == false)
                        parentid = 0;
                    manCOATreeView.UpdFlt |= TzCOATreeViewFilter.ContentNodeID;
                    row_CoaTreeViewSelect[TzCOATreeViewFilter.ContentNodeID].Value = contentnodeid;
                }

                int update = 0;
                error = manCOATreeView.dbUpdate(out update);
                if (error != TzCommandError.None)
                    return error;
            }

            // Account/ Ergebniskonten löschen
            if (isRoot && dt_rv_accRowsTable.Rows.Count > 0)
            {
                // For a root element, the removed account IDs are passed to TzRemover together
                // with ds_out.
                TzRemover remover = new TzRemover(dt_rv_accRowsTable);
                error = remover.Remove(this, ds_out);
                if (error != TzCommandError.None)
                    return error;

            }

            // Ordner löschen
            TzRemover remove_COATreeView = new TzRemover(ds_in.Tables["COATreeView"]);
            // The input COATreeView table goes to TzRemover last, after all database steps have
            // succeeded.
            error = remove_COATreeView.Remove(this, ds_out);
            if (error != TzCommandError.None)
                return error;

            // The snapshot loaded before the delete is added to the output.
            AddOutTable(dt_COATreeView_New);

            return error;
        }

        /// <summary>
        /// Neues COATreeView anlegen
        /// <para/>create 1944 - ok
        /// </summary>
        /// <param name="row_CoaTreeView"></param>
        /// <param name="dt_CoaTreeView"></param>
        /// <returns></returns>
        private TzCommandError CreateCOATreeViewElement(TzDataRow row_CoaTreeView, ref DataTable dt_CoaTreeView)
        {
            // Erfolgreich 
            TzCommandError error = TzCommandError.None;

            // The manager takes the caller's row as given. After the insert, dt_CoaTreeView holds
            // the stored row, and its primary key becomes the new element's ID.
            TzDBManager manCOATreeView = new TzDBManager(this, false);

            manCOATreeView.DataRow = row_CoaTreeView;
            manCOATreeView.SelFlt = manCOATreeView.SelFlt.All;
            error = manCOATreeView.dbInsert(out dt_CoaTreeView);
            if (error != TzCommandError.None)
                return error;

            TzDataRow row_COATreeView = new TzDataRow(dt_CoaTreeView.Rows[0]);

            int coaTreeViewID = row_COATreeView.PKey.IntValue;
            // COAViewID selects which views receive access states below.
            int coaViewID = row_COATreeView[TzCOATreeViewFilter.COAViewID].IntValue;

            // Wenn es sich um eine Gruppe handelt dann wird für alle zugehörigen Kontenpläne ein State mit Zugriff angelegt
            if (row_COATreeView[TzCOATreeViewFilter.TreeItemTypeID].IntValue == (int)TzTreeItemType.COAViewGroup)
            {
                // For a new group, every COAView whose ContentNodeID equals the element's
                // COAViewID gets one inserted state row granting access (true) to the new group.
                manCOATreeView.Table = TzTable.COAView;
                manCOATreeView.SelFlt = manCOATreeView.SelFlt.Empty | TzCOAViewFilter.Rowguid;
                manCOATreeView.Criteria.Add(TzCOAViewFilter.ContentNodeID, TzSQLOperator.Equal, coaViewID);
                TzDataTable dt_COATreeViewSelect = null;
                error = manCOATreeView.dbSelect(out dt_COATreeViewSelect);
                if (error != TzCommandError.None)
                    return error;
                foreach (TzDataRow node in dt_COATreeViewSelect.Rows)
                {
                    int parentid = node.PKey.IntValue;
                    manCOATreeView.Table = TzTable.COATreeViewState;
                    manCOATreeView.DataRow[TzCOATreeViewStateFilter.COATreeViewID].Value = coaTreeViewID;
                    manCOATreeView.DataRow[TzCOATreeViewStateFilter.COAViewID].Value = parentid;
                    manCOATreeView.DataRow[TzCOATreeViewStateFilter.Access].Value = true;
                    error = manCOATreeView.dbInsert();
                    if (error != TzCommandError.None)
                        return error;
                }
            }
            return error;
        }
        /// <summary>
        /// Zugriffs-States der COATreeView-Gruppen speichern
        /// <para/>create 1944 - ok
        /// </summary>
        /// <returns></returns>
        internal TzCommandError bllStateCOATreeView()
        {
            // Input COATreeViewState rows must carry COATreeViewID, Access and COAViewID. An empty
            // table ends the call with no output.
            TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.COATreeViewState, -1,
                                                                 new TzFilter(typeof(TzCOATreeViewFilter)).Empty |
                                                                 TzCOATreeViewStateFilter.COATreeViewID |
                                                                 TzCOATreeViewStateFilter.Access |
                                                                 TzCOATreeViewStateFilter.COAViewID);
            if (error != TzCommandError.None)
                return error;
            TzDataTable reqCOATreeViewStates = new TzDataTable(ds_in.Tables["COATreeViewState"]);
            if (reqCOATreeViewStates.Rows.Count == 0)
                return TzCommandError.None;

            // DOAS
            Guid doas_client = ClientGUID;
            DataTable dt_client = ds_in.Tables["Client"];
            if (dt_client != null && dt_client.Rows.Count != 0)
                doas_client = (Guid)dt_client.Rows[0]["GUID"];
            if (doas_client != ClientGUID)
            {
                TzDataRow row_client = sqlHelper.ClientCache.FindClient(doas_client);
                if (row_client == null)
                    return TzCommandError.Doas;
                string target = row_client[TzClientFrnFilter.Topalinstance].StringTrimValue;
                error = sqlHelper.InitSQL(null, target, true, null, false, false, true, null, true, false, null, false, null, true);
                if (error != TzCommandError.None)
                    return error;
            }

            // COAView
            int coaviewid = -1;
            DataTable dt_COAView = ds_in.Tables["COAView"];
            if (dt_COAView != null && dt_COAView.Rows.Count == 1)
            {
                coaviewid = (int)dt_COAView.Rows[0]["coaViewID"];
            }
            // AccountArea
            int accareaid = -1;
            DataTable dt_AccountArea = ds_in.Tables["AccountArea"];
            if (dt_AccountArea != null && dt_AccountArea.Rows.Count == 1)
            {
                accareaid = (int)dt_AccountArea.Rows[0]["accAreaID"];
            }

            // GroupAccessableEntries
            Dictionary<int, List<TzDataRow>> groups = new Dictionary<int, List<TzDataRow>>();
            // Request rows are grouped by COAViewID, keeping input order within each group.
            foreach (TzDataRow row in reqCOATreeViewStates.Rows)
            {
                int group = row[TzCOATreeViewStateFilter.COAViewID].IntValue;
                List<TzDataRow> list;
                if (groups.ContainsKey(group))
                {
                    list = groups[group];
                }
                else
                {
                    list = new List<TzDataRow>();
                    groups.Add(group, list);
                }
                list.Add(row);
            }

            // One manager serves all groups; its Table and filters are set again before each
            // query.
            TzDBManager manCOAViewState = new TzDBManager(this, false);
            foreach (int groupkey in groups.Keys)
            {
                List<TzDataRow> list = groups[groupkey];
                Dictionary<int, TzDataRow> dictRows = new Dictionary<int, TzDataRow>();
                List<int> ids = new List<int>();
                // Within a group, each COATreeViewID is kept once: ids holds the first-seen order
                // and dictRows the last row given for that ID. Example: (tree 10, access true),
                // (10, false), (11, true) give ids [10, 11], with 10 mapped to the access-false
                // row.
                list.ForEach(delegate (TzDataRow row)
                {
                    int id = row[TzCOATreeViewStateFilter.COATreeViewID].IntValue;
                    if (dictRows.ContainsKey(id))
                    {
                        dictRows[id] = row;
                    }
                    else
                    {
                        ids.Add(id);
                        dictRows.Add(id, row);
                    }
                });

                manCOAViewState.Table = TzTable.COATreeView;
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewFilter.Rowguid;
                // Every ID must be an existing group element. Because ids holds no duplicates, a
                // smaller row count means at least one ID is missing or is not a group, and Doas
                // is returned.
                manCOAViewState.Criteria.Add(TzCOATreeViewFilter.Rowguid, TzSQLOperator.Exists, ids);
                manCOAViewState.Criteria.Add(TzCOATreeViewFilter.TreeItemTypeID, TzSQLOperator.Equal, (int)TzTreeItemType.COAViewGroup);
                DataTable existingcoaview = null;
                error = manCOAViewState.dbSelect(out existingcoaview);
                if (error != TzCommandError.None)
                    return error;
                if (existingcoaview.Rows.Count != ids.Count)
                    return TzCommandError.Doas;


                manCOAViewState.Table = TzTable.COATreeViewState;
                // State rows that already exist for this view and these IDs are updated in place.
                // Each handled ID leaves ids and dictRows, so only the rest are inserted
                // afterwards.
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewStateFilter.Rowguid | TzCOATreeViewStateFilter.COATreeViewID | TzCOATreeViewStateFilter.Access;
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.COAViewID, TzSQLOperator.Equal, groupkey);
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.COATreeViewID, TzSQLOperator.Exists, ids);
                TzDataTable dataCoaViews;
                error = manCOAViewState.dbSelect(out dataCoaViews);
                if (error != TzCommandError.None)
                    return error;

                foreach (TzDataRow item in dataCoaViews.Rows)
                {
                    int id = item[TzCOATreeViewStateFilter.COATreeViewID].IntValue;
                    TzDataRow row = dictRows[id];
                    ids.Remove(id);
                    dictRows.Remove(id);
                    manCOAViewState.Table = TzTable.COATreeViewState;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.Access].Value = row[TzCOATreeViewStateFilter.Access].Value;
                    manCOAViewState.UpdFlt = manCOAViewState.UpdFlt.Empty | TzCOATreeViewStateFilter.Access;
                    manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.Rowguid, TzSQLOperator.Equal, item.ID);
                    error = manCOAViewState.dbUpdate();
                    if (error != TzCommandError.None)
                        return error;
                }
                // The remaining IDs had no state row for this view, so each gets a new one with
                // the requested Access.
                foreach (int id in ids)
                {
                    TzDataRow row = dictRows[id];
                    manCOAViewState.Table = TzTable.COATreeViewState;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.COATreeViewID].Value = id;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.COAViewID].Value = groupkey;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.Access].Value = row[TzCOATreeViewStateFilter.Access].Value;
                    error = manCOAViewState.dbInsert();
                    if (error != TzCommandError.None)
                        return error;
                }
            }

            // When a chart view is given, the client's state rows for that view are returned,
            // optionally limited to the account area, ordered by tree position and with folder
            // data joined.
            if (coaviewid != -1)
            {
                // COAViews an den Clienten senden
                manCOAViewState.Table = TzTable.COATreeViewState;
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewStateFilter.Rowguid | TzCOATreeViewStateFilter.COATreeViewID | TzCOATreeViewStateFilter.Access;
                manCOAViewState.FrnFlt = manCOAViewState.FrnFlt.Empty |
                        TzCOATreeViewStateFrnFilter.Position | TzCOATreeViewStateFrnFilter.Folder;
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFrnFilter.Client, TzSQLOperator.Equal, ClientID);
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.COAViewID, TzSQLOperator.Equal, coaviewid);
                if (accareaid != -1)
                    manCOAViewState.Criteria.Add(TzCOATreeViewStateFrnFilter.AccountArea, TzSQLOperator.Equal, accareaid);
                manCOAViewState.Order.Add(TzCOATreeViewStateFrnFilter.Position);
                TzDataTable dt_COATreeViewState = null;
                error = manCOAViewState.dbSelect(out dt_COATreeViewState);
                if (error != TzCommandError.None)
                    return error;

                AddOutTable(dt_COATreeViewState);
            }
            return error;
        }
    }
}
