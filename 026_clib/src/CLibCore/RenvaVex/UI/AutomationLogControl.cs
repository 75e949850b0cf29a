using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
    /// <summary>
    /// Protokoll der Automatisierung (Seite "Log" der Aufgaben-Liste): die Ausführungen der Aufgaben, wie der Server sie
    /// führt (CMD_AUTOMATION_GET_LOG, Tabelle Log)
    /// </summary>
    public class AutomationLogControl : UserControl
    {
        #region Members
        private TzBaseClientManager _manager;
        private TzGrid logGrid;
        private bool isDisposed;
        #endregion

        #region Constructor
        public AutomationLogControl(TzBaseClientManager manager)
        {
            _manager = manager;

            logGrid = new TzGrid();
            logGrid.Name = "AutomationLogGrid";
            logGrid.CanSearch = true;
            logGrid.AllowFiltering = true;
            logGrid.CanAddNewRow = false;
            logGrid.ReadOnly = true;
            logGrid.Dock = DockStyle.Fill;

            logGrid.BeginUpdate();
            AddColumn("taskName", "Task", 307043, 120, null);
            AddColumn("clientName", "Client Name", 307044, 120, null);
            TzGridDatePicker dateColumn = new TzGridDatePicker();
            dateColumn.DateFormat = "dd.MM.yy HH:mm";
            AddColumn("execution", "Last Executed", 307048, 100, dateColumn);
            AddColumn("result", "Result", 307051, 60, null);
            AddColumn("error", "Error", 510162, 250, null);
            logGrid.EndUpdate();

            this.Controls.Add(logGrid);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Liest das Protokoll vom Server und zeigt es
        /// </summary>
        public void RefreshLogs()
        {
            if (_manager == null)
                return;

            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_AUTOMATION_GET_LOG))
            {
                sendQuery.QueryType = TzQueryType.ManagerNonBlocking;
                _manager.QueryWithCallback(this, sendQuery, (readQuery) => { OnRefreshLogs(readQuery); });
            }
        }
        #endregion

        #region Private Methods
        private void AddColumn(string name, string caption, int captionID, int width, Control editControl)
        {
            TzColumn column = new TzColumn(name, caption);
            column.Width = width;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = captionID;
            if (editControl != null)
                column.EditControl = editControl;
            logGrid.Columns.Add(column);
        }

        private void OnRefreshLogs(TzQuery readQuery)
        {
            if (isDisposed)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new QueryEventHandler(OnRefreshLogs), new object[] { readQuery });
                return;
            }

            if (readQuery.Result != TzCommandError.NoError)
            {
                readQuery.ShowMessage();
                return;
            }

            DataTable log = readQuery.DS.Tables["Log"];
            List<TzRow> rows = new List<TzRow>();
            if (log != null)
            {
                foreach (DataRow entry in log.Rows)
                {
                    TzRow row = logGrid.NewRow();
                    row["taskName"].Value = entry["taskName"].ToString();
                    row["clientName"].Value = entry["clientName"].ToString();
                    row["execution"].Value = entry["execution"] is DateTime ? entry["execution"] : null;
                    row["result"].Value = Convert.ToBoolean(entry["successful"]) ? "OK" : TzLocalization.CreateText(307001, "Task Error");
                    row["error"].Value = entry["error"] == DBNull.Value ? string.Empty : entry["error"].ToString();
                    rows.Add(row);
                }
            }

            logGrid.BeginUpdate();
            logGrid.ClearRows();
            logGrid.Rows.AddRange(rows);
            logGrid.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                isDisposed = true;
                if (_manager != null)
                {
                    _manager.UnregisterCallbacks(this);
                    _manager = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
