/*
 * Drives the server-administration pages of the main form: registering databases in the grid,
 * starting and stopping the server, BizBus registration, archive and log folders, the connection
 * QR code, instance switching from the tree view, the system password and the SSL certificate
 * options. Most server work follows one pattern: build a TzQuery, often with a one-row DataTable
 * of parameters, send it through the agent, check Result against TzCommandError.None, then read
 * tables or attachments back or call ShowMessage. dictInfoRows maps a database ID to its grid row
 * and is shared by NewDB, RefreshDB and gbtn_Click, which picks between the first two. Instance
 * switching is split across the Before-select handler and an Application.Idle handler that hand
 * off state through treeViewPanel.Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading.Tasks;

using Newtonsoft.Json;
using ZXing;
using ZXing.QrCode;

using ObbenixHelp;

using IxtaVik;
using IxtaVik.Interfaces;
using PelriDor;
using TelbeNix;
using AlmeDex.Controls;

namespace AlmeDex
{
    public partial class TzFormMain : TzForm
    {
        /// <summary>
        /// Called from gbtn_Click when the agent has created a database whose ID is not yet in
        /// dbSettings. If the ID already has a grid row, it only warns and changes nothing;
        /// otherwise it adds the row, registers the database in settings and calls Apply.
        /// </summary>
        private void NewDB(DradeRen db)
        {
            if (dictInfoRows.ContainsKey(db.ID))
            {
                MessageBox.Show(this, string.Format("Database {0} allready registered", db), "Register DB", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                // Per-database query data, stored on db.Tag below so later size and state queries
                // for this row have somewhere to keep their results.
                ShrinkDBQueryData data = new ShrinkDBQueryData();
                // BeginUpdate is paired with EndUpdate in finally, so the grid resumes drawing
                // even if a cell access throws while the row is being built.
                this.gridDB.BeginUpdate();
                try
                {
                    TzRow row = this.gridDB.NewRow();
                    row.Tag = db;
                    // A new row shows a read-only marker in the num column instead of a number.
                    row["num"].Value = " * ";
                    row["num"].Editable = false;
                    row["database"].Value = db.Database;
                    row["instance"].Value = db.Instance;
                    row["instance"].Editable = false;
                    // The grid stores the opposite of IsInactive; active is the one cell this
                    // method explicitly makes editable.
                    row["active"].Value = !db.IsInactive;
                    row["active"].Editable = true;
                    row["state"].Editable = false;
                    row["dbSize"].Editable = false;
                    this.gridDB.Rows.Add(row);
                    db.Tag = data;
                    // Keying the row by ID here is what lets the duplicate checks in NewDB and
                    // RefreshDB find it later.
                    this.dictInfoRows.Add(db.ID, row);
                }
                finally
                {
                    this.gridDB.EndUpdate();
                }
                this.agent.settings.dbSettings.AddDB(db, true);
                // The selection and migration prompt only run when Apply reports success.
                if (this.Apply())
                {
                    // If the form is hidden, the method stops after applying, without selecting
                    // the row or asking about migration.
                    if (!this.Visible)
                    {
                        return;
                    }
                    this.SelectDBRow(db.ID);
                    // Reads back the entry registered under this ID in dbSettings; the
                    // client-count check below uses that object, not the argument.
                    db = this.agent.settings.dbSettings.GetDB(db.ID);
                    // Migration is offered only when the new database has no clients and at least
                    // one other database exists. The count includes the new one, so for the very
                    // first database Count is 1 and no prompt appears.
                    if (((db.CountClients == 0) && (this.agent.settings.dbSettings.Databases.Count > 1)) && (MessageBox.Show(this, "Do you want to migrate clients into a new database", "Import clients", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK))
                    {
                        this.Migrate(null, db);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the selected grid row after an existing database was re-created through
        /// gbtn_Click; db holds the new values and currDB is the entry in dbSettings.
        /// </summary>
        private void RefreshDB(DradeRen db, DradeRen currDB)
        {
            // IDs are compared case-insensitively. When the ID changed and the new ID already has
            // a row, the method warns and returns before touching the grid or the settings.
            if (!TzIxtaVikHelper.EqualNoCase(db.ID, currDB.ID, false))
            {
                if (this.dictInfoRows.ContainsKey(db.ID))
                {
                    MessageBox.Show(this, string.Format("Database {0} allready registered", db), "DB Properties", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                // The old key is dropped here so that the row can be stored again under the new ID
                // below.
                this.dictInfoRows.Remove(currDB.ID);
            }
            this.gridDB.BeginUpdate();
            try
            {
                // The row to update is the grid's current selection, which is the row gbtn_Click
                // read db from; nothing is updated when no row is selected.
                TzRow selectedRow = this.gridDB.SelectedRow;
                if (selectedRow != null)
                {
                    selectedRow.Tag = db;
                    this.dictInfoRows[db.ID] = selectedRow;
                    selectedRow["num"].Value = "*";
                    selectedRow["database"].Value = db.Database;
                    selectedRow["instance"].Value = db.Instance;
                    selectedRow["database"].ForeColor = Color.Black;
                    // User count, client count, size and state are cleared to null and the colors
                    // reset, so figures for the previous database are not shown until they are
                    // queried again.
                    selectedRow["countUsers"].Value = null;
                    selectedRow["countClients"].Value = null;
                    selectedRow["dbSize"].Value = null;
                    selectedRow["state"].ForeColor = Color.Black;
                    selectedRow["state"].Value = null;
                    selectedRow["active"].Value = !db.IsInactive;
                }
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
            string message;
            // When CheckDB reports an error, the method returns after the grid row was already
            // changed, without importing into currDB or applying.
            if (this.agent.CheckDB(db, out message) != TzCommandError.None)
            {
                return;
            }
            // currDB, the object kept in dbSettings, is updated from db via Import, and Apply then
            // pushes the settings.
            currDB.Import(db);
            Apply();
        }

        /// <summary>
        /// These async void handlers await the agent so the UI thread stays free during the server
        /// call; the first argument of each call is false in all three.
        /// </summary>
        private async void btn_State_Click(object sender, EventArgs e)
        {
            await agent.GetServerState(false);
        }

        private async void btn_Start_Click(object sender, EventArgs e)
        {
            // The second argument of SetServerState selects start (true) or stop (false).
            await agent.SetServerState(false, true);
        }

        private async void btn_Stop_Click(object sender, EventArgs e)
        {
            await agent.SetServerState(false, false);
        }

        private async void ll_UpdateObbenix_Clicked(object sender, EventArgs e)
        {
            await agent.CheckForUpdates(this, true);
        }

        /// <summary>
        /// Remembers the selected database before reloading the server settings and reselects it
        /// afterwards by ID rather than by row object.
        /// </summary>
        private void RefreshDatabases()
        {
            DradeRen db = (this.gridDB.SelectedRow == null) ? null : (this.gridDB.SelectedRow.Tag as DradeRen);
            this.agent.GetServerSettings(null, false);
            if (db != null)
            {
                this.SelectDBRow(db.ID);
            }
        }

        /// <summary>
        /// Serializes the settings into the bbSettings column of a one-row Settings table, sends it
        /// asynchronously with NoEvents and, on success, deserializes the server's returned
        /// settings into the registration control's view model. Returns null on success or the
        /// error name on failure.
        /// </summary>
        private async Task<string> BizBusRegister(IWin32Window owner, IBizBusRegisterSettings settings)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.BizBusRegister))
            {
                DataTable settingsTable = sendQuery.DS.Tables.Add("Settings");
                settingsTable.Columns.Add("bbSettings", typeof(string));

                DataRow row = settingsTable.NewRow();
                row["bbSettings"] = new ObbenixObjectSerializer().Serialize(settings);

                settingsTable.Rows.Add(row);

                // The form can be closed or hidden while this await is pending, which is why it is
                // checked before anything is shown.
                using (TzQuery recQuery = await this.agent.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    TzCommandError commandError = recQuery.Result;
                    string err = (commandError == TzCommandError.None) ?  null : recQuery.Result.ToString();
                    // When the form is gone or hidden, null is returned, which is the same value
                    // as success.
                    if (this.IsDisposed || !this.Visible)
                    { 
                        return null;
                    }
                    if (commandError == TzCommandError.None)
                    {
                        settingsTable = recQuery.DS.Tables["Settings"];

                        // Reads the first row of the returned Settings table, so the reply is
                        // expected to carry at least one row.
                        control_BizBusRegistration.ViewModel.Settings = new ObbenixObjectSerializer().Deserialize((string)settingsTable.Rows[0]["bbSettings"],
                            typeof(BizBusSettings)) as BizBusSettings;
                    }
                    else
                    {
                        // The error message box is shown over the owner passed in by the caller,
                        // not necessarily this form.
                        recQuery.ShowMessage(owner);
                    }
                    return err;
                }
            }
        }

        /// <summary>
        /// Returns true only when the server reports no error and the form is still open and
        /// visible; on a server error the message is shown over this form.
        /// </summary>
        private async Task<bool> BizBusUnregister()
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.BizBusUnregister))
            {
                using (TzQuery recQuery = await this.agent.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    bool ok = recQuery.Result == TzCommandError.None;
                    if (this.IsDisposed || !this.Visible)
                    {
                        return false;
                    }
                    if (!ok)
                    {
                        recQuery.ShowMessage(this);
                        return false;
                    }
                    return ok;
                }
            }
        }

        /// <summary>
        /// Sends the archive path to the server synchronously. Null or empty becomes an empty
        /// string, and other input is trimmed. If the result matches the stored path
        /// case-insensitively, it returns true without sending; for example, "  D:\Arch " against a
        /// stored "d:\arch" sends nothing.
        /// </summary>
        private bool SetArchivePath(string archivePath)
        {
            archivePath = string.IsNullOrEmpty(archivePath) ? string.Empty : archivePath.Trim();
            if (TzIxtaVikHelper.EqualNoCase(archivePath, this.agent.settings.archivePath, false))
            {
                return true;
            }
            using (TzQuery sendQuery = new TzQuery(TzCommand.SetArchivePath))
            {
                DataTable settingsTable = sendQuery.DS.Tables.Add("Settings");
                settingsTable.Columns.Add("archivePath", typeof(string));
                // Rows.Add with one value fills the table's only column, archivePath.
                settingsTable.Rows.Add(archivePath);
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery, false))
                {
                    if (recQuery.Result != TzCommandError.None)
                    {
                        recQuery.ShowMessage(this);
                        return false;
                    }
                    // The locally stored path changes only after the server accepts it.
                    this.agent.settings.archivePath = archivePath;
                    return true;
                }
            }
        }

        /// <summary>
        /// Shows a 150×150 QR code holding JSON with the external URL, or hides the picture when
        /// the URL box is empty.
        /// </summary>
        private void RefreshConnectionQrCode()
        {
            if (string.IsNullOrEmpty(this.tb_ExternalUrl.Text))
            {
                this.pbConnectionQrCode.Visible = false;
                return;
            }
            QrCodeEncodingOptions options = new QrCodeEncodingOptions
            {
                DisableECI = true,
                CharacterSet = "UTF-8",
                Width = 150,
                Height = 150
            };
            // A fresh Guid is created on each call, so the encoded content differs every time the
            // code is refreshed, even for the same URL.
            string content = JsonConvert.SerializeObject(new ObbenixConnectionSettings
            {
                Server = this.tb_ExternalUrl.Text,
                ID = Guid.NewGuid()
            });
            BarcodeWriter writer = new BarcodeWriter();
            writer.Options = options;
            writer.Format = BarcodeFormat.QR_CODE;
            // A new Bitmap is built from the writer's output and assigned to the picture box.
            Bitmap image = new Bitmap(writer.Write(content));
            this.pbConnectionQrCode.Image = image;
            this.pbConnectionQrCode.Visible = true;
        }

        /// <summary>
        /// Removing an instance deletes the agent's stored SLP entry for that instance's
        /// serverAddress.
        /// </summary>
        private void instances_management_OnRemoveInstance(ObbenixInstance instance)
        {
            this.agent.AgentSettings.DeleteSLP(instance.serverAddress);
        }

        private void instances_management_OnSetInstance(ObbenixInstance instance)
        {
            // Switching only happens when the chosen instance is not already the current server
            // instance.
            if (!instance.NameIs(this.agent.ServerInstance))
            {
                this.SetInstance(instance.Name);
            }
        }

        /// <summary>
        /// When the current instance is stopped, picks another one to use. Among the other entries
        /// that are instances and running, it prefers the one named lastServerInstance, otherwise
        /// the last one in list order. For example, with A, B and C running and last set to B, B is
        /// chosen; with last set to a stopped D, C is chosen. If none qualify, nothing changes.
        /// </summary>
        private void instances_management_OnStopInstance(ObbenixInstance instance)
        {
            if (instance.NameIs(this.agent.ServerInstance))
            {
                ObbenixInstance firstInstance = null;
                ObbenixInstance lastInstance = null;
                foreach (ObbenixInstance ins in this.agent.obbenixInstances)
                {
                    // ins != instance compares references, so only the stopped object itself is
                    // excluded.
                    if ((ins != instance) && ins.IsInstance &&  ins.IsRunning) 
                    {
                        if (ins.NameIs(this.agent.lastServerInstance))
                        {
                            firstInstance = ins;
                        }
                        lastInstance = ins;
                    }
                }
                instance = (firstInstance != null) ? firstInstance : lastInstance;
                if (instance != null)
                {
                    this.agent.UseInstanceSettings(instance);
                }
            }
        }

        /// <summary>
        /// Runs before the tree selection changes. Leaving an XML backup or restore node first
        /// saves that wizard's settings. If the target node belongs to a different instance, it may
        /// save pending changes, cancels the selection and defers the instance switch to the idle
        /// handler. Otherwise it flags unsaved settings on the Apply button.
        /// </summary>
        private void treeViewPanel_BeforeSelectedChanged(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode selestedNode = this.treeViewPanel.SelectedNode;

            if (selestedNode != null)
            {
                if (selestedNode.Name == "xml_Backup" || selestedNode.Name == "xml_Restore")
                {
                    // The node's Tag is expected to be an EmptyTag whose obj is the wizard
                    // control.
                    TzXMLWizardControl control = (selestedNode.Tag as EmptyTag).obj as TzXMLWizardControl;
                    control.Settings.Save(false, null);
                }
            }

            selestedNode = e.Node;

            // Pending changes are checked before the instance lookup, while the settings still
            // belong to the current instance.
            bool isChanged = IsExistChanges();

            // GetInstanceByNode takes the node by ref; the node name stored below comes from
            // e.Node, not from this variable.
            ObbenixInstance instance = GetInstanceByNode(ref selestedNode);

            if (instance != null && !instance.NameIs(this.agent.ServerInstance))
            {
                if (isChanged)
                {
                    TreeNode oldNode = this.treeViewPanel.SelectedNode;
                    ObbenixInstance oldInstance = GetInstanceByNode(ref oldNode);
                    // Answering No switches instances without saving the old instance's changes.
                    if (MessageBox.Show(this, TzLocalization.CreateToolTipText(284275, "Server settings has been changed. Do you want to save changes?"), 
                        TzLocalization.CreateText(284275, "Save server settings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SaveServerSettings(oldInstance);
                    }
                }

                // The target node name and instance name are handed to the idle handler through
                // the tree's Tag.
                this.treeViewPanel.Tag = new Tuple<string, string>(e.Node.Name, instance.Name);
                // The selection is cancelled here so that the instance switch runs after this
                // event handler has returned.
                e.Cancel = true;
                // This is a one-shot subscription: the handler removes itself first thing.
                Application.Idle += treeViewPanel_BeforeSelectedChanged_Application_Idle;
            }
            else
            {
                // When the controls are unlocked and settings have changed, the Apply button gets
                // an error marker and the settings are flagged as not applied.
                if (this.lockControls.Unlocked && isChanged)
                {
                    this.applyInfoProvider.SetError(this.btn_Apply, TzLocalization.CreateText(284293, "Server settings changed"));
                    this.IsSettingApplied = false;
                }
            }
        }

        /// <summary>
        /// Performs the deferred instance switch. It unsubscribes first so it runs once per
        /// request, and clears the Tag before switching so a stale request is not replayed.
        /// </summary>
        private void treeViewPanel_BeforeSelectedChanged_Application_Idle(object sender, EventArgs e)
        {
            Application.Idle -= treeViewPanel_BeforeSelectedChanged_Application_Idle;

            if (this.treeViewPanel.Tag != null)
            {
                Tuple<string, string> oldNodeInfo = this.treeViewPanel.Tag as Tuple<string, string>;
                this.treeViewPanel.Tag = null;
                string instance = oldNodeInfo.Item2;
                if (SetInstance(instance))
                {
                    // Reselects the requested node by name, and only if SetInstance succeeded;
                    // this raises BeforeSelectedChanged again, this time for the instance that
                    // should now be current.
                    this.treeViewPanel.SelectedNode = FindNode(oldNodeInfo.Item1);
                }
            }
        }

        private void treeViewPanel_AfterSelectedChanged(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            // The database page reloads the server's database list each time it is selected; help
            // is updated for every node.
            if (e.Node.Name == "obbenix_database")
            {
                RefreshDatabases();
            }
            HelpProcessing();
        }

        private void tsi_Server_Click(object sender, EventArgs e)
        {
            // The certificate is shown only for an SSL connection and when an agent exists.
            if (this.agent != null && this.agent.IsSSL)
            {
                CertificateManager.ShowCertificate(this.agent.ServerCertThumbprint);
            }
        }

        private void btn_Connect_Click(object sender, EventArgs e)
        {
            this.agent.LoginServer(false, null);
        }

        private void btn_Disconnect_Click(object sender, EventArgs e)
        {
            this.agent.LogoutServer(false);
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {
            this.Apply();
        }

        /// <summary>
        /// Closes the form only if the settings were applied. A modal form closes when DialogResult
        /// becomes OK, and None keeps it open. A non-modal form is closed whether or not Apply
        /// succeeded.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            bool applied = this.Apply();
            this.DialogResult = applied ? DialogResult.OK : DialogResult.None;
            if (!this.Modal)
            {
                this.Close();
            }
        }

        /// <summary>
        /// In modal use, setting DialogResult to Cancel is what closes the dialog; a non-modal form
        /// is closed explicitly.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            if (!this.Modal)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Sends the SQL text as typed and shows the ResultTable of the reply.
        /// </summary>
        private void btn_ExecuteQuery_Click(object sender, EventArgs e)
        {
            // The grid is cleared first, so a failed query leaves it empty rather than showing the
            // previous result.
            this.dataGrid.DataSource = null;
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.ExecuteSqlQuery))
            {
                DataTable settingsTable = sendQuery.DS.Tables.Add("Settings");
                settingsTable.Columns.Add("sqlQuery", typeof(string));
                DataRow row = settingsTable.NewRow();
                row["sqlQuery"] = this.rtb_SqlQuery.Text;
                settingsTable.Rows.Add(row);
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                {
                    if ((recQuery.Result == TzCommandError.None) && recQuery.DS.Tables.Contains("ResultTable"))
                    {
                        // The table is copied because the reply's DataSet belongs to recQuery,
                        // which is disposed when this using block ends.
                        DataTable dtResult = recQuery.DS.Tables["ResultTable"].Copy();
                        this.dataGrid.DataSource = dtResult;
                    }
                }
            }
        }

        private void btn_ChangeSysPassword_Click(object sender, EventArgs e)
        {
            this.ChangeSysPassword();
        }

        /// <summary>
        /// Sends the current, new and repeated system password, trimmed, together with the license
        /// install code; the server checks them. On success, the returned passkey replaces the
        /// agent's, the SLP entry is rewritten and saved, and the panel closes.
        /// </summary>
        private void btn_SysOK_Click(object sender, EventArgs e)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.UpdateSysPassword))
            {
                DataTable settingsTable = sendQuery.DS.Tables.Add("SystemLogin");
                settingsTable.Columns.Add("password", typeof(string));
                settingsTable.Columns.Add("newPassword", typeof(string));
                settingsTable.Columns.Add("verifyPassword", typeof(string));
                settingsTable.Columns.Add("installCode", typeof(string));

                DataRow row = settingsTable.NewRow();
                row["password"] = this.tb_SysPassword.Text.Trim();
                row["newPassword"] = this.tb_NewSysPassword.Text.Trim();
                row["verifyPassword"] = this.tb_VerifyNewSysPassword.Text.Trim();
                row["installCode"] = TzLicenseManager.LicenseInstance.NativeInstallCode;

                settingsTable.Rows.Add(row);

                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery, false))
                {
                    if (recQuery.Result == TzCommandError.None)
                    {
                        settingsTable = recQuery.DS.Tables["Info"];
                        string passkey = (string)settingsTable.Rows[0]["passkey"];
                        this.agent.PassKey = passkey;
                        agent.AgentSettings.AddSLP(agent.ServerAddress, agent.LoginName, agent.PassKey, agent.CertThumbprint, true, agent.UseSSL, true, true);
                        this.agent.AgentSettings.Save(false, null);
                        this.btn_ChangeSysPassword.Focus();
                        this.panelSysPassword.Visible = false;
                    }
                    else
                    {
                        // For the two password errors, focus moves to the box at fault before the
                        // message is shown over the panel.
                        switch (recQuery.Result)
                        {
                            case TzCommandError.SysPasswordNotValid:
                                this.tb_SysPassword.Focus();
                                break;

                            case TzCommandError.NewSysPasswordNotValid:
                                this.tb_NewSysPassword.Focus();
                                break;
                        }
                        recQuery.ShowMessage(this.panelSysPassword);
                    }
                }
            }
        }

        private void btn_SysCancel_Click(object sender, EventArgs e)
        {
            // Focus leaves the panel before it is hidden; no query is sent.
            this.btn_ChangeSysPassword.Focus();
            this.panelSysPassword.Visible = false;
        }

        private void dataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Setting ThrowException to false stops the grid from raising its default data-error
            // exception for cells it cannot display.
            e.ThrowException = false;
        }

        private void ll_XMLBackup_Clicked(object sender, EventArgs e)
        {
            // Backup and restore open the same wizard window with the same registry key and differ
            // only in the wizard type; the form is disposed after the modal dialog closes.
            using (TzXMLWizardForm form = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, this.agent, "Software\\Obbenix Software\\Obbenix\\AlmeDex"))
            {
                form.ShowDialog(this);
            }
        }

        private void ll_XMLRestore_Clicked(object sender, EventArgs e)
        {
            using (TzXMLWizardForm form = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Restore, this.agent, "Software\\Obbenix Software\\Obbenix\\AlmeDex"))
            {
                form.ShowDialog(this);
            }
        }
        
        private void ll_SetSetupFile_Clicked(object sender, EventArgs e)
        {
            this.agent.SelectSetupFile();
        }

        private void ll_ViewErrorLog_Clicked(object sender, EventArgs e)
        {
            // Fetches the server error log as the "log" attachment, copies it to a local temporary
            // log file and opens that file with its associated program.
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.GetErrorLog))
            {
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                {
                    if ((recQuery.Result == TzCommandError.None) && (recQuery.Attachments.Count > 0))
                    {
                        TzQueryAttachment attachment = recQuery.Attachments["log"];
                        string file = TzTypesSettings.GetTempLogPath("FenvaVikErrors.log");
                        // The old copy is deleted first because File.Copy without overwrite throws
                        // if the target file exists.
                        TzUtils.DeleteFile(file);
                        File.Copy(attachment.filePath, file);
                        Process.Start(file);
                    }
                }
            }
        }

        private void ll_ClearErrorLog_Clicked(object sender, EventArgs e)
        {
            // Only an explicit OK proceeds; the reply to the clear command is disposed without
            // being inspected.
            if (MessageBox.Show(this, TzLocalization.CreateToolTipText(284212, "Do you really want to clear Obbenix Server Error log?"), 
                TzLocalization.CreateText(284212, "Clear Log"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.ClearErrorLog))
            {
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                {
                }
            }
        }

        private void ll_ViewCommandLog_Clicked(object sender, EventArgs e)
        {
            // Same flow as the error log view, but for the command log and with a different local
            // file name.
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.GetCommandLog))
            {
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                {
                    if ((recQuery.Result == TzCommandError.None) && (recQuery.Attachments.Count > 0))
                    {
                        TzQueryAttachment attachment = recQuery.Attachments["log"];
                        string file = TzTypesSettings.GetTempLogPath("FenvaVik.log");
                        TzUtils.DeleteFile(file);
                        File.Copy(attachment.filePath, file);
                        Process.Start(file);
                    }
                }
            }
        }

        private void ll_ClearCommandLog_Clicked(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, TzLocalization.CreateToolTipText(284216, "Do you really want to clear Obbenix Server Command log?"), 
                TzLocalization.CreateText(284216, "Clear Log"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.ClearCommandLog))
            {
                using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                {
                }
            }
        }

        private void ll_ViewLocalLogFolder_Clicked(object sender, EventArgs e)
        {
            // The local log directory is the default. Only a logged-in local server is asked for
            // its own log folder, and a failed reply keeps the default.
            string logFolder = TzTypesSettings.LogDirectory2;

            if ((this.agent != null) && this.agent.IsLogined && this.agent.settings.IsLocalServer)
            {
                using (TzQuery sendQuery = new TzQuery(this, TzCommand.GetLogDirectory))
                {
                    using (TzQuery recQuery = this.agent.ProcessQuery(sendQuery))
                    {
                        if (recQuery.Result == TzCommandError.None)
                        {
                            logFolder = recQuery.DS.Tables["Info"].Rows[0]["logDir"].ToString();
                        }
                    }
                }
            }

            // Starting a folder path opens it in the shell's file browser.
            Process.Start(logFolder);
        }

        private void ll_SetArchivePath_Clicked(object sender, EventArgs e)
        {
            // Choosing the archive folder is offered only for a logged-in local server.
            if ((this.agent != null) && this.agent.IsLogined && this.agent.settings.IsLocalServer)
            {
                string path = this.agent.settings.archivePath;
                using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
                {
                    folderDlg.ShowNewFolderButton = true;
                    folderDlg.Description = TzLocalization.CreateText(284244, "Choose path");
                    // The dialog starts in the current archive folder if it exists, otherwise in
                    // the default archive path.
                    if (Directory.Exists(path))
                    {
                        folderDlg.SelectedPath = path;
                    }
                    else
                    {
                        folderDlg.SelectedPath = TzTypesSettings.ArchivePath;
                    }

                    if (folderDlg.ShowDialog() == DialogResult.OK)
                    {
                        path = folderDlg.SelectedPath;

                        // The text box changes only if the server accepted the new path.
                        if (this.SetArchivePath(path))
                        {
                            this.tb_ArchivePath.Text = path;
                            this.agent.settings.archivePath = path;
                        }
                    }
                }
            }
        }

        private void ll_ViewArchive_Clicked(object sender, EventArgs e)
        {
            // The archive folder is opened only for a logged-in local server.
            if ((this.agent != null) && this.agent.IsLogined && this.agent.settings.IsLocalServer)
            {
                Process.Start(this.agent.settings.archivePath);
            }
        }

        private void chb_AllowMelroVikServices_CheckedChanged(object sender, EventArgs e)
        {
            // Sending system info depends on allowing the services; unchecking the services also
            // clears it, so it cannot stay checked while disabled.
            this.chb_SendSystemInfo.Enabled = this.chb_AllowMelroVikServices.Checked;
            if (!this.chb_SendSystemInfo.Enabled)
            {
                this.chb_SendSystemInfo.Checked = false;
            }
        }

        private void chb_UseSSLServer_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked below raises this event again; the lock makes that nested call
            // return at once.
            if (this.lockSSL.Locked)
            {
                return;
            }
            try
            {
                this.lockSSL.Lock();

                this.SetCertificate(this.chb_UseSSLServer.Checked);
                // Afterwards the checkbox shows whether a certificate thumbprint is actually
                // stored, so a failed or cancelled selection leaves it unchecked.
                this.chb_UseSSLServer.Checked = !string.IsNullOrEmpty(this.agent.settings.certThumbprint);
            }
            finally
            {
                this.lockSSL.Unlock();
            }
        }

        private void chb_OnlySSL_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void lbl_ViewCertificate_Clicked(object sender, EventArgs e)
        {
            // Resolves the stored server certificate thumbprint through a server certificate
            // manager for the agent's instance.
            ICertificateManager manager = new ServerCertificateManager(this, this.agent, this.agent.Instance);
            CertificateManager.ShowCertificate(manager.GetCertificate(this.agent.settings.certThumbprint));
        }

        private void lbl_ChangeCertificate_Clicked(object sender, EventArgs e)
        {
            this.SetCertificate(true);
        }

        private void btn_SysChangeCert_Click(object sender, EventArgs e)
        {
            this.SetSysCertificate(true);
        }

        private void btn_SysViewCert_Click(object sender, EventArgs e)
        {
            TzDataRow currentRow;
            // A temporary user-account row with CertActive set is built only to construct the user
            // certificate manager used to resolve the system certificate thumbprint.
            currentRow = new TzUserAccountDataRow();
            currentRow[TzUserAccountFrnFilter.CertActive].Value = true;
            ICertificateManager manager = new UserCertificateManager(this, this.agent, currentRow);

            CertificateManager.ShowCertificate(manager.GetCertificate(this.agent.settings.sysCertThumbprint));
        }

        /// <summary>
        /// Uses the same lock guard as the server SSL checkbox: the checkbox is resynced to whether
        /// a system thumbprint is stored, and the view and change buttons are enabled only when it
        /// is checked.
        /// </summary>
        private void chb_SysUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockSASSL.Locked)
            {
                return;
            }
            try
            {
                this.lockSASSL.Lock();

                this.SetSysCertificate(this.chb_SAUseSSL.Checked);
                this.chb_SAUseSSL.Checked = !string.IsNullOrEmpty(this.agent.settings.sysCertThumbprint);
                this.btn_CAViewCert.Enabled = this.btn_SAChangeCert.Enabled = this.chb_SAUseSSL.Checked;
            }
            finally
            {
                this.lockSASSL.Unlock();
            }
        }

        private void xmlWizardControl_OnStartAction(TzXMLWizardAction e)
        {
            // Shows the localized action name with a marquee progress bar while a wizard action
            // runs.
            this.toolStripStatusLabel.Text = TzLocalization.GetEnumText(e, false);
            this.toolStripProgressBar.Visible = true;
            this.toolStripProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void xmlWizardControl_OnFinishAction(TzXMLWizardAction e)
        {
            this.toolStripStatusLabel.Text = string.Empty;
            this.toolStripProgressBar.Visible = false;
        }

        /// <summary>
        /// Stopping clears only the status text; the progress bar's visibility is left unchanged.
        /// </summary>
        private void xmlWizardControl_OnStopActions(TzXMLWizardAction e)
        {
            this.toolStripStatusLabel.Text = string.Empty;
        }

        private void tsb_Break_Click(object sender, EventArgs e)
        {
            this.agent.Abort(this, false);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void miAutoStart_Click(object sender, EventArgs e)
        {
            // The auto-start choice is saved as soon as the menu item is clicked.
            this.agent.AgentSettings.AutoStart = this.miAutoStart.Checked;
            this.agent.AgentSettings.Save(false, null);
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            helpProvider.ShowHelp();
        }

        private void miDisconnect_Click(object sender, EventArgs e)
        {
            // The form is closed before the agent starts a new connection.
            this.Close();
            this.agent.NewConnect();
        }

        private void btn_SwitchVersion_Click(object sender, EventArgs e)
        {
            this.agent.SwtichVersion();
        }

        /// <summary>
        /// Creates or re-creates the database of the selected row through the agent, then records
        /// the result in the grid and settings.
        /// </summary>
        private void gbtn_Click(object sender, EventArgs e)
        {
            if (this.gridDB.SelectedRow == null)
            {
                return;
            }

            this.gridDB.ControlLostFocus(true, true);

            // The agent works on a new DradeRen built from the row's object.
            DradeRen db = new DradeRen((DradeRen)this.gridDB.SelectedRow.Tag, false, false);
            // Template clients are included only when no database is registered yet.
            db.IncludeTemplateClients = this.agent.settings.dbSettings.Databases.Count == 0;

            // The ID is taken before CreateDB; the lookup below then chooses NewDB when no entry
            // exists under it, or RefreshDB, which also handles a changed ID.
            string id = db.ID;
            if ((this.agent != null) && this.agent.CreateDB(this, db))
            {
                DradeRen currDB = this.agent.settings.dbSettings.GetDB(id);
                if (currDB == null)
                {
                    this.NewDB(db);
                }
                else
                {
                    this.RefreshDB(db, currDB);
                }
            }
        }

        /// <summary>
        /// Asks the server for the users of the selected database and shows them in a modal dialog
        /// when the reply arrives through the callback.
        /// </summary>
        private void gbtnUsers_Click(object sender, EventArgs e)
        {
            if (this.gridDB.SelectedRow == null)
            {
                return;
            }

            this.gridDB.ControlLostFocus(true, true);

            DradeRen db = new DradeRen((DradeRen)this.gridDB.SelectedRow.Tag, false, false);

            DBUsersQueryData data = new DBUsersQueryData();
            using (TzQuery query = data.ClientSend(db.ID))
            {
                // Options for this call: unregister and withDelay are both turned off.
                TzQueryExecuteOptions options = new TzQueryExecuteOptions();
                options.unregister = false;
                options.withDelay = false;

                this.agent.QueryWithCallback(null, query, delegate(TzQuery q)
                    {
                        try
                        {
                            // If the reply failed or the form or grid was disposed while waiting,
                            // the reply is disposed and nothing is shown.
                            if (q.Result != TzCommandError.None || this.IsDisposed || this.gridDB.IsDisposed)
                            {
                                q.Dispose();
                                return;
                            }

                            data.ClientRead(q);

                            using (TzFormDBUsers frmUsers = new TzFormDBUsers())
                            {
                                frmUsers.Text = db.ID + " Users";
                                frmUsers.FillData(data.users);
                                frmUsers.ShowDialog(this);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions inside the callback are logged under "DBUsersCallback"
                            // rather than passed to the caller.
                            IxtaVik.TzTypesSettings.OnLogException("DBUsersCallback", ex, true);
                        }
                    }, options);
            }
        }

    }
}
