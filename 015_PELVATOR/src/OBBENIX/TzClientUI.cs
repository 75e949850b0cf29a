/*
 * Main window logic for the client: it tears the UI down on shutdown, positions tool bars,
 * switches navigation modes and keeps the client, fiscal-year and VAT-period combo boxes in step
 * with the current selection held by netClient. The query handlers run inside lock (syncObj) and
 * hold the m_LockClients, m_LockFiscalYears and m_LockVATPeriods guards while they reload or
 * reselect combo items. OnGlobalGetClients picks at most one change kind (client, then fiscal
 * year, then VAT period) and raises netClient's Before, Change and After events for it. Template
 * shortcut buttons are rebuilt from the user configuration each time template data arrives.
 */
#region Using directives

using MediatR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;

#endregion

namespace PelvaTor
{
	public partial class TzClientUI : PelriDor.UI
	{
		/// <summary>
		/// Teardown can run only once, because the isDone flag makes any later call return at once.
		/// Timers stop first, then the mode is reset and the user configuration saved. After that
		/// the handlers subscribed to netClient, the access manager and the combos are detached.
		/// Bars, navigation buttons and pane items are then disposed between BeginUpdate and
		/// EndUpdate, and the base class goes last.
		/// </summary>
		public override void DoneMode()
		{
			if (isDone) return;

			IsReadyUI = false;
			isDone = true;

			if (helpProvider != null)
			{
				helpProvider.Dispose();
				helpProvider = null;
			}


			// The timer is stopped before it is disposed, so no tick arrives during teardown.
			// Nulling the field also makes OnMonitorSettings return early from then on.
			if (beamTimer != null)
			{
				beamTimer.Stop();
				beamTimer.Dispose();
				beamTimer = null;
			}

			// ResetMode runs while the navigation buttons and pane items still exist, because it
			// reads SelectedButton and SelectedIndex.
			ResetMode();

			// The configuration is saved while netClient and the controls are still intact, before
			// any handler is detached or any control disposed.
			SaveUserConfig();

			netClient.OnReadData -= Manager_OnReadData;
			netClient.OnSendData -= Manager_OnSendData;
			netClient.OnWaitData -= Manager_OnWaitData;
			// Detaching here stops the TzAccessManager singleton from keeping a reference to this
			// form and calling its handler after disposal.
			TzAccessManager.Instance.AccessUpdated -= AccessManager_AccessUpdated;

			if (tcb_Clients != null)
			{
				tcb_Clients.SelectedIndexChanged -= tcb_Clients_SelectedItemChanged;
			}

			if (tcb_FiscalYears != null)
			{
				tcb_FiscalYears.SelectedItemChanged -= tcb_FiscalYears_SelectedItemChanged;
			}

			if (tcb_VATPeriods != null)
			{
				tcb_VATPeriods.SelectedItemChanged -= tcb_VATPeriods_SelectedItemChanged;
			}

			if (btn_Abort != null)
			{
				btn_Abort.Click -= btn_Abort_Click;
			}

			if (formRules != null)
			{
				formRules.Dispose();
			}

			if (m_LargeImages != null)
			{
				m_LargeImages.Dispose();
				m_LargeImages = null;
			}
			if (m_SmallImages != null)
			{
				m_SmallImages.Dispose();
				m_SmallImages = null;
			}

			// The bars are removed from the container with RemoveBar before they are disposed. The
			// batch stays inside BeginUpdate/EndUpdate, so the layout is not redone after each
			// removal.
			BeginUpdate();
			Buttons.Clear();
			MenuStrip.Items.Clear();
			StatusStrip.Items.Clear();
			if (bar_Global != null) 
			{
				RemoveBar(bar_Global);
				bar_Global.Dispose();
				bar_Global = null;;
			}
			if (bar_Templates != null)
			{
				RemoveBar(bar_Templates);
				bar_Templates.Dispose();
				bar_Templates = null;
			}
			if (bar_Abort != null)
			{
				RemoveBar(bar_Abort);
				bar_Abort.Dispose();
				bar_Abort = null;
			}
			if (bar_Management != null) 
			{
				// The Changed handler is detached before the bar is disposed, so disposal raises
				// nothing into this class.
				bar_Management.Changed -= bar_Management_Changed;
				RemoveBar(bar_Management);
				bar_Management.Dispose();
				bar_Management = null;
			}

			// Each navigation button (nbb_) is disposed together with its pane items (item_), and
			// every field is nulled. Later null checks see the controls as gone;
			// InitModeByEditorType, for example, returns false for a null button or item.
			if (nbb_Client != null)
			{
				nbb_Client.Dispose();
				nbb_Client = null;
			}

			if (item_Client != null)
			{
				item_Client.Dispose();
				item_Client = null;
			}

			if (item_FiscalYear != null)
			{
				item_FiscalYear.Dispose();
				item_FiscalYear = null;
			}

			if (item_ClientReport != null)
			{
				item_ClientReport.Dispose();
				item_ClientReport = null;
			}

			if (nbb_MasterData != null)
			{
				nbb_MasterData.Dispose();
				nbb_MasterData = null;
			}

			if (item_MD != null)
			{
				item_MD.Dispose();
				item_MD = null;
			}

			if (item_MDReport != null)
			{
				item_MDReport.Dispose();
				item_MDReport = null;
			}

			if (nbb_COA != null)
			{
				nbb_COA.Dispose();
				nbb_COA = null;
			}

			if (item_COA != null)
			{
				item_COA.Dispose();
				item_COA = null;
			}

			if (item_CostCenter != null)
			{
				item_CostCenter.Dispose();
				item_CostCenter = null;
			}

			if (item_Project != null)
			{
				item_Project.Dispose();
				item_Project = null;
			}

			if (item_COAReport != null)
			{
				item_COAReport.Dispose();
				item_COAReport = null;
			}

			if (nbb_PartyAddress != null)
			{
				nbb_PartyAddress.Dispose();
				nbb_PartyAddress = null;
			}

			if (item_Party != null)
			{
				item_Party.Dispose();
				item_Party = null;
			}

			if (item_PartyReport != null)
			{
				item_PartyReport.Dispose();
				item_PartyReport = null;
			}

			if (nbb_GeneralLedger != null)
			{
				nbb_GeneralLedger.Dispose();
				nbb_GeneralLedger = null;
			}

			if (item_GeneralTransaction != null)
			{
				item_GeneralTransaction.Dispose();
				item_GeneralTransaction = null;
			}

			if (item_MoneyTransaction != null)
			{
				item_MoneyTransaction.Dispose();
				item_MoneyTransaction = null;
			}

			if (item_Reconciliation != null)
			{
				item_Reconciliation.Dispose();
				item_Reconciliation = null;
			}

			if (item_ValuationFCAccounts != null)
			{
				item_ValuationFCAccounts.Dispose();
				item_ValuationFCAccounts = null;
			}

			if (item_RecurrentTransaction != null)
			{
				item_RecurrentTransaction.Dispose();
				item_RecurrentTransaction = null;
			}

			if (item_GLReport != null)
			{
				item_GLReport.Dispose();
				item_GLReport = null;
			}


            if (nbb_Receivables != null)
			{
				nbb_Receivables.Dispose();
				nbb_Receivables = null;
			}

			if (item_DebtorInvoice != null)
			{
				item_DebtorInvoice.Dispose();
				item_DebtorInvoice = null;
			}

            // Manual Payment
            if (item_DebtorManualPayment != null)
			{
                item_DebtorManualPayment.Dispose();
                item_DebtorManualPayment = null;
            }

			if (item_DebtorPaymentRun != null)
			{
				item_DebtorPaymentRun.Dispose();
				item_DebtorPaymentRun = null;
			}

			if (item_DebtorPaymentOrder != null)
			{
				item_DebtorPaymentOrder.Dispose();
				item_DebtorPaymentOrder = null;
			}

			if (item_PaymentESR != null)
			{
				item_PaymentESR.Dispose();
				item_PaymentESR = null;
			}

            if (item_Reminder != null)
			{
				item_Reminder.Dispose();
				item_Reminder = null;
			}

            if (item_DebtorParty != null)
			{
				item_DebtorParty.Dispose();
				item_DebtorParty = null;
			}

            if (item_DebtorReport != null)
			{
				item_DebtorReport.Dispose();
				item_DebtorReport = null;
			}

            if (nbb_Payables != null)
			{
				nbb_Payables.Dispose();
				nbb_Payables = null;
			}

			if (item_CreditorInvoice != null)
			{
				item_CreditorInvoice.Dispose();
				item_CreditorInvoice = null;
			}

            // Manual Payment
            if (item_CreditorManualPayment != null)
            {
                item_CreditorManualPayment.Dispose();
                item_CreditorManualPayment = null;
            }

            if (item_CreditorPaymentRun != null)
			{
				item_CreditorPaymentRun.Dispose();
				item_CreditorPaymentRun = null;
			}

			if (item_CreditorPaymentOrder != null)
			{
				item_CreditorPaymentOrder.Dispose();
				item_CreditorPaymentOrder = null;
			}

            if (item_CreditorParty != null)
			{
				item_CreditorParty.Dispose();
				item_CreditorParty = null;
			}

            if (item_CreditorReport != null)
			{
				item_CreditorReport.Dispose();
				item_CreditorReport = null;
			}

			if (nbb_Consolidation != null)
			{
				nbb_Consolidation.Dispose();
				nbb_Consolidation = null;
			}

			if (item_Consolidation != null)
			{
				item_Consolidation.Dispose();
				item_Consolidation = null;
			}

			if (item_ConsolidationReport != null)
			{
				item_ConsolidationReport.Dispose();
				item_ConsolidationReport = null;
			}

			if (nbb_Budgeting != null)
			{
				nbb_Budgeting.Dispose();
				nbb_Budgeting = null;
			}

			if (item_Budget != null)
			{
				item_Budget.Dispose();
				item_Budget = null;
			}

			if (item_BudgetReport != null)
			{
				item_BudgetReport.Dispose();
				item_BudgetReport = null;
			}
            
			if (nbb_ReportingSystem != null)
			{
				nbb_ReportingSystem.Dispose();
				nbb_ReportingSystem = null;
			}

			if (item_Report != null)
			{
				item_Report.Dispose();
				item_Report = null;
			}

			if (item_FCRFormulas != null)
			{
				item_FCRFormulas.Dispose();
				item_FCRFormulas = null;
			}

			// EndUpdate is paired with the BeginUpdate above and runs before base.DoneMode, so the
			// base class tears down with layout updates resumed.
			EndUpdate();
			base.DoneMode();
		}

