/*
 * Turns the invoice header (party, payment method account, totals, exchange rate and text) into
 * postings in the postings grid, and keeps posting texts in step with the invoice text. It also
 * reads payment slip and QR input and reacts when the party, payment method, payment term or VAT
 * code selection changes. Handlers copy the selected rows into the shared info objects PartyInfo,
 * GLAccount, PayTermInfo and InvoiceInfo, which the other methods then read. Lock objects
 * (controlLocker, m_LockType, m_LockText, m_LockPayslip, lockGetAccPostings) stop handlers from
 * reacting while values are set in code. Every save goes through SaveTransaction after saveEvent
 * has been set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LanviRa;
using LanviRa.ISO11649;
using TelbeNix;
using PelriDor;
using IxtaVik;
using IxtaVik.ESR;
using static PelvaTor.TzTransactionEditor;
using MelroVik.ClientLibrary.AuthorizationProviders;

namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        /// <summary>
        /// A payTermID of -1 means no term, so the due date is the invoice date. Otherwise dueDays
        /// are added: an invoice dated on the 10th with dueDays 30 falls due 30 days later.
        /// </summary>
        private DateTime CalculateDueDate(TzPayTermInfo payTermInfo)
        {
            // Only the date part of the invoice date picker is shifted; the time of day is kept.
            return (payTermInfo["payTermID"].IntValue == -1) ? dtp_InvoiceDate.Value : dtp_InvoiceDate.Value.AddDays(payTermInfo["dueDays"].IntValue);
        }
        
        /// <summary>
        /// Sales invoices and debit notes go on the debit side, and other invoice types go on the
        /// credit side.
        /// </summary>
        private bool CreateInvoicePosting()
        {
            bool isDebit = (InvoiceType == TzInvoiceType.SalesInvoice || InvoiceType == TzInvoiceType.DebitNote);
            // Totals are passed as absolute values because isDebit carries the side: a key total
            // of -150 is posted as 150.
            bool result = CreateInvoicePosting(Math.Abs(de_KeyTotal.DecimalValue), Math.Abs(de_Total.DecimalValue),
                                  de_ExchangeRate.DecimalValue, GLAccount["accountFID"].IntValue, tb_InvoiceText.Text,
                                  isDebit, PartyInfo["contraAccFID"].IntValue);
            // After a successful posting the invoice no longer counts as started, and the button
            // state is then refreshed from that flag.
            InvoiceAllreadyStarted = !result;
            CheckCreatePostingEnabled();
            return result;
        }

        /// <summary>
        /// Builds a one-row DataTable of party, invoice number, currency, total, person role and
        /// document number values, so TzJokerManager can fill the TzInvoiceJokers placeholders in
        /// value. AutoTextReplacer is applied to the result.
        /// </summary>
        private string getParsedString(string value)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("partyNum", typeof(string));
            dataTable.Columns.Add("partyShortName", typeof(string));
            dataTable.Columns.Add("partyName", typeof(string));
            dataTable.Columns.Add("invoiceNum", typeof(string));
            dataTable.Columns.Add("freeInvoiceNum", typeof(string));
            dataTable.Columns.Add("currencyCode", typeof(string));
            dataTable.Columns.Add("totalAmount", typeof(string));
            dataTable.Columns.Add("personRoleFID", typeof(int));
            dataTable.Columns.Add("docNum", typeof(string));
            string currencyCode = string.Empty;
            string name = PartyInfo["name"].StringTrimValue;
            string shortName = PartyInfo["shortName"].StringTrimValue;
            string partyNum = PartyInfo["partyNum"].StringTrimValue;
            string invoiceNum = de_InvoiceNum.Text;
            string freeInvoiceNum = tb_FreeInvoiceNum.Text.Trim();
            // With no payment method account selected, the currency placeholder resolves to an
            // empty string.
            if (GLAccount != null)
            {
                currencyCode = GLAccount["currencyCode"].StringTrimValue;
            }

            DataRow dataRow = dataTable.NewRow();
            dataRow["partyNum"] = partyNum;
            dataRow["partyShortName"] = shortName;
            dataRow["partyName"] = name;
            dataRow["invoiceNum"] = invoiceNum;
            dataRow["freeInvoiceNum"] = freeInvoiceNum;
            dataRow["currencyCode"] = currencyCode;
            dataRow["totalAmount"] = de_Total.DecimalValue;
            dataRow["personRoleFID"] = (int)PersonRole;
            // The document number is taken from the number range editor's text, not from
            // de_InvoiceNum.
            dataRow["docNum"] = be_NumberRange.EditText.Trim();
            return AutoTextReplacer.Replace(TzJokerManager.GetString(value, typeof(TzInvoiceJokers), dataRow));
        }

        /// <summary>
        /// Formats a user row as its trimmed login.
        /// </summary>
        private string UserRow_ToString(TzDataRow row)
        {
            return row[TzUserAccountFilter.Login].StringTrimValue;
        }

        /// <summary>
        /// saveEvent must be set before SaveTransaction runs; btn_FirstPosting_Click sets it back
        /// to None for a plain save.
        /// </summary>
        private void SingleAccrual()
        {
            saveEvent = SaveEvent.SingleAccrual;
            SaveTransaction();
        }

        private void PeriodicalAccrual()
        {
            saveEvent = SaveEvent.PeriodicalAccrual;
            SaveTransaction();
        }

        /// <summary>
        /// Runs only when a transaction is created from a report and a payment method is selected.
        /// It builds an account from GLAccount, fills the postings from the report and copies the
        /// first posting back into the header.
        /// </summary>
        private void ParseGLAccountForCreatingTransactionFromReport()
        {
            if (!TransactionForm.IsCreatingTransactionFromReport || be_GLAccounts.SelectedItem == null)
            {
                return;
            }

            string text = tb_InvoiceText.Text.Trim();
            DradaVel.Account account = new DradaVel.Account();
            account.ID = GLAccount[TzPayMethodFilter.FK_AccountFID].IntValue;
            account.Code = GLAccount[TzPayMethodFrnFilter.AccountNum].StringTrimValue;
            account.CurrencyFID = GLAccount[TzPayMethodFrnFilter.AccountCurrencyFK].IntValue;
            FillFromReport(account, text);
            // Relies on FillFromReport leaving at least one posting, since Postings[0] is read
            // directly.
            AdjustFirstPosting((TzPostingDataRow)Postings[0]);
            // Clearing the started flag lets the create-posting button be enabled again for the
            // report-filled transaction.
            InvoiceAllreadyStarted = false;
            CheckCreatePostingEnabled();
        }

        /// <summary>
        /// Copies text, amounts and exchange rate from a posting into the invoice header, flipping
        /// the sign to fit the person role.
        /// </summary>
        private void AdjustFirstPosting(TzDataRow posting)
        {
            bool contra = posting[TzPostingFilter.Contra].BooleanValue;
            // The sign is -1 for a supplier posting that is not contra, or for a customer contra
            // posting. For example, a supplier posting of 200 that is not contra gives a key total
            // of -200.
            int sign = ((PersonRole == TzPersonRole.Supplier && !contra) || (PersonRole == TzPersonRole.Customer && contra)) ? (-1) : 1;
            tb_InvoiceText.Text = posting[TzPostingFilter.Text].StringTrimValue;
            // The type lock and the unbound calculator stop the three amount fields from
            // recalculating each other while they are set one by one. The invoice type is then
            // analysed before the calculator is bound again.
            m_LockType.Lock();
            m_Calculator.Unbind();
            de_KeyTotal.DecimalValue = sign * posting[TzPostingFilter.Amount].DecimalValue;
            de_Total.DecimalValue = sign * posting[TzPostingFilter.fcAmount].DecimalValue;
            de_ExchangeRate.DecimalValue = posting[TzPostingFilter.ExchangeRate].DecimalValue;
            AnalizeInvoiceType(false);
            m_Calculator.Bind();
            m_LockType.Unlock();
        }

        /// <summary>
        /// Re-derives the invoice text from its mask, then updates each posting's text to fit. When
        /// updateTextMask is true, the mask is first rebuilt by comparing the current invoice text
        /// with the parsed defaultPostingText1.
        /// </summary>
        private void TextProcessing(bool updateTextMask)
        {
            string oldInvoiceTextMask = defInvoiceTextMask;
            string oldInvoiceText = tb_InvoiceText.Text;
            if (updateTextMask)
            {
                defInvoiceTextMask = GetDefTextMask(tb_InvoiceText.Text.Trim(), getParsedString(defaultPostingText1));
                // defTextMask follows the new invoice mask only if it still equalled the old one,
                // so a mask that was changed elsewhere is kept.
                if (oldInvoiceTextMask == defTextMask)
                {
                    defTextMask = defInvoiceTextMask;
                }
            }

            // m_LockText is held while this method writes tb_InvoiceText. The return stops the
            // text change from starting the posting loop again.
            if (m_LockText.Locked)
            {
                return;
            }

            // The mask is used as a format string whose placeholders receive the parsed default
            // text. With no mask or no default text, the current text box content is used
            // unchanged.
            string invoiceText = ((!string.IsNullOrEmpty(defInvoiceTextMask) && !string.IsNullOrEmpty(defaultPostingText1)) ? string.Format(defInvoiceTextMask, getParsedString(defaultPostingText1)) : null);
            if (string.IsNullOrEmpty(invoiceText))
            {
                invoiceText = tb_InvoiceText.Text;
            }
            else if (invoiceText.Trim() != tb_InvoiceText.Text.Trim())
            {
                // The text box is written under the lock, so its change handling does not run this
                // method again.
                m_LockText.Lock();
                tb_InvoiceText.Text = invoiceText;
                m_LockText.Unlock();
            }

            bool changed = false;
            string overriddenText = string.Empty;
            string mainPostingText = string.Empty;
            // Grid updates are batched, and EndUpdate redraws from the first changed row onward,
            // or not at all if nothing changed.
            dg_Postings.BeginUpdate();
            foreach (TzRow row in dg_Postings.Rows)
            {
                TzDataRow tzDataRow = row.Tag as TzDataRow;
                int postingType = tzDataRow[TzPostingFilter.Type].IntValue;
                string postingText = tzDataRow[TzPostingFilter.Text].StringTrimValue;
                bool textOverride = tzDataRow[TzPostingFrnFilter.TextOverride].IntValue == 1;
                // A cost center posting takes its text-override flag from its main posting when
                // one is found.
                if (postingType == (int)TzPostingType.CCPosting)
                {
                    TzDataRow mainPosting = SearchCCMainPosting(tzDataRow);
                    if (mainPosting != null)
                    {
                        textOverride = mainPosting[TzPostingFrnFilter.TextOverride].IntValue == 1;
                    }
                }

                // Overridden postings take the invoice text, and their previous text is saved in
                // overriddenText for later non-override rows.
                if (textOverride)
                {
                    overriddenText = postingText;
                    postingText = invoiceText;
                }
                else if (tzDataRow[TzPostingFilter.Type].IntValue == (int)TzPostingType.CCPosting)
                {
                    postingText = mainPostingText;
                }
                else if (tzDataRow[TzPostingFilter.Text].StringTrimValue == oldInvoiceText)
                {
                    postingText = (mainPostingText = invoiceText);
                }
                else
                {
                    // Any other posting keeps its own mask, rebuilt against defaultPostingText2.
                    // If that mask matches the old invoice mask, it is replaced by the new invoice
                    // mask.
                    string postingTextMask = GetDefTextMask(value: tzDataRow[TzPostingFilter.Text].StringTrimValue, parsedDefaultPostingText: getParsedString(defaultPostingText2));
                    if (oldInvoiceTextMask == postingTextMask)
                    {
                        postingTextMask = defInvoiceTextMask;
                    }

                    string defaultPostingText = ((!string.IsNullOrEmpty(postingTextMask) && !string.IsNullOrEmpty(defaultPostingText2)) ? string.Format(postingTextMask, getParsedString(defaultPostingText2)) : null);
                    bool noDefaultPostingText = string.IsNullOrEmpty(defaultPostingText);
                    if (noDefaultPostingText)
                    {
                        defaultPostingText = invoiceText;
                    }

                    mainPostingText = tzDataRow[TzPostingFilter.Text].StringTrimValue;
                    // The posting's own text is kept only when no default text could be formatted,
                    // the text is not empty, and it differs from the last overridden text.
                    // Otherwise the default text, or the invoice text when there is no default,
                    // replaces it.
                    postingText = ((!noDefaultPostingText || string.IsNullOrEmpty(mainPostingText) || mainPostingText == overriddenText) ? (mainPostingText = defaultPostingText) : mainPostingText);
                }

                if (!string.IsNullOrEmpty(postingText))
                {
                    postingText = postingText.Trim();
                }

                // The data row and the grid cell are both written, so the posting data and the
                // display stay in step.
                if (tzDataRow[TzPostingFilter.Text].StringTrimValue != postingText)
                {
                    tzDataRow[TzPostingFilter.Text].Value = postingText;
                    row["text"].Value = postingText;
                    changed = true;
                }
            }

            dg_Postings.EndUpdate(changed ? TzGridRedrawObjectType.ROW_AND_SUBSEQ : TzGridRedrawObjectType.NONE);
        }

        /// <summary>
        /// Enters or overwrites the first posting from the given values, then readies the posting
        /// editor for the contra posting. lockGetAccPostings is held throughout. The finally block
        /// unlocks it and calls CheckToGetPostingsFromAccount unless an exception was thrown,
        /// including when false is returned.
        /// </summary>
        public bool CreateInvoicePosting(decimal amount, decimal fcAmount, decimal exchangeRate, int accountFID, string text, bool isDebit, int contraAccountFID)
        {
            bool succeeded = true;
            lockGetAccPostings.Lock();
            try
            {
                decimal? firstExchangeRate = null;
                // With an empty grid the editor must be in Add mode. Otherwise the first row is
                // selected in Update mode so it is overwritten, and its exchange rate is kept for
                // rescaling.
                if (dg_Postings.Rows.Count == 0)
                {
                    if (m_ButtonState == TzButtonState.Update)
                    {
                        SwapAddUpdate();
                    }
                }
                else
                {
                    dg_Postings.SelectFirstRow();
                    if (m_ButtonState == TzButtonState.Add)
                    {
                        SwapAddUpdate();
                    }

                    firstExchangeRate = (Postings[0] as TzDataRow)[TzPostingFilter.ExchangeRate].DecimalValue;
                }

                // Filters on the account and VAT editors are cleared so the given account can be
                // set even if a filter would hide it. The VAT code is set to -1.
                be_Account.Filter = null;
                be_VATCode.Filter = null;
                SetAccountCode(accountFID);
                SetVATCode(-1);
                SetDebitCredit(isDebit);
                if (m_ButtonState == TzButtonState.Update)
                {
                    // The cost center is cleared only when an existing first posting is being
                    // overwritten.
                    SetCostCenter(-1);
                }

                tb_Text.Text = text;
                // With the posting calculator unbound, amount, foreign amount and rate keep
                // exactly the given values. The VAT amount is then worked out once from them.
                m_PostingCalculator.Unbind();
                edit_Amount.DecimalValue = amount;
                edit_FCAmount.DecimalValue = fcAmount;
                edit_ExchangeRate.DecimalValue = exchangeRate;
                CalculateVATAmount();
                m_PostingCalculator.Bind();
                AddEnabled = AllowAddEnabled();
                if (AddEnabled)
                {
                    TzRow mainRow = dg_Postings.GetMainRow();
                    // If AddUpdatePosting fails, false is returned, and no rescaling or contra
                    // setup takes place.
                    bool added = AddUpdatePosting(ref mainRow);
                    if (!added)
                    {
                        return false;
                    }

                    // If the rate of an existing first posting changed, the other postings are
                    // scaled by new rate / old rate. Credit postings directly after the first row
                    // are skipped.
                    if (firstExchangeRate.HasValue && exchangeRate != firstExchangeRate.Value)
                    {
                        // Example: an old rate of 1.10 and a new rate of 1.21 give d = 1.1, so an
                        // amount of 100 becomes CalcConvertion(110) with the client's Swiss VAT
                        // rounding setting.
                        decimal d = exchangeRate / firstExchangeRate.Value;
                        bool skippingCredits = true;
                        for (int i = 1; i < Postings.Count; i++)
                        {
                            TzDataRow tzDataRow = (TzDataRow)Postings[i];
                            TzPostingType postingType = (TzPostingType)tzDataRow[TzPostingFilter.Type].IntValue;
                            if (skippingCredits)
                            {
                                if (postingType == TzPostingType.Credit)
                                {
                                    continue;
                                }

                                skippingCredits = false;
                            }

                            tzDataRow[TzPostingFilter.Amount].Value = TzFormat.CalcConvertion(tzDataRow[TzPostingFilter.Amount].DecimalValue * d, client.Client.IsVATSwissRounded);
                            tzDataRow[TzPostingFilter.fcAmount].Value = tzDataRow[TzPostingFilter.fcAmount].DecimalValue * d;
                            tzDataRow[TzPostingFrnFilter.ConvAmount].Value = TzFormat.CalcConvertion(tzDataRow[TzPostingFrnFilter.ConvAmount].DecimalValue * d, client.Client.IsVATSwissRounded);
                            tzDataRow[TzPostingFrnFilter.ConvFCAmount].Value = tzDataRow[TzPostingFrnFilter.ConvFCAmount].DecimalValue * d;
                            // Key amounts are recomputed as the converted amount minus the amount,
                            // so they match the scaled values.
                            tzDataRow[TzPostingFilter.KeyAmount].Value = tzDataRow[TzPostingFrnFilter.ConvAmount].DecimalValue - tzDataRow[TzPostingFilter.Amount].DecimalValue;
                            tzDataRow[TzPostingFilter.KeyFCAmount].Value = tzDataRow[TzPostingFrnFilter.ConvFCAmount].DecimalValue - tzDataRow[TzPostingFilter.fcAmount].DecimalValue;
                        }

                        Postings.Refresh();
                    }

                    dg_Postings.AdjustContraPostingIfNeeded();
                    Postings.Refresh();
                    dg_Postings.SelectedRow = null;
                    // The contra account comes from the invoice's contra account number when one
                    // is set, otherwise from contraAccountFID. VAT code and cost center are taken
                    // from the invoice only when present.
                    if (!string.IsNullOrEmpty(InvoiceInfo[TzInvoiceFrnFilter.ContraAccountNum].StringTrimValue))
                    {
                        SetAccountCode(InvoiceInfo[TzInvoiceFrnFilter.ContraAccountNum].StringTrimValue);
                    }
                    else
                    {
                        SetAccountCode(contraAccountFID);
                    }

                    if (!string.IsNullOrEmpty(InvoiceInfo[TzInvoiceFrnFilter.VATCodeNum].StringTrimValue))
                    {
                        SetVATCode(InvoiceInfo[TzInvoiceFrnFilter.VATCodeNum].StringTrimValue);
                    }

                    if (!string.IsNullOrEmpty(InvoiceInfo[TzInvoiceFrnFilter.CCNum].StringTrimValue))
                    {
                        SetCostCenter(InvoiceInfo[TzInvoiceFrnFilter.CCNum].StringTrimValue);
                    }

                    // The editor is left on the side opposite the invoice posting, ready for the
                    // contra posting.
                    if (isDebit)
                    {
                        rb_Credit.Checked = true;
                    }
                    else
                    {
                        rb_Debit.Checked = true;
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                succeeded = false;
                throw;
            }
            finally
            {
                lockGetAccPostings.Unlock();
                if (succeeded)
                {
                    CheckToGetPostingsFromAccount();
                }
            }
        }

        /// <summary>
        /// With silent, the code is only placed in the field and focused. Otherwise it is processed
        /// at once by HandlePayslip.
        /// </summary>
        public void FillPayslip(string payslip, bool silent = false)
        {
            tb_PayslipCode.Text = payslip;
            if (silent)
            {
                tb_PayslipCode.Focus();
            }
            else
            {
                HandlePayslip();
            }
        }

        /// <summary>
        /// Reads the payslip field under m_LockPayslip. Nothing happens when it is empty or equal
        /// to the stored payslipCode. The finally block always resets MaxLength to 64 and unlocks.
        /// </summary>
        private void HandlePayslip()
        {
            m_LockPayslip.Lock();
            try
            {

                string paymentSlip = tb_PayslipCode.Text.Trim();
                if (paymentSlip.Length > 0 && paymentSlip != InvoiceInfo["payslipCode"].StringTrimValue)
                {
                    // RF creditor references, matched without regard to case, are only checked
                    // with the ISO 11649 validator. They are not parsed or stored here, and an
                    // invalid one shows an error and refocuses the field.
                    if (paymentSlip.StartsWith("RF", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!CreditorReference.ValidateRfReference(paymentSlip))
                        {
                            var err1 = TzCommandError.INV_CREDITOR_REFERENCE;
                            MessageBox.Show(this, TzErrorProvider.ErrorMessage(err1), TzErrorProvider.ErrorCaption(err1), MessageBoxButtons.OK, TzErrorProvider.Icon(err1));
                            tb_PayslipCode.Focus();
                        }
                        return;
                    }

                    bool success = false;
                    // The first character is read safely because the length was checked above.
                    // Input not starting with '-', or any input from a supplier, must parse as an
                    // ESR reference.
                    if (paymentSlip[0].ToString() != "-")
                    {
                        success = true;
                    }

                    string reference;
                    decimal? totalAmount;
                    var err = ESRNumber.CheckForReference(paymentSlip, out reference, out totalAmount);
                    if (success || PersonRole == TzPersonRole.Supplier)
                    {
                        if (err != TzCommandError.SUCCESS)
                        {
                            MessageBox.Show(this, TzErrorProvider.ErrorMessage(err), TzErrorProvider.ErrorCaption(err), MessageBoxButtons.OK, TzErrorProvider.Icon(err));
                            tb_PayslipCode.Focus();
                            return;
                        }
                        // On success the field and InvoiceInfo get the normalised reference, and a
                        // total decoded from the slip becomes the key total.
                        tb_PayslipCode.Text = reference;
                        InvoiceInfo["payslipCode"].Value = reference;
                        if (totalAmount.HasValue)
                        {
                            de_KeyTotal.DecimalValue = totalAmount.Value;
                        }
                    }
                    else if (PersonRole == TzPersonRole.Customer)
                    {
                        savedInvoice = LoadedInvoice;
                        if (TransactionForm.GetTransaction(TransactionForm.TransactionEditorType, TzTransactionType.Invoice, TransactionInfo.Guid, null, FillAction.AddPostingEnabled, insertNewGuid: false, TransactionForm.linkedDocument, null, new InvoiceData
                        {
                            PayslipCode = paymentSlip
                        }) != TzCommandError.SUCCESS)
                        {
                            tb_PayslipCode.Focus();
                        }
                    }
                }
            }
            finally
            {
                tb_PayslipCode.MaxLength = 64;
                m_LockPayslip.Unlock();
            }
        }

        /// <summary>
        /// Empty QR text is ignored. In every case the temporary tb_QR text box is then removed and
        /// disposed, unless the form is already disposed.
        /// </summary>
        private void HandleQR(string qrBillText)
        {
            try
            {
                if (qrBillText.Length == 0)
                {
                    return;
                }

                CreateQrBillInvoice(qrBillText);
            }
            finally
            {
                if (tb_QR != null && !IsDisposed)
                {
                    Controls.Remove(tb_QR);
                    tb_QR.Dispose();
                    tb_QR = null;
                }
            }
        }

        // die Spalte mit ihrem Namen (unter Mono liefert der Name eines Enum-Werts mit Aliasnamen einen der Aliasnamen)
        private bool SelectPartyByID(int partyFID)
        {
            // Returns at once when the party is already selected, so no waiting is needed.
            if (be_Parties.SelectedRow.GetSafeValue("partyID", -1) == partyFID)
            {
                return true;
            }

            var timer = new Stopwatch();

            // das Suchfeld wird erst mit seinem Fenster-Handle aktiv (WhenActivated): vor dem ersten Zeigen des Fensters anlegen
            if (!be_Parties.IsHandleCreated)
                be_Parties.Handle.ToInt64();

            // The field is disabled while the selection is made in code, and its previous Enabled
            // state is restored in the finally block.
            var isEnabled = be_Parties.Enabled;
            bool isPartySelectionHandled = false;
            // The handler only records that the target party was reached. The loop below checks
            // this flag.
            EventHandler partySelectedHandler = (s, e) =>
            {
                if (be_Parties.SelectedRow.GetSafeValue("partyID", -1) == partyFID)
                {
                    isPartySelectionHandled = true;
                }
            };
            try
            {
                be_Parties.Enabled = false;
                be_Parties.SelectedRowChanged += partySelectedHandler;
                // Setting SelectedID may complete later, so the loop pumps messages until the
                // selection arrives.
                be_Parties.SelectedID = partyFID;
                timer.Start();
                do
                {
                    if (IsDisposed)
                    {
                        return false;
                    }
                    // DoEvents lets the search field process its messages and raise
                    // SelectedRowChanged, but it also runs any other queued UI events. The method
                    // returns false if the form is disposed meanwhile, and throws after 5 seconds.
                    Application.DoEvents();
                    if (timer.Elapsed.TotalSeconds > 5.0)
                    {
                        throw new Exception("Set party failed: timeout 5 second");
                    }
                }
                // das Suchfeld kann die Partei schon beim Anlegen (vor dem Abonnieren) gewählt haben
                while (!isPartySelectionHandled && be_Parties.SelectedRow.GetSafeValue("partyID", -1) != partyFID);
                return true;
            }
            finally
            {
                be_Parties.Enabled = isEnabled;
                be_Parties.SelectedRowChanged -= partySelectedHandler;
            }
        }

        /// <summary>
        /// Only for customers, and ignored while controlLocker is locked. Checking the box selects
        /// the current user's row from the list in ce_By.Tag, or index 0 if it is not there.
        /// Unchecking selects index 0.
        /// </summary>
        private void chb_Autorized_CheckedChanged(object sender, EventArgs e)
        {
            if (PersonRole != TzPersonRole.Customer || controlLocker.Locked)
            {
                return;
            }

            if (chb_Autorized.Checked)
            {
                // ce_By.Tag is expected to hold a List<TzDataRow>; if it does not, the
                // null-conditional gives null and index 0 is selected.
                TzDataRow tzDataRow = (ce_By.Tag as List<TzDataRow>)?.Where((TzDataRow u) => u.ID == TzClient.Instance.UserAccount.ID).FirstOrDefault();
                if (tzDataRow != null)
                {
                    ce_By.SelectedItem = tzDataRow;
                }
                else
                {
                    ce_By.SelectedIndex = 0;
                }
            }
            else
            {
                ce_By.SelectedIndex = 0;
            }
        }

        private void ce_By_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PersonRole != TzPersonRole.Customer || controlLocker.Locked)
            {
                return;
            }

            TzDataRow tzDataRow = (TzDataRow)ce_By.SelectedItem;
            // The invoice counts as authorized exactly when the chosen row's ID is above -1, and
            // the checkbox is set to match.
            InvoiceInfo["isAuthorized"].Value = (chb_Autorized.Checked = tzDataRow.ID > -1);
            InvoiceInfo["authorizerFID"].Value = tzDataRow.ID;
        }

        /// <summary>
        /// Refreshes the account label, currency display and unit control from GLAccount.
        /// </summary>
        private void GLAccountInfo_OnUpdate(object sender, EventArgs e)
        {
            ll_BankAccountInfo.Text = GLAccount["name"].StringTrimValue;
            int currencyFID = GLAccount["currencyFID"].IntValue;
            // Currency fields are shown only for a foreign currency, that is neither the key
            // currency nor -1.
            CurrencyVisible = currencyFID != KeyCurrency.ID && currencyFID != -1;
            lbl_AccCurrency.Text = GLAccount["currencyCode"].StringTrimValue;
            invUnitControl.Unit = GLAccount["currencyUnit"].DecimalValue;
            // For a unit of 1 the unit control is hidden and the rate field takes the full width.
            // Otherwise the rate field shrinks by the control's width plus a 4-pixel gap.
            if (invUnitControl.Unit == decimal.One)
            {
                de_ExchangeRate.Width = de_Total.Width;
                invUnitControl.Visible = false;
            }
            else
            {
                de_ExchangeRate.Width = de_Total.Width - invUnitControl.Width - 4;
                invUnitControl.Visible = true;
            }

            if (controlLocker.Unlocked)
            {
                // The rate is fetched for the invoice date, passing the account's stored
                // currencyRate, and only while controlLocker is unlocked, so a rate loaded in code
                // is not overwritten.
                de_ExchangeRate.DecimalValue = client.GetCurrencyRate(lbl_AccCurrency.Text, dtp_InvoiceDate.Value.Date, GLAccount["currencyRate"].DecimalValue);
            }

            // The button state is not checked while data is loading.
            if (!IsDataLoading)
            {
                CheckCreatePostingEnabled();
            }
        }

        private void KeyCurrencyInfo_OnUpdate(object sender, EventArgs e)
        {
            lbl_InvoiceKeyCurrency.Text = KeyCurrency[TzCurrencyFilter.Code_ID].StringTrimValue;
        }

        /// <summary>
        /// Does nothing unless CheckWarningMessage passes. Then, depending on FirstButtonState, it
        /// creates the first posting and moves focus on within panel2, or saves with saveEvent
        /// None.
        /// </summary>
        private void btn_FirstPosting_Click(object sender, EventArgs e)
        {
            if (!CheckWarningMessage())
            {
                return;
            }

            switch (FirstButtonState)
            {
                case InvoiceButtonState.CreatePosting:
                    if (CreateInvoicePosting())
                    {
                        csc.FocusNext(panel2);
                    }
                    break;
                case InvoiceButtonState.SaveInvoice:
                    saveEvent = SaveEvent.None;
                    SaveTransaction();
                    break;
            }
        }

        /// <summary>
        /// Once the party field has had focus, party changes take reminders, terms and payment
        /// method from the party instead of the stored invoice.
        /// </summary>
        private void be_Parties_GotFocus(object sender, EventArgs e)
        {
            isPartySource = true;
        }

        /// <summary>
        /// The previous party ID is noted so that the dependent fields below are reset only when
        /// the party actually changes.
        /// </summary>
        private void be_Parties_SelectedRowChanged(object sender, EventArgs e)
        {
            int id = PartyInfo.ID;
            if (be_Parties.SelectedRow == null)
            {
                PartyInfo.Reset();
            }
            else
            {
                PartyInfo.Import(be_Parties.SelectedRow);
            }

            // The CName value is shown when present, otherwise the party name.
            ll_PartyInfo.Text = (string.IsNullOrEmpty(PartyInfo[TzPartyFilter.CName].StringTrimValue) ? PartyInfo[TzPartyFilter.Name].StringTrimValue : PartyInfo[TzPartyFilter.CName].StringTrimValue);
            if (id != PartyInfo.ID)
            {
                if (PartyInfo.IsNew)
                {
                    chb_NoReminders.Checked = false;
                }
                else
                {
                    // The reminder flag and term come from the party or from the invoice,
                    // depending on isPartySource. If no term has a matching ID, the term selection
                    // is left as it was.
                    chb_NoReminders.Checked = (isPartySource ? PartyInfo[TzPartyFrnFilter.NoReminders].BooleanValue : InvoiceInfo[TzInvoiceFilter.NoReminders].BooleanValue);
                    int term_id = isPartySource ? PartyInfo[TzPartyFrnFilter.TermID].IntValue : InvoiceInfo[TzInvoiceFilter.TermID].IntValue;
                    foreach (TzPayTermInfo payTerm in ce_Terms.Items)
                    {
                        if (payTerm["payTermID"].IntValue == term_id)
                        {
                            ce_Terms.SelectedItem = payTerm;
                            break;
                        }
                    }
                }

                // The invoice's payment method is used when the party was not the source and the
                // invoice has one (not -1). Otherwise the party's payment method is used.
                int payMethodFID = ((!isPartySource && InvoiceInfo[TzInvoiceFilter.PayMethodFID].IntValue != -1) ? InvoiceInfo[TzInvoiceFilter.PayMethodFID].IntValue : PartyInfo[TzPartyFrnFilter.PayMethodFID].IntValue);
                be_GLAccounts.Clear();
                be_GLAccounts.party.Reset();
                if (!PartyInfo.IsNew)
                {
                    DataTable dataTable = be_Parties.Tag as DataTable;
                    // The table cached in be_Parties.Tag is reused if it contains the payment
                    // method. Otherwise GetPayMethods queries it, and may change payMethodFID
                    // through ref.
                    bool payMethodsFound = dataTable != null && dataTable.AsEnumerable().Any(dr => dr.GetValue<int>(TzPayMethodFilter.PayMethodFID) == payMethodFID);
                    if (!payMethodsFound)
                    {
                        payMethodsFound = client.GetPayMethods(DocumentDate, PartyInfo.ID, PersonRole, ll_PartyInfo.Text, out dataTable, ref payMethodFID);
                    }

                    if (payMethodsFound)
                    {
                        be_GLAccounts.party.Import(PartyInfo);
                        be_GLAccounts.DataTable = dataTable;
                        be_GLAccounts.SelectedID = payMethodFID;
                    }
                }

                // For report-created transactions the report is applied at once, and focus moves
                // to the payment method field when there is more than one method to choose from.
                if (TransactionForm.IsCreatingTransactionFromReport && be_GLAccounts.SelectedItem != null)
                {
                    ParseGLAccountForCreatingTransactionFromReport();
                    if (be_GLAccounts.Count > 1 && !be_GLAccounts.Focused)
                    {
                        be_GLAccounts.SetEditFocus();
                    }
                }

                // Raised for every party change, so the header-level checks run after the fields
                // above are set.
                HeaderControl_Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies the selected payment method row into GLAccount and loads postings for its
        /// account. With no selection GLAccount is reset. In both cases InvokeUpdate notifies
        /// GLAccount's update listeners.
        /// </summary>
        private void be_GLAccounts_SelectedItemChanged(object sender, EventArgs e)
        {
            if (be_GLAccounts.SelectedIndex != -1)
            {
                GLAccount.Import(be_GLAccounts.SelectedRow, false);
                TzDataRow tzDataRow = new TzAccountDataRow();
                tzDataRow[TzAccountFilter.AccountFID].Value = GLAccount[TzPayMethodFilter.FK_AccountFID].Value;
                tzDataRow[TzAccountFrnFilter.AccountNum].Value = GLAccount[TzPayMethodFrnFilter.AccountNum].Value;
                GetPostings(tzDataRow);
            }
            else
            {
                GLAccount.Reset();
            }

            GLAccount.InvokeUpdate();
        }

        /// <summary>
        /// Entering the field loads postings for the current account again, built the same way as
        /// on a selection change.
        /// </summary>
        private void be_GLAccounts_Enter(object sender, EventArgs e)
        {
            if (be_GLAccounts.SelectedIndex != -1)
            {
                TzDataRow tzDataRow = new TzAccountDataRow();
                tzDataRow[TzAccountFilter.AccountFID].Value = GLAccount[TzPayMethodFilter.FK_AccountFID].Value;
                tzDataRow[TzAccountFrnFilter.AccountNum].Value = GLAccount[TzPayMethodFrnFilter.AccountNum].Value;
                GetPostings(tzDataRow);
            }
        }

        /// <summary>
        /// Leaving the payment method field applies report data; the conditions are checked inside
        /// the called method.
        /// </summary>
        private void be_GLAccounts_Leave(object sender, EventArgs e)
        {
            ParseGLAccountForCreatingTransactionFromReport();
        }

        /// <summary>
        /// A missing or non-term selection copies a fresh TzPayTermInfo into PayTermInfo. The due
        /// date is recomputed only while controlLocker is unlocked.
        /// </summary>
        private void ce_Terms_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            ((ce_Terms.SelectedItem as TzPayTermInfo) ?? new TzPayTermInfo()).CopyTo(PayTermInfo);
            if (controlLocker.Unlocked)
            {
                dtp_DueDate.Value = CalculateDueDate(PayTermInfo);
            }

            CheckCreatePostingEnabled();
        }

        /// <summary>
        /// With no selection, a new VAT code row is used. A row with ID -1 clears the percent
        /// label, and any other row shows its formatted rate with a percent sign.
        /// </summary>
        private void be_InvoiceVAT_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TzDataRow vatCode = new TzDataRow(TzTable.VATCode);
            if (be_InvoiceVAT.SelectedItem != null)
            {
                vatCode = be_InvoiceVAT.SelectedItem;
            }

            if (vatCode.ID != -1)
            {
                lbl_InvoiceVATPercent.Text = TzFormat.ConvertVatRateToString(vatCode["rate"].DecimalValue) + "%";
            }
            else
            {
                lbl_InvoiceVATPercent.Text = "";
            }
        }
    }
}
