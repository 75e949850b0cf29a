/*
 * Shows a modal dialog where the user picks a target file for a database backup. It asks the query
 * manager to make the backup, then moves the returned file to the chosen path, zipping or
 * unzipping it when the path's extension disagrees with the compression flag sent with the
 * request. The path text box, the stored TzTypesSettings.BackupPath and the ZIP check box are kept
 * in step. CheckPath normalises the path and enables the Backup button, and CheckExtention either
 * renames the extension from the check box or flips the check box to match the extension. lockPath
 * silences both change handlers while the code itself writes the text or the check box.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using System.Drawing;
using IxtaVik;
using System.IO;

namespace TelbeNix
{
    public class TzFormDBBackup : TzForm
    {
        private PelriDor.TzButton btn_Backup;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_ChoicePath;
        private PelriDor.TzTextBox tb_BackupPath;
        private PelriDor.TzCheckBox chb_ZIP;
        private PelriDor.TzCheckBox chb_BackupDocs;
        private IQueryManager manager;
        private TzGroupBox gb_BackupPath;

        /// <summary>
        /// Entry point: builds the dialog, hands it the connection settings and shows it modally.
        /// When db is null, no instance or database columns go into either query. The using block
        /// disposes the form once ShowDialog returns.
        /// </summary>
        public static void Backup(IWin32Window owner, IQueryManager manager, DradeRen db)
        {
            using (TzFormDBBackup form = new TzFormDBBackup(manager))
            {
                form.Settings = db;
                form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// While locked, tb_BackupPath_TextChanged and chb_ZIP_CheckedChanged return at once, so
        /// writes made by the code itself don't start CheckPath or an extension rename.
        /// </summary>
        private TzEventLocker lockPath = new TzEventLocker(true);
        public DradeRen Settings = null;
        /// <summary>
        /// Set in InitForm from the designed MinimumSize; ResizeForm derives both size limits from
        /// it.
        /// </summary>
        System.Drawing.Size minSize = new System.Drawing.Size(0, 0);

        public string BackupPath
        {
            get { return this.tb_BackupPath.Text; }
            // Each write is also saved to TzTypesSettings.BackupPath, which OnShowed reads the
            // next time the dialog opens.
            set 
            {
                this.tb_BackupPath.Text = value;
                TzTypesSettings.BackupPath = value;
            }
        }

        public bool WithCompression 
        {
            get
            {
                // True only when the extension, without its dot, is zip in any case: db.ZIP gives
                // true, while db.backup or a name with no extension gives false.
                return 0 == StringComparer.OrdinalIgnoreCase.Compare(this.GetExtention(), "zip");
            }
        }

        protected TzFormDBBackup() { }

        public TzFormDBBackup(IQueryManager manager)
        {
            this.manager = manager;
        }

        protected override void InitForm()
        {
            base.InitForm();
            this.InitializeComponent();
            // The documents option starts hidden, unchecked and disabled; CheckPath hides and
            // unchecks it again on every run.
            this.chb_BackupDocs.Visible = this.chb_BackupDocs.Checked = this.chb_BackupDocs.Enabled = false;
            this.minSize = this.MinimumSize;
            // False drops 24 pixels of height, the row the hidden documents check box occupies.
            this.ResizeForm(false);
        }

        protected override void DoneForm()
        {
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 185000;
            this.btn_Backup.TextID = 185001;
            this.btn_Cancel.TextID = 520001;
            this.btn_ChoicePath.TextID = 185002;
            this.gb_BackupPath.TextID = 187001;
        }

        protected override void OnShowed(EventArgs e)
        {
            base.OnShowed(e);

            // Locked so that loading the stored path and syncing the check box don't re-enter
            // CheckPath or rename the file through the change handlers.
            this.lockPath.Lock();
            this.BackupPath = TzTypesSettings.BackupPath;
            this.chb_ZIP.Checked = this.WithCompression;
            this.lockPath.Unlock();
            // One full check: fills an empty path with the default, rewrites it as folder plus
            // name and enables Backup only when the folder passes TzUtils.CheckDirectory.
            this.CheckPath(false, false);

            // Focus goes to Backup when the path is usable, otherwise to the text box.
            if (this.btn_Backup.Enabled)
            {
                this.btn_Backup.Focus();
            }
            else
            {
                this.tb_BackupPath.Focus();
            }

            // When Settings is set, a one-row Settings table carries the instance and database
            // that the information request is about.
            using (TzQuery query = new TzQuery(TzCommand.GetDBInformation))
            {
                if (this.Settings != null)
                {
                    var settings = query.DS.Tables.Add("Settings");
                    settings.Columns.Add("instance", typeof(string));
                    settings.Columns.Add("database", typeof(string));
                    var settingsRow = settings.NewRow();
                    settingsRow["instance"] = this.Settings.Instance;
                    settingsRow["database"] = this.Settings.Database;
                    settings.Rows.Add(settingsRow);
                }

                // If the form is no longer visible when the reply arrives, the reply is dropped
                // without showing any message.
                manager.QueryWithCallback(this, query, (readQuery) =>
                {
                    if (!this.Visible)
                        return;

                    if (readQuery.Result != TzCommandError.OK)
                    {
                        readQuery.ShowMessage(this);
                    }
                    else
                    {
                        var withDocs = (bool)readQuery.DS.Tables["Settings"].Rows[0]["withDocs"];
                        this.chb_BackupDocs.Checked = this.chb_BackupDocs.Enabled = false;
                        // Re-running CheckPath re-applies the height for the still-disabled
                        // documents option.
                        CheckPath(false, false);
                    }
                });
            }
        }

        /// <summary>
        /// Normalises the path and refreshes the Backup button and the height. With fromPath true,
        /// as while typing, the text is only read. With false, an empty path becomes
        /// TzTypesSettings.DefaultBackupPath and the text is rewritten as Path.Combine(dir, file).
        /// E.g. with default D:\bk\db.backup and typed x.zip, dir stays D:\bk and the text becomes
        /// D:\bk\x.zip.
        /// </summary>
        private void CheckPath(bool fromPath, bool autoCreateDir)
        {
            string defaultBackupPath = TzTypesSettings.DefaultBackupPath;
            var file = Path.GetFileName(defaultBackupPath);
            var dir = Path.GetDirectoryName(defaultBackupPath);

            if (!fromPath && string.IsNullOrEmpty(this.BackupPath))
                this.BackupPath = defaultBackupPath;

            // The literal [BACKUP], in any case, stands for TzTypesSettings.ObbenixBackupPath.
            if (0 == StringComparer.OrdinalIgnoreCase.Compare(this.BackupPath, "[BACKUP]"))
                this.BackupPath = TzTypesSettings.ObbenixBackupPath;

            defaultBackupPath = this.BackupPath;

            // Path parsing throws on invalid characters; the catch keeps the file name taken from
            // the default path.
            try
            {
                file = Path.GetFileName(defaultBackupPath);
            }
            catch { }

            try
            {
                // An empty folder part, as for a bare file name, also keeps the default's folder.
                var newDir = Path.GetDirectoryName(defaultBackupPath);
                if (!string.IsNullOrEmpty(newDir))
                    dir = newDir;
            }
            catch { }
            
            // Creation errors are swallowed; only in debug mode is the message shown.
            if (autoCreateDir && !Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch(Exception ex)
                {
                    if (TzTypesSettings.isDebugMode)
                        MessageBox.Show(ex.Message);
                }
            }

            // Locked so rewriting the text here doesn't re-enter CheckPath through TextChanged.
            this.lockPath.Lock();
            defaultBackupPath = Path.Combine(dir, file);
            if (!fromPath)
            {
                // Writing only on a difference avoids resetting the text and re-saving the setting
                // for nothing.
                if (this.BackupPath != defaultBackupPath)
                    this.BackupPath = defaultBackupPath;
                // Syncs the ZIP check box to the new extension without renaming the file.
                this.CheckExtention(false);
            }
            this.lockPath.Unlock();
            this.btn_Backup.Enabled = TzUtils.CheckDirectory(dir);

            // The height is chosen from whether the documents option was enabled before it is
            // hidden and unchecked here.
            var withDocsPrior = this.chb_BackupDocs.Enabled;
            this.chb_BackupDocs.Visible = false;
            this.chb_BackupDocs.Checked = false;
            this.ResizeForm(withDocsPrior);
        }

        /// <summary>
        /// Opens a save dialog seeded with the normalised path. On OK it stores the chosen file,
        /// syncs the ZIP box to its extension and returns true. On cancel it returns false and
        /// leaves the path unchanged. The backup loop also calls it to pick another location after
        /// a failed move.
        /// </summary>
        private bool ChoicePath()
        {
            CheckPath(false, false);
            var file = Path.GetFileName(BackupPath);
            var dir = Path.GetDirectoryName(BackupPath);
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = TzLocalization.GetEnumText(TzLocTextEnum.BackupDB, false);
                dlg.FileName = file;
                dlg.DefaultExt = this.GetExtention();
                dlg.Filter = TzLocalization.CreateToolTipText(185004,
                    @"All backups (*.backup;*.zip)|*.backup;*zip|Backups (*.backup)|*.backup|Compressed backups (*.zip)|*.zip");
                dlg.InitialDirectory = dir;
                // The target is a file still to be created, so it need not exist.
                dlg.CheckFileExists = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    BackupPath = dlg.FileName;
                    this.CheckExtention(false);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the extension without its leading dot, e.g. zip for C:\b\db.zip, or an empty
        /// string when the name has none.
        /// </summary>
        private string GetExtention()
        {
            string ext = Path.GetExtension(BackupPath);
            if (!string.IsNullOrEmpty(ext) && ext.StartsWith("."))
            {
                return ext.Substring(1);
            }
            return ext;
        }

        /// <summary>
        /// With changeExt true, the folder and base name are kept and the extension comes from the
        /// check box: C:\b\db.backup with ZIP checked becomes C:\b\db.zip. With false, it goes the
        /// other way and flips the check box under lock to match the current extension.
        /// </summary>
        private void CheckExtention(bool changeExt)
        {
            if (changeExt)
            {
                var file = Path.GetFileNameWithoutExtension(this.BackupPath);
                var dir = Path.GetDirectoryName(this.BackupPath);
                var ext = chb_ZIP.Checked ? "zip" : "backup";
                this.BackupPath = Path.Combine(dir, file + "." + ext);
            }
            else
            {
                if (chb_ZIP.Checked != WithCompression)
                {
                    this.lockPath.Lock();
                    chb_ZIP.Checked = !chb_ZIP.Checked;
                    this.lockPath.Unlock();
                }
            }
        }

        /// <summary>
        /// True keeps the captured height; false is 24 pixels less. E.g. from the designed 520x176,
        /// false sets both minimum and maximum height to 152, so only the width can change, up to
        /// 1600.
        /// </summary>
        private void ResizeForm(bool withDocs)
        {
            var height = withDocs ? this.minSize.Height : this.minSize.Height - 24;
            this.MaximumSize = new System.Drawing.Size(1600, height);
            this.MinimumSize = new System.Drawing.Size(this.minSize.Width, height);
        }

        #region Form Events

        private void btn_ChoicePath_Click(object sender, EventArgs e)
        {
            this.ChoicePath();
        }

        /// <summary>
        /// Sends BackupDB with a one-row Settings table of options; when connection settings were
        /// given, the same row also carries instance, login, password, database and SSPI. The
        /// result is handled through manager.ProcessQuery.
        /// </summary>
        private void btn_Backup_Click(object sender, EventArgs e)
        {
            using (TzQuery query = new TzQuery(this, this, TzCommand.BackupDB))
            {
                // The compression asked of the server; after the move it is compared with the
                // target's extension to decide on conversion.
                var zip = this.chb_ZIP.Checked;

                query.UseMemory = false;
                var settings = query.DS.Tables.Add("Settings");
                settings.Columns.Add("withCompression", typeof(bool));
                settings.Columns.Add("withDocs", typeof(bool));
                var settingsRow = settings.NewRow();
                settingsRow["withCompression"] = zip;
                settingsRow["withDocs"] = false;
                settings.Rows.Add(settingsRow);
                
                if (this.Settings != null)
                {
                    settings.Columns.Add("instance", typeof(string));
                    settings.Columns.Add("login", typeof(string));
                    settings.Columns.Add("password", typeof(string));
                    settings.Columns.Add("database", typeof(string));
                    settings.Columns.Add("sspi", typeof(bool));
                    settingsRow["instance"] = this.Settings.Instance;
                    settingsRow["login"] = this.Settings.Login;
                    settingsRow["password"] = this.Settings.Password;
                    settingsRow["database"] = this.Settings.Database;
                    settingsRow["sspi"] = this.Settings.SSPI;
                }

                try
                {
                    // Disabled during the request; the finally block re-runs CheckPath, which
                    // enables it again while the folder still passes the check.
                    this.btn_Backup.Enabled = false;
                    using (TzQuery readQuery = manager.ProcessQuery(query))
                    {
                        // None keeps the dialog open despite the button's DialogResult of OK; OK
                        // is set only after the file is saved.
                        this.DialogResult = DialogResult.None;
                        switch (readQuery.Result)
                        {
                            case TzCommandError.OK:
                                var attach = readQuery.Attachments["backup"];
                                bool backupResult = false;

                                // Repeats the move until it succeeds. On failure the user either
                                // stops, which leaves backupResult false, or picks a new path with
                                // ChoicePath, and the loop tries that path.
                                while (!backupResult)
                                {
                                    try
                                    {
                                        TzUtils.MoveFile(attach.filePath, this.BackupPath);
                                        
                                        // On a mismatch the moved file goes to a temporary name
                                        // and is zipped or unzipped back to the target. BackupPath
                                        // takes the path TzUtils returns. E.g. a plain backup
                                        // requested with target db.zip goes through ZipFile.
                                        if (zip != this.WithCompression)
                                        {
                                            var tmpFile = TzTypesSettings.GetTempFileName(false);
                                            TzUtils.MoveFile(this.BackupPath, tmpFile);
                                            if (this.WithCompression)
                                            {
                                                this.BackupPath = TzUtils.ZipFile(tmpFile, this.BackupPath);
                                            }
                                            else
                                            {
                                                this.BackupPath = TzUtils.UnZipFile(tmpFile, this.BackupPath, false);
                                            }
                                            TzUtils.DeleteFile(tmpFile, false);
                                        }
                                        
                                        backupResult = true;
                                    }

                                    catch (Exception ex)
                                    {
                                        if (MessageBox.Show(this, TzLocalization.CreateText(264023, "System message: \"{0}\"{x}Do you want to save backup to another location ?", ex.Message),
                                            TzLocalization.CreateText(264011, "Backup Database"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                                            break;
                                        else if (!this.ChoicePath())
                                            break;
                                    }
                                }

                                if (backupResult)
                                {
                                    MessageBox.Show(this, TzLocalization.GetEnumText(TzLocTextEnum.BackupDBComplete, false), 
                                        TzLocalization.GetEnumText(TzLocTextEnum.BackupDB, false), 
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();
                                }

                                break;

                            // DirectDialog errors are shown from the returned dataset; the other
                            // non-OK results show the query's own message.
                            case TzCommandError.DirectDialog:
                                TzUtils.ShowErrorMessage(this, TzLocTextEnum.BackupDB, readQuery.DS);
                                break;

                            default:
                                readQuery.ShowMessage(this);
                                break;
                        }
                    }
                }
                finally
                {
                    // fromPath true refreshes the button and height without rewriting the path
                    // text.
                    CheckPath(true, false);
                }
            }
        }

        private void tb_BackupPath_TextChanged(object sender, EventArgs e)
        {
            // Writes made by the code under lockPath are ignored; typed text only refreshes the
            // button and height, and Leave normalises the text.
            if (this.lockPath.Locked)
                return;
            this.CheckPath(true, false);
        }

        private void chb_BackupDocs_CheckedChanged(object sender, EventArgs e)
        {
            // Forces compression on; when the value changes and lockPath is free,
            // chb_ZIP_CheckedChanged renames the path to .zip.
            if (this.chb_BackupDocs.Checked)
            {
                this.chb_ZIP.Checked = true;
            }
        }

        private void tb_BackupPath_Leave(object sender, EventArgs e)
        {
            this.CheckPath(false, false);
        }

        private void chb_ZIP_CheckedChanged(object sender, EventArgs e)
        {
            // Only toggles that are not made under lockPath rename the extension, so
            // CheckExtention(false) flipping the box doesn't rename the file back.
            if (lockPath.Locked)
                return;
            this.CheckExtention(true);
        }
        #endregion

        private void InitializeComponent()
        {
            this.tb_BackupPath = new TzTextBox();
            this.btn_ChoicePath = new TzButton();
            this.btn_Backup = new TzButton();
            this.btn_Cancel = new TzButton();
            this.chb_ZIP = new TzCheckBox();
            this.chb_BackupDocs = new TzCheckBox();
            this.gb_BackupPath = new TzGroupBox();

            this.gb_BackupPath.SuspendLayout();
            this.SuspendLayout();

            // 
            // tb_BackupPath
            // 
            this.tb_BackupPath.AllowPaste = true;
            this.tb_BackupPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BackupPath.Location = new System.Drawing.Point(6, 19);
            this.tb_BackupPath.Name = "tb_BackupPath";
            this.tb_BackupPath.Size = new System.Drawing.Size(438, 20);
            this.tb_BackupPath.TabIndex = 0;
            this.tb_BackupPath.TextChanged += new System.EventHandler(this.tb_BackupPath_TextChanged);
            this.tb_BackupPath.Leave += new System.EventHandler(this.tb_BackupPath_Leave);

            //
            // btn_ChoicePath
            //
            this.btn_ChoicePath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(450, 18);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(40, 24);
            this.btn_ChoicePath.TabIndex = 1;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // btn_Backup
            // 
            this.btn_Backup.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Backup.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Backup.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Backup.Location = new System.Drawing.Point(302, 112);
            this.btn_Backup.Name = "btn_Backup";
            this.btn_Backup.Size = new System.Drawing.Size(96, 24);
            this.btn_Backup.TabIndex = 3;
            this.btn_Backup.Text = "Backup";
            this.btn_Backup.TextID = 0;
            this.btn_Backup.TooltipText = "";
            this.btn_Backup.UseVisualStyleBackColor = false;
            this.btn_Backup.Click += new System.EventHandler(this.btn_Backup_Click);

            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(404, 112);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(96, 24);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;

            //
            // chb_ZIP
            //
            this.chb_ZIP.AutoSize = true;
            this.chb_ZIP.Location = new System.Drawing.Point(10, 62);
            this.chb_ZIP.Name = "chb_ZIP";
            this.chb_ZIP.Size = new System.Drawing.Size(123, 17);
            this.chb_ZIP.TabIndex = 1;
            this.chb_ZIP.TabStop = false;
            this.chb_ZIP.Text = "Compressed backup";
            this.chb_ZIP.TextID = 0;
            this.chb_ZIP.UseVisualStyleBackColor = true;
            this.chb_ZIP.CheckedChanged += new System.EventHandler(this.chb_ZIP_CheckedChanged);

            //
            // chb_BackupDocs
            //
            this.chb_BackupDocs.AutoSize = true;
            this.chb_BackupDocs.Location = new System.Drawing.Point(10, 86);
            this.chb_BackupDocs.Name = "chb_BackupDocs";
            this.chb_BackupDocs.Size = new System.Drawing.Size(151, 17);
            this.chb_BackupDocs.TabIndex = 2;
            this.chb_BackupDocs.TabStop = false;
            this.chb_BackupDocs.Text = "Backup clients documents";
            this.chb_BackupDocs.TextID = 0;
            this.chb_BackupDocs.UseVisualStyleBackColor = true;
            this.chb_BackupDocs.CheckedChanged += new System.EventHandler(this.chb_BackupDocs_CheckedChanged);

            //
            // gb_BackupPath
            //
            this.gb_BackupPath.Controls.Add(this.tb_BackupPath);
            this.gb_BackupPath.Controls.Add(this.btn_ChoicePath);
            this.gb_BackupPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_BackupPath.Location = new System.Drawing.Point(4, 4);
            this.gb_BackupPath.Name = "gb_BackupPath";
            this.gb_BackupPath.Size = new System.Drawing.Size(496, 53);
            this.gb_BackupPath.TabIndex = 0;
            this.gb_BackupPath.TabStop = false;
            this.gb_BackupPath.Text = "Backup path";

            // 
            // TzFormDBBackup
            // 
            this.AcceptButton = this.btn_Backup;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(504, 142);
            this.Controls.Add(this.gb_BackupPath);
            this.Controls.Add(this.chb_BackupDocs);
            this.Controls.Add(this.chb_ZIP);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Backup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 176);
            this.Name = "TzFormDBBackup";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Backup";
            this.gb_BackupPath.ResumeLayout(false);
            this.gb_BackupPath.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