		/// <summary>
		/// The bar is placed before the base class adds it. bar_Global goes at x = 0 just below the
		/// menu strip, and bar_Abort goes to its right on the same row. Any other bar goes to the
		/// right of bar_Abort, so bar_Global must be added first and bar_Abort before any other
		/// bar. Example: bar_Abort.Right = 400, bar width 300 and panel Right 600 give 700 &gt;
		/// 600, so the bar wraps to x = 0 below the top panel.
		/// </summary>
		public override void AddBar(TzToolStrip bar)
		{

			int barX = (bar == bar_Global) ? 0 : (bar == bar_Abort ? bar_Global.Right : bar_Abort.Right);
			int barY = (bar == this.bar_Global) ? this.menuStrip.Bottom : this.bar_Global.Top;

			if (barX + bar.PreferredSize.Width > this.toolStripContainer.TopToolStripPanel.Right)
			{
				barX = 0;
				barY = this.toolStripContainer.TopToolStripPanel.Bottom;
			}

			bar.Location = new Point(barX, barY); 
			base.AddBar(bar);

		}

		/// <summary>
		/// Runs after login. It sets the license menu items from the license status and then
		/// selects a client; netClient.Client.IsNew is passed on to that selection. It then starts
		/// the monitor and checks the online services.
		/// </summary>
		public void OnAfterLogined()
		{
			// ein schon eingelöster Notfallcode (Lizenz im Notfallmodus) lässt sich nicht nochmals einlösen
			mbi_LicenseEmergency.Enabled = TzLicenseManager.LicenseInstance.Status != TzLicenseStatus.Emergency;
			mbi_LicenseErrors.Enabled = TzLicenseManager.LicenseInstance.ErrorManager.Error != TzCommandError.NONE;
			ClientSelection(netClient.Client.IsNew);
			StartMonitor(true);
			CheckOnlineServices();
		}



