/*
 * A grid control that writes the user's column changes back into a data view definition and hands
 * row edits to a manager. Columns are registered against enum keys in a hashtable. The move,
 * visibility, width, filter and sort handlers use that table to find the matching view item,
 * update its select, criteria or order field, and then save through the manager. A lock held
 * through BeginRefresh/EndRefresh and around column binding suppresses most of this write-back, so
 * programmatic changes are not persisted. Row creation, edits, deletion, F5 reload and delete
 * prompts go to DataViewManager, so it must be set before those events fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;
using System.Threading;

namespace PelvaTor
{
    [TzCustomConfigClass()]
    public class TzDataViewGrid : TzGrid
    {
        /// <summary>
        /// Maps each bound enum key to its TzColumn; every change handler finds the grid column for
        /// a view item through this table.
        /// </summary>
        private Hashtable m_htViewColumns;
        /// <summary>
        /// While this is locked, column and filter changes are not written back to the data view.
        /// </summary>
        private TzEventLocker refreshLock = new TzEventLocker(true);
        private TzDataViewManager m_DVManager;

        public bool RefreshLocked
        {
            get { return refreshLock.Locked; }
        }

        /// <summary>
        /// Returns null for a key that was never bound, rather than throwing.
        /// </summary>
        public TzColumn this[Enum enumItem]
        {
            get
            {
                if (m_htViewColumns.ContainsKey(enumItem))
                    return m_htViewColumns[enumItem] as TzColumn;
                else
                    return null;
            }
        }

        public TzDataView DataView
        {
            get
            {
                if (DataViewManager == null)
                    return null;
                else
                    return DataViewManager.DataView;
            }
        }

        public TzDataViewManager DataViewManager
        {
            get { return m_DVManager; }
            set { m_DVManager = value; }
        }

        public TzDataViewGrid()
            : base()
        {
            this.Size = new Size(640, 480);
            ReadOnly = false;
            m_htViewColumns = new Hashtable();
            CanAddNewRow = true;
            CanSearch = true;
            VirtualSorting = true;
            isUsualFiltering = false;
        }

        /// <summary>Vor einem Klick mit der rechten Maustaste (vor dem Kontextmenü): die Seiten setzen ihre Menüeinträge frei.</summary>
        public event MouseEventHandler BeforeMouseRightButtonDown;

        /// <summary>
        /// The base handling runs first and the event is raised afterwards, so subscribers can
        /// adjust their menu entries before the context menu appears.
        /// </summary>
        protected override void OnBeforeRightMouseClick(MouseEventArgs e)
        {
            base.OnBeforeRightMouseClick(e);
            if (BeforeMouseRightButtonDown != null)
                BeforeMouseRightButtonDown(this, e);
        }

        public virtual void InitDataViewGrid(DataSet ds)
        {
        }


        /// <summary>
        /// BeginUpdate, then the lock, then the base refresh; EndRefresh undoes these in reverse
        /// order. This keeps the lock held for the whole base refresh, so column events raised
        /// during it are not saved to the view.
        /// </summary>
        public override void BeginRefresh()
        {
            BeginUpdate();
            refreshLock.Lock();
            base.BeginRefresh();
        }

        public override void EndRefresh()
        {
            base.EndRefresh();
            refreshLock.Unlock();
            EndUpdate();
        }

        /// <summary>
        /// New columns start hidden. A duplicate key makes Hashtable.Add throw before the column
        /// reaches Columns.
        /// </summary>
        public void BindColumn(Enum enumItem, TzColumn column)
        {
            refreshLock.Lock();
            column.Visible = false;
            m_htViewColumns.Add(enumItem, column);
            Columns.Add(column);
            refreshLock.Unlock();
        }

        /// <summary>
        /// An unknown key does nothing apart from taking and releasing the lock.
        /// </summary>
        public void UnbindColumn(Enum enumItem)
        {
            refreshLock.Lock();
            if (m_htViewColumns.ContainsKey(enumItem))
            {
                TzColumn column = m_htViewColumns[enumItem] as TzColumn;
                m_htViewColumns.Remove(enumItem);
                Columns.Remove(column);
            }
            refreshLock.Unlock();
        }

        /// <summary>
        /// At or above the configured row count, the user is asked first, and No cancels the
        /// export. Otherwise virtual mode is switched off and the view is saved, so that all rows
        /// are loaded. The return value tells whether virtual mode was switched off here;
        /// AfterExportAllRowsToExcelOrCSV turns it back on.
        /// </summary>
        protected override bool BeforeExportAllRowsToExcelOrCSV(bool isCSV)
        {
            if (RowsCount >= TzTypesSettings.ExportExcelRowsCountToAskUser)
                if (MessageBox.Show(TzLocalization.CreateToolTipText(510140, "Export can spend a lot of time. Continue anyway?"), isCSV ? TzLocalization.CreateText(510148, "Export to CSV") : TzLocalization.CreateText(510140, "Export to Excel"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return false;

            if (DataView.VirtualModeOn)
            {
                DataView.VirtualModeOn = false;
                DataViewManager.SaveDataView();
                return true;
            }
            else
                return false;
        }

        protected override void AfterExportAllRowsToExcelOrCSV()
        {
            DataView.VirtualModeOn = true;
            DataViewManager.SaveDataView();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F5 reloads through GetDataView(true). Returning false reports the key as unhandled,
            // so the message continues through normal processing.
            if (keyData == Keys.F5 && this.DataViewManager != null)
            {
                DataViewManager.GetDataView(true);
                return false;
            }
            else return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnBeforeRowCreated(ref GridEventArgs args, TzRow row)
        {
            DataViewManager.NewRow(args, row);
        }

        protected override void OnBeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            // Edits to the column named "isDefault" go to DefaultRow; edits to any other column go
            // to SaveRow.
            if (columnName == "isDefault")
                DataViewManager.DefaultRow(args, row, columnName);
            else
                DataViewManager.SaveRow(args, row, columnName);
        }

        protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            DataViewManager.DeleteRows(args, rows);
        }

        protected override void OnColumnChanged(TzColumn column, TzColumnEventType eventType)
        {
            base.OnColumnChanged(column, eventType);

            // Nothing is recorded without a view or while refreshing, so programmatic column
            // changes leave SaveRequired untouched.
            if (DataView == null || refreshLock.Locked)
                return;
            ArrayList fields = DataView.GetOrderedSelectList();

            if (eventType == TzColumnEventType.Move)
            {
                // Each visible, bound field takes its column's current index as its order; a
                // column dragged to index 3 stores Order 3. Hidden fields keep their old order.
                foreach (TzSelectFieldAttribute field in fields)
                    if (field.Visible && m_htViewColumns.ContainsKey(field.ParentItem.ItemEnum))
                        field.Order = Columns.IndexOf(m_htViewColumns[field.ParentItem.ItemEnum] as TzColumn);
            }
            else if (eventType == TzColumnEventType.Visibility)
            {
                foreach (TzDataViewItem item in DataView)
                {
                    if (m_htViewColumns[item.ItemEnum] != null && m_htViewColumns[item.ItemEnum].Equals(column))
                    {
                        item.SelectField.Visible = column.Visible;
                        // A field shown for the first time with a negative order is placed after
                        // all columns by using Columns.Count.
                        if (item.SelectField.Order < 0 && column.Visible)
                            item.SelectField.Order = Columns.Count;
                        break;
                    }
                }
            }
            else if (eventType == TzColumnEventType.Width)
            {
                foreach (TzDataViewItem item in DataView)
                {
                    TzColumn itemColumn = m_htViewColumns[item.ItemEnum] as TzColumn;
                    // Negative widths are not stored.
                    if (itemColumn != null && itemColumn.Equals(column) && item.SelectField != null && column.Width >= 0)
                        item.SelectField.ColumnWidth = column.Width;
                }
            }
            // The view is only marked for saving here, not saved immediately.
            DataView.SaveRequired = true;
        }

        /// <summary>
        /// Copies the column's filter flags and values into the matching item's criteria field. A
        /// single filter value takes precedence; without one, the column's min and max become the
        /// range. When the column is unfiltered, all three values are cleared.
        /// </summary>
        protected override void OnSetFilter(TzColumn column, TzSearchInfo value)
        {
            base.OnSetFilter(column, value);
            if (refreshLock.Locked)
                return;

            foreach (TzDataViewItem item in DataView)
            {
                if (m_htViewColumns[item.ItemEnum] != null)
                {
                    TzColumn itemColumn = m_htViewColumns[item.ItemEnum] as TzColumn;
                    if (itemColumn != null && itemColumn.Equals(column))
                    {
                        if (item.CriteriaField != null)
                        {
                            item.CriteriaField.IsEqual = column.IsEqual;
                            item.CriteriaField.IsInverted = column.IsInvert;
                            item.CriteriaField.IsEmpty = column.IsEmpty;
                            if (column.Filtered)
                            {
                                if (column.Filter != null)
                                    item.CriteriaField.SingleValue = column.Filter;
                                else
                                {
                                    item.CriteriaField.FirstValue = column.MinValue;
                                    item.CriteriaField.LastValue = column.MaxValue;
                                }
                            }
                            else
                            {
                                item.CriteriaField.SingleValue = null;
                                item.CriteriaField.FirstValue = null;
                                item.CriteriaField.LastValue = null;
                            }
                        }
                        // The view is saved even if the item has no criteria field. If the view is
                        // not already in NewField state, it is saved with that state; otherwise it
                        // gets a plain save.
                        if (DataViewManager.DataView.State != TzDataViewState.NewField)
                            DataViewManager.SaveDataViewByState(TzDataViewState.NewField);
                        else
                            DataViewManager.SaveDataView();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers, the ordering is applied even while the lock is held; only the
        /// save is skipped.
        /// </summary>
        protected override void OnColumnSorted(TzColumn column)
        {
            foreach (TzDataViewItem item in DataView)
            {
                if (m_htViewColumns.ContainsKey(item.ItemEnum) && m_htViewColumns[item.ItemEnum].Equals(column) && item.OrderField != null)
                {
                    // Only Ascending gives true; Descending and None both give false.
                    DataView.SetOrdering(item.ItemEnum, column.SortType == SortOrder.Ascending);
                    if (refreshLock.Unlocked)
                    {
                        // A view in NextEntries state is saved as NewField; any other state gets a
                        // plain save.
                        if (DataViewManager.DataView.State == TzDataViewState.NextEntries)
                            DataViewManager.SaveDataViewByState(TzDataViewState.NewField);
                        else
                            DataViewManager.SaveDataView();
                    }
                }
            }
        }

        protected override void OnFieldChooserClosed()
        {
            base.OnFieldChooserClosed();
            DataViewManager.SaveDataView();
        }

        public override bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
        {
            return DataViewManager.OnShowDeleteMessage(args);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears and drops the column map and manager references before base disposal.
                m_htViewColumns.Clear();
                m_htViewColumns = null;
                this.refreshLock = null;
                m_DVManager = null;
            }
            base.Dispose(disposing);
        }
    }
}
