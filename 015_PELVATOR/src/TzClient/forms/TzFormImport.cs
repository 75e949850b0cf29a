/*
 * Handles the import wizard's control and page events and the callbacks from its parser, network
 * client and progress timer. Radio buttons and check boxes write the user's choices into Settings,
 * but only while lockControls is unlocked. Page handlers move the wizard from Source to Second (or
 * straight to Parsing) to Importing, pushing each page they leave onto a stack that the Back
 * handlers pop. Parser-thread callbacks are marshalled onto the UI thread through the form, or
 * through its owner while the form is hidden. A timer drives the parsing progress and the
 * countdown captions for confirmation, finish and cancel, and the server's beforeImport reply
 * starts that confirmation phase.
 */
using ATM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using TelbeNix;
using PelvaTor.Classes.Extensions;


namespace PelvaTor {
    public partial class TzFormImport : TzForm {
        /// <summary>
        /// Only the radio button that became checked acts. m_LockEncoding keeps this handler from
        /// running again while it changes cb_Encoding. Windows ANSI selects the system default code
        /// page and PC8 selects the DOS code page set in TzTypesSettings.
        /// </summary>
        private void rb_Encoding_CheckedChanged(object sender, EventArgs e) {
            if (!((TzRadioButton)sender).Checked || !m_LockEncoding.Unlocked) {
                return;
            }
            m_LockEncoding.Lock();
            if (rb_WindowsANSI.Checked) {
                cb_Encoding.SelectedItem = hashEncoding[Encoding.Default.CodePage];
            }
            else if (rb_PC8.Checked) {
                cb_Encoding.SelectedItem = hashEncoding[TzTypesSettings.DOSCodePage];
            }
            // If the combo box has no selection, Encoding.Default's code page is the one stored.
            Encoding encoding = Encoding.Default;
            if (cb_Encoding.SelectedItem != null) {
                encoding = ((TzEncodingInfo)cb_Encoding.SelectedItem).Value;
            }
            // The code page goes into Settings only while lockControls is unlocked, so changes
            // made while it is locked affect only the controls.
            if (lockControls.Unlocked) {
                Settings.CodePage = encoding.CodePage;
            }
            m_LockEncoding.Unlock();
        }

        /// <summary>
        /// Both currency radio buttons share this handler, and the chooser button is enabled only
        /// for a currency file.
        /// </summary>
        private void rb_DefaultCurrency_CheckedChanged(object sender, EventArgs e) {
            btn_ChooseCurrency.Enabled = rb_FileCurrency.Checked;
            if (lockControls.Unlocked) {
                Settings.UseDefaultCurrencyConvert = rb_DefaultCurrency.Checked;
                // Locking around the text change keeps any handler guarded by lockControls from
                // writing to Settings during this update. The box is emptied for the default
                // currency and shows the stored path otherwise.
                lockControls.Lock();
                tb_FileNameCurrency.Text = Settings.UseDefaultCurrencyConvert ? string.Empty : Settings.CurrencyConvertPath;
                lockControls.Unlock();
                CheckPageSecond();
            }
        }

        /// <summary>
        /// Only the newly checked radio button acts. FillNumbers runs after the choice is stored.
        /// </summary>
        private void rb_StartNumbers_CheckedChanged(object sender, EventArgs e) {
            if (!((TzRadioButton)sender).Checked) {
                return;
            }
            if (lockControls.Unlocked) {
                Settings.UseCustomStartNumbers = rb_UseCustomStartNumbers.Checked;
                FillNumbers();
            }
            // The read-only state is set even when controls are locked, so the three number
            // editors always follow the radio buttons. They are editable only when custom numbers
            // are chosen.
            bool b = (de_PayablesNum.ReadOnly = (de_ReceivablesNum.ReadOnly = rb_UseCurrentStartNumbers.Checked));
            de_AddressNum.ReadOnly = b;
        }

