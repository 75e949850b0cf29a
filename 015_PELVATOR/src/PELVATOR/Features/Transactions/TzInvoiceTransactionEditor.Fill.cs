/*
 * Loads one invoice into the editor from a DataSet and sets up the editor's controls and state.
 * FillTransaction reads the tables into fields, combo boxes and the InvoiceInfo row, then works
 * out the invoice type, authorizer, numbers, dates and posting-text masks. Along the way it can
 * open a party wizard or a product dialog, and either one may close the whole form with Retry.
 * FillTransactionEnd then finishes the invoice text, sets the button states for new or existing
 * invoices, releases the locks, binds the calculator and applies the FillAction flags. It depends
 * on defaultPostingText1 and defInvoiceNum, which FillTransaction stores, so it has to run after
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using DradaVel;

namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor: TzCompoundTransactionEditor
    {
        internal override void FillTransaction(DataSet ds)
        {

            // The base class fills first, so InvoiceInfo and the postings are already available to
            // everything below.
            base.FillTransaction(ds);

            // The flag on the form is consumed here: it is reset to false and copied into the
            // editor field, so a later fill on the same form does not see it again.
            if (TransactionForm.IsInvoiceOpenedFromPayment)
            {
                TransactionForm.IsInvoiceOpenedFromPayment = false;
                isInvoiceOpenedFromPayment = true;
            }

            // Pay terms and user accounts are read from the updated cache's DataSet, not from ds.
            // The other tables come straight from ds.
            TzTransactionCache ic = client.UpdateCache(editorType, ds);

            DataTable dt_Transaction      = ds.Tables["Transaction"];
            DataTable dt_VAT              = ds.Tables["VAT"];
            DataTable dt_Costcenter       = ds.Tables["Costcenter"];
            DataTable dt_NumRange         = ds.Tables["NumRange"];
            DataTable dt_UserSettings     = ds.Tables["UserSettings"];
            DataTable dt_Defaults         = ds.Tables["IsDefault"];
            DataTable dt_Invoice          = ds.Tables["Invoice"];

            DataTable dt_DefaultTexts     = ds.Tables["DefaultText"];
            DataTable dt_PayMethod        = ds.Tables["PayMethod"];
            DataTable dt_PaymentTerm      = ic.DS.Tables["PayTerm"];
            DataTable dt_UserAccount      = ic.DS.Tables["UserAccount"];

            DataTable dt_TransactionLink  = ds.Tables["TransactionLink"];
            DataTable dt_Account          = ds.Tables["Account"];


            // The GL account editor gets its own copy of the Account table, so changes to its rows
            // do not reach ds.
            this.be_GLAccounts.dt_Accounts = dt_Account.Copy();

            // Only the first link row is used. Without link rows the field is set back to null, so
            // no link is carried over from a previous fill.
            if (dt_TransactionLink != null && dt_TransactionLink.Rows.Count > 0)
            {
                dr_TransactionLink = new TzTransactionLinkDataRow();
                dr_TransactionLink.Import(dt_TransactionLink.Rows[0], false);
            }
            else
            {
                dr_TransactionLink = null;
            }

            // Only text indexes 1 and 2 are kept, trimmed, and other indexes are ignored. If two
            // rows share an index, the later row wins.
            foreach (DataRow r in dt_DefaultTexts.Rows)
            {
                int textIndex  = Convert.ToInt32(r["textIndex"]);
                string text    = Convert.ToString(r["text"]).Trim();
                if (textIndex == 1)
                {
                    this.defaultPostingText1 = text;
                }
                else if (textIndex == 2)
                {
                    this.defaultPostingText2 = text;
                }
            }

            // Holds the monitoring flag of the current role: the debtors flag for debtors and the
            // creditors flag otherwise. It decides where the default free invoice number comes
            // from.
            bool isCreditorsMonitoring =
                PersonRole == TzPersonRole.Debtor ?
                this.client.Client[TzClientFilter.isDebtorsMonitoring].BooleanValue :
                this.client.Client[TzClientFilter.isCreditorsMonitoring].BooleanValue;

            // -1 means no default pay term. These values stay -1 unless exactly one defaults row
            // exists.
            int defDebtorPaymentTermFID   = -1;
            int defCreditorPaymentTermFID = -1;

            // The defaults apply only when there is exactly one row. With none or several,
            // defInvoiceNum and defFreeInvoiceNum keep their previous values. The free number
            // comes from the row only when monitoring is on; otherwise it is lastFreeNum.
            if (dt_Defaults != null && dt_Defaults.Rows.Count == 1)
            {
                DataRow r              = dt_Defaults.Rows[0];
                defDebtorPaymentTermFID   = DataRowHelper.GetSafeValue(r, "defDebtorPaymentTermFID", -1);
                defCreditorPaymentTermFID = DataRowHelper.GetSafeValue(r, "defCreditorPaymentTermFID", -1);

                switch (this.PersonRole)
                {
                    case TzPersonRole.Debtor:
                        this.defInvoiceNum     = Convert.ToInt32(r["currSalesInvoiceNum"]);
                        this.defFreeInvoiceNum = isCreditorsMonitoring ? Convert.ToString(r["currSalesInvoiceFreeNum"]) : this.lastFreeNum;
                        break;
                    case TzPersonRole.Creditor:
                        this.defInvoiceNum     = Convert.ToInt32(r["currPurchaseInvoiceNum"]);
                        this.defFreeInvoiceNum = isCreditorsMonitoring ? Convert.ToString(r["currPurchaseInvoiceFreeNum"]) : this.lastFreeNum;
                        break;
                }
            }
            // Shows the default number first. Further down it is replaced by the invoice's own
            // number when that number is above zero.
            de_InvoiceNum.Text                        = this.defInvoiceNum.ToString();
            int userAutorizedFID                      = -1;

            // The authorizer id is taken from the invoice only for creditors. For debtors it stays
            // -1, and the authorizer block below never runs for them anyway.
            if (dt_Invoice != null && dt_Invoice.Rows.Count == 1)
            {
                InvoiceInfo.Import(dt_Invoice.Rows[0], false);
                if (this.PersonRole == TzPersonRole.Creditor)
                {
                    userAutorizedFID                  = InvoiceInfo["authorizerFID"].IntValue;
                }
            }

            // The exchange rate can be edited only while the invoice's trimmed inPaymentNum is
            // exactly "0".
            de_ExchangeRate.Enabled                   =
                InvoiceInfo["inPaymentNum"].StringTrimValue == "0";
            be_InvoiceVAT.DataTable                   = dt_VAT;
            // The VAT selection is cleared here and set from invoiceVATFID once the invoice fields
            // are read.
            be_InvoiceVAT.SelectedIndex               = -1;
            ce_Terms.Items.Clear();
            if (dt_PaymentTerm != null)
            {
                // Adds each pay term and selects the one whose ID equals the role's default. If
                // several match, the last one stays selected. If none matches, no selection is
                // made in this loop.
                foreach (DataRow r in dt_PaymentTerm.Rows)
                {
                    TzPayTermInfo pti                 = new TzPayTermInfo();
                    pti.Import(dt_PaymentTerm, r);
                    int index                         = ce_Terms.Items.Add(pti);
                    int checkedPayTermFID             = this.PersonRole == TzPersonRole.Debtor ? defDebtorPaymentTermFID : defCreditorPaymentTermFID;
                    if (pti.ID.IntValue == checkedPayTermFID)
                    {
                        ce_Terms.SelectedIndex        = index;
                    }
                }
            }

            // The list of real user rows is kept in ce_By.Tag. The combo box gets an empty
            // UserAccount row at index 0 as the "nobody" entry, and that row is not in the list,
            // so lookups by ID or name below never select it. For debtors both the list and the
            // combo box stay empty.
            List<TzDataRow> rows                      = new List<TzDataRow>();
            ce_By.Tag                                 = rows;
            ce_By.Items.Clear();
            if (this.PersonRole == TzPersonRole.Creditor)
            {
                TzDataRow r                           = new TzDataRow(TzTable.UserAccount);
                r.ToStringMethod                      = UserRow_ToString;
                ce_By.Items.Add(r);
                chb_Autorized.Checked                 = InvoiceInfo["isAuthorized"].BooleanValue;
                ce_By.SelectedIndex                   = 0;

                if (dt_UserAccount != null)
                {
                    foreach (DataRow dr in dt_UserAccount.Rows)
                    {
                        r                             = new TzDataRow(dr);
                        r.ToStringMethod              = UserRow_ToString;
                        rows.Add(r);
                        ce_By.Items.Add(r);
                    }
                }
            }

            DataTable dt_Report                       = ds.Tables["TransactionReport"];
            List<TzReportInfo> rli                    = new List<TzReportInfo>();
            // Requires the TransactionReport table. Each row becomes a report entry in the form's
            // report list.
            foreach (DataRow r in dt_Report.Rows)
            {
                TzReportInfo ri                       = new TzReportInfo();
                ri.Import(dt_Report, r);
                rli.Add(ri);
            }
            TransactionForm.FillListReports(rli);

            // Paired with the Unlock further down. The date lock is held while the date and field
            // controls are set from InvoiceInfo.
            this.m_LockDate.Lock();

            // The type comes from the invoice's own personRoleFID and the sign of its total, and
            // zero counts as positive. Example: a debtor with total 0 gives SalesInvoice, and a
            // creditor with total -50 gives DebitNote. Any other role leaves InvoiceType
            // unchanged.
            TzPersonRole personRole = (TzPersonRole)this.InvoiceInfo["personRoleFID"].IntValue;
            bool isPositiveAmount   = this.InvoiceInfo["totalAmount"].DecimalValue >= 0;

            if (personRole == TzPersonRole.Debtor && isPositiveAmount)
            {
                this.InvoiceType = TzInvoiceType.SalesInvoice;
                this.rb_Invoice.Checked = true;
            }
            else if (personRole == TzPersonRole.Debtor && !isPositiveAmount)
            {
                this.InvoiceType = TzInvoiceType.CreditNote;
                this.rb_Note.Checked = true;
            }
            else if (personRole == TzPersonRole.Creditor && isPositiveAmount)
            {
                this.InvoiceType = TzInvoiceType.PurchaseInvoice;
                this.rb_Invoice.Checked = true;
            }
            else if (personRole == TzPersonRole.Creditor && !isPositiveAmount)
            {
                this.InvoiceType = TzInvoiceType.DebitNote;
                this.rb_Note.Checked = true;
            }

            // Creditor authorizer. A new invoice that needs authorization gets the user whose
            // display text equals authorizerName; if the name is empty, it gets the logged-in
            // user. The match is written into authorizerFID and selected. An existing invoice
            // selects the user whose ID matches its stored authorizerFID. When nothing matches,
            // the placeholder at index 0 stays selected.
            if (personRole == TzPersonRole.Creditor)
            {
                string authorizerName = InvoiceInfo[TzInvoiceFrnFilter.authorizerSRC].StringTrimValue;
                bool isNeedAuthorized = InvoiceInfo[TzInvoiceFilter.authorizationReqFID].BooleanValue;
                if (this.IsNewInvoice)
                {
                    if (isNeedAuthorized)
                    {
                        if (!string.IsNullOrEmpty(authorizerName))
                        {
                            // The match is on the text produced by UserRow_ToString, not on an ID,
                            // so the name has to equal that display text exactly.
                            var foundRow = rows.Where(u => u.ToString() == authorizerName).FirstOrDefault();
                            if (foundRow != null)
                            {
                                userAutorizedFID = foundRow.ID;
                                InvoiceInfo[TzInvoiceFilter.authorizerFID].Value = foundRow.ID;
                                ce_By.SelectedItem = foundRow;
                            }
                        }
                        else
                        {
                            var currentUser = rows.Where(u => u.ID == TzClient.Instance.UserAccount.ID).FirstOrDefault();
                            if (currentUser != null)
                            {
                                userAutorizedFID = currentUser.ID;
                                InvoiceInfo[TzInvoiceFilter.authorizerFID].Value = currentUser.ID;
                                ce_By.SelectedItem = currentUser;
                            }

                        }
                    }
                }
                else 
                {
                    var updatedUser = rows.Where(u => u.ID == userAutorizedFID).FirstOrDefault();
                    if (updatedUser != null)
                    {
                        ce_By.SelectedItem = updatedUser;
                    }
                }
            }

            this.be_InvoiceVAT.SelectedID             = this.InvoiceInfo[TzInvoiceFilter.invoiceVATFID].IntValue;

            // The number can only be typed in when the number range is editable.
            this.de_InvoiceNum.ReadOnly               = !this.isNumRangeEditable;

            if (InvoiceInfo[TzInvoiceFilter.invoiceNum].IntValue > 0)
            {
                this.de_InvoiceNum.Text               = InvoiceInfo[TzInvoiceFilter.invoiceNum].StringTrimValue;
            }

            // A new invoice with a default free number normally shows that default. If it has an
            // order barcode and already carries a non-blank free number, the carried number is
            // kept instead. In every other case the invoice's own stored free number is shown.
            if (InvoiceInfo.IsNew && !string.IsNullOrEmpty(this.defFreeInvoiceNum))
            {
                if (InvoiceInfo[TzInvoiceFrnFilter.hasOrderBarCode].BooleanValue &&
                    InvoiceInfo[TzInvoiceFilter.invoiceFreeNum].Assigned &&
                    !string.IsNullOrEmpty(InvoiceInfo[TzInvoiceFilter.invoiceFreeNum].StringTrimValue))
                {
                    this.tb_FreeInvoiceNum.Text       = InvoiceInfo[TzInvoiceFilter.invoiceFreeNum].StringTrimValue;
                }
                else
                {
                    this.tb_FreeInvoiceNum.Text       = this.defFreeInvoiceNum;
                }
            }
            else
            {
                this.tb_FreeInvoiceNum.Text           = InvoiceInfo[TzInvoiceFilter.invoiceFreeNum].StringTrimValue;
            }

            this.tb_PayslipCode.Text                  = InvoiceInfo[TzInvoiceFilter.invoicePayslipCode].StringTrimValue;
            this.tb_InvoiceText.Text                  = InvoiceInfo[TzInvoiceFilter.invoiceText].StringTrimValue;

            // A new invoice cannot be due before its invoice date, and its due date is calculated
            // from the selected pay term. An existing invoice first widens the date limits to the
            // picker's full range, so stored dates outside the usual window can still be shown,
            // and then sets both dates.
            if (InvoiceInfo.IsNew)
            {
                this.dtp_DueDate.MinValue = this.dtp_InvoiceDate.Value;
                this.dtp_DueDate.Value = CalculateDueDate(PayTermInfo);
            }
            else
            {
                this.dtp_DocumentDate.MinValue        =
                this.dtp_InvoiceDate.MinValue         =
                DocumentDateMimimum                   = DateTimePicker.MinDateTime;
                this.dtp_DocumentDate.MaxValue        =
                this.dtp_InvoiceDate.MaxValue         =
                DocumentDateMaximum                   = DateTimePicker.MaximumDateTime;
                this.SetInvoiceDate
                    (
                    InvoiceInfo[TzInvoiceFilter.invoiceDate].DateValue,
                    InvoiceInfo[TzInvoiceFilter.invoiceDueDate].DateValue
                    );
            }

            this.chb_NoReminders.Checked              = InvoiceInfo[TzInvoiceFilter.invoiceNoRemind].BooleanValue;

            // The level combo box is given the raw stored value, so it is selected only if an item
            // equal to that value is in the list.
            this.cb_Level.SelectedItem                = InvoiceInfo[TzInvoiceFrnFilter.invoiceCMLevelSRC].Value;

            this.tb_InvoiceBarCode.Text               = InvoiceInfo[TzInvoiceFilter.invoiceBarCode].StringTrimValue;
            this.tb_Remarks.Text                      = InvoiceInfo[TzInvoiceFilter.invoiceRemark].StringTrimValue;

            // Editing controls are enabled only when at least one posting exists.
            this.ControlsEnabled                      = (this.Postings as ArrayList).Count > 0;

            this.m_LockDate.Unlock();

            // When the invoice asks for the special window, the wizard receives the barcode, QR
            // bill and payment data. OK writes the chosen party and pay method back into
            // InvoiceInfo. Retry closes the form with Retry and stops the fill. Any other result
            // keeps the current values and carries on.
            if (InvoiceInfo[TzInvoiceFrnFilter.needOpenSpecialWindow].BooleanValue)
            {
                using (FormChoosePartyWizard f = new FormChoosePartyWizard(PersonRole))
                {
                    PartyData data = new PartyData
                    {
                        qrBill             = InvoiceInfo[TzInvoiceFrnFilter.qrBillString].StringTrimValue,
                        billerID           = InvoiceInfo[TzInvoiceFrnFilter.barcode].StringTrimValue,
                        payslipCode        = InvoiceInfo[TzInvoiceFrnFilter.payslipCodeSRC].StringTrimValue,
                        partyFID           = InvoiceInfo[TzInvoiceFilter.partyFID].IntValue,
                        payMethodFID       = InvoiceInfo[TzInvoiceFilter.payMethodFID].IntValue,
                        dt_PayMethod       = dt_PayMethod,
                        payTypeFID         = InvoiceInfo[TzInvoiceFrnFilter.payTypeFIDSRC].IntValue,
                        payMethodAccountNum= InvoiceInfo[TzInvoiceFrnFilter.payMethodAccountNumSRC].StringTrimValue
                    };

                    DialogResult res = f.ShowDialog(this, data);
                    if (res == DialogResult.OK)
                    {
                        this.InvoiceInfo[TzInvoiceFilter.partyFID].Value = f.SelectedPartyID;
                        this.InvoiceInfo[TzInvoiceFilter.payMethodFID].Value = f.SelectedPayMethodID;
                    }
                    else if (res == DialogResult.Retry)
                    {
                        this.TransactionForm.DialogResult = DialogResult.Retry;
                        this.TransactionForm.Close();
                        return;
                    }
                }
            }

            // The pay method table is in be_Parties.Tag only while the party is selected and the
            // dates are restored, and it is cleared again afterwards.
            this.be_Parties.Tag                       = dt_PayMethod;

            // If the party cannot be selected, the rest of the fill is skipped, including the
            // totals, the text masks and LinkChanged.
            if (!this.SelectPartyByID(InvoiceInfo[TzInvoiceFilter.partyFID].IntValue))
            {
                return;
            }


            if (InvoiceInfo[TzInvoiceFrnFilter.needOpenSpecialWindow].BooleanValue)
            {
                // Dates and the free number are taken from savedInvoice when it is set, otherwise
                // from InvoiceInfo. Going beyond the invoice date limits is allowed only for this
                // call. A due date is passed only when the Invoice table has a dueDate column;
                // otherwise null is passed.
                TzDataRow dr                             = this.savedInvoice != null ? this.savedInvoice : this.InvoiceInfo;

                dtp_InvoiceDate.AllowSetValueBeyondMinimumMaximumValues = true;
                if (dt_Invoice.Columns.Contains("dueDate"))
                {
                    this.SetInvoiceDate
                    (
                        dr[TzInvoiceFilter.invoiceDate].DateValue,
                        dr[TzInvoiceFilter.invoiceDueDate].DateValue
                    );
                }
                else
                {
                    this.SetInvoiceDate
                    (
                        dr[TzInvoiceFilter.invoiceDate].DateValue,
                        null
                    );
                }
                dtp_InvoiceDate.AllowSetValueBeyondMinimumMaximumValues = false;

                this.tb_FreeInvoiceNum.Text                             = dr[TzInvoiceFilter.invoiceFreeNum].StringTrimValue;
            }

            this.be_Parties.Tag                       = null;

            // The totals and exchange rate are copied only after the party has been selected.
            this.de_KeyTotal.DecimalValue             = InvoiceInfo[TzInvoiceFilter.invoiceKeyTotalDuty].DecimalValue;
            this.de_Total.DecimalValue                = InvoiceInfo[TzInvoiceFilter.invoiceTotalCHF].DecimalValue;
            this.de_ExchangeRate.DecimalValue         = InvoiceInfo[TzInvoiceFilter.invoiceExchangeRate].DecimalValue;

            // For e-invoicing creditors the party products dialog is shown. OK from that dialog
            // closes the form with Retry and stops the fill.
            if (InvoiceInfo[TzInvoiceFrnFilter.isEInvoicingCreditor].BooleanValue)
            {
                be_GLAccounts.party.ID = InvoiceInfo[TzInvoiceFilter.partyFID].IntValue;
                if (be_GLAccounts.ShowPartyProducts(GetProducts()) == DialogResult.OK)
                {
                    this.TransactionForm.DialogResult = DialogResult.Retry;
                    this.TransactionForm.Close();
                    return;
                }
            }

            // Runs only when the invoice has its own text. The invoice mask comes from that text
            // and the parsed default text 1. For each posting the loop works out the text the
            // defaults would produce and records whether the stored text equals it. Example: the
            // mask "{0} extra" and the default "Rent" give "Rent extra".
            if (!string.IsNullOrEmpty(InvoiceInfo[TzInvoiceFilter.invoiceText].StringTrimValue))
            {
                // Textmaske für Texte basierend auf der gesetzten invoiceText bilden.
                defInvoiceTextMask = this.GetDefTextMask(InvoiceInfo[TzInvoiceFilter.invoiceText].StringTrimValue, 
                    getParsedString(this.defaultPostingText1));

                // Only the first mask built from a posting with a text index other than 1 is kept
                // in defTextMask. Later postings still use their own masks for the comparison.
                bool isSecondDefTaked = false;
                bool isAlertNeeded = false;
                foreach (TzRow r in this.dg_Postings.Rows)
                {
                    var row = r.Tag as TzDataRow;
                    EInvoicePostingType type            = (EInvoicePostingType)row[TzPostingFrnFilter.invoicePostingType].IntValue;

                    // A posting with no account (-1) that is not a total or VAT line triggers a
                    // single warning after the loop, however many such postings there are.
                    if (row[TzPostingFilter.accountFID].IntValue == -1 &&
                        type != EInvoicePostingType.TotalAmount && type != EInvoicePostingType.VAT)
                    {
                        isAlertNeeded = true;
                    }

                    string text                         = null;
                    if (row[TzPostingFilter.postingTextIndex].IntValue == 1)
                    {
                        text = getParsedString(this.defaultPostingText1);
                        if (!string.IsNullOrEmpty(defInvoiceTextMask))
                        {
                            text = string.Format(defInvoiceTextMask, text);
                        }
                    }
                    else
                    {
                        // Each posting that is not text index 1 gets a mask built from its own
                        // stored text and the parsed default text 2, so the masks can differ from
                        // row to row.
                        string textMask                 = this.GetDefTextMask(row[TzPostingFilter.postingText].StringTrimValue, getParsedString(this.defaultPostingText2));
                        if(!isSecondDefTaked)
                        {
                            isSecondDefTaked            = true;
                            defTextMask                 = textMask;
                        }

                        text                            = getParsedString(this.defaultPostingText2);
                        if (!string.IsNullOrEmpty(textMask))
                        {
                            text                        = string.Format(textMask, text);
                        }
                    }

                    // Set to true when the stored posting text equals the regenerated default
                    // text, and to false when it differs.
                    row[TzPostingFrnFilter.isCustomPostingText].Value = row[TzPostingFilter.postingText].
                        StringValue == text;
                }
                if (isAlertNeeded)
                {
                    // Hinweis Warning wenn Speziel Buchungen noch nicht konfiguriert.
                    MessageBox.Show(this.FindForm(),
                        TzLocalization.CreateToolTipText(107458, "There are special items (rounding, shipping, discount etc.) in EInvoice. Please set default accounts for such postings in Client Defaults"),
                        TzLocalization.CreateText(107458, "EInvoice Default Accounts"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // LinkChanged anpassen mit der Anzeige Informationsfelder in der Kopfzeile der Buchung.
            bool isVATReadOnly = InvoiceInfo[TzInvoiceFrnFilter.isAutomaticInvoice].BooleanValue;
            this.LinkChanged(isVATReadOnly, false); // Important to call after we added postings and have completed header

            // Show VAT settings only for old invoices
            InvoiceVATVisible = this.InvoiceInfo[TzInvoiceFilter.invoiceDate].DateValue < this.client.FiscalYears[0].DateFrom;
        }

        /// <summary>
        /// Finishes the fill after FillTransaction and sets texts, button states and locks. The
        /// FillAction bits are tested one after another, so several can apply together, in the
        /// order reset, add, save, add-or-save, credit note.
        /// </summary>
        internal override void FillTransactionEnd(FillAction action)
        {
            base.FillTransactionEnd(action);

            // For special-window invoices a blank invoice text gets the parsed default text 1. The
            // GL accounts from the report are applied, and posting updates and the started flags
            // are switched on.
            if (InvoiceInfo[TzInvoiceFrnFilter.needOpenSpecialWindow].BooleanValue)
            {
                if (string.IsNullOrWhiteSpace(InvoiceInfo[TzInvoiceFilter.invoiceText].StringValue))
                {
                    tb_InvoiceText.Text = getParsedString(this.defaultPostingText1);
                    InvoiceAllreadyStarted = true;
                }

                ParseGLAccountForCreatingTransactionFromReport();
                isNeedUpdateInvoicePosting = true;
                CheckCreatePostingEnabled();
                AllreadyStarted = true;
            }
            else if (string.IsNullOrWhiteSpace(InvoiceInfo[TzInvoiceFilter.invoiceText].StringValue) && InvoiceInfo[TzInvoiceFrnFilter.HasSetInvoiceText].BooleanValue && InvoiceInfo[TzInvoiceFilter.partyFID].IntValue != -1)
            {
                tb_InvoiceText.Text = getParsedString(this.defaultPostingText1);
                InvoiceAllreadyStarted = true;
            }

            if (InvoiceInfo.IsNew)
            {
                // The extra text is added to what the text box shows now, and that also becomes
                // the new default text 1. Example: "Invoice 12" and "Order 7" give "Invoice 12
                // Order 7", which is parsed back into the box.
                if (InvoiceInfo[TzInvoiceFrnFilter.HasSetInvoiceText].BooleanValue && !string.IsNullOrWhiteSpace(InvoiceInfo[TzInvoiceFrnFilter.invoiceText1String].StringTrimValue))
                {
                    defaultPostingText1 = tb_InvoiceText.Text + " " + InvoiceInfo[TzInvoiceFrnFilter.invoiceText1String].StringTrimValue;
                    tb_InvoiceText.Text = getParsedString(defaultPostingText1);
                    InvoiceAllreadyStarted = true;
                }

                // For barcode orders, any difference between the invoice total and the posting
                // total clears the selected row and shows a rounding warning.
                if (InvoiceInfo[TzInvoiceFrnFilter.hasOrderBarCode].BooleanValue && CalculateDifferency() != 0)
                {
                    this.SelectedRow(null);
                    MessageBox.Show(this.FindForm(), TzLocalization.CreateToolTipText(107457, "Invoice total amount is not equal to total posting amount due to rounding differences. Please modify posting amount or create compensation posting(s)."),
                        TzLocalization.CreateText(107457, "Invoice transaction difference"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                this.InvoiceHeaderState = false;

                CheckCreatePostingEnabled();
                // A new invoice counts as started as soon as it has at least one posting.
                AllreadyStarted = (Postings as ArrayList).Count > 0;
            }
            else
            {
                // An existing invoice opens read-only: saving and add/update are off.
                // Save-and-accrue is allowed only when it has postings and is not an old order,
                // and save-and-print is always allowed.
                this.InvoiceHeaderState = false;

                this.SaveEnabled = false;

                this.btn_AddUpdatePosting.Enabled = false;

                this.tdb_SaveAndAccrue.Enabled = !InvoiceInfo[TzInvoiceFrnFilter.hasOrderOldOrder].BooleanValue && (Postings as ArrayList).Count > 0;

                this.TransactionForm.SetSaveAndPrintEnabled(true);
            }

            // These locks are released only after the whole fill has finished, and the calculator
            // is bound after that.
            this.m_LockType.Unlock();
            this.m_LockText.Unlock();
            this.m_LockPayslip.Unlock();

            this.m_Calculator.Bind();

            // Resets the invoice number to the default and replaces the old number text in the
            // invoice text and in each posting text. String.Replace changes every occurrence as a
            // substring. Example: old "1045" and new 1046 turn "Invoice 1045" into "Invoice 1046".
            if ((action & FillAction.InvoiceNumReset) > 0)
            {
                string oldInvoiceNum                  = InvoiceInfo[TzInvoiceFilter.invoiceNum].StringTrimValue;
                InvoiceInfo[TzInvoiceFilter.invoiceNum].Value = this.defInvoiceNum;
                string newInvoiceNum                  = this.defInvoiceNum.ToString();

                string invoiceText                    = InvoiceInfo[TzInvoiceFilter.invoiceText].StringTrimValue;
                if
                    (
                    invoiceText.Contains(oldInvoiceNum)
                    )
                {
                    InvoiceInfo[TzInvoiceFilter.invoiceText].Value = invoiceText.Replace(oldInvoiceNum, newInvoiceNum);
                }
                this.de_InvoiceNum.Text               = newInvoiceNum;
                this.tb_InvoiceText.Text              = InvoiceInfo[TzInvoiceFilter.invoiceText].StringValue;

                foreach (TzDataRow row in this.Postings as ArrayList)
                {
                    // Posting texts are trimmed before the replacement, so a replaced text is
                    // written back without its surrounding blanks.
                    invoiceText                       = row[TzPostingFilter.postingText].StringTrimValue;
                    if
                        (
                        invoiceText.Contains(oldInvoiceNum)
                        )
                    {
                        row[TzPostingFilter.postingText].Value = invoiceText.Replace(oldInvoiceNum, newInvoiceNum);
                    }
                }
                this.InvoiceAllreadyStarted = false;
                // The grid is refreshed after all posting texts have changed, and the first button
                // goes back to saving the invoice.
                this.Postings.Refresh();

                this.FirstButtonState = InvoiceButtonState.SaveInvoice;
            }

            if ((action & FillAction.AddPostingEnabled) > 0)
            {
                InvoiceAllreadyStarted = true;
                this.CheckCreatePostingEnabled();
            }

            if ((action & FillAction.SaveEnabled) > 0)
            {
                this.CheckCreatePostingEnabled();
            }

            if ((action & FillAction.AddOrSavePostingEnabled) > 0)
            {
                // Counts as started only with fewer than two postings. Example: 1 posting gives
                // true, 3 give false.
                InvoiceAllreadyStarted = (this.Postings as ArrayList).Count < 2;
                this.CheckCreatePostingEnabled();
            }

            if ((action & FillAction.CreateCreditNote) > 0)
            {
                // The credit note is created last, after every other flag has been handled.
                this.CreateCreditNote();
            }
        }
    }
}
