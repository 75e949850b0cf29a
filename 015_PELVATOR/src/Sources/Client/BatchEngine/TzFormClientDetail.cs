/*
 * Holds the event handlers and interface members of the client detail form that collect the user's
 * edits and save them in one server request. The save handler first checks e-invoice settings and
 * a possible client rename, then copies every input control into the shared clientInfo row and
 * clientConfig object. It bundles these with optional mandalink data into one TzQuery and sends it
 * through netClient. The other handlers keep dependent controls enabled or filled, mostly by
 * calling CheckDocManagementControls. The e-invoice and DocuWare interface members read and write
 * their settings strings through clientConfig, and read their activation flags from clientInfo.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using TelbeNix;
using DradeRia;
using PelriDor;
using IxtaVik;
using System.Net.NetworkInformation;
using System.Security;
using MelroVik.ClientLibrary;

namespace PelvaTor
{
	public partial class TzFormClientDetail : IEinvoiceManager, IDWIntegrationManager
	{
		private void btn_Save_Click(object sender, EventArgs e)
		{
			// Resetting to None keeps the form open whenever the handler returns early; only a
			// successful server response sets OK and closes it.
			DialogResult = DialogResult.None;

			if (chb_UseEInvoice.Checked && !CheckEInvoiceSettings())
			{
				return;
			}

			// The DMS provider counts as used if any of the three settings objects is set or at
			// least one report setting exists.
			bool isDMSProviderUsed = _dmsManager.TransactionSettings != null ||
				_dmsManager.ReceivablesSettings != null ||
				_dmsManager.PayablesSettings != null ||
				_dmsManager.GetReportSettings().Any();

			// Asks only when both flags are true and the name really changed, ignoring case and
			// surrounding spaces: "Acme " to "acme" asks nothing, "Acme" to "Acme Ltd" asks.
			if (isAnyDMSUsed && isAnyDMSUsed == isDMSProviderUsed &&
				prevName.Trim().ToLower() != tb_Name.Text.Trim().ToLower())
			{
				DialogResult result = MessageBox.Show(this,
					TzLocalization.CreateToolTipText(3503, "Link to DMS documents will be broken after you change client name . {x} Do you really want to change client name?"),
					TzLocalization.CreateText(3503, "Change name..."),
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

				// Cancel aborts the whole save, and No restores the old name but still saves
				// everything else. Yes keeps the new name.
				if (result == DialogResult.Cancel)
				{
					return;
				}

				if (result == DialogResult.No)
				{
					tb_Name.Text = prevName;
				}
			}

			bool checkDWConnectivity = false;

			if (chb_UseDocuware.Checked)
			{
				dwControl.SaveSettings();
			}

			TzCountryDataRow countryInfo = cb_KeyCountry.SelectedItem as TzCountryDataRow;
			TzCurrencyDataRow currencyInfo = cb_KeyCurrency.SelectedItem as TzCurrencyDataRow;
			TzLanguageDataRow languageInfo = cb_KeyLanguage.SelectedItem as TzLanguageDataRow;

			// A missing combo selection is replaced by a fresh row so reading ID below cannot
			// fail; the stored key is whatever ID a new row carries.
			if (countryInfo == null)
			{
				countryInfo = new TzCountryDataRow();
			}

			if (currencyInfo == null)
			{
				currencyInfo = new TzCurrencyDataRow();
			}

			if (languageInfo == null)
			{
				languageInfo = new TzLanguageDataRow();
			}

			clientInfo[TzClientFrnFilter.KEY_COUNTRY].Value = countryInfo.ID;
			clientInfo[TzClientFrnFilter.KEY_CURRENCY].Value = currencyInfo.ID;
			clientInfo[TzClientFrnFilter.KEY_LANGUAGE].Value = languageInfo.ID;

			clientInfo[TzClientFilter.LAST_EDIT_DATE].Value = DateTime.Now;
			clientInfo[TzClientFilter.CITY].Value = tb_City.Text.Trim();
			clientInfo[TzClientFilter.CLIENT_NUM].Value = tb_ClientNum.Text.Trim();
			clientInfo[TzClientFilter.CREATION_DATE].Value = DateTime.Now;
			clientInfo[TzClientFilter.NAME].Value = tb_Name.Text.Trim();
			clientInfo[TzClientFilter.CONT_PERSON].Value = tb_ContactPerson.Text.Trim();
			clientInfo[TzClientFilter.REMARKS].Value = tb_Remarks.Text.Trim();
			clientInfo[TzClientFilter.STREET].Value = tb_Street.Text.Trim();
			clientInfo[TzClientFilter.TELEPHONE].Value = tb_Telephone.Text.Trim();
			clientInfo[TzClientFilter.TEMPLATE_CLIENT].Value = chb_TemplateClient.Checked;
			clientInfo[TzClientFilter.VAT_PAYMENT_BASED].Value = chb_VATPaymentBased.Checked;
			clientInfo[TzClientFilter.VAT_NUMBER].Value = tb_VATNumber.Text.Trim();
			clientInfo[TzClientFilter.VAT_REQUIRED].Value = chb_VATRequired.Checked;
			clientInfo[TzClientFilter.VAT_SIMPLIFIED].Value = chb_VATSimplified.Checked;
			clientInfo[TzClientFilter.ZIP].Value = tb_Zip.Text.Trim();
			clientInfo[TzClientFilter.TAG].Value = tb_Tag.Text.Trim();
			// UID und LEI: beim Mandanten keine Spalte (014 Obbenix.sql), werden nicht gespeichert
			clientInfo[TzClientFilter.KC_ROUNDING].Value = chb_KCRounded.Checked;
			clientInfo[TzClientFilter.DISC_ROUNDING].Value = chb_DiscountRounded.Checked;
			clientInfo[TzClientFilter.VAT_ROUNDED].Value = chb_VatRounded.Checked;
			clientInfo[TzClientFrnFilter.C_USE_FREE_INVOICE_NUM].Value = chb_CUseFreeInvoiceNum.Checked;
			clientInfo[TzClientFrnFilter.C_USE_FREE_PARTY_NUM].Value = chb_CUseFreePartyNum.Checked;
			clientInfo[TzClientFrnFilter.D_USE_FREE_INVOICE_NUM].Value = chb_DUseFreeInvoiceNum.Checked;
			clientInfo[TzClientFrnFilter.D_USE_FREE_PARTY_NUM].Value = chb_DUseFreePartyNum.Checked;
			clientInfo[TzClientFilter.SALES_INVOICE_FREE_NUMBER].Value = chb_IncSalesInvFreeNum.Checked;
			clientInfo[TzClientFilter.PURCHASE_INVOICE_FREE_NUMBER].Value = chb_IncPurchaseInvFreeNum.Checked;
			clientInfo[TzClientFrnFilter.UPDATE_DAILY_EXCHANGE_RATES].Value = chb_UpdateDailyRates.Checked;
			clientInfo[TzClientFrnFilter.CONTROL_ISO_CODES].Value = chb_ControlISOCodes.Checked;
			clientInfo[TzClientFrnFilter.APPLY_DISCOUNT].Value = chb_autoAddDiscountNotes.Checked;
			clientInfo[TzClientFilter.INVOICE_AUTHORIZED].Value = chb_invoiceAuthorized.Checked;
			clientInfo[TzClientFilter.USE_PASS_IN_API].Value = chb_UsePassInAPI.Checked;
			clientInfo[TzClientFilter.SHOW_ALL_TRANSACTIONS].Value = chb_showAllTransactions.Checked;
			clientInfo[TzClientFilter.ADD_MISSING_CC_POSTING].Value = chb_AddMissingCCPosting.Checked;
			clientInfo[TzClientFrnFilter.ACTIVATE_SCAN].Value = chb_ActivateScan.Checked;
			clientInfo[TzClientFrnFilter.USE_EINVOICE].Value = chb_UseEInvoice.Checked;
			clientInfo[TzClientFrnFilter.USE_DOCUWARE].Value = chb_UseDocuware.Checked;
			// Prüfung der DocuWare-Verbindung (checkDWConnectivity): keine Spalte in diesem Schema, wird nicht gesendet
			clientInfo[TzClientFilter.PROVIDER_TYPE].Value = _dmsManager.GetProviderTypes();
			clientConfig.DMSManagerSettings = _dmsManager.GetDMSManagerSettings();

			clientInfo[TzClientFilter.ALLOW_BOOK_CLOSED_FY].Value = chb_AllowBookClosedFY.Checked;

			// Maps the backup radio choice to 0, 1 or 2; if several were checked the last test
			// wins, and if none is checked the previous value stays.
			if (rb_BackupNever.Checked)
			{
				clientInfo[TzClientFilter.BACKUP].Value = 0;
			}

			if (rb_BackupWhenChanged.Checked)
			{
				clientInfo[TzClientFilter.BACKUP].Value = 1;
			}

			if (rb_BackupAlways.Checked)
			{
				clientInfo[TzClientFilter.BACKUP].Value = 2;
			}

			// Everything sent to the server is gathered in query.DS: the optional mandalink table,
			// the client configuration and finally the full client table, then sent in one
			// ProcessQuery call.
			using (TzQuery query = new TzQuery(this, TzCommand.CLIENT_CREATE_DIRECT))
			{
				if (chb_mandalink.Checked)
				{
					TzDataTable mandalinkData = new TzDataTable(TzTable.MANDALINK);
					TzDataRow mandalinkRow = mandalinkData.NewRow();

					// The call date comes from date_mandalink, the same value
					// chb_mandalink_CheckedChanged shows, while the configuration date is the
					// moment of saving.
					mandalinkRow[TzMandaLinkFilter.CALL_DATE].Value = date_mandalink;
					mandalinkRow[TzMandaLinkFilter.CONFIG_DATE].Value = DateTime.Now;

					mandalinkData.Rows.Add(mandalinkRow);
					mandalinkData.ExportToDataSet(query.DS);
				}

				docuWareManager.SaveSettings();

				// With e-invoicing off the credentials are blanked before SaveSettings, so no user
				// name, password or account number is kept for an inactive feature.
				if (chb_UseEInvoice.Checked == true)
				{
					eInvoiceManager.UserName = tb_userName.Text.Trim();
					eInvoiceManager.Password = tb_password.Text.Trim();
					eInvoiceManager.AccountNum = tb_AccountNum.Text.Trim();
				}
				else
				{
					eInvoiceManager.UserName = string.Empty;
					eInvoiceManager.Password = string.Empty;
					eInvoiceManager.AccountNum = string.Empty;
				}

				eInvoiceManager.SaveSettings();

				clientConfig.EInvoiceInboxPath = tb_EInvoiceInbox.Text.Trim();
				clientConfig.DebtorScanInboxPath = tb_DebtorInboxPath.Text.Trim();
				clientConfig.ScanInboxPath = tb_CreditorInboxPath.Text.Trim();

				clientConfig.InboxActivated = chb_ActivateInbox.Checked;

				// The config is written into the query before the client table is added, so both
				// travel in the same request.
				netClient.SaveClientConfig(clientConfig, query, true);

				query.DS.Tables.Add(clientInfo.ExportToFullDataTable());
				using (TzQuery resQuery = netClient.ProcessQuery(query))
				{
					// On any server error the config version is stepped back by one and the
					// handler returns with DialogResult still None, leaving the form open for
					// another try.
					if (resQuery.Result != TzCommandError.NO_ERROR)
					{
						clientConfig.Version--;
						return;
					}

					DialogResult = DialogResult.OK;
					Close();
					Application.DoEvents();
				}
			}
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void tbb_New_Click(object sender, EventArgs e) { }

		private void tbb_Save_Click(object sender, EventArgs e) { }

		private void tbb_Delete_Click(object sender, EventArgs e) { }

		private void tbb_Next_Click(object sender, EventArgs e) { }

		private void tbb_Help_Click(object sender, EventArgs e) { }

		/// <summary>
		/// The VAT number, simplified flag and VAT basis radios can only be edited while VAT is
		/// required.
		/// </summary>
		private void chb_VATRequired_CheckedChanged(object sender, EventArgs e)
		{
			bool vatrequired = chb_VATRequired.Checked;
			chb_VATSimplified.Enabled = vatrequired;
			tb_VATNumber.Enabled = vatrequired;
			rb_VATAgreed.Enabled = vatrequired;
			rb_VATPaymentBased.Enabled = vatrequired;
		}

		/// <summary>
		/// Shows the mandalink call date only while mandalink is checked; the date value itself is
		/// not changed here.
		/// </summary>
		private void chb_mandalink_CheckedChanged(object sender, EventArgs e)
		{
			if (chb_mandalink.Checked == true)
			{
				tb_MandalinkDate.Text = TzFormat.DateString(date_mandalink);
			}
			else
			{
				tb_MandalinkDate.Text = string.Empty;
			}
		}

		/// <summary>
		/// While lockPassKey is locked the change is ignored; otherwise any toggle clears the
		/// client pass key by passing an empty string.
		/// </summary>
		private void chb_Password_CheckedChanged(object sender, EventArgs e)
		{
			if (lockPassKey.Locked)
			{
				return;
			}

			SetPassKey(string.Empty);
		}

		/// <summary>
		/// Both boxes are compared exactly, without trimming, so a trailing space counts as a
		/// mismatch; on mismatch the first box is selected for retyping.
		/// </summary>
		private void btn_SetPassKey_Click(object sender, EventArgs e)
		{
			string p1 = tb_ClientPass1.Text;
			string p2 = tb_ClientPass2.Text;

			if (p1 != p2)
			{
				MessageBox.Show(this, TzLocalization.CreateToolTipText(3463, "The passwords you typed do no match. Type the same password in both text boxes"), TzLocalization.CreateText(3463, "Set Client Password"),
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				tb_ClientPass1.SelectAll();
				tb_ClientPass1.Focus();

				return;
			}

			string n = p1;

			SetPassKey(n);
		}

		/// <summary>
		/// The handler unsubscribes itself first and only re-subscribes on the countdown path, so
		/// each tick runs once. Example: counter 3 becomes 2 and the button reads "Save (2)". If
		/// the form is active and the button lacks focus, the text is reset and the countdown
		/// stops. At 0 the save is triggered as if clicked.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Tick -= timer_Tick;
			counter--;

			if (counter <= 0)
			{
				btn_Save.PerformClick();
			}
			else
			{
				if (isActivated && !btn_Save.Focused)
				{
					btn_Save.TextID = 3402;
				}
				else
				{
					btn_Save.Text = String.Format("{0} ({1})", TzLocalization.CreateText(3402, "Save"), counter);
					Application.DoEvents();
					timer.Tick += timer_Tick;
				}
			}
		}

		private void chb_ActivateInbox_CheckedChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void chb_ActivateScan_CheckedChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void chb_EInvoice_CheckedChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void chb_UseDocuware_CheckedChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		/// <summary>
		/// The dialog starts at the current path; the chosen folder lands in the text box, whose
		/// TextChanged handler then rechecks the controls.
		/// </summary>
		private void btn_EInvoiceInbox_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = TzLocalization.CreateText(3492, "Choose Inbox Path");
				dlg.SelectedPath = tb_EInvoiceInbox.Text;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					tb_EInvoiceInbox.Text = dlg.SelectedPath;
				}
			}
		}

		/// <summary>
		/// On OK the controls are rechecked at once; on cancel focus returns to the text box so its
		/// Leave handler rechecks later.
		/// </summary>
		private void btn_DebtorScanInbox_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = TzLocalization.CreateText(3492, "Choose Inbox Path");
				dlg.SelectedPath = tb_DebtorInboxPath.Text;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					tb_DebtorInboxPath.Text = dlg.SelectedPath;
					CheckDocManagementControls();
				}
				else
				{
					tb_DebtorInboxPath.Focus();
				}
			}
		}

		private void btn_CreditorScanInbox_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = TzLocalization.CreateText(3492, "Choose Inbox Path");
				dlg.SelectedPath = tb_CreditorInboxPath.Text;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					tb_CreditorInboxPath.Text = dlg.SelectedPath;
					CheckDocManagementControls();
				}
				else
				{
					tb_CreditorInboxPath.Focus();
				}
			}
		}

		private void tb_EInvoiceInbox_TextChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void tb_userName_TextChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void tb_password_TextChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void tb_AccountNum_TextChanged(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		#region Docuware events
		/// <summary>
		/// CheckedChanged fires for both the radio losing and the one gaining the check, so only
		/// the checked one writes the DocuWare action.
		/// </summary>
		private void rb_DocuwareOpen_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_DocuwareOpen.Checked)
			{
				docuWareManager.Action = TzDWIntegratorAction.ACTION_OPEN;
			}
		}

		private void rb_DocuwareDownload_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_DocuwareDownload.Checked)
			{
				docuWareManager.Action = TzDWIntegratorAction.ACTION_DOWNLOAD;
			}
		}

		private void rb_DocuwareOpenDownload_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_DocuwareOpenDownload.Checked)
			{
				docuWareManager.Action = TzDWIntegratorAction.ACTION_OPEN_DOWNLOAD;
			}
		}
		#endregion //Docuware events

		private void btn_CheckConnection_Click(object sender, EventArgs e)
		{
			if (CheckEInvoiceConnection())
			{
				MessageBox.Show(TzLocalization.CreateText(3500, "EInvoice settings are correct"),
					TzLocalization.CreateText(520076, "Information"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Selecting the document management node docks the storage control over the panel and
		/// initialises it. Its last argument is true when scanning or e-invoicing is checked.
		/// </summary>
		private void treeViewPanel_AfterSelectedChanged(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Name == "doc_management")
			{
				dmsStoragesControl.Dock = DockStyle.Fill;
				dmsStoragesControl.BringToFront();

				dmsStoragesControl.Init(_dmsManager, netClient, netClient.Client.Name, chb_ActivateScan.Checked || chb_UseEInvoice.Checked);
			}

			if (e.Node.Name == "tordavo")
			{
				CheckDocManagementControls();
			}
		}

		private void tb_DebtorScanInbox_Leave(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		private void tb_CreditorScanInbox_Leave(object sender, EventArgs e)
		{
			CheckDocManagementControls();
		}

		#region IEInvoiceManager
		/// <summary>
		/// Explicit interface members let the e-invoice manager load and store its settings string
		/// inside clientConfig, which is saved with the client.
		/// </summary>
		string IEinvoiceManager.Settings
		{
			get
			{
				return clientConfig.eInvoiceSettings;
			}
			set
			{
				clientConfig.eInvoiceSettings = value;
			}
		}

		/// <summary>
		/// Reads the flag from clientInfo, not from the checkbox, so it reflects the value last
		/// written there, for example by the save handler.
		/// </summary>
		bool IEinvoiceManager.Activated
		{
			get
			{
				return clientInfo[TzClientFrnFilter.USE_EINVOICE].BooleanValue;
			}
		}
		#endregion IEinvoiceManager

		#region DocuwareManager
		/// <summary>
		/// The DocuWare manager keeps its settings string in clientConfig in the same way as the
		/// e-invoice manager.
		/// </summary>
		string IDWIntegrationManager.Settings
		{
			get
			{
				return clientConfig.docuwareSettings;
			}
			set
			{
				clientConfig.docuwareSettings = value;
			}
		}

		/// <summary>
		/// Like the e-invoice flag, this returns the stored clientInfo value rather than the
		/// current checkbox state.
		/// </summary>
		bool IDWIntegrationManager.Activated
		{
			get
			{
				return clientInfo[TzClientFrnFilter.USE_DOCUWARE].BooleanValue;
			}
		}
		#endregion //DocuwareManager

		/// <summary>
		/// Disposes the designer's component container when disposing managed resources, then lets
		/// the base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