        /// <summary>
        /// Settings.UseFibuDatum is cleared here and set by rb_FibuDatum, each only while controls
        /// are not locked.
        /// </summary>
        private void rb_Datum_CheckedChanged(object sender, EventArgs e) {
            if (!lockControls.Locked) {
                Settings.UseFibuDatum = false;
            }
        }

        private void rb_FibuDatum_CheckedChanged(object sender, EventArgs e) {
            if (!lockControls.Locked) {
                Settings.UseFibuDatum = true;
            }
        }

        #region Private methods

        /// <summary>
        /// The timer stops at the start of every tick and is restarted only when work continues, so
        /// ticks never overlap and returning ends the loop. On the parsing page each tick advances
        /// parsing. Elsewhere, timeout counts down one step per tick for the confirmation, finish
        /// or cancel countdown.
        /// </summary>
        private void timerProgress_Tick(object sender, EventArgs e) {
            timerProgress.Stop();
            if (wizard.Page == wp_Parsing) {
                ParsingProcess();
                timerProgress.Start();
            }
            else {
                // The focus check follows the active mode: the Finish button when finishing,
                // otherwise the Cancel button.
                bool focused = (isNeedFinish ? wizard.FinishFocused : wizard.CancelFocused);
                if (isNeedConfirmation) {
                    // During confirmation the window is restored and activated whenever the count
                    // is a multiple of 60. Starting from 120, that happens at 120, 60 and 0.
                    if (timeout % 60 == 0) {
                        if (base.WindowState == FormWindowState.Minimized) {
                            base.WindowState = FormWindowState.Normal;
                        }
                        base.Activate();
                    }
                    timeout--;
                    // When a confirmation countdown runs out, only the caption is restored and no
                    // action is taken.
                    if (timeout < 0) {
                        wizard.RestoreCancelCaption();
                        return;
                    }
                    wizard.SetCancelCaption($"{TzLocalization.CreateText(520001, "Cancel")} ({timeout})");
                    timerProgress.Start();
                    return;
                }
                if (isNeedFinish) {
                    timeout--;
                    // When the finish countdown passes zero, the wizard advances by itself. If the
                    // user moved focus off Finish after activation, the countdown stops and the
                    // caption is restored instead.
                    if (timeout < 0) {
                        wizard.RestoreFinishCaption();
                        wizard.Next();
                        return;
                    }
                    if (isActivated && !focused) {
                        wizard.RestoreFinishCaption();
                        return;
                    }
                    wizard.SetFinishCaption($"{TzLocalization.CreateText(520030, "Finish")} ({timeout})");
                    timerProgress.Start();
                    return;
                }
                if (isNeedCancel) {
                    timeout--;
                    // When the cancel countdown passes zero, the wizard is cancelled. If focus has
                    // moved away from Cancel, the countdown stops.
                    if (timeout < 0) {
                        wizard.RestoreCancelCaption();
                        wizard.Cancel();
                        return;
                    }
                    if (isActivated && !focused) {
                        wizard.RestoreCancelCaption();
                        return;
                    }
                    wizard.SetCancelCaption($"{TzLocalization.CreateText(520001, "Cancel")} ({timeout})");
                    timerProgress.Start();
                }
            }
        }

        /// <summary>
        /// Raised on the parser thread. While the form is hidden, its owner is used to marshal the
        /// call onto the UI thread.
        /// </summary>
        private void parserThread_DataParsed() {
            Form con = (base.Visible ? this : base.Owner);
            if (con.InvokeRequired) {
                con.Invoke(new NullEventHandler(OnDataParsed));
            }
            else {
                OnDataParsed();
            }
        }

