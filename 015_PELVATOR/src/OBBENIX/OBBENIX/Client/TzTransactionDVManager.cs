/*
 * Abstract base for data view managers that show transactions in a grid. FillData either rebuilds
 * the grid from the table named by TableDataName or, in last-entries mode, replaces only the rows
 * a subclass reports as stale. Subclasses supply that table name, the rows to drop, and the new
 * grid rows built from a DataTable. When a transaction is saved, the IDs in the "UserSettings"
 * table are copied into the view's last and previous entries tables before SaveDataView runs, and
 * outside modal browse those tables are cleared afterwards. The manager subscribes to the net
 * client's deleted-transactions event in InitControl, unsubscribes in DoneControl, and reloads the
 * view when the event fires.
 */
using System;
using System.Collections;
using System.Data;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    public abstract class TzTransactionDVManager : TzDataViewManager
    {
        /// <summary>
        /// Name of the table in the filled DataSet that FillData and RefreshRows read rows from.
        /// </summary>
        protected abstract string TableDataName { get; }

        /// <summary>
        /// Locked only while SaveDataView runs in OnSaveTransaction.
        /// </summary>
        protected TzEventLocker lockFocus = new TzEventLocker(true, null);
        /// <summary>
        /// When true, saving a new transaction switches the view to DVS_TempToModify with an empty
        /// ID before SaveDataView runs.
        /// </summary>
        protected bool useLast = true;

		public TzTransactionDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode, TzDVStateEnum initState = TzDVStateEnum.VST_None, bool hasPreviewPane = false, bool autoGetDataView = true)
			: base(ui, dvEnum, mode, initState, hasPreviewPane, autoGetDataView, false, null)
        {
        }

        /// <summary>
        /// Columns of the UserSettings rows whose values are copied into the entryID column of
        /// LastEntriesTable and PreviousEntriesTable.
        /// </summary>
        protected virtual string LastTransactionColumnName => "lastTransactionFID";
        protected virtual string PreviousTransactionColumnName => "previousTransactionFID";

        /// <summary>
        /// Set from the first UserSettings row on save; in the existing-transaction branch a row's
        /// value is taken only while this is still Guid.Empty.
        /// </summary>
        public Guid lastTransactionID { get; set; }
        protected abstract ArrayList GetRowsToRemove();
        /// <summary>
        /// Builds the grid rows for dt; an implementation may set row to the row that should be
        /// selected afterwards, and null leaves the selection as it is.
        /// </summary>
        protected abstract ArrayList GetGridRows(DataTable dt, ref TzRow row);

        /// <summary>
        /// Swaps only the stale rows instead of rebuilding the grid. The new rows go where the
        /// first located removed row stood, or at the top in temp-to-modify state or when no
        /// position was found; removing rows at 4 and 5 inserts the new list at 4.
        /// </summary>
        private void RefreshRows(DataSet ds)
        {
            DataTable dt = ds.Tables[TableDataName];
            ArrayList rowsToRemove = GetRowsToRemove();

            // The grid's row count is lowered by the number of rows to drop only when editing an
            // existing transaction in temp-to-modify state.
            if (!IsNewTransaction && DataView.State == TzDataViewState.DVS_TempToModify)
            {
                Grid.RowsCount -= rowsToRemove.Count;
            }

            TzRow selectRow = null;
            ArrayList list = GetGridRows(dt, ref selectRow);

            Grid.BeginUpdate();
            // Virtual requests stay blocked while rows are removed and inserted, and are released
            // before EndUpdate.
            Grid.LockVirtualRequest = true;
            int index = -1;

            foreach (TzRow row in rowsToRemove)
            {
                // The position is looked up before each removal until a value other than -1 is
                // found, and that value becomes the insertion point.
                if (index == -1)
                {
                    index = Grid.Rows.IndexOf(row);
                }
                Grid.Rows.Remove(row);
            }

            if (DataView.State == TzDataViewState.DVS_TempToModify || index == -1)
            {
                Grid.Rows.InsertAt(0, list);
            }
            else
            {
                Grid.Rows.InsertAt(index, list);
            }

            if (selectRow != null)
            {
                Grid.SelectedRow = selectRow;
            }

            Grid.LockVirtualRequest = false;
            Grid.EndUpdate();
        }

        /// <summary>
        /// Normal mode always browses. Otherwise, with useState set, insert maps to
        /// DVS_TempToModify, edit to DVS_Modify and anything else to browse; without useState the
        /// base decides.
        /// </summary>
        public override void InitDVState()
        {
            if (Mode == TzDataViewMode.DVM_Normal)
            {
                DataView.State = TzDataViewState.DVS_Browse;
            }
            else if (useState)
            {
                switch(m_state)
                {
                    case TzDVStateEnum.VST_INSERT:
                        m_dataView.State = TzDataViewState.DVS_TempToModify;
                        break;
                    case TzDVStateEnum.VST_EDIT:
                        m_dataView.State = TzDataViewState.DVS_Modify;
                        break;
                    default:
                        m_dataView.State = TzDataViewState.DVS_Browse;
                        break;
                }
            }
            else
            {
                base.InitDVState();
            }
        }

        protected override void InitControl(bool autoGetDataView)
        {
            base.InitControl(autoGetDataView);

            if (netClient != null)
            {
                // Paired with the removal in DoneControl; both steps skip a null netClient.
                netClient.OnCommitDeletedTransactions += OnCommitDeletedTransactions;
            }
        }

        protected override void DoneControl()
        {
            if (netClient != null)
            {
                netClient.OnCommitDeletedTransactions -= OnCommitDeletedTransactions;
            }

            base.DoneControl();
        }

        public override void FillData(DataSet ds)
        {
            base.FillData(ds);

            // With no grid there is nothing to fill, although the base has already run.
            if (Grid == null)
            {
                return;
            }
			
            if (DataView.IsLastEntriesMode)
            {
                RefreshRows(ds);
            }
            else
			{
				Grid.BeginUpdate();
                Grid.ClearRows();

                DataTable dt = ds.Tables[TableDataName];
                TzRow selectRow = null;
                ArrayList list = GetGridRows(dt, ref selectRow);

                Grid.Rows.AddRange(list);

                if (selectRow != null)
                {
                    Grid.SelectedRow = selectRow;
                }
                else if (Grid.Rows.Count > 0)
                {
                    // ohne gewählte Zeile (OrientedSelectedRowIndex -1) die erste sichtbare
                    int newSelectedIndex = Grid.FirstVisibleRowNumber + Math.Max(0, Grid.OrientedSelectedRowIndex);
                    // Clamps to the last row: FirstVisibleRowNumber 8, oriented index 3 and 10
                    // rows give 11, which becomes 9.
                    if (newSelectedIndex >= Grid.Rows.Count)
                    {
                        newSelectedIndex = Grid.Rows.Count - 1;
                    }
                    Grid.SelectedRow = Grid.Rows[newSelectedIndex];
                }

                Grid.EndUpdate();
            }
        }

        /// <summary>
        /// Outside modal browse, this reads UserSettings to decide whether the saved transaction
        /// was a new insert and fills the entries tables to match the state. It then saves the view
        /// with focus locked.
        /// </summary>
        protected virtual void OnSaveTransaction(TzQuery query)
        {
            if (Grid == null)
            {
                return;
            }

            bool isModal = Mode == TzDataViewMode.DVM_ModalBrowse;

            if (!isModal)
            {
                DataTable dt = query.DS.Tables["UserSettings"];
                // Counts as new when UserSettings has no rows or has no isLastInsert column.
                IsNewTransaction = true;

                if (dt.Rows.Count > 0)
                {
                    // This read uses the fixed name lastTransactionFID, not
                    // LastTransactionColumnName.
                    lastTransactionID = (Guid)dt.Rows[0]["lastTransactionFID"];
                    if (dt.Columns.Contains("isLastInsert"))
                    {
                        IsNewTransaction = Convert.ToBoolean(dt.Rows[0]["isLastInsert"]);
                    }
                }

                // In temp-to-modify state both tables are rebuilt from every UserSettings row,
                // pairing last and previous IDs by position.
                if (DataView.State == TzDataViewState.DVS_TempToModify)
                {
                    DataView.LastEntriesTable.Clear();
                    DataView.PreviousEntriesTable.Clear();

                    if (dt != null)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // Each new row is added first, and entryID is then set on the last row
                            // in the table.
                            DataView.LastEntriesTable.Rows.Add(DataView.LastEntriesTable.NewRow());
                            DataView.LastEntriesTable.Rows[DataView.LastEntriesTable.Rows.Count - 1]["entryID"] =
                                row[LastTransactionColumnName];
                            DataView.PreviousEntriesTable.Rows.Add(DataView.PreviousEntriesTable.NewRow());
                            DataView.PreviousEntriesTable.Rows[DataView.PreviousEntriesTable.Rows.Count - 1]["entryID"] =
                                row[PreviousTransactionColumnName];
                        }
                    }
                }
                else if (IsNewTransaction)
                {
                    // The state change happens before SaveDataView below, so the save runs in
                    // temp-to-modify with an empty ID.
                    if (useLast)
                    {
                        DataView.State = TzDataViewState.DVS_TempToModify;
                        DataView.ID = Guid.Empty;
                    }
                }
                else
                {
                    // Existing transaction: this copies the same pairs as the temp-to-modify
                    // branch, without clearing the tables first.
                    foreach (DataRow row in dt.Rows)
                    {
                        DataView.LastEntriesTable.Rows.Add(DataView.LastEntriesTable.NewRow());
                        DataView.LastEntriesTable.Rows[DataView.LastEntriesTable.Rows.Count - 1]["entryID"] =
                            row[LastTransactionColumnName];

                        if (lastTransactionID == Guid.Empty)
                        {
                            lastTransactionID = (Guid)row[LastTransactionColumnName];
                        }

                        DataView.PreviousEntriesTable.Rows.Add(DataView.PreviousEntriesTable.NewRow());
                        DataView.PreviousEntriesTable.Rows[DataView.PreviousEntriesTable.Rows.Count - 1]["entryID"] =
                            row[PreviousTransactionColumnName];
                    }
                }
            }

            // Focus lock is held just around the save.
            lockFocus.Lock();
            SaveDataView(Guid.Empty);
            lockFocus.Unlock();

            // The tables are emptied only outside modal browse, matching where they were filled.
            if (!isModal)
            {
                DataView.LastEntriesTable.Clear();
                DataView.PreviousEntriesTable.Clear();
            }
        }

        /// <summary>
        /// Reloads the view when the net client reports committed deletions.
        /// </summary>
        protected virtual void OnCommitDeletedTransactions(TzQuery query)
        {
            GetDataView(false);
        }
    }
}
