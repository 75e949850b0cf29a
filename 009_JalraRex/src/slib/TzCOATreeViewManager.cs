/*
 * Imports the rows of the mitopcoatreeview table into a client database and keeps their sibling
 * chains and group links consistent. ImportCore chooses one of three paths from
 * parent.isClientVerify and parent.IsNewClient: check and update each row in place, insert every
 * row for a new client, or merge the rows with those already stored for the client. Inserted rows
 * go through OnImportRow, which checks them with OnCheckRow, renames clashing codes in CheckCode
 * and records the stored row in hashCOATreeViews_Rows. Later passes translate NextID, GroupID and
 * SubAccID through hashIDs. PostImport then fills missing ParentID values, and CheckTreeBuilding
 * re-sorts the whole tree and writes it back.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Net.NetworkInformation;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// All per-run state is held in instance fields. Init must run before Import, because
    /// OnImportRow writes into collections that Init creates. The filled collections stay readable
    /// afterwards through the Accounts and COATreeViews properties and the AccCoaTreeViewIDs field.
    /// </summary>
    class TzCOATreeViewManager : TzTableManager
    {
        /// <summary>
        /// Holds the table last returned by CoaTreeBuilder.Sort. ImportCore and CheckTreeBuilding
        /// both overwrite it with their own sorted result, so it reflects only the most recent
        /// sort.
        /// </summary>
        TzDataTable dt_CoaTreeView;
        /// <summary>
        /// Maps the database id of each row inserted by OnImportRow to the stored row that the
        /// insert returned. ImportCore walks it after the inserts to rewrite NextID, GroupID and
        /// SubAccID, because those columns were stored with their incoming ids.
        /// </summary>
        Hashtable hashCOATreeViews_Rows;
        /// <summary>
        /// Database ids of inserted Account rows whose FID2 was -1, that is, rows that arrived
        /// without an account id.
        /// </summary>
        internal ArrayList AccCoaTreeViewIDs;

        /// <summary>
        /// Maps an account id taken from FID2 to the id of the tree row that carries it.
        /// OnImportRow fills it for inserted Account, HeaderAccount and FooterAccount rows.
        /// OnUpdateRow fills it for verified Account rows whose account has to be re-pointed.
        /// </summary>
        TzImportHashtable hash_Account;

        internal TzImportHashtable Accounts
        {
            get { return hash_Account; }
        }
        /// <summary>
        /// Exposes the inserted rows, keyed by their new database ids, as collected during the
        /// current run.
        /// </summary>
        internal Hashtable COATreeViews
        {
            get { return hashCOATreeViews_Rows; }
        }

        /// <summary>
        /// Table this manager works on. ImportCore, PostImport, CheckTreeBuilding, CheckCode and
        /// GetPosition all set dbm to it before they build their queries.
        /// </summary>
        internal override TzTable TableEnum
        {
            get { return TzTable.mitopcoatreeview; }
        }

        /// <summary>
        /// When true, OnCheckRow maps AccID, ParentID and, in verify mode, SubAccID to database
        /// ids. The existing-client path of ImportCore sets it to false because it maps AccID and
        /// ParentID itself before inserting. Init does not touch it.
        /// </summary>
        bool isCheckFIDs = true;
        /// <summary>
        /// Suffix counter for CheckCode. It keeps growing across all rows of one run, so each
        /// renamed code gets a distinct number, and only Init resets it to zero.
        /// </summary>
        int checkCounter = 0;

        /// <summary>
        /// Starts a run with empty collections. Without this call OnImportRow would write into null
        /// collections and fail.
        /// </summary>
        internal override void Init()
        {
            base.Init();

            hashCOATreeViews_Rows = new Hashtable();
            hash_Account = new TzImportHashtable();
            AccCoaTreeViewIDs = new ArrayList();
            checkCounter = 0;
        }

        /// <summary>
        /// Entry point of a run. It hands the inherited table dt to ImportCore.
        /// </summary>
        internal override TzCommandError Import()
        {
            return ImportCore(dt);
        }
        /// <summary>
        /// Returns the first result that is not sOK, or sOK once every step has succeeded. A null
        /// table returns sOK and does nothing. Verify mode updates the rows in place. A new client
        /// gets all rows inserted and then relinked. An existing client gets each row either
        /// matched to a stored row or inserted into the stored sibling chains. Every path stops at
        /// the first failing step.
        /// </summary>
        private TzCommandError ImportCore(DataTable dt_Import)
        {
            // UPDATE im CLIENT DB

            TzCommandError error = TzCommandError.sOK;

            if
            (
                dt_Import != null
            )
            {
                // Verify mode: no row is inserted. Each row is checked, and possibly repaired,
                // under its own id.
                if
                (
                    parent.isClientVerify
                )
                {
                    bool isChanged = false;
                    // CoaTreeBuilder.Sort sets the order in which rows are processed. Its
                    // isChanged output is not read on any path.
                    dt_CoaTreeView = CoaTreeBuilder.Sort(dt_Import, this, out isChanged);

                    foreach
                    (
                        TzDataRow row in dt_CoaTreeView.Rows
                    )
                    {
                        // row.ID is passed as the database id. OnUpdateRow, CheckCode and the base
                        // update therefore all address the incoming id unchanged.
                        error =
                        OnUpdateRow((Object)row.ID, row);

                        if
                        (
                            error != 0
                        )
                        {
                            return error;
                        }
                    }
                }
                else
                {
                    // New client: nothing is stored for it yet. Every row is inserted first, and
                    // the links are fixed in a second pass, once every row has a database id.
                    if
                    (
                        parent.IsNewClient
                    )
                    {
                        bool isChanged = false;
                        // SORTIEREN & PFAD & DEACTIVIERTE 
                        dt_CoaTreeView = CoaTreeBuilder.Sort(dt_Import, this, out isChanged);

                        // NEW CLIENT EINFÜGEN
                        foreach
                        (
                            TzDataRow row in dt_CoaTreeView.Rows
                        )
                        {
                            // OnImportRow inserts the row with its incoming NextID, GroupID and
                            // SubAccID. It then pairs the incoming id with the new id and records
                            // the stored row in hashCOATreeViews_Rows. The first failure ends the
                            // import.
                            error =
                            OnImportRow(row);

                            if
                            (
                                error !=
                                TzCommandError.sOK
                            )
                            {
                                return error;
                            }
                        }

                        // Second pass over the inserted rows. The key is the new database id, even
                        // though the variable is called parentID. The three link columns read
                        // below still hold the incoming ids written by the insert.
                        foreach
                        (
                            int parentID in hashCOATreeViews_Rows.Keys
                        )
                        {
                            TzDataRow newRow = 
                            (TzDataRow)(hashCOATreeViews_Rows[parentID]);


                            int accid =
                            newRow[TzCOATreeViewFilter.NextID].IntValue;

                            int groupid =
                            newRow[TzCOATreeViewFilter.GroupID].IntValue;

                            int nextFID =
                            newRow[TzCOATreeViewFilter.SubAccID].IntValue;

                            // Only NextID, GroupID and SubAccID are flagged for the update, and
                            // the criterion restricts it to the row whose ID equals the key.
                            dbm.Table = TableEnum;

                            dbm.UpdFlt = dbm.UpdFlt.Empty;
                            dbm.UpdFlt |= TzCOATreeViewFilter.NextID;
                            dbm.UpdFlt |= TzCOATreeViewFilter.GroupID;
                            dbm.UpdFlt |= TzCOATreeViewFilter.SubAccID;

                            dbm.Criteria.Add
                            (
                                (Enum)TzCOATreeViewFilter.ID,
                                TzSQLOperator.opEQ,
                                parentID,
                                true
                            );

                            // A missing hashIDs entry gives null. NextID and GroupID then fall
                            // back to 0, and SubAccID falls back to -1. For example, an incoming
                            // NextID 11 that was stored as 339 becomes 339, while a SubAccID 15
                            // that was never imported becomes -1.
                            object accIDValue =
                            hashIDs[accid];
                            object parentidValue =
                            hashIDs[groupid];
                            object nextIDValue = 
                            hashIDs[nextFID];

                            dbm.DataRow[TzCOATreeViewFilter.NextID].Value = accIDValue == null ? (Object)(0) : (Object)(Int32)(accIDValue);
                            dbm.DataRow[TzCOATreeViewFilter.GroupID].Value = parentidValue == null ? 0 : (int)(parentidValue);
                            dbm.DataRow[TzCOATreeViewFilter.SubAccID].Value = nextIDValue == null ? -1 : (int)(nextIDValue);

                            // The first failing update ends the import. Rows already rewritten
                            // keep their new values.
                            error = dbm.dbUpdate();

                            if
                            (
                                error !=
                                TzCommandError.sOK
                            )
                            {
                                return error;
                            }
                        }
                    }
                    else
                    {
                        // Existing client: each incoming row is either matched to a stored row or
                        // queued in importList. Queued rows are then ordered, linked into the
                        // stored chains and inserted, and a final pass fixes SubAccID.
                        bool changed = false;

                        // SORTIEREN & PFAD
                        dt_CoaTreeView = CoaTreeBuilder.Sort(dt_Import, this, out changed);

                        // From here on, OnCheckRow skips its id mapping. AccID and ParentID are
                        // mapped in the loop below before OnImportRow runs, so mapping them again
                        // would look up ids that are already database ids.
                        isCheckFIDs = false;

                        // Zero is paired with itself. A GroupID of 0, or a SubAccID of 0,
                        // therefore survives the hashIDs lookups below instead of reading as
                        // unmapped.
                        hashIDs.Add(0, 0);

                        List<TzDataRow> importList = new List<TzDataRow>();

                        foreach
                        (
                            TzDataRow row in dt_CoaTreeView.Rows
                        )
                        {
                            TzDataTable dt =
                            null;

                            // AccID is replaced by the database id of its mitopcoa row. When no
                            // mapping exists, the row is reported and skipped. The import stops
                            // only if AddError returns something other than sOK.
                            int coaID =
                            row[TzCOATreeViewFilter.AccID].IntValue;

                            int newCoaID = -1;

                            if
                            (
                                false ==
                                parent.FindID
                                (
                                    TzTable.mitopcoa, 
                                    coaID, 
                                    ref newCoaID
                                )
                            )
                            {
                                error =
                                AddError(new TzErrorItem
                                    (
                                        TzCommandError.datMissingOrWrongDependenceFID,
                                        row
                                    )
                                 );

                                if
                                (
                                    error ==
                                    TzCommandError.sOK
                                    )
                                {
                                    continue;
                                }
                                else
                                {
                                    return error;
                                }
                            }

                            row[TzCOATreeViewFilter.AccID].Value = newCoaID;

                            // ParentID is mapped through mitopaccnote in the same way. A failure
                            // is reported as datMissingOrWrongDependenceFID_2, and the row is
                            // skipped unless AddError stops the run.
                            int accNoteID =
                            row[TzCOATreeViewFilter.ParentID].IntValue;

                            int newAccNoteID = -1;

                            if
                            (
                                false ==
                                parent.FindID
                                (
                                    TzTable.mitopaccnote, 
                                    accNoteID, 
                                    ref newAccNoteID
                                )
                            )
                            {
                                error =
                                AddError(new TzErrorItem
                                    (
                                        TzCommandError.datMissingOrWrongDependenceFID_2,
                                        row
                                    )
                                 );

                                if
                                (
                                    error ==
                                    TzCommandError.sOK
                                )
                                {
                                    continue;
                                }
                                else
                                {
                                    return error;
                                }
                            }

                            row[TzCOATreeViewFilter.ParentID].Value = newAccNoteID;

                            // CheckCoincedence fills dt with the stored rows the code treats as
                            // matches for this row. The branches below depend on how many rows it
                            // returns.
                            error = row.CheckCoincedence
                                    (
                                        dbm,
                                        out dt
                                    );
                            if
                            (
                                TzCommandError.sOK !=
                                error
                            )
                            {
                                return
                                error;
                            }

                            int dtrowsCnt = dt.Rows.Count;

                            // Exactly one match: it is reused only when its tree type agrees with
                            // the incoming row. A match of another type leaves the incoming row
                            // queued for insertion.
                            if
                            (
                                dtrowsCnt == 1
                            )
                            {
                                TzDataRow foundRow = new TzDataRow(dt.Rows[0], false);

                                if (foundRow[TzCOATreeViewFilter.TreeType].IntValue == row[TzCOATreeViewFilter.TreeType].IntValue)
                                {
                                    // For Account rows, the stored Name and Description are
                                    // brought up to date when either one differs after trimming.
                                    // Rows of other types keep their stored text.
                                    if
                                    (
                                        row[TzCOATreeViewFilter.TreeType].IntValue ==
                                        (int)TzTreeItemType.Type_Account
                                    )
                                    {
                                        if
                                        (
                                            foundRow[TzCOATreeViewFilter.Name].StringTrimValue != 
                                            row[TzCOATreeViewFilter.Name].StringTrimValue ||
                                            foundRow[TzCOATreeViewFilter.Description].StringTrimValue !=
                                            row[TzCOATreeViewFilter.Description].StringTrimValue
                                        )
                                        {
                                            foundRow[TzCOATreeViewFilter.Name].Value = 
                                            row[TzCOATreeViewFilter.Name].Value;
                                            foundRow[TzCOATreeViewFilter.Description].Value = 
                                            row[TzCOATreeViewFilter.Description].Value;

                                            // dbm.DataRow becomes the found row, so the update
                                            // writes that row's Name and Description under its own
                                            // ID.
                                            dbm.DataRow = foundRow;
                                            dbm.UpdFlt = dbm.UpdFlt.Empty;
                                            dbm.UpdFlt |= TzCOATreeViewFilter.Name;
                                            dbm.UpdFlt |= TzCOATreeViewFilter.Description;

                                            dbm.Criteria.Add
                                            (
                                                TzCOATreeViewFilter.ID,
                                                TzSQLOperator.opEQ,
                                                foundRow.ID,
                                                true
                                            );

                                            error =
                                            dbm.dbUpdate();

                                            if
                                            (
                                                error !=
                                                TzCommandError.sOK
                                            )
                                            {
                                                return error;
                                            }
                                        }
                                    }

                                    // The incoming id is paired with the stored id. Later lookups
                                    // of this row then resolve to the existing row, and nothing is
                                    // inserted for it.
                                    error =
                                    AddElement
                                    (
                                        row.ID,
                                        dt.Rows[0].ID
                                    );

                                    if
                                    (
                                        error ==
                                        TzCommandError.sOK
                                    )
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        return error;
                                    }
                                }
                                else
                                {
                                    importList.Add(row);
                                    continue;
                                }
                            }
                            else
                            {
                                // No match at all: the row is queued for insertion.
                                if
                                (
                                    dtrowsCnt == 0
                                )
                                {
                                    importList.Add(row);
                                    continue;
                                }
                            }

                            // Several matches: every match after the first is reported as a
                            // duplicate warning. The incoming row is then paired with the first
                            // match, as in the single-match case.
                            for
                            (
                                int index = 1;
                                index < dtrowsCnt;
                                index++
                            )
                            {
                                TzDataRow foundRow =
                                dt.Rows[index];

                                error =
                                AddError(new TzWarningItem
                                    (
                                        TzCommandError.datWrongDublets,
                                        // das Element je dem gesucht wird
                                        // dts[0] ist das einzigartige Element
                                        foundRow,
                                        null
                                    )
                                 );

                                if
                                (
                                    error !=
                                    TzCommandError.sOK
                                    )
                                {
                                    return error;
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            error =
                            AddElement
                            (
                                row.ID,
                                dt.Rows[0].ID
                            );

                            if
                            (
                                error !=
                                TzCommandError.sOK
                            )
                            {
                                return error;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // error is sOK at this point, because every earlier failure returned at
                        // once. When nothing is queued, the run ends before the final SubAccID
                        // pass.
                        int importListCnt = importList.Count;

                        if
                        (
                            importListCnt ==
                            0
                        )
                        {
                            return error;
                        }

                        // Queued rows are bucketed by their mapped ParentID and AccID, for example
                        // under the key "17:3". Chain ordering therefore compares only rows that
                        // belong to the same tree.
                        Dictionary<string, List<TzDataRow>> dict_CheckList = new Dictionary<string, List<TzDataRow>>();

                        foreach
                        (
                            TzDataRow importRow in importList
                        )
                        {
                            int accNoteID = importRow[TzCOATreeViewFilter.ParentID].IntValue;
                            int accID = importRow[TzCOATreeViewFilter.AccID].IntValue;

                            string key = $"{accNoteID}:{accID}";

                            List<TzDataRow> list = null;

                            if
                            (
                                dict_CheckList.ContainsKey(key)
                            )
                            {
                                list = dict_CheckList[key];
                            }
                            else
                            {
                                list = new List<TzDataRow>();
                                dict_CheckList.Add(key, list);
                            }

                            list.Add(importRow);
                        }

                        foreach
                        (
                            string key in dict_CheckList.Keys
                        )
                        {
                            List<TzDataRow> checkRows =
                            dict_CheckList[key];

                            // Within a bucket, rows are grouped by GroupID. keyList keeps the
                            // order in which groups first appear, and that is the order in which
                            // they are processed, not the sorted key order of dict_Checked.
                            SortedDictionary<int, List<TzDataRow>> dict_Checked = new SortedDictionary<int, List<TzDataRow>>();
                            Dictionary<int, TzDataRow> dict_CoaRows = new Dictionary<int, TzDataRow>();
                            List<int> keyList = new List<int>();

                            foreach
                            (
                                TzDataRow checkRow in checkRows
                            )
                            {
                                dict_CoaRows.Add(
                                    checkRow.ID, 
                                    checkRow);

                                int groupID = 
                                checkRow[TzCOATreeViewFilter.GroupID].IntValue;

                                List<TzDataRow> list = null;

                                if
                                (
                                    dict_Checked.ContainsKey
                                    (
                                        groupID
                                    )
                                )
                                {
                                    list = 
                                    dict_Checked[groupID];
                                }
                                else
                                {
                                    list = new List<TzDataRow>();
                                    dict_Checked.Add(
                                        groupID,
                                        list);
                                    keyList.Add(
                                        groupID);
                                }

                                list.Add(checkRow);
                            }

                            // checkRows is refilled below with the same rows, group after group,
                            // each group in chain order.
                            checkRows.Clear();

                            foreach
                            (
                                int checkKey in keyList
                            )
                            {
                                List<TzDataRow> dict_Checked_List =
                                dict_Checked[checkKey];

                                List<TzDataRow> sortedRows = new List<TzDataRow>();

                                // The walk treats NextID as the id of the preceding sibling, with
                                // 0 marking the first row. It starts at 0, takes the row whose
                                // NextID equals the current id, removes it, and restarts the scan
                                // from the front with that row's ID. Example: rows 5 (NextID 0), 7
                                // (NextID 5) and 9 (NextID 3) give 5 and then 7, and row 9 is left
                                // over.
                                int foundNextID = 0;

                                int dt_Checked_ListIndex = 0;

                                while
                                (
                                    dt_Checked_ListIndex < 
                                    dict_Checked_List.Count
                                )
                                {
                                    TzDataRow foundRow =
                                    dict_Checked_List[dt_Checked_ListIndex];

                                    int nextIDValue =
                                    foundRow[TzCOATreeViewFilter.NextID].IntValue;

                                    if
                                    (
                                        foundNextID == nextIDValue
                                    )
                                    {
                                        sortedRows.Add(foundRow);

                                        dict_Checked_List.RemoveAt(dt_Checked_ListIndex);

                                        dt_Checked_ListIndex = 0;

                                        foundNextID = 
                                        foundRow.ID;
                                    }
                                    else
                                    {
                                        dt_Checked_ListIndex++;
                                    }
                                }

                                // Den Rest neu sortieren 
                                if
                                (
                                    dict_Checked_List.Count > 0
                                )
                                {
                                    // Rows whose predecessor is not in the group, such as row 9
                                    // above, are ordered by COATreeViewComparer2 and chained after
                                    // the last linked row. Each one gets NextID set to the
                                    // previous row's ID, so row 9 gets NextID 7.
                                    dict_Checked_List.Sort(new COATreeViewComparer2());

                                    foreach
                                    (
                                        TzDataRow foundRow in dict_Checked_List
                                    )
                                    {
                                        foundRow[TzCOATreeViewFilter.NextID].Value = foundNextID;

                                        foundNextID = foundRow.ID;
                                    }

                                    sortedRows.AddRange(dict_Checked_List);
                                }

                                checkRows.AddRange(sortedRows);
                            }

                            TzDataRow dummyRow = new TzCOATreeViewDataRow();

                            // checkRows is in chain order. A row's predecessor from the same
                            // bucket has therefore already been inserted and paired by AddElement
                            // before the row's own NextID is translated below.
                            foreach
                            (
                                TzDataRow checkRow in checkRows
                            )
                            {
                                // parentFID ends up as the id of the stored row that must be
                                // relinked to follow the new row. It stays -1 when there is no
                                // such row.
                                int parentFID = -1;
                                int groupFID  = checkRow[TzCOATreeViewFilter.GroupID].IntValue;
                                int nextFID   = checkRow[TzCOATreeViewFilter.NextID].IntValue;

                                // GroupID is translated through hashIDs. 0 maps to 0 through the
                                // entry added above. An unknown group becomes -1, which sends the
                                // row to GetPosition.
                                object newGroupFIDValue =
                                    hashIDs[groupFID];

                                if
                                (
                                    newGroupFIDValue !=
                                    null
                                )
                                {
                                    groupFID = (int)(newGroupFIDValue);

                                    checkRow[TzCOATreeViewFilter.GroupID].Value = 
                                    groupFID;
                                }
                                else
                                {
                                    groupFID = -1;
                                }

                                // A NextID of 0 or less marks the row as first in its group and is
                                // left as it is. A positive NextID is translated, and one that
                                // cannot be translated becomes -1.
                                if
                                (
                                    nextFID > 0
                                )
                                {
                                    object newNextFIDValue =
                                        hashIDs[nextFID];

                                    if
                                    (
                                        newNextFIDValue != null
                                    )
                                    {
                                        nextFID = (int)(newNextFIDValue);

                                        checkRow[TzCOATreeViewFilter.NextID].Value = nextFID;

                                        // With the predecessor known, this select looks for the
                                        // stored row of the same client, ParentID, AccID and group
                                        // that currently follows that predecessor. Its id goes to
                                        // parentFID so that it can be relinked after the insert.
                                        dbm.Table = TableEnum;

                                        dbm.SelFlt = dbm.SelFlt.Empty;
                                        dbm.SelFlt |= TzCOATreeViewFilter.ID;

                                        dbm.Criteria.Add
                                        (
                                            (Enum)(TzCOATreeViewFrnFilter.ClientID),
                                            TzSQLOperator.opEQ,
                                            parent.clientID,
                                            true
                                        );

                                        dbm.Criteria.Add
                                        (
                                            TzCOATreeViewFilter.ParentID,
                                            TzSQLOperator.opEQ,
                                            checkRow[TzCOATreeViewFilter.ParentID].IntValue,
                                            true
                                        );

                                        dbm.Criteria.Add
                                        (
                                            TzCOATreeViewFilter.AccID,
                                            TzSQLOperator.opEQ,
                                            checkRow[TzCOATreeViewFilter.AccID].IntValue,
                                            true
                                        );

                                        dbm.Criteria.Add
                                        (
                                            TzCOATreeViewFilter.GroupID,
                                            TzSQLOperator.opEQ,
                                            groupFID,
                                            true
                                        );

                                        dbm.Criteria.Add
                                        (
                                            TzCOATreeViewFilter.NextID,
                                            TzSQLOperator.opEQ,
                                            nextFID,
                                            true
                                        );

                                        TzDataTable result = null;

                                        error =
                                        dbm.dbSelect(out result);

                                        if
                                        (
                                            error !=
                                            TzCommandError.sOK
                                        )
                                        {
                                            return error;
                                        }

                                        if
                                        (
                                            result.Rows.Count > 0
                                        )
                                        {
                                            parentFID =
                                            result.Rows[0].ID;
                                        }
                                    }
                                    else
                                    {
                                        nextFID = -1;
                                    }
                                }
                               
                                // At least one link could not be translated. Both are reset to 0,
                                // and the position is derived from the code instead. The arguments
                                // are crossed against GetPosition's parameter names: its parentFID
                                // fills nextFID here, and its nextFID fills parentFID. If
                                // GetPosition finds nothing, the row keeps group 0 and NextID 0.
                                if
                                (
                                    groupFID ==
                                    -1 ||
                                    nextFID ==
                                    -1
                                )
                                {
                                    groupFID = nextFID = 0;

                                    error =
                                    GetPosition
                                    (
                                        checkRow,
                                        ref nextFID,
                                        ref groupFID,
                                        ref parentFID                                        
                                    );

                                    if
                                    (
                                        error !=
                                        TzCommandError.sOK
                                    )
                                    {
                                        return error;
                                    }

                                    checkRow[TzCOATreeViewFilter.GroupID].Value = 
                                    groupFID;
                                    checkRow[TzCOATreeViewFilter.NextID].Value =
                                    nextFID;
                                }

                                // isCheckFIDs is false here, so OnCheckRow does not map AccID and
                                // ParentID a second time. The insert stores the translated links
                                // set above.
                                error =
                                OnImportRow(checkRow);

                                if
                                (
                                    error !=
                                    TzCommandError.sOK
                                )
                                {
                                    return error;
                                }

                                // The stored row that shared the new row's predecessor gets DB_ID
                                // written into its NextID. Without this, two rows of the group
                                // would keep the same predecessor.
                                if
                                (
                                    parentFID > 0
                                )
                                {
                                    dbm.Table = TableEnum;

                                    dbm.DataRow[TzCOATreeViewFilter.NextID].Value = (int)DB_ID;
                                    dbm.UpdFlt = dbm.UpdFlt.Empty;
                                    dbm.UpdFlt |= TzCOATreeViewFilter.NextID;

                                    dbm.Criteria.Add
                                    (
                                        TzCOATreeViewFilter.ID,
                                        TzSQLOperator.opEQ,
                                        parentFID,
                                        true
                                    );

                                    error =
                                    dbm.dbUpdate();

                                    if
                                    (
                                        error !=
                                        TzCommandError.sOK
                                    )
                                    {
                                        return error;
                                    }
                                }
                            }
                        }

                        // Final pass over the rows inserted in this run. SubAccID still holds an
                        // incoming id and is translated through hashIDs, or set to -1 when no pair
                        // exists. The update runs only when the value changed. For example,
                        // SubAccID 15 paired with 402 is written as 402, while -1 with no pair
                        // stays -1 and nothing is written.
                        foreach
                        (
                            int rowID in hashCOATreeViews_Rows.Keys
                        )
                        {
                            TzDataRow coaRow =
                            (TzDataRow)(hashCOATreeViews_Rows[rowID]);

                            dbm.DataRow = coaRow;

                            dbm.UpdFlt = dbm.UpdFlt.Empty;

                            dbm.Criteria.Add
                            (
                                TzCOATreeViewFilter.ID,
                                TzSQLOperator.opEQ,
                                rowID,
                                true
                            );

                            int oldNextID =
                            coaRow[TzCOATreeViewFilter.SubAccID].IntValue;

                            object newNextIDValue =
                            hashIDs[oldNextID];
                            int nextID = (newNextIDValue == null) ? -1 :
                            (int)(newNextIDValue);

                            if
                            (
                                oldNextID !=
                                nextID
                            )
                            {

                                coaRow[TzCOATreeViewFilter.SubAccID].Value = 
                                nextID;

                                dbm.UpdFlt |=
                                TzCOATreeViewFilter.SubAccID;
                            }

                            if
                            (
                                dbm.UpdFlt != dbm.UpdFlt.Empty
                            )
                            {
                                error =
                                dbm.dbUpdate();

                                if
                                (
                                    error
                                    !=
                                    TzCommandError.sOK
                                )
                                {
                                    return error;
                                }
                            }
                        }
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Runs after the rows are stored. Rows of this client whose ParentID is -1 get one from
        /// the foreign columns CalculatedNextID or ToSetNextID, and CheckTreeBuilding then re-sorts
        /// the whole tree. Returns the first failing select or update, otherwise the result of
        /// CheckTreeBuilding.
        /// </summary>
        internal override TzCommandError PostImport()
        {
            TzCommandError error =
            TzCommandError.sOK;

            dbm.Table = TableEnum;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.SelFlt |= TzCOATreeViewFilter.ID;

            // The first select fetches only the IDs of this client's rows with ParentID -1.
            dbm.Criteria.Add(
                TzCOATreeViewFilter.ParentID,
                TzSQLOperator.opEQ,
                -1,
                true
                );

            dbm.Criteria.Add
            (
                (Enum)(TzCOATreeViewFrnFilter.ClientID),
                TzSQLOperator.opEQ,
                parent.clientID,
                true
            );

            TzDataTable result =
            null;

            error =
            dbm.dbSelect(out result);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            int resultCnt =
            result.Rows.Count;

            // With no such rows the repair is skipped, but CheckTreeBuilding still runs.
            if
            (
                resultCnt > 0
            )
            {
                List<int> lstLastChildRows =
                new List<int>(resultCnt);

                foreach
                (
                    TzDataRow lastRow in
                    result.Rows
                )
                {
                    lstLastChildRows.Add(
                        lastRow.ID
                        );
                }

                result =
                null;

                // The second select reloads those rows by ID with every column, plus the two
                // foreign columns that each supply a candidate ParentID.
                dbm.Table = TableEnum;
                dbm.SelFlt = dbm.SelFlt.All;

                dbm.FrnFlt = dbm.FrnFlt.Empty;

                dbm.FrnFlt |= 
                (Enum)TzCOATreeViewFrnFilter.CalculatedNextID;

                dbm.FrnFlt |= 
                (Enum)TzCOATreeViewFrnFilter.ToSetNextID;

                dbm.Criteria.Add
                (
                    (Enum)(TzCOATreeViewFilter.ID),
                    TzSQLOperator.opIn,
                    lstLastChildRows,
                    true
                );

                dbm.Criteria.Add
                (
                    (Enum)(TzCOATreeViewFrnFilter.ClientID),
                    TzSQLOperator.opEQ,
                    parent.clientID,
                    true
                );

                error =
                dbm.dbSelect(out result);

                if
                (
                    error !=
                    TzCommandError.sOK
                )
                {
                    return error;
                }

                foreach
                (
                    TzDataRow dataRow in
                    result.Rows
                )
                {
                    // CalculatedNextID takes precedence over ToSetNextID, and whichever is used is
                    // written into ParentID with a warning. Example: CalculatedNextID -1 and
                    // ToSetNextID 8 give ParentID 8.
                    if
                    (
                        dataRow[TzCOATreeViewFrnFilter.CalculatedNextID].IntValue !=
                        -1
                    )
                    {
                        dataRow[TzCOATreeViewFilter.ParentID].Value =
                        dataRow[TzCOATreeViewFrnFilter.CalculatedNextID].IntValue;

                        error = AddError(new TzWarningItem
                        (
                            TzCommandError.datCOA_Using_NextID_from_tree,
                            dataRow,
                            null
                        ));
                    }
                    else if
                    (
                        dataRow[TzCOATreeViewFrnFilter.ToSetNextID].IntValue !=
                        -1
                    )
                    {
                        dataRow[TzCOATreeViewFilter.ParentID].Value =
                        dataRow[TzCOATreeViewFrnFilter.ToSetNextID].IntValue;

                        error = AddError(new TzWarningItem(
                            TzCommandError.datCOA_Using_NextID_from_tree, 
                            dataRow, 
                            null
                        ));
                    }
                    else
                    {
                        // Neither candidate exists. The row is reported as an error and keeps
                        // ParentID -1, and the loop moves on to the next row whatever AddError
                        // returns.
                        error = AddError(new TzErrorItem
                        (
                            TzCommandError.datCOA_NextID_from_tree_position_Not_found,
                            dataRow
                        )
                        );
                        continue;
                    }

                    // Only ParentID is written, for this row's ID. A failing update ends
                    // PostImport before CheckTreeBuilding runs.
                    dbm.DataRow = dataRow;
                    dbm.UpdFlt = dbm.UpdFlt.Empty;
                    dbm.UpdFlt |= TzCOATreeViewFilter.ParentID;

                    dbm.Criteria.Add(
                        TzCOATreeViewFilter.ID,
                        TzSQLOperator.opEQ,
                        dataRow.ID,
                        true
                        );

                    error =
                    dbm.dbUpdate();

                    if
                    (
                        error ==
                        TzCommandError.sOK
                    )
                    {
                        continue;
                    }
                    else
                    {
                        return error;
                    }
                }
            }

            error = CheckTreeBuilding();

            return error;
        }
        /// <summary>
        /// Reloads every row of the client, ordered by AccID, ParentID and CodeID, and lets
        /// CoaTreeBuilder.Sort build the table from them. NextID and GroupID are then written back
        /// for every row, whatever isChanged reports. Stops at the first failed update, leaving
        /// later rows as they were.
        /// </summary>
        public TzCommandError CheckTreeBuilding()
        {
            TzCommandError error =
            TzCommandError.sOK;

            dbm.Table = TableEnum;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add
            (
                (Enum)(TzCOATreeViewFrnFilter.ClientID),
                TzSQLOperator.opEQ,
                parent.clientID,
                true
            );

            // This ordering is the input order that CoaTreeBuilder.Sort receives.
            dbm.Order.Add(TzCOATreeViewFilter.AccID);
            dbm.Order.Add(TzCOATreeViewFilter.ParentID);
            dbm.Order.Add(TzCOATreeViewFilter.CodeID);

            DataTable result =
            null;

            error =
                dbm.dbSelect(out result);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            bool isChanged = false;

            dt_CoaTreeView =              
            CoaTreeBuilder.Sort(result, this, out isChanged);

            foreach
            (
                TzDataRow row in dt_CoaTreeView.Rows
            )
            {
                int rowID =
                row.ID;

                dbm.DataRow = row;

                dbm.UpdFlt = dbm.UpdFlt.Empty;
                dbm.UpdFlt |= TzCOATreeViewFilter.NextID;
                dbm.UpdFlt |= TzCOATreeViewFilter.GroupID;

                dbm.Criteria.Add(
                    TzCOATreeViewFilter.ID,
                    TzSQLOperator.opEQ,
                    rowID,
                    true
                    );

                error =
                dbm.dbUpdate();

                if
                (
                    error ==
                    TzCommandError.sOK
                )
                {
                    continue;
                }
                else
                {
                    return error;
                }
            }

            return error;
        }
    
        /// <summary>
        /// Single-row import is not supported by this manager: it always returns sfxFIDNotFound.
        /// Rows enter through Import instead.
        /// </summary>
        public override TzCommandError ImportRow(TzDataRow row, Boolean allowErrors)
        {
            return TzCommandError.sfxFIDNotFound;  // NOT USABLE!
        }

        /// <summary>
        /// When isCheckFIDs is set, maps a row's foreign ids to database ids. It then clears FID2
        /// on rows that cannot carry an account and defers to the base check. A failed AccID or
        /// ParentID mapping returns an error at once. A ParentID of -1 only adds a warning and is
        /// kept.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if
            (
                true == isCheckFIDs
            )
            {
                int coaTreeViewID =
                row[TzCOATreeViewFilter.AccID].IntValue;

                int newCoaTreeViewID = -1;

                if
                (
                    true ==
                    parent.FindID
                    (
                        TzTable.mitopcoa, 
                        coaTreeViewID, 
                        ref newCoaTreeViewID
                    )
                )
                {
                    row[TzCOATreeViewFilter.AccID].Value =
                    newCoaTreeViewID;
                }
                else
                {
                    return TzCommandError.datMissingOrWrongDependenceFID;
                }

                int middleCOAID =
                row[TzCOATreeViewFilter.ParentID].IntValue;

                if
                (
                    middleCOAID ==
                    -1
                )
                {
                    // The AddError result is ignored here. The row goes on with ParentID -1, which
                    // PostImport later tries to fill.
                    AddError(new TzWarningItem
                    (
                        TzCommandError.datMissingIntegrity,
                        row,
                        null
                    ));
                }
                else
                {
                    int newAccNoteID = -1;

                    if (true ==
                       parent.FindID(
                           TzTable.mitopaccnote,
                           middleCOAID,
                           ref newAccNoteID))
                    {
                        row[TzCOATreeViewFilter.ParentID].Value =
                        newAccNoteID;
                    }
                    else
                    {
                        return TzCommandError.datMissingOrWrongDependenceFID_2;
                    }
                }

                // SubAccID points into this same table and is mapped only in verify mode, with -1
                // meaning none. When no mapping exists the value is cleared to -1; for a local
                // parent that is an error, otherwise only a warning.
                if
                (
                    parent.isClientVerify
                )
                {
                    int temp =
                    row[TzCOATreeViewFilter.SubAccID].IntValue;

                    if
                    (
                        -1 !=
                        temp
                    )
                    {
                        int newSubAccID = 
                            -1;

                        if (true ==
                           parent.FindID(
                               TableEnum,
                               temp,
                               ref newSubAccID))
                        {
                            row[TzCOATreeViewFilter.SubAccID].Value =
                            newSubAccID;
                        }
                        else
                        {
                            row[TzCOATreeViewFilter.SubAccID].Value =
                            -1;

                            if (parent.IsLocal)
                            {
                                return TzCommandError.datMissingOrWrongDependenceFID_7;
                            }

                            AddError(
                                new TzWarningItem(
                                    TzCommandError.datMissingOrWrongDependenceFID_7,
                                    row,
                                    null
                                    )
                                );
                        }
                    }
                }

            }

            // Account and FooterAccount rows leave the switch untouched. In the default branch the
            // inner test excludes HeaderAccount, so only other types get FID2 set to -1. For
            // example, a Note row with FID2 12 ends up with FID2 -1.
            TzTreeItemType assignmentType =
            (TzTreeItemType)
            row[TzCOATreeViewFilter.TreeType].IntValue;

            int accassignmentid =
            row[TzCOATreeViewFilter.FID2].IntValue;

            switch
            (
                assignmentType
            )
            {
                case
                TzTreeItemType.Type_FooterAccount:
                case
                TzTreeItemType.Type_Account:
                    {
                        break;
                    }
                default:
                    {
                        if
                        (
                            assignmentType !=
                            TzTreeItemType.Type_HeaderAccount &&
                            accassignmentid !=
                            -1
                        )
                        {
                            row[TzCOATreeViewFilter.FID2].Value =
                            -1;
                        }

                        break;
                    }
            }

            return base.OnCheckRow(row);
        }



        /// <summary>
        /// Checks and inserts one row, pairs its incoming id with the new database id, and records
        /// account links. FID2 is read before it is cleared for non-local parents, so hash_Account
        /// still receives the incoming account id while the stored row holds -1. Returns the first
        /// failing step.
        /// </summary>
        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzCommandError error =
            OnCheckRow(row);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            int accID =
            row[TzCOATreeViewFilter.FID2].IntValue;

            if 
            (
                false == 
                parent.IsLocal
            )
            {
                // For a non-local parent, FID2 is stored as -1. The incoming value survives only
                // in accID.
                row[TzCOATreeViewFilter.FID2].Value = -1;
            }

            TzTreeItemType assignmentType =
            (TzTreeItemType)
            (row[TzCOATreeViewFilter.TreeType].IntValue);

            // -1 tells CheckCode that the row has no stored id yet, so the duplicate count does
            // not exclude it.
            error =
            CheckCode(row, -1);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            switch
            (
                assignmentType
            )
            {
                case
                    TzTreeItemType.Type_HeaderAccount:
                case
                    TzTreeItemType.Type_FooterAccount:
                    {
                        // Header and footer rows must name an account. Without one, the import
                        // stops with datWrongDependenceFID before anything is inserted.
                        if
                        (
                            accID == -1
                        )
                        {
                            return 
                            TzCommandError.datWrongDependenceFID;
                        }

                        break;
                    }
                case
                    TzTreeItemType.Type_Account:
                    {
                        
                        break;
                    }
                case
                    TzTreeItemType.Type_Note:
                    {
                        break;
                    }
                default:
                    {
                        // GROUP
                        break;
                    }
            }

            // ID IM CLIENT DB
            // SPEICHERN:
            dbm.DataRow = row;
            // incomingCOAID is the row's own ID before the insert. The insert returns the stored
            // row in dts, with all columns plus PositionFID.
            int incomingCOAID =
            dbm.DataRow.ID;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            dbm.FrnFlt |= TzCOATreeViewFrnFilter.PositionFID;

            TzDataTable dts =
            null;

            error =
            dbm.dbInsert(out dts);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            int newCOAID =
            dts.Rows[0].ID;

            // Later passes resolve incoming ids through this pairing, so it has to exist before
            // any row that links to this one is processed.
            error =
            AddElement
            (
                incomingCOAID,
                newCOAID
            );

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            switch
                (
                assignmentType
                )
            {
                case
                    TzTreeItemType.Type_Account:
                    {
                        if
                        (
                            accID ==
                            -1
                        )
                        {
                            // Account rows without an account are collected in AccCoaTreeViewIDs.
                            // Rows with an account put the pair of account id and new tree id into
                            // hash_Account.
                            AccCoaTreeViewIDs.Add(
                                newCOAID);
                        }
                        else
                        {
                            hash_Account.Add(
                                accID,
                                newCOAID);
                        }

                        break;
                    }
                case
                    TzTreeItemType.Type_HeaderAccount:
                case
                    TzTreeItemType.Type_FooterAccount:
                    {
                        if
                        (
                            accID != -1
                        )
                        {
                            hash_Account.Add(
                                accID,
                                newCOAID);
                        }

                        break;
                    }
                default:
                    {
                        // NOTE: GROUP
                        break;
                    }
            }

            // MERKEN FÜR DIE UPDATE 
            hashCOATreeViews_Rows.Add
            (
                newCOAID,
                dts.Rows[0]
            );

            return error;
        }

        /// <summary>
        /// Verify-mode update of a stored row. After OnCheckRow, account-type rows are checked
        /// against the account named in FID2. A missing account is an error, as is a HeaderAccount
        /// or FooterAccount row whose account's CoaTreeViewFID4 differs from parent.clientID; an
        /// Account row in that case queues its account for repair. CheckCode then renames clashing
        /// codes, and the base update writes the row.
        /// </summary>
        internal override TzCommandError OnUpdateRow(
            Object dbID, 
            TzDataRow row)
        {
            TzCommandError error =
            OnCheckRow(row);

            if
            (
                error !=
                TzCommandError.sOK
            )
            {
                return error;
            }

            if
            (
                true ==
                parent.isClientVerify
            )
            {
                TzTreeItemType assignmentType =
                (TzTreeItemType)(row[TzCOATreeViewFilter.TreeType].IntValue);

                switch
                (
                    assignmentType
                )
                {
                    case
                        TzTreeItemType.Type_HeaderAccount:
                    case
                        TzTreeItemType.Type_FooterAccount:
                    case
                        TzTreeItemType.Type_Account:
                        {
                            int accidValue = 
                            row[TzCOATreeViewFilter.FID2].IntValue;

                            // The account is selected by ID equal to FID2, together with the
                            // foreign column CoaTreeViewFID4, which is compared with
                            // parent.clientID below.
                            dbm.Table = TzTable.mitopacc;

                            dbm.SelFlt = dbm.SelFlt.All;

                            dbm.FrnFlt = dbm.FrnFlt.Empty;
                            dbm.FrnFlt |= (Enum)(TzAccountFrnFilter.CoaTreeViewFID4);

                            dbm.Criteria.Add(
                                TzAccountFilter.ID,
                                TzSQLOperator.opEQ,
                                accidValue,
                                true
                                );

                            TzDataTable result =
                            null;

                            error =
                            dbm.dbSelect(out result);

                            if
                            (
                                error !=
                                TzCommandError.sOK
                            )
                            {
                                return error;
                            }

                            // toFix can be true only when exactly one account was found and the
                            // row is an Account row. accHaveToFix stays true unless that account's
                            // CoaTreeViewFID4 equals parent.clientID.
                            bool toFix =
                            false;

                            bool accHaveToFix =
                            true;

                            if
                            (
                                result.Rows.Count == 1
                            )
                            {
                                if
                                (
                                    result.Rows[0][TzAccountFrnFilter.CoaTreeViewFID4].IntValue ==
                                    parent.clientID
                                )
                                {
                                    accHaveToFix = false;
                                }

                                toFix =
                                assignmentType == TzTreeItemType.Type_Account;
                            }

                            if
                            (
                                accHaveToFix
                            )
                            {
                                if
                                (
                                    toFix
                                )
                                {
                                    // FIX IMMER ÜBER DIE MERGE TABELLE
                                    hash_Account.Add(
                                        accidValue,
                                        (int)(dbID)
                                        );

                                    // Konto vormerken
                                    TzAccountManager accManager =
                                    (TzAccountManager)
                                    (parent.GetManager(TzTable.mitopacc));

                                    TzDataRow foundRow =
                                    result.Rows[0];

                                    // The selected account row is re-pointed to this tree row
                                    // (dbID), its AccAccGrpID, PARAM and PARAM_UPD are set to -1,
                                    // and it is queued in the account manager's listToFix. The
                                    // warning stops the update only if AddError does not return
                                    // sOK.
                                    foundRow[TzAccountFilter.CoACoaTreeID].Value = dbID;
                                    foundRow[TzAccountFilter.AccAccGrpID].Value = -1;
                                    foundRow[TzAccountFilter.PARAM].Value = -1;
                                    foundRow[TzAccountFilter.PARAM_UPD].Value = -1;
                                    
                                    accManager.listToFix.Add(
                                        foundRow
                                        );

                                    error =
                                    AddError(
                                        new TzWarningItem(
                                            TzCommandError.datWrongDependenceFID,
                                            row,
                                            null
                                            )
                                        );

                                    if
                                    (
                                        error !=
                                        TzCommandError.sOK
                                    )
                                    {
                                        return error;
                                    }
                                }
                                else
                                {
                                    // Either no single account was found, or the row is a
                                    // HeaderAccount or FooterAccount row whose account does not
                                    // match. Both cases are reported as errors rather than
                                    // repaired.
                                    error =
                                    AddError(
                                        new TzErrorItem(
                                            TzCommandError.datWrongDependenceFID,
                                            row
                                            )
                                        );

                                    if
                                    (
                                        error !=
                                        TzCommandError.sOK
                                    )
                                    {
                                        return error;
                                    }
                                }
                            }

                            break;
                        }
                    default:
                        {
                            // NOTE: GROUP 
                            break;
                        }
                }

                // The stored id is passed, so the duplicate count leaves this row out and an
                // unchanged code does not clash with itself.
                error =
                CheckCode(row, (Int32)(dbID));

                if
                (
                    error !=
                    TzCommandError.sOK
                )
                {
                    return error;
                }
            }

            // LOCAL: SICHERER UPDATE
            return
            base.OnUpdateRow(dbID, row);
        }

        /// <summary>
        /// Makes CodeID unique among rows with the same AccID. Header and footer rows are never
        /// checked and are ignored in the count. When another row already has the code, a dot and
        /// the next checkCounter value are appended until the count is zero. The old code goes to
        /// FailedCodeID and a warning is added. Example: code "100" with checkCounter 0 becomes
        /// "100.1", or "100.2" if that exists too.
        /// </summary>
        internal TzCommandError CheckCode(
            TzDataRow row,
            Int32 id
            )
        {
            TzTreeItemType assignmentType =
                (TzTreeItemType)(row[TzCOATreeViewFilter.TreeType].IntValue);

            if
            (
                assignmentType == TzTreeItemType.Type_FooterAccount ||
                assignmentType == TzTreeItemType.Type_HeaderAccount
            )
            {
                return TzCommandError.sOK;
            }

            int cnt = 0;

            // Counts rows that share the trimmed code and the AccID. When id is not -1, the row's
            // own ID is left out of the count.
            TzCommandError error = dbm.SetTable(TableEnum)
                .AddCriteria(TzCOATreeViewFilter.CodeID, TzSQLOperator.opEQ, row[TzCOATreeViewFilter.CodeID].StringTrimValue)
                .AddCriteria(TzCOATreeViewFilter.AccID, TzSQLOperator.opEQ, row[TzCOATreeViewFilter.AccID].IntValue)
                .AddCriteria(TzCOATreeViewFilter.TreeType, TzSQLOperator.opNE, (int)TzTreeItemType.Type_FooterAccount)
                .AddCriteria(TzCOATreeViewFilter.TreeType, TzSQLOperator.opNE, (int)TzTreeItemType.Type_HeaderAccount)
                .AddCriteria(id != -1, TzCOATreeViewFilter.ID, TzSQLOperator.opNE, row.ID)
                .dbCount(out cnt);

            if (error != 0) return error;

            if (cnt > 0)
            {
                // CODE-NUMMERN UMBENENNEN FÜR HIERARCHISCHE GRUPPE!!

                string oldcode = row[TzCOATreeViewFilter.CodeID].StringTrimValue; 
                string newcode = oldcode;

                do
                {
                    // checkCounter is pre-incremented and never reused within a run, so suffixes
                    // do not repeat even across different codes. After "100.2", the next renamed
                    // code gets ".3".
                    newcode = oldcode + "." + (++checkCounter).ToString();

                    cnt = 0;

                    error = dbm.SetTable(TableEnum)
                       .AddCriteria(TzCOATreeViewFilter.CodeID, TzSQLOperator.opEQ, newcode)
                       .AddCriteria(TzCOATreeViewFilter.AccID, TzSQLOperator.opEQ, row[TzCOATreeViewFilter.AccID].IntValue)
                       .AddCriteria(TzCOATreeViewFilter.TreeType, TzSQLOperator.opNE, (int)TzTreeItemType.Type_FooterAccount)
                       .AddCriteria(TzCOATreeViewFilter.TreeType, TzSQLOperator.opNE, (int)TzTreeItemType.Type_HeaderAccount)
                       .AddCriteria(id != -1, TzCOATreeViewFilter.ID, TzSQLOperator.opNE, row.ID)
                       .dbCount(out cnt);

                    if (error != 0) return error;
                }
                while
                (
                    cnt != 0
                );

                row[TzCOATreeViewFilter.CodeID].Value = newcode;
                row[TzCOATreeViewFrnFilter.FailedCodeID].Value = oldcode;
                
                // The returned error is the AddError result for the rename warning.
                error =
                AddError
                    (
                        new TzWarningItem
                        (
                            TzCommandError.datCOA_CodeID_Renamed,
                            row,
                            null
                        )
                    );
            }

            return error;
        }

        /// <summary>
        /// When the export filter lists tree types, only those TreeType values are exported. An
        /// empty list exports every type.
        /// </summary>
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            if
            (
                parent.exportDataFilter.COATreeView_Types.Count > 0
            )
            {
                criteria.Add(
                    TzCOATreeViewFilter.TreeType,
                    TzSQLOperator.opIn,
                    parent.exportDataFilter.COATreeView_Types,
                    true
                    );
            }

            return base.PrepareExportCriteria(criteria);
        }

        /// <summary>
        /// Places a row that has no usable links by its code. The code is shortened one character
        /// at a time, and the first prefix that matches stored rows decides. A matched group
        /// becomes groupFID with parentFID 0; any other matched row becomes parentFID, with its own
        /// group as groupFID. nextFID is then the stored row in that group whose NextID equals
        /// parentFID. When nothing matches, the ref values are left untouched.
        /// </summary>
        internal TzCommandError GetPosition(
            TzDataRow row,
            ref int parentFID,
            ref int  groupFID,
            ref int  nextFID)
        {
            TzCommandError error =
                TzCommandError.sOK;

            string coding =
            row[TzCOATreeViewFilter.CodeID].StringValue;

            // A code of one character or less is never shortened, so no lookup is made for it.
            // Example: "4123" tries "412", then "41", then "4".
            while
            (
                coding.Length >
                1
            )
            {
                coding =
                coding.Substring(
                    0,
                    coding.Length -
                    1
                    );

                dbm.Table = TableEnum;
                dbm.SelFlt = dbm.SelFlt.Empty;
                dbm.SelFlt |= TzCOATreeViewFilter.CodeID;
                dbm.SelFlt |= TzCOATreeViewFilter.ID;
                dbm.SelFlt |= TzCOATreeViewFilter.GroupID;
                dbm.SelFlt |= TzCOATreeViewFilter.TreeType;
                
                // Non-Account rows match only stored rows of their own tree type, while Account
                // rows match any type. For a non-Account row, the group branch below is therefore
                // reached only when the row is itself a group.
                if 
                (
                    row[TzCOATreeViewFilter.TreeType].IntValue !=
                    (int)(TzTreeItemType.Type_Account)
                )
                {
                    dbm.Criteria.Add(
                        TzCOATreeViewFilter.TreeType,
                        TzSQLOperator.opEQ,
                        row[TzCOATreeViewFilter.TreeType].IntValue,
                        true
                        );
                }

                dbm.Criteria.Add(
                    TzCOATreeViewFilter.AccID,
                    TzSQLOperator.opEQ,
                    row[TzCOATreeViewFilter.AccID].IntValue,                    
                    true
                    );                                       

                dbm.Criteria.Add(
                    TzCOATreeViewFilter.ParentID,
                    TzSQLOperator.opEQ,
                    row[TzCOATreeViewFilter.ParentID].IntValue,
                    true
                    );

                dbm.Criteria.Add
                (
                    (Enum)(TzCOATreeViewFrnFilter.ClientID),
                    TzSQLOperator.opEQ,
                    parent.clientID,
                    true
                );

                dbm.Criteria.Add
                (
                    TzCOATreeViewFilter.CodeID,
                    TzSQLOperator.opLike,
                    coding + "%",
                    true
                );

                // The row's own code is excluded, so a stored row with the same code is never
                // chosen as its position.
                dbm.Criteria.Add
                (
                    TzCOATreeViewFilter.CodeID,
                    TzSQLOperator.opNE,
                    row[TzCOATreeViewFilter.CodeID].StringValue,
                    true
                );

                // Descending order puts the highest matching code first, and that row is the
                // default at position 0.
                dbm.Order.Add(TzCOATreeViewFilter.CodeID, SortOrder.Descending);

                TzDataTable groupResult =
                null;

                error =
                dbm.dbSelect(out groupResult);

                if
                (
                    error !=
                    TzCommandError.sOK
                )
                {
                    return error;
                }

                int resultCnt =
                groupResult.Rows.Count;

                if
                (
                    resultCnt > 0
                )
                {
                    int position = 0;
                    int newcoding = 0;

                    // HIERARCHISCHE GRUPPEN SORTIERUNG REIHENFOLGE
                    if (int.TryParse(
                             row[TzCOATreeViewFilter.CodeID].StringValue,
                             out newcoding))
                    {
                        // For a numeric own code, the first row whose numeric code is lower is
                        // chosen, which is the nearest lower code. Example: own code 4123 with
                        // matches 4125, 4121 and 4110 picks 4121 at index 1. With own code 4100
                        // none is lower, so index 0 (4125) is kept. Non-numeric stored codes are
                        // skipped.
                        for (int rowIndex = 0;
                             rowIndex < resultCnt;
                             rowIndex++)
                        {
                            TzDataRow dataRow = groupResult.Rows[rowIndex];

                            int newcoding_indb = 0;

                            if (int.TryParse(dataRow[TzCOATreeViewFilter.CodeID].StringValue, out newcoding_indb) &&
                                newcoding_indb < newcoding)
                            {
                                position = rowIndex;
                                break;
                            }
                        }
                    }

                    TzDataRow foundRow =
                    groupResult.Rows[position];

                    // A matched group becomes the container, and the row goes first in it. Any
                    // other matched row becomes the predecessor within that row's own group.
                    if
                    (
                        foundRow[TzCOATreeViewFilter.TreeType].IntValue ==
                        (int)(TzTreeItemType.Type_Group)
                    )
                    {
                        groupFID =
                        foundRow.ID;

                        parentFID =
                        0;
                    }
                    else
                    {
                        groupFID =
                        foundRow[TzCOATreeViewFilter.GroupID].IntValue;

                        parentFID =
                        foundRow.ID;
                    }

                    // Looks up the stored row that currently follows the chosen predecessor in the
                    // same group, AccID and ParentID. Its id is returned as nextFID so the caller
                    // can relink it after inserting the row. With no result, nextFID keeps its
                    // incoming value.
                    dbm.Table = TableEnum;
                    dbm.SelFlt = dbm.SelFlt.Empty;
                    dbm.SelFlt |= TzCOATreeViewFilter.ID;

                    dbm.Criteria.Add(
                        TzCOATreeViewFilter.NextID,
                        TzSQLOperator.opEQ,
                        parentFID,
                        true
                        );

                    dbm.Criteria.Add(
                        TzCOATreeViewFilter.GroupID,
                        TzSQLOperator.opEQ,
                        groupFID,
                        true
                        );

                    dbm.Criteria.Add
                    (
                        TzCOATreeViewFilter.AccID,
                        TzSQLOperator.opEQ,
                        row[TzCOATreeViewFilter.AccID].IntValue,
                        true
                    );

                    dbm.Criteria.Add
                    (
                        TzCOATreeViewFilter.ParentID,
                        TzSQLOperator.opEQ,
                        row[TzCOATreeViewFilter.ParentID].IntValue,
                        true
                    );

                    TzDataTable result =
                    null;

                    error = dbm.dbSelect(out result);

                    if
                    (
                        error !=
                        TzCommandError.sOK
                    )
                    {
                        return error;
                    }

                    if
                    (
                        result.Rows.Count > 0
                    )
                    {
                        TzDataRow foundNextRow =
                        result.Rows[0];

                        nextFID =
                        foundNextRow.ID;
                    }

                    // Stops at the longest prefix that matched anything. Shorter prefixes are not
                    // tried.
                    break;
                }
            }

            return error;
        }
    }
}
