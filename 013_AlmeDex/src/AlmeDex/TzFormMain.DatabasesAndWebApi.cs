/*
 * Event handlers of the main form cover several areas: the databases grid, REST API and web app
 * hosting, database settings export and import, client migration, BizBus integration, the
 * connection QR code and the command list. Database actions act on the selected grid row, whose
 * Tag holds an IxtaVik.DradeRen, and wrap their changes in BeginUpdate/EndUpdate. The lockControls
 * flag separates user edits from programmatic ones. Only when it is unlocked does a change set an
 * error on the Apply button and clear IsSettingApplied. The lockRestSSL flag stops the REST API
 * and HTTPS checkbox handlers from both calling SetRestCertificate for one user action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AlmeDex
{
    public partial class TzFormMain : PelriDor.TzForm
    {
        #region Events
        /// <summary>
        /// Builds a DradeRen from the selected row's database and sends a clients query through the
        /// agent. It then shows the returned client list in a modal dialog, with Migrate passed
        /// along so migration can start from that list.
        /// </summary>
        private void gbtnClients_Click(object sender, EventArgs e)
        {
            if (this.gridDB.SelectedRow == null)
                return;

            this.gridDB.ControlLostFocus(true, true);
            var db = new IxtaVik.DradeRen((IxtaVik.DradeRen)this.gridDB.SelectedRow.Tag, false, false);
            
            var data = new IxtaVik.DBClientsQueryData();
            // The query object is disposed once QueryWithCallback returns; the callback works only
            // with the query instance it is handed.
            using (var q = data.ClientSend(db.ID))
                this.agent.QueryWithCallback(null, q, 
                    (query) =>
                    {
                        try
                        {
                            // The callback can arrive after the form or grid is disposed, so it
                            // disposes the query and stops rather than opening a dialog over a
                            // closed owner; a failed command is handled the same way.
                            if (query.Result != IxtaVik.TzCommandError.None || this.IsDisposed || this.gridDB.IsDisposed)
                            {
                                query.Dispose();
                                return;
                            }

                            data.ClientRead(query);
                            using (var frmClients = new TzFormDBClients())
                            {
                                frmClients.Text = db.ID + " Clients";
                                // The dialog gets the client list read from the reply, and Migrate
                                // as the action it can call back into.
                                frmClients.FillData(data.clients, this.Migrate);
                                frmClients.ShowDialog(this);
                            }
                        }
                        catch (Exception ex) { IxtaVik.TzTypesSettings.OnLogException("DBClientsCallback", ex, true); }
                    }, 
                    new IxtaVik.TzQueryExecuteOptions { unregister = false, withDelay = false });
        }
        /// <summary>
        /// Only the "active" column is handled. IsInactive on the selected row's database becomes
        /// the inverse of the cell's bool, so a cell value of true gives IsInactive false.
        /// </summary>
        private void GridDB_BeforeRowEdited(PelriDor.GridEventArgs args, PelriDor.TzRow row, string columnName)
        {
            if (columnName == "active")
            {
                ((IxtaVik.DradeRen)this.gridDB.SelectedRow.Tag).IsInactive = !row[columnName].BoolValue;
                // A change made while lockControls is locked comes from filling the grid, so only
                // user edits mark the settings as needing Apply.
                if (this.lockControls.Unlocked)
                {
                    this.applyInfoProvider.SetError(this.btn_Apply, IxtaVik.TzLocalization.CreateText(284296, "Database activity changed"));
                    this.IsSettingApplied = false;
                }
            }
        }
        #endregion
        #region Control Panel
        private void tsbtn_Refresh_Click(object sender, EventArgs e) { this.RefreshDatabases(); }
        /// <summary>
        /// Reuses the ShrinkDBQueryData cached in the database's Tag when there is one, otherwise
        /// starts a new one. It blanks the state, user count, client count and size cells so stale
        /// figures are not shown while the shrink runs.
        /// </summary>
        private void gbtnShrinkDB_Click(object sender, EventArgs e)
        {
            var row = this.gridDB.SelectedRow;
            if (row == null)
                return;
            // The finally block makes sure EndUpdate runs even if ShrinkDB throws, so the grid is
            // never left suspended.
            this.gridDB.BeginUpdate();
            this.gridDB.ControlLostFocus(true, true);
            try
            {
                var db = row.Tag as IxtaVik.DradeRen;
                var data = db.Tag != null ? (IxtaVik.ShrinkDBQueryData)db.Tag : new IxtaVik.ShrinkDBQueryData();
                row["state"].Value = null;
                row["countUsers"].Value = null;
                row["countClients"].Value = null;
                row["dbSize"].Value = null;
                this.ShrinkDB(db, data);
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
        }
        /// <summary>
        /// Asks for confirmation; Cancel leaves everything unchanged.
        /// </summary>
        private void gbtnUnregisterDB_Click(object sender, EventArgs e)
        {
            var row = this.gridDB.SelectedRow;
            if (row == null)
                return;
            var db = row.Tag as IxtaVik.DradeRen;
            if (MessageBox.Show(this, IxtaVik.TzLocalization.CreateToolTipText(284295, "Do you really want to unregister Database: '{0}'?", db), IxtaVik.TzLocalization.CreateText(284295, "Unregister Database"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;
            this.gridDB.BeginUpdate();
            this.gridDB.ControlLostFocus(true, true);
            try
            {
                // Only flags the database here; the actual removal from the settings is done by
                // Apply below.
                db.IsRemoveNeeded = true;
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
            this.Apply(); //Force Apply to remove from Databases
        }
        /// <summary>
        /// After confirmation, sends a delete request with fresh query data and locks the row.
        /// </summary>
        private void gbtnDeleteDB_Click(object sender, EventArgs e)
        {
            var row = this.gridDB.SelectedRow;
            if (row == null)
                return;
            var db = row.Tag as IxtaVik.DradeRen;
            if (MessageBox.Show(this, IxtaVik.TzLocalization.CreateToolTipText(260076, "Do you really want to delete Database: '{0}'?", db), IxtaVik.TzLocalization.CreateText(260076, "Delete Database"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;
            this.gridDB.BeginUpdate();
            this.gridDB.ControlLostFocus(true, true);
            try
            {
                this.DeleteDB(db, new IxtaVik.DeleteDBQueryData());
                // Every cell of the row is made read-only, so the user cannot edit a database that
                // is being deleted.
                foreach (PelriDor.TzColumn column in this.gridDB.Columns)
                    row[column].Editable = false;
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
        }
        /// <summary>
        /// Passing true requests a certificate change even when one is already set.
        /// </summary>
        private void btn_RestApiChangeCertificate_Click(object sender, EventArgs e) { this.SetRestCertificate(true); }
        /// <summary>
        /// Looks up the certificate by the thumbprint stored in the agent settings and shows it in
        /// the certificate viewer.
        /// </summary>
        private void btn_RestApiViewCertificate_Click(object sender, EventArgs e)
        {
            IxtaVik.ICertificateManager manager = new IxtaVik.RestServerSertificateManager(this, this.agent, this.agent.Instance);
            var cert = manager.GetCertificate(this.agent.settings.restCertThumbprint);
            IxtaVik.CertificateManager.ShowCertificate(cert);
        }

        /// <summary>
        /// Calls SetRestCertificate under lockRestSSL. If that call changes chb_UseHttps, its
        /// handler sees the lock and returns before prompting a second time.
        /// </summary>
        private void chb_RestApi_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockRestSSL.Unlocked)
            {
                try
                {
                    this.lockRestSSL.Lock();
                    this.SetRestCertificate(this.chb_HostRestApi.Checked);
                }
                finally
                {
                    this.lockRestSSL.Unlock();
                }
            }
            // The web app can only be hosted together with the REST API, so it follows the REST
            // checkbox for both Checked and Enabled. Changing Checked here also raises
            // chb_HostWebApp_CheckedChanged, which clears IsSettingApplied whatever the state of
            // lockControls.
            this.chb_HostWebApp.Checked = this.chb_HostWebApp.Enabled = this.chb_HostRestApi.Checked;
            this.chb_UseHttps.Enabled = this.chb_HostRestApi.Checked;
            // Certificate buttons need both hosting and HTTPS; with HTTPS off there is no
            // certificate to view or change.
            this.btn_RestApiViewCertificate.Enabled = this.btn_RestApiChangeCertificate.Enabled = this.chb_HostRestApi.Checked && this.chb_UseHttps.Checked;
            this.btn_GetToken.Enabled = this.chb_HostRestApi.Checked;
            this.lbl_VisitApiPage.Enabled = this.chb_HostRestApi.Checked;
            this.lbl_VisitWebApp.Enabled = this.chb_HostRestApi.Checked;
            this.panelRestApi.Visible = this.chb_HostRestApi.Checked;
            if (this.lockControls.Unlocked)
            {
                this.applyInfoProvider.SetError(this.btn_Apply, IxtaVik.TzLocalization.CreateText(284297, "Rest API settings changed"));
                this.IsSettingApplied = false;
            }
        }
        /// <summary>
        /// The Swagger page lives under the base web URL returned by GetWebUrl.
        /// </summary>
        private void lbl_VisitApiPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { Process.Start(this.GetWebUrl() + "swagger/ui/index"); }
        private void lbl_VisitWebApp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { Process.Start(this.GetWebUrl()); }
        private void btn_GetToken_Click(object sender, EventArgs e)
        {
            // The token form is given the token endpoint URL built from the same base.
            using (var frm = new TzFormGetToken(this.GetWebUrl() + "/api/v1/Token"))
                frm.ShowDialog();
        }
        /// <summary>
        /// Unlike the other handlers, this one does not check lockControls, so programmatic changes
        /// also mark the settings as not applied.
        /// </summary>
        private void chb_HostWebApp_CheckedChanged(object sender, EventArgs e)
        {
            this.lbl_VisitWebApp.Enabled = this.chb_HostWebApp.Checked;
            this.IsSettingApplied = false;
        }
        /// <summary>
        /// The certificate buttons follow the HTTPS checkbox at once. The rest is skipped while
        /// lockRestSSL is held, because the REST handler is already dealing with the certificate.
        /// </summary>
        private void chb_UseHttps_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_RestApiChangeCertificate.Enabled = this.btn_RestApiViewCertificate.Enabled = this.chb_UseHttps.Checked;
            if (this.lockRestSSL.Locked)
                return;
            if (this.chb_UseHttps.Checked)
            {
                try
                {
                    this.lockRestSSL.Lock();
                    // If no certificate is set, the method returns; the finally still releases the
                    // lock, but the change is not flagged for Apply.
                    if (!this.SetRestCertificate(this.chb_HostRestApi.Checked))
                        return;
                }
                finally
                {
                    this.lockRestSSL.Unlock();
                }
            }
            if (this.lockControls.Unlocked)
            {
                this.applyInfoProvider.SetError(this.btn_Apply, IxtaVik.TzLocalization.CreateText(284297, "Rest API settings changed"));
                this.IsSettingApplied = false;
            }
        }
        #endregion
        #region Database Settings
        /// <summary>
        /// Exports the database settings as XML. A file with the .xml extension, compared
        /// case-insensitively (so "a.Xml" counts), is written as plain text. Any other name is
        /// encrypted with a password the user enters and written as bytes of the UTF-8 text.
        /// </summary>
        private void mi_ExportSettings_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = ".tds";
                dlg.Filter = "tds (*.tds)|*.tds|xml (*.xml)|*.xml";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                dlg.FileName = "dbsettings.tds";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The settings are serialized with a one-element key array passed to ToXML.
                var settings = this.agent.settings.dbSettings.ToXML(new IxtaVik.TzSettingsKey[1]);
                if (IxtaVik.TzIxtaVikHelper.EqualNoCase(Path.GetExtension(dlg.FileName), ".XML"))
                {
                    File.WriteAllText(dlg.FileName, settings);
                }
                else
                {
                    using (var frmPassword = new PelriDor.TzFormPassword())
                    {
                        if (frmPassword.ShowDialog(this) != DialogResult.OK)
                            return;
                        try
                        {
                            byte[] encrypt = new IxtaVik.Encryption.EncryptionProvider().Encrypt(frmPassword.Password, Encoding.UTF8.GetBytes(settings));
                            File.WriteAllBytes(dlg.FileName, encrypt);
                        }
                        catch (Exception ex)
                        {
                            // Encryption or write failures are shown to the user instead of
                            // propagating; cancelling the password form writes nothing.
                            MessageBox.Show(this, ex.Message, IxtaVik.TzLocalization.CreateText(284298, "Backup encripted settings"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of the export. A .xml file is read as text, while any other file is decrypted
        /// with a user-supplied password. The loaded settings replace dbSettings, refresh the
        /// settings controls and are flagged for Apply.
        /// </summary>
        private void mi_ImportSettings_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = ".tds";
                dlg.Filter = "tds (*.tds)|*.tds|xml (*.xml)|*.xml";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                dlg.FileName = "dbsettings.tds";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                string settings = string.Empty;
                if (IxtaVik.TzIxtaVikHelper.EqualNoCase(Path.GetExtension(dlg.FileName), ".XML"))
                {
                    settings = File.ReadAllText(dlg.FileName);
                }
                else
                {
                    // Loops until decryption succeeds or the user gives up. Every exception,
                    // whether from reading or decrypting, is treated as a wrong password.
                    bool retry = false;
                    do
                    {
                        retry = false;
                        using (var frmPassword = new PelriDor.TzFormPassword())
                        {
                            if (frmPassword.ShowDialog(this) != DialogResult.OK)
                                return;
                            try
                            {
                                byte[] decript = File.ReadAllBytes(dlg.FileName);
                                byte[] result = new IxtaVik.Encryption.EncryptionProvider().Decrypt(frmPassword.Password, decript);
                                settings = Encoding.UTF8.GetString(result);
                                // In a do-while, continue jumps to the while test; retry is false
                                // here, so the loop ends with the decrypted text.
                                continue;
                            }
                            catch (Exception)
                            {
                                if (System.Windows.Forms.MessageBox.Show(this, IxtaVik.TzLocalization.CreateText(284299, "Wrong password. Retry?"), IxtaVik.TzLocalization.CreateToolTipText(284299, "Restore encripted settings"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                                    return;
                                // Setting retry sends the loop back for another password prompt.
                                retry = true;
                                continue;
                            }
                        }
                    } while (retry);
                }
                this.agent.settings.dbSettings.FromXML(settings);
                this.FillDBSettings();
                if (this.lockControls.Unlocked)
                {
                    this.applyInfoProvider.SetError(this.btn_Apply, IxtaVik.TzLocalization.CreateText(284294, "Database settings changed"));
                    this.IsSettingApplied = false;
                }
            }
        }
        /// <summary>
        /// Proposes a new database for the user to create.
        /// </summary>
        private void mi_RegisterNewDatabase_Click(object sender, EventArgs e)
        {
            this.GetTreeNode("obbenix_database");
            // Every database already shown in the grid goes into the exclusion list handed to
            // Next.
            var exclude = new List<IxtaVik.DradeRen>();
            foreach (PelriDor.TzRow row in this.gridDB.Rows)
                exclude.Add(row.Tag as IxtaVik.DradeRen);
            IxtaVik.DradeRen next = null;
            // With a database selected, the proposal comes from its Next over the exclusion list;
            // otherwise a new DradeRen is used.
            if (this.gridDB.SelectedRow != null && this.gridDB.SelectedRow.Tag is IxtaVik.DradeRen)
                next = (this.gridDB.SelectedRow.Tag as IxtaVik.DradeRen).Next(exclude);
            else
                next = new IxtaVik.DradeRen();
            // Template clients are included only for the very first database: with zero registered
            // databases this is true, with one or more it is false.
            next.IncludeTemplateClients = this.agent.settings.dbSettings.Databases.Count == 0;
            // The grid gets the new entry only when CreateDB reports success.
            if (this.agent.CreateDB(this, next))
                this.NewDB(next);
        }
        #endregion
        #region Migration
        /// <summary>
        /// Starts migration with null for both arguments.
        /// </summary>
        private void mi_ClientMigration_Click(object sender, EventArgs e) { this.Migrate(null, null); }
        /// <summary>
        /// Copies a changed backup path into the matching server in the settings, found by name.
        /// Paths that differ only in case, such as "D:\Bak" and "d:\bak", count as equal and change
        /// nothing.
        /// </summary>
        private void SqlServer_BackupPathChanged(IxtaVik.ObbenixSQLServer server)
        {
            var receiver = agent.settings.dbSettings.GetServer(server.Name);
            if (receiver != null && !IxtaVik.TzIxtaVikHelper.EqualNoCase(receiver.BackupPath, server.BackupPath))
            {
                receiver.BackupPath = server.BackupPath;
                if (this.lockControls.Unlocked)
                {
                    this.applyInfoProvider.SetError(this.btn_Apply, IxtaVik.TzLocalization.CreateText(284300, "SQL Server Backup Path changed"));
                    this.IsSettingApplied = false;
                }
            }
        }
        #endregion

        #region BizBus integration
        /// <summary>
        /// Ignores changes made while lockControls is locked. Checking the box opens the BizBus
        /// settings dialog, and unchecking awaits unregistration. When either is cancelled or
        /// fails, the box is set back and the registration control's visibility matches the
        /// outcome.
        /// </summary>
        private async void chb_BizBusIntegration_CheckedChanged(object sender, EventArgs e)
        {
            if (lockControls.Locked)
                return;
            if (this.chb_BizBusIntegration.Checked)
            {
                using (var frm = new Forms.TzFormBizBusSettings())
                {
                    frm.Register += this.BizBusRegister;
                    var show = frm.ShowDialog(this) == DialogResult.OK;
                    this.control_BizBusRegistration.Visible = show;
                    if (!show)
                    {
                        // The lock around the reset makes the event it raises return at the first
                        // check, so the dialog does not reopen.
                        lockControls.Lock();
                        this.chb_BizBusIntegration.Checked = false;
                        lockControls.Unlock();
                    }
                }
            }
            else
            {
                // Being async void, the handler returns to the UI at this await and resumes once
                // unregistration finishes.
                var dresult = await this.BizBusUnregister();
                this.control_BizBusRegistration.Visible = !dresult;
                if (!dresult)
                {
                    lockControls.Lock();
                    this.chb_BizBusIntegration.Checked = true;
                    lockControls.Unlock();
                }
            }
        }
        #endregion
        #region QRCode
        /// <summary>
        /// The QR code depends on both the port and the address, so either text change rebuilds it.
        /// </summary>
        private void tb_RestAPIPort_TextChanged(object sender, EventArgs e) { this.RefreshConnectionQrCode(); }
        private void cb_RestAddress_TextChanged(object sender, EventArgs e) { this.RefreshConnectionQrCode(); }
        #endregion

        private void mi_AbortCommand_Click(object sender, EventArgs e)
        {
            // Does nothing when no command row is selected or its Tag is not a CmdInfo.
            var info = this.gridCommands.SelectedRow?.Tag as IxtaVik.CmdInfo;
            if (info == null)
                return;
            agent.Abort(info.cmd, info.cmdID);
        }
        private void gridCommands_ContextMenuOpening(object sender, CancelEventArgs e)
        {
            var info = this.gridCommands.SelectedRow?.Tag as IxtaVik.CmdInfo;
            // Abort is offered only for a selected command whose result is None_Ext; for other
            // results the menu item is disabled.
            this.mi_AbortCommand.Enabled = info != null && info.cmdResult == IxtaVik.TzCommandError.None_Ext;
        }
    }
}
