/*
 * Fills a client detail dialog from a DataSet of named tables and validates the dialog's input.
 * FillData reads the client row, loads that client's configuration into e-invoice and
 * document-management managers, and copies flags, texts, timestamps and lookup lists into the
 * controls. CheckClient, called from the name box's TextChanged handler, enables Save only while a
 * name is present. SetPassKey sends the pass key to the server and then updates the pass-key
 * checkbox and boxes from the result. The three e-invoice checks test the credential boxes
 * locally, then the settings, then the connection, and each check reports its own errors.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormClientDetail : TzFormModify, IEinvoiceManager, IDWIntegrationManager
    {
        #region Events

        public void FillData
        (
            DataSet ds, ClientAction action = ClientAction.NONE, object data = null
        )
        {
            // The optional data argument is kept in a field and is not used anywhere else in
            // FillData.
            _addonsData = data;

            // Most tables and their first rows are indexed directly. A missing table or an empty
            // Current, Client or FiscalYearInfo table throws here or below. MandaLink is the only
            // table checked for null.
            DataTable current = ds.Tables["Current"];
            DataTable clientTable = ds.Tables["Client"];
            DataTable country = ds.Tables["Country"];
            DataTable currency = ds.Tables["Currency"];
            DataTable language = ds.Tables["Language"];
            DataTable fiscalYearInfo = ds.Tables["FiscalYearInfo"];
            var isDefault = new TzDataTable(TzTable.IsDefault, ds);
            DataTable mandalink = ds.Tables["MandaLink"];

            // The fiscal year start is the fallback MandaLink date when the client has no
            // MandaLink row.
            var docFrom = (DateTime) fiscalYearInfo.Rows[0]["docdateFrom"];
            _ = (DateTime) fiscalYearInfo.Rows[0]["docdateUntil"];

            // The DataTableCollection indexer returns null for a table the set does not contain,
            // so an absent MandaLink table counts the same as an empty one.
            bool hasMandaLink = mandalink != null && mandalink.Rows.Count > 0;
            clientInfo.Import(clientTable.Rows[0], false);
            // For the client the session is connected to, the live config and managers from
            // netClient are reused. Any other client gets fresh instances, so loading this
            // client's config string does not overwrite the active client's objects.
            var isCurrentClient = netClient.Client.Guid == clientInfo.Guid;
            clientConfig = isCurrentClient ? netClient.ClientCfg : new TzClientConfig();
            eInvoiceManager = isCurrentClient ? netClient.EInvoiceManager : new EInvoiceManager(this);
            docuWareManager = isCurrentClient
                ? netClient.DocuWareManager
                : new TzDWIntegrationManager(this);
            var clientConfigString = current.Rows[0]["clientConfigString"].ToString();
            // Parses the stored config string into clientConfig and the two managers. This must
            // run before any of them is read below.
            netClient.LoadClientConfig(clientConfig, clientConfigString, eInvoiceManager,
                docuWareManager, clientInfo);
            // LoadSettings is called with false, and afterwards its user name, password and
            // account number are read into the e-invoice boxes.
            eInvoiceManager.LoadSettings(false);
            tb_userName.Text = eInvoiceManager.UserName;
            tb_password.Text = eInvoiceManager.Password;
            tb_AccountNum.Text = eInvoiceManager.AccountNum;
            tb_EInvoiceInbox.Text = clientConfig.EInvoiceInboxPath;
            tb_DebtorInboxPath.Text = clientConfig.DebtorScanInboxPath;
            tb_CreditorInboxPath.Text = clientConfig.ScanInboxPath;

            docuWareManager.LoadSettings();
            // There is no default case, so any other action value leaves all three DocuWare radio
            // buttons as they were.
            switch (docuWareManager.Action)
            {
                case TzDWIntegratorAction.OPEN:
                    rb_DocuwareOpen.Checked = true;
                    break;
                case TzDWIntegratorAction.DOWNLOAD:
                    rb_DocuwareDownload.Checked = true;
                    break;
                case TzDWIntegratorAction.OPENMD5:
                    rb_DocuwareOpenDownload.Checked = true;
                    break;
            }

            // The control is initialised after LoadSettings, so it receives the manager with its
            // settings already loaded.
            dwControl.InitControl(docuWareManager);
            CheckDocManagementControls();

            // This stores the action passed in, which defaults to NONE, for later use by the form.
            this.action = action;
            // The MandaLink checkbox is both enabled and ticked only when a MandaLink row exists.
            chb_mandalink.Enabled = hasMandaLink;
            chb_mandalink.Checked = hasMandaLink;
            if (hasMandaLink)
            {
                // Only the first MandaLink row is read, and its closed-until date is shown
                // formatted.
                var dataTable = new TzDataTable(mandalink);
                date_mandalink =
                    dataTable.Rows[0][TzMandaLinkFilter.DateClosedUntil]
                        .DateTimeValue;
                tb_MandalinkDate.Text = TzFormat.DateString(date_mandalink);
            }
            else
            {
                date_mandalink = docFrom;
                tb_MandalinkDate.Text = string.Empty;
            }

            // The default country, currency and language IDs are read from the first IsDefault row
            // and are used to preselect the combo boxes below.
            int keyCountryFID = isDefault.Rows[0][TzIsDefaultFilter.KeyCountry].IntValue;
            int keyCurrencyFID = isDefault.Rows[0][TzIsDefaultFilter.KeyCurrency].IntValue;
            int keyLanguageFID = isDefault.Rows[0][TzIsDefaultFilter.KeyLanguage].IntValue;
            // The label shows "number - name" when a number is set, for example "100 - Muster",
            // and only the name when the trimmed number is empty.
            if (string.IsNullOrEmpty(clientInfo[TzClientFilter.Number].StringTrimValue))
            {
                lbl_ClientName.Text = clientInfo[TzClientFilter.Name].StringTrimValue;
            }
            else
            {
                lbl_ClientName.Text =
                    clientInfo[TzClientFilter.Number].StringTrimValue + " - " +
                    clientInfo[TzClientFilter.Name].StringTrimValue;
            }

            chb_KCRounded.Checked =
                clientInfo[TzClientFilter.KCConvRounded].BooleanValue;
            chb_DiscountRounded.Checked =
                clientInfo[TzClientFilter.DiscountConvRounded].BooleanValue;
            chb_VatRounded.Checked =
                clientInfo[TzClientFilter.VATConvRounded].BooleanValue;
            tb_City.Text = clientInfo[TzClientFilter.City].StringTrimValue;
            tb_ClientNum.Text = clientInfo[TzClientFilter.Number].StringTrimValue;
            tb_Remarks.Text = clientInfo[TzClientFilter.Remarks].StringTrimValue;
            tb_ContactPerson.Text =
                clientInfo[TzClientFilter.ContactPerson].StringTrimValue;
            tb_Name.Text = clientInfo[TzClientFilter.Name].StringTrimValue;
            tb_Street.Text = clientInfo[TzClientFilter.Street].StringTrimValue;
            tb_Telephone.Text = clientInfo[TzClientFilter.Telephone].StringTrimValue;
            tb_VATNumber.Text = clientInfo[TzClientFilter.VATNumber].StringTrimValue;
            tb_Zip.Text = clientInfo[TzClientFilter.Zip].StringTrimValue;
            tb_Tag.Text = clientInfo[TzClientFilter.Tag].StringTrimValue;

            // UID und LEI haben beim Mandanten keine Spalte (014 Obbenix.sql: nur bei der Partei): Felder bleiben leer
            tb_UID.Text = string.Empty;
            tb_LEI.Text = string.Empty;

            chb_TemplateClient.Checked =
                clientInfo[TzClientFilter.TemplateDB].BooleanValue;
            chb_VATRequired.Checked =
                clientInfo[TzClientFilter.VATRequired].BooleanValue;
            chb_VATSimplified.Checked =
                clientInfo[TzClientFilter.VATSimple].BooleanValue;
            chb_VATPaymentBased.Checked =
                clientInfo[TzClientFilter.VATPaymentBased].BooleanValue;
            chb_DUseFreeInvoiceNum.Checked =
                isDefault.Rows[0][TzIsDefaultFilter.DebitInvoiceNumFree].BooleanValue;
            chb_DUseFreePartyNum.Checked =
                isDefault.Rows[0][TzIsDefaultFilter.DebitPartyNumFree].BooleanValue;
            chb_CUseFreeInvoiceNum.Checked =
                isDefault.Rows[0][TzIsDefaultFilter.CreditInvoiceNumFree].BooleanValue;
            chb_CUseFreePartyNum.Checked =
                isDefault.Rows[0][TzIsDefaultFilter.CreditPartyNumFree].BooleanValue;
            chb_UpdateDailyRates.Checked =
                clientInfo[TzClientFrnFilter.UpdateDailyRates].BooleanValue;
            chb_ControlISOCodes.Checked =
                clientInfo[TzClientFrnFilter.ControlISOcodes].BooleanValue;
            chb_autoAddDiscountNotes.Checked =
              clientInfo[TzClientFrnFilter.AutoAddDiscountNotes].BooleanValue;
            chb_invoiceAuthorized.Checked =
                clientInfo[TzClientFilter.InvoiceAuthorized].BooleanValue;
            chb_IncSalesInvFreeNum.Checked =
                clientInfo[TzClientFilter.IncSalesInvFreeNum].BooleanValue;
            chb_IncPurchaseInvFreeNum.Checked =
                clientInfo[TzClientFilter.IncPurchaseInvFreeNum].BooleanValue;
            chb_UsePassInAPI.Checked =
                clientInfo[TzClientFilter.UsePassKeyInAPI].BooleanValue;
            chb_showAllTransactions.Checked =
                clientInfo[TzClientFilter.ShowAllTransactions].BooleanValue;
            chb_AddMissingCCPosting.Checked =
                clientInfo[TzClientFilter.AddMissingCCPosting].BooleanValue;
            chb_ActivateScan.Checked =
                clientInfo[TzClientFrnFilter.ActivateAIScanEnd].BooleanValue;
            chb_UseEInvoice.Checked =
                clientInfo[TzClientFrnFilter.EInvoiceActive].BooleanValue;
            chb_UseDocuware.Checked =
                clientInfo[TzClientFrnFilter.DWIntegratorActive].BooleanValue;
            chb_AllowBookClosedFY.Checked =
                clientInfo[TzClientFilter.AllowBookingInClosedFY].BooleanValue;

            // The DMS manager is built from the loaded config's settings and is queried at the end
            // for isAnyDMSUsed.
            _dmsManager = new DMSManager(clientConfig.DMSManagerSettings);

            // A timestamp at or below the SQL Server minimum datetime is treated as never set, and
            // its box is left empty.
            if (clientInfo[TzClientFilter.BackupTimestamp].DateValue <= SqlDateTime.MinValue.Value)
            {
                tb_BackupTS.Text = string.Empty;
            }
            else
            {
                tb_BackupTS.Text =
                    TzFormat.DateString(
                        clientInfo[TzClientFilter.BackupTimestamp].DateTimeValue);
            }

            if (clientInfo[TzClientFilter.CheckTimestamp].DateValue <= SqlDateTime.MinValue.Value)
            {
                tb_LasttimeStamp.Text = string.Empty;
            }
            else
            {
                tb_LasttimeStamp.Text =
                    TzFormat.DateString(
                        clientInfo[TzClientFilter.CheckTimestamp].DateTimeValue);
            }

            // The stored integer is cast to the enum. A value that matches none of the three cases
            // leaves all backup radio buttons unchanged.
            TzXMLBackupState xmlBackupState = (TzXMLBackupState) clientInfo[TzClientFilter.XMLBackupState].IntValue;
            switch (xmlBackupState)
            {
                case TzXMLBackupState.NEVER:
                    rb_BackupNever.Checked = true;
                    break;
                case TzXMLBackupState.WHENCHANGED:
                    rb_BackupWhenChanged.Checked = true;
                    break;
                case TzXMLBackupState.ALWAYS:
                    rb_BackupAlways.Checked = true;
                    break;
            }

            // Country and language lists start with an empty row selected at index 0, so an
            // unknown default ID shows blank. Country and language are matched by ID, and a later
            // duplicate ID overrides an earlier match.
            cb_KeyCountry.Items.Clear();
            // leeren Eintrag anhängen
            cb_KeyCountry.Items.Add(new TzCountryDataRow());
            cb_KeyCountry.SelectedIndex = 0;
            foreach (DataRow row in country.Rows)
            {
                var tzCountryDataRow = new TzCountryDataRow();
                tzCountryDataRow.Import(row, false);
                var index = cb_KeyCountry.Items.Add(tzCountryDataRow);
                if (tzCountryDataRow.ID == keyCountryFID)
                {
                    cb_KeyCountry.SelectedIndex = index;
                }
            }

            // Currency has no empty entry. Clear resets SelectedIndex to -1, so if no currency ID
            // matches the default, nothing is selected.
            cb_KeyCurrency.Items.Clear();
            foreach (DataRow row in currency.Rows)
            {
                var tzCurrencyDataRow = new TzCurrencyDataRow();
                tzCurrencyDataRow.Import(row, false);
                var index = cb_KeyCurrency.Items.Add(tzCurrencyDataRow);
                if (tzCurrencyDataRow.ID == keyCurrencyFID)
                {
                    cb_KeyCurrency.SelectedIndex = index;
                }
            }

            cb_KeyLanguage.Items.Clear();
            cb_KeyLanguage.Items.Add(new TzLanguageDataRow());
            cb_KeyLanguage.SelectedIndex = 0;
            foreach (DataRow row in language.Rows)
            {
                var tzLanguageDataRow = new TzLanguageDataRow();
                tzLanguageDataRow.Import(row, false);
                var index = cb_KeyLanguage.Items.Add(tzLanguageDataRow);
                if (tzLanguageDataRow.ID == keyLanguageFID)
                {
                    cb_KeyLanguage.SelectedIndex = index;
                }
            }

            // The pass-key controls are changed between Lock and Unlock, with Unlock in finally so
            // that an exception cannot leave the lock held.
            lockPassKey.Lock();
            try
            {
                // The stored key itself is not loaded. When a key is in use, both boxes receive
                // fixed texts and the checkbox stays enabled. Otherwise the checkbox is cleared
                // and disabled.
                if (clientInfo[TzClientFrnFilter.UsePassKey].BooleanValue)
                {
                    chb_ClientPassKey.Checked = true;
                    tb_ClientPass1.Text = "PASSWORD1";
                    tb_ClientPass2.Text = "PASSWORD2";
                    chb_ClientPassKey.Enabled = true;
                }
                else
                {
                    chb_ClientPassKey.Checked = false;
                    chb_ClientPassKey.Enabled = false;
                }
            }
            finally
            {
                lockPassKey.Unlock();
            }

            FillModifyInfo(clientInfo[TzClientFrnFilter.Creator].StringValue,
                clientInfo[TzClientFilter.ModifyDate].DateTimeValue);
            // Remembers the name as loaded so that later code can compare it with the edited name.
            prevName = tb_Name.Text;

            // This is true when any of the three DMS settings is non-null or at least one report
            // setting exists.
            isAnyDMSUsed = _dmsManager.TransactionSettings != null ||
                           _dmsManager.ReceivablesSettings != null ||
                           _dmsManager.PayablesSettings != null ||
                           _dmsManager.GetReportSettings().Any();
            chb_ActivateInbox.Checked = clientConfig.InboxActivated;
        }

        /// <summary>
        /// The name is required: an empty or whitespace name turns its label red and disables Save,
        /// except in debug mode, where Save stays enabled.
        /// </summary>
        private void CheckClient()
        {
            var enabled = true;
            if (string.IsNullOrWhiteSpace(tb_Name.Text) && !TzTypesSettings.isDebugMode)
            {
                lbl_Name.ForeColor = Color.Red;
                enabled = false;
            }
            else
            {
                lbl_Name.ForeColor = SystemColors.ControlText;
            }

            btn_Save.Enabled = enabled;
        }

        /// <summary>
        /// A null or empty passKey removes the client's pass key, and any other value sets it.
        /// </summary>
        private void SetPassKey(string passKey)
        {
            var empty = string.IsNullOrEmpty(passKey);
            // The request is a single-row "Client" table holding the client GUID and the key, sent
            // with the SET_PASS_KEY command. Both the request and the reply are disposed by the
            // using blocks.
            using (var tzQuery = new TzQuery(IxtaVik.TzCommand.SET_PASS_KEY))
            {
                var dataTable = tzQuery.DS.Tables.Add("Client");
                dataTable.Columns.Add("clientGUID", typeof(Guid));
                dataTable.Columns.Add("passKey", typeof(string));
                var dataRow = dataTable.NewRow();
                dataRow["clientGUID"] = clientInfo.GUID;
                dataRow["passKey"] = passKey;
                dataTable.Rows.Add(dataRow);
                using (TzQuery newClient = netClient.ProcessQuery(tzQuery))
                {
                    lockPassKey.Lock();
                    try
                    {
                        // On success the checkbox shows whether a key now exists. Removing a key
                        // also clears both boxes and disables the checkbox.
                        if (newClient.Result == TzCommandError.NONE)
                        {
                            chb_ClientPassKey.Checked = !empty;
                            if (empty)
                            {
                                tb_ClientPass1.Text = tb_ClientPass2.Text = string.Empty;
                                chb_ClientPassKey.Enabled = false;
                            }
                            else
                            {
                                chb_ClientPassKey.Enabled = true;
                            }
                        }
                        else
                        {
                            // On failure the checkbox returns to its earlier state. For example,
                            // if a removal (empty = true) fails, the checkbox stays checked. If
                            // setting a key (empty = false) fails, the checkbox is unchecked.
                            chb_ClientPassKey.Checked = empty;
                        }
                    }
                    finally
                    {
                        lockPassKey.Unlock();
                    }
                }
            }
        }

        /// <summary>
        /// Both fields are always checked, so every error is marked at once. errorText keeps only
        /// the last message and serves only as a flag. The result is true only when the trimmed
        /// user name and account number are both non-empty. The password is not checked here.
        /// </summary>
        private bool CheckEInvoiceCredentials()
        {
            string errorText = null;
            if (string.IsNullOrEmpty(tb_userName.Text.Trim()))
            {
                errorText = TzLocalization.CreateText(3488, "User Name is empty");
                errorProvider.SetError(tb_userName, errorText);
                lbl_UserName.ForeColor = Color.Red;
            }
            else
            {
                // Setting an empty string clears the error icon left by an earlier failed check.
                errorProvider.SetError(tb_userName, "");
                lbl_UserName.ForeColor = Color.Black;
            }

            if (string.IsNullOrEmpty(tb_AccountNum.Text.Trim()))
            {
                errorText = TzLocalization.CreateText(3489, "Account Num is empty");
                errorProvider.SetError(tb_AccountNum, errorText);
                lbl_AccountNum.ForeColor = Color.Red;
            }
            else
            {
                errorProvider.SetError(tb_AccountNum, "");
                lbl_AccountNum.ForeColor = Color.Black;
            }

            return errorText == null;
        }

        /// <summary>
        /// The manager validates the trimmed user name, password and account number. It returns an
        /// exception on failure and null when the settings are valid.
        /// </summary>
        private bool CheckEInvoiceSettings()
        {
            Exception error = eInvoiceManager.CheckSettings(tb_userName.Text.Trim(),
                tb_password.Text.Trim(), tb_AccountNum.Text.Trim());
            if (error != null)
            {
                // Switches to the e-invoice panel so that the focused box is visible behind the
                // message.
                if (treeViewPanel.SelectedPanel != einvoices)
                {
                    treeViewPanel.SelectedPanel = einvoices;
                }

                tb_userName.Focus();
                MessageBox.Show(this, error.Message, TzLocalization.CreateText(3490, "E-Invoice credentials"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Focus is set again after the modal box closes, so the user name box has focus
                // when the user returns to the dialog.
                tb_userName.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// This follows the same flow as CheckEInvoiceSettings but runs the connection check, and
        /// it shows the error through TzFormException instead of a plain message box.
        /// </summary>
        private bool CheckEInvoiceConnection()
        {
            Exception error = eInvoiceManager.CheckConnection(tb_userName.Text.Trim(),
                tb_password.Text.Trim(), tb_AccountNum.Text.Trim());
            if (error != null)
            {
                if (treeViewPanel.SelectedPanel != einvoices)
                {
                    treeViewPanel.SelectedPanel = einvoices;
                }

                tb_userName.Focus();
                TzFormException.ShowException(error, this, TzLocalization.CreateText(3490, "E-Invoice credentials"));
                tb_userName.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-runs the name check on each edit, so the Save button follows the name box as the user
        /// types.
        /// </summary>
        private void tb_Name_TextChanged(object sender, EventArgs e)
        {
            CheckClient();
        }
        #endregion
    }
}
