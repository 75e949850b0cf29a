/*
 * Handles the invoice editor's setup and teardown, toolbar, per-type control layout and one check
 * made before a posting is added or updated. InitToolbar adds the DocuWare split button, the
 * swap-numbers option and the save-and-accrue drop-down, and DoneToolbar removes and disposes
 * them. Localization assigns text IDs and runs a second time at the end of InitToolbar, once the
 * toolbar items exist. LoadControlSettings and SaveControlSettings choose one of two stored
 * layouts from InvoiceType, so they must run before DoneEditor resets InvoiceType to None and
 * disposes locFirstPosting. AddUpdatePosting can stop an update when a foreign-currency posting's
 * stored VAT rate differs from the selected VAT code.
 */
using MediatR;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PelvaTor.Controls.SearchBox;
using PelvaTor.Controls.SearchBox.SubControls;
using PelriDor;
using IxtaVik;
using PelvaTor.Forms;
using PelvaTor.Controls;

namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        protected override void DoneEditor()
        {
            // Each removal builds a new delegate with the same target and method, which is enough
            // for the event to find and remove the matching subscription.
            de_KeyTotal.Leave -= new System.EventHandler(this.de_KeyTotal_Leave);
            de_Total.Leave -= new System.EventHandler(this.de_Total_Leave);

            be_GLAccounts.SelectedItemChanged -= new System.EventHandler(this.be_GLAccounts_SelectedItemChanged);
            de_Total.TextChanged -= new EventHandler(de_Total_TextChanged);
            de_KeyTotal.TextChanged -= new EventHandler(de_KeyTotal_TextChanged);

            ce_Terms.SelectedIndexChanged -= ce_Terms_OnSelectedIndexChanged;
            btn_FirstPosting.Click -= new System.EventHandler(this.btn_FirstPosting_Click);
            dtp_InvoiceDate.ValueChanged -= new EventHandler(dtp_InvoiceDate_ValueChanged);
            
            be_Parties.GotFocus -= new EventHandler(be_Parties_GotFocus);
            be_Parties.SelectedRowChanged -= be_Parties_SelectedRowChanged;
            // rb_Note is detached twice, here and in the HeaderControl_Changed block below,
            // because it was subscribed to two separate handlers and each must be removed.
            rb_Note.CheckedChanged -= new System.EventHandler(this.rb_Note_CheckedChanged);
            tb_PayslipCode.LostFocus -= tb_PayslipCode_LostFocus;
            this.be_InvoiceVAT.SelectedItemChanged -= new System.EventHandler(this.be_InvoiceVAT_OnSelectedIndexChanged);
            be_GLAccounts.Leave -= new EventHandler(be_GLAccounts_Leave);
            dtp_InvoiceDate.Leave -= new EventHandler(dtp_InvoiceDate_Leave);
      
            be_GLAccounts.Enter -= new EventHandler(be_GLAccounts_Enter);

            tb_InvoiceText.Leave -= new EventHandler(tb_InvoiceText_Leave);
            // Every header control shares HeaderControl_Changed, so each one needs its own
            // removal.
            rb_Note.CheckedChanged -= new EventHandler(HeaderControl_Changed);
            de_InvoiceNum.TextChanged -= new EventHandler(HeaderControl_Changed);
            dtp_InvoiceDate.ValueChanged -= new EventHandler(HeaderControl_Changed);
            be_Parties.SelectedRowChanged -= new EventHandler(HeaderControl_Changed);
            be_GLAccounts.SelectedItemChanged -= new EventHandler(HeaderControl_Changed);
            tb_InvoiceText.TextChanged -= new EventHandler(HeaderControl_Changed);
            ce_Terms.SelectedIndexChanged -= new EventHandler(HeaderControl_Changed);
            dtp_DueDate.ValueChanged -= new EventHandler(HeaderControl_Changed);
            chb_NoReminders.CheckedChanged -= new EventHandler(HeaderControl_Changed);
            cb_Level.SelectedIndexChanged -= new EventHandler(HeaderControl_Changed);
            de_Total.TextChanged -= new EventHandler(HeaderControl_Changed);
            de_KeyTotal.TextChanged -= new EventHandler(HeaderControl_Changed);
            chb_ExchRate.CheckedChanged -= new EventHandler(HeaderControl_Changed);
            tb_PayslipCode.TextChanged -= new EventHandler(HeaderControl_Changed);
            tb_FreeInvoiceNum.TextChanged -= new EventHandler(HeaderControl_Changed);
            chb_Autorized.CheckedChanged -= new EventHandler(HeaderControl_Changed);
            ce_By.SelectedIndexChanged -= new EventHandler(HeaderControl_Changed);
            be_InvoiceVAT.SelectedItemChanged -= new EventHandler(HeaderControl_Changed);
            tb_DocType.TextChanged -= new EventHandler(HeaderControl_Changed);
            be_NumberRange.EditTextChanged -= new EventHandler(HeaderControl_Changed);
            tb_InvoiceBarCode.TextChanged -= new EventHandler(HeaderControl_Changed);
            tb_Remarks.TextChanged -= new EventHandler(HeaderControl_Changed);

            lbl_InvoiceNum.LinkClicked -= new LinkLabelLinkClickedEventHandler(lbl_InvoiceNum_LinkClicked);
            chb_Autorized.CheckedChanged -= new EventHandler(chb_Autorized_CheckedChanged);
            ce_By.SelectedIndexChanged -= new EventHandler(ce_By_SelectedIndexChanged);

            // Unsubscribe...
            if (TzClient.Instance != null && m_Calculator != null)
            {
                // Unbind runs before the handler is removed and the object is disposed, and the
                // field is set to null so a second DoneEditor call skips this block.
                m_Calculator.Unbind();
                m_Calculator.AmountChanged -= Calculator_AmountChanged;
                m_Calculator.Dispose();
                m_Calculator = null;
            }

            // Cleanup all disposable objects...
            if (locTotal != null) { locTotal.Dispose(); locTotal = null; }
            // Nulling each field after Dispose keeps a repeated call from disposing the same
            // object twice.
            if (locTotalOpen != null) { locTotalOpen.Dispose(); locTotalOpen = null; }
            if (locFirstPosting != null) { locFirstPosting.Dispose(); locFirstPosting = null; }
            if (locUpdatePosting != null) { locUpdatePosting.Dispose(); locUpdatePosting = null; }
            if (locSaveInvoice != null) { locSaveInvoice.Dispose(); locSaveInvoice = null; }

            // After this, LoadControlSettings adds none of the type-specific items and loads no
            // stored config, and SaveControlSettings stores nothing.
            InvoiceType = TzInvoiceType.None;

            if (GLAccount != null)
            {
                // The OnUpdate handler is detached before the reference is dropped so the shared
                // info object no longer calls back into this editor.
                GLAccount.OnUpdate -= new EventHandler(GLAccountInfo_OnUpdate);
                GLAccount = null;
            }
            if (KeyCurrency != null)
            {
                KeyCurrency.OnUpdate -= new EventHandler(KeyCurrencyInfo_OnUpdate);
                KeyCurrency = null;
            }

            // The base teardown runs after this class's own cleanup, and DocuWareManager.Done runs
            // last of all.
            base.DoneEditor();

            client.DocuWareManager.Done(true);
        }

        /// <summary>
        /// Called once by the editor setup and again from InitToolbar. The menu and toolbar items
        /// only get their text IDs on the second call, when they have been created.
        /// </summary>
        protected override void Localization()
        {
            // Base text IDs are set first, so any control both levels set ends up with this
            // class's value.
            base.Localization();
            // customerID and supplierID are fields that hold text IDs, not labels. The editor can
            // use them elsewhere to pick the party caption.
            customerID = 107422;
            supplierID = 107423;
            be_GLAccounts.ButtonTextID = 107000;
            be_GLAccounts.CaptionID = 107001;
            rb_Invoice.TextID = 107400;
            rb_Note.TextID = 107401;
            chb_ExchRate.TextID = 107402;
            chb_Autorized.TextID = 107403;
            chb_NoReminders.TextID = 107404;
            lbl_By.TextID = 107407;
            lbl_FreeInvoiceNum.TextID = 107408;
            lbl_PayslipCode.TextID = 107409;
            lbl_Level.TextID = 107412;
            lbl_InvoiceTerms.TextID = 107414;
            lbl_InvoiceText.TextID = 107416;
            lbl_InvoiceDate.TextID = 107417;
            lbl_InvoiceNum.TextID = 107418;
            lbl_DueDate.TextID = 107419;
            lbl_InvoiceBarCode.TextID = 107437;
            lbl_Remarks.TextID = 107459;
            // die Schaltflächen der Werkzeugleiste bestehen erst mit InitToolbar (das Fenster zeigt die Maske)
            if (tdb_SaveAndAccrue != null)
            {
                mi_SwapInvoiceNumbers.TextID = 100039;
                tdb_SaveAndAccrue.TextID = 107441;
                mi_SingleAccrual.TextID = 107442;
                mi_PeriodicalAccrual.TextID = 107443;
            }
            be_InvoiceVAT.ButtonTextID = 103202;
            be_InvoiceVAT.CaptionID = 103202;

            this.lbl_Date.TextID = 107450;
        }

        /// <summary>
        /// Toolbar items created here live until DoneToolbar removes and disposes them.
        /// </summary>
        protected override void InitToolbar()
        {
            base.InitToolbar();

            // CheckOnClick makes this item toggle its own checked state each time it is clicked.
            mi_SwapInvoiceNumbers = new TzMenuItem("Swap Invoice Numbers", this.mi_SwapInvoiceNumbers_OnClick);
            mi_SwapInvoiceNumbers.CheckOnClick = true;

            // Each of the three action items starts checked only if its action equals the current
            // DocuWareManager.Action. Its Tag carries that action, and all three share one click
            // handler.
            TzMenuItem mi_OpenDocuWare = new TzMenuItem() { Text = "Open", TextID = 299803, Checked = client.DocuWareManager.Action == TzDWIntegratorAction.OpenWindow, Tag = TzDWIntegratorAction.OpenWindow };
            mi_OpenDocuWare.Click += new System.EventHandler(this.mi_DWAction_Click);
            TzMenuItem mi_DownloadDocuWare = new TzMenuItem() { Text = "Download", TextID = 299804, Checked = client.DocuWareManager.Action == TzDWIntegratorAction.Download, Tag = TzDWIntegratorAction.Download };
            mi_DownloadDocuWare.Click += new System.EventHandler(this.mi_DWAction_Click);
            TzMenuItem mi_OpenDownloadDocuWare = new TzMenuItem() { Text = "Open and Download", TextID = 299805, Checked = client.DocuWareManager.Action == TzDWIntegratorAction.OpenWindowDownload, Tag = TzDWIntegratorAction.OpenWindowDownload };
            mi_OpenDownloadDocuWare.Click += new System.EventHandler(this.mi_DWAction_Click);
            TzMenuItem mi_DW_Settings = new TzMenuItem() { Text = "DocuWare Settings", TextID = 299806 };
            mi_DW_Settings.Click += new System.EventHandler(this.mi_DWSettings_Click);
            mi_DW_Settings.Image = Properties.Resources.DocuWare.ToBitmap();

            // Right alignment with an image-only display puts this split button at the far end of
            // the bar as an icon.
            tdb_DocuWare = new TzToolStripSplitButton()
            {
                Alignment = ToolStripItemAlignment.Right,
                Text = "DocuWare", TextID = 299802,
                Image = Properties.Resources.DocuWare.ToBitmap(),
                DisplayStyle = ToolStripItemDisplayStyle.Image
            };
            tdb_DocuWare.ButtonClick += tdb_DocuWare_ButtonClick;

            tdb_DocuWare.DropDownItems.Add(mi_OpenDocuWare);
            tdb_DocuWare.DropDownItems.Add(mi_DownloadDocuWare);
            tdb_DocuWare.DropDownItems.Add(mi_OpenDownloadDocuWare);
            tdb_DocuWare.DropDownItems.Add(new ToolStripSeparator());
            tdb_DocuWare.DropDownItems.Add(mi_DW_Settings);

            // The button and both menu items carry the access area i110.
            tdb_SaveAndAccrue = new TzToolStripDropDownButton("Save and accrue", TzAccessArea.i110);
            tdb_SaveAndAccrue.VisibleChanged += tdb_SaveAndAccrue_VisibleChanged;

            mi_SingleAccrual = new TzMenuItem("Single Accrual", TzAccessArea.i110, this.mi_SingleAccrual_OnClick);
            mi_PeriodicalAccrual = new TzMenuItem("Periodical Accrual", TzAccessArea.i110, this.mi_PeriodicalAccrual_OnClick);

            tdb_SaveAndAccrue.DropDownItems.Add(mi_SingleAccrual);
            tdb_SaveAndAccrue.DropDownItems.Add(mi_PeriodicalAccrual);

            // The separator is created here so that DoneToolbar has an instance to remove.
            tsp_SaveAndAccrue = new ToolStripSeparator();

            // A chained assignment that sets all four visibility flags to true.
            TransactionForm.TextMandatoryOptionsVisible = TransactionForm.AutoTextOptionsVisible = TransactionForm.tbtn_SaveAndPrint.Visible = TransactionForm.sep_SaveAndPrint.Visible = true;

            TransactionForm.DropButtonOptions.DropDownItems.Add(mi_SwapInvoiceNumbers);

            if(client.DocuWareManager.IsIntegrated)
            {
                // Inserting at the current Count places the button after every existing item, the
                // same as adding it.
                int toolsCount = TransactionForm.BarLeft.Items.Count;
                TransactionForm.BarLeft.Items.Insert(toolsCount, tdb_DocuWare);
            }

            TransactionForm.BarLeft.Items.Add(tdb_SaveAndAccrue);
            // The handler is called directly once so the state that depends on the button's
            // visibility is right from the start, without waiting for a VisibleChanged event.
            tdb_SaveAndAccrue_VisibleChanged(null, EventArgs.Empty);

            client.DocuWareManager.Processing();
            // Localization runs again now that tdb_SaveAndAccrue is no longer null, so the toolbar
            // and menu items get their text IDs.
            Localization();
        }

        protected override void DoneToolbar()
        {
            // Items are taken off the toolbar and options menu before they are disposed.
            // tdb_DocuWare is removed even when the integration is off and it was never inserted.
            TransactionForm.BarLeft.Items.Remove(tdb_DocuWare);
            TransactionForm.DropButtonOptions.DropDownItems.Remove(mi_SwapInvoiceNumbers);

            TransactionForm.BarLeft.Items.Remove(tdb_SaveAndAccrue);
            TransactionForm.BarLeft.Items.Remove(tsp_SaveAndAccrue);

            // Drop-down items are cleared before the owner is disposed, and the accrual menu items
            // are then disposed on their own.
            if (tdb_DocuWare != null) { tdb_DocuWare.DropDownItems.Clear(); tdb_DocuWare.Dispose(); tdb_DocuWare = null; }
            if (tdb_SaveAndAccrue != null) { tdb_SaveAndAccrue.DropDownItems.Clear(); tdb_SaveAndAccrue.Dispose(); tdb_SaveAndAccrue = null; }
            if (mi_SingleAccrual != null) { mi_SingleAccrual.Dispose(); mi_SingleAccrual = null; }
            if (mi_PeriodicalAccrual != null) { mi_PeriodicalAccrual.Dispose(); mi_PeriodicalAccrual = null; }
            // Base cleanup runs last, after this class's items are gone.
            base.DoneToolbar();
        }

        /// <summary>
        /// The list is rebuilt from scratch on every call, so the items always match the current
        /// InvoiceType. Each item gets a text ID, a key name, the control, three flags and optional
        /// companion controls.
        /// </summary>
        protected override void LoadControlSettings()
        {
            this.csc.ClearItems();

            this.csc.AddItem(new TzControlSettingsItem(this.lbl_InvoiceNum.TextID, "InvoiceNum", this.de_InvoiceNum, true, true, true, this.lbl_InvoiceNum));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_FreeInvoiceNum.TextID, "FreeInvoiceNum", this.tb_FreeInvoiceNum, true, true, true, this.lbl_FreeInvoiceNum));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_InvoiceDate.TextID, "InvoiceDate", this.dtp_InvoiceDate, true, true, true, this.lbl_InvoiceDate));
            // The party row uses partySearchControl's own label text ID and pairs it with
            // ll_PartyInfo.
            this.csc.AddItem(new TzControlSettingsItem(this.partySearchControl.LabelTextID, "Parties", this.partySearchControl, true, true, true, this.ll_PartyInfo));

            // PayslipCode appears for every concrete invoice type. Sales and credit notes pass
            // false as the first flag and purchase and debit notes pass true.
            if (InvoiceType == TzInvoiceType.SalesInvoice || InvoiceType == TzInvoiceType.CreditNote)
                this.csc.AddItem(new TzControlSettingsItem(this.lbl_PayslipCode.TextID, "PayslipCode", this.tb_PayslipCode, false, false, false, this.lbl_PayslipCode));
            if (InvoiceType == TzInvoiceType.PurchaseInvoice || InvoiceType == TzInvoiceType.DebitNote)
                this.csc.AddItem(new TzControlSettingsItem(this.lbl_PayslipCode.TextID, "PayslipCode", this.tb_PayslipCode, true, false, false, this.lbl_PayslipCode));

            // TotalFC and Total use fixed text IDs rather than a label's TextID.
            this.csc.AddItem(new TzControlSettingsItem(107433, "TotalFC", this.de_Total, true, true, true, this.lbl_InvoiceTotalFC));
            this.csc.AddItem(new TzControlSettingsItem(107434, "Total", this.de_KeyTotal, true, true, true, this.lbl_InvoiceTotal));
            this.csc.AddItem(new TzControlSettingsItem(this.chb_ExchRate.TextID, "InvoiceExchangeRate", this.de_ExchangeRate, true, true, true, this.chb_ExchRate));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_InvoiceText.TextID, "InvoiceText", this.tb_InvoiceText, true, true, true, this.lbl_InvoiceText));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_InvoiceTerms.TextID, "Terms", this.ce_Terms, true, false, false, this.lbl_InvoiceTerms));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_DueDate.TextID, "DueDate", this.dtp_DueDate, true, false, false, this.lbl_DueDate));

            // Level and NoReminders are only listed for sales invoices and credit notes, and By
            // and Autorized only for purchase invoices and debit notes.
            if (InvoiceType == TzInvoiceType.SalesInvoice || InvoiceType == TzInvoiceType.CreditNote)
            {
                this.csc.AddItem(new TzControlSettingsItem(this.lbl_Level.TextID, "Level", this.cb_Level, true, false, false, this.lbl_Level));
                this.csc.AddItem(new TzControlSettingsItem(this.chb_NoReminders.TextID, "NoReminders", this.chb_NoReminders, true, false, false));
            }

            if (InvoiceType == TzInvoiceType.PurchaseInvoice || InvoiceType == TzInvoiceType.DebitNote)
            {
                this.csc.AddItem(new TzControlSettingsItem(this.lbl_By.TextID, "By", this.ce_By, true, false, false, this.lbl_By));
                this.csc.AddItem(new TzControlSettingsItem(this.chb_Autorized.TextID, "Autorized", this.chb_Autorized, true, false, false));
            }

            this.csc.AddItem(new TzControlSettingsItem(this.be_GLAccounts.ButtonTextID, "GLAccounts", this.be_GLAccounts, true, true, true, this.ll_BankAccountInfo));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_InvoiceBarCode.TextID, "BarCode", this.tb_InvoiceBarCode, false, false, false, this.lbl_InvoiceBarCode));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_Remarks.TextID, "Remarks", this.tb_Remarks, false, false, false, this.lbl_Remarks));
            // This reads locFirstPosting.LocalizationID, so it needs locFirstPosting to be set.
            // DoneEditor disposes that object and sets it to null.
            this.csc.AddItem(new TzControlSettingsItem(this.locFirstPosting.LocalizationID, "FirstPosting", this.btn_FirstPosting, true, false, true));

            this.csc.AddItem(new TzControlSettingsItem(this.lbl_DocType.TextID, "DocType", this.tb_DocType, true, false, false, this.lbl_DocType));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_DocNumber.TextID, "DocNumber", this.be_NumberRange, true, false, true, this.lbl_DocNumber));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_Text.TextID, "Text", this.tb_Text, true, true, true, this.lbl_Text));
            this.csc.AddItem(new TzControlSettingsItem(this.be_Account.ButtonTextID, "Account", this.be_Account, true, true, true));
            this.csc.AddItem(new TzControlSettingsItem(103311, "AmountFC", this.edit_FCAmount, true, true, true, this.lbl_AccountCurrency));
            this.csc.AddItem(new TzControlSettingsItem(103312, "Amount", this.edit_Amount, true, true, true, this.lbl_KeyCurrency));
            this.csc.AddItem(new TzControlSettingsItem(this.chb_ExchangeRate.TextID, "ExchangeRate", this.edit_ExchangeRate, true, true, true, this.chb_ExchangeRate));
            // The VAT item has two companion controls, the VAT amount edit and the incl/excl
            // panel.
            this.csc.AddItem(new TzControlSettingsItem(107453, "VAT", this.be_VATCode, true, false, false, this.edit_VATAmount, this.panel_InclExcl));
            this.csc.AddItem(new TzControlSettingsItem(this.be_CostCenter.ButtonTextID, "CostCenter", this.be_CostCenter, false, false, false, this.tb_CostCenterName));
            this.csc.AddItem(new TzControlSettingsItem(this.lbl_Free.TextID, "Free", this.tb_Free, false, false, false, this.lbl_Free));
            this.csc.AddItem(new TzControlSettingsItem(103313, "AddUpdate", this.btn_AddUpdatePosting, true, false, true));

            // The stored layout is applied only when ClientConfig exists. Sales invoices and
            // credit notes share one stored layout, and purchase invoices and debit notes share
            // the other.
            if (TzClient.ClientConfig != null)
                switch (InvoiceType)
                {
                    case TzInvoiceType.SalesInvoice:
                        csc.LoadConfig(TzClient.ClientConfig.SalesInvoiceControlSettings);
                        break;

                    case TzInvoiceType.CreditNote:
                        csc.LoadConfig(TzClient.ClientConfig.SalesInvoiceControlSettings);
                        break;

                    case TzInvoiceType.PurchaseInvoice:
                        csc.LoadConfig(TzClient.ClientConfig.PurchaseInvoiceControlSettings);
                        break;

                    case TzInvoiceType.DebitNote:
                        csc.LoadConfig(TzClient.ClientConfig.PurchaseInvoiceControlSettings);
                        break;
                }
            
        }

        /// <summary>
        /// Writes the layout back into the same shared slot that LoadControlSettings read for this
        /// InvoiceType. With InvoiceType None nothing is written.
        /// </summary>
        protected override void SaveControlSettings()
        {
            switch (InvoiceType)
            {
                case TzInvoiceType.SalesInvoice:
                    // ClientConfig is used here without the null check that LoadControlSettings
                    // makes.
                    TzClient.ClientConfig.SalesInvoiceControlSettings = this.csc.SaveConfig();
                    break;

                case TzInvoiceType.CreditNote:
                    TzClient.ClientConfig.SalesInvoiceControlSettings = this.csc.SaveConfig();
                    break;

                case TzInvoiceType.PurchaseInvoice:
                    TzClient.ClientConfig.PurchaseInvoiceControlSettings = this.csc.SaveConfig();
                    break;

                case TzInvoiceType.DebitNote:
                    TzClient.ClientConfig.PurchaseInvoiceControlSettings = this.csc.SaveConfig();
                    break;
            }
        }

        protected override string GetText(string text)
        {
            // The default posting text is parsed first, and defTextMask, if set, wraps it as {0}.
            // For example, a mask of "Inv {0}" and a parsed value of "123" give "Inv 123".
            string result = getParsedString(defaultPostingText2);
            if (!string.IsNullOrEmpty(defTextMask))
                result = string.Format(defTextMask, result);
            // The caller's text is used only when the result is still empty. A non-empty mask
            // produces a non-empty result even from an empty parsed value, so the fallback is then
            // skipped.
            if (string.IsNullOrEmpty(result))
                result = text;
            return result;
        }

        protected override bool AddUpdatePosting(ref TzRow currRow)
        {
            // If the warning check fails, nothing is changed and the base add/update is not
            // reached.
            if (!CheckWarningMessage())
                return false;
            TzRow row = dg_Postings.SelectedRow;
            // The VAT-rate comparison only applies when an existing row is being updated. Adding a
            // new posting goes straight to the base method.
            if (row != null && AddButtonState == TzButtonState.Update)
            {
                // The selected grid row's Tag holds the posting's data row.
                TzDataRow posting = row.Tag as TzDataRow;
                if (posting[TzPostingFrnFilter.IsForeignCurrency].BooleanValue)
                {
                    // The rate of the currently selected VAT code is compared with the rate stored
                    // on the posting, and only for foreign-currency postings.
                    if (VATInfo[TzVATFrnFilter.Rate].DecimalValue != posting[TzPostingFrnFilter.VATRate].DecimalValue)
                    {
                        // For example, code "V1" at 19 and a stored 7 give "V1 19%" and "7%".
                        // TrimStart removes the leading space when the VAT code is empty.
                        string settedVatRate = string.Format("{0} {1}%", VATInfo[TzVATFilter.VATCode].StringTrimValue, VATInfo[TzVATFrnFilter.Rate].DecimalValue).TrimStart();
                        string originalVatRate = string.Format("{0}%", posting[TzPostingFrnFilter.VATRate].DecimalValue);
                        // If the localized template is missing, the empty string keeps
                        // String.Format from receiving null.
                        string msg = String.Format(TzLocalization.Localize("ID_SEL_VAT_RATE_DOES_NOT_CORRESPOND") ?? "", settedVatRate, originalVatRate);
                        // When the client setting ALLOW_POSTING_RELOAD is true, no question is
                        // asked and the update goes ahead.
                        if (!client.Client[TzClientFrnFilter.ALLOW_POSTING_RELOAD].BooleanValue)
                            if (MessageBox.Show(this, msg, TzLocalization.CreateText(103315, "Edit Transaction"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                            {
                                // Answering No moves focus to the VAT code field and stops the
                                // update, so the base method is not called.
                                be_VATCode.Focus();
                                return false;
                            }
                        // The rate check is disabled before the base add/update runs. This happens
                        // after a Yes answer and also when no prompt was shown.
                        DisableCheckVatRatePostings();
                    }
                }
            }
            return base.AddUpdatePosting(ref currRow);
        }
    }
}