        private void parserThread_BreakParsed(string message, bool byUser, Exception ex) {
            Form con = (base.Visible ? this : base.Owner);
            if (con.InvokeRequired) {
                // The handler re-invokes itself on the UI thread with the same arguments.
                con.Invoke(new ParserExceptionEventHandler(parserThread_BreakParsed), new object[3] { message, byUser, ex });
            }
            else {
                // In a hidden run, the dialog ends as cancelled so the caller sees the failure.
                if (!base.Visible) {
                    base.DialogResult = DialogResult.Cancel;
                }
                // A cancellation by the user is recorded as userCancelled, and any other break as
                // internalError.
                DataParsingEnd(byUser ? ParsingResult.userCancelled : ParsingResult.internalError);
                TzUtils.SetForegroundWindow(con);
                // Breaks without an exception get a plain information box, and exceptions get the
                // exception dialog.
                if (ex == null) {
                    MessageBox.Show(con, message, TzLocalization.CreateText(150181, "Parsing Data Source"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else {
                    TzClient.ShowException(con, TzLocalization.CreateText(150181, "Parsing Data Source"), ex);
                }
            }
        }

        private void parser_InfoShowed(string message) {
            pb_Parsing.CustomText = message;
        }

        private void parser_MessageAppeared(string caption, string message, string description) {
            Form con = (base.Visible ? this : base.Owner);
            if (con.InvokeRequired) {
                con.Invoke(new ParserMessageEventHandler(parser_MessageAppeared), new object[3] { caption, message, description });
            }
            else if (base.Visible) {
                TzUtils.SetForegroundWindow(con);
                IxtaVik.TzFormException.ShowMessage(con, caption, message, description, true);
            }
        }

        /// <summary>
        /// Answers the parser's data requests with synchronous server queries. If a query does not
        /// succeed, e is left unchanged. Returned tables are copied so they stay usable after the
        /// result query is disposed. Bank and VAT requests send a one-row "Client" table holding
        /// the client guid.
        /// </summary>
        private void parserThread_NeedData(TzParserEventArgs e) {
            switch (e.TableEnum) {
                case TzTable.client: {
                    using (TzQuery clientQuery = new TzQuery(null, TzCommand.needClientData)) {
                        using TzQuery clientResult = netClient.ProcessQuery(clientQuery);
                        if (clientResult.Result == TzCommandError.success) {
                            DataTable clientTable = clientResult.DS.Tables["Client"];
                            e.DataTable = ((clientTable != null) ? clientTable.Copy() : null);
                        }
                        break;
                    }
                }
                case TzTable.bank: {
                    using (TzQuery bankQuery = new TzQuery(null, TzCommand.needBankData)) {
                        DataTable bankTable = bankQuery.DS.Tables.Add("Client");
                        bankTable.Columns.Add("clientGuid", typeof(Guid));
                        DataRow bankRow = bankTable.NewRow();
                        bankRow["clientGuid"] = e.ClientGuid;
                        bankTable.Rows.Add(bankRow);
                        using TzQuery bankResult = netClient.ProcessQuery(bankQuery);
                        if (bankResult.Result == TzCommandError.success) {
                            // The result table is assigned first and then replaced by its copy. A
                            // missing table leaves e.DataTable null.
                            bankTable = (e.DataTable = bankResult.DS.Tables["Bank"]);
                            if (bankTable != null) {
                                e.DataTable = e.DataTable.Copy();
                            }
                        }
                        break;
                    }
                }
                case TzTable.vat: {
                    using (TzQuery vatQuery = new TzQuery(null, TzCommand.needVATData)) {
                        DataTable vatTable = vatQuery.DS.Tables.Add("Client");
                        vatTable.Columns.Add("clientGuid", typeof(Guid));
                        DataRow vatRow = vatTable.NewRow();
                        vatRow["clientGuid"] = e.ClientGuid;
                        vatTable.Rows.Add(vatRow);
                        using TzQuery vatResult = netClient.ProcessQuery(vatQuery);
                        if (vatResult.Result == TzCommandError.success) {
                            vatTable = (e.DataTable = vatResult.DS.Tables["VAT"]);
                            if (vatTable != null) {
                                e.DataTable = e.DataTable.Copy();
                            }
                        }
                        break;
                    }
                }
                case TzTable.convert_schema: {
                    // With no template client configured, no template is requested. Otherwise the
                    // whole result DataSet is copied.
                    Guid clientGuid = Settings.TemplateClientGuid;
                    if (!(clientGuid != Guid.Empty)) {
                        break;
                    }
                    using TzQuery templateQuery = new TzQuery(null, TzCommand.needImportTemplate);
                    DataTable templateTable = templateQuery.DS.Tables.Add("Client");
                    templateTable.Columns.Add("clientGuid", typeof(Guid));
                    DataRow templateRow = templateTable.NewRow();
                    templateRow["clientGuid"] = clientGuid;
                    templateTable.Rows.Add(templateRow);
                    using TzQuery templateResult = netClient.ProcessQuery(templateQuery);
                    if (templateResult.Result == TzCommandError.success) {
                        e.DataSet = templateResult.DS.Copy();
                    }
                    break;
                }
            }
        }

        #region Parsing events

        private void mi_ParsingProcess_Copy_Click(object sender, EventArgs e) {
        }

        #endregion

        #region Import events

        private void mi_ImportErrors_Copy_Click(object sender, EventArgs e) {
        }

        private void mi_ImportProcess_Copy_Click(object sender, EventArgs e) {
        }

        #endregion

        #region TzWizardPage wp_Source events


        /// <summary>
        /// Returning to the first page clears the navigation history and reloads settings, as a
        /// forward entry does.
        /// </summary>
        private void wp_Source_ShowFromBack(object sender, EventArgs e) {
            stack.Clear();
            SetCaption();
            LoadSettings();
        }

        private void wp_Source_ShowFromNext(object sender, EventArgs e) {
            stack.Clear();
            SetCaption();
            LoadSettings();
        }

        private void wp_Source_CloseFromBack(object sender, PageEventArgs e) {
        }

        /// <summary>
        /// Path checks are skipped in edit mode. If validation fails, navigation is blocked, and in
        /// a hidden run the dialog ends as cancelled by the user.
        /// </summary>
        private void wp_Source_BeforeCloseFromNext(object sender, PageEventArgs e) {
            if (isEditMode) {
                return;
            }
            if (!CheckDataPath(isCheckPrivileges: false)) {
                e.Cancel = true;
                if (!base.Visible) {
                    base.DialogResult = DialogResult.Cancel;
                    isUserCancelled = true;
                }
            }
            else if (Settings.DataPath.Contains("|")) {
                string[] files = new TzImportFile
                {
                    path = Settings.DataPath
                }.GetFiles();
                DataPath = System.IO.Path.GetDirectoryName(files[0]);
            }
        }

        private void wp_Source_CloseFromNext(object sender, PageEventArgs e) {
            bool flag = (isAutoNext);
            if (flag) {
                Settings.Lock();
            }
            Settings.SystemDataState = chb_WithSystemData.CheckState;
            if (flag) {
                Settings.Unlock();
            }
            // In edit mode the second page becomes the last page. A bookkeeping CSV import skips
            // the second page and goes straight to parsing.
            wp_Second.IsFinishPage = isEditMode;
            wizard.NextEnabled = true;
            if (Settings.ImportKind == TzImportKind.bookkeeping_csv) {
                e.Page = wp_Parsing;
            }
            else {
                e.Page = wp_Second;
            }
            // The page being left is pushed once, so Back handlers can pop it.
            if (!stack.Contains(wizard.Page)) {
                stack.Push(wizard.Page);
            }
        }

        #endregion

        #region TzWizardPage wp_Second events

        private void wp_Second_ShowFromBack(object sender, EventArgs e) {
            SetCaption();
            CheckPageSecond();
        }

        private void wp_Second_ShowFromNext(object sender, EventArgs e) {
            SetCaption();
            CheckPageSecond();
        }

        /// <summary>
        /// Pops entries until wp_Second is gone, then pops the page before it. With stack Source,
        /// Second (Second on top), Second is removed and Source becomes the target.
        /// </summary>
        private void wp_Second_CloseFromBack(object sender, PageEventArgs e) {
            while (stack.Contains(wp_Second)) {
                stack.Pop();
            }
            e.Page = stack.Pop();
        }

        private void wp_Second_CloseFromNext(object sender, PageEventArgs e) {
            e.Page = wp_Parsing;
            if (!stack.Contains(wizard.Page)) {
                stack.Push(wizard.Page);
            }
        }

        /// <summary>
        /// The file check applies only when DataPath is an existing folder and csvFolder is off. An
        /// empty folder blocks navigation.
        /// </summary>
        private void wp_Second_BeforeCloseFromNext(object sender, PageEventArgs e) {
            if (isEditMode) {
                return;
            }
            if (Settings.csvFolder || !Directory.Exists(Settings.DataPath)) {
                return;
            }
            List<string> content = Settings.GetContent(true);
            if (content.Count == 0) {
                ShowMessageNoFiles();
                e.Cancel = true;
                if (!base.Visible) {
                    base.DialogResult = DialogResult.Cancel;
                    isUserCancelled = true;
                }
            }
            else if ((Settings.ImportSource != TzImportSource.dataBankFRF && Settings.ImportSource != TzImportSource.dataBankCVS) || content.Count != 1) {
                e.Cancel = true;
                base.DialogResult = DialogResult.Retry;
            }
        }
        #endregion

        #region TzWizardPage wp_Parsing events

        private void wp_Parsing_ShowFromBack(object sender, EventArgs e) {
            SetParsingCaption("");
            CheckPageParsing();
        }

        /// <summary>
        /// Only a forward entry starts parsing. Coming back only refreshes the captions and page
        /// state.
        /// </summary>
        private void wp_Parsing_ShowFromNext(object sender, EventArgs e) {
            SetParsingCaption("");
            CheckPageParsing();
            DataParsing();
        }

        private void wp_Parsing_CloseFromBack(object sender, PageEventArgs e) {
            e.Page = stack.Pop();
        }

        /// <summary>
        /// Changed selections in bar are saved only when parsing is the last page. Next stays
        /// disabled while the import runs.
        /// </summary>
        private void wp_Parsing_CloseFromNext(object sender, PageEventArgs e) {
            if (wp_Parsing.IsFinishPage && bar.IsModified) {
                bar.SaveSelected();
            }
            wizard.NextEnabled = false;
            e.Page = wp_Importing;
            if (!stack.Contains(wizard.Page)) {
                stack.Push(wizard.Page);
            }
        }

        #endregion

        #region TzWizardPage wp_Importing events

        private void wp_Importing_ShowFromBack(object sender, EventArgs e) {
            SetImportCaption("");
            CheckPageImporting();
        }

        /// <summary>
        /// Only a forward entry starts the import.
        /// </summary>
        private void wp_Importing_ShowFromNext(object sender, EventArgs e) {
            SetImportCaption("");
            CheckPageImporting();
            ImportData();
        }

        /// <summary>
        /// Going back during a finish or cancel countdown stops the timer and restores both button
        /// captions.
        /// </summary>
        private void wp_Importing_CloseFromBack(object sender, PageEventArgs e) {
            e.Page = stack.Pop();
            if (timerProgress.Enabled && (isNeedFinish || isNeedCancel)) {
                timerProgress.Stop();
                wizard.RestoreFinishCaption();
                wizard.RestoreCancelCaption();
            }
        }

        private void wp_Importing_CloseFromNext(object sender, PageEventArgs e) {
            if (!stack.Contains(wizard.Page)) {
                stack.Push(wizard.Page);
            }
        }

        #endregion

        #region Net events

        /// <summary>
        /// Maps a cancel in the wait dialog to the operation that is running. The parser is aborted
        /// only while its abort button is enabled. An import counts as cancelled only if
        /// ImportAbort, given the inverse of force, returns true.
        /// </summary>
        private void TzFormWaitMessage_Cancelled(object sender, TzFormWaitEventArgs args) {
            switch (args.id) {
                case TzWaitEnum.netClient: {
                    isUserCancelled = true;
                    break;
                }
                case TzWaitEnum.parserThread: {
                    if (btn_AbortParsing.Enabled) {
                        DataParsingAbort();
                        isUserCancelled = true;
                    }
                    break;
                }
                case TzWaitEnum.importThread: {
                    if (btn_ImportAbort.Enabled && ImportAbort(!args.force)) {
                        isUserCancelled = true;
                    }
                    break;
                }
            }
            args.cancel = false;
        }

        /// <summary>
        /// In edit mode, Finish is refused unless bar accepts its changes. During confirmation,
        /// Finish confirms the import and ConfirmImport decides whether the close is cancelled.
        /// Otherwise the wizard's own close is cancelled and the modal form is closed with OK.
        /// </summary>
        private void wizard_CloseFromFinish(object sender, CancelEventArgs e) {
            if (isEditMode && !bar.AcceptModified(false)) {
                e.Cancel = true;
                return;
            }
            if (isNeedConfirmation) {
                e.Cancel = ConfirmImport(true);
                return;
            }
            e.Cancel = true;
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Cancel during confirmation rejects the import.
        /// </summary>
        private void wizard_CloseFromCancel(object sender, CancelEventArgs e) {
            if (isNeedConfirmation) {
                e.Cancel = ConfirmImport(false);
            }
        }

        /// <summary>
        /// Only the beforeImport reply is handled. Its first "Data" row supplies the countdown in
        /// seconds.
        /// </summary>
        private void netClient_SystemQueryProcessed(TzQuery query) {
            if (query.Cmd != TzCommand.beforeImport) {
                return;
            }
            DataTable dataTable = query.DS.Tables["Data"];
            // Converting through TimeSpan keeps the whole-second value unchanged, so 90 stays 90.
            timeout = (int)TimeSpan.FromSeconds((int)dataTable.Rows[0]["timeout"]).TotalSeconds;
            // In a hidden run, importControl is moved out of panelImport into a maximized
            // confirmation dialog. The dialog's result confirms or rejects the import, and the
            // control is then put back.
            if (!base.Visible) {
                netClient.HideWaitMessage(TzWaitEnum.obbenix);
                using TzFormImportConfirmation fic = new TzFormImportConfirmation();
                panelImport.Controls.Remove(importControl);
                importControl.Dock = DockStyle.Fill;
                netClient.AllowHandle(fic);
                fic.Text = "Confirm import";
                fic.Size = new System.Drawing.Size(1024, 800);
                fic.WindowState = FormWindowState.Maximized;
                DialogResult dialogResult = fic.ShowDialog(base.Owner, importControl, timeout);
                ConfirmImport(dialogResult == DialogResult.OK);
                importControl.Dock = DockStyle.Fill;
                panelImport.Controls.Add(importControl);
            }
            else {
                // In a visible run the wizard enters confirmation mode with Cancel focused. The
                // first tick runs at once so the countdown caption appears before the timer
                // starts.
                TzUtils.SetForegroundWindow(this);
                isNeedConfirmation = true;
                importControl.ImportProcess();
                importControl.IsExistErrors();
                wizard.BackEnabled = false;
                wizard.NextEnabled = true;
                wizard.CancelEnabled = true;
                wizard.CancelFocus();
                timerProgress_Tick(this, EventArgs.Empty);
                timerProgress.Start();
            }
        }
        #endregion

        #region TzCheckBox chb_AutoCalcContraAccount
        /// <summary>
        /// The automatic contra-account option is stored only while controls are unlocked.
        /// </summary>
        private void chb_AutoCalcContraAccount_CheckedChanged(object sender, EventArgs e)
        {
            if (lockControls.Unlocked)
            {
                Settings.IsAutoSetContraAccount = chb_AutoCalcContraAccount.Checked;
            }
        }
        #endregion
        #endregion
    }
}
