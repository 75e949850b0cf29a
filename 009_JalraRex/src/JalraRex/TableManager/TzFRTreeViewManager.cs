/*
 * Imports tree view nodes, which form a parent/child hierarchy inside a tree. PreImport groups the
 * incoming rows by tree and rebuilds each group through TzDBTree.BuildFixed. OnCheckRow remaps the
 * parent and tree references to database IDs. OnImportRow records which trees received rows.
 * PostImport then rewrites every node of each recorded tree, relinks parents to the IDs the
 * updates return, and deletes nodes and formula items that were not rewritten.
 */
using System;
using System.Data;
using System.Collections;
using IxtaVik;
using System.Collections.Generic;
using System.Data;

namespace JalraRex
{
    class TzFRTreeViewManager : TzTableManager
    {
        /// <summary>
        /// Holds the FRTreeFID value of each imported row once; PostImport walks this list.
        /// </summary>
        List<int> usedTreesList = new List<int>();

        internal override TzTable TableEnum
        {
            get { return TzTable.FRTreeView; }
        }

        internal override TzCommandError PreImport()
        {
            /* Perform for import of one or more rows
             */
            TzCommandError o_state = TzCommandError.OK;
            o_state = base.PreImport();
            if (o_state != TzCommandError.OK) return o_state;
            //sortieren von importtabelle
            if (dt != null)
            {
                // Keyed by FRTreeFID, each value is a separate table holding only that tree's
                // rows. Hashtable enumeration order is unspecified, so the trees come back in no
                // set order.
                Hashtable sortings = new Hashtable();
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    TzDataRow newRow = new TzDataRow(dr);
                    if (!sortings.Contains(newRow[TzFRTreeViewFilter.FRTreeFID].IntValue))
                    {
                        sortings.Add(newRow[TzFRTreeViewFilter.FRTreeFID].IntValue, new TzDataTable(TableEnum));
                    }
                    (sortings[newRow[TzFRTreeViewFilter.FRTreeFID].IntValue] as TzDataTable).Rows.Add(newRow);
                }
                // The import table is emptied before being refilled, so every row appears once,
                // grouped tree by tree in BuildFixed order.
                dt.Rows.Clear();
                TzFRTreeViewDataRow xFRTreeView = new TzFRTreeViewDataRow();
                TzDBTree xDBTree = new TzDBTree(xFRTreeView);
                foreach (TzDataTable tree in sortings.Values)
                {
                    TzDataTable dtTemp = xDBTree.BuildFixed(tree);
                    foreach (TzDataRow dr in dtTemp.Rows)
                    {
                        dr.ExportToDataRow(dt);
                    }
                }
            }
            return o_state;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int impFrtFID = row[TzFRTreeViewFilter.ParentFID].IntValue;
            int dbFrtFID = -1;
            // A ParentFID of -1 marks a root node and is left as it is; any other value must
            // resolve to an already imported node.
            if (impFrtFID != -1)
            {
                if (this.parent.FindID(TzTable.FRTreeView, impFrtFID, ref dbFrtFID))
                {
                    row[TzFRTreeViewFilter.ParentFID].Value = dbFrtFID;
                }
                else
                {
                    return TzCommandError.RefFRTreeViewNotFound;
                }
            }
            int impFrtVFID = row[TzFRTreeViewFilter.FRTreeFID].IntValue;
            int dbFrtVFID = -1;
            // The tree reference is required; a failure returns RefFRTreeNotFoundForView even when
            // the parent was resolved.
            if (this.parent.FindID(TzTable.FRTree, impFrtVFID, ref dbFrtVFID))
            {
                row[TzFRTreeViewFilter.FRTreeFID].Value = dbFrtVFID;
            }
            else
            {
                return TzCommandError.RefFRTreeNotFoundForView;
            }
            return base.OnCheckRow(row);
        }


        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            // The tree is recorded only after the base import succeeds, so failed rows add no tree
            // to the PostImport pass.
            TzCommandError o_state = base.OnImportRow(row);
            if (o_state != TzCommandError.OK) return o_state;
            if (!this.usedTreesList.Contains(row[TzFRTreeViewFilter.FRTreeFID].IntValue))
            {
                this.usedTreesList.Add(row[TzFRTreeViewFilter.FRTreeFID].IntValue);
            }
            return o_state;
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError o_state = TzCommandError.OK;

