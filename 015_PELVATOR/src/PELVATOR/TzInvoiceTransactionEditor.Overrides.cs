/*
 * Adapts a compound transaction editor to invoices by overriding the base editor's hooks. When a
 * posting is added or updated, invoice and party data are copied into it and a default text is
 * built. Postings that would reuse the main (invoice) posting's account are rejected before the
 * base editor stores anything. Other overrides reset invoice state when a new transaction begins,
 * clear invoice GUIDs, map keyboard shortcuts to buttons and a hidden QR input box, and force the
 * invoice's mandatory VAT and cost center codes onto postings. Several hooks end with
 * CheckCreatePostingEnabled so button availability follows the posting list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using PelvaTor.Controls.SearchBox;
using DradaVel;
using PelvaTor.Features.Transactions;
using Account = DradaVel.Account;
using IPosting = PelvaTor.Features.Transactions.IPosting;


namespace PelvaTor
{
	public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
	{
        /// <summary>
        /// Returning false cancels the add or update. Invoice fields go into PostingInfo before the
        /// base call. The grid row's invoice, party number and party name cells are written only
        /// after the base call succeeds.
        /// </summary>
        protected override Boolean OnAddUpdatePosting(ref TzRow currRow)
        {
            // SARG postings skip all invoice handling and are stored by the base editor unchanged.
            if (PostingInfo[TzPostingFilter.PostingType].IntValue == (int)TzPostingType.SARG)
                return base.OnAddUpdatePosting(ref currRow);

            InvoiceInfo[TzInvoiceFilter.InvoiceNum].Value = de_InvoiceNum.IntValue;

            PostingInfo[TzPostingFilter.InvoiceGuid].Value = InvoiceInfo.PKey.GuidValue;
            PostingInfo[TzPostingFrnFilter.InvoiceType].Value = InvoiceInfo[TzInvoiceFilter.InvoiceNum].IntValue;

            PostingInfo[TzPostingFrnFilter.PartyNum].Value = PartyInfo.ID;
            PostingInfo[TzPostingFrnFilter.PayTermNum].Value = PartyInfo[TzPartyFilter.PartyNum].IntValue;
            PostingInfo[TzPostingFrnFilter.PartyName].Value = PartyInfo[TzPartyFilter.PartyName].StringValue;

            String text;
            TzRow mainRow = dg_Postings.GetMainRow();
            // With no main row yet, or when the edited row is the main row, the posting counts as
            // the invoice posting and uses the first default text and the invoice mask. Otherwise
            // it uses the second text and the general mask.
            if (mainRow == null || mainRow == currRow)
            {
                text = getParsedString(defaultPostingText1);
                if (!String.IsNullOrEmpty(defInvoiceTextMask))
                    text = String.Format(defInvoiceTextMask, text);
            }
            else
            {
                text = getParsedString(defaultPostingText2);
                if (!String.IsNullOrEmpty(defTextMask))
                    text = String.Format(defTextMask, text);
            }


            // NeedSetText is true only when the text box still holds exactly the generated
            // default, i.e. the user has not typed a custom text.
            PostingInfo[TzPostingFrnFilter.NeedSetText].Value = text == tb_Text.Text;



            if (mainRow != null)
            {
                TzDataRow MainPostingRow = mainRow.Tag as TzDataRow;

                // For a secondary posting, the main posting's account may not be reused.
                if(mainRow != currRow)
                {
                    if(MainPostingRow[TzPostingFilter.AccountNum].IntValue == AccountInfo.ID)
                    {
                        MessageBox.Show(this, TzLocalization.CreateText(107439, "Can't create posting with account of invoice posting."), TzLocalization.CreateText(107438, "Add / Update posting"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }
                }
                else
                {
                    // When editing the main posting, reject the change if any other non-text
                    // posting already uses the chosen account. Text postings are exempt from this
                    // check.
                    foreach (TzDataRow Row in Postings)
                    {
                        if (Row[TzPostingFilter.AccountNum].IntValue == AccountInfo.ID
                            && MainPostingRow != Row && Row[TzPostingFilter.PostingType].IntValue != (int)TzPostingType.TEXTPOSTING)
                        {
                            MessageBox.Show(this, TzLocalization.CreateText(107440, "Can't change invoice posting - there is already posting on invoice account."), TzLocalization.CreateText(107438, "Add / Update posting"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            return false;
                        }
                    }
                }
            }

            // If the base editor rejects the posting, the grid cells below are left untouched.
            if (!base.OnAddUpdatePosting(ref currRow))
                return false;


            currRow["invoiceNum"].Value = InvoiceInfo[TzInvoiceFilter.InvoiceNum].IntValue;
            currRow["partyNum"].Value = PartyInfo[TzPartyFilter.PartyNum].IntValue;
            currRow["partyName"].Value = PartyInfo[TzPartyFilter.PartyName].StringValue;

            // After the invoice posting is saved, the posting text box is rebuilt from the invoice
            // text.
            if (mainRow == currRow)
                tb_Text.Text = GetText(tb_InvoiceText.Text);


            return true;
        }

        /// <summary>
        /// Once a posting is stored, the invoice counts as no longer "just started", and the
        /// create-posting button is re-evaluated.
        /// </summary>
        protected override void OnAfterAddUpdatePosting()
		{
			base.OnAfterAddUpdatePosting();
            InvoiceAllreadyStarted = false;
            CheckCreatePostingEnabled();
        }

        /// <summary>
        /// Besides the base reset, the invoice key and every posting's link to it are emptied, so
        /// the rows no longer refer to the previous invoice.
        /// </summary>
        protected override void OnResetGuid()
        {
            base.OnResetGuid();
            InvoiceInfo.Guid = Guid.Empty;
            if (Postings.Count > 0)
            {
                foreach (TzDataRow Row in Postings)
                    Row[TzPostingFilter.InvoiceGuid].Value = Guid.Empty;
            }
        }

		/// <summary>
		/// Returning true marks the key as handled, so no further processing occurs.
		/// </summary>
		protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Return))
			{
				// Enter clicks the first-posting button while the header is active, otherwise the
				// add/update button if it is enabled. If that button already has focus, the key
				// falls through to the base handling.
				if(InvoiceHeaderState && !btn_FirstPosting.Focused)
                {
                    btn_FirstPosting.Focus();
                    btn_FirstPosting.PerformClick();
                    return true;
                }
                if(btn_AddUpdatePosting.Enabled && !btn_AddUpdatePosting.Focused)
                {
                    btn_AddUpdatePosting.Focus();
                    btn_AddUpdatePosting.PerformClick();
                    return true;
                }
			}
			else if (keyData == (Keys.R | Keys.Alt))
			{
                // Alt+R lifts the length limit, clears the payslip code and focuses it for fresh
                // input.
                tb_PayslipCode.MaxLength = int.MaxValue;
				tb_PayslipCode.Text = string.Empty;
				tb_PayslipCode.Focus();
				return true;
			}
            else if (keyData == (Keys.Control | Keys.Shift | Keys.Subtract)
                || keyData == (Keys.Control | Keys.Shift | Keys.OemMinus)
                || keyData == (Keys.Alt | Keys.Subtract)
                || keyData == (Keys.Alt | Keys.OemMinus))
            {
                // The minus shortcuts act as a toggle. The first press creates a multiline box to
                // collect scanned input. The next press hands the trimmed collected text to
                // HandleQR.
                if (tb_QR == null)
                {
                    tb_QR = new TextBox();
                    tb_QR.Multiline = true;
                    tb_QR.MaxLength = int.MaxValue;
                    tb_QR.ScrollBars = ScrollBars.Both;

                    if (TzTypesSettings.isDebugMode)
                    {
                        tb_QR.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        // Outside debug mode the box has zero size, so it is invisible but can
                        // still take focus and keystrokes.
                        tb_QR.Size = Size.Empty;
                    }

                    Controls.Add(tb_QR);
                    tb_QR.BringToFront();
                    tb_QR.LostFocus += tb_QR_LostFocused;
                    tb_QR.Focus();
                }
                else
                {
                    // The focus-lost handler is detached before processing, so HandleQR moving
                    // focus does not trigger it.
                    tb_QR.LostFocus -= tb_QR_LostFocused;
                    HandleQR(tb_QR.Text.Trim());
                }

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
		}

        

        /// <summary>
        /// After the base fills the transaction from a report, the invoice date is set to the
        /// document date.
        /// </summary>
        protected override void FillFromReport(Account account, String text)
        {
            base.FillFromReport(account, text);
            SetInvoiceDate(DocumentDate);
        }

        /// <summary>
        /// Undeleting also unblocks the invoice.
        /// </summary>
        protected override void Undelete()
		{
            base.Undelete();
			InvoiceInfo[TzInvoiceFilter.BlockInvoice].Value = false;
		}

        /// <summary>
        /// The exchange rate is refetched only when currency fields are shown and the control
        /// locker is unlocked.
        /// </summary>
        protected override void OnDocDateLeaved()
        {
            base.OnDocDateLeaved();
            if(CurrencyVisible && controlLocker.Unlocked)
            {
                GetRate();
            }
        }

        /// <summary>
        /// Swapping debit and credit toggles between invoice and credit note by clicking the other
        /// radio button.
        /// </summary>
        protected override void SwapDebitCredit()
        {
            if (rb_Note.Checked)
            {
                rb_Invoice.PerformClick();
            }
            else
            {
                rb_Note.PerformClick();
            }
        }

        /// <summary>
        /// row.Tag is read as a TzDataRow. A change to the main posting re-adjusts the first
        /// posting and, in UpdatePosting state, re-applies it through the button.
        /// </summary>
        protected override void OnPostingChanged(TzRow row)
        {
            base.OnPostingChanged(row);

            TzDataRow currRow = row.Tag as TzDataRow;

            if(currRow[TzPostingFilter.PostingType].IntValue == (int)TzPostingType.MAINPOSTING)
            {
                AdjustFirstPosting(currRow);
                if (FirstButtonState == InvoiceButtonState.UpdatePosting)
                    btn_FirstPosting.PerformClick();
            }

            CheckCreatePostingEnabled();

        }

        protected override void OnPostingsRemoved(TzRow[] rows)
        {
            base.OnPostingsRemoved(rows);

            // Removing every row puts the editor back into the started-invoice state.
            if(dg_Postings.Rows.Count == 0)
            {
                InvoiceAllreadyStarted = true;
            }

            CheckCreatePostingEnabled();
        }

        protected override void OnPostingsRecreated(TzDataRow[] rows)
        {
            base.OnPostingsRecreated(rows);
            CheckCreatePostingEnabled();
        }

        /// <summary>
        /// For postings with a positive type, a non-blank mandatory VAT code on the invoice takes
        /// precedence over the VAT from the account.
        /// </summary>
        protected override void OnSetVatFromAccountChanged(Int32 vatId)
        {
            if (PostingInfo[TzPostingFilter.PostingType].IntValue > 0 &&
                !String.IsNullOrEmpty(InvoiceInfo[TzInvoiceFrnFilter.MandVatCode].StringTrimValue))
            {
                SetVATCode(InvoiceInfo[TzInvoiceFrnFilter.MandVatCode].StringTrimValue);
            }
            else
                base.OnSetVatFromAccountChanged(vatId);
        }

        /// <summary>
        /// Same rule as for VAT: a non-blank mandatory cost center on the invoice overrides the
        /// account's cost center.
        /// </summary>
        protected override void OnSetCCFromAccountChanged(Int32 ccId)
        {
            if (PostingInfo[TzPostingFilter.PostingType].IntValue > 0 &&
                !String.IsNullOrEmpty(InvoiceInfo[TzInvoiceFrnFilter.MandCCCode].StringTrimValue))
            {
                SetCostCenter(InvoiceInfo[TzInvoiceFrnFilter.MandCCCode].StringTrimValue);
            }
            else
                base.OnSetCCFromAccountChanged(ccId);
        }

        protected override void dg_Postings_AccountChanged(IPosting posting, String accCode)
        {
            base.dg_Postings_AccountChanged(posting, accCode);

            // Only postings after index 0 get the mandatory codes. Each code is changed only when
            // it is non-blank and differs from the current one.
            if(posting.PostingIndex > 0)
            {
               String ccCode = InvoiceInfo[TzInvoiceFrnFilter.MandCCCode].StringTrimValue;

                if (! String.IsNullOrEmpty(ccCode) && posting.CostCenter.Code != ccCode)
                    dg_Postings.TransactionModel.ChangeCostCenter(posting, ccCode);

                String vatCode = InvoiceInfo[TzInvoiceFrnFilter.MandVatCode].StringTrimValue;

                if (! String.IsNullOrEmpty(vatCode) && posting.Vat.Code != vatCode)
                    dg_Postings.TransactionModel.ChangeVat(posting, vatCode);
            }
           
        }

        /// <summary>
        /// VAT-rate checks are disabled before the base refresh replaces the rates.
        /// </summary>
        protected override void OnRefreshVatRates(System.Data.DataTable dt)
        {
            DisableCheckVatRatePostings();
            base.OnRefreshVatRates(dt);
        }

        /// <summary>
        /// All locks are reset first. Then type, text and payslip are locked, so the base fill runs
        /// without those fields reacting to changes.
        /// </summary>
        internal override void FillTransactionBegin()
        {
            m_LockType.Reset();
            m_LockPayslip.Reset();
            m_LockDate.Reset();
            m_LockText.Reset();
            m_lockHeader.Reset();
            m_Calculator.Reset();

            autoChangeInvoiceType = true;
            isPartySource = false;
            isInvoiceOpenedFromPayment = false;

            m_LockType.Lock();
            m_LockText.Lock();
            m_LockPayslip.Lock();

            base.FillTransactionBegin();

            wasCreatedFromReport = TransactionForm.IsCreatingTransactionFromReport;

            // In the first fiscal year or when creating from a report, there is no lower bound on
            // the invoice date. Otherwise it is limited to the document date range.
            if (TzClient.IsFirstFiscalYear || TransactionForm.IsCreatingTransactionFromReport)
            {
                dtp_InvoiceDate.MinValue = DateTimePicker.MinDateTime;
            }
            else
            {
                dtp_InvoiceDate.MinValue = DocumentDateMimimum;
            }

            // Only report-created transactions lift the upper bound on the invoice date.
            if (TransactionForm.IsCreatingTransactionFromReport)
            {
                dtp_InvoiceDate.MaxValue = DateTimePicker.MaximumDateTime;
            }
            else
            {
                dtp_InvoiceDate.MaxValue = DocumentDateMaximum;
            }

            // New invoices start on the last date used in the transaction form.
            SetInvoiceDate(TzTransactionForm.LastDate);

            rb_Invoice.Checked = true;

            CurrencyVisible = false;

            cb_Level.SelectedIndex = 0;

            rb_Invoice.Checked = true;
            rb_Note.Checked = false;

            de_ExchangeRate.DecimalValue = Decimal.One;
            de_Total.DecimalValue = Decimal.Zero;
            de_KeyTotal.DecimalValue = Decimal.Zero;

            tb_InvoiceText.Text = "";
            tb_FreeInvoiceNum.Text = "";
            tb_PayslipCode.Text = "";

            

            tb_InvoiceBarCode.Text = "";
            tb_Remarks.Text = "";

            chb_NoReminders.Checked = false;
            ControlsEnabled = false;
            FirstButtonState = InvoiceButtonState.FirstPosting;

            be_Parties.Reset(false);

            be_GLAccounts.Clear();

            KeyCurrency.Reset();
            PartyInfo.Reset();
            GLAccount.Reset();
            PayTermInfo.Reset();

            isShowWarningMessage = true;
            clearInvoice = null;
            isNeedUpdateInvoicePosting = true;

            // The invoice text mask returns to its default, and both default posting texts are
            // emptied for the next posting.
            defInvoiceTextMask = DEF_TEXT_MASK;
            defaultPostingText1 = String.Empty;
            defaultPostingText2 = String.Empty;

            InvoiceAllreadyStarted = false;
            InvoiceVATVisible = false;

            // The invoice record is reset last, after every field that reads from it has been
            // cleared.
            InvoiceInfo.Reset();
        }
    }
}
