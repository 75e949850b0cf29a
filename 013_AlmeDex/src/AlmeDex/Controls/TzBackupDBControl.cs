using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace AlmeDex
{
    /// <summary>
    /// Sicherung der Obbenix-Datenbanken durch den Server: gewählte SQL-Server mit ihrem Sicherungsordner und
    /// gewählte Datenbanken gehen als dbSettings an CMD_SYSTEM_DB_BACKUP_BATCH; der Server meldet jede Datenbank
    /// (Tabelle "DB") und zuletzt das Ergebnis (Tabelle "Result").
    /// </summary>
    public class TzBackupDBControl : TzSqlServerDBControl
    {
        #region Felder
        public TzButton btn_Backup;
        private bool isBackingUp;
        #endregion

        #region Aufbau
        protected override void InitControl()
        {
            base.InitControl();

            TzColumn column = new TzColumn("backupPath", "Backup Path") { CaptionID = 284313, Width = 400 };
            gridServers.Columns.Add(column);

            TzGridButton browseBtn = new TzGridButton() { Text = "..." };
            browseBtn.Click += new EventHandler(gtb_Path_Click);
            column = new TzColumn("btnPath", string.Empty) { Width = 20, EditControl = browseBtn, AllowResize = false };
            gridServers.Columns.Add(column);

            column = new TzColumn("state", "State") { CaptionID = 284314, Width = 300, AllowEdit = false };
            gridDatabases.Columns.Add(column);

            btn_Backup = new TzButton();
            btn_Backup.Text = TzLocalization.GetEnumText(TzLocTextEnum.BackupDB);
            btn_Backup.Dock = DockStyle.Bottom;
            btn_Backup.Height = 28;
            btn_Backup.Click += new EventHandler(btn_Backup_Click);
            Controls.Add(btn_Backup);
        }

        protected override bool FillDBRow(TzRow row, DradeRen db, bool autoCheck = true)
        {
            base.FillDBRow(row, db, autoCheck);
            if (db.Error == TzCommandError.None && !string.IsNullOrEmpty(db.Message))
            {
                row["state"].ForeColor = Color.Blue;
                row["state"].Value = db.Message;
            }
            else if (db.Error != TzCommandError.None && db.Error != TzCommandError.Connection && db.Error != TzCommandError.NotChecked)
            {
                row["state"].ForeColor = Color.Red;
                row["state"].Value = db.Message;
            }
            return true;
        }
        #endregion

        #region Sicherung
        private void btn_Backup_Click(object sender, EventArgs e)
        {
            Backup();
        }

        /// <summary>
        /// Schickt die gewählten Datenbanken zur Sicherung an den Server.
        /// </summary>
        public void Backup()
        {
            if (_dbManager == null || _settings == null || isBackingUp)
                return;

            foreach (TzRow row in gridServers.Rows)
            {
                ObbenixSQLServer server = row.Tag as ObbenixSQLServer;
                server.BackupPath = row["backupPath"].StringTrimValue;
            }
            // Sicherungsdatei je Datenbank (Ordner des Servers, Datumsordner, PathID.backup), wie die Wiederherstellung sie sucht;
            // ohne Ordner nimmt der SQL-Server sein Standardverzeichnis
            foreach (DradeRen db in _settings.Databases)
            {
                ObbenixSQLServer server = _settings.GetServer(db.Instance);
                db.BackupPath = server != null && !string.IsNullOrEmpty(server.BackupPath) ? _settings.GetBackupPath(db) : string.Empty;
            }

            using (TzQuery query = new TzQuery(TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH))
            {
                DataTable dtSettings = query.DS.Tables.Add("Settings");
                dtSettings.Columns.Add("dbSettings", typeof(string));
                dtSettings.Rows.Add(_settings.ToXML(TzSettingsKey.withChecked, TzSettingsKey.withBackupPath, TzSettingsKey.withBackups));

                isBackingUp = true;
                btn_Backup.Enabled = false;
                _dbManager.QueryWithCallback(this, query, BackupCallback);
            }
        }

        private void BackupCallback(TzQuery query)
        {
            isBackingUp = false;
            if (IsDisposed || gridDatabases.IsDisposed)
                return;
            btn_Backup.Enabled = true;

            if (query.Result != TzCommandError.None)
            {
                string caption, message, description;
                query.GetErrorMessage(out caption, out message, out description);
                MessageBox.Show(this, message, TzLocalization.GetEnumText(TzLocTextEnum.BackupDB), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DataTable result = query.DS.Tables["Result"];
            if (result != null && result.Rows.Count > 0 && !result.Rows[0].IsNull("dbSettings"))
            {
                TzDBSettings done = TzDBSettings.SettingsFromXML((string)result.Rows[0]["dbSettings"]);
                foreach (DradeRen db in done.Databases)
                {
                    TzRow row;
                    if (dictGridDatabases.TryGetValue(db.ID, out row))
                        ShowState(row, db.Error == TzCommandError.None, db.Error == TzCommandError.None ? db.BackupPath : db.Message);
                }
            }
        }

        /// <summary>Fortschritt des Servers: eine Zeile je Datenbank (begonnen oder fertig).</summary>
        protected override void _dbManager_SystemQueryProcessed(TzQuery query)
        {
            base._dbManager_SystemQueryProcessed(query);
            if (query.Cmd != TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH || query.DS == null || !query.DS.Tables.Contains("DB"))
                return;
            foreach (DataRow r in query.DS.Tables["DB"].Rows)
            {
                TzRow row;
                if (!dictGridDatabases.TryGetValue((string)r["dbID"], out row))
                    continue;
                bool finished = (bool)r["state"];
                if (!finished)
                    ShowState(row, true, TzLocalization.GetEnumText(TzLocTextEnum.PROCESSING));
                else
                    ShowState(row, query.Result == TzCommandError.None, query.Result == TzCommandError.None ? (string)r["path"] : (string)r["msg"]);
            }
        }

        private void ShowState(TzRow row, bool ok, string text)
        {
            gridDatabases.BeginUpdate();
            row["state"].ForeColor = ok ? Color.Blue : Color.Red;
            row["state"].Value = text;
            gridDatabases.EndUpdate();
        }

        private void gtb_Path_Click(object sender, EventArgs e)
        {
            TzRow row = gridServers.SelectedRow;
            if (row == null)
                return;
            ObbenixSQLServer server = row.Tag as ObbenixSQLServer;
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = true;
                string current = row["backupPath"].StringTrimValue;
                if (!string.IsNullOrEmpty(current) && Directory.Exists(current))
                    dlg.SelectedPath = current;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                gridServers.BeginUpdate();
                row["backupPath"].Value = dlg.SelectedPath;
                gridServers.EndUpdate();
                OnBackupPathChanged(server, dlg.SelectedPath);
            }
        }
        #endregion
    }
}
