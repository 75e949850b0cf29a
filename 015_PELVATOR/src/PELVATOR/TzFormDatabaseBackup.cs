/*
 * Lets the user choose where a database backup is saved, then asks the server for a backup and
 * moves the returned file there. The file name lives in TzClient.UserConfig.BackupFileName and the
 * folder in TzClient.Instance.LocalConfig.BackupPath. The name text box, the save dialog and
 * CheckPath keep both settings and the read-only path box in step. The backup button reads its
 * destination only from that path box. InitForm must build the controls before any of this state
 * is touched.
 */
using System;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using System.IO;

namespace PelvaTor
{
    public class TzFormDatabaseBackup : TzForm
    {
        #region [Components]

        private TzButton btn_Backup;
        private TzButton btn_Cancel;
        private TzButton btn_ChoicePath;
        private TzTextBox tb_BackupName;
        /// <summary>
        /// Read-only box showing the full destination path; btn_Backup_Click takes its target from
        /// this box's Text and from nowhere else.
        /// </summary>
        private TzTextBox tb_BackupNote;

        #endregion

        #region [Constructor]

        public TzFormDatabaseBackup()
        {
        }

        #endregion

        #region [Overrides]

        protected override void InitForm()
        {
            base.InitForm();
            // Controls are null until this runs, so it must come before any access to them.
            InitializeComponent();

            // This assignment raises TextChanged whenever the text changes, which trims the name
            // and stores it back into the config.
            tb_BackupName.Text = TzClient.UserConfig.BackupFileName;

            // Called directly as well, because no TextChanged fires when the stored name is empty
            // and the box stays unchanged.
            CheckPath();
        }

        protected override void DoneForm()
        {
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 185000;	// Database Backup

            btn_Backup.TextID = 185001;		// Database Backup

            btn_Cancel.TextID = 520001;

            btn_ChoicePath.TextID = 185002;	
        }

        #endregion


        private void CheckPath()
        {
            // Example: folder "D:\Bak" and name "db1" give "D:\Bak\db1.backup"; an empty name
            // gives "D:\Bak\.backup".
            String path = Path.Combine(TzClient.Instance.LocalConfig.BackupPath,TzClient.UserConfig.BackupFileName+".backup");
            tb_BackupNote.Text = path;
        }

        /// <summary>
        /// Returns true only when the user confirms the dialog; only then are both config values
        /// and the boxes updated, and the retry loop in btn_Backup_Click relies on this.
        /// </summary>
        private Boolean ChoicePath()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = TzLocalization.CreateText(264011, "Backup Database");
                saveFileDialog.FileName = tb_BackupNote.Text;
                saveFileDialog.DefaultExt = "backup";
                saveFileDialog.Filter = "Backups (*.backup)|*.backup";
                saveFileDialog.InitialDirectory = TzClient.Instance.LocalConfig.BackupPath;
                // Off so the user can type a name for a file that does not exist yet.
                saveFileDialog.CheckFileExists = false;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Splits the chosen file, e.g. "E:\x\nightly.backup" gives the folder "E:\x"
                    // and the name "nightly".
                    TzClient.Instance.LocalConfig.BackupPath = Path.GetDirectoryName(saveFileDialog.FileName);
                    TzClient.UserConfig.BackupFileName = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);

                    tb_BackupName.Text = TzClient.UserConfig.BackupFileName;
                    
                    // Needed when the name is the same as before, since no TextChanged then
                    // rebuilds the path.
                    CheckPath();

