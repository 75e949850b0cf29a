/*
 * Builds and loads a dialog of accounting defaults. Localization sets every caption and tree-node
 * title. OnShown trims the tree, sends an asynchronous load-defaults query and passes the returned
 * DataSet to Fill. Fill fills the account pickers, payment-type combos, default-text controls,
 * auto-text grid, payment-run options and reconciliation settings. OnShown then either focuses the
 * control named by the error reason or lets HandleMode choose a panel. OnShown and OnClosing share
 * _taskId: while the load query runs, closing is refused and the query is aborted instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;
using IxtaVik.Shared;
using IxtaVik.Shared.Helpers;

namespace PelvaTor
{
    public partial class TzFormDefaults : TzForm
    {
        /// <summary>
        /// Gives each control a numeric text ID or a key-based localized string, then titles the
        /// tree nodes. The LocalizeNode calls for the section nodes pass the TextID and Text of the
        /// line_* captions, so they must stay after those captions are assigned.
        /// </summary>
        protected override void Localization()
        {
            // The base form is localized first, so the assignments below take precedence over
            // anything it sets.
            base.Localization();
            this.TextID = 284001;
            this.be_DebtorDiscount.ButtonTextID = 113200;
            this.be_DebtorDiscount.CaptionID = 113201;
            this.be_DebtorWriteOff.ButtonTextID = 113000;
            this.be_DebtorWriteOff.CaptionID = 113001;
            this.be_CreditorDiscount.ButtonTextID = 113200;
            this.be_CreditorDiscount.CaptionID = 113201;
            this.be_CreditorWriteOff.ButtonTextID = 113000;
            this.be_CreditorWriteOff.CaptionID = 113001;
            this.be_RoundingAccount.ButtonTextID = 284023;
            this.be_RoundingAccount.CaptionID = 284024;
            this.be_ShippingAccount.ButtonTextID = 284026;
            this.be_ShippingAccount.CaptionID = 284027;
            this.be_ChargeAccount.ButtonTextID = 284028;
            this.be_ChargeAccount.CaptionID = 284029;
            this.be_DiscountAccount.ButtonTextID = 284030;
            this.be_DiscountAccount.CaptionID = 284031;
            this.be_DefferalAccount.ButtonTextID = 35809;
            this.be_AccrualAccount.ButtonTextID = 35808;
            this.be_Fee.CaptionID = 111201;
            this.be_Fee.ButtonTextID = 111200;
            // These three CAMT account buttons receive ready-made strings from string keys rather
            // than numeric text IDs.
            this.be_CamtKasse.ButtonText = TzLocalization.Localize("ID_CAMT_KASSE_ACC");
            this.be_CamtCost.ButtonText = TzLocalization.Localize("ID_CAMT_COST_ACC");
            this.be_CamtRevenue.ButtonText = TzLocalization.Localize("ID_CAMT_REVENUE_ACC");
            this.btn_ReminderTexts.TextID = 284008;
            this.lbl_PreviewAutoText.TextID = 118911;
            this.btn_CopyToOtherClientsAutoText.TextID = 51551;
            this.lbl_CreditorPaymentType.TextID = 284011;
            this.lbl_DebtorPaymentType.TextID = 284012;
            this.be_Credit.ButtonTextID = 284009;
            this.be_Debit.ButtonTextID = 284010;
            this.lineDebtorProposal.Localize("ID_PROPOSAL_PAYMENT_RUN");
            this.lineCreditorProposal.Localize("ID_PROPOSAL_PAYMENT_RUN");
            this.line_Debtor.TextID = 284016;
            this.line_Creditor.TextID = 284015;
            this.line_e_invoices.TextID = 284025;
            this.line_automaticTransaction.TextID = 284014;
            this.line_payment.TextID = 284017;
            this.line_automaticTexts.TextID = 100066;
            this.line_defaultTexts.TextID = 100040;
            this.line_reminderText.TextID = 284008;
            this.line_reconciliationSettings.TextID = 520160;
            this.lbl_CopyFrom.TextID = 284013;
            this.btn_OK.TextID = 520000;
            this.btn_Cancel.TextID = 520001;
            this.be_Parties.ButtonTextID = 107422;
            this.be_Parties.CaptionID = 107424;
            this.btn_Cancel.TextID = 520001;
            this.btn_OK.TextID = 254001;
            this.lbl_Pain001_1.TextID = 254182;
            this.lbl_LSV_1.TextID = 254017;
            this.lbl_LSV_2.TextID = 254018;
            this.lbl_LSV_3.TextID = 254019;
            this.lbl_LSV_4.TextID = 254020;
            this.lbl_PAIN008_1.TextID = 254182;
            this.lbl_Invoice_1_Text.TextID = 254023;
            this.lbl_Invoice_2.TextID = 254024;
            this.lbl_PrePayment_1.TextID = 254130;
            this.lbl_PrePayment_2.TextID = 254131;
            this.lbl_Recurrent_Automatic.TextID = 254186;
            this.lbl_Recurrent_Back.TextID = 254187;
            this.lbl_Valuation.TextID = 254189;
            this.lbl_Valuation_Back.TextID = 254190;
            this.lbl_Manual_Posting.Localize();
            this.lbl_Manual_Other.Localize();
            this.lbl_Manual_Discount.Localize();
            this.lbl_Manual_WriteOff.Localize();
            this.lbl_Manual_Fee.Localize();
            this.lbl_Manual_Difference.Localize();
            this.lbl_Run_Posting.Localize();
            this.lbl_Run_Other.Localize();
            this.lbl_Run_Discount.Localize();
            this.lbl_Run_WriteOff.Localize();
            this.lbl_Run_Fee.Localize();
            this.lbl_Run_Difference.Localize();
            this.lbl_ESR_Posting.Localize();
            this.lbl_ESR_Other.Localize();
            this.lbl_ESR_Discount.Localize();
            this.lbl_ESR_WriteOff.Localize();
            this.lbl_ESR_Fee.Localize();
            this.lbl_ESR_Difference.Localize();
            this.chb_DebtorWithoutPaymethods.TextID = 111411;
            this.chb_CreditorWithoutPaymethods.TextID = 111411;
            this.rb_DebtorNeverSubtruct.TextID = 111408;
            this.rb_CreditorNeverSubtruct.TextID = 111408;
            this.rb_DebtorAlwaysSubtract.TextID = 111409;
            this.rb_CreditorAlwaysSubtract.TextID = 111409;
            this.rb_DebtorCheckDate.TextID = 111410;
            this.rb_CreditorCheckDate.TextID = 111410;
            this.rb_DebtorDiscountDueDate.TextID = 111529;
            this.rb_CreditorDiscountDueDate.TextID = 111529;
            this.rb_DebtorDueDateInvoice.TextID = 111413;
            this.rb_CreditorDueDateInvoice.TextID = 111413;
            this.rb_DebtorDueDateDiscount.TextID = 111414;
            this.rb_CreditorDueDateDiscount.TextID = 111414;
            this.lbl_DebtorTolerance.TextID = 111416;
            this.lbl_CreditorTolerance.TextID = 111416;
            this.chb_ReconciliationWithoutSubledgers.Localize("ID_RECONCILIATION_WITHOUT_SUBLEDGERS");
            this.chb_ReconciliationCheckingForBookingDate.Localize("ID_RECONCILIATION_CHECKING_FOR_BOOKING_DATE");
            this.lineMoneyTransaction.Localize("ID_MONEY_TRANSACTION");
            this.lineBudget.Localize("ID_BUDGET");
            this.chbAutoVatAssignment.Localize("ID_AUTO_VAT_ASSIGNMENT");
            this.chbEnableAutoDistribution.Localize("ID_ENABLE_AUTO_DISTRIBUTION");
            // Nodes passed 0 as the ID take their title from a key-based string. The others get a
            // numeric text ID plus a fixed English title.
            tvp.LocalizeNode("generalLedger", 0, TzLocalization.Localize("ID_GENERAL_LEDGER"));
            tvp.LocalizeNode("moneyTransaction", 0, TzLocalization.Localize("ID_MONEY_TRANSACTION"));
            tvp.LocalizeNode("debtor", this.line_Debtor.TextID, this.line_Debtor.Text);
            tvp.LocalizeNode("creditor", this.line_Creditor.TextID, this.line_Creditor.Text);
            tvp.LocalizeNode("e_invoices", this.line_e_invoices.TextID, this.line_e_invoices.Text);
            tvp.LocalizeNode("automaticTransaction", this.line_automaticTransaction.TextID, this.line_automaticTransaction.Text);
            tvp.LocalizeNode("payment", this.line_payment.TextID, this.line_payment.Text);
            tvp.LocalizeNode("automaticTexts", this.line_automaticTexts.TextID, this.line_automaticTexts.Text);
            tvp.LocalizeNode("defaultTexts", this.line_defaultTexts.TextID, this.line_defaultTexts.Text);
            tvp.LocalizeNode("reminderText", this.line_reminderText.TextID, this.line_reminderText.Text);
            tvp.LocalizeNode("reconciliationSettings", this.line_reconciliationSettings.TextID, this.line_reconciliationSettings.Text);
            tvp.LocalizeNode("invoice", 254005, "Invoice");
            tvp.LocalizeNode("prepayment", 254129, "Prepayment");
            tvp.LocalizeNode("manual_payment", 254007, "Manual Payment");
            tvp.LocalizeNode("payment_run", 254008, "Payment Run");
            tvp.LocalizeNode("esr_payment", 254006, "ESR Payment");
            tvp.LocalizeNode("lsv_payment", 254003, "LSV Payment");
            tvp.LocalizeNode("pain001", 254183, "PAIN001");
            tvp.LocalizeNode("pain008", 254184, "PAIN008");
            tvp.LocalizeNode("automatic_transaction", 254185, "Automatic Transaction");
            tvp.LocalizeNode("valuation", 254188, "Valuation");
            tvp.LocalizeNode("camt_ref_settings", 0, TzLocalization.Localize("ID_CAMT_REF_SETTINGS"));
            tvp.LocalizeNode("camt_def_accounts", 0, TzLocalization.Localize("ID_CAMT_DEF_ACCOUNTS"));
            tvp.LocalizeNode("camt_text_settings", 0, TzLocalization.Localize("ID_CAMT_TEXT_SETTINGS"));
            tvp.LocalizeNode("budget", 0, TzLocalization.Localize("ID_BUDGET"));
        }

        /// <summary>
        /// A close is refused in two cases: the load query from OnShown is still running, or the
        /// reconciliation settings fail their check.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // _taskId is non-empty only between sending the load query and its completion in
            // OnShown. Closing during that window aborts the query and keeps the form open, so the
            // user must close again once it returns.
            if (_taskId != Guid.Empty)
            {
                e.Cancel = true;
                _client.AbortQuery(_taskId);
            }
            else
            {
                // Validation runs only when CheckReconciliationSettings is true. A false result
                // from CheckSettings sets Cancel and keeps the dialog open.
                if (CheckReconciliationSettings)
                {
                    bool check = this.rfSettingsControl.CheckSettings();
                    e.Cancel = !check;
                }
            }
        }

        protected override async void OnShown(EventArgs e)
        {
            // Hide ESR settings where the ESR payment method is not supported
            if (!PaymentTypeHelper.IsEsrPaymethodSupported(_client.FiscalYear.DateFrom))
            {
                this.tvp.Remove("esr_payment");
            }
            // This panel is removed on every show, whatever the fiscal year or configuration.
            tvp.Remove("camt_text_settings");
            // Both error providers are used to attach explanatory text to the reconciliation
            // checkboxes; they report no error.
            infoProvider.SetError(this.chb_ReconciliationWithoutSubledgers, TzLocalization.Localize("ID_RECONCILIATION_WITHOUT_SUBLEDGERS_INFO"));
            infoProvider2.SetError(this.chb_ReconciliationCheckingForBookingDate, TzLocalization.Localize("ID_RECONCILIATION_CHECKING_FOR_BOOKING_DATE_INFO"));
            // The base OnShown runs only after the tree has been trimmed.
            base.OnShown(e);
            // OK stays disabled until Fill has populated the controls. If the load fails, the
            // early return leaves it disabled.
            btn_OK.Enabled = false;

            using (TzQuery sendQuery = new TzQuery(this, TzCommand.COMCMD_LOAD_DEFAULTS))

            {
                // The query's GUID is stored before awaiting, so OnClosing can abort this query
                // while it runs.
                _taskId = sendQuery.CmdGUID;
                using (TzQuery query = await _client.TaskQuery(sendQuery))
                {
                    // The ID is cleared as soon as the await returns, whatever the result, so
                    // later close attempts go through the normal checks.
                    _taskId = Guid.Empty;
                    // If the form was disposed while waiting or the command returned an error, the
                    // method stops here. It then skips enabling OK, listing clients and choosing
                    // focus.
                    if (IsDisposed || query.Result != TzCommandError.None)
                    {
                        return;
                    }
                    // false means the client configuration is not reloaded from the result; only
                    // the controls are filled.
                    this.Fill(query.DS, false);
                }
            }

            btn_OK.Enabled = true;
            be_Parties.PersonRole = TzPersonRole.Debtor;

            // The client combo lists every client except the current one, and only when a UI
            // object is present.
            if (_client.UI != null)
            {
                foreach (Client c in _client.Clients)
                {
                    if (c.GUID != _client.Client.GUID)
                    {
                        cmb_Clients.Items.Add(c);
                    }
                }
            }

            // reasonErr and role pick the control that needs attention. For example,
            // IDS_M_JE_DEB_DISCOUNT with role Creditor focuses be_CreditorDiscount, and the same
            // reason with role Debtor focuses be_DebtorDiscount. Any other role, or any reason not
            // listed, leaves focusCtrl null.
            Control focusCtrl = null;
            switch (reasonErr)
            {
                case TzCommandError.IDS_M_JE_DEB_DISCOUNT:

                    switch (role)
                    {
                        case TzPersonRole.Debtor:
                            focusCtrl = this.be_DebtorDiscount;

                            break;

                        case TzPersonRole.Creditor:
                            focusCtrl = this.be_CreditorDiscount;

                            break;
                    }

                    break;

                case TzCommandError.IDS_M_JE_DEB_WRITE_OFF:

                    switch (role)
                    {
                        case TzPersonRole.Debtor:
                            focusCtrl = this.be_DebtorWriteOff;

                            break;

                        case TzPersonRole.Creditor:
                            focusCtrl = this.be_CreditorWriteOff;

                            break;
                    }

                    break;

                case TzCommandError.IDS_M_JE_DEB_FEE:
                    focusCtrl = this.be_Fee;
                    break;

                case TzCommandError.E_NEED_PARTIE_ACC:
                    focusCtrl = this.be_Parties;
                    break;
            }

            // A focused control replaces panel selection. HandleMode runs only when no error
            // reason matched.
            if (focusCtrl != null)
            {
                focusCtrl.Focus();
            }
            else
            {
                this.HandleMode();
            }
        }

        /// <summary>
        /// Copies one loaded DataSet into every control of the dialog. It reads the tables
        /// IsDefault, Account, PayType, DefaultText and AutoText, and expects IsDefault to have at
        /// least one row. With refreshConfig true, it first reloads the client configuration from
        /// that row's clientConfigString column.
        /// </summary>
        private void Fill(DataSet ds, bool refreshConfig)
        {
            if (refreshConfig)
            {
                _client.LoadClientConfig(ds.Tables["IsDefault"].Rows[0]["clientConfigString"].ToString());
            }

            // drDefault holds the defaults row. Each picker selection and stored payment type
            // below reads its ID from it.
            drDefault.Import(ds.Tables["IsDefault"].Rows[0], false);
            DataTable dtAcc = ds.Tables["Account"];
            // The parties picker refreshes its own table rather than using the Account table, then
            // selects the stored partie ID.
            this.be_Parties.RefreshDataTable();
            this.be_Parties.SelectedID = drDefault[TzIsDefaultFilter.PartieFID].IntValue;
            // Most account pickers share the same Account DataTable and differ only in the ID they
            // select from drDefault.
            this.be_RoundingAccount.DataTable = dtAcc;
            this.be_RoundingAccount.SelectedDataID = drDefault[TzIsDefaultFilter.RndAccountFID].IntValue;
            this.be_ShippingAccount.DataTable = dtAcc;
            this.be_ShippingAccount.SelectedDataID = drDefault[TzIsDefaultFilter.ChargeTaxAccount1FID].IntValue;
            this.be_ChargeAccount.DataTable = dtAcc;
            this.be_ChargeAccount.SelectedDataID = drDefault[TzIsDefaultFilter.ChargeTaxAccount2FID].IntValue;
            this.be_DiscountAccount.DataTable = dtAcc;
            this.be_DiscountAccount.SelectedDataID = drDefault[TzIsDefaultFilter.DiscountAccountFID].IntValue;

            this.be_DebtorDiscount.DataTable = dtAcc;
            this.be_DebtorDiscount.SelectedDataID = drDefault[TzIsDefaultFilter.DeDiscountAccountFID].IntValue;
            this.be_DebtorWriteOff.DataTable = dtAcc;
            this.be_DebtorWriteOff.SelectedDataID = drDefault[TzIsDefaultFilter.DeWriteOffAccountFID].IntValue;

            this.be_CreditorDiscount.DataTable = dtAcc;
            this.be_CreditorDiscount.SelectedDataID = drDefault[TzIsDefaultFilter.CrDiscountAccountFID].IntValue;
            this.be_CreditorWriteOff.DataTable = dtAcc;
            this.be_CreditorWriteOff.SelectedDataID = drDefault[TzIsDefaultFilter.CrWriteOffAccountFID].IntValue;

            // The deferral picker sees only accounts whose type is 2, and the accrual picker only
            // those of type 1. A missing type reads as 0, so such accounts appear in neither.
            this.be_DefferalAccount.DataTable = dtAcc.CloneWhere((dr) => dr.GetSafeValue<int>(TzAccountFilter.Type, 0) == 2);
            this.be_DefferalAccount.SelectedDataID = drDefault[TzIsDefaultFilter.DeferralAccountFID].IntValue;
            this.be_AccrualAccount.DataTable = dtAcc.CloneWhere((dr) => dr.GetSafeValue<int>(TzAccountFilter.Type, 0) == 1);
            this.be_AccrualAccount.SelectedDataID = drDefault[TzIsDefaultFilter.AccrualAccountFID].IntValue;
            this.be_Debit.DataTable = dtAcc;
            this.be_Debit.SelectedDataID = drDefault[TzIsDefaultFilter.PaymentDebitAccountFID].IntValue;
            this.be_Credit.DataTable = dtAcc;
            this.be_Credit.SelectedDataID = drDefault[TzIsDefaultFilter.PaymentCreditAccountFID].IntValue;
            this.be_Fee.DataTable = dtAcc;
            this.be_Fee.SelectedDataID = drDefault[TzIsDefaultFilter.ChargeCreditAccountFID].IntValue;
            this.be_CamtKasse.DataTable = dtAcc;
            this.be_CamtKasse.SelectedDataID = drDefault[TzIsDefaultFilter.CamtKasseAccountFID].IntValue;
            this.be_CamtCost.DataTable = dtAcc;
            this.be_CamtCost.SelectedDataID = drDefault[TzIsDefaultFilter.CamtCostAccountFID].IntValue;
            this.be_CamtRevenue.DataTable = dtAcc;
            this.be_CamtRevenue.SelectedDataID = drDefault[TzIsDefaultFilter.CamtRevenueAccountFID].IntValue;

            // These stored IDs are compared with each PayType row below to find the item to
            // preselect.
            int debPayType = drDefault[TzIsDefaultFilter.DePayTypeFID].IntValue;
            int credPayType = drDefault[TzIsDefaultFilter.CrPayTypeFID].IntValue;

            // The combos are cleared first, so a repeated Fill does not append duplicate items.
            this.cmb_CreditorPaymentType.Items.Clear();
            this.cmb_DebtorPaymentType.Items.Clear();

            List<TzPayTypeDataRow> tzPayTypes = new List<TzPayTypeDataRow>();
            List<TzPayTypeDataRow> tzPayTypes2 = new List<TzPayTypeDataRow>();

            object oDeb = null;
            object oCred = null;

            // Each PayType row is imported twice into separate objects, one per combo. The debtor
            // list skips rows whose PayMode equals CreditorPerson; the creditor list skips rows
            // equal to DebtorPerson; rows with any other PayMode appear in both. For example, a
            // row with PayMode DebtorPerson lands only in the debtor combo.
            foreach (DataRow dr in ds.Tables["PayType"].Rows)
            {
                TzPayTypeDataRow payTypeDr = new TzPayTypeDataRow();
                payTypeDr.Import(dr, false);

                if (payTypeDr[TzPayTypeFilter.PayMode].IntValue != (int)TzPersonRole.CreditorPerson)
                {
                    // If several rows match the stored ID, the last one wins. If none matches,
                    // oDeb stays null and the combo keeps no selection.
                    if (payTypeDr.ID == debPayType)
                    {
                        oDeb = payTypeDr;
                    }

                    tzPayTypes.Add(payTypeDr);
                }

                payTypeDr = new TzPayTypeDataRow();
                payTypeDr.Import(dr, false);

                if (payTypeDr[TzPayTypeFilter.PayMode].IntValue != (int)TzPersonRole.DebtorPerson)
                {
                    if (payTypeDr.ID == credPayType)
                    {
                        oCred = payTypeDr;
                    }

                    tzPayTypes2.Add(payTypeDr);
                }
            }

            this.cmb_DebtorPaymentType.Items.AddRange(tzPayTypes.ToArray());
            this.cmb_CreditorPaymentType.Items.AddRange(tzPayTypes2.ToArray());

            // The selection is set only after AddRange, because the selected object must already
            // be one of the combo's items.
            if (oDeb != null)
            {
                this.cmb_DebtorPaymentType.SelectedItem = oDeb;
            }

            if (oCred != null)
            {
                this.cmb_CreditorPaymentType.SelectedItem = oCred;
            }

            // Each DefaultText row is keyed by jokerTypeFID and textIndex. The keys of ht_Controls
            // are scanned with Equals, and the first match gets the trimmed text. Rows with no
            // matching key are ignored.
            foreach (DataRow dr in ds.Tables["DefaultText"].Rows)
            {
                TzJokerTypeRecord record = new TzJokerTypeRecord((TzJokerType)Convert.ToInt32(dr["jokerTypeFID"]), Convert.ToInt32(dr["textIndex"]));

                string str = Convert.ToString(dr["text"]).Trim();

                foreach (TzJokerTypeRecord tmpRecord in this.ht_Controls.Keys)
                {
                    if (tmpRecord.Equals(record))
                    {
                        ((Control)this.ht_Controls[tmpRecord]).Text = str;

                        break;
                    }
                }
            }

            // Painting is suspended while rows are built. The finally block resumes it even if a
            // row conversion throws.
            this.grid_AutoText.BeginUpdate();
            this.grid_AutoText.ClearRows();
            try
            {
                // Rows are collected first and then added in a single AddRange call.
                List<TzRow> list = new List<TzRow>();
                foreach (DataRow dr in ds.Tables["AutoText"].Rows)
                {
                    TzDataRow treDr = new TzDataRow(dr);

                    TzRow row = this.grid_AutoText.NewRow();

                    row["name"].Value = treDr[TzAutoTextFilter.Name].StringTrimValue;
                    row["text"].Value = treDr[TzAutoTextFilter.Text].StringTrimValue;
                    // The row's Tag keeps the AutoTextID, which identifies the auto text that the
                    // row shows.
                    row.Tag = treDr[TzAutoTextFilter.AutoTextID].IntValue;

                    list.Add(row);
                }

                this.grid_AutoText.Rows.AddRange(list);
            }
            finally
            {
                this.grid_AutoText.EndUpdate();
            }
            // The payment-run options come from the user configuration, not from the loaded
            // DataSet.
            TzPaymentRunSettings settings = _client.UserCfg.PaymentRunSettings;
            this.chb_DebtorWithoutPaymethods.Checked = settings.WithoutManualPaymentsDebtor;
            this.chb_CreditorWithoutPaymethods.Checked = settings.WithoutManualPaymentsCreditor;

            this.de_DebtorTolerance.IntValue = settings.ToleranceDaysDebtor;
            this.de_CreditorTolerance.IntValue = settings.ToleranceDaysCreditor;

            // DiscountDebtor maps 0 to check date, 1 to always subtract and 2 to never subtract.
            // Any other value leaves the radio buttons as they were.
            if (settings.DiscountDebtor == 0)
            {
                this.rb_DebtorCheckDate.Checked = true;
            }
            else if (settings.DiscountDebtor == 1)
            {
                this.rb_DebtorAlwaysSubtract.Checked = true;
            }
            else if (settings.DiscountDebtor == 2)
            {
                this.rb_DebtorNeverSubtruct.Checked = true;
            }

            // The creditor discount setting uses the same 0/1/2 mapping as the debtor one.
            if (settings.DiscountCreditor == 0)
            {
                this.rb_CreditorCheckDate.Checked = true;
            }
            else if (settings.DiscountCreditor == 1)
            {
                this.rb_CreditorAlwaysSubtract.Checked = true;
            }
            else if (settings.DiscountCreditor == 2)
            {
                this.rb_CreditorNeverSubtruct.Checked = true;
            }

            // DueDateTypeDebtor maps 2 to invoice due date, 1 to discount due date and 3 to the
            // discount-due-date button. Any other value checks nothing.
            if (settings.DueDateTypeDebtor == 2)
            {
                this.rb_DebtorDueDateInvoice.Checked = true;
            }
            else if (settings.DueDateTypeDebtor == 1)
            {
                this.rb_DebtorDueDateDiscount.Checked = true;
            }
            else if (settings.DueDateTypeDebtor == 3)
            {
                this.rb_DebtorDiscountDueDate.Checked = true;
            }

            // The creditor due-date type follows the same 2/1/3 mapping as the debtor one.
            if (settings.DueDateTypeCreditor == 2)
            {
                this.rb_CreditorDueDateInvoice.Checked = true;
            }
            else if (settings.DueDateTypeCreditor == 1)
            {
                this.rb_CreditorDueDateDiscount.Checked = true;
            }
            else if (settings.DueDateTypeCreditor == 3)
            {
                this.rb_CreditorDiscountDueDate.Checked = true;
            }

            this.chb_ReconciliationWithoutSubledgers.Checked = _client.ClientCfg.ReconciliationWithoutSubledgers;
            // This checkbox is inverted: it is checked when CamtValueDateAsDocDate is false.
            this.chb_ReconciliationCheckingForBookingDate.Checked = !_client.ClientCfg.CamtValueDateAsDocDate;
            // automatische MWST-Zuordnung: nur in der Mandantenkonfiguration (der Mandant hat dafür keine Spalte, 014 Obbenix.sql); ohne Eintrag aus
            chbAutoVatAssignment.Checked = _client.ClientCfg.AccSyncAutoResolveVat.HasValue && _client.ClientCfg.AccSyncAutoResolveVat.Value;
            // Budget auto-distribution is read straight from the client configuration flag.
            this.chbEnableAutoDistribution.Checked = _client.ClientCfg.AutoDistributeBudgetAmounts;

            // The client's ESR settings are exported into RFSettings.TableESRDetail before
            // rfSettingsControl.FillSettings is called.
            RFSettings.TableESRDetail = _client.ClientCfg.ESRSettings.ToDataTable().Export();

            rfSettingsControl.FillSettings();

            // The panels are updated only after every control has been filled.
            tvp.UpdatePanels();
        }

        /// <summary>
        /// Chooses the panel to open from Mode and, in JOKER mode, from JokerType. Batch opens the
        /// manual payment panel. An unlisted joker type keeps the current panel, or falls back to
        /// invoice if none is selected. NONE selects the first node only when nothing is selected
        /// yet. Other modes change nothing.
        /// </summary>
        private void HandleMode()
        {
            switch (this.Mode)
            {
                case FormDefaultsMode.JOKER:
                    {
                        switch (this.JokerType)
                        {
                            case TzJokerFormType.Invoice:
                                {
                                    this.tvp.SelectedPanel = this.invoice;
                                    break;
                                }
                            case TzJokerFormType.LSV_Payment:
                                {
                                    this.tvp.SelectedPanel = this.lsv_payment;
                                    break;
                                }
                            case TzJokerFormType.Payment_Run:
                                {
                                    this.tvp.SelectedPanel = this.payment_run;
                                    break;
                                }
                            case TzJokerFormType.ESR_Payment:
                                {
                                    this.tvp.SelectedPanel = this.esr_payment;
                                    break;
                                }
                            case TzJokerFormType.Pain001_Payment:
                                {
                                    this.tvp.SelectedPanel = this.pain001;
                                    break;
                                }
                            case TzJokerFormType.Batch:
                                {
                                    this.tvp.SelectedPanel = this.manual_payment;
                                    break;
                                }
                            case TzJokerFormType.Prepayment:
                                {
                                    this.tvp.SelectedPanel = this.prepayment;
                                    break;
                                }
                            case TzJokerFormType.Pain008_Payment:
                                {
                                    this.tvp.SelectedPanel = this.pain008;
                                    break;
                                }
                            case TzJokerFormType.AutomaticTransaction:
                                {
                                    this.tvp.SelectedPanel = this.automatic_transaction;
                                    break;
                                }
                            case TzJokerFormType.Valuation:
                                {
                                    this.tvp.SelectedPanel = this.valuation;
                                    break;
                                }
                            default:
                                {
                                    // The invoice fallback applies only when no panel is already
                                    // selected, so an existing selection is kept.
                                    if (this.tvp.SelectedPanel == null)
                                    {
                                        this.tvp.SelectedPanel = this.invoice;
                                    }
                                    break;
                                }
                        }

                        break;
                    }

                case FormDefaultsMode.RECONCILIATION_SETTINGS:
                    this.tvp.SelectedPanel = this.reconciliationSettings;
                    break;

                case FormDefaultsMode.AUTOTEXT:
                    this.tvp.SelectedPanel = this.automaticTexts;
                    break;

                case FormDefaultsMode.NONE:
                    {
                        // SelectFirst runs only when no node is selected yet; otherwise the
                        // current selection stays.
                        if (this.tvp.SelectedName == null)
                        {
                            this.tvp.SelectFirst();
                        }
                        break;
                    }
            }
        }
    }
}
