/*
 * Saves and deletes items of an FR tree view and keeps the stored tree in step with the formula
 * and group records linked to its items. Save and delete both load the other items of the same
 * tree Type, arrange them with TzDBTree.BuildFixed and hand the result to FixFRTreeView.
 * FixFRTreeView writes every row back, remaps parent keys, and deletes tree rows and formula items
 * left outside the written set. Each command reads its input from the client's in-tables and ends
 * by adding the freshly selected tree of that Type to the out-tables. The FixFRTree methods
 * renumber tree sequences per client, and AddItem flattens a COAItem tree into a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using IxtaVik;
using JalraRex.SqlQueries.FiscalYear;
using JalraRex.SqlQueries;
using JalraRex.SqlQueries.FR;
using TelneZa.Constants;
using TelneZa.Types;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        // bllGetProjectList (CMD_PROJECT_GET): nach slib/bll/Client/CTZNetClient.CostCenter.cs verschoben

        internal TzCommandError bllSaveFRTreeViewItem()
        {
            // Exactly one FRTreeView input row with all columns is required; a validation error is
            // returned unchanged, and each later step likewise returns the first failing database
            // error.
            TzCommandError Error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, new TzFilter(typeof(TzFRTreeViewFilter)).All);
            if (Error != TzCommandError.Successful)
                return Error;

            TzDataRow dr = new TzDataRow(this.GetDataTableIn(TzTable.FRTreeView).Rows[0]);
            // A Type of -1 rejects the item before anything is read or written.
            if (dr[TzFRTreeViewFilter.Type].IntValue == -1)
                return TzCommandError.FRTreeViewItemUndefined;

            TzDBTree tree = new TzDBTree(new TzFRTreeViewDataRow());
            TzDataTable dtFrTreeView;
            TzDBManager dbMgr = new TzDBManager(this);
            Int32 n = 0;

            dbMgr.Table = TzTable.FRTreeView;
            // Duplicate check: counts other rows (ID differs) with the same trimmed Code in the
            // same Type; a single match, e.g. another item coded "100" in this tree, rejects the
            // save.
            dbMgr.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.NotEqual, dr.ID);
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Code, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Code].StringTrimValue);
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
            Error = dbMgr.dbCount(out n);
            if (Error != TzCommandError.Successful)
                return Error;
            if (n != 0)
                return TzCommandError.FRTreeViewItemCodeValueTypeAlreadyExists;

            dbMgr.Table = TzTable.FRTreeView;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            // Loads the rest of this tree, every row of the Type except the item itself, so the
            // incoming row can be added in its new state.
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
            dbMgr.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.NotEqual, dr.PKey.IntValue);
            Error = dbMgr.dbSelect(out dtFrTreeView);
            if (Error != TzCommandError.Successful)
                return Error;

            // The incoming row takes the place of its stored version; BuildFixed arranges the
            // whole set before FixFRTreeView writes it back.
            dtFrTreeView.Rows.Add(dr);
            dtFrTreeView = tree.BuildFixed(dtFrTreeView);
            // treeId starts as the item's key; for a new item (key -1) FixFRTreeView replaces it
            // with the inserted key, and every formula and group record below is linked through
            // this value.
            Int32 treeId = dr.PKey.IntValue;
            Error = FixFRTreeView(dtFrTreeView, dr[TzFRTreeViewFilter.Type].IntValue, ref treeId);
            if (Error != TzCommandError.Successful)
                return Error;

            TzDataRow drFormulaItem = null;

            // Formula item input is optional and checked without FRTreeViewID, because that link
            // is set from treeId further down.
            if (TzDataManager.CheckOptionalInputValues(this, TzTable.FRFormulaItem, 1, new TzFilter(typeof(TzFRFormulaItemFilter)).All ^ TzFRFormulaItemFilter.FRTreeViewID) == TzCommandError.Successful)
                drFormulaItem = new TzDataRow(this.GetDataTableIn(TzTable.FRFormulaItem).Rows[0]);

            dbMgr.Table = TzTable.FRFormulaItem;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzFRFormulaItemFilter.FRTreeViewID, TzSQLOperator.Equal, treeId);
            DataTable dtFormulaItem;
            Error = dbMgr.dbSelect(out dtFormulaItem);
            if (Error != TzCommandError.Successful)
                return Error;

            // Precedence is client row, then stored row, then an empty new row; reusing the stored
            // row means an update without input writes back the same values.
            if (dtFormulaItem.Rows.Count > 0 && drFormulaItem == null)
                drFormulaItem = new TzDataRow(dtFormulaItem.Rows[0]);

            if (drFormulaItem == null)
                drFormulaItem = new TzDataRow(TzTable.FRFormulaItem);

            drFormulaItem[TzFRFormulaItemFilter.FRTreeViewID].Value = treeId;
            dbMgr.Table = TzTable.FRFormulaItem;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.DataRow = drFormulaItem;
            // Update or insert depends on whether a formula row for treeId already exists; the
            // update writes every column except ID to all rows linked to treeId.
            if (dtFormulaItem.Rows.Count > 0)
            {
                dbMgr.UpdFlt = dbMgr.UpdFlt.All ^ TzFRFormulaItemFilter.ID;
                dbMgr.Criteria.Add(TzFRFormulaItemFilter.FRTreeViewID, TzSQLOperator.Equal, treeId);
                Error = dbMgr.dbUpdate(out dtFormulaItem);
                if (Error != TzCommandError.Successful)
                    return Error;
            }
            else
            {
                Error = dbMgr.dbInsert(out dtFormulaItem);
                if (Error != TzCommandError.Successful)
                    return Error;
            }

            // Only items whose IsGroup is false get an FRGroupItem record here.
            if (dr[TzFRTreeViewFilter.IsGroup].IntValue == (Int32)TzBool.False)
            {
                // Unlike the formula item there is no fallback to the stored row, so without
                // client input a fresh row with default values is written, also on update.
                TzDataRow drFRGroupItem = new TzDataRow(TzTable.FRGroupItem);

                if (TzDataManager.CheckOptionalInputValues(this, TzTable.FRGroupItem, 1, new TzFilter(typeof(TzFRGroupItemFilter)).All ^ TzFRGroupItemFilter.FRTreeViewID ^ TzFRGroupItemFilter.ID) == TzCommandError.Successful)
                    drFRGroupItem = new TzDataRow(this.GetDataTableIn(TzTable.FRGroupItem).Rows[0]);

                dbMgr.Table = TzTable.FRGroupItem;
                dbMgr.SelFlt = dbMgr.SelFlt.All;
                dbMgr.Criteria.Add(TzFRGroupItemFilter.FRTreeViewID, TzSQLOperator.Equal, treeId);
                TzDataTable dtFRGroupItem;
                Error = dbMgr.dbSelect(out dtFRGroupItem);
                if (Error != TzCommandError.Successful)
                    return Error;

                drFRGroupItem[TzFRGroupItemFilter.FRTreeViewID].Value = treeId;
                dbMgr.Table = TzTable.FRGroupItem;
                dbMgr.SelFlt = dbMgr.SelFlt.All;
                dbMgr.DataRow = drFRGroupItem;
                if (dtFRGroupItem.Rows.Count > 0)
                {
                    dbMgr.UpdFlt = dbMgr.UpdFlt.All ^ TzFRGroupItemFilter.ID;
                    dbMgr.Criteria.Add(TzFRGroupItemFilter.FRTreeViewID, TzSQLOperator.Equal, treeId);
                    Error = dbMgr.dbUpdate(out dtFRGroupItem);
                    if (Error != TzCommandError.Successful)
                        return Error;
                }
                else
                {
                    Error = dbMgr.dbInsert(out dtFRGroupItem);
                    if (Error != TzCommandError.Successful)
                        return Error;
                }

                // Reloads the whole tree with foreign columns and builds it again, to compare each
                // item's IsGroup flag after BuildFixed with the flag as selected.
                dbMgr.Table = TzTable.FRTreeView;
                dbMgr.SelFlt = dbMgr.SelFlt.All;
                dbMgr.FrnFlt = dbMgr.FrnFlt.All;
                dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
                TzDataTable dtFrTreeView2;
                Error = dbMgr.dbSelect(out dtFrTreeView2);
                if (Error != TzCommandError.Successful)
                    return Error;

                tree = new TzDBTree(new TzFRTreeViewDataRow());
                TzDataTable dtFRTreeViewFixed = tree.BuildFixed(dtFrTreeView2);

                // Keys the selected rows by ID; Hashtable.Add throws on a repeated ID.
                Hashtable hashOldFRTreeView = new Hashtable();
                foreach (TzDataRow row in dtFrTreeView2.Rows)
                    hashOldFRTreeView.Add(row.ID, row);

                foreach (TzDataRow row in dtFRTreeViewFixed.Rows)
                {
                    // Where the two flags differ, only the IsEmpty column of that item's
                    // FRGroupItem record is set to the rebuilt IsGroup value, written through
                    // dbMgr.DataRow, which here is still the group row assigned above.
                    if (row[TzFRTreeViewFrnFilter.IsGroup].BooleanValue != (hashOldFRTreeView[row.ID] as TzDataRow)[TzFRTreeViewFrnFilter.IsGroup].BooleanValue)
                    {
                        dbMgr.Table = TzTable.FRGroupItem;
                        dbMgr.DataRow[TzFRGroupItemFilter.IsEmpty].Value = row[TzFRTreeViewFrnFilter.IsGroup].Value;
                        dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzFRGroupItemFilter.IsEmpty;
                        dbMgr.Criteria.Add(TzFRGroupItemFilter.FRTreeViewID, TzSQLOperator.Equal, row.ID);
                        Error = dbMgr.dbUpdate();
                        if (Error != TzCommandError.Successful)
                            return Error;
                    }
                }
            }

            // The output is the full tree of this Type with foreign columns, as read after all
            // writes.
            dbMgr.Table = TzTable.FRTreeView;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.FrnFlt = dbMgr.FrnFlt.All;
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
            Error = dbMgr.dbSelect(out dtFrTreeView);
            if (Error != TzCommandError.Successful)
                return Error;

            this.AddOutTable(dtFrTreeView);

            return TzCommandError.Successful;
        }

        internal TzCommandError bllDeleteFRTreeViewItem()
        {
            // Same validation as save: one complete FRTreeView row naming the item to delete.
            TzCommandError Error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, new TzFilter(typeof(TzFRTreeViewFilter)).All);
            if (Error != TzCommandError.Successful)
                return Error;

            TzDataRow dr = new TzDataRow(this.GetDataTableIn(TzTable.FRTreeView).Rows[0]);
            TzDBTree tree = new TzDBTree(new TzFRTreeViewDataRow());
            TzDataTable dtFrTreeView;
            TzDBManager dbMgr = new TzDBManager(this);

            // Loads the tree without the item; FixFRTreeView then rewrites these rows and deletes
            // every row of the Type not among them, which removes the item itself.
            dbMgr.Table = TzTable.FRTreeView;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
            dbMgr.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.NotEqual, dr.PKey.IntValue);
            Error = dbMgr.dbSelect(out dtFrTreeView);
            if (Error != TzCommandError.Successful)
                return Error;

            dtFrTreeView = tree.BuildFixed(dtFrTreeView);
            // treeId only satisfies the ref parameter; its value is not read afterwards.
            Int32 treeId = dr.PKey.IntValue;
            Error = FixFRTreeView(dtFrTreeView, dr[TzFRTreeViewFilter.Type].IntValue, ref treeId);
            if (Error != TzCommandError.Successful)
                return Error;

            dbMgr.Table = TzTable.FRFormulaItem;
            // Removes formula items still linked to the deleted item's key.
            dbMgr.Criteria.Add(TzFRFormulaItemFilter.FRTreeViewID, TzSQLOperator.Equal, dr.PKey.IntValue);
            Error = dbMgr.dbDelete();
            if (Error != TzCommandError.Successful)
                return Error;

            dbMgr.Table = TzTable.FRTreeView;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, dr[TzFRTreeViewFilter.Type].IntValue);
            // Unlike save, FrnFlt is not set before this final select.
            Error = dbMgr.dbSelect(out dtFrTreeView);
            if (Error != TzCommandError.Successful)
                return Error;

            this.AddOutTable(dtFrTreeView);

            return TzCommandError.Successful;
        }

        internal TzCommandError FixFRTree()
        {
            // Balance trees are renumbered first; an error there returns before Performance trees
            // are touched.
            TzCommandError retVal = FixFRTree(TzFRTreeType.Balance);
            if (retVal != TzCommandError.Successful)
                return retVal;

            return FixFRTree(TzFRTreeType.Performance);
        }

        internal TzCommandError FixFRTree(TzFRTreeType treeType)
        {
            TzCommandError retVal;
            TzDBManager dbMgr = new TzDBManager(this);

            dbMgr.Table = TzTable.FRTree;
            // Reads only ID and Sequence of this client's trees of the given type, ordered by
            // Sequence, so each row's index is its target sequence.
            dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzFRTreeFilter.ID | TzFRTreeFilter.Sequence;
            dbMgr.Criteria.Add(TzFRTreeFilter.ClientID, TzSQLOperator.Equal, this.ClientID);
            dbMgr.Criteria.Add(TzFRTreeFilter.Type, TzSQLOperator.Equal, (Int32)treeType);
            dbMgr.Order.Add(TzFRTreeFilter.Sequence);
            TzDataTable dt;
            retVal = dbMgr.dbSelect(out dt);
            if (retVal != TzCommandError.Successful)
                return retVal;

            for (Int32 i = 0; i < dt.Rows.Count; i++)
            {
                // Turns gaps and repeats into 0..n-1: stored 0, 2, 5 become 0, 1, 2, updating only
                // the second and third rows; two rows both at 3 get consecutive numbers in select
                // order.
                if (dt.Rows[i][TzFRTreeFilter.Sequence].IntValue != i)
                {
                    dbMgr.Table = TzTable.FRTree;
                    dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzFRTreeFilter.Sequence;
                    dbMgr.DataRow[TzFRTreeFilter.Sequence].Value = i;
                    dbMgr.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.Equal, dt.Rows[i].ID);
                    retVal = dbMgr.dbUpdate();
                    if (retVal != TzCommandError.Successful)
                        return retVal;
                }
            }
            return TzCommandError.Successful;
        }

        private TzCommandError FixFRTreeView(TzDataTable dtFRTreeView, Int32 treeFID, ref Int32 treeItemID)
        {
            // Writes each row of an already arranged tree to FRTreeView under type treeFID and
            // returns the key of the last inserted row through treeItemID. Each parent must come
            // before its children, since a ParentID is translated through hashOldID_NewID, which
            // holds only rows already written.
            TzCommandError retVal;
            ArrayList list = new ArrayList();
            TzDBManager dbMgr = new TzDBManager(this);
            // Maps each row's key before writing to the key returned by its insert or update.
            Hashtable hashOldID_NewID = new Hashtable();

            foreach (TzDataRow row in dtFRTreeView.Rows)
            {
                // ParentID -1 marks a root and is kept; any other parent is replaced by the key
                // that parent received when it was written.
                if (row[TzFRTreeViewFilter.ParentID].IntValue != -1)
                    row[TzFRTreeViewFilter.ParentID].Value = (Int32)hashOldID_NewID[row[TzFRTreeViewFilter.ParentID].IntValue];

                Int32 oldItemID = row.PKey.IntValue;

                // Each row gets a reset manager; SelFlt limited to ID makes the returned table
                // carry just the written row's key.
                dbMgr.Reset();
                TzDataTable dt2 = null;
                dbMgr.DataRow = row;
                // Type is set to treeFID for inserts; updates exclude both Type and ID and are
                // keyed by the row's ID.
                dbMgr.DataRow[TzFRTreeViewFilter.Type].Value = treeFID;
                dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzFRTreeViewFilter.ID;
                if (row.PKey.IntValue == -1)
                {
                    retVal = dbMgr.dbInsert(out dt2);
                    if (retVal != TzCommandError.Successful)
                        return retVal;
                    // treeItemID follows every insert, so with one new row it ends up holding that
                    // row's key.
                    treeItemID = row.PKey.IntValue;
                }
                else
                {
                    dbMgr.UpdFlt = dbMgr.UpdFlt.All ^ TzFRTreeViewFilter.Type ^ TzFRTreeViewFilter.ID;
                    dbMgr.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.Equal, row.PKey.IntValue);
                    retVal = dbMgr.dbUpdate(out dt2);
                    if (retVal != TzCommandError.Successful)
                        return retVal;
                }
                // Old keys must be unique, as Hashtable.Add throws on a repeat.
                hashOldID_NewID.Add(oldItemID, dt2.Rows[0].PKey.IntValue);
                list.Add(dt2.Rows[0].PKey.IntValue);
            }

            // Deletes rows of this Type that were not written above; with an empty list the NotIn
            // criterion is skipped and every row of the Type is deleted.
            dbMgr.Table = TzTable.FRTreeView;
            dbMgr.Criteria.Add(TzFRTreeViewFilter.Type, TzSQLOperator.Equal, treeFID);
            if (list.Count > 0)
                dbMgr.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.NotIn, list);
            retVal = dbMgr.dbDelete();
            if (retVal != TzCommandError.Successful)
                return retVal;


            // Deletes formula items of this tree type whose item was not written, plus any formula
            // item whose State is 0, whatever its tree.
            dbMgr.Table = TzTable.FRFormulaItem;
            dbMgr.Criteria.BeginGroup();
            dbMgr.Criteria.Add(TzFRFormulaItemFrnFilter.FRTreeViewType, TzSQLOperator.Equal, treeFID);
            if (list.Count > 0)
                dbMgr.Criteria.Add(TzFRFormulaItemFilter.FRTreeViewID, TzSQLOperator.NotIn, list);
            dbMgr.Criteria.EndGroup();
            dbMgr.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbMgr.Criteria.Add(TzFRFormulaItemFrnFilter.State, TzSQLOperator.Equal, 0);
            retVal = dbMgr.dbDelete();
            if (retVal != TzCommandError.Successful)
                return retVal;

            return TzCommandError.Successful;
        }

        // bllGetFRTreeViewData steht im Build in TzNetClient.FRTreeData.cs (dorthin verschoben)

        // GetMonthlyAccountBalances: nach TzNetClient.MonthlyBalances.cs verschoben

        private void AddItem(COAItem item, Hashtable ht, DataTable dt, String[] columnNames)
        {
            // Appends item and its descendants to dt in pre-order: a group item gets no row of its
            // own and only its children are added, while any other item is written before its
            // children.
            DataRow row = null;

            if (item.Type == TzTreeItemType.Group)
            {
                foreach (COAItem groupChildItem in item.Items)
                    AddItem(groupChildItem, ht, dt, columnNames);
                return;
            }

            row = dt.NewRow();
            dt.Rows.Add(row);

            // dt must already have code, name and name2 columns plus one column for each entry of
            // columnNames.
            row["code"] = item.Code;
            row["name"] = item.Name;
            row["name2"] = item.Name2;

            foreach (String columnName in columnNames)
            {
                // Account items take the value from NotMirroredBalanceItems, others from
                // BalanceItems; every column name needs a Decimal entry there for the unboxing
                // cast to succeed.
                row[columnName] = (item.Type == TzTreeItemType.Account ? (Decimal)((COAAccountItem)item).NotMirroredBalanceItems[columnName] : (Decimal)item.BalanceItems[columnName]);
            }

            foreach (COAItem childItem in item.Items)
                AddItem(childItem, ht, dt, columnNames);
        }
    }
}