		public void FocusClients()
		{
			tcb_Clients.Focus();
		}

		/// <summary>
		/// The timer is disabled while the settings dialog is open. If the form reports
		/// isCheckFolder, OnMonitor(false) runs. Otherwise an OK result calls StartMonitor(false).
		/// When neither applies, the timer stays disabled here.
		/// </summary>
		public void OnMonitorSettings()
		{
			if (beamTimer == null) return;

			bool isCheckFolder = false;
			bool isTransfer = false;

			beamTimer.Enabled = false;
			using (TzFormBeamSettings form = new TzFormBeamSettings())
			{
				if (form.ShowDialog(TzClient.MainForm) == DialogResult.OK)
					isTransfer = true;

				// The flag is read inside the using block, before the form is disposed.
				isCheckFolder = form.isCheckFolder;
			}

			if (isCheckFolder)
				OnMonitor(false);
			else
			{
				if (isTransfer)
					StartMonitor(false);
			}
		}

		public void OnGlobalGetClients(TzQuery query)
		{
			lock (syncObj)
			{
				// Only the first row of the "Current" table is read. If the table is missing, has
				// no rows or lacks a column, the matching configuration string stays null.
				DataTable table = query.DS.Tables["Current"];
				Guid clientGUID = netClient.Client.GUID;
				int clientID = netClient.Client.ID;
				// Clients are matched by GUID when the current client has a non-empty GUID, and by
				// ID otherwise. The same rule decides fireClientChanged and the reselection loop
				// below.
				bool updateClientData = clientGUID != Guid.Empty;
				int fyID = netClient.FiscalYear.ID;
				int vpID = netClient.VatPeriod.ID;
				int repLangID = netClient.RepLanguage.ID;
				string clientConfigString = null;
				string userClientConfigString = null;

				if ((table != null) && (table.Rows.Count > 0))
				{
					DataRow row = table.Rows[0];

					if (table.Columns.Contains("clientConfigString"))
						clientConfigString = (string)row["clientConfigString"];
					if (table.Columns.Contains("userClientConfigString"))
						userClientConfigString = (string)row["userClientConfigString"];
				}

				netClient.ReportLanguageFID = repLangID;

				// The old selections are captured before the combos are cleared. An empty
				// selection counts as a new Client or as -1. Example: no fiscal year selected and
				// fyID = 5 gives -1 != 5, so fireFiscalYearChanged is true.
				var selClnItem = (tcb_Clients.SelectedItem as Client) ?? new Client();
				var selFYItem = tcb_FiscalYears.SelectedItem != null ? (tcb_FiscalYears.SelectedItem as TzDataRow).ID : -1;
				var selVPItem = tcb_VATPeriods.SelectedItem != null ? (tcb_VATPeriods.SelectedItem as TzDataRow).ID : -1;

				// All three flags may be true, but the else-if chains below act on only one:
				// client first, then fiscal year, then VAT period.
				bool fireClientChanged = updateClientData ? selClnItem.GUID != clientGUID : (selClnItem.ID != clientID);
				bool fireFiscalYearChanged = selFYItem != fyID;
				bool fireVATPeriodChanged = selVPItem !=vpID;
				m_LockClients.Lock();
				m_LockFiscalYears.Lock();
				m_LockVATPeriods.Lock();
				// Each BeginUpdate opened here is closed in the finally block, whatever happens
				// during the reload.
				tcb_Clients.BeginUpdate();
				tcb_Clients.Items.Clear();
				tcb_FiscalYears.BeginUpdate();
				tcb_FiscalYears.Items.Clear();
				tcb_VATPeriods.BeginUpdate();
				tcb_VATPeriods.Items.Clear();
				m_LockClients.Unlock();
				m_LockFiscalYears.Unlock();
				m_LockVATPeriods.Unlock();
				try
				{
					// UserLocker is held for the whole reload. It is released in finally only
					// after the After event has fired. The After event therefore follows even when
					// the Before event or the repopulation throws.
					netClient.UserLocker.Lock();

					if (fireClientChanged)
						netClient.Generate_BeforeChangeClient();
					else if (fireFiscalYearChanged)
						netClient.Generate_BeforeChangeFiscalYear();
					else if (fireVATPeriodChanged)
						netClient.Generate_BeforeChangeVATPeriod();

					int index = -1;
					m_LockClients.Lock();
					m_LockFiscalYears.Lock();
					m_LockVATPeriods.Lock();
					// Setting Clients fills the combo, and the loop then selects the item that
					// matches the current client. If nothing matches, the combo keeps no
					// selection.
					tcb_Clients.Clients = netClient.Clients;
					foreach (Client item in tcb_Clients.Items)
					{
						if (updateClientData ? item.GUID == clientGUID : item.ID == clientID)
						{
							tcb_Clients.SelectedItem = item;
							break;
						}
					}

					foreach (FiscalYear fyRow in netClient.FiscalYears)
					{
						// AddFiscalYear returns the index of the new item. That index is used to
						// select the fiscal year whose ID equals the current one.
						index = AddFiscalYear(fyRow);
						if (fyRow.ID == fyID)
							tcb_FiscalYears.SelectedIndex = index;
					}

					foreach (VATPeriod vpRow in netClient.VATPeriods)
					{
						index = AddVATPeriod(vpRow);
						if (vpRow.ID == vpID)
							tcb_VATPeriods.SelectedIndex = index;
					}

					tcb_FiscalYears.ResizeCombobox();
					tcb_VATPeriods.ResizeCombobox();

					m_LockClients.Unlock();
					m_LockFiscalYears.Unlock();
					m_LockVATPeriods.Unlock();
					// With no current client, the combo text is cleared and the navigation mode is
					// reset.
					if (clientGUID == Guid.Empty)
					{
						tcb_Clients.Text = "";
						ResetMode();
					}

					OnTemplatesUpdated(query);
					RefreshRecentClients(query);

					// Configurations are reloaded on a client change or when the reload flag is
					// set. The flag is cleared first, so a single reload consumes it.
					if (fireClientChanged || _isNeedReloadClientConfigs)
					{
						_isNeedReloadClientConfigs = false;
						netClient.LoadClientConfig(clientConfigString);
						netClient.LoadUserClientConfig(userClientConfigString);
					}

					if (fireClientChanged)
						netClient.Generate_ChangeClient();
					else if (fireFiscalYearChanged)
						netClient.Generate_ChangeFiscalYear();
					else if (fireVATPeriodChanged)
						netClient.Generate_ChangeVATPeriod();
				}
				finally
				{
					if (fireClientChanged)
						netClient.Generate_AfterChangeClient();
					else if (fireFiscalYearChanged)
						netClient.Generate_AfterChangeFiscalYear();
					else if (fireVATPeriodChanged)
						netClient.Generate_AfterChangeVATPeriod();

					netClient.UserLocker.Unlock();

					tcb_Clients.EndUpdate();
					tcb_FiscalYears.EndUpdate();
					tcb_VATPeriods.EndUpdate();
				}

				// These run after the finally block, once the combos have left update mode and the
				// guards are released.
				RefreshPicture();
				OnClientChanged();
				RefreshMenuItems();
			}
		}

