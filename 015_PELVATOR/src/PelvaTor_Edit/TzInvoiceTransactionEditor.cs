/*
 * Saves, reloads and restyles the invoice editor's form, working between the form controls and the
 * TransactionInfo, InvoiceInfo and Postings rows. On save, postings are checked for mismatched VAT
 * rates and empty texts. The header controls are then copied into the rows, and the invoice,
 * transaction and posting tables go into one query that is handed to OnBeforeSaveTransaction.
 * OnSaveTransaction reads the stored invoice back and queues PostSaveDialog for credit-note
 * clearing or accrual. LoadedInvoice moves form state to and from an Invoice object through
 * OnFillInvoice and OnLoadInvoice. CreateCreditNote resets the rows but keeps the postings and
 * remembers the source invoice in clearInvoice, which later saves and rate lookups depend on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelneZa;
using PelvaTor;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;
using static IxtaVik.TzUtils;
using static PelvaTor.TzTransactionEditor;
using static IxtaVik.TzClientFilter;
using static IxtaVik.TzInvoiceFilter;
using static IxtaVik.TzInvoiceFrnFilter;
using static IxtaVik.TzLocalization;
using static IxtaVik.TzNumRangeFilter;
using static IxtaVik.TzPartyFilter;
using static IxtaVik.TzPartyProductFilter;
using static IxtaVik.TzPayMethodFilter;
using static IxtaVik.TzPersonRole;
using static IxtaVik.TzPostingFilter;
using static IxtaVik.TzPostingFrnFilter;
using static IxtaVik.TzTable;
using static IxtaVik.TzTransactionFilter;
using static IxtaVik.TzTransactionFrnFilter;
using static IxtaVik.TzTransactionType;
using TzDataRow = IxtaVik.TzDataRow;
using TzCommand = IxtaVik.TzCommand;
using Invoice = DradaVel.Invoice;

namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor :
        TzCompoundTransactionEditor
    {
        //#########################################################################################
        internal override void SaveTransaction()
        {
            // Aborts before any validation or row writes when the transaction link check fails, so
            // InvoiceInfo and TransactionInfo stay untouched.
            if (!CheckTransactionLink())
            {
                return;
            }

            // Set when any posting has blank trimmed text. It is only acted on after the loop, so
            // every posting still passes through the VAT rate check first.
            var isPostingEmpty = false;
            //++ Vat rate check
            foreach (TzDataRow p in Postings)
            {
                // Only postings flagged as VAT postings whose dbl_VATRate differs from
                // dbl_VATRateFC raise the prompt; equal rates pass silently.
                if ((p[isVATPosting].BooleanValue == true) &&
                   (p[dbl_VATRate].DecimalValue != p[dbl_VATRateFC].DecimalValue))
                {
                    // G29 drops trailing zeros, so a rate of 7.70 is shown as "7.7%".
                    var postingAccRate = $"{p[dbl_VATRate].DecimalValue:G29}%";
                    var vatRate = $"{p[dbl_VATRateFC].DecimalValue:G29}%";

                    // A missing localized text falls back to an empty format string, because
                    // String.Format throws on a null format.
                    var message = String.Format(TzLocalization.Localize("ID_SEL_VAT_RATE_DOES_NOT_CORRESPOND") ?? "", postingAccRate, vatRate);

                    // When doNotUseProForma is true no message is shown and the else branch runs.
                    // Answering Yes also runs it. That branch clears the VAT flag on every
                    // posting, so later postings in the same loop never prompt again: at most one
                    // prompt per save.
                    if (client.Client[TzClientFrnFilter.doNotUseProForma].BooleanValue == false &&
                        MessageBox.Show(
                            this,
                            message,
                            CreateText(107436, "Save invoice"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        // On No the mismatched posting is selected and loaded into the edit row,
                        // the add button switches to Update, and focus moves to the VAT code so
                        // the user can correct it. The save is abandoned with nothing written.
                        var selectedRow = FindPostingRow(p);
                        dg_Postings.SelectedRow = selectedRow;
                        FillGridRow(selectedRow, null, true);

                        AddButtonState = TzButtonState.Update;
                        be_VATCode.Focus();
                        return;
                    }
                    else
                    {
                        DisableCheckVatRatePostings();
                    }
                }
                if (p[posting_Text].StringTrimValue == string.Empty)
                {
                    isPostingEmpty = true;
                    continue;
                }
            }
            // Empty posting text blocks saving only when the client configuration makes
            // transaction text mandatory.
            if ((TzClient.ClientConfig.isTransactionTextMandatory) && (isPostingEmpty))
            {
                MessageBox.Show(TransactionForm, CreateText(101817, "Can't save transaction with empty posting text"), CreateText(107436, "Save invoice"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Header values come straight from the controls. The type is fixed to Document and the
            // transaction is always saved as not closed.
            TransactionInfo[transactionNum].Value = be_NumberRange.EditText.Trim();
            TransactionInfo[descriptionCode].Value = tb_DocType.Text.Trim();
            TransactionInfo[dateCompletion].Value = DocumentDate;
            TransactionInfo[trn_Type].Value = TzTransactionType.Document;
            TransactionInfo[lastNumRangeID].Value = be_NumberRange.LastNumRangeID;
            TransactionInfo[trn_IsClosed].Value = false;

            // The reminder level is written only for a new invoice (empty invoiceID); an existing
            // invoice keeps its stored level. No combo selection gives 0.
            if (InvoiceInfo["invoiceID"].GuidValue == System.Guid.Empty)
            {
                if (cb_Level.SelectedIndex != -1)
                {
                    InvoiceInfo["reminderLevel"].Value = Convert.ToInt32(cb_Level.SelectedItem);
                }
                else
                {
                    InvoiceInfo["reminderLevel"].Value = 0;
                }
            }

            // Starts from an empty Currency row. Index 0 of be_InvoiceVAT counts as no choice, so
            // its ID is used unless an item above index 0 is selected.
            var curVAT = new TzDataRow(TzTable.Currency);

            if (be_InvoiceVAT.SelectedIndex > 0)
            {
                curVAT = be_InvoiceVAT.SelectedItem;
            }

            InvoiceInfo[inv_VATCurrencyFID].Value = curVAT.ID;
            InvoiceInfo["personRoleFID"].Value = PersonRole;

            InvoiceInfo["partyFID"].Value = be_Parties.SelectedID;
            // Without a GL account all three account-related fields get -1. With one, the filter
            // column receives the GL account's own ID, while the "accountFID" column receives the
            // account's accountFID field.
            if (be_GLAccounts.SelectedItem == null)
            {
                InvoiceInfo[TzInvoiceFrnFilter.accountFID].Value = -1;
                InvoiceInfo["currencyFID"].Value = -1;
                InvoiceInfo["accountFID"].Value = -1;
            }
            else
            {
                InvoiceInfo[TzInvoiceFrnFilter.accountFID].Value = GLAccount.ID;
                InvoiceInfo["currencyFID"].Value = GLAccount["currencyFID"].Value;
                InvoiceInfo["accountFID"].Value = GLAccount["accountFID"].Value;
            }

            InvoiceInfo["invoiceNum"].Value = de_InvoiceNum.Text;
            InvoiceInfo["payslipCode"].Value = tb_PayslipCode.Text.Trim();
            InvoiceInfo["freeInvoiceNum"].Value = tb_FreeInvoiceNum.Text.Trim();
            InvoiceInfo["noReminders"].Value = chb_NoReminders.Checked;
            InvoiceInfo["dueDate"].Value = dtp_DueDate.Value;
            InvoiceInfo["invoiceDate"].Value = dtp_InvoiceDate.Value;
            InvoiceInfo["totalAmount"].Value = de_KeyTotal.DecimalValue;
            InvoiceInfo["exchangeRate"].Value = de_ExchangeRate.DecimalValue;
            InvoiceInfo["totalAmountFC"].Value = de_Total.DecimalValue;
            InvoiceInfo["text"].Value = tb_InvoiceText.Text.Trim();
            // This writes currencyFID again from GLAccount as an int, replacing the value set in
            // the branch above.
            InvoiceInfo["currencyFID"].Value = GLAccount["currencyFID"].IntValue;
            InvoiceInfo[payTermFID].Value = PayTermInfo.ID.IntValue;
            InvoiceInfo[invBarCode].Value = tb_InvoiceBarCode.Text.Trim();
            InvoiceInfo[invRemarks].Value = tb_Remarks.Text.Trim();
            InvoiceInfo[isInvoiceClosed].Value = false;
            // For a customer invoice whose GL account has pay type 1 and no payslip code, the user
            // must confirm. Cancel focuses the payslip field and returns, but the values already
            // copied into InvoiceInfo stay there.
            if ((PersonRole == IxtaVik.TzPersonRole.Customer) &&
                (GLAccount[TzPayMethodFilter.payTypeFID].IntValue == 1) &&
                string.IsNullOrEmpty(InvoiceInfo["payslipCode"].StringValue))
            {
                if (MessageBox.Show(TransactionForm, CreateText(107435, "The invoice with payment type ISR does not contain an ISR#." + "{x}" +
                       "Do you really want to save it?"), CreateText(107436, "Save invoice"),
                   MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) ==
                   DialogResult.Cancel)
                {
                    tb_PayslipCode.Focus();
                    return;
                }
            }
            // Invoices opened from a report are saved with a separate command; the query layout is
            // the same either way.
            var command = wasCreatedFromReport ? TzCommand.InvoiceExtendedFromReport : TzCommand.SaveInvoiceExtendedTransaction;

            // The query is disposed when this block ends, after OnBeforeSaveTransaction returns.
            using (var query = new TzQuery(this, command))
            {
                // The invoice table is always added first. For a null invoice it is the only table
                // sent.
                var transactionTable = InvoiceInfo.ExportToDataTable();
                query.DS.Tables.Add(transactionTable);

                // For a real invoice the tables follow in the order invoice, transaction,
                // postings.
                if (!IsNullInvoice)
                {
                    var transactionInfoTable = TransactionInfo.ExportToFullDataTable();
                    query.DS.Tables.Add(transactionInfoTable);

                    var postingTable = PostingInfo.CreateTableSchema(null);

                    foreach (TzDataRow postingRow in Postings)
                    {
                        // bookAccountFID is set to -1 on the posting rows in Postings themselves,
                        // not only on the exported copy.
                        postingRow[bookAccountFID].Value = -1;
                        postingRow.ExportToDataRow(postingTable);
                    }

                    query.DS.Tables.Add(postingTable);
                }

                OnBeforeSaveTransaction(query);
            }
        }
        //*****************************************************************************************
        public override void OnSetEditor()
        {
            // The base setup runs first; the GL account box then gets the person role so it can
            // offer matching accounts.
            base.OnSetEditor();
            be_GLAccounts.PersonRole = PersonRole;
        }
        //*****************************************************************************************
        public override void OnSaveTransaction(TzQuery query)
        {
            // A non-empty GUID in isInPayment is the ID of the payment that holds this invoice.
            var isInvoiceInPayment = InvoiceInfo[isInPayment].GuidValue;

            // The offer is made only for an existing transaction that is in a payment and only
            // when the editor was not opened from a payment.
            if (TransactionID != System.Guid.Empty && isInvoiceInPayment != System.Guid.Empty && !isInvoiceOpenedFromPayment)
            {
                if (MessageBox.Show(this, CreateText(107456, "This invoice is in payment. To open payment?"), CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The payment editor type follows the person role, and the payment is loaded
                    // by its GUID. The sub form is disposed once its modal dialog closes.
                    using (var frm = TransactionForm.SubForm)
                    {
                        frm.GetTransaction(PersonRole == IxtaVik.TzPersonRole.Customer ? TzTransactionEditorType.CustomerPayment : TzTransactionEditorType.SupplierPayment,
                            TzTransactionType.Payment, isInvoiceInPayment, null, FillAction.None, false, null, null, null, null, default, true);
                        frm.ShowDialog(this);
                    }
                }
            }

            var freeNum = tb_FreeInvoiceNum.Text;

            // lastFreeNum is derived from the current free number text, or null when the field is
            // empty.
            lastFreeNum = string.IsNullOrEmpty(freeNum) ? null : GenerateFreeInvoiceNum(freeNum);

            // Reads the Invoice table out of the dataset returned in the query.
            var table = new TzDataTable(TzTable.Invoice, query.DS);

            // With no invoice row returned, the started flag is cleared, the base save runs and
            // the form closes. No post-save dialog is set up.
            if (table.Rows.Count == 0)
            {
                AllreadyStarted = false;
                base.OnSaveTransaction(query);

                if (TransactionForm != null)
                    TransactionForm.Close();

                return;
            }

            // The first returned row is imported into InvoiceRow. Its GUID is captured for the
            // lambdas below, which run later.
            InvoiceRow.Import(table.Rows[0]);

            var invoiceID = InvoiceRow.Guid;
            TzDataRow noteInvoice = null;
            // clearInvoice is set only by CreateCreditNote. The note copy links back to the source
            // invoice, and clearing is offered only when both pay-off amounts sum to zero, for
            // example 250 and -250.
            if (clearInvoice != null)
            {
                noteInvoice = new TzDataRow(InvoiceRow, false);
                noteInvoice[clearInvoiceID].Value = clearInvoice.Guid;
                if (clearInvoice[invPayOffAmount].DecimalValue + noteInvoice[invPayOffAmount].DecimalValue == 0
                    && MessageBox.Show(this, CreateToolTipText(107445, "Clear the invoice with the credit note ?"),
                    CreateText(107444, "Save Invoice"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    PostSaveDialog = (f) => f.ClearInvoiceByNoteDialog(noteInvoice);
            }

            // An accrual save event replaces any clearing dialog assigned above, since
            // PostSaveDialog holds one delegate.
            switch (saveEvent)
            {
                case SaveEvent.SingleAccrual:
                    PostSaveDialog = (f) => f.SingleAccrualDialog(f.Owner, invoiceID);
                    break;
                case SaveEvent.PeriodicalAccrual:
                    PostSaveDialog = (f) => f.PeriodicalAccrualDialog(f.Owner, new List<Guid> { invoiceID }, System.Guid.Empty);
                    break;
            }

            base.OnSaveTransaction(query);

            // The invoice started flag is cleared only after the base save has run.
            InvoiceAllreadyStarted = false;
        }
        //*****************************************************************************************
        public override void OnBeforeFormClosing()
        {
            // The payslip lock is taken after base closing work, and OnAfterFormClosing releases
            // it; the two overrides must stay paired.
            base.OnBeforeFormClosing();
            m_LockPayslip.Lock();
        }
        //*****************************************************************************************
        public override void OnAfterFormClosing()
        {
            base.OnAfterFormClosing();
            m_LockPayslip.Unlock();
        }
        //*****************************************************************************************
        public override void LinkChanged(bool isLinked, bool onlyGUI = false)
        {
            // A linked state shows the invoice number label as a hover-underlined blue link. With
            // onlyGUI set only the look changes and isAutomaticInvoice keeps its value.
            if (isLinked)
            {
                lbl_InvoiceNum.LinkVisited = false;
                lbl_InvoiceNum.LinkBehavior = LinkBehavior.HoverUnderline;
                lbl_InvoiceNum.LinkColor = Color.Blue;
                if (!onlyGUI)
                    InvoiceInfo[isAutomaticInvoice].Value = true;
            }
            else
            {
                lbl_InvoiceNum.LinkVisited = false;
                lbl_InvoiceNum.LinkBehavior = LinkBehavior.NeverUnderline;
                lbl_InvoiceNum.LinkColor = SystemColors.ControlText;
                if (!onlyGUI)
                    InvoiceInfo[isAutomaticInvoice].Value = false;
            }
        }
        //*****************************************************************************************


        public Invoice LoadedInvoice
        {
            // Each get builds a new Invoice from the current controls, so edits to the returned
            // object do not reach the form; assigning one loads it into the form.
            get
            {
                var invoice = new Invoice();
                OnFillInvoice(invoice);
                return invoice;
            }

            set
            {
                OnLoadInvoice(value);
            }
        }

        //**********************************************************************************************************
        public void OnFillInvoice(Invoice invoice)
        {
            // Postings are filled first through the invoice's transaction, then the header fields.
            OnFillPostings(invoice.transaction);

            invoice.Guid = TransactionID;
            invoice.PartyFID = be_Parties.SelectedID;
            invoice[invPartyName].Value = PartyInfo[TzPartyFilter.partyName].StringTrimValue;
            // Both dates are stored without their time part.
            invoice.InvoiceDate = dtp_InvoiceDate.Value.Date;
            invoice.DueDate = dtp_DueDate.Value.Date;
            invoice.TotalAmount = de_KeyTotal.DecimalValue;
            invoice.TotalAmountFC = de_Total.DecimalValue;
            invoice.ExchangeRate = de_ExchangeRate.DecimalValue;

            invoice.PayslipCode = tb_PayslipCode.Text;
            invoice.InvoiceNum = de_InvoiceNum.IntValue;
            invoice.FreeInvoiceNum = tb_FreeInvoiceNum.Text;
            invoice.BarCode = tb_InvoiceBarCode.Text;
            invoice.Remarks = tb_Remarks.Text;
            // With no pay term selected, PayTermFID is -1.
            invoice.PayTermFID = ce_Terms.SelectedItem == null ? -1 : ((TzPayTermInfo)ce_Terms.SelectedItem)["payTermID"].IntValue;
        }

        //**********************************************************************************************************
        public void OnLoadInvoice(Invoice invoice)
        {
            // Postings are loaded before the header, and they stay loaded even if party selection
            // below fails.
            OnLoadPostings(invoice.transaction);

            // A positive PartyFID must be selectable or the whole load stops here, leaving the
            // remaining fields unchanged. Without an ID, the name is only put into the party box
            // as text.
            if (invoice.PartyFID > 0)
            {
                if (!SelectPartyByID(invoice.PartyFID))
                    return;
            }
            else if (!string.IsNullOrEmpty(invoice.PartyName))
            {
                be_Parties.Text = invoice.PartyName;
            }

            // The pay term is matched by ID; with no match the current selection stays.
            foreach (TzPayTermInfo payTerm in ce_Terms.Items)
            {
                if (payTerm["payTermID"].IntValue == invoice.PayTermFID)
                {
                    ce_Terms.SelectedItem = payTerm;
                    break;
                }
            }

            // A due date earlier than the invoice date is discarded and recomputed from the pay
            // term. For example, invoice on the 10th with due date on the 5th gives a due date
            // from the term, no earlier than the 10th.
            if (invoice.DueDate < invoice.InvoiceDate)
            {
                SetInvoiceDate(invoice.InvoiceDate);
                dtp_DueDate.MinValue = invoice.InvoiceDate;
                dtp_DueDate.Value = CalculateDueDate(PayTermInfo);
            }
            else
            {
                SetInvoiceDate(invoice.InvoiceDate, invoice.DueDate);
            }
            // The rate is fetched after the date is set because the lookup uses the invoice date.
            // The loaded ExchangeRate below then replaces it.
            GetRate();

            de_KeyTotal.DecimalValue = invoice.TotalAmount;
            de_Total.DecimalValue = invoice.TotalAmountFC;
            de_ExchangeRate.DecimalValue = invoice.ExchangeRate;
            tb_PayslipCode.Text = invoice.PayslipCode;
            // An InvoiceNum of -1 keeps the number already in the field.
            if (invoice.InvoiceNum != -1)
                de_InvoiceNum.IntValue = invoice.InvoiceNum;
            tb_FreeInvoiceNum.Text = invoice.FreeInvoiceNum;
            tb_InvoiceBarCode.Text = invoice.BarCode;
            tb_Remarks.Text = invoice.Remarks;
            tb_InvoiceText.Text = invoice.Text;

            // Enabled states are refreshed before each simulated click, so the first-posting
            // button and then the add/update button are pressed only when currently allowed.
            CheckAllowAdd();

            if (btn_FirstPosting.Enabled)
                btn_FirstPosting.PerformClick();

            CheckAllowAdd();

            if (btn_AddUpdatePosting.Enabled)
                btn_AddUpdatePosting.PerformClick();
        }

        //**********************************************************************************************************
        public void CreateCreditNote()
        {
            // A copy of the current invoice is kept as clearInvoice. It stops GetRate from
            // fetching a new rate and lets OnSaveTransaction link the note to it.
            clearInvoice = new TzDataRow(InvoiceInfo, false);

            var today = DateTime.Today;

            // Today is clamped into the fiscal year. With a year ending Dec 31 and today Jan 5 of
            // the next year, the note is dated Dec 31.
            if (today < client.FiscalYear.DateFrom)
                today = client.FiscalYear.DateFrom;
            else if (today > client.FiscalYear.DateUntil)
                today = client.FiscalYear.DateUntil;

            // The header rows are reset, and each posting loses its GUID, posting link and entry
            // link, so they can be stored as new records of the note.
            InvoiceInfo.Reset();
            TransactionInfo.Reset();

            foreach (TzDataRow posting in Postings)
            {
                posting.Guid = System.Guid.Empty;
                posting[postingFID].Value = System.Guid.Empty;
                posting[entryFID].Value = System.Guid.Empty;
            }
            de_InvoiceNum.Text = defInvoiceNum.ToString();
            tb_FreeInvoiceNum.Text = defFreeInvoiceNum;
            rb_Note.Checked = true;
            SetInvoiceDate(today);

            // The number range text is reloaded from the row stored in the selected item's tag.
            if (be_NumberRange.SelectedItem != null)
            {
                var numRangeInfo = (TzDataRow)be_NumberRange.SelectedItem.Tag;
                be_NumberRange.EditText = numRangeInfo[rangeName].StringTrimValue;
            }

            InvoiceAllreadyStarted = false;

            CheckCreatePostingEnabled();
        }

        //--------------------------------------------------------------------------------------------------------
        public void CreateQrBillInvoice(string qrBillText)
        {
            // On a parse failure the exception is shown only in debug mode but is always logged
            // with the raw text. The method then returns without changing the form.
            TordaVo.Parsers.IQrBillParser parser = new TordaVo.Parsers.QrBillParser();
            TordaVo.Parsers.QrBillData.QrBill QrData;
            try
            {
                QrData = parser.Parse(qrBillText);
            }
            catch (Exception ex)
            {
                if (TzTypesSettings.isDebugMode)
                {
                    TzClient.ShowException(ex);
                }
                TzClient.LogMessage("TzInvoiceTransactionEditor.HandleQR", "QR parsing failed: " + ex.Message + Environment.NewLine + qrBillText);
                return;
            }
            // The raw text and the parsed data are turned into InvoiceData. The form then reloads
            // the same transaction with that data and with adding postings enabled.
            var invoiceData = new InvoiceData();
            invoiceData.QrBill = qrBillText;
            var invoice = new TordaVo.DTO.QrBillInvoice(new TordaVo.DTO.QrBillMetadata(QrData, qrBillText));
            var scanInvoice = InvoiceHelper.CreateScanInvoice<ScanQrBillInvoice>(invoice);
            scanInvoice.FillInvoiceData(invoiceData);

            var form = TransactionForm;

            form.GetTransaction(TransactionForm.TransactionEditorType, TzTransactionType.Document, TransactionInfo.Guid,
                null, FillAction.AddPostingEnabled, false, form.linkedDocument, null, invoiceData);
        }

        //**********************************************************************************************************
        private void DisableCheckVatRatePostings()
        {
            // Clearing the flag on every posting makes the VAT rate check in SaveTransaction skip
            // them all afterwards.
            foreach (TzDataRow posting in Postings)
            {
                posting[isVATPosting].Value = false;
            }
        }
        //**********************************************************************************************************
        public void SetInvoiceDate(DateTime date, DateTime? dueDate = null)
        {
            // The time part is dropped. With a due date, MinValue is set to the invoice date
            // before the due date is applied. Without one, the due date comes from the pay term
            // and MinValue is left as it was.
            date = date.Date; ;
            dtp_InvoiceDate.Value = date;
            if (dueDate.HasValue)
            {
                dtp_DueDate.MinValue = date;
                dtp_DueDate.Value = dueDate.Value.Date;
            }
            else
                dtp_DueDate.Value = CalculateDueDate(PayTermInfo);
        }

        //**********************************************************************************************************
        private void GetRate()
        {
            // No rate is fetched while a credit note is being created. The GL account's
            // currencyRate is passed as the third argument of the lookup.
            if (clearInvoice == null)
                de_ExchangeRate.DecimalValue = client.GetCurrencyRate(lbl_AccCurrency.Text, dtp_InvoiceDate.Value.Date, GLAccount["currencyRate"].DecimalValue);
        }

        //**********************************************************************************************************
        private List<TzPartyProductDataRow> GetProducts()
        {
            // One product row is created for each posting whose postingAccountFID is -1, carrying
            // only that posting's product category.
            var products = new List<TzPartyProductDataRow>();

            foreach (TzDataRow posting in Postings)
            {
                var prodCat = posting[prodCategory].StringTrimValue;
                if (posting[postingAccountFID].IntValue == -1)
                {
                    var product = new TzPartyProductDataRow();
                    product[flt_ProductCategory].Value = prodCat;
                    products.Add(product);
                }
            }

            return products;
        }

        //**********************************************************************************************************
        private void SwapInvoiceNumbers()
        {
            // The labels, the fields, their tab order and their tab stops all swap places.
            // num_Left is read before the swap, so a focused field that was on the left hands
            // focus to the field that now sits on the left.
            var location = lbl_InvoiceNum.Location;

            var num_Left = de_InvoiceNum.Location.X < tb_FreeInvoiceNum.Location.X;

            lbl_InvoiceNum.Location = lbl_FreeInvoiceNum.Location;
            lbl_FreeInvoiceNum.Location = location;

            location = de_InvoiceNum.Location;
            de_InvoiceNum.Location = tb_FreeInvoiceNum.Location;
            tb_FreeInvoiceNum.Location = location;

            var index = lbl_InvoiceNum.TabIndex;
            lbl_InvoiceNum.TabIndex = lbl_FreeInvoiceNum.TabIndex;
            lbl_FreeInvoiceNum.TabIndex = index;

            index = de_InvoiceNum.TabIndex;
            de_InvoiceNum.TabIndex = tb_FreeInvoiceNum.TabIndex;
            tb_FreeInvoiceNum.TabIndex = index;

            var stop = de_InvoiceNum.TabStop;
            de_InvoiceNum.TabStop = tb_FreeInvoiceNum.TabStop;
            tb_FreeInvoiceNum.TabStop = stop;

            if (num_Left && de_InvoiceNum.Focused)
                tb_FreeInvoiceNum.Focus();
            else if (!num_Left && tb_FreeInvoiceNum.Focused)
                de_InvoiceNum.Focus();

            // Each call toggles isNumbersSwaped, so two calls restore the original layout.
            isNumbersSwaped = !isNumbersSwaped;
            client.DocuWareManager.Processing();
        }

        //**********************************************************************************************************
        private void AnalizeInvoiceType(bool auto)
        {
            // In auto mode the radio button decides: with rb_Invoice checked notes become
            // invoices, otherwise invoices become notes. Otherwise the sign of de_KeyTotal
            // decides, and a zero total changes nothing. Each branch swaps debit and credit at
            // most once, because after one change the second test no longer matches.
            if (auto)
            {
                if (rb_Invoice.Checked)
                {
                    if (InvoiceType == TzInvoiceType.CreditNote)
                    {
                        base.SwapDebitCredit();
                        InvoiceType = TzInvoiceType.SalesInvoice;
                    }
                    else if (InvoiceType == TzInvoiceType.DebitNote)
                    {
                        base.SwapDebitCredit();
                        InvoiceType = TzInvoiceType.PurchaseInvoice;
                    }
                }
                else
                {
                    if (InvoiceType == TzInvoiceType.SalesInvoice)
                    {
                        base.SwapDebitCredit();
                        InvoiceType = TzInvoiceType.CreditNote;
                    }
                    else if (InvoiceType == TzInvoiceType.PurchaseInvoice)
                    {
                        base.SwapDebitCredit();
                        InvoiceType = TzInvoiceType.DebitNote;
                    }
                }
            }
            else if (de_KeyTotal.DecimalValue < 0)
            {
                if (InvoiceType == TzInvoiceType.SalesInvoice)
                {
                    base.SwapDebitCredit();
                    InvoiceType = TzInvoiceType.CreditNote;
                }
                if (InvoiceType == TzInvoiceType.PurchaseInvoice)
                {
                    base.SwapDebitCredit();
                    InvoiceType = TzInvoiceType.DebitNote;
                }

            }
            else if (de_KeyTotal.DecimalValue > 0)
            {
                if (InvoiceType == TzInvoiceType.CreditNote)
                {
                    base.SwapDebitCredit();
                    InvoiceType = TzInvoiceType.SalesInvoice;
                }
                if (InvoiceType == TzInvoiceType.DebitNote)
                {
                    base.SwapDebitCredit();
                    InvoiceType = TzInvoiceType.PurchaseInvoice;
                }
            }
        }

        //**********************************************************************************************************
        private bool CheckWarningMessage()
        {
            // A generated linked transaction always blocks editing. A paid invoice warns once
            // while isShowWarningMessage is set: OK turns off further warnings, Cancel clears the
            // started flags, closes the form and returns false.
            if (InvoiceInfo[isLinkedTransactionGenerated].BooleanValue)
            {
                MessageBox.Show(this, CreateText(501755, @"Changes can't be applied to a linked automatic transaction, which already has been generated. Please delete the generated transaction prior to adjustments on the invoice."),
                    CreateText(107432, "Edit Invoice"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            else if (isShowWarningMessage && InvoiceInfo[invDSPaid].BooleanValue)
            {
                if (MessageBox.Show(TransactionForm, CreateText(107431, "Invoice is paid. Continue edit invoice?"),
                    CreateText(107432, "Edit Invoice"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    isShowWarningMessage = false;
                    return true;
                }

                var trForm = TransactionForm;
                if (trForm != null)
                {
                    AllreadyStarted = false;
                    InvoiceAllreadyStarted = false;
                    trForm.Close();
                }

                return false;
            }

            return true;
        }

        //**********************************************************************************************************
        private void CheckCreatePostingEnabled()
        {
            // die Basis (InitEditor der Sammelbuchung) setzt die Schaltflächen, bevor die Felder der Rechnung bestehen
            if (be_Parties == null)
                return;

            // The header counts as complete only with a party, a pay term and a GL account
            // selected.
            var isInvoiceHeaderState = true;

            if (be_Parties.SelectedID == -1 ||
                ce_Terms.SelectedIndex == -1 ||
                be_GLAccounts.SelectedItem == null)
                isInvoiceHeaderState = false;

            // A null invoice offers only saving, with the posting controls disabled.
            if (IsNullInvoice)
            {
                FirstButtonState = InvoiceButtonState.SaveInvoice;
                InvoiceHeaderState = isInvoiceHeaderState;
                ControlsEnabled = false;
                return;
            }

            // With no postings the first-posting button is shown, and with one the update button;
            // in both cases the header is enabled only once the invoice has started. With two or
            // more postings, a complete header on an unstarted invoice offers saving, enabled only
            // if AllowSaveEnabled. Otherwise isNeedUpdateInvoicePosting picks between update and
            // save.
            switch (Postings.Count)
            {
                case 0:
                    FirstButtonState = InvoiceButtonState.FirstPosting;
                    InvoiceHeaderState = isInvoiceHeaderState && InvoiceAllreadyStarted;
                    ControlsEnabled = false;
                    break;

                case 1:
                    FirstButtonState = InvoiceButtonState.UpdatePosting;
                    InvoiceHeaderState = isInvoiceHeaderState && InvoiceAllreadyStarted;
                    ControlsEnabled = true;
                    break;

                default:
                    ControlsEnabled = true;

                    if (isInvoiceHeaderState && !InvoiceAllreadyStarted)
                    {
                        FirstButtonState = InvoiceButtonState.SaveInvoice;
                        InvoiceHeaderState = isInvoiceHeaderState && AllowSaveEnabled();
                    }
                    else
                    {
                        if (isNeedUpdateInvoicePosting)
                        {
                            FirstButtonState = InvoiceButtonState.UpdatePosting;
                        }
                        else
                        {
                            FirstButtonState = InvoiceButtonState.SaveInvoice;
                        }

                        InvoiceHeaderState = isInvoiceHeaderState;
                    }

                    break;
            }
        }

        //**********************************************************************************************************
    }
}
