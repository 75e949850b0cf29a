/*
 * A dialog that restores the connected SQL Server database from a chosen .backup file, replacing
 * its current contents. InitForm builds the controls, fills the path box from the server settings
 * and enables Restore only while that path names an existing file. The browse button and the text
 * box keep that check current. Restore asks for confirmation, reads the database's two file
 * entries from sysfiles, then runs one batch that clears other sessions and restores over the
 * database in place. The outcome is left in the public err and ErrorMessage fields for the caller
 * to read after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace JalraRex
{
    using System.Data;
    using System.Data.SqlClient;
    using PelriDor;
    using IxtaVik;

    public class TzFormRestorePreviousDB : TzForm
    {
        private TzButton btn_Restore;
        private TzButton btn_Cancel;
        private TzButton btn_ChoicePath;
        private TzTextBox tb_BackupName;
        /// <summary>
        /// Outcome read by the caller. Cancel sets it to Exception, and a failed lookup or restore
        /// sets ErrorValue or Exception.
        /// </summary>
        public TzCommandError err;
        private TzNetClient TZ_CI;
        private TzLabel lb_Message;
        private TzLocalizationString locMessage;
        /// <summary>
        /// Holds the exception messages from the last failed step, joined with newlines.
        /// </summary>
        public string ErrorMessage = String.Empty;

        public TzFormRestorePreviousDB(TzNetClient TZ_CI)
        {
            this.TZ_CI = TZ_CI;
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            // The message label's text comes through this object's LocalizeString event rather
            // than through the label's own TextID, which Localization sets to 0.
            locMessage = new TzLocalizationString(186007, "Database version is higher then Server version.{x}You can restore previous version from backup.");
            locMessage.LocalizeString += new TzLocalizeStringEventHandler(locMessage_LocalizeString);
            tb_BackupName.Text = TzServer.Settings.Current.BackupDBPath;
            // Runs once here because setting Text above may not have enabled the button yet.
            CheckPath();
        }
        private void locMessage_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            lb_Message.Text = args.ToolTipText;
        }

        protected override void DoneForm()
        {
            if (locMessage != null)
            {
                // Unhooks the handler before disposing so the event cannot write to the label
                // afterwards.
                locMessage.LocalizeString -= new TzLocalizeStringEventHandler(locMessage_LocalizeString);
                locMessage.Dispose();
                locMessage = null;
            }
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = 186006;
            btn_Restore.TextID = 186001;
            btn_Cancel.TextID = 520001;
            lb_Message.TextID = 0;
        }

        private void CheckPath()
        {
            string backupname = tb_BackupName.Text;
            // Restore stays disabled for an empty path or a missing file, so the handler never
            // starts without a file on disk.
            btn_Restore.Enabled = File.Exists(backupname);
        }

        private void btn_ChoicePath_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog _dlg = new OpenFileDialog())
            {
                _dlg.FileName = TzServer.Settings.Current.BackupDBPath;
                _dlg.Title = TzLocalization.CreateText(264011, "Backup Database");
                _dlg.FileName = TzServer.Settings.Current.BackupDBPath;
                _dlg.DefaultExt = "backup";
                _dlg.Filter = "Backups (*.backup)|*.backup";
                _dlg.InitialDirectory = TzTypesSettings.ServerBackupDatabaseDirectory("");
                _dlg.CheckFileExists = true;
                if (_dlg.ShowDialog() == DialogResult.OK)
                {
                    // Changing the text fires TextChanged, which re-runs CheckPath.
                    tb_BackupName.Text = _dlg.FileName;
                }
            }

        }

        private void btn_Restore_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(TzLocalization.CreateToolTipText(186004,
                                "All current data will be lost!{x}" +
                                "It is stronly recommended backup database before.{x}" +
                                "Are you sure that you want to restore Database ?"), 
                                TzLocalization.CreateText(186005, "Database Restore"), 
                                MessageBoxButtons.OKCancel, 
                                MessageBoxIcon.Exclamation, 
                                MessageBoxDefaultButton.Button1) != DialogResult.OK)
                return;
            try
            {
                // Both buttons stay disabled during the restore. DoEvents lets them repaint before
                // the blocking SQL calls, and the finally block turns them back on.
                btn_Restore.Enabled = btn_Cancel.Enabled = false;
                Application.DoEvents();
                DataTable dt = new DataTable();
                try
                {
                    // Grants read on the backup file to the account from GetEveryoneAccount,
                    // because RESTORE opens the file under the server's own account, not this
                    // process's.
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(TzUtils.GetEveryoneAccount(), FileSystemRights.Read, AccessControlType.Allow);
                    TzUtils.AddFileSecurity(tb_BackupName.Text,accessRule );

                    string sqlquery1 = @"SELECT name, filename FROM sysfiles";
                    using (SqlCommand cmd = new SqlCommand(sqlquery1, TZ_CI.DBInfo.SQLConnection, TZ_CI.DBInfo.SQLTransaction))
                    {
                        // A timeout of 0 means ADO.NET waits without limit.
                        cmd.CommandTimeout = 0;
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        da.Fill(dt);
                    }

                    // The restore below moves exactly two logical files, so any other file count
                    // stops it with ErrorValue.
                    if (dt == null || dt.Rows.Count != 2)
                        err = TzCommandError.ErrorValue;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Exception innerExc = ex.InnerException;
                    // Adds inner messages until one equals the text built so far. For example,
                    // outer "A" with inner "A" gives "A", while outer "A" with inner "B" gives
                    // "A", newline, "B".
                    while (innerExc != null)
                    {
                        if (ErrorMessage != innerExc.Message)
                        {
                            ErrorMessage += Environment.NewLine + innerExc.Message;
                            innerExc = innerExc.InnerException;
                        }
                        else
                            break;
                    }
                    err = TzCommandError.Exception;
                }
                if (err == TzCommandError.None)
                {
                    string sBackup = tb_BackupName.Text;
                    // Row 0's name and filename go into the first MOVE clause and row 1's into the
                    // second, so each logical file is restored to the path it has now.
                    string sDBLog = ((string)dt.Rows[0]["name"]).Trim();
                    string sDB = ((string)dt.Rows[1]["name"]).Trim();
                    string sFileLog = ((string)dt.Rows[0]["filename"]).Trim();
                    string sFile = ((string)dt.Rows[1]["filename"]).Trim();
                    string sDatabase = TZ_CI.DBInfo.SQLConnection.Database;
                    // Switches to master, sets the database to restricted users while rolling back
                    // open work, kills every other session still on it, restores with REPLACE and
                    // the two MOVEs, then switches back. The name goes in brackets with "]"
                    // doubled, so a]b becomes [a]]b]. Quoted values double "'", so O'Brien becomes
                    // O''Brien.
                    string sqlCommand = String.Format(@"USE MASTER; ALTER DATABASE {0} SET RESTRICTED_USER WITH 
ROLLBACK IMMEDIATE;DECLARE @spid int; while exists(select * from sysprocesses where db_name(dbid) = '{6}' and spid <> @@spid) 
begin select @spid = min(spid) from sysprocesses where db_name(dbid) = '{6}' and spid <> @@spid; exec('kill '+@spid) end; 
RESTORE DATABASE {0} FROM DISK = '{1}' WITH REPLACE, MOVE '{2}' TO '{3}', MOVE '{4}' TO '{5}';USE {0}",
                        "[" + sDatabase.Replace("]", "]]") + "]",
                        sBackup.Replace("'", "''"),
                        sDBLog.Replace("'", "''"),
                        sFileLog.Replace("'", "''"),
                        sDB.Replace("'", "''"),
                        sFile.Replace("'", "''"),
                        sDatabase.Replace("'", "''"));
                    try
                    {
                        using (SqlCommand cmd = new SqlCommand(sqlCommand, TZ_CI.DBInfo.SQLConnection, TZ_CI.DBInfo.SQLTransaction))
                        {
                            cmd.CommandTimeout = 0;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = ex.Message;
                        Exception innerExc = ex.InnerException;
                        while (innerExc != null)
                        {
                            if (ErrorMessage != innerExc.Message)
                            {
                                ErrorMessage += Environment.NewLine + innerExc.Message;
                                innerExc = innerExc.InnerException;
                            }
                            else
                                break;
                        }
                        err = TzCommandError.Exception;
                    }
                }
            }
            finally
            {
                // Runs even when the restore throws. Because btn_Restore has DialogResult.OK, the
                // form still closes after this handler and the caller must check err.
                btn_Restore.Enabled = btn_Cancel.Enabled = true;
            }

        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormRestorePreviousDB));
            this.btn_Restore = new TzButton();
            this.btn_ChoicePath = new TzButton();
            this.tb_BackupName = new TzTextBox();
            this.btn_Cancel = new TzButton();
            this.lb_Message = new TzLabel();
            this.SuspendLayout();
            // 
            // btn_Restore
            // 
            this.btn_Restore.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Restore.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Restore.Enabled = false;
            this.btn_Restore.Location = new System.Drawing.Point(85, 94);
            this.btn_Restore.Name = "btn_Restore";
            this.btn_Restore.Size = new System.Drawing.Size(104, 24);
            this.btn_Restore.TabIndex = 7;
            this.btn_Restore.Text = "Restore";
            this.btn_Restore.TextID = 0;
            this.btn_Restore.TooltipText = "";
            this.btn_Restore.UseVisualStyleBackColor = false;
            this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
            // 
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(422, 49);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(40, 24);
            this.btn_ChoicePath.TabIndex = 5;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // tb_BackupName
            // 
            this.tb_BackupName.AllowPaste = true;
            this.tb_BackupName.Location = new System.Drawing.Point(12, 52);
            this.tb_BackupName.Name = "tb_BackupName";
            this.tb_BackupName.Size = new System.Drawing.Size(404, 20);
            this.tb_BackupName.TabIndex = 4;
            this.tb_BackupName.TextChanged += new System.EventHandler(this.tb_BackupName_TextChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(275, 94);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(104, 24);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lb_Message
            // 
            this.lb_Message.AutoEllipsis = true;
            this.lb_Message.Location = new System.Drawing.Point(12, 9);
            this.lb_Message.Name = "lb_Message";
            this.lb_Message.Size = new System.Drawing.Size(450, 40);
            this.lb_Message.TabIndex = 9;
            this.lb_Message.Text = "Database version is higher then Server version. You can restore previous version " +
    "from backup.";
            this.lb_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_Message.TextID = 0;
            this.lb_Message.TooltipText = "";
            // 
            // TzFormRestorePreviousDB
            // 
            this.AcceptButton = this.btn_Restore;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(474, 136);
            this.Controls.Add(this.lb_Message);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Restore);
            this.Controls.Add(this.tb_BackupName);
            this.Controls.Add(this.btn_ChoicePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(480, 160);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 160);
            this.Name = "TzFormRestorePreviousDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Restore Previous Database ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Marks cancellation as an error so the caller treats it like a failed restore.
            this.err = TzCommandError.Exception;
        }

        private void tb_BackupName_TextChanged(object sender, EventArgs e)
        {
            CheckPath();
        }


    }
}