		/// <summary>
		/// Does nothing unless the query succeeded. Otherwise it refills the template combo from
		/// the "Template" table and rebuilds the shortcut buttons. Template IDs must be unique in
		/// that table, because Dictionary.Add throws on a repeated key.
		/// </summary>
		public void OnTemplatesUpdated(TzQuery query)
		{
			if (query.Result != TzCommandError.Success) return;

			bar_Templates.SuspendLayout();
			
			this.tcb_Templates.DataTable = query.DS.Tables["Template"];
			this.tcb_Templates.Enabled = tcb_Templates.Items.Count > 0;

			Dictionary<Guid, TemplateItem> allTemplates = new Dictionary<Guid, TemplateItem>();
			foreach (TemplateItem templateItem in tcb_Templates.Items)
			{
				allTemplates.Add(templateItem.ID, templateItem);
			}

			List<ToolStripItem> currentTemplates = bar_Templates.Items.OfType<ToolStripItem>().ToList();
			// The first two bar items are kept. Everything after them, including any earlier
			// separator, is removed from the end, and the click handler is detached from each
			// removed item.
			while (currentTemplates.Count > 2)
			{
				var itemToRemove = currentTemplates.Last();
				currentTemplates.Remove(itemToRemove);

				itemToRemove.Click -= btn_shortcut_Click;
				bar_Templates.Items.Remove(itemToRemove);
			}

			// Shortcuts are added in the configured order, and IDs with no matching template are
			// skipped. A separator is added before the first button only, which is when the count
			// is exactly 2. Example: three shortcuts with one unknown ID give 2 fixed items, a
			// separator and 2 buttons, so 5 items.
			for (int i = 0; i < netClient.UserCfg.TemplateShortcuts.Count; i++)
			{
				Guid id = (Guid)netClient.UserCfg.TemplateShortcuts[i];
				if (allTemplates.ContainsKey(id))
				{
					TemplateItem templateItem = allTemplates[id];
					TzToolStripButton btnTemplate = new TzToolStripButton();
					btnTemplate.Text = templateItem.text;
					btnTemplate.Tag = templateItem;
					btnTemplate.Click += btn_shortcut_Click;

					if (bar_Templates.Items.Count == 2)
						bar_Templates.Items.Add(new ToolStripSeparator());
					bar_Templates.Items.Add(btnTemplate);
				}
			}
			bar_Templates.ResumeLayout();
		}

