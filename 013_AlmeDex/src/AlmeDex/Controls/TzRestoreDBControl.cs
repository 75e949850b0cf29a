/*
 * Runs a two-grid screen for restoring databases from backups. The server grid gains a backup
 * folder, a browse button, a subfolder picker and a state column. The database grid gains an
 * editable target name, a restore action, a backup file and a state column. GetData sends the
 * current DB settings in a GetRestoreServers query; RestorePrepareCallback reads back settings
 * that list each server's databases and backup files, records possible overwrite targets in
 * knownDatabases, and FilterDatabases picks a backup file per database for the chosen subfolder.
 * FillDBRow turns each database's action, backup path and error into row cells, the grid edit
 * handlers keep each database object in step with its row, and _dbManager_SystemQueryProcessed
 * shows restore progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace AlmeDex
{
    public partial class TzRestoreDBControl : TzSqlServerDBControl
    {
        /// <summary>
        /// Holds the databases from the last prepare reply whose action is not CreateNew, keyed by
        /// ID without regard to case, and is cleared on every reply. A database whose ID is here is
        /// given Overwrite, otherwise CreateNew, and the names held here for the same instance fill
        /// the target-name combo.
        /// </summary>
        private Dictionary<string, DradeRen> knownDatabases = new Dictionary<string, DradeRen>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Settings deserialized from the last prepare reply; a reply with an empty settings string
        /// keeps the previous value.
        /// </summary>
        private TzDBSettings dbSettings;
        /// <summary>
        /// While set, FillDBRow keeps each database's own Checked flag instead of recomputing it;
        /// RestoreCallback clears it.
        /// </summary>
        private bool isRestoring;
        public TzButton btn_Restore;
        public TzButton btn_Refresh;

        /// <summary>
        /// The base fills the grids first; GetData then disables both buttons until the prepare
        /// reply arrives.
        /// </summary>
        public override void FillData(IDBQueryManager dbManager, TzDBSettings settings)
        {
            base.FillData(dbManager, settings);
            btn_Refresh.Enabled = true;
            GetData();
        }

        protected override void InitControl() 
        {
            // The base setup and designer layout run before the extra columns are added, so these
            // columns follow the base ones and the existing database column can be fetched by
            // name.
            base.InitControl();
            this.InitializeComponent();

            // The base flag isAutoChecked is turned off; in this control FillDBRow and
            // FilterDatabases set the check marks.
            isAutoChecked = false;
            TzColumn column;
            column = new TzColumn("backupPath", "Backup Path") { CaptionID = (int)TzMessageID.Restore_BackupPath, Width = 600 };
            gridServers.Columns.Add(column);

            // This narrow button column opens the folder browser for the selected server row
            // through gtb_Path_Click.
            TzGridButton browseBtn = new TzGridButton() { Text = "..." };
            browseBtn.Click += new EventHandler(gtb_Path_Click);
            column = new TzColumn("btnPath", string.Empty) { Width = 20, EditControl = browseBtn, AllowResize = false };
            gridServers.Columns.Add(column);

            // DropDownList limits the choice to the server's backup subfolders;
            // gridServers_SelectedIndexChanged reloads its items for each row.
            TzGridComboBox comboFolder = new TzGridComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            column = new TzColumn("folder", "Backup subfolder") { CaptionID = (int)TzMessageID.Restore_Folder, Width = 100, EditControl = comboFolder };
            gridServers.Columns.Add(column);

            column = new TzColumn("state", "State") { CaptionID = (int)TzMessageID.Restore_State, Width = 200, AllowEdit = false };
            gridServers.Columns.Add(column);
            
            // DropDown style lets the user type a target name that is not in the list, as well as
            // pick one.
            TzGridComboBox comboDatabase = new TzGridComboBox() { DropDownStyle = ComboBoxStyle.DropDown };
            column = gridDatabases.Columns["database"];
            column.EditControl = comboDatabase;

            TzGridComboBox comboActions = new TzGridComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            // Each action value returned by the provider becomes a wrapper item, so the combo
            // shows localized text while the cell keeps the enum value.
            foreach (TzRestoreDBAction action in TzAttributProvider.GetEnums(typeof(TzRestoreDBAction)))
            {
                comboActions.Items.Add(new TzRestoreDBActionItem(action));
            }

            column = new TzColumn("action", "Action") { CaptionID = (int)TzMessageID.Restore_Action, Width = 100, AllowEdit = true, EditControl = comboActions };
            gridDatabases.Columns.Add(column);

            column = new TzColumn("backup", "Backup") { CaptionID = (int)TzMessageID.Restore_Backup, Width = 600, AllowEdit = true };
            gridDatabases.Columns.Add(column);

            column = new TzColumn("state", "State") { CaptionID = (int)TzMessageID.Restore_State, Width = 200, AllowEdit = false };
            gridDatabases.Columns.Add(column);
        }
        protected override void Localization()
        {
            base.Localization();
            btn_Restore.TextID = (int)TzMessageID.Restore_Restore;
        }
        protected override bool FillDBRow(TzRow row, DradeRen db, bool autoCheck = true)
        {
            // During a restore, check marks the user already set are kept rather than recomputed.
            if (isRestoring)
                autoCheck = false;
            base.FillDBRow(row, db);
            // Databases with no backup files get only the base cells and report false to the
            // caller.
            if (db.Backups.Count == 0)
                return false;
            string instanceName = db.Instance;
            // The server object comes from the server row, which is found by the database's
            // instance name.
            ObbenixSQLServer server = dictGridServers[instanceName].Tag as ObbenixSQLServer;
            row["action"].Value = new TzRestoreDBActionItem(db.RestoreAction);
            if (autoCheck)
            {
                // Auto-check selects a database only when its server is checked, it has a backup
                // path, the action is Overwrite and its ID is in serverDatabases, so a CreateNew
                // target is never auto-checked; the result is stored on the object as well as in
                // the cell.
                row["checked"].Value = (db.Checked = server.Checked && !string.IsNullOrEmpty(db.BackupPath) && db.RestoreAction == TzRestoreDBAction.Overwrite && serverDatabases.ContainsKey(db.ID));
            }
            else
            {
                row["checked"].Value = db.Checked;
            }
            // Without a backup path the row cannot be checked or given an action, and the target
            // name is editable only while an action other than None is set.
            row["checked"].Editable = db.Selectable = row["action"].Editable = !string.IsNullOrEmpty(db.BackupPath);
            row["database"].Editable = db.RestoreAction != TzRestoreDBAction.None;
            row["backup"].ForeColor = Color.Blue;
            row["backup"].Value = db.BackupPath;
            // State column: NotChecked is blank, success without a message shows a blue OK for
            // checked rows, success with a message such as the restore-started text shows it in
            // black, and any error shows its message in red.
            if (db.Error == TzCommandError.NotChecked)
            {
                row["state"].ForeColor = Color.Black;
                row["state"].Value = string.Empty;
            }
            else if (db.Error == TzCommandError.None)
            {
                if (string.IsNullOrEmpty(db.Message))
                {
                    row["state"].ForeColor = Color.Blue;
                    row["state"].Value = db.Checked ? "OK" : "";
                }
                else
                {
                    row["state"].ForeColor = Color.Black;
                    row["state"].Value = db.Message;
                }
            }
            else
            {
                row["state"].ForeColor = Color.Red;
                row["state"].Value = db.Message;
            }
            return true;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Keeps the Refresh button, which the designer puts in the top split panel, above the
            // other controls there.
            btn_Refresh.BringToFront();
        }

        /// <summary>
        /// This is the single place where a server's backup folder is stored; both the browse
        /// dialog and a typed edit of the backupPath cell come through here.
        /// </summary>
        private void SetBackupPath(ObbenixSQLServer server, string path)
        {
            server.BackupPath = path;
        }
        private void RestoreCallback(TzQuery query)
        {
            try
            {
                // The flag is cleared before the disposal check, so it is reset even when the
                // control has already closed.
                isRestoring = false;

                // The reply can arrive after the control is gone; then nothing on screen is
                // touched, though the finally block still re-enables any buttons that exist.
                if (IsDisposed || gridServers.IsDisposed)
                    return;

                btn_Refresh.Enabled = true;
                btn_Restore.Enabled = true;

                gridServers.ReadOnly = false;

                // all finished - show the error message (if the result isn't zero)
                if (query.Result != TzCommandError.None)
                    query.ShowMessage(this);
            }
            finally
            {
                if (btn_Restore != null)
                    btn_Restore.Enabled = true;
                if (btn_Refresh != null)
                    btn_Refresh.Enabled = true;
            }
        }
        private void GetData()
        {
            // Both buttons stay disabled until RestorePrepareCallback runs, so neither can be
            // pressed while the prepare query is pending.
            btn_Refresh.Enabled = false;
            btn_Restore.Enabled = false;

            // Send query to server to get prepared sql backup files for each checked server
            using (TzQuery query = new TzQuery(TzCommand.GetRestoreServers))
            {
                query.toChild = true;

                // get the DB settings
                DataTable dtSettings = query.DS.Tables.Add("Settings");
                dtSettings.Columns.Add("dbSettings", typeof(string));

                DataRow settingsRow = dtSettings.NewRow();
                settingsRow["dbSettings"] = _settings.ToXML(TzSettingsKey.DB);
                dtSettings.Rows.Add(settingsRow);

                _dbManager.QueryWithCallback(this, query, RestorePrepareCallback);
            }
        }
        private void RestorePrepareCallback(TzQuery query)
        {
            if (IsDisposed || gridServers.IsDisposed)
                return;

            // The known list is rebuilt on every reply, and an error reply leaves it empty.
            knownDatabases.Clear();

            btn_Refresh.Enabled = true;
            btn_Restore.Enabled = true;

            // prepare for restore finished - show the error message (if the result isn't zero)
            if (query.Result != TzCommandError.None)
            {
                query.ShowMessage(this);
                return;
            }

            // Only the first row of the reply's DB table is read.
            string xmlSettings = (string)query.DS.Tables["DB"].Rows[0]["dbSettings"];
            if (!string.IsNullOrEmpty(xmlSettings))
            {
                dbSettings = TzSettings.FromXML<TzDBSettings>(xmlSettings);
            }

            // Selection is cleared and redraws are suspended while rows are rewritten; EndUpdate
            // sits in finally so the grid resumes even if filling throws.
            gridServers.SelectedRow = null;
            gridServers.BeginUpdate();

            try
            {
                if (dbSettings != null)
                {
                    foreach (ObbenixSQLServer server in dbSettings.Servers)
                    {
                        foreach (DradeRen db in server.Databases)
                        {
                            // Databases marked CreateNew are left out; when an ID repeats across
                            // servers, the first copy seen is kept.
                            if (db.RestoreAction != TzRestoreDBAction.CreateNew && !knownDatabases.ContainsKey(db.ID))
                            {
                                knownDatabases.Add(db.ID, new DradeRen(db, false, false));
                            }
                        }

                        // Servers in the reply that have no row in the grid only add to
                        // knownDatabases.
                        if (dictGridServers.ContainsKey(server.Name))
                        {
                            List<string> subFolders = new List<string>();
                            TzRow serverRow = dictGridServers[server.Name];
                            serverRow["state"].Value = server.Message;
                            serverRow["state"].ForeColor = Color.Red;
                            // The row keeps its own server object and only its database list is
                            // replaced, so the row Tag stays the instance the other handlers use.
                            ObbenixSQLServer s = serverRow.Tag as ObbenixSQLServer;
                            s.Databases.Clear();
                            serverRow["checked"].Value = s.Checked = false;
                            foreach (DradeRen db in server.Databases)
                            {
                                db.Server = s;
                                db.Error = TzCommandError.NotChecked;
                                // A database starts checked when it has any backup file, and the
                                // server is checked as soon as one of its databases is; for
                                // example, databases with 0, 2 and 0 backups leave the server
                                // checked.
                                db.Checked = db.Backups.Count > 0;
                                if (!s.Checked && db.Checked)
                                {
                                    serverRow["checked"].Value = s.Checked = true;
                                }
                                s.Databases.Add(db);
                            }

                            subFolders = server.GetSubFolders();
                            if (subFolders.Count > 0)
                            {
                                TzRestoreItem item = new TzRestoreItem();
                                item.subFolders.AddRange(subFolders);
                                // The last subfolder is preselected: for subfolders a, b and c the
                                // cell shows c, because TzRestoreItem.ToString returns the
                                // selection.
                                item.subFolder = item.subFolders.Count == 0 ? string.Empty : item.subFolders[item.subFolders.Count - 1];
                                serverRow["folder"].Value = item;
                            }
                            // fill is false here because FillDatabases runs once for all servers
                            // after the loop.
                            FilterDatabases(serverRow, false);
                        }
                    }
                }
            }
            finally
            {
                gridServers.EndUpdate();
            }

            FillDatabases(true);
        }
        /// <summary>
        /// Picks a backup file for every database of the row's server from the selected subfolder
        /// and derives its check and action from it; with fill set, the database grid is rebuilt
        /// afterwards.
        /// </summary>
        private void FilterDatabases(TzRow row, bool fill)
        {
            ObbenixSQLServer srv = row.Tag as ObbenixSQLServer;
            TzRestoreItem restoreItem = row["folder"].Value as TzRestoreItem;
            // A row without a folder item gets one built from the shared combo's current text and
            // the server's subfolder list.
            if (restoreItem == null)
            {
                TzGridComboBox comboFolder = gridServers.Columns["folder"].EditControl as TzGridComboBox;
                restoreItem = new TzRestoreItem();
                restoreItem.subFolder = comboFolder.Text;
                restoreItem.subFolders = srv.GetSubFolders();
                row["folder"].Value = restoreItem;
            }

            foreach (DradeRen db in srv.Databases)
            {
                string dbBackup = restoreItem == null ? string.Empty : restoreItem.subFolder;
                // With no subfolder, the first backup whose relative path has no directory part is
                // used; otherwise it is the first backup whose path begins with the subfolder
                // text, a plain prefix test. Example: backups daily\x.bak and y.bak with
                // BackupPath D:\B give D:\B\y.bak with no subfolder and D:\B\daily\x.bak for
                // daily. No match leaves the path empty.
                if (string.IsNullOrEmpty(dbBackup))
                {
                    List<string> list = db.Backups.Where(b => Path.GetDirectoryName(b).Length == 0).ToList();
                    dbBackup = list.Count > 0 ? Path.Combine(srv.BackupPath, list[0]) : string.Empty;
                }
                else
                {
                    List<string> list = db.Backups.Where(b => b.StartsWith(dbBackup)).ToList();
                    dbBackup = list.Count > 0 ? Path.Combine(srv.BackupPath, list[0]) : string.Empty;
                }
                bool isBackup = !string.IsNullOrEmpty(dbBackup);
                //this is here to update databases on checked servers
                db.BackupPath = dbBackup;
                // A database is checked only when its server is checked and a backup was found;
                // the action is None without a backup, Overwrite for an ID in knownDatabases, and
                // CreateNew otherwise.
                db.Checked = srv.Checked & isBackup;
                db.RestoreAction =
                    isBackup ? (knownDatabases.ContainsKey(db.ID) ? TzRestoreDBAction.Overwrite : TzRestoreDBAction.CreateNew) : TzRestoreDBAction.None;
            }

            if (fill)
                FillDatabases(true);
        }

        private void gtb_Path_Click(object sender, EventArgs e)
        {
            string selectedPath = null;
            // The handler acts on the server row that is currently selected.
            ObbenixSQLServer srv = gridServers.SelectedRow.Tag as ObbenixSQLServer;
            // A local server gets the extended dialog with an editable path box; any other server
            // gets the standard dialog with its root moved to My Computer.
            if (srv.IsLocal)
            {
                using (FolderBrowserDialogEx dlg = new FolderBrowserDialogEx())
                {
                    dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                    dlg.ShowNewFolderButton = true;
                    dlg.ShowEditBox = true;
                    dlg.ShowFullPathInEditBox = true;
                    string currentBackupPath = gridServers.SelectedRow["backupPath"].StringTrimValue;
                    // The current path is preselected only if it exists as seen from this machine.
                    if (!string.IsNullOrEmpty(currentBackupPath) && Directory.Exists(currentBackupPath))
                    {
                        dlg.SelectedPath = currentBackupPath;
                    }

                    // Cancelling leaves both the cell and the server unchanged.
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    selectedPath = dlg.SelectedPath;
                }
            }
            else
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    // An application can only set RootFolder to Desktop (default) or MyComputer.
                    typeof(FolderBrowserDialog).GetField("rootFolder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlg, Environment.SpecialFolder.MyComputer);

                    dlg.ShowNewFolderButton = true;
                    string currentBackupPath = gridServers.SelectedRow["backupPath"].StringTrimValue;
                    if (!string.IsNullOrEmpty(currentBackupPath) && Directory.Exists(currentBackupPath))
                    {
                        dlg.SelectedPath = currentBackupPath;
                    }

                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    selectedPath = dlg.SelectedPath;
                }
            }

            // The chosen path goes into the cell and, through SetBackupPath, into the server
            // object.
            gridServers.BeginUpdate();
            gridServers.SelectedRow["backupPath"].Value = selectedPath;
            gridServers.EndUpdate();
            SetBackupPath(srv, selectedPath);
        }

        private void btn_Restore_Click(object sender, EventArgs e)
        {
            Restore();
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            FindForm().Close();
        }
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            GetData();
        }

        protected override void _dbManager_SystemQueryProcessed(TzQuery query)
        {
            base._dbManager_SystemQueryProcessed(query);
            // Only Restore replies are handled here; all others stop after the base handler.
            if (query.Cmd != TzCommand.Restore)
                return;
            DataTable dtResult = query.DS.Tables["DB"];
            // The first DB row of the reply holds the database ID, a processed flag and an
            // optional message; a null msg becomes empty.
            string dbID = (string)dtResult.Rows[0]["dbID"];
            bool processed = (bool)dtResult.Rows[0]["state"];
            string msg = dtResult.Rows[0].IsNull("msg") ? string.Empty : (string)dtResult.Rows[0]["msg"];

            // Replies for IDs that have no row in the grid are ignored.
            if (dictGridDatabases.ContainsKey(dbID))
            {
                DradeRen db = dictGridDatabases[dbID].Tag as DradeRen;
                db.Error = query.Result;
                // Success with processed set clears the message, so FillDBRow shows OK; success
                // without it shows Restore started...; a failure keeps the reply's message, which
                // is shown in red.
                if (query.Result == TzCommandError.None)
                {
                    if (processed)
                        db.Message = string.Empty;
                    else
                        db.Message = "Restore started...";
                }
                else
                {
                    db.Message = msg;
                }
                FillDatabases(true);
            }
        }

        protected override void gridServers_SelectedIndexChanged(TzRow row)
        {
            // One combo is the folder editor for every row, so it is emptied and refilled from the
            // selected row's TzRestoreItem whenever the selection moves; for the search row, or a
            // row without an item, it stays empty.
            TzGridComboBox comboFolder = gridServers.Columns["folder"].EditControl as TzGridComboBox;
            comboFolder.Items.Clear();
            if (row != null && row != gridServers.RowSearch && row["folder"].Value != null)
            {
                TzRestoreItem rItem = row["folder"].Value as TzRestoreItem;
                if (rItem != null)
                {
                    comboFolder.Items.AddRange(rItem.subFolders.ToArray());
                    comboFolder.SelectedItem = rItem.subFolder;
                }
            }
            base.gridServers_SelectedIndexChanged(row);
        }
        protected override void gridServers_AfterRowEdited(TzRow row, string columnName)
        {
            base.gridServers_AfterRowEdited(row, columnName);

            if (row != null && row != gridServers.RowSearch)
            {
                ObbenixSQLServer srv = row.Tag as ObbenixSQLServer;
                // A typed backup folder is trimmed and stored on the server object.
                if (columnName == "backupPath")
                {
                    string value = row["backupPath"].StringTrimValue;
                    SetBackupPath(srv, value);
                }
                else if (columnName == "folder")
                {
                    // Picking a subfolder checks the server and refilters its databases with fill
                    // set, so the database grid is rebuilt at once.
                    row["checked"].Value = srv.Checked = true;
                    FilterDatabases(row, true);
                }
            }
        }
        protected override void gridDatabases_SelectedIndexChanged(TzRow row)
        {
            if (row != null && row != gridDatabases.RowSearch)
            {
                // The combo items are separate wrapper instances from the cell value, so the entry
                // is matched by its action value rather than by reference.
                TzGridComboBox combo = gridDatabases.Columns["action"].EditControl as TzGridComboBox;
                if (row["action"].Value != null)
                {
                    TzRestoreDBActionItem item = (TzRestoreDBActionItem)row["action"].Value;
                    foreach (TzRestoreDBActionItem obj in combo.Items)
                    {
                        if (obj.action == item.action)
                            combo.SelectedItem = obj;
                    }
                }

                combo = gridDatabases.Columns["database"].EditControl as TzGridComboBox;
                combo.Items.Clear();
                string selValue = row["database"].StringTrimValue;
                DradeRen db = row.Tag as DradeRen;
                // The target-name list holds each distinct known database name on the row's
                // instance, compared without regard to case, plus the row's current name, sorted;
                // for example, known A and b with current name c gives A, b, c.
                HashSet<string> all = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (DradeRen dbK in knownDatabases.Values)
                {
                    if (dbK.Instance.EqualNoCase(db.Instance) && !all.Contains(dbK.Database))
                        all.Add(dbK.Database);
                }
                if (!all.Contains(selValue))
                    all.Add(selValue);
                List<string> list = all.ToList();
                list.Sort();
                combo.Items.AddRange(list.ToArray());
                combo.SelectedItem = selValue;
            }
            base.gridDatabases_SelectedIndexChanged(row);
        }
        protected override void gridDatabases_AfterRowEdited(TzRow row, string columnName)
        {
            base.gridDatabases_AfterRowEdited(row, columnName);

            if (row == null || row == gridDatabases.RowSearch)
                return;

            // Every edit below runs between BeginUpdate and EndUpdate, with EndUpdate in finally.
            gridDatabases.BeginUpdate();
            try
            {
                // Checking a row recomputes the action from the backup cell: None when it is
                // empty, Overwrite for a known ID, CreateNew otherwise. Unchecking only clears the
                // check and locks the target name.
                if (columnName == "checked")
                {
                    DradeRen db = row.Tag as DradeRen;
                    string value = row["backup"].StringTrimValue;
                    if (row["checked"].BoolValue)
                    {
                        db.RestoreAction = string.IsNullOrEmpty(value) ? TzRestoreDBAction.None : (knownDatabases.ContainsKey(db.ID) ? TzRestoreDBAction.Overwrite : TzRestoreDBAction.CreateNew);
                        row["action"].Value = new TzRestoreDBActionItem(db.RestoreAction);
                        db.BackupPath = value;
                        row["database"].Editable = db.Selectable = row["checked"].Editable = db.Checked = true;
                        row["checked"].Value = true;
                    }
                    else
                    {
                        row["database"].Editable = db.Checked = false;
                    }
                }
                else if (columnName == "backup")
                {
                    DradeRen db = row.Tag as DradeRen;
                    TzRestoreDBActionItem action = (TzRestoreDBActionItem)row["action"].Value;
                    string value = row["backup"].StringTrimValue;
                    // Clearing the backup resets the action to None and unchecks and locks the
                    // row, unless the action already was None; entering a backup checks the row
                    // with Overwrite or CreateNew.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (action.action != TzRestoreDBAction.None)
                        {
                            db.RestoreAction = TzRestoreDBAction.None;
                            row["action"].Value = new TzRestoreDBActionItem(db.RestoreAction);
                            db.BackupPath = string.Empty;
                            row["database"].Editable = db.Selectable = row["checked"].Editable = db.Checked = false;
                            row["checked"].Value = false;
                        }
                    }
                    else
                    {
                        db.RestoreAction = (knownDatabases.ContainsKey(db.ID) ? TzRestoreDBAction.Overwrite : TzRestoreDBAction.CreateNew);
                        row["action"].Value = new TzRestoreDBActionItem(db.RestoreAction);
                        db.BackupPath = value;
                        row["database"].Editable = db.Selectable = row["checked"].Editable = db.Checked = true;
                        row["checked"].Value = true;
                    }
                }
                else if (columnName == "action")
                {
                    DradeRen db = row.Tag as DradeRen;
                    TzRestoreDBActionItem action = (TzRestoreDBActionItem)row["action"].Value;
                    // The chosen action is applied as it is: None unchecks the row and locks its
                    // name and check, and any other action unlocks and checks them.
                    db.RestoreAction = action.action;
                    row["database"].Editable = db.Selectable = row["checked"].Editable = db.Checked = action.action != TzRestoreDBAction.None;
                    row["checked"].Value = db.Checked;
                }
                else if (columnName == "database")
                {
                    DradeRen db = row.Tag as DradeRen;
                    //db was checked and the backup is ok to restore so just the database is changed
                    dictGridDatabases.Remove(db.ID);
                    try
                    {
                        string value = row["database"].StringTrimValue;
                        db.Database = value;
                        row["checked"].Value = db.Checked = true;
                        // The action is recomputed for the new name: Overwrite when db.ID is in
                        // knownDatabases, CreateNew otherwise.
                        db.RestoreAction = knownDatabases.ContainsKey(db.ID) ? TzRestoreDBAction.Overwrite : TzRestoreDBAction.CreateNew;
                        row["action"].Value = new TzRestoreDBActionItem(db.RestoreAction);
                    }
                    finally
                    {
                        if (!dictGridDatabases.ContainsKey(db.ID))
                        {
                            dictGridDatabases.Add(db.ID, row);
                        }
                    }
                }
            }
            finally
            {
                gridDatabases.EndUpdate();
            }
        }

        /// <summary>
        /// Designer layout: Refresh goes into the top split panel and Restore into the options
        /// panel; both carry DialogResult OK and are wired to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Restore = new TzButton();
            this.btn_Refresh = new TzButton();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panel_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Panel1.Controls.Add(this.btn_Refresh);
            this.splitContainer.Size = new Size(640, 442);
            this.splitContainer.SplitterDistance = 221;
            // 
            // gridServers
            // 
            this.gridServers.Size = new Size(640, 193);
            // 
            // gridDatabases
            // 
            this.gridDatabases.Size = new Size(640, 189);
            // 
            // panel_Options
            // 
            this.panel_Options.Controls.Add(this.btn_Restore);
            this.panel_Options.Location = new Point(0, 442);
            this.panel_Options.Size = new Size(640, 38);
            // 
            // btn_Restore
            // 
            this.btn_Restore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Restore.BackColor = SystemColors.Control;
            this.btn_Restore.DialogResult = DialogResult.OK;
            this.btn_Restore.Location = new Point(540, 8);
            this.btn_Restore.Name = "btn_Restore";
            this.btn_Restore.Size = new Size(88, 23);
            this.btn_Restore.TabIndex = 8;
            this.btn_Restore.Text = "Restore";
            this.btn_Restore.TextID = 0;
            this.btn_Restore.TooltipText = "";
            this.btn_Restore.UseVisualStyleBackColor = false;
            this.btn_Restore.Click += new EventHandler(this.btn_Restore_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = SystemColors.Control;
            this.btn_Refresh.DialogResult = DialogResult.OK;
            this.btn_Refresh.Location = new Point(7, 3);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new Size(100, 23);
            this.btn_Refresh.TabIndex = 10;
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.TextID = 0;
            this.btn_Refresh.TooltipText = "";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new EventHandler(this.btn_Refresh_Click);
            // 
            // TzRestoreDBControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Name = "TzRestoreDBControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panel_Options.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Value of a server row's folder cell, holding the selected subfolder and the list offered in
    /// the combo; ToString returns the selection so the cell displays it.
    /// </summary>
    public class TzRestoreItem
    {
        public string subFolder = string.Empty;
        public List<string> subFolders = new List<string>();

        public override string ToString()
        {
            return subFolder;
        }
    }

    /// <summary>
    /// Combo item wrapping one TzRestoreDBAction; a new instance is created on each cell write, so
    /// items must be compared by action, and ToString gives the localized enum text.
    /// </summary>
    public class TzRestoreDBActionItem
    {
        public readonly TzRestoreDBAction action;

        public TzRestoreDBActionItem(TzRestoreDBAction action)
        {
            this.action = action;
        }
        public override string ToString()
        {
            return TzLocalization.GetEnumText(action, false);
        }
    }
}