                    return true;
                }
            }

            return false;
        }

        private void btn_ChoicePath_Click(object sender, EventArgs dontcare)
        {
            // The result is ignored; a cancelled dialog leaves the settings and boxes unchanged.
            ChoicePath();
        }

        private void btn_Backup_Click(object sender, EventArgs dontcare)
        {
            using (TzQuery query = new TzQuery(this, this, TzCommand.Database_Backup))
            {
                query.Empty = true;
                query.UseMemory = false;

                using (TzQuery response = TzClient.Manager.ProcessQuery(query))
                {
                    if (response.Result == TzCommandError.OK)
                    {
                        TzQueryAttachment attachment = response.Attachments["backup"];

                        bool moved = false;
                        // Retries the move until it succeeds or the user gives up; each pass
                        // rereads the path box because ChoicePath may have changed it.
                        while (!moved)
                        {
                            // Write Backup File
                            String destFilename = tb_BackupNote.Text;
                            try
                            {
                                TzUtils.MoveFile(attachment.filePath, destFilename);
                                moved = true;
                            }
                            catch (Exception ex)
                            {
                                DialogResult r = MessageBox.Show(this, TzLocalization.CreateText(264023, "System message: \"{0}\"{x}Do you want to save backup to another location ?", ex.Message), TzLocalization.CreateText(264011, "Backup Database"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                                // Cancel leaves the loop with moved still false, so no success
                                // message is shown and the form stays open.
                                if (r != DialogResult.OK)
                                    break ;

                                // Cancelling the save dialog also ends the retries.
                                if (!ChoicePath())
                                    break;
                            }
                        }

                        if (moved)
                        {
                            MessageBox.Show(this, TzLocalization.CreateText(264012, "Backup database completed successfull"), TzLocalization.CreateText(264011, "Backup Database"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else
                    {
                        // A failed query keeps the form open and shows no message here.
                        DialogResult = DialogResult.None;
                    }
                }
            }
        }

        private void tb_BackupName_TextChanged(object sender, EventArgs dontcare)
        {
            // Only the stored value is trimmed; the box keeps what the user typed.
            TzClient.UserConfig.BackupFileName = tb_BackupName.Text.Trim();
            CheckPath();
        }



        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tb_BackupName = new PelriDor.TzTextBox();
            this.btn_ChoicePath = new PelriDor.TzButton();
            this.tb_BackupNote = new PelriDor.TzTextBox();
            this.btn_Backup = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.SuspendLayout();
            // 
            // tb_BackupName
            // 
            this.tb_BackupName.AllowPaste = true;
            this.tb_BackupName.Location = new System.Drawing.Point(8, 8);
            this.tb_BackupName.Name = "tb_BackupName";
            this.tb_BackupName.Size = new System.Drawing.Size(328, 20);
            this.tb_BackupName.TabIndex = 0;
            this.tb_BackupName.TextChanged += new System.EventHandler(this.tb_BackupName_TextChanged);
            // 
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(344, 8);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(40, 24);
            this.btn_ChoicePath.TabIndex = 1;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // tb_BackupNote
            // 
            this.tb_BackupNote.AllowPaste = true;
            this.tb_BackupNote.Location = new System.Drawing.Point(8, 40);
            this.tb_BackupNote.Multiline = true;
            this.tb_BackupNote.Name = "tb_BackupNote";
            this.tb_BackupNote.ReadOnly = true;
            this.tb_BackupNote.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.tb_BackupNote.Size = new System.Drawing.Size(376, 80);
            this.tb_BackupNote.TabIndex = 2;
            this.tb_BackupNote.TabStop = false;
            this.tb_BackupNote.WordWrap = false;
            // 
            // btn_Backup
            // 
            this.btn_Backup.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Backup.Location = new System.Drawing.Point(40, 136);
            this.btn_Backup.Name = "btn_Backup";
            this.btn_Backup.Size = new System.Drawing.Size(152, 24);
            this.btn_Backup.TabIndex = 3;
            this.btn_Backup.Text = "Database Backup";
            this.btn_Backup.TextID = 0;
            this.btn_Backup.TooltipText = "";
            this.btn_Backup.UseVisualStyleBackColor = false;
            this.btn_Backup.Click += new System.EventHandler(this.btn_Backup_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(256, 136);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(96, 24);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormDatabaseBackup
            // 
            this.AcceptButton = this.btn_Backup;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(394, 176);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Backup);
            this.Controls.Add(this.tb_BackupNote);
            this.Controls.Add(this.tb_BackupName);
            this.Controls.Add(this.btn_ChoicePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormDatabaseBackup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Backup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