		/// <summary>
		/// All three guards are held for the whole method and released in finally. On success it
		/// reloads the templates, reselects the client and rebuilds the fiscal-year and VAT combos,
		/// then restarts the monitor. On failure it points the client combo back at
		/// netClient.Client by GUID. OnClientChanged runs in both cases, with the guards still
		/// held.
		/// </summary>
		public void OnSetGlobalClient(TzQuery readQuery)
		{
			lock (syncObj)
			{
				m_LockClients.Lock();
				m_LockFiscalYears.Lock();
				m_LockVATPeriods.Lock();
				try
				{
					if (readQuery.Result == TzCommandError.Success)
					{
						OnTemplatesUpdated(readQuery);

						Guid clientGUID = netClient.Client.GUID;
						int clientID = netClient.Client.ID;
						bool updateClientData = clientGUID != Guid.Empty;
						int fyID = netClient.FiscalYear.ID;
						int vpID = netClient.VatPeriod.ID;
						int repLangID = netClient.RepLanguage.ID;

						// The selection is cleared first, so the combo shows no client when no
						// item matches.
						tcb_Clients.SelectedIndex = -1;
						for (int i = 0; i < tcb_Clients.Items.Count; i++)
						{
							Client client = (Client)tcb_Clients.Items[i];
							if (updateClientData ? client.GUID == clientGUID : client.ID == clientID)
							{
								tcb_Clients.SelectedIndex = i;
								break;
							}
						}

						this.tcb_FiscalYears.Items.Clear();
						foreach (FiscalYear fyRow in netClient.FiscalYears)
						{
							int index = AddFiscalYear(fyRow);
							if (fyRow.ID == fyID)
								this.tcb_FiscalYears.SelectedIndex = index;
						}

						this.tcb_VATPeriods.Items.Clear();
						foreach (VATPeriod vpRow in netClient.VATPeriods)
						{
							int index = AddVATPeriod(vpRow);
							if (vpRow.ID == vpID)
								this.tcb_VATPeriods.SelectedIndex = index;
						}

						tcb_FiscalYears.ResizeCombobox();
						tcb_VATPeriods.ResizeCombobox();

						RefreshRecentClients(readQuery);
						StartMonitor(true);
					}
					else
					{
						tcb_Clients.SelectedIndex = -1;
						foreach (Client clnRow in tcb_Clients.Items)
						{
							if (clnRow.GUID == netClient.Client.GUID)
							{
								tcb_Clients.SelectedItem = clnRow;
								break;
							}
						}
					}
					OnClientChanged();
				}
				finally
				{
					m_LockClients.Unlock();
					m_LockFiscalYears.Unlock();
					m_LockVATPeriods.Unlock();
				}
			}
		}