            TzDataTable dt = null;

            //  Remove nonexcisting child nodes
            foreach (int frtvFID in this.usedTreesList)
            {
                dbm.Table = TzTable.FRTreeView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzFRTreeViewFilter.FRTreeFID, TzSQLOperator.EQU, frtvFID);
                o_state = dbm.dbSelect(out dt);
                if (o_state != TzCommandError.OK) return o_state;
                // The tree's nodes are re-read from the database and passed through BuildFixed
                // before each one is rewritten.
                dt = new TzDBTree(new TzFRTreeViewDataRow()).BuildFixed(dt);
                ArrayList newIDs = new ArrayList();
                // hash table for setting up new parent refs
                Hashtable oldIDNewIDPair = new Hashtable();
                foreach (TzDataRow tr in dt.Rows)
                {
                    //reset Parent ref to Import Id if not null
                    if (tr[TzFRTreeViewFilter.ParentFID].IntValue != -1)
                    {
                        // The lookup needs the parent row to have been updated earlier in this
                        // loop. If it wasn't, the key is absent, and casting the null result to
                        // int throws.
                        tr[TzFRTreeViewFilter.ParentFID].Value = (int)(oldIDNewIDPair[tr[TzFRTreeViewFilter.ParentFID].IntValue]);
                    }
                    int frtvID = tr.ID;
                    dbm.Reset();
                    TzDataTable ntr = null;
                    dbm.DataRow = tr;
                    // The tree reference is pinned to the tree being processed.
                    dbm.DataRow[TzFRTreeViewFilter.FRTreeFID].Value = frtvFID;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzFRTreeViewFilter.Entry_ID;
                    // Every column except FRTreeFID and Entry_ID is written. The select filter
                    // returns only Entry_ID, which is read below as the new ID.
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzFRTreeViewFilter.FRTreeFID ^ TzFRTreeViewFilter.Entry_ID;
                    dbm.Criteria.Add(TzFRTreeViewFilter.Entry_ID, TzSQLOperator.EQU, tr.ID);
                    o_state = this.dbm.dbUpdate(out ntr);
                    if (o_state != TzCommandError.OK) return o_state;
                    // Maps the ID before the update to the ID after it, so later children can find
                    // their parent in the next passes of this loop.
                    oldIDNewIDPair.Add(frtvID, ntr.Rows[0].ID);
                    newIDs.Add(ntr.Rows[0].ID);
                }
                dbm.Table = TzTable.FRTreeView;
                dbm.Criteria.Add(TzFRTreeViewFilter.FRTreeFID, TzSQLOperator.EQU, frtvFID);
                // With no rewritten nodes, the NIN criterion is omitted, and the delete removes
                // every node of the tree.
                if (newIDs.Count > 0)
                {
                    dbm.Criteria.Add(TzFRTreeViewFilter.Entry_ID, TzSQLOperator.NIN, newIDs);
                }
                o_state = dbm.dbDelete();
                if (o_state != TzCommandError.OK) return o_state;
                // Formula items of this tree whose tree view is not among the rewritten IDs are
                // deleted alongside the orphaned nodes.
                dbm.Table = TzTable.FRFormulaItem;
                dbm.Criteria.Add(TzFRFormulaItemFrnFilter.FRTreeFID, TzSQLOperator.EQU, frtvFID);
                if (newIDs.Count > 0)
                {
                    dbm.Criteria.Add(TzFRFormulaItemFilter.FRTreeViewFID, TzSQLOperator.NIN, newIDs);
                }
                o_state = dbm.dbDelete();
                if (o_state != TzCommandError.OK) return o_state;


            }
            return base.PostImport();
        }
    }
}
