/*
 * Handles the main window's menu, status-bar and drag-and-drop events and keeps menus, lists and
 * visibility in step with the connected client in netClient. Most commands follow one pattern:
 * build a TzQuery for a command, send it through netClient.ProcessQuery, and open a dialog or
 * message only when the result is NoError. Lock objects (m_LockLanguageDesign, m_LockSchema,
 * m_LockClients) guard handlers that change checked or selected state themselves, so nested events
 * are ignored. Import monitoring is driven by beamTimer: OnMonitor switches it off and queues
 * MonitorRun on the UI context, and MonitorRun imports and rearms it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using combit.Reporting;
using TelbeNix;
using TelbeNix.UserManagement;
using PelvaTor.Properties;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor {
	public partial class TzClientUI : UI {
		/// <summary>
		/// Layout and updates are suspended first and resumed last, in reverse order, so the menu
		/// change and a possible mode reset paint once.
		/// </summary>
		private void HandleEsrVisibility() {
			this.SuspendLayout();
			this.BeginUpdate();

			item_PaymentESR.Visible = item_PaymentESR.Accessed;
			// A selected item that becomes hidden would leave the pane on an unreachable page, so
			// the mode is reset to leave it.
			if (!item_PaymentESR.Visible && NavigationPane.SelectedItem == item_PaymentESR) {
				ResetMode();
			}

			this.EndUpdate();
			this.ResumeLayout();
		}
		/// <summary>
		/// Asks the server for the insertion rules of the current client and user and shows them.
		/// An already visible rules form is refilled and brought to front; otherwise a new one is
		/// created and hooked to formRules_Disposed.
		/// </summary>
		void InsertionRules() {
			TzQuery query = new TzQuery(this,TzCommand.GetRules);
			
			// The request carries one "SaR" row: the client ID, the user account ID and -1 in
			// groupFID.
			DataTable dt=query.DS.Tables.Add("SaR");
			dt.Columns.Add("clientFID",typeof(int));
			dt.Columns.Add("userFID",typeof(int));
			dt.Columns.Add("groupFID",typeof(int));
			DataRow newrow = dt.NewRow();
			newrow["clientFID"] = netClient.Client.ID;
			newrow["userFID"]=netClient.UserAccount.ID;
			newrow["groupFID"] = -1;
			dt.Rows.Add(newrow);
			
			// With any result other than NoError, no form is shown or refilled; both queries are
			// still disposed below.
			TzQuery resultQuery = netClient.ProcessQuery(query);
			if (resultQuery.Result == TzCommandError.NoError) {
				if (this.formRules != null && this.formRules.Visible) {
					this.formRules.FillData(resultQuery.DS);
					this.formRules.Activate();
				} else {
					this.formRules = new TzFormInsertionRules();
					this.formRules.Disposed += new EventHandler(formRules_Disposed);
					this.formRules.FillData(resultQuery.DS);
					this.formRules.Show(TzClient.MainForm);
				}
			}
			query.Dispose();
			resultQuery.Dispose();
		}

		string Client_ToString(TzDataRow row) {
			return row[TzClientFilter.Name].StringTrimValue;
		}

		/// <summary>
		/// Sets the row's display delegate before the add, so the combo box shows the trimmed
		/// fiscal year name; returns the new item's index.
		/// </summary>
		int AddFiscalYear(FiscalYear row) {
			row.ToStringMethod = FiscalYear_ToString;
			return this.tcb_FiscalYears.Items.Add(row);
		}

		string FiscalYear_ToString(TzDataRow row) {
			return row[TzFiscalYearFilter.SqlName].StringTrimValue;
		}

		/// <summary>
		/// Same pattern as AddFiscalYear, but the period is shown by its end date in short date
		/// format.
		/// </summary>
		int AddVATPeriod(VATPeriod row) {
			row.ToStringMethod = VATPeriod_ToString;
			return this.tcb_VATPeriods.Items.Add(row);
		}

		string VATPeriod_ToString(TzDataRow row) {
			return row[TzVATPeriodFrnFilter.DateEnd].DateTimeValue.ToShortDateString();
		}

		/// <summary>
		/// Rebuilds the recent-clients submenu from the "RecentClient" table of a query result. A
		/// missing or empty table leaves the menu cleared and hidden.
		/// </summary>
		void RefreshRecentClients(TzQuery query) {
			bool bVisible = false;
			mbi_RecentClients.DropDownItems.Clear();
			DataTable dt = query.DS.Tables["RecentClient"];
			if (dt != null && dt.Rows.Count > 0) {
				bVisible = true;
				foreach (DataRow drw in dt.Rows) {
					// Each row is imported into a TzDataRow so its fields can be read through the
					// filter keys; a Client holding ID, name and GUID is built from them.
					TzDataRow row = new TzDataRow(TzTable.UserGlobalClients);
					row.Import(drw, false);

					var foreignUserGlobalClient = new Client();
					foreignUserGlobalClient.ID = row[TzUserClientFilter.ForeignClientFID].IntValue;
					foreignUserGlobalClient.Name = row[TzUserClientFrnFilter.Name].StringTrimValue;
					foreignUserGlobalClient.GUID = row[TzUserClientFrnFilter.ClientGUID].GuidValue;

					ToolStripMenuItem mi = new ToolStripMenuItem(foreignUserGlobalClient.ToString());
					// The Client object in Tag is what mi_RecentClient_Click gets for the entry
					// that was clicked.
					mi.Tag = foreignUserGlobalClient;
					mi.Click += new EventHandler(mi_RecentClient_Click);
					mbi_RecentClients.DropDownItems.Add(mi);
				}
			}

			mbi_RecentClients.Visible = bVisible;
		}

		/// <summary>
		/// Reloads the external tool list and rebuilds the menu. mbi_ToolsSettings is added again
		/// after the Clear, so it always stays as the last entry.
		/// </summary>
		void FillExternalTools() {
			mbi_ExternalTools.DropDownItems.Clear();
			TzTypesSettings.LoadExternalTools();
			foreach (TzTool item in TzTypesSettings.ExternalTools) {
				ToolStripMenuItem menu = new ToolStripMenuItem(item.Name);
				menu.Tag = item;
				menu.Click += new EventHandler(mi_Tool_Click);
				mbi_ExternalTools.DropDownItems.Add(menu);
			}

			// The separator is added only when there is at least one tool; with none, the settings
			// item stands alone.
			if (TzTypesSettings.ExternalTools.Count > 0)
				mbi_ExternalTools.DropDownItems.Add(new ToolStripSeparator());

			mbi_ExternalTools.DropDownItems.Add(mbi_ToolsSettings);
		}
		#region Monitoring
		/// <summary>
		/// isAuto is true for timer-driven runs, which are skipped when monitoring is inactive; a
		/// manual call (false) runs even then. The timer is turned off before that check, so a
		/// skipped automatic run leaves it off.
		/// </summary>
		void OnMonitor(bool isAuto) {
			if (netClient == null || netClient.LocalConfig == null || beamTimer == null)
				return;
			beamTimer.Enabled = false;

			TzBeamSettings settings = netClient.LocalConfig.Beam;
			if (isAuto && !settings.Active)
				return;

			// Do import and update timer
			Task.Factory.StartNew(MonitorRun, System.Threading.CancellationToken.None,
					TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
		}
		#endregion
		/// <summary>
		/// The demo label shows when either the license status or the license type is Demo.
		/// </summary>
		void RefreshPicture() {
			if (TzLicenseManager.LicenseInstance.Status == TzLicenseStatus.Demo
				|| TzLicenseManager.LicenseInstance.LicenseType == TzLicenseType.Demo) {
				lbl_Demo.Visible = true;
			} else {
				lbl_Demo.Visible = false;
			}

			if (mbi_LicenseErrors != null)
				mbi_LicenseErrors.Enabled = TzLicenseManager.LicenseInstance.ErrorManager.Error != TzCommandError.NONE;
		}
		/// <summary>
		/// Checks only the menu item whose Tag equals lang. Every dropdown item is cast to
		/// TzMenuItem with an LlLanguage Tag, so other item types in that menu would throw.
		/// </summary>
		void ApplyReportLanguage(LlLanguage lang) {
			foreach (TzMenuItem menuItem in mbi_ReportDesignerLanguage.DropDownItems)
				menuItem.Checked = (LlLanguage)menuItem.Tag == lang;

			if (TzClient.ReportManager != null)
				TzClient.ReportManager.SetLanguage(lang);
		}

		/// <summary>
		/// Shows the warnings button while it has dropdown entries. Otherwise it takes one pending
		/// handler and invokes it; the tooltip shows the message of the first handler still pending
		/// after that take.
		/// </summary>
		void HandleWarningHandlers() {
			var sb = default(ToolStripDropDownButton);
			Interlocked.Exchange(ref sb, sbi_Warnings);
			if (sb == null) return;

			if (sb.DropDownItems.Count > 0) {
				sbi_Warnings.Visible = true;
				return;
			}

			// With no pending handler the button is hidden and nothing is invoked.
			if (!actionHandlers.TryTake(out var gg)) {
				sb.Visible = false;
				return;
			}

			var handlers = actionHandlers.ToList();
			if (handlers.Count > 0) {
				sb.Visible = true;
				sb.ToolTipText = handlers[0].Message;
			} else {
				sb.Visible = false;
			}

			// Handler may be null; then only the visibility and tooltip change.
			gg.Handler?.Invoke();
		}

		#region IMonitor Members

		/// <summary>
		/// Runs a beam import, stamps the run time and rearms the timer. With an interval of 0 or
		/// less the timer stays off; otherwise it runs again only when the settings are active.
		/// </summary>
		void MonitorRun() {
			if (netClient == null || netClient.LocalConfig == null) return;
			beamTimer.Enabled = false;

			netClient.Import(false, true, TzImportSettings.Beam);
			TzBeamSettings settings = netClient.LocalConfig.Beam;
			int interval = settings.GetInterval();
			settings.Time = DateTime.Now;

			if (interval > 0) {
				beamTimer.Interval = interval;
				beamTimer.Enabled = settings.Active;
			}
		}
		#endregion
		#region File
		#region Clients
		void mbi_ClientSelection_Click(object sender, EventArgs e) {
			ClientSelection(true);
		}
		#endregion
		#region System
		void mbi_CommitDeleted_Click(object sender, EventArgs args) {
			using var frm = new TzFormDeleteTransaction();
			frm.ShowDialog();
		}
		void mbi_Disconnect_OnItemClick(object sender, EventArgs e) {
			netClient.Exit();
		}
		void mbi_SwitchToDemoMode_Click(object sender, EventArgs e) {
			netClient.SetServerMode(true);
		}
		void mbi_SwitchToLicensedMode_Click(object sender, EventArgs e) {
			netClient.SetServerMode(false);
		}
		void mbi_Rules_OnItemClick(object sender, EventArgs e) {
			InsertionRules();
		}
		void mbi_Exit_OnItemClick(object sender, EventArgs e) {
			netClient.Close();
		}
		void mbi_Monitor_Click(object sender, EventArgs e) {
			OnMonitor(false);
		}
		void mbi_ImportMonitorSettings_Click(object sender, EventArgs e) {
			OnMonitorSettings();
		}
		#endregion
		#region Backup/Restore
		void mbi_DatabaseBackup_OnItemClick(object sender, EventArgs e) {
			using (TzFormDBBackup frm = new TzFormDBBackup(netClient))
				frm.ShowDialog(this);
		}
		/// <summary>
		/// Refreshing of the client list is blocked while the restore dialog is open; finally
		/// clears the block even if the dialog throws.
		/// </summary>
		void mbi_DatabaseRestore_OnItemClick(object sender, EventArgs e) {
			try {
				netClient.RefreshClientsLocked = true;
				using (TzFormDBRestore frm = new TzFormDBRestore(netClient))
					frm.ShowDialog(this);
			} finally {
				netClient.RefreshClientsLocked = false;
			}
			// The reload happens after the block is cleared and with the flag set, so client
			// configs are read from the restored data.
			_isNeedReloadClientConfigs = true;
			netClient.LoadClients();
		}
		void mbi_XMLBackup_OnItemClick(object sender, EventArgs e) {
			using (TzXMLWizardForm frm = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, netClient, "Software\\Obbenix Software\\Obbenix\\PelvaTor"))
				frm.ShowDialog(TzClient.MainForm);
		}
		void mbi_XMLRestore_OnItemClick(object sender, EventArgs e) {
			using (TzXMLWizardForm frm = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Restore, netClient, "Software\\Obbenix Software\\Obbenix\\PelvaTor"))
				frm.ShowDialog(TzClient.MainForm);
		}
		#endregion
		#region UserManagement
		/// <summary>
		/// The user management form is kept by netClient and reused: a visible form is only
		/// activated, and the manager is set only before it is shown again.
		/// </summary>
		void mbi_UserAndGroupAccounts_OnItemClick(object sender, EventArgs e) {
			UserManagementForm frm = netClient.UsersForm;
			if (frm.Visible) {
				frm.Activate();
			} else {
				frm.SetManager(TzClient.Manager);
				frm.Show();
			}
		}
		void mbi_UserProfile_OnItemClick(object sender, EventArgs e) {
			TzFormUserProfile frm = netClient.UserProfileForm;
			if (frm.Visible)
				frm.Activate();
			else
				frm.Show();
		}
		void mbi_UserMobile_OnItemClick(object sender, EventArgs e) {
			using (TzFormMobileUsers dlg = new TzFormMobileUsers())
				dlg.ShowDialog(TzClient.MainForm);
		}
		#endregion
		#endregion
		#region Help
		void mbi_AboutObbenix_OnClick(object sender, EventArgs e) {
			About();
		}
		void mbi_MelroVik_OnClick(object sender, EventArgs e) {
			// Pending window messages are handled before the external start.
			Application.DoEvents();
			System.Diagnostics.Process.Start("http://www.obbenix.example/");
		}

		void mbi_CheckForUpdates_OnClick(object sender, EventArgs e) {
			Application.DoEvents();
			var wnd = new UpdateWindow { WithQuestion = true };
			wnd.Show();
			wnd.Activate();
		}
		void mbi_SwitchVersion_OnClick(object sender, EventArgs e) {
			Application.DoEvents();
			// The update window is given the opposite bitness of this process and the current file
			// version, for switching between the builds.
			var wnd = new UpdateWindow(!Environment.Is64BitProcess, new Version(TzUtils.GetFileVersion()), false) { WithQuestion = true };
			wnd.Show();
			wnd.Activate();
		}

		void mbi_UpdateSettings_OnClick(object sender, EventArgs e) {
			TzFormUpdateProxy.ShowWindow();
		}

		void mbi_ObbenixHelp_OnClick(object sender, EventArgs e) {
			netClient.RunHelp();
		}
		#endregion
		#region Report
		#region Options
		/// <summary>
		/// Maps the clicked item to a zoom index 0–5; any sender not matched earlier gives 5. E.g.
		/// the 100% item gives 3, so only mbi_ReportZoom100 stays checked.
		/// </summary>
		void mbi_ReportZoom_Click(object sender, EventArgs e) {
			// The lock is shared with the designer-language handler; while it is held, clicks
			// raised by the Checked updates below are ignored.
			if (m_LockLanguageDesign.Locked) return;
			try {
				m_LockLanguageDesign.Lock();

				TzMenuItem mi = (TzMenuItem)sender;
				netClient.UserCfg.reportZoom =
					sender == mbi_ReportZoomWholePage ? 0 :
					sender == mbi_ReportZoomPageWidth ? 1 :
					sender == mbi_ReportZoom50 ? 2 :
					sender == mbi_ReportZoom100 ? 3 :
					sender == mbi_ReportZoom150 ? 4 : 5;

				mbi_ReportZoomWholePage.Checked = netClient.UserCfg.reportZoom == 0;
				mbi_ReportZoomPageWidth.Checked = netClient.UserCfg.reportZoom == 1;
				mbi_ReportZoom50.Checked = netClient.UserCfg.reportZoom == 2;
				mbi_ReportZoom100.Checked = netClient.UserCfg.reportZoom == 3;
				mbi_ReportZoom150.Checked = netClient.UserCfg.reportZoom == 4;
				mbi_ReportZoom300.Checked = netClient.UserCfg.reportZoom == 5;
			} finally {
				m_LockLanguageDesign.Unlock();
			}
		}

		void mbi_ReportDesignerLanguage_Click(object sender, EventArgs e) {
			if (m_LockLanguageDesign.Locked) return;
			try {
				m_LockLanguageDesign.Lock();

				// The item's Tag holds the LlLanguage; the check marks and report manager are
				// updated first, then the choice is stored in the user config.
				LlLanguage lang = (LlLanguage)((TzMenuItem)sender).Tag;
				ApplyReportLanguage(lang);
				netClient.UserCfg.reportDesignerLanguage = lang;
			} finally {
				m_LockLanguageDesign.Unlock();
			}
		}
		#endregion
		#endregion
		#region License
		void mbi_UpdateLicense_Click(object sender, EventArgs e) {
			// ohne das Recht, die Lizenz zu speichern (CMD_LICENSE_INFO_SET: Lizenzierung, UPSERT), kein Lizenzdialog
			if (!netClient.SaR.Access(TzAccessArea.LICENSING, TzAccessMethod.UPSERT)) {
				MessageBox.Show(
					TzClient.MainForm,
					TzLocalization.CreateText(520078, "You are not allowed to update license. Please contact your Obbenix administrator"),
					TzLocalization.CreateText(520040, "Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The license update is started with an empty string as the last argument.
			TzUtils.LicenseUpdate(TzClient.MainForm, TzClient.Manager, TzGetLicenseType.Update, string.Empty);
		}
		void mbi_LicenseEmergency_Click(object sender, EventArgs e) {
			TzUtils.LicenseEmergency(TzClient.MainForm, TzClient.Manager);
		}

		void mbi_LicenseInfo_Click(object sender, EventArgs e) {
			using (TzFormLicenseInfo formInfo = new TzFormLicenseInfo(netClient, null)) {
				formInfo.ShowDialog();
			}
		}
		void mbi_LicenseErrors_Click(object sender, EventArgs e) {
			using (TzFormLicenseError dlg = new TzFormLicenseError()) {
				dlg.ShowDialog();
			}
		}
		#endregion
		#region View
		#region Schema
		/// <summary>
		/// Keeps exactly one schema checked. If this click left Silver unchecked, it is checked
		/// again and nothing changes; the lock makes the event raised by that reset return at once.
		/// </summary>
		void SilverSchema(object sender, EventArgs args) {
			if (m_LockSchema.Locked) return;
			try {
				m_LockSchema.Lock();
				if (!mbi_SchemaSilver.Checked) {
					mbi_SchemaSilver.Checked = true;
					return;
				}
				SchemaManager.Type = UISchemaType.Silver;
				mbi_SchemaOutlook2003.Checked = false;
			} finally {
				m_LockSchema.Unlock();
			}
		}

		/// <summary>
		/// Mirror of SilverSchema for the Outlook 2003 schema.
		/// </summary>
		void Outlook2003Schema(object sender, EventArgs args) {
			if (m_LockSchema.Locked) return;
			try {
				m_LockSchema.Lock();
				if (!mbi_SchemaOutlook2003.Checked) {
					mbi_SchemaOutlook2003.Checked = true;
					return;
				}
				SchemaManager.Type = UISchemaType.Outlook2003;
				mbi_SchemaSilver.Checked = false;
			} finally {
				m_LockSchema.Unlock();
			}
		}
		#endregion
		#endregion
		#region Client
		void mbi_ClientNew_Click(object sender, EventArgs e) {
			netClient.NewClient();
		}
		void mbi_ClientProperties_Click(object sender, EventArgs e) {
			netClient.ClientProperties();
		}
		void mbi_ClientDelete_Click(object sender, EventArgs e) {
			netClient.DeleteClient();
		}
		#endregion
		#region FiscalYear
		void mbi_FiscalYearNew_Click(object sender, EventArgs e) {
			Application.DoEvents();
			TzQuery query = new TzQuery(this, TzCommand.GetFiscalYearWizardData);
			TzQuery resultQuery = netClient.ProcessQuery(query);
			if (resultQuery.Result == TzCommandError.NoError) {
				using (TzFormFiscalYear dlg = new TzFormFiscalYear { Name = "FiscalYearWizardForm" }) {
					dlg.FillData(resultQuery.DS);
					dlg.ShowDialog(TzClient.MainForm);
				}
			}
			query.Dispose();
			resultQuery.Dispose();
		}
		void mbi_FiscalYearProperties_Click(object sender, EventArgs e) {
			netClient.FiscalYearProperties();
		}
		void mbi_FiscalYearDelete_Click(object sender, EventArgs e) {
			netClient.DeleteFiscalYear();
		}
		#endregion
		#region Czech VAT
		void mbi_VATPeriodNew_Click(object sender, EventArgs e) {
			// Called from the menu, e is non-null and showWindow is true; mbi_VATPeriodEdit_Click
			// passes null, so the edit path calls OpenVatProperties with false.
			bool showWindow = e != null;
			OpenVatProperties(showWindow, false);
		}
		void mbi_VATPeriodEdit_Click(object sender, EventArgs e) {
			mbi_VATPeriodNew_Click(sender, null);
		}
		void mbi_VATPeriodDelete_Click(object sender, EventArgs e) {
			netClient.DeleteVATPeriod();
		}
		void mbi_VATPeriodSave_Click(object sender, EventArgs e) {
			TzReportTree.SaveVATOfficialReport();
		}
		#endregion
		#region Payment
		/// <summary>
		/// Gets the clients for bank sync; the wizard opens only with a NoError result and a
		/// "Client" table. Cancel or a null wizard DataSet ends without sending.
		/// </summary>
		void mbi_SynchronizeBanks_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.GetSynchronizeBanksParams))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					DataTable dt = resultQuery.DS.Tables["Client"];
					if (dt != null) {
						using var frm = new TzFormBankSync(dt);
						if (frm.ShowDialog() == DialogResult.OK) {
							// using var disposes the wizard's DataSet when this block ends, after
							// SynchronizeBanks has used it.
							using var resultDs = frm.Wizard.DS;
							if (resultDs == null)
								return;
							SynchronizeBanks(resultDs);
						}
					}
				}
		}

		void SynchronizeBanks(DataSet ds) {
			using TzQuery query = new TzQuery(this, TzCommand.SynchronizeBanks);
			// Each table is copied because a DataTable can belong to only one DataSet; adding the
			// originals would throw.
			foreach (DataTable table in ds.Tables)
				query.DS.Tables.Add(table.Copy());

			using TzQuery resultQuery = netClient.ProcessQuery(query);
			if (resultQuery.Result == TzCommandError.NoError) {
				MessageBox.Show(TzClient.MainForm,
					TzLocalization.CreateText(282001, "Synchronisation of Banks has been finished successfully"),
					TzLocalization.CreateText(282002, "Bank Synchronisation"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		void mbi_RecognizeInvoices_Click(object sender, EventArgs e) {
			netClient?.CheckPayablesInbox();
		}

		void mbi_EInvoiceDownloading_Click(object sender, EventArgs e) {
			netClient?.DownloadEInvoices();
		}

		void mbi_EInvoiceProcessing_Click(object sender, EventArgs e) {
			netClient?.ProcessEInvoices();
		}
		void mbi_SynchronizeRates_Click(object sender, EventArgs e) {
			using TzFormSyncCurrency dlg = new TzFormSyncCurrency(this.netClient);
			dlg.ShowDialog();
		}
		#endregion
		#region Tools
		void mbi_ConvertInvoices_Click(object sender, EventArgs e) {
			// Only mbi_ConvertInvoices selects receivables; any other sender runs the payables
			// command.
			bool bReceivable = sender == mbi_ConvertInvoices;
			TzCommand command = bReceivable ? TzCommand.GetConvertReceivablesInvoicesParams : TzCommand.GetConvertPayablesInvoicesParams;
			using (TzQuery query = new TzQuery(this, command))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					DataTable dt = resultQuery.DS.Tables["Invoice"];
					if (dt != null) {
						using TzFormInvoiceConvert dlg = new TzFormInvoiceConvert(bReceivable);
						dlg.Fill(dt);
						dlg.ShowDialog();
					}
				}
		}
		#endregion
		#region Server
		void sbi_Server_Click(object sender, EventArgs e) {
			CertificateManager.ShowCertificate(netClient.ServerCertThumbprint);
		}
		#endregion
		#region Maintenance
		void mbi_FixImportTemplates_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.GetFixImportTemplates))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					DataTable dt = resultQuery.DS.Tables["TemplateSettings"];
					using var frm = new TzFormFixImportTemplates();
					frm.Fill(dt);
					frm.ShowDialog(TzClient.MainForm);
				}
		}

		void mbi_RecalculateBalances_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.RecalculateBalances))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					// Reads the first row of the "Result" table as a bool, so a successful result
					// must contain that table with at least one row.
					if ((bool)resultQuery.DS.Tables["Result"].Rows[0]["changed"])
						MessageBox.Show(TzLocalization.CreateText(70, "The balances has beed recalclulated and changed"),
							TzLocalization.CreateText(71, "Balance recalculation"),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						MessageBox.Show(TzLocalization.CreateText(72, "The balances are correct"),
							TzLocalization.CreateText(71, "Balance recalculation"),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}

		void mbi_RecalculatePostings_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.ValuationViceDei))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					using TzFormValuationWrongPostings dlg = new TzFormValuationWrongPostings();
					dlg.Fill(resultQuery.DS);
					dlg.ShowDialog();
				}
		}

		void mbi_RecalculateVATPostings_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.VatValuationViceDei))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					using TzFormVATWrongPostings dlg = new TzFormVATWrongPostings();
					dlg.Fill(resultQuery.DS);
					dlg.ShowDialog();
				}
		}

		void mbi_RecalculateVATPostingsPercent_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.VatValuationAmountConvertToPercent))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					MessageBox.Show(TzLocalization.CreateText(520081, "Recalcualtion completed succesfully"),
					TzLocalization.CreateText(520076, "Information"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}

		void mbi_ConvertFreePartyNum_Click(object sender, EventArgs e) {
			using (TzQuery query = new TzQuery(this, TzCommand.ConvertFreePartyNum))
			using (TzQuery resultQuery = netClient.ProcessQuery(query))
				if (resultQuery.Result == TzCommandError.NoError) {
					DataTable dt = resultQuery.DS.Tables["Party"];
					// A missing "Party" table means the conversion is done with nothing to review;
					// otherwise the returned parties are shown in the dialog.
					if (dt == null) {
						MessageBox.Show(TzLocalization.CreateText(87, "Convertion completed succesfully"),
						TzLocalization.CreateText(520076, "Information"),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					using var frm = new TzFormPartyNumConvert();
					frm.Fill(dt);
					frm.ShowDialog();
				}
		}

		void mbi_SetDefaults_Click(object sender, EventArgs e) {
			using var dlg = new TzFormDefaults();
			dlg.ShowDialog(this);
		}
		#endregion

		void tcb_Clients_SelectedItemChanged(object sender, EventArgs e) {
			// Ignores the state with no selection (-1) and changes made while m_LockClients is
			// held, so only real selections reach SetGlobalClient.
			if (this.tcb_Clients.SelectedIndex == -1 || m_LockClients.Locked) return;

			Client item = (Client)this.tcb_Clients.SelectedItem;
			netClient.SetGlobalClient(item);
		}
			#region Window state and file drop
		/// <summary>
		/// Sperrt das Hauptfenster oder gibt es frei (ein nicht modales Fenster wie die Migration arbeitet darüber);
		/// aus einem anderen Thread über die Nachrichtenschleife.
		/// </summary>
		public void EnableWindow(bool enable) {
			// Nothing is done once the form is disposed. From another thread the call is posted to
			// the UI thread and returns at once.
			if (IsDisposed) return;
			if (InvokeRequired)
				BeginInvoke(new Action<bool>(EnableWindow), enable);
			else
				Enabled = enable;
		}
		/// <summary>Wie EnableWindow, wartet aber, bis das Fenster gesperrt bzw. freigegeben und neu gezeichnet ist.</summary>
		public void EnableWindowNow(bool enable) {
			if (IsDisposed) return;
			if (InvokeRequired) {
				// Invoke blocks the calling thread until the UI thread has set Enabled and
				// repainted.
				Invoke(new Action<bool>(EnableWindowNow), enable);
				return;
			}
			Enabled = enable;
			Update();
		}
		/// <summary>Dateien, die auf das Hauptfenster gezogen werden, gehen an die Seiten (TzClient.FileDragged).</summary>
		void InitFileDrop() {
			// The content panel also gets the handlers because it covers the client area and
			// receives drags over it.
			AllowDrop = true;
			DragEnter += FileDrop_DragEnter;
			DragDrop += FileDrop_DragDrop;
			toolStripContainer.ContentPanel.AllowDrop = true;
			toolStripContainer.ContentPanel.DragEnter += FileDrop_DragEnter;
			toolStripContainer.ContentPanel.DragDrop += FileDrop_DragDrop;
		}
		void FileDrop_DragEnter(object sender, DragEventArgs e) {
			// Only file lists get the Copy effect; for other data the effect stays None and the
			// drop is refused.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
		}
		void FileDrop_DragDrop(object sender, DragEventArgs e) {
			// Drops are ignored while there is no connected client or no file list.
			if (netClient == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
				return;
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0)
				netClient.OnFileDragged(files);
		}
		#endregion
	}
}