		/// <summary>
		/// Only the fiscal-year guard covers the method. The VAT guard is taken just around the VAT
		/// selection. On failure, SelectCurrentFY reselects the current year. OnFiscalYearChanged
		/// runs before the fiscal-year guard is released.
		/// </summary>
		public void OnSetGlobalFiscalYear(TzQuery readQuery)
		{
			lock (syncObj)
			{
				m_LockFiscalYears.Lock();
				if (readQuery.Result == TzCommandError.Success)
				{
					int fyID = netClient.FiscalYear.ID;
					int vpID = netClient.VatPeriod.ID;
					tcb_FiscalYears.SelectedIndex = -1;
					for (int i = 0; i < tcb_FiscalYears.Items.Count; i++)
					{
						if (((TzDataRow)tcb_FiscalYears.Items[i]).ID == fyID)
						{
							tcb_FiscalYears.SelectedIndex = i;
							break;
						}
					}
					foreach (TzDataRow vpRow in tcb_VATPeriods.Items)
					{
						if (vpRow.ID == vpID)
						{
							m_LockVATPeriods.Lock();
							tcb_VATPeriods.SelectedItem = vpRow;
							m_LockVATPeriods.Unlock();
							break;
						}
					}
				}
				else
				{
					SelectCurrentFY();
				}
				OnFiscalYearChanged();
				m_LockFiscalYears.Unlock();
			}
		}

		/// <summary>
		/// Reselects the item for netClient.VatPeriod without looking at readQuery's result. The
		/// selection is cleared first, so no item stays selected when the ID is missing.
		/// </summary>
		public void OnSetGlobalVATPeriod(TzQuery readQuery)
		{
			lock (syncObj)
			{
				m_LockVATPeriods.Lock();
				try
				{
					int vpID = netClient.VatPeriod.ID;
					tcb_VATPeriods.BeginUpdate();
					tcb_VATPeriods.SelectedIndex = -1;
					foreach (TzDataRow vpRow in tcb_VATPeriods.Items)
					{
						if (vpRow.ID == vpID)
						{
							tcb_VATPeriods.SelectedItem = vpRow;
							break;
						}
					}
					tcb_VATPeriods.EndUpdate();
				}
				finally
				{
					m_LockVATPeriods.Unlock();
				}
			}
		}

		/// <summary>
		/// If no item has the current fiscal year's ID, the selection is left unchanged.
		/// </summary>
		public void SelectCurrentFY()
		{
			m_LockFiscalYears.Lock();
			foreach (TzDataRow row in tcb_FiscalYears.Items)
			{
				if (row.ID == netClient.FiscalYear.ID)
				{
					tcb_FiscalYears.SelectedItem = row;
					break;
				}
			}
			m_LockFiscalYears.Unlock();
		}

		/// <summary>
		/// -1 hides the row counter and its separator. Any other value, including 0, is shown as
		/// text; for example, 42 shows "42".
		/// </summary>
		public void SetRowsCount(int count)
		{
			if (count == -1)
			{
				sbi_Rows.Visible = sbi_separatorRows.Visible = false;
			}
			else
			{
				sbi_Rows.Value = count.ToString();
				sbi_Rows.Visible = sbi_separatorRows.Visible = true;
			}
		}

		/// <summary>
		/// When a navigation button is selected, clearing it is the whole reset. Otherwise the tree
		/// map is hidden, and the box is shown when SelectedIndex is -1 and hidden for any other
		/// index.
		/// </summary>
		public void ResetMode()
		{
			if (SelectedButton != null)
				SelectedButton = null;
			else
			{
				HideTreeMap();
				if (SelectedIndex == -1)
					ShowBox();
				else
					HideBox();
			}
		}

		public void SetUserName(string name)
		{
			sbi_User.Value = name;
		}

		/// <summary>
		/// Maps an editor type to its navigation button and pane item. For example,
		/// DebtorCreditNote maps to nbb_Receivables and item_DebtorInvoice. It returns false for
		/// unmapped types, for null or inaccessible controls, and when the button does not become
		/// selected. It returns true at once if the item is already selected.
		/// </summary>
		public bool InitModeByEditorType(TzTransactionEditorType editorType)
		{
			UINavigationBarButton nbb = null;
			UIPaneItem item = null;

			switch (editorType)
			{
				case TzTransactionEditorType.GeneralFree:
				case TzTransactionEditorType.GeneralScheme:
					nbb = nbb_GeneralLedger;
					item = item_GeneralTransaction;
					break;
				case TzTransactionEditorType.Cashbook:
					nbb = nbb_GeneralLedger;
					item = item_MoneyTransaction;
					break;
				case TzTransactionEditorType.DebtorInvoice:
				case TzTransactionEditorType.DebtorCreditNote:
					nbb = nbb_Receivables;
					item = item_DebtorInvoice;
					break;
				case TzTransactionEditorType.DebtorManualPayment:
					nbb = nbb_Receivables;
					item = item_DebtorManualPayment;
					break;
				case TzTransactionEditorType.DebtorPaymentRun:
					nbb = nbb_Receivables;
					item = item_DebtorPaymentRun;
					break;
				case TzTransactionEditorType.DebtorBESR:
					nbb = nbb_Receivables;
					item = item_PaymentESR;
					break;
				case TzTransactionEditorType.CreditorInvoice:
				case TzTransactionEditorType.CreditorCreditNote:
					nbb = nbb_Payables;
					item = item_CreditorInvoice;
					break;
				case TzTransactionEditorType.CreditorManualPayment:
					nbb = nbb_Payables;
					item = item_CreditorManualPayment;
					break;
				case TzTransactionEditorType.CreditorPaymentRun:
					nbb = nbb_Payables;
					item = item_CreditorPaymentRun;
					break;
			}

			if (nbb == null || item == null)
				return false;

			if (!nbb.Accessed || !item.Accessed)
				return false;

			if (this.SelectedItem == item)
				return true;

			// The button must be selected before the item. The Selected check catches a selection
			// that did not take effect.
			this.SelectedButton = nbb;
			if (!nbb.Selected)
				return false;
			this.SelectedItem = item;

			if (this.SelectedButton == null || this.SelectedItem == null)
				return false;
			return true;
		}

		/// <summary>
		/// Returns early when the map is already visible. Otherwise it clears the selected
		/// navigation button and checks both map menu items. It then docks the tree map to fill the
		/// data area, adds it, brings it to the front and focuses it. Finally it sets the caption
		/// to id 0 with the text "Obbenix Map" and shows the management bar.
		/// </summary>
		public void ShowTreeMap()
		{
			if (isMapVisible)
				return;

			if (SelectedButton != null)
				SelectedButton = null;
			isMapVisible = true;
			// Each menu item is set only when it is not yet checked, which leaves items that are
			// already checked untouched.
			if (!mbi_ObbenixMap.Checked)
				mbi_ObbenixMap.Checked = true;
			if (!mi_ObbenixMap.Checked)
				mi_ObbenixMap.Checked = true;
			if (obbenixTreeMap != null)
			{
				obbenixTreeMap.Size = DataPaneSize;
				obbenixTreeMap.Dock = DockStyle.Fill;
				DataControlAdd(obbenixTreeMap);
				obbenixTreeMap.Visible = true;
				obbenixTreeMap.BringToFront();
				obbenixTreeMap.Focus();
			}
			DataCaptionID = 0;
			DataCaption = "Obbenix Map";
			ShowBarManagement();
		}
	}
}
