/*
 * Builds, edits, saves and confirms a payment run for one person role, creditor or debtor. Open
 * invoices are loaded from the server into a lower grid (dt_Invoice), and chosen ones move into an
 * upper proposal grid (dt_Proposal), either one at a time or through CreateProposal, which filters
 * by key date, due and discount dates and the role's settings. FillTransactionBegin resets the
 * editor, FillTransaction loads currencies, bank accounts, pay term details and any saved payment
 * rows from a DataSet, and FillTransactionEnd refreshes enabled state. Every move or edit of a
 * proposal row is followed by CheckCanSave and usually CheckTotalToPay, which keep the save
 * button, the total amount, the rate and the fee in step. SaveTransaction packs the header,
 * Payment, PaymentRun and PaymentDetail tables into one query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelviRel;
using PelvaTor.Features.BankPublicSettings;
using PelvaTor.Forms;
using TelbeNix;
using DradeRia.PaymentOrder;
using PelriDor;
using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace PelvaTor
{
    /// <summary>
    /// Editor for a payment-run transaction. The two grids share the dt_Invoice and dt_Proposal
    /// tables, and AddProposal and RemoveProposal move whole rows between them. Most state is
    /// rebuilt on each fill, so a field read before FillTransaction has run may still be null or
    /// hold data from the previous transaction.
    /// </summary>
    [TzCustomConfigClass]
    public class TzPaymentRunEditor : TzTransactionEditor
    {
        /// <summary>
        /// Private copy of the BankAccount table taken from the loaded DataSet. Its rows fill the
        /// per-row bank account combo boxes of both grids, and a second copy feeds be_BankAccount,
        /// so the header picker and the grids never share a table.
        /// </summary>
        private DataTable dt_BankAccounts;

        /// <summary>
        /// Set only by the constructor. Every setting property below reads the creditor or the
        /// debtor variant of the user configuration depending on this value.
        /// </summary>
        TzPersonRole _personRole;
        public TzPersonRole PersonRole
        {
            get => _personRole;
            private set => _personRole = value;
        }

        #region Settings
        /// <summary>
        /// Number of days the key date may reach back. ToleranceKeyDate and the due-date tests in
        /// CreateProposal both use it.
        /// </summary>
        int ToleranceDays
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.ToleranceDaysCreditor;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.ToleranceDaysDebtor;
                }
            }
        }
        public bool WithoutManualPayments
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.WithoutManualPaymentsCreditor;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.WithoutManualPaymentsDebtor;
                }
            }
        }
        /// <summary>
        /// The role's discount setting is a single integer, and this property and the next two test
        /// it for 0, 1 and 2, so at most one of them is true. For example, DiscountCreditor = 1
        /// makes AlwaysSubtract true and CheckDate and NewerSubtract false for a creditor; any
        /// other value makes all three false.
        /// </summary>
        public bool CheckDate
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.DiscountCreditor == 0;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.DiscountDebtor == 0;
                }
            }
        }
        public bool AlwaysSubtract
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.DiscountCreditor == 1;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.DiscountDebtor == 1;
                }
            }
        }
        public bool NewerSubtract
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.DiscountCreditor == 2;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.DiscountDebtor == 2;
                }
            }
        }
        /// <summary>
        /// Raw due-date mode for the current role; DueDateType casts it to the enum that
        /// CreateProposal switches on.
        /// </summary>
        public int intDueDateType
        {
            get
            {
                if (PersonRole == TzPersonRole.Creditor)
                {
                    return client.UserCfg.PaymentRunSettings.DueDateTypeCreditor;
                }
                else
                {
                    return client.UserCfg.PaymentRunSettings.DueDateTypeDebtor;
                }
            }
        }

        TzDueDateType DueDateType { get => (TzDueDateType)intDueDateType; }

        /// <summary>
        /// Key date moved back by the tolerance days. With a key date on day 20 and 5 tolerance
        /// days this gives day 15, which is sent as discDate when invoices are loaded and is
        /// compared with each invoice's discount limit in CheckRowDiscount.
        /// </summary>
        DateTime ToleranceKeyDate
        {
            get => KeyDate.AddDays(-ToleranceDays);
        }

        /// <summary>
        /// Both accessors drop the time part, so comparisons with invoice and due dates work on
        /// whole days.
        /// </summary>
        DateTime KeyDate
        {
            get => dp_KeyDate.Value.Date;
            set => dp_KeyDate.Value = value.Date;
        }

        /// <summary>
        /// Currency of the selected bank account, or -1 when none is selected. Throughout this
        /// class -1 means "no single currency".
        /// </summary>
        int BankAccountCurrencyFID => be_BankAccount.SelectedItem?[TzBankAccountFrnFilter.currencyFID].IntValue ?? -1;

        /// <summary>
        /// True when all proposal rows share one currency, that currency is not the client
        /// currency, and the bank account uses the same currency or no bank account is chosen. For
        /// example, with client currency A and all invoices in B, a bank account in B or none gives
        /// true, while a bank account in A, mixed invoice currencies or an empty proposal gives
        /// false. When true, amounts and fees are kept in the invoice currency instead of being
        /// converted.
        /// </summary>
        public bool IsFCOnFC
        {
            get
            {
                int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
                int invoicesCurrency = AllInvoicesInProposalSameCurrency();
                return invoicesCurrency != -1 && invoicesCurrency != clientCurrency &&
                    (invoicesCurrency == BankAccountCurrencyFID || BankAccountCurrencyFID == -1);
            }
        }
        #endregion Settings

        public override TzTransactionType TransactionType => TzTransactionType.PaymentRun;

        /// <summary>
        /// Total payment amount shown and edited in de_Amount; CheckTotalToPay writes it, and
        /// Evaluate and GetTotalToPayWithoutFee read it back.
        /// </summary>
        public decimal TotalAmount
        {
            get => de_Amount.DecimalValue;
            set => de_Amount.DecimalValue = value;
        }

        #region Proposals
        /// <summary>
        /// Upper grid holding the invoices chosen for payment; its rows live in dt_Proposal.
        /// </summary>
        TzPaymentRunInvoiceGrid dg_Proposal;
        /// <summary>
        /// Lower grid listing open invoices that are not yet in the proposal; its rows live in
        /// dt_Invoice.
        /// </summary>
        TzPaymentRunInvoiceGrid dg_Invoices;
        /// <summary>
        /// dt_Invoice is replaced by a fresh clone on each FillInvoices call, while dt_Proposal is
        /// created once and then only cleared, so proposals survive a reload of the open invoices.
        /// </summary>
        DataTable dt_Invoice, dt_Proposal;
        /// <summary>
        /// Set in FillTransaction when the DataSet carries payment order tables; it adds the state
        /// and message columns and makes AddProposal fill them.
        /// </summary>
        bool isPaymentRunOpenedFromPaymentOrder = false;
        /// <summary>
        /// Set by ResolveAmountsPaymentRun and cleared on each fill; while set, SaveTransaction
        /// marks the transaction as confirmed.
        /// </summary>
        bool FromReconciliation = false;
        #endregion Proposals

        /// <summary>
        /// Resets the editor before a transaction is loaded. Grids are first detached, the two
        /// tables are emptied and reattached, the bank account lists are cleared, amounts go back
        /// to zero, the rate goes back to one, and the document and key dates are set to the last
        /// used date within the fiscal year.
        /// </summary>
        internal override void FillTransactionBegin()
        {
            base.FillTransactionBegin();

            // The instant/standard payment choice is shown only for creditors.
            panelInstantStandardPayments.Visible = PersonRole == TzPersonRole.Creditor;

            // The ESR warning flag is reloaded from user configuration on each fill, so
            // GetInvoices may warn once per loaded transaction.
            _showEsrWarningOnce = client.UserCfg.CheckIsEsrESNotSupport;
            FromReconciliation = false;
            _amountWasChangedManually = false;

            dg_Proposal.SetDataSource("", null);
            dg_Invoices.SetDataSource("", null);

            TotalAmount = decimal.Zero;
            de_Fee.DecimalValue = decimal.Zero;
            de_Rate.DecimalValue = decimal.One;
            DocumentDateMimimum = TzClient.Instance.FiscalYear.DateFrom;
            DocumentDateMaximum = TzClient.Instance.FiscalYear.DateUntil;
            DocumentDate = TzTransactionForm.LastDate;
            KeyDate = DocumentDate;

            // Both tables are still null until FillInvoices has run at least once, hence the
            // checks.
            if (dt_Invoice != null)
            {
                dt_Invoice.Rows.Clear();
            }
            if (dt_Proposal != null)
            {
                dt_Proposal.Rows.Clear();
            }
            dg_Invoices.SetDataSource("invoiceID", dt_Invoice);
            dg_Proposal.SetDataSource("invoiceID", dt_Proposal);
            be_BankAccount.Clear();

            dg_Proposal.cmb_UpBankAccount.Items.Clear();
            dg_Proposal.cmb_DownBankAccount.Items.Clear();
            dg_Invoices.cmb_UpBankAccount.Items.Clear();
            dg_Invoices.cmb_DownBankAccount.Items.Clear();
        }

        /// <summary>
        /// Loads a transaction from the server DataSet. It imports the header and payment rows,
        /// rebuilds the currency, pay term and payment-order lookups, and fills both bank account
        /// lists. For an existing or generated run it restores the proposal rows, rates, fee, text,
        /// key date and bank account. New transactions end by loading the open invoices for the
        /// document date.
        /// </summary>
        internal override void FillTransaction(DataSet ds)
        {
            base.FillTransaction(ds);

            // The current radio-button state is captured first, replaced by the stored isInstant
            // flag for saved runs, and applied at the end through IsInstantPayment.
            var instant = IsInstantPayment;

            DataTable dt_Transaction = ds.Tables["Transaction"];
            DataTable dt_NumRange = ds.Tables["NumRange"];
            DataTable dt_Payment = ds.Tables["Payment"];
            DataTable dt_PaymentRun = ds.Tables["PaymentRun"];
            // The tables are copied so the editor keeps its own data after the DataSet is
            // released.
            dt_BankAccounts = ds.Tables["BankAccount"].Copy();
            dt_Currency = ds.Tables["Currency"].Copy();
            dt_Account = ds.Tables["Account"].Copy();

            TransactionInfo.Import(dt_Transaction.Rows[0]);
            // A new transaction always starts unconfirmed.
            if (TransactionInfo.IsNew)
            {
                TransactionInfo[TzTransactionFilter.Confirmed].Value = false;
            }

            // When the single Payment row carries isGenerated = true, the run is rebuilt from the
            // current open invoices instead of from saved payment details; see the early return
            // below.
            bool isGenerated = false;
            if (dt_Payment != null && dt_Payment.Rows.Count == 1)
            {
                m_payment.Import(dt_Payment.Rows[0]);
                if (dt_Payment.Columns.Contains("isGenerated"))
                {
                    isGenerated = Convert.ToBoolean(dt_Payment.Rows[0]["isGenerated"]);
                }
            }

            // Get defaults
            DataTable dt_IsDefault = ds.Tables["IsDefault"];
            // Reads the default fee account, which also decides whether de_Fee is enabled.
            GetDefaults(new TzDataRow(dt_IsDefault.Rows[0]));

            // Confirming and editing the amount are allowed only once the transaction has an ID.
            SetConfirmEnabled(TransactionInfo["transactionID"].GuidValue != Guid.Empty);

            #region Currencies
            // Lookups keyed by currencyID that give rate, unit and ISO code. They are rebuilt on
            // each load; a duplicate currencyID in the table would make Add throw.
            ht_Currencies.Clear();
            ht_CurrenciesCode.Clear();
            ht_CurrenciesUnit.Clear();
            foreach (DataRow row in dt_Currency.Rows)
            {
                int currency = Convert.ToInt32(row["currencyID"]);
                decimal rate = Convert.ToDecimal(row["rate"]);
                decimal unit = Convert.ToDecimal(row["unit"]);
                string code = Convert.ToString(row["isoCode"]);

                ht_Currencies.Add(currency, rate);
                ht_CurrenciesCode.Add(currency, code);
                ht_CurrenciesUnit.Add(currency, unit);
            }

            #endregion Currencies

            #region Numbering and textID
            // The first number range flagged isDefault becomes the selection; if none is flagged,
            // nothing is selected.
            be_NumberRange.ImportFromTable(dt_NumRange);
            foreach (TzRow item in be_NumberRange.Items)
            {
                TzDataRow row = item.Tag as TzDataRow;
                if (row[TzNumRangeFrnFilter.isDefault].BooleanValue)
                {
                    be_NumberRange.SelectedItem = item;
                    break;
                }
            }
            #endregion Numering and textID

            // Maps bank account ID to its trimmed account code, which is later written into each
            // proposal row's bankAccountName. Each bank account row is added to all four per-row
            // combo boxes of the two grids.
            var dict_paymentMethodID_code = new Dictionary<int, string>();
            foreach (var item in dt_BankAccounts.Rows)
            {
                TzDataRow bankAccountRow = new TzDataRow((DataRow)item);
                bankAccountRow.ToStringMethod = TzBankAccountDataRow.NameStringMethod;
                dict_paymentMethodID_code.Add(bankAccountRow.ID, bankAccountRow[TzBankAccountFrnFilter.accountCode].StringTrimValue);

                dg_Proposal.cmb_DownBankAccount.Items.Add(bankAccountRow);
                dg_Proposal.cmb_UpBankAccount.Items.Add(bankAccountRow);
                dg_Invoices.cmb_DownBankAccount.Items.Add(bankAccountRow);
                dg_Invoices.cmb_UpBankAccount.Items.Add(bankAccountRow);
            }
            be_BankAccount.DataTable = dt_BankAccounts.Copy();

            // Pay term details are grouped by payTermFID. GetDiscountDueDates and CheckRowDiscount
            // read these lists for discount dates and percentages.
            var paytermDetail = ds.Tables["PayTermDetail"];
            ht_paytermFID_paytermDetails.Clear();
            foreach (DataRow row in paytermDetail.Rows)
            {
                TzPayTermDetailDataRow payTermDetail = new TzPayTermDetailDataRow();
                payTermDetail.Import(row);

                int payTermFID = payTermDetail[TzPayTermDetailFilter.payTermFID].IntValue;
                if (!ht_paytermFID_paytermDetails.ContainsKey(payTermFID))
                {
                    ht_paytermFID_paytermDetails.Add(payTermFID, new List<TzPayTermDetailDataRow>());
                }
                ht_paytermFID_paytermDetails[payTermFID].Add(payTermDetail);
            }

            // Payment order data is used only when both tables are present. Each invoice is mapped
            // to its payment order transaction row; invoices whose transaction is missing are
            // skipped, and an invoice listed twice would make Add throw.
            DataTable dtPaymentOrderInvoices = ds.Tables["PaymentOrderInvoice"];
            DataTable dtPaymentOrderTransactions = ds.Tables["PaymentOrderTransaction"];
            isPaymentRunOpenedFromPaymentOrder = dtPaymentOrderInvoices != null && dtPaymentOrderTransactions != null;
            ht_paymentOrder_InvoideFID.Clear();
            if (isPaymentRunOpenedFromPaymentOrder)
            {
                var ht_paymentOrderTransactionFID_paymentOrderTransaction = new Dictionary<Guid, DataRow>();
                foreach (DataRow paymentOrderTransaction in dtPaymentOrderTransactions.Rows)
                {
                    var paymentOrderTransactionID = (Guid)paymentOrderTransaction["paymentOrderTransactionID"];
                    ht_paymentOrderTransactionFID_paymentOrderTransaction.Add(paymentOrderTransactionID, paymentOrderTransaction);
                }
                foreach (DataRow paymentOrderInvoice in dtPaymentOrderInvoices.Rows)
                {
                    var paymentOrderTransactionFID = (Guid)paymentOrderInvoice["paymentOrderTransactionFID"];
                    var invoiceFID = (Guid)paymentOrderInvoice["invoiceFID"];
                    if (ht_paymentOrderTransactionFID_paymentOrderTransaction.ContainsKey(paymentOrderTransactionFID))
                    {
                        ht_paymentOrder_InvoideFID.Add(invoiceFID, ht_paymentOrderTransactionFID_paymentOrderTransaction[paymentOrderTransactionFID]);
                    }
                }
                // The read-only state and message columns are added to the proposal grid once and
                // removed again when a later load has no payment order data.
                if (!dg_Proposal.Columns.Contains("state"))
                {
                    var stateColumn = new TzColumnReadOnly("state", "State");
                    stateColumn.CaptionID = 111531;
                    stateColumn.Width = 97;
                    dg_Proposal.Columns.Add(stateColumn);

                    var messageColumn = new TzColumnReadOnly("message", "Message");
                    messageColumn.CaptionID = 111532;
                    messageColumn.Width = 97;
                    dg_Proposal.Columns.Add(messageColumn);
                }
            }
            else
            {
                if (dg_Proposal.Columns.Contains("state"))
                {
                    dg_Proposal.Columns.Remove(dg_Proposal.Columns["state"]);
                    dg_Proposal.Columns.Remove(dg_Proposal.Columns["message"]);
                }
            }

            // Runs for a saved transaction or a generated run; a new, plain transaction skips
            // straight to the instant flag.
            if (TransactionInfo["transactionID"].GuidValue != Guid.Empty || isGenerated)
            {
                #region Transaction Edits
                if (dt_PaymentRun != null && dt_PaymentRun.Rows.Count == 1)
                {
                    instant = IxtaVik.DataRowHelper.GetSafeValue<bool>(dt_PaymentRun.Rows[0], TzPaymentRunFilter.isInstant, false);
                }
                DataTable dt_Invoices = ds.Tables["Invoice"];
                DataTable dt_Payments = ds.Tables["PaymentDetail"];
                DataTable dt_PaymentRun1 = ds.Tables["PaymentRun"];
                // A saved document date outside the current fiscal year would be rejected by the
                // picker's limits, so those limits are lifted before the date is set.
                if (TransactionInfo["docDate"].DateTimeValue < TzClient.Instance.FiscalYear[TzFiscalYearFilter.dateFrom].DateTimeValue
                    || TransactionInfo["docDate"].DateTimeValue > TzClient.Instance.FiscalYear[TzFiscalYearFilter.dateUntil].DateTimeValue)
                {
                    dtp_DocumentDate.AllowSetValueBeyondMinimumMaximumValues = true;
                }
                DocumentDate = TransactionInfo["docDate"].DateTimeValue;
                // Generated runs keep the number proposed by the range; only saved runs show their
                // stored document number.
                if (!isGenerated)
                {
                    be_NumberRange.EditText = TransactionInfo["docNum"].StringTrimValue;
                }
                // Generated path: open invoices are fetched for the document date, each invoice
                // listed in the Invoice table is moved into the proposal with manually = true, so
                // ESR and authorization prompts apply, and the method returns without restoring
                // fee, text, key date or totals.
                if (isGenerated)
                {
                    KeyDate = DocumentDate;
                    dg_Proposal.BeginUpdate();
                    dg_Invoices.BeginUpdate();
                    GetInvoices();
                    foreach (var row in dt_Invoices.Rows)
                    {
                        var invoiceID = (Guid)((DataRow)row)["invoiceID"];
                        var invocieRow = dg_Invoices.GetDataRowByID(invoiceID);
                        if (invocieRow != null)
                        {
                            AddProposal(invocieRow, decimal.Zero, true, true, true);
                        }
                    }
                    dg_Proposal.EndUpdate();
                    dg_Invoices.EndUpdate();
                    IsInstantPayment = instant;
                    return;
                }
                // Saved path: the Invoice table from the DataSet becomes the open-invoice list,
                // and rows are then moved into the proposal according to the saved payment
                // details.
                FillInvoices(dt_Invoices);

                // IDs of invoices that already have saved payment details; CheckCanSave enables
                // confirming only while every proposal row is among them.
                invoicesSaved.Clear();
                #region Payments
                // The rate of the first detail row becomes the header rate; later rows do not
                // change it.
                bool setRate = true;
                HashSet<Guid> dt_InvoicesKeys = new HashSet<Guid>();
                foreach (DataRowView row in dg_Invoices.DataSource)
                {
                    dt_InvoicesKeys.Add((Guid)row["invoiceID"]);
                }

                List<DataRow> invoiceRows = new List<DataRow>();
                // Each saved detail copies toPay, rate, write-off and discount back onto its
                // invoice row. discountPercent is derived from the open FC balance: a discount of
                // 20 on a balance of 400 gives 5; a zero balance gives 0 to avoid dividing by
                // zero.
                foreach (DataRow row in dt_Payments.Rows)
                {
                    decimal rate = Convert.ToDecimal(row["paymentRate"]);
                    if (setRate)
                    {
                        setRate = false;
                        de_Rate.DecimalValue = rate;
                    }

                    Guid invoiceFID = (Guid)row["invoiceFID"];
                    invoicesSaved.Add(invoiceFID);

                    decimal toPay = Convert.ToDecimal(row["toPay"]);
                    decimal writeOff = Convert.ToDecimal(row["writeOff"]);
                    decimal discount = Convert.ToDecimal(row["discount"]);
                    if (dt_InvoicesKeys.Contains(invoiceFID))
                    {
                        DataRow invoiceRow = dg_Invoices.GetDataRowByID(invoiceFID);
                        if (invoiceRow != null)
                        {
                            decimal amountFC = (decimal)invoiceRow["notConfirmedBalanceFC"];
                            invoiceRow["toPay"] = toPay;
                            invoiceRow["exchangeRate"] = rate;
                            invoiceRow["writeOff"] = writeOff;
                            if (amountFC != decimal.Zero)
                            {
                                invoiceRow["discountPercent"] = 100m * discount / amountFC;
                            }
                            else
                            {
                                invoiceRow["discountPercent"] = 0;
                            }
                            invoiceRow["discount"] = discount;
                            invoiceRows.Add(invoiceRow);
                        }
                    }
                }
                dg_Proposal.BeginUpdate();
                dg_Invoices.BeginUpdate();
                // Matching rows are copied column by column into dt_Proposal using the Invoice
                // table's column names, get their payment order state if there is one, and are
                // then removed from dt_Invoice.
                foreach (DataRow row in invoiceRows)
                {
                    DataRow newRow = dt_Proposal.NewRow();
                    foreach (DataColumn col in dt_Invoices.Columns)
                    {
                        newRow[col.ColumnName] = row[col.ColumnName];
                    }
                    if (isPaymentRunOpenedFromPaymentOrder)
                    {
                        Guid invoiceID = (Guid)row["invoiceID"];
                        if (ht_paymentOrder_InvoideFID.ContainsKey(invoiceID))
                        {
                            newRow["state"] = TzPaymentOrderHelper.GetOrderState((int)ht_paymentOrder_InvoideFID[invoiceID]["state"]);
                            newRow["message"] = TzPaymentOrderHelper.GetOrderBankMessageText((string)ht_paymentOrder_InvoideFID[invoiceID]["bankMessage"]);
                        }
                    }
                    dt_Proposal.Rows.Add(newRow);
                    dt_Invoice.Rows.Remove(row);
                }
                dg_Proposal.SetDataSource("invoiceID", dt_Proposal);
                #endregion Payments

                // Fee and text come from the single Payment row, which this path expects to exist.
                decimal fee = (decimal)dt_Payment.Rows[0]["fee"];
                de_Fee.DecimalValue = fee;

                string text = (string)dt_Payment.Rows[0]["text"];
                tb_Text.Text = text;

                // The stored value date becomes the key date, and the stored bank account is
                // selected and written into every proposal row. The dictionary lookup throws if
                // that account is not in the loaded BankAccount table.
                int paymentMethodFID = -1;
                if (dt_PaymentRun1 != null)
                {
                    KeyDate = Convert.ToDateTime(dt_PaymentRun1.Rows[0]["valueDate"]);
                    paymentMethodFID = Convert.ToInt32(dt_PaymentRun1.Rows[0]["bankAccountFID"]);
                }
                if (paymentMethodFID != -1)
                {
                    be_BankAccount.SelectedDataID = paymentMethodFID;
                    if (dt_Proposal != null)
                    {
                        foreach (DataRow row in dt_Proposal.Rows)
                        {
                            row["bankAccountFID"] = paymentMethodFID;
                            row["bankAccountName"] = dict_paymentMethodID_code[paymentMethodFID];
                        }
                    }
                    if (dt_Proposal.Rows.Count > 0)
                    {
                        HandleProposal();
                    }
                }
                dg_Proposal.EndUpdate();
                dg_Invoices.EndUpdate();

                // The stored amounts are passed as preferred values, so the total shown is the
                // saved one and is not recomputed from the rows.
                CheckTotalToPay((decimal)dt_Payment.Rows[0]["amount"], (decimal)dt_Payment.Rows[0]["fcAmount"]);
                #endregion Transaction Edits
            }

            IsInstantPayment = instant;

            // A new transaction has no saved rows, so the open invoices are loaded using the
            // document date as the key date.
            if (TransactionInfo.Guid == Guid.Empty)
            {
                OnHandleLeaveValueDate();
            }
        }

        /// <summary>
        /// Finishes a load. An instant-payment fill action ticks the instant radio button, which
        /// runs OnInstantPaymentChanged through its CheckedChanged handler, before rate visibility,
        /// confirmed-state locking and the save button are refreshed.
        /// </summary>
        internal override void FillTransactionEnd(FillAction action)
        {
            base.FillTransactionEnd(action);

            if(action == FillAction.InstantPayment)
            {
                rb_InstantPayment.Checked = true;
            }

            CheckRateEnabled();
            CheckIsConfirmed();

            CheckCanSave();
        }

        /// <summary>
        /// Builds the save query from the editor state. The header gets number, date and type;
        /// Payment gets role, text and the fee converted to the right currency; PaymentRun gets
        /// bank account, value date and instant flag; PaymentDetail gets one row per proposal
        /// invoice, with client-currency amounts split so that they add up to the total.
        /// </summary>
        internal override void SaveTransaction()
        {
            // A run resolved from reconciliation is saved as confirmed.
            if (FromReconciliation)
            {
                TransactionInfo[TzTransactionFilter.Confirmed].Value = true;
            }
            TransactionInfo[TzTransactionFilter.docNum].Value = be_NumberRange.EditText.Trim();
            TransactionInfo[TzTransactionFilter.docDate].Value = DocumentDate;
            TransactionInfo[TzTransactionFilter.transactionType].Value = TzTransactionType.PaymentRun;
            // inEditing (Beleg in Bearbeitung): in diesem Schema keine Spalte

            decimal rate = de_Rate.DecimalValue;

            // The query is disposed when the block ends, after OnBeforeSaveTransaction has been
            // given it.
            using (TzQuery st_Query = new TzQuery(this, TzCommand.SaveTransaction))
            {
                DataTable dt_Transaction = TransactionInfo.ExportToFullDataTable();
                st_Query.DS.Tables.Add(dt_Transaction);

                DataTable dt_Payment = st_Query.DS.Tables.Add("Payment");
                dt_Payment.Columns.Add("paymentTypeFID", typeof(int));
                dt_Payment.Columns.Add("paymentID", typeof(Guid));
                dt_Payment.Columns.Add("accountFID", typeof(int));
                dt_Payment.Columns.Add("personRoleFID", typeof(int));
                dt_Payment.Columns.Add("paymentTransactionTypeFID", typeof(int));
                dt_Payment.Columns.Add("partyFID", typeof(int));
                dt_Payment.Columns.Add("fee", typeof(decimal)).DefaultValue = 0;
                dt_Payment.Columns.Add("text", typeof(string));
                DataRow row = dt_Payment.NewRow();
                row["personRoleFID"] = PersonRole;
                row["paymentTransactionTypeFID"] = TzPaymentTransactionType.Payment;
                row["text"] = tb_Text.Text;

                bool IsFCOnFC = this.IsFCOnFC;
                int paymentMethodFID = be_BankAccount.SelectedDataID;
                // Finds the fee account row by defFeeAccountID. With no default (-1) or no
                // matching row, the fee column keeps its default of 0.
                var feeAccount = defFeeAccountID == -1
                    ? null :
                    dt_Account.AsEnumerable()
                    .Where(dr => DataRowHelper.GetSafeValue<int>(dr, TzAccountFilter.ID, 0) == defFeeAccountID)
                    .FirstOrDefault();
                if (feeAccount != null)
                {
                    decimal rateFC = DataRowHelper.GetSafeValue<decimal>(feeAccount, TzAccountFrnFilter.rate, decimal.Zero);
                    decimal unitFC = DataRowHelper.GetSafeValue<decimal>(feeAccount, TzAccountFrnFilter.unit, decimal.Zero);
                    // In FC-on-FC mode the fee is already in the invoice currency and is kept as
                    // entered; otherwise it is converted with the fee account's own rate and unit.
                    decimal amountFC = IsFCOnFC ? de_Fee.DecimalValue : TzFormat.CalcFCAmount(de_Fee.DecimalValue, rateFC, unitFC);

                    int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
                    bool feeOnClientCurrency = (DataRowHelper.GetSafeValue<int>(feeAccount, TzAccountFilter.currencyFID, 0) == clientCurrency);
                    // A client-currency fee account paid from an FC-on-FC run is converted with
                    // the rate of the run's currency instead: the bank account currency, or the
                    // common invoice currency when no account is selected. The dictionary lookups
                    // throw for a currency that is not loaded.
                    if (IsFCOnFC && feeOnClientCurrency)
                    {
                        int currencyFID = be_BankAccount.SelectedItem == null ? AllInvoicesInProposalSameCurrency() : BankAccountCurrencyFID;
                        rateFC = ht_Currencies[currencyFID];
                        unitFC = ht_CurrenciesUnit[currencyFID];
                        amountFC = TzFormat.CalcAmount(de_Fee.DecimalValue, rateFC, unitFC, false);
                    }
                    row["fee"] = amountFC;
                }

                dt_Payment.Rows.Add(row);

                // The same variable is reused for the PaymentRun table. valueDate takes the key
                // date picker's full value.
                dt_Payment = st_Query.DS.Tables.Add("PaymentRun");
                dt_Payment.Columns.Add("bankAccountFID", typeof(int));
                dt_Payment.Columns.Add("valueDate", typeof(DateTime));
                dt_Payment.Columns.Add("isInstant", typeof(bool));
                row = dt_Payment.NewRow();
                row["bankAccountFID"] = paymentMethodFID;
                row["isInstant"] = IsInstantPayment;
                row["valueDate"] = dp_KeyDate.Value;
                dt_Payment.Rows.Add(row);

                // One detail row per proposal row. toPayKC and bankAccountFID default to 0 and -1
                // for rows where they are not set.
                dt_Payment = st_Query.DS.Tables.Add("PaymentDetail");
                dt_Payment.Columns.Add("invoiceFID", typeof(Guid));
                dt_Payment.Columns.Add("toPay", typeof(decimal));
                dt_Payment.Columns.Add("discount", typeof(decimal));
                dt_Payment.Columns.Add("paymentRate", typeof(decimal));
                dt_Payment.Columns.Add("writeOff", typeof(decimal)).DefaultValue = 0;
                dt_Payment.Columns.Add("text", typeof(string));
                dt_Payment.Columns.Add("toPayKC", typeof(decimal)).DefaultValue = 0;
                dt_Payment.Columns.Add("bankAccountFID", typeof(int)).DefaultValue = -1;
                // kcAmount sums the client-currency amounts written so far, so the last row can
                // take the remainder; currencyWithLeastRows keeps the first foreign currency whose
                // invoice rate was taken.
                decimal kcAmount = default(decimal);
                int index = 0;
                int currencyWithLeastRows = -1;
                foreach (DataRow dr in dt_Proposal.Rows)
                {
                    Guid invoiceFID = (Guid)dr["invoiceID"];
                    int bankAccountFID = Convert.ToInt32(dr["bankAccountFID"]);
                    decimal invoiceExchangeRate = Convert.ToDecimal(dr["exchangeRate"]);
                    decimal toPay = Convert.ToDecimal(dr["ToPay"]);
                    decimal amountFC = Convert.ToDecimal(dr["notConfirmedBalanceFC"]);
                    decimal amountKC = Convert.ToDecimal(dr["notConfirmedBalance"]);
                    decimal discount = Convert.ToDecimal(dr["discount"]);
                    decimal writeOff = Convert.ToDecimal(dr["writeOff"]);
                    int currencyFID = Convert.ToInt32(dr["currencyFID"]);
                    decimal currencyUnit = Convert.ToDecimal(dr["currencyUnit"]);
                    decimal currencyRate = ht_Currencies[currencyFID];
                    bool currencyIsClientCurrency = (currencyFID == client.Client[TzClientFrnFilter.CurrencyFID].IntValue);
                    // `rate` carries over from row to row. For a foreign-currency row, while the
                    // amount is not flagged as edited by hand, the row's exchangeRate replaces it
                    // unless that rate equals the loaded currency rate and the currency is already
                    // the one recorded. Client-currency rows always take their own rate.
                    if ((!_amountWasChangedManually) && (!currencyIsClientCurrency))
                    {
                        if ((currencyIsClientCurrency) || (invoiceExchangeRate != currencyRate) || (currencyWithLeastRows != currencyFID))
                        {
                            rate = invoiceExchangeRate;
                            if (currencyWithLeastRows == -1)
                            {
                                currencyWithLeastRows = currencyFID;
                            }
                        }
                    }
                    if (currencyIsClientCurrency)
                    {
                        rate = invoiceExchangeRate;
                    }
                    // Rounding to RoundTo05Rappen is requested only for foreign rows of a new
                    // transaction outside FC-on-FC mode.
                    bool calcOpposite = (!currencyIsClientCurrency && TransactionInfo.Guid == Guid.Empty && !IsFCOnFC);
                    decimal kc = 0;
                    // Client-currency rows use toPay directly. A partial payment is converted with
                    // the current rate. A full payment reuses the stored client-currency balance
                    // instead of converting again.
                    if (currencyIsClientCurrency)
                    {
                        kc = toPay;
                    }
                    else if (toPay != amountFC)
                    {
                        kc = TzFormat.CalcAmount(toPay, rate, currencyUnit,
                                calcOpposite && client.Client[TzClientFilter.RoundTo05Rappen].BooleanValue);
                    }
                    else
                    {
                        kc = amountKC;
                    }
                    // Run totals: in FC-on-FC mode the amount less fee is already in FC and is
                    // converted to client currency; with one common currency the FC total is the
                    // plain sum of toPay; with mixed currencies it is converted back from the
                    // client-currency amount.
                    decimal totalToPayFC = IsFCOnFC ? GetTotalToPayWithoutFee() :
                                  AllInvoicesInProposalSameCurrency() != -1 ? GetTotalPayFC() :
                                  TzFormat.CalcFCAmount(GetTotalToPayWithoutFee(), rate, currencyUnit);
                    decimal totalToPayKC = IsFCOnFC ? TzFormat.CalcAmount(GetTotalToPayWithoutFee(), rate, currencyUnit, false) :
                                           GetTotalToPayWithoutFee();
                    // A single FC-on-FC row paid in full takes both stored balances unchanged.
                    if (IsFCOnFC && dt_Proposal.Rows.Count == 1 && toPay == amountFC)
                    {
                        totalToPayKC = amountKC;
                        totalToPayFC = amountFC;
                    }

                    DataRow pdr = dt_Payment.NewRow();
                    pdr["invoiceFID"] = invoiceFID;
                    pdr["toPay"] = toPay;
                    // A single row gets the run totals, replacing its toPay with the FC total. The
                    // last of several rows outside FC-on-FC takes the remainder: with a total of
                    // 100.00 and earlier rows of 33.33 and 33.33, it gets 100.00 − 66.66 = 33.34,
                    // so the rows add up to the amount exactly. Other rows keep their own
                    // converted amount.
                    if (dt_Proposal.Rows.Count == 1)
                    {
                        pdr["toPayKC"] = totalToPayKC;
                        pdr["toPay"] = totalToPayFC;
                    }
                    else if (dt_Proposal.Rows.Count - 1 == index && !IsFCOnFC)
                    {
                        pdr["toPayKC"] = totalToPayKC - kcAmount;
                    }
                    else
                    {
                        pdr["toPayKC"] = kc;
                    }
                    pdr["paymentRate"] = rate;
                    pdr["text"] = string.Empty;
                    pdr["discount"] = discount;
                    pdr["writeOff"] = writeOff;
                    pdr["bankAccountFID"] = bankAccountFID;
                    dt_Payment.Rows.Add(pdr);
                    kcAmount += kc;
                    index++;
                }

                OnBeforeSaveTransaction(st_Query);
            }
        }

        /// <summary>
        /// After a save, the returned Payment row replaces m_payment, whose isSent flag
        /// AllowProposal checks and whose ID confirming uses, and the controls are locked or
        /// unlocked to match the confirmed state.
        /// </summary>
        public override void OnSaveTransaction(TzQuery readQuery)
        {
            base.OnSaveTransaction(readQuery);

            TzDataTable st_Payment = new TzDataTable(readQuery.DS.Tables["Payment"]);
            if (st_Payment.Rows.Count > 0)
            {
                m_payment.Import(st_Payment.Rows[0]);
            }
            CheckIsConfirmed();
        }

        /// <summary>
        /// The three reminder errors open the defaults dialog for this role together with the error
        /// code; any other error re-enables the save button so the user can try again.
        /// </summary>
        protected override void OnErrorProcessing(TzQuery readQuery)
        {
            base.OnErrorProcessing(readQuery);

            var result = readQuery.Result;
            switch (result)
            {
                case TzCommandError.ReminderKeyDate:
                case TzCommandError.ReminderNone:
                case TzCommandError.ReminderValueDate:
                    using (var defaultsEditor = new TzFormDefaults())
                    {
                        defaultsEditor.role = PersonRole;
                        defaultsEditor.reasonErr = readQuery.Result;

                        defaultsEditor.ShowDialog(this);
                    }
                    break;
                default:
                    SaveEnabled = true;
                    break;
            }
        }

        public override void OnSetEditor()
        {
            base.OnSetEditor();
        }

        /// <summary>
        /// Applies an amount from reconciliation. The current amount is first taken net of the fee,
        /// adding it for creditors and subtracting it for debtors: 500 with a fee of 5 becomes 505
        /// for a creditor. Only when that differs from the given amount are the amount and fee
        /// replaced, the fixed exchange rate unticked and Evaluate run so the rate follows the new
        /// amount. The change is shown next to the amount for five seconds.
        /// </summary>
        public void ResolveAmountsPaymentRun(decimal amount, decimal fee)
        {
            FromReconciliation = true;
            decimal currentFee = de_Fee.DecimalValue;
            decimal currentAmount = TotalAmount;
            currentAmount = PersonRole == TzPersonRole.Debitor ? currentAmount - currentFee : currentAmount + currentFee;
            if (amount != currentAmount)
            {
                TotalAmount = amount;
                de_Fee.DecimalValue = fee;
                chb_ExchangeRate.Checked = false;
                Evaluate(false);

                var errorProvider = new ErrorProvider();
                errorProvider.SetError(de_Amount, TzLocalization.CreateText(111533, "Amount changed from '{0}' to '{1}'", currentAmount, de_Amount.Text));
                var timer = new System.Windows.Forms.Timer();
                timer.Interval = 5000;
                timer.Start();
                // The timer fires once on the UI thread and disposes both the error provider and
                // itself, removing the message.
                timer.Tick += (sender, e) =>
                {
                    errorProvider.Dispose();
                    timer.Dispose();
                };
            }
            SaveEnabled = CheckCanSave();
        }

        #region Editor

        public TzPaymentRunEditor() : base()
        {
        }

        /// <summary>
        /// The role is fixed for the editor's lifetime; the property setter is private.
        /// </summary>
        public TzPaymentRunEditor(TzTransactionForm form, TzPersonRole personRole) : base(form) => PersonRole = personRole;


        TzButton btnCancel;

        /// <summary>
        /// Placeholder in the bottom button bar. InitEditor gives its position, size, tab index and
        /// anchor to the inherited save button and then removes it.
        /// </summary>
        TzButton btn_SaveTransactionFake;

        Panel3D panelButtons;

        #region Controls
        TzLabel lbl_TotalAmount;
        FlowLayoutPanel flpConfirm;
        Panel panelProposedAmount, panelRate, panelFee;

        FlowLayoutPanel flpProposal;
        Panel panelKeyDate, panelCurrency;
        Panel panel5, panel4;
        SplitContainer splitGrids;
        Panel pnl_Proposal, pnl_Invoices;
        TzLabel lbl_ProposalInvoices;
        TzLabel lbl_OpenInvoices;
        TzLabel lbl_KeyDate;
        TzButton btn_CreateProposal;
        TzDateTimePicker dp_KeyDate;
        TzButton btn_Confirm;
        TzTextBox de_Rate;
        TzLabel lbl_Fee;
        TzTextBox de_Fee;

        BankAccountButtonEdit be_BankAccount;

        TzTextBox de_Amount;
        TzLabel lbl_InvoicesTotalAmount;
        private TzLabel lbl_Currency;
        private TzComboBox cmb_Currency;
        private TzLabel lbl_FeeCurrencyCode;
        private Line line4;
        private TzLabel lbl_Text;
        private TzTextBox tb_Text;
        private TzCheckBox chb_ExchangeRate;
        private TzLabel lbl_CurrencyCode;
        private ScrollableControl panelProposal;
        private TzRadioButton rb_StandardPayment;
        private TzRadioButton rb_InstantPayment;
        private Panel panelInstantStandardPayments;
        /// <summary>
        /// Height of panel2 minus flpConfirm, measured right after the designer layout;
        /// Panel2Resize adds it back to whichever flow panel is shown.
        /// </summary>
        int panel2HeightDiff;
        const string keyDate = "valueDate";

        /// <summary>
        /// While true, the next open-invoice load checks the invoices for ESR support and shows at
        /// most one warning, then clears the flag.
        /// </summary>
        bool _showEsrWarningOnce;
        #endregion Controls

        /// <summary>
        /// Lookups keyed by currencyID, filled in FillTransaction: rate, unit and ISO code.
        /// </summary>
        Dictionary<int, decimal> ht_Currencies = new Dictionary<int, decimal>();
        Dictionary<int, decimal> ht_CurrenciesUnit = new Dictionary<int, decimal>();
        Dictionary<int, string> ht_CurrenciesCode = new Dictionary<int, string>();

        List<Guid> invoicesSaved = new List<Guid>();
        DataTable dt_Currency;
        DataTable dt_Account;
        /// <summary>
        /// Currencies that occur among the loaded open invoices; only these are offered in
        /// cmb_Currency.
        /// </summary>
        List<int> list_invoiceCurrencies = new List<int>();

        /// <summary>
        /// Pay term details grouped by payTermFID, used for discount percentages and discount due
        /// dates.
        /// </summary>
        Dictionary<int, List<TzPayTermDetailDataRow>> ht_paytermFID_paytermDetails = new Dictionary<int, List<TzPayTermDetailDataRow>>();

        /// <summary>
        /// Invoice ID to payment order transaction row, used for the state and message cells and
        /// the state color.
        /// </summary>
        readonly Dictionary<Guid, DataRow> ht_paymentOrder_InvoideFID = new Dictionary<Guid, DataRow>();
        /// <summary>
        /// The loaded or last saved Payment row; AllowProposal reads isSent from it and
        /// btn_Confirm_Click passes its ID.
        /// </summary>
        readonly TzPaymentDataRow m_payment = new TzPaymentDataRow();

        /// <summary>
        /// Sets up the editor. The base class is initialised before the designer controls are
        /// created, sizes are measured once layout exists, and the two grids are wired in opposite
        /// directions: the proposal grid's up/down click removes a row, the invoice grid's adds
        /// one.
        /// </summary>
        protected override void InitEditor()
        {
            this.isTordaVoVisibility = false;
            base.InitEditor();
            InitializeComponent();

            defWidth = this.Width;
            defHeight = this.Height;
            panel2HeightDiff = panel2.Height - flpConfirm.Height;

            be_NumberRange.AutoComplete = false;

            dg_Proposal.IsUpGrid = true;
            dg_Proposal.BeforeRowEdited += dg_Proposal_BeforeRowEdited;
            dg_Proposal.InvoiceOpened += OnInvoiceOpened;
            dg_Proposal.UpDownClick += dg_Proposal_DownClick;
            dg_Proposal.DrawRowEvent += Dg_Proposal_DrawRowEvent;
            dg_Proposal.LoadConfig(false);

            dg_Invoices.IsUpGrid = false;
            dg_Invoices.InvoiceOpened += OnInvoiceOpened;
            dg_Invoices.UpDownClick += dg_Invoices_UpClick;
            dg_Invoices.LoadConfig(false);

            if (!DesignMode)
            {
                #region Fixed SaveTransactionButton
                // The inherited save button is moved out of panel2 into the bottom button bar,
                // taking over the placeholder's layout values.
                var idx = btn_SaveTransactionFake.TabIndex;
                var loc = btn_SaveTransactionFake.Location;
                var size = btn_SaveTransactionFake.Size;
                var anch = btn_SaveTransactionFake.Anchor;
                panelButtons.Controls.Remove(btn_SaveTransactionFake);
                panel2.Controls.Remove(btn_SaveTransaction);
                btn_SaveTransaction.Location = loc;
                btn_SaveTransaction.Size = size;
                btn_SaveTransaction.TabIndex = idx;
                btn_SaveTransaction.Anchor = anch;
                panelButtons.Controls.Add(btn_SaveTransaction);
                #endregion Fixed SaveTransactionButton
                // Fee entry stays disabled until GetDefaults finds a fee account, and both side
                // panels stay hidden until SetConfirmEnabled shows one.
                de_Fee.Enabled = false;
                flpProposal.Visible = false;
                flpConfirm.Visible = false;

                de_Fee.TextChanged += TransactionControl_TextChanged;
                de_Fee.Leave += de_Fee_Leave;
                de_Amount.Enter += de_Amount_Enter;
                de_Amount.Leave += de_Amount_Leave;
                de_Rate.Leave += de_Rate_Leave;
                de_Rate.Enter += de_Rate_Enter;

                be_BankAccount.EditStyle = TableButtonEditStyle.StyleR;

                // Leaving the bank account box clears a selection that instant payment does not
                // allow.
                be_BankAccount.Leave += (s, e) => CheckBankAccountIsCorrect();

                // In instant mode, an account is greyed out unless its currency code is CHF and
                // its publicSettings text deserialises to settings that report instant payments as
                // supported; a missing or unreadable value counts as not supported. Outside
                // instant mode every in-range account is allowed.
                be_BankAccount.IsItemDisabledFunc = index =>
                {
                    if (be_BankAccount.DataTable != null && index >= 0 && index < be_BankAccount.DataTable.Rows.Count && IsInstantPayment)
                    {
                        var dr = be_BankAccount.DataTable.Rows[index];

                        if (DataRowHelper.GetSafeValue<string>(dr, TzBankAccountFrnFilter.currencyCode, string.Empty) != "CHF")
                        {
                            return true;
                        }

                        var settings = PublicSettingsSerializer.Deserialize(DataRowHelper.GetSafeValue<string>(dr, "publicSettings", string.Empty));

                        if (settings == null || !settings.InstantPaymentSettings.Supported)
                        {
                            return true;
                        }
                    }

                    return false;
                };

                // The invoice-save and defaults events are unsubscribed in DoneEditor.
                // TzFormDefaults.DefaultsChanged is static, so a handler left attached would keep
                // the editor referenced.
                client.OnSaveInvoice += Instance_OnSaveInvoice;
                TzFormDefaults.DefaultsChanged += FormDefaults_DefaultsChanged;

                splitGrids.Resize += SplitGrids_Resize;
            }

        }

        /// <summary>
        /// Undoes InitEditor in reverse: events are detached, grid layouts saved, and grids and
        /// lookup tables disposed. The grid fields are set to null so later null checks skip them.
        /// </summary>
        protected override void DoneEditor()
        {
            if (!DesignMode)
            {
                splitGrids.Resize -= SplitGrids_Resize;
                TzFormDefaults.DefaultsChanged -= FormDefaults_DefaultsChanged;

                client.OnSaveInvoice -= Instance_OnSaveInvoice;

                de_Fee.TextChanged -= TransactionControl_TextChanged;
                de_Fee.Leave -= de_Fee_Leave;
                de_Amount.Enter -= de_Amount_Enter;
                de_Amount.Leave -= de_Amount_Leave;
                de_Rate.Leave -= de_Rate_Leave;
                de_Rate.Enter -= de_Rate_Enter;

                if (dg_Proposal != null)
                {
                    dg_Proposal.BeforeRowEdited -= dg_Proposal_BeforeRowEdited;
                    dg_Proposal.InvoiceOpened -= OnInvoiceOpened;
                    dg_Proposal.UpDownClick -= dg_Proposal_DownClick;
                    dg_Proposal.DrawRowEvent -= Dg_Proposal_DrawRowEvent;
                    dg_Proposal.SaveConfig(false);
                    dg_Proposal.Dispose();
                    dg_Proposal = null;
                }
                if (dg_Invoices != null)
                {
                    dg_Invoices.InvoiceOpened -= OnInvoiceOpened;
                    dg_Invoices.UpDownClick -= dg_Invoices_UpClick;
                    dg_Invoices.SaveConfig(false);
                    dg_Invoices.Dispose();
                    dg_Invoices = null;
                }
            }
            dt_Currency?.Dispose();
            dt_Currency = null;

            dt_Account?.Dispose();
            dt_Account = null;
            base.DoneEditor();
        }

        TzToolStripButton tb_Options;
        /// <summary>
        /// Hides the VAT and text options, adds an Options button on the right that opens the
        /// jokers form, and hides the existing options drop-down. Find(...)[0] throws if an item
        /// with that name is missing. The new button borrows the jokers menu item's text.
        /// </summary>
        protected override void InitToolbar()
        {
            base.InitToolbar();

            if (TransactionForm != null && TransactionForm.BarLeft != null)
            {
                TransactionForm.VatOptionsVisible = false;
                TransactionForm.TextMandatoryOptionsVisible = false;
                TransactionForm.AutoTextOptionsVisible = false;

                tb_Options = new TzToolStripButton("Options");
                tb_Options.Name = "tb_Options";
                tb_Options.Alignment = ToolStripItemAlignment.Right;
                tb_Options.DisplayStyle = ToolStripItemDisplayStyle.Image;
                tb_Options.Image = Properties.Resources.settings;
                tb_Options.Click += ((s, e) =>
                {
                    TransactionForm.ShowFormJokers();
                });
                TransactionForm.BarLeft.Items.Add(tb_Options);

                var tdb_Options = TransactionForm.BarLeft.Items.Find("tdb_Options", true)[0] as ToolStripDropDownButton;
                tdb_Options.Visible = false;

                var mi_Jokers = TransactionForm.BarLeft.Items.Find("mi_Jokers", true)[0];
                tb_Options.Text = mi_Jokers.Text;
            }
        }

        /// <summary>
        /// Removes the Options button and shows the original drop-down again, mirroring
        /// InitToolbar.
        /// </summary>
        protected override void DoneToolbar()
        {
            base.DoneToolbar();

            if (TransactionForm != null && TransactionForm.BarLeft != null)
            {
                TransactionForm.BarLeft.Items.Remove(tb_Options);
                var tdb_Options = TransactionForm.BarLeft.Items.Find("tdb_Options", true)[0] as ToolStripDropDownButton;
                tdb_Options.Visible = true;
            }
        }

        protected override void Localization()
        {
            base.Localization();

            lbl_ProposalInvoices.TextID = 111401;
            lbl_OpenInvoices.TextID = 111402;
            btn_CreateProposal.TextID = 111403;
            lbl_DocNumber.TextID = 111404;
            lbl_KeyDate.TextID = 111406;
            lbl_TotalAmount.TextID = 111415;
            chb_ExchangeRate.TextID = 101605;

            lbl_Fee.TextID = 111418;
            btn_Confirm.TextID = 111420;

            be_BankAccount.CaptionID = 111001;
            be_BankAccount.ButtonTextID = 111000;

            lbl_Text.TextID = 111530;
            lbl_Currency.TextID = 111523;

            TzLocalization.Localize(rb_InstantPayment, "ID_INSTANT_PAYMENT");
            TzLocalization.Localize(rb_StandardPayment, "ID_STANDARD_PAYMENT");

            // The same captions are applied to both grids, so each grid must define every column
            // named here.
            Action<TzGridReadOnly> localize = (TzGridReadOnly grid) =>
            {
                grid.Columns["partyNum"].CaptionID = 111421;
                grid.Columns["partyShortName"].CaptionID = 111422;
                grid.Columns["invoiceNum"].CaptionID = 111423;
                grid.Columns["invoiceDate"].CaptionID = 111424;
                grid.Columns["dueDate"].CaptionID = 111425;
                grid.Columns["totalAmountFC"].CaptionID = 111426;
                grid.Columns["notConfirmedBalanceFC"].CaptionID = 111427;

                grid.Columns["discount"].CaptionID = 111428;
                grid.Columns["writeOff"].CaptionID = 109235;
                grid.Columns["toPay"].CaptionID = 111429;
                grid.Columns["currencyCode"].CaptionID = 111430;
                grid.Columns["payTermCode"].CaptionID = 111432;
                grid.Columns["bankAccountName"].CaptionID = 111433;
                grid.Columns["text"].CaptionID = 111434;
                grid.Columns["docNum"].CaptionID = 34601;
                grid.Columns["upDown"].CaptionID = 111435;

                grid.Columns["payMethodName"].CaptionID = 111444;
                grid.Columns["freePartyNum"].CaptionID = 111445;
                grid.Columns["freeInvoiceNum"].CaptionID = 111446;
                grid.Columns["partyName"].CaptionID = 46574;

                grid.Columns["payMethodAccountNum"].CaptionID = 29505;
                grid.Columns["payMethodMandanteID"].CaptionID = 29517;
                grid.Columns["payMethodAccountCode"].CaptionID = 29502;
                grid.Columns["payMethodDateOfSigning"].CaptionID = 29518;
                grid.Columns["payMethodBankCode"].CaptionID = 7601;
                grid.Columns["payMethodBankSwift"].CaptionID = 7306;
            };

            localize(dg_Proposal);
            localize(dg_Invoices);
        }

        /// <summary>
        /// CheckCanSave also sets SaveEnabled and the confirm button as a side effect.
        /// </summary>
        protected override bool AllowSaveEnabled() => CheckCanSave();


        /// <summary>
        /// Leaving the document date resets the key date to it, reloads the open invoices and
        /// re-evaluates saving.
        /// </summary>
        protected override void OnDocDateLeave()
        {
            OnHandleLeaveValueDate();
            SaveEnabled = AllowSaveEnabled();
        }

        public override void OnAfterDiscardTransaction()
        {
            base.OnAfterDiscardTransaction();
            tb_Text.Text = string.Empty;
        }


        /// <summary>
        /// True when the proposal's amounts cannot be paid: the total toPay is negative, a single
        /// row has a total of zero, or some party's sum is negative or is zero across just one row.
        /// partyPartWrong starts true, is cleared when a party fails, and its negation is returned.
        /// For example, party rows of 50 and −60 sum to −10 and fail, while 30 and −30 sum to zero
        /// over two rows and pass.
        /// </summary>
        bool isAmountWrong()
        {
            decimal amount = default(decimal);
            Dictionary<int, decimal> foundParties = new Dictionary<int, decimal>();
            Dictionary<int, int> counts = new Dictionary<int, int>();
            foreach (DataRow row in dt_Proposal.Rows)
            {
                decimal toPay = Convert.ToDecimal(row["toPay"]);
                int party = Convert.ToInt32(row["partyFID"]);
                if (!foundParties.ContainsKey(party))
                {
                    foundParties.Add(party, decimal.Zero);
                }
                foundParties[party] = foundParties[party] + toPay;
                amount += toPay;

                if (!counts.ContainsKey(party))
                {
                    counts.Add(party, 0);
                }
                counts[party]++;
            }
            bool partyPartWrong = true;
            foreach (int party in foundParties.Keys)
            {
                if (foundParties[party] < decimal.Zero || (foundParties[party] == decimal.Zero && counts[party] == 1))
                {
                    partyPartWrong = false;
                }
            }
            if (amount < decimal.Zero || (amount == decimal.Zero && dt_Proposal.Rows.Count == 1))
            {
                return true;
            }
            return !partyPartWrong;
        }
        /// <summary>
        /// An account chosen in the header covers every row. Otherwise any proposal row whose
        /// bankAccountFID is -1 counts as missing; a row without the column reads as 0 and does not
        /// count.
        /// </summary>
        bool isBankAccountEmpty()
        {
            if (be_BankAccount.SelectedItem != null)
            {
                return false;
            }
            foreach (DataRow row in dt_Proposal.Rows)
            {
                if (IxtaVik.DataRowHelper.GetSafeValue<int>(row, "bankAccountFID", 0) == -1)
                {
                    return true;
                }
            }
            return false;
        }
        #region Functions
        /// <summary>
        /// Recomputes whether the run can be saved and confirmed, and returns the save button's
        /// state afterwards. An empty proposal blocks both. For a saved run, confirming is allowed
        /// only when every proposal invoice was part of the saved details. Saving is blocked when a
        /// foreign-currency bank account does not match the invoices' single currency (mixed
        /// invoices give -1 and never match), or when a non-zero fee is in a currency that matches
        /// neither bank nor invoices nor the client. Otherwise an unconfirmed run may be saved if
        /// isAmountWrong and isBankAccountEmpty both pass.
        /// </summary>
        bool CheckCanSave()
        {
            if (dg_Proposal.DataSourceRowsCount == 0)
            {
                SaveEnabled = false;
                btn_Confirm.Enabled = false;
                return false;
            }
            if (TransactionInfo["transactionID"].GuidValue != Guid.Empty)
            {
                bool canConfirm = true;
                foreach (DataRow row in dt_Proposal.Rows)
                {
                    Guid invoice = (Guid)row["invoiceID"];
                    if (!invoicesSaved.Contains(invoice))
                    {
                        canConfirm = false;
                        break;
                    }
                }
                btn_Confirm.Enabled = canConfirm;
            }
            bool amountWrong = isAmountWrong();
            bool accountEmpty = isBankAccountEmpty();

            int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
            int bankAccountCurrency = BankAccountCurrencyFID;
            int invoicesCurrency = AllInvoicesInProposalSameCurrency();

            var feeAccount = defFeeAccountID == -1 ? null :
                             dt_Account.AsEnumerable()
                             .Where(dr => DataRowHelper.GetSafeValue<int>(dr, TzAccountFilter.ID, 0) == defFeeAccountID)
                             .FirstOrDefault();
            int feeCurrency = feeAccount == null ? -1 : IxtaVik.DataRowHelper.GetSafeValue<int>(feeAccount, TzAccountFilter.currencyFID, 0);

            // The currency labels show the bank account currency when one is set, otherwise the
            // common invoice currency, and are blank for mixed currencies. The lookup throws for a
            // currency that is not loaded.
            if (invoicesCurrency != -1)
            {
                if (bankAccountCurrency != -1)
                {
                    lbl_FeeCurrencyCode.Text = lbl_CurrencyCode.Text = ht_CurrenciesCode[bankAccountCurrency];
                }
                else
                {
                    lbl_FeeCurrencyCode.Text = lbl_CurrencyCode.Text = ht_CurrenciesCode[invoicesCurrency];
                }
            }
            else
            {
                lbl_FeeCurrencyCode.Text = lbl_CurrencyCode.Text = "";
            }

            bool feeAllowedOnInvoice = (feeCurrency == bankAccountCurrency) || (bankAccountCurrency == -1) ||
                                    (feeCurrency == invoicesCurrency) || (de_Fee.DecimalValue == decimal.Zero);
            if ((bankAccountCurrency != -1 && bankAccountCurrency != clientCurrency && invoicesCurrency != bankAccountCurrency) ||
                (!feeAllowedOnInvoice && feeCurrency != clientCurrency))
            {
                SaveEnabled = false;
                btn_Confirm.Enabled = false;
                return false;
            }
            if (TransactionInfo.IsNew || !TransactionInfo[TzTransactionFilter.Confirmed].BooleanValue)
            {
                if (!amountWrong && !accountEmpty)
                {
                    SaveEnabled = true;
                }
                else
                {
                    SaveEnabled = false;
                }
            }
            else
            {
                SaveEnabled = false;
            }
            return btn_SaveTransaction.Enabled;
        }

        /// <summary>
        /// If instant mode makes the current account invalid, its text is cleared so the selection
        /// cannot be used.
        /// </summary>
        private void CheckBankAccountIsCorrect()
        {
            if (IsInstantPayment && be_BankAccount.IsItemDisabled(be_BankAccount.SelectedIndex))
            {
                be_BankAccount.EditText = string.Empty;
            }
        }

        /// <summary>
        /// When called with true, shows a warning unless the user has turned it off, stores the "do
        /// not show again" choice in user configuration and returns true. When called with false,
        /// shows an error and returns false, which makes AddProposal refuse the invoice.
        /// </summary>
        bool EsrESNotSupportProcessing(bool isSupported)
        {
            if (isSupported)
            {
                if (client.UserCfg.CheckIsEsrESNotSupport)
                {
                    MessageBoxForm.Show(this, TzLocalization.Localize("ID_REMINDER"), TzLocalization.Localize("ID_ESR_NO_SUPPORT_AFTER_WARNING"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, out bool doNotShowAgain);
                    client.UserCfg.CheckIsEsrESNotSupport = !doNotShowAgain;
                }
                return true;
            }
            MessageBox.Show(this, TzLocalization.Localize("ID_ESR_NO_SUPPORT_NOW_ERROR"), TzLocalization.CreateText(103315, "Edit Transaction")
                            , MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Locks or unlocks the header controls. A new transaction hides the confirm button and
        /// leaves everything editable; a saved one shows the button and is editable only while
        /// unconfirmed. The button caption switches with the confirmed state.
        /// </summary>
        void CheckIsConfirmed()
        {
            if (IsDisposed)
            {
                return;
            }
            bool notConfirmed = true;
            bool enabled;
            if (TransactionInfo.IsNew)
            {
                btn_Confirm.Visible = false;
                enabled = true;
            }
            else
            {
                btn_Confirm.Visible = true;
                notConfirmed = !TransactionInfo[TzTransactionFilter.Confirmed].BooleanValue;
                enabled = notConfirmed;
            }
            dtp_DocumentDate.Enabled = enabled;
            be_NumberRange.Enabled = enabled;
            tb_Text.Enabled = enabled;
            be_BankAccount.Enabled = enabled;
            de_Amount.Enabled = enabled;
            de_Fee.Enabled = enabled;
            de_Rate.Enabled = enabled;
            chb_ExchangeRate.Enabled = enabled;
            btn_Confirm.TextID = notConfirmed ? 47354 : 47358;
        }

        /// <summary>
        /// Resets the rate to 1 when the proposal is empty, mixed or in client currency. Otherwise
        /// the rate is derived by TzFormat.CalcRate from the client-currency total (the amount less
        /// fee) and the FC total of toPay, with both units at 1.
        /// </summary>
        void UpdateRate()
        {
            int invoicesCurrency = AllInvoicesInProposalSameCurrency();
            int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
            if (invoicesCurrency == -1 || invoicesCurrency == clientCurrency || dt_Proposal == null || dt_Proposal.Rows.Count == 0)
            {
                de_Rate.DecimalValue = decimal.One;
                return;
            }
            decimal totalFC = GetTotalPayFC();
            decimal totalKC = GetTotalToPayWithoutFee();
            de_Rate.DecimalValue = TzFormat.CalcRate(totalKC, totalFC, decimal.One, decimal.One);
        }

        /// <summary>
        /// Returns the currency shared by all proposal rows, or -1 when the proposal is null, empty
        /// or mixed. Rows in currencies [5, 5] give 5; [5, 7] give -1 as soon as 7 is reached.
        /// </summary>
        int AllInvoicesInProposalSameCurrency()
        {
            int same = -1;
            if (dt_Proposal != null)
            {
                foreach (DataRow row in dt_Proposal.Rows)
                {
                    int invoiceCurrency = Convert.ToInt32(row["currencyFID"]);
                    if (same == -1)
                    {
                        same = invoiceCurrency;
                    }
                    else if (same != invoiceCurrency)
                    {
                        return -1;
                    }
                }
            }
            return same;
        }
        /// <summary>
        /// Loads invoices from the server. Without an invoice ID it fetches all open invoices for
        /// the role up to ToleranceKeyDate and rebuilds the open list; currencyFID only preselects
        /// the currency combo. With an invoice ID it fetches that single invoice whatever its open
        /// status and refreshes the row identified by previousID in the open list or, failing that,
        /// in the proposal. The call is synchronous and does nothing further on a server error or
        /// once the editor is disposed.
        /// </summary>
        void GetInvoices(Guid? invoiceID = null, Guid? previousID = null, int currencyFID = -1)
        {
            if (invoiceID == null)
            {
                invoiceID = Guid.Empty;
            }
            if (previousID == null)
            {
                previousID = Guid.Empty;
            }
            using (var readQuery = new TzQuery(this, TzCommand.GetInvoicesForPaymentRun))
            {
                var dt_Filter = readQuery.DS.Tables.Add("InvoiceFilter");
                dt_Filter.Columns.Add("openStatus", typeof(int));
                dt_Filter.Columns.Add("discDate", typeof(DateTime));
                dt_Filter.Columns.Add("personRoleFID", typeof(int));
                dt_Filter.Columns.Add("bankName", typeof(string));
                dt_Filter.Columns.Add("withParty", typeof(string));

                DataRow dr_filter = dt_Filter.NewRow();
                dr_filter["openStatus"] = (int)TzInvoiceOpenStatus.ShowOpen;
                dr_filter["discDate"] = ToleranceKeyDate;
                dr_filter["personRoleFID"] = (int)PersonRole;

                // The invoiceFID column exists only for single-invoice requests, together with the
                // ShowAll status.
                if (invoiceID != Guid.Empty)
                {
                    dt_Filter.Columns.Add("invoiceFID", typeof(Guid));
                    dr_filter["invoiceFID"] = invoiceID.Value;
                    dr_filter["openStatus"] = (int)TzInvoiceOpenStatus.ShowAll;
                }
                dt_Filter.Rows.Add(dr_filter);
                using (var writeQuery = TzClient.Manager.ProcessQuery(readQuery))
                {
                    if ((writeQuery.Result != TzCommandError.None) || (this.IsDisposed))
                    {
                        return;
                    }
                    DataTable dt_Invoices = writeQuery.DS.Tables["Invoice"];

                    // Only the first open invoice whose pay method check returns true triggers the
                    // warning; the flag is then cleared, so later loads do not repeat it.
                    if (_showEsrWarningOnce)
                    {
                        DateTime currentDate = client.FiscalYear.DateFrom > DateTime.Today ?
                                               client.FiscalYear.DateFrom : DateTime.Today;
                        foreach (DataRow dataRow in dt_Invoices.Rows)
                        {
                            var row = new TzDataRow(dataRow);

                            // nur offene Rechnungen kommen in den Zahlungslauf
                            if (row[TzInvoiceFrnFilter.isOpen].BooleanValue)
                            {
                                var result = PaymentTypeHelper.IsPaymethodSupported(dataRow, currentDate);

                                if (TzIxtaVikHelper.HasTrue(result))
                                {
                                    _showEsrWarningOnce = false;
                                    EsrESNotSupportProcessing(result.Value);
                                    break;
                                }
                            }
                        }
                    }

                    if (invoiceID == Guid.Empty)
                    {
                        FillInvoices(dt_Invoices, currencyFID);
                        return;
                    }
                    DataRow[] foundRows;

                    // invoice creation - we need to edit previous row
                    foundRows = dt_Invoice.Select("invoiceID = '" + previousID.ToString() + "'");
                    if (foundRows.Length == 1)
                    {
                        UpdateInvoiceAfterEdit(dt_Invoices, false, foundRows[0]);
                        return;
                    }
                    //payment proposal - we need to edit previous row
                    foundRows = dt_Proposal.Select("invoiceID = '" + previousID.ToString() + "'");
                    if (foundRows.Length == 1)
                    {
                        UpdateInvoiceAfterEdit(dt_Invoices, true, foundRows[0]);
                        CheckTotalToPay();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the open-invoice list from a server table. Calculated columns are added to the
        /// incoming table, which is then cloned into a new dt_Invoice. Invoices already in
        /// dt_Proposal are skipped, so an invoice never appears in both grids. Each remaining row
        /// gets its next discount due date and discount and starts with nothing to pay. The
        /// currency combo offers "All" plus every currency seen among these invoices.
        /// </summary>
        void FillInvoices(DataTable dt, int selectedCurrencyFID = -1)
        {
            cmb_Currency.Items.Clear();
            var currency = new TzCurrencyDataRow();
            currency[TzCurrencyFilter.currencyCode].Value = TzLocalization.CreateText(111528, "All");
            cmb_Currency.Items.Add(currency);
            if (selectedCurrencyFID == -1)
            {
                cmb_Currency.SelectedItem = currency;
            }

            list_invoiceCurrencies.Clear();
            dt.Columns.Add("discount", typeof(decimal)).DefaultValue = 0;
            dt.Columns.Add("writeOff", typeof(decimal)).DefaultValue = 0;
            dt.Columns.Add("toPay", typeof(decimal)).DefaultValue = 0;
            dt.Columns.Add("upDown", typeof(int)).DefaultValue = 0;
            dt.Columns.Add("discDueDate", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt.Columns.Add("enabled", typeof(bool)).DefaultValue = true;

            foreach (DataRow dr in dt.Rows)
            {
                // In instant mode only CHF invoices are marked enabled; otherwise all are.
                dr["enabled"] = DataRowHelper.GetSafeValue<string>(dr, "currencyCode", "") == "CHF" || !IsInstantPayment;
            }

            // create invoice table
            dt_Invoice = dt.Clone();
            // dt_Proposal is cloned only the first time, so existing proposal rows and their edits
            // survive a reload.
            if (dt_Proposal == null)
            {
                dt_Proposal = dt.Clone();
            }

            if (isPaymentRunOpenedFromPaymentOrder && !dt_Proposal.Columns.Contains("state"))
            {
                dt_Proposal.Columns.Add("state", typeof(string)).DefaultValue = string.Empty;
                dt_Proposal.Columns.Add("message", typeof(string)).DefaultValue = string.Empty;
            }

            var dt_Invoice_InvoiceID = new List<Guid>();
            foreach (DataRow row in dt_Proposal.Rows)
            {
                dt_Invoice_InvoiceID.Add((Guid)row["invoiceID"]);
            }
            foreach (DataRow row in dt.Rows)
            {
                Guid invoiceID = (Guid)row["invoiceID"];
                if (!dt_Invoice_InvoiceID.Contains(invoiceID))
                {
                    DataRow new_row = dt_Invoice.NewRow();
                    new_row.ItemArray = row.ItemArray;
                    new_row["discDueDate"] = GetDiscountDueDate(KeyDate, new_row) ?? DateTime.MinValue;
                    CheckRowDiscount(new_row);
                    int invoiceCurrencyFID = Convert.ToInt32(row["currencyFID"]);
                    if (!list_invoiceCurrencies.Contains(invoiceCurrencyFID))
                    {
                        list_invoiceCurrencies.Add(invoiceCurrencyFID);
                    }
                    new_row["toPay"] = 0;
                    new_row["writeOff"] = 0;
                    dt_Invoice.Rows.Add(new_row);
                }
            }
            // The save state is checked before the grids are rebound to the new tables.
            CheckCanSave();
            dg_Invoices.SetDataSource("invoiceID", dt_Invoice);
            dg_Proposal.SetDataSource("invoiceID", dt_Proposal);

            //filling currency combobox
            if (dt_Currency != null)
            {
                foreach (DataRow dr in dt_Currency.Rows)
                {
                    int currencyFID = Convert.ToInt32(dr["currencyID"]);
                    if (list_invoiceCurrencies.Contains(currencyFID))
                    {
                        currency = new TzCurrencyDataRow();
                        currency.Import(dr);
                        cmb_Currency.Items.Add(currency);
                        if (selectedCurrencyFID == currencyFID)
                        {
                            cmb_Currency.SelectedItem = currency;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves one open invoice into the proposal and returns the new row, or null when the user
        /// declines. Manual moves first run the ESR check and, for unauthorized creditor invoices,
        /// ask for confirmation. Shared columns are copied except SORT_ORDER, and the discount can
        /// be recomputed on the new row. A toPay of zero means "pay the rest": with a balance of
        /// 1000, a discount of 20 and no write-off it becomes 980, with discount and write-off read
        /// from the source row. The source row is removed from dt_Invoice. Only isSingle calls
        /// rebind the grids, so batch callers rebind once.
        /// </summary>
        DataRow AddProposal(DataRow row, decimal toPay, bool manually, bool toCheckDiscount, bool isSingle)
        {
            var isAuthorized = DataRowHelper.GetSafeValue<bool>(row, "isAuthorized", false);
            var invoiceBalance = DataRowHelper.GetSafeValue<decimal>(row, "notConfirmedBalanceFC", decimal.Zero);

            if (manually)
            {
                var result = PaymentTypeHelper.IsPaymethodSupported(row, DocumentDate);

                if (result != null)
                {
                    if (!EsrESNotSupportProcessing(result.Value))
                    {
                        return null;
                    }
                }

                // Invoice not authorized processing
                if (PersonRole == TzPersonRole.Creditor && !isAuthorized)
                {
                    var confirm = MessageBox.Show(this, TzLocalization.CreateText(111521, "This invoice has not been autorized for payment. Do you want to pay it?"), ""
                                                               , MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (confirm != DialogResult.OK)
                    {
                        return null;
                    }
                }
            }

            var pdr = dt_Proposal.NewRow();
            foreach (DataColumn col in dt_Invoice.Columns)
            {
                if (dt_Proposal.Columns.Contains(col.ColumnName) && col.ColumnName != "SORT_ORDER")
                {
                    pdr[col.ColumnName] = row[col.ColumnName];
                }
            }

            if (toCheckDiscount)
            {
                CheckRowDiscount(pdr);
            }

            var discount = DataRowHelper.GetSafeValue<decimal>(row, "discount", decimal.Zero);
            var writeOff = DataRowHelper.GetSafeValue<decimal>(row, "writeOff", decimal.Zero);

            pdr["toPay"] = toPay == decimal.Zero ? invoiceBalance - discount - writeOff : toPay;

            if (isPaymentRunOpenedFromPaymentOrder)
            {
                var invoiceId = (Guid)row["invoiceID"];

                if (ht_paymentOrder_InvoideFID.ContainsKey(invoiceId))
                {
                    var paymentOrder = ht_paymentOrder_InvoideFID[invoiceId];

                    pdr["state"] = TzPaymentOrderHelper.GetOrderState(DataRowHelper.GetSafeValue<int>(paymentOrder, "state", 0));
                    pdr["message"] = TzPaymentOrderHelper.GetOrderBankMessageText(DataRowHelper.GetSafeValue<string>(paymentOrder, "bankMessage", null));
                }
            }

            dt_Proposal.Rows.Add(pdr);
            dt_Invoice.Rows.Remove(row);

            if (isSingle)
            {
                dg_Invoices.SetDataSource("invoiceID", dt_Invoice);
                dg_Proposal.SetDataSource("invoiceID", dt_Proposal);
                CheckCanSave();
            }

            return pdr;
        }


        /// <summary>
        /// Moves a proposal row back to the open list. toPay and write-off are reset to zero while
        /// the discount is kept, and both grids are rebound and re-checked on every call.
        /// </summary>
        void RemoveProposal(DataRow row)
        {
            DataRow new_row = dt_Invoice.NewRow();
            foreach (DataColumn col in dt_Invoice.Columns)
            {
                if (dt_Proposal.Columns.Contains(col.ColumnName) && col.ColumnName != "SORT_ORDER")
                {
                    new_row[col.ColumnName] = row[col.ColumnName];
                }
            }
            new_row["toPay"] = 0;
            new_row["writeOff"] = 0;
            dt_Invoice.Rows.Add(new_row);
            dt_Proposal.Rows.Remove(row);
            dg_Invoices.SetDataSource("invoiceID", dt_Invoice);
            dg_Proposal.SetDataSource("invoiceID", dt_Proposal);
            CheckCanSave();
        }
        /// <summary>
        /// Sets the row's discount. A row qualifies with a positive balance, or with no payment
        /// account (-1) and autoDiscountCreditNote set. It receives a discount when AlwaysSubtract
        /// is set, or when CheckDate is set and ToleranceKeyDate is not after invoiceDate +
        /// maxWithinDays. For example, an invoice on day 1 with 10 days allows up to day 11; a key
        /// date of day 14 with 5 tolerance days gives day 9, which qualifies. Any other row gets 0.
        /// </summary>
        void CheckRowDiscount(DataRow row, bool discountFromToPay = false)
        {
            var invoiceDate = Convert.ToDateTime(row["invoiceDate"]);
            int maxWithinDays = Convert.ToInt32(row["maxWithinDays"]);

            int currencyFID = Convert.ToInt32(row["currencyFID"]);

            decimal notConfirmedBalanceFC = Convert.ToDecimal(row["notConfirmedBalanceFC"]);
            decimal toPay = Convert.IsDBNull(row["toPay"]) ? decimal.Zero : Convert.ToDecimal(row["toPay"]);
            decimal writeOff = Convert.IsDBNull(row["writeOff"]) ? decimal.Zero : Convert.ToDecimal(row["writeOff"]);
            decimal discountPercent = Convert.ToDecimal(row["discountPercent"]);

            int paymentAccountFID = Convert.ToInt32(row["paymentAccountFID"]);
            bool autoDiscountCreditNote = Convert.ToBoolean(row["autoDiscountCreditNote"]);

            bool isCorrect = (notConfirmedBalanceFC > decimal.Zero || (paymentAccountFID == -1 && autoDiscountCreditNote));

            DateTime maxWithinDate = invoiceDate.AddDays(maxWithinDays);
            var tolerance = ToleranceKeyDate.Date <= maxWithinDate;

            if ((CheckDate && tolerance || AlwaysSubtract) && isCorrect)
            {

                // With AlwaysSubtract and no stored percentage, the smallest discount percentage
                // of the row's pay term is used.
                if (AlwaysSubtract && discountPercent == decimal.Zero)
                {
                    int paytermFID = Convert.ToInt32(row["payTermFID"]);
                    if (ht_paytermFID_paytermDetails.ContainsKey(paytermFID))
                    {
                        discountPercent = ht_paytermFID_paytermDetails[paytermFID].DefaultIfEmpty().Min(dr => dr[TzPayTermDetailFilter.discPercent].DecimalValue);
                    }
                }

                int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
                bool roundTo05 = client.Client[TzClientFilter.RoundDiscountTo05Rappen].BooleanValue && currencyFID == clientCurrency;

                // The base is toPay when the caller asks for it, otherwise the open balance, less
                // the write-off. A base of 1000 at 2% gives 20, which is then rounded by
                // CalcConvertion; the 05 rounding applies only to client-currency rows.
                decimal destinationAmount = (discountFromToPay ? toPay : notConfirmedBalanceFC) - writeOff;
                decimal discount = destinationAmount * discountPercent / 100m;

                row["discount"] = TzFormat.CalcConvertion(discount, roundTo05);
            }
            else
            {
                row["discount"] = 0;
            }
        }
        /// <summary>
        /// Builds an automatic proposal. Every current proposal row is sent back, open invoices are
        /// reloaded, and each one is kept if it is dated on or before the key date, falls due under
        /// the role's settings, passes the manual-payment, authorization, currency, no-payment-run
        /// and ESR tests, and belongs to a party whose kept balances sum to more than zero. The
        /// survivors are added in one batch.
        /// </summary>
        void CreateProposal()
        {
            if (!AllowProposal())
            {
                return;
            }

            List<DataRow> toStart = new List<DataRow>();
            DateTime dateKey = KeyDate;
            int currencyFID = (cmb_Currency.SelectedItem as TzCurrencyDataRow)?.ID ?? -1;
            dg_Invoices.BeginUpdate();
            dg_Proposal.BeginUpdate();
            try
            {
                dg_Proposal.SelectedRowIndexes.Clear();
                // Row 0 is removed repeatedly until the proposal is empty, selecting it first so
                // the grid acts on that row.
                while (dg_Proposal.DataSourceRowsCount > 0)
                {
                    dg_Proposal.SelectRow(0, false, true);
                    var row = dg_Proposal.GetRowByIndex(0);
                    dg_Proposal_DownClick(row);
                }
                AllreadyStarted = true;

                int selectedCurrencyFID = currencyFID;
                GetInvoices(currencyFID: selectedCurrencyFID);
            }
            finally
            {
                if (!dg_Proposal.IsDisposed)
                {
                    dg_Proposal.EndUpdate();
                }
                if (!dg_Invoices.IsDisposed)
                {
                    dg_Invoices.EndUpdate();
                }
            }

            // Candidates are collected first, so the enumeration over the invoice view ends before
            // AddProposal removes rows from dt_Invoice.
            foreach (DataRowView row in dg_Invoices.DataSource)
            {
                DataRow dataRow = row.Row;

                DateTime dueDate = DataRowHelper.GetSafeValue(dataRow, "dueDate", default(DateTime)).Date;
                DateTime invoiceDate = DataRowHelper.GetSafeValue(dataRow, "invoiceDate", default(DateTime)).Date;
                bool isAuthorized = PersonRole == TzPersonRole.Debitor || DataRowHelper.GetSafeValue<bool>(dataRow, "isAuthorized", false);
                int currencyFIDRow = DataRowHelper.GetSafeValue<int>(dataRow, "currencyFID", 0);
                int payTypeFID = DataRowHelper.GetSafeValue<int>(dataRow, "payTypeFID", 0);
                bool creditorNoPaymentRun = DataRowHelper.GetSafeValue<bool>(dataRow, "creditorNoPaymentRun", false);

                bool currencyCondition = currencyFID == -1 || currencyFIDRow == currencyFID;

                if (dateKey >= invoiceDate)
                {
                    bool dueDateCondition = dueDate <= dateKey;

                    // An invoice not yet due may still qualify through its discount dates. In
                    // DueDateDiscount mode, AlwaysSubtract with a positive discount qualifies at
                    // once; otherwise some discount date plus the tolerance days must reach the
                    // key date. In DiscountDueDate mode the key date must fall between a discount
                    // date and that date plus the tolerance days. Other modes add nothing.
                    if (!dueDateCondition)
                    {
                        var dueDates = GetDiscountDueDates(dataRow);

                        switch (DueDateType)
                        {
                            case TzDueDateType.DueDateDiscount:
                                if (AlwaysSubtract && DataRowHelper.GetSafeValue<decimal>(dataRow, "discount", decimal.Zero) > decimal.Zero)
                                {
                                    dueDateCondition = true;
                                    break;
                                }

                                dueDateCondition = dueDates.Any(d => d.AddDays(ToleranceDays) >= dateKey);
                                break;
                            case TzDueDateType.DiscountDueDate:
                                dueDateCondition = dueDates.Any(d => dateKey >= d && dateKey <= d.AddDays(ToleranceDays));
                                break;
                        }
                    }

                    // Manual-pay invoices are skipped only when the role's WithoutManualPayments
                    // setting is on.
                    bool withoutManualPaymentsCondition = payTypeFID != (int)TzPaymentType.Manual || !WithoutManualPayments;

                    var paymethodResult = PaymentTypeHelper.IsPaymethodSupported(dataRow, DocumentDate);
                    // Only an explicit "not supported" result excludes an invoice; an unknown
                    // result keeps it.
                    bool eSRESSupportCondition = !TzIxtaVikHelper.HasFalse(paymethodResult);


                    if (dueDateCondition && withoutManualPaymentsCondition && isAuthorized && currencyCondition
                        && !creditorNoPaymentRun && eSRESSupportCondition)
                    {
                        toStart.Add(dataRow);
                    }
                }
            }

            // Balances are summed per party over the candidates, and parties whose total is zero
            // or less are dropped whole. An invoice of 300 and a credit note of −400 sum to −100,
            // so both are left out.
            var ht_partyFID_totalSum = new Dictionary<int, decimal>();
            foreach (DataRow dataRow in toStart)
            {
                int partyFID = Convert.ToInt32(dataRow["partyFID"]);
                if (!ht_partyFID_totalSum.ContainsKey(partyFID))
                {
                    ht_partyFID_totalSum.Add(partyFID, decimal.Zero);
                }
                ht_partyFID_totalSum[partyFID] += Convert.ToDecimal(dataRow["notConfirmedBalanceFC"]);
            }

            int index = 0;
            while (index < toStart.Count)
            {
                int partyFID = Convert.ToInt32(toStart[index]["partyFID"]);
                if (ht_partyFID_totalSum[partyFID] <= decimal.Zero)
                {
                    toStart.RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }

            List<DataRow> added = new List<DataRow>();
            foreach (DataRow row in toStart)
            {
                DataRow pdr = AddProposal(row, decimal.Zero, false, true, false);
                if (pdr != null)
                {
                    added.Add(pdr);
                }
            }
            if (added.Count > 0)
            {
                dg_Invoices.SetDataSource("invoiceID", dt_Invoice);
                dg_Proposal.SetDataSource("invoiceID", dt_Proposal);
            }

            CheckCanSave();
        }

        /// <summary>
        /// Returns the invoice date plus discWithinDays for each pay-term detail with a positive
        /// discount percentage, earliest first. An invoice whose pay term is unknown has none.
        /// </summary>
        DateTime[] GetDiscountDueDates(DataRow row)
        {
            var invoiceDate = DataRowHelper.GetSafeValue<DateTime>(row, "invoiceDate", default(DateTime));
            int paytermFID = DataRowHelper.GetSafeValue<int>(row, "payTermFID", 0);
            if (!ht_paytermFID_paytermDetails.ContainsKey(paytermFID))
            {
                return Array.Empty<DateTime>();
            }
            return ht_paytermFID_paytermDetails[paytermFID]
                .Where(detail => detail[TzPayTermDetailFilter.discPercent].DecimalValue > decimal.Zero)
                .OrderBy(detail => detail[TzPayTermDetailFilter.discWithinDays].IntValue)
                .Select(detail => invoiceDate.AddDays(detail[TzPayTermDetailFilter.discWithinDays].IntValue))
                .ToArray();
        }

        /// <summary>
        /// Picks the first discount date on or after the key date, or the latest one when all have
        /// passed, or null when there are none. With discount dates on days 10 and 30 and a key
        /// date of day 15, the result is day 30.
        /// </summary>
        DateTime? GetDiscountDueDate(DateTime keyDate, DataRow row)
        {
            var nullList = GetDiscountDueDates(row).Select(date => new DateTime?(date));
            var result = nullList.Where(date => date >= keyDate).FirstOrDefault();

            return result ?? nullList.LastOrDefault();
        }

        /// <summary>
        /// Plain sum of toPay over the proposal rows, without any currency conversion; callers use
        /// it when all rows share one currency.
        /// </summary>
        decimal GetTotalPayFC()
        {
            decimal total;
            total = default(decimal);
            foreach (DataRow row in dt_Proposal.Rows)
            {
                decimal toPay = Convert.ToDecimal(row["toPay"]);
                total += toPay;
            }
            return total;
        }
        /// <summary>
        /// Sums the proposal in client currency. Client-currency rows add toPay unchanged; every
        /// other row is converted with its own exchangeRate and unit, with rounding requested
        /// whenever the client's RoundTo05Rappen flag is set.
        /// </summary>
        decimal GetTotalPayKC()
        {
            decimal result = default(decimal);
            bool IsFCOnFC = this.IsFCOnFC;
            foreach (DataRow row in dt_Proposal.Rows)
            {
                int invoiceFID = Convert.ToInt32(row["currencyFID"]);
                decimal toPay = Convert.ToDecimal(row["toPay"]);
                decimal rate = Convert.ToDecimal(row["exchangeRate"]);
                decimal unitFC = Convert.ToDecimal(row["currencyUnit"]);
                var condition = client.Client[TzClientFrnFilter.CurrencyFID].IntValue == invoiceFID;
                var condition2 = !condition && TransactionInfo.Guid == Guid.Empty && !IsFCOnFC;
                decimal kc;
                // condition2 is false whenever condition is true, so this test reduces to
                // condition alone.
                if (!condition2 & condition)
                {
                    kc = toPay;
                }
                else
                {
                    kc = TzFormat.CalcAmount(toPay, rate, unitFC, client.Client[TzClientFilter.RoundTo05Rappen].BooleanValue);
                }
                result += kc;
            }
            return result;
        }

        /// <summary>
        /// The setter checks one of the two radio buttons, which unchecks the other; the
        /// CheckedChanged handler then runs OnInstantPaymentChanged.
        /// </summary>
        public bool IsInstantPayment
        {
            get => rb_InstantPayment.Checked;
            private set
            {
                if(value)
                {
                    rb_InstantPayment.Checked = true;
                }
                else
                {
                    rb_StandardPayment.Checked = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the total amount and the total label. A hand-edited amount is left alone
        /// unless the invoices and the bank account share a currency. Without preferred values,
        /// each row's amount is rounded to two decimals before it is added, then the fee is added
        /// for creditors and subtracted for debtors: rows of 100 and 50.554 with a fee of 2 give
        /// 152.55 for a creditor. Preferred values, passed when a saved run is loaded, replace the
        /// computed totals.
        /// </summary>
        void CheckTotalToPay(decimal? preferredAmount = null, decimal? preferredAmountFC = null)
        {
            var areCurrenciesSame = (AllInvoicesInProposalSameCurrency() == BankAccountCurrencyFID);
            if (_amountWasChangedManually && !areCurrenciesSame)
            {
                return;
            }

            bool IsFCOnFC = this.IsFCOnFC;

            decimal totalToPay = default(decimal);
            decimal totalToPayWithoutFee = default(decimal);
            decimal totalToPayFC = default(decimal);
            if (preferredAmount == null)
            {
                if (dt_Proposal != null)
                {
                    foreach (DataRow row in dt_Proposal.Rows)
                    {
                        int invoiceFID = Convert.ToInt32(row["currencyFID"]);
                        decimal toPay = Convert.ToDecimal(row["toPay"]);
                        decimal rate = Convert.ToDecimal(row["exchangeRate"]);
                        decimal unitFC = Convert.ToDecimal(row["currencyUnit"]);
                        var condition = client.Client[TzClientFrnFilter.CurrencyFID].IntValue == invoiceFID;
                        var condition2 = !condition && TransactionInfo.Guid == Guid.Empty && !IsFCOnFC;

                        decimal kc = IsFCOnFC ? toPay :
                            TzFormat.CalcAmount(toPay, rate, unitFC, condition2 && client.Client[TzClientFilter.RoundTo05Rappen].BooleanValue);
                        totalToPay += decimal.Round(kc,2);
                        totalToPayWithoutFee += condition ? toPay : TzFormat.CalcAmount(toPay, rate, unitFC,
                                condition2 && client.Client[TzClientFilter.RoundTo05Rappen].BooleanValue);
                        totalToPayFC += toPay;
                    }
                    decimal fee = de_Fee.DecimalValue;
                    if (PersonRole != TzPersonRole.Creditor)
                    {
                        fee *= -1;
                    }
                    totalToPay += fee;
                }
            }
            else
            {
                // In FC-on-FC mode the amount field holds the FC amount, so the preferred FC value
                // is used for both.
                totalToPay = IsFCOnFC ? preferredAmountFC.Value : preferredAmount.Value;
                totalToPayFC = preferredAmountFC.Value;
            }

            TotalAmount = totalToPay;

            int bankAccountCurrency = BankAccountCurrencyFID;
            int invoicesCurrency = AllInvoicesInProposalSameCurrency();
            // With one invoice currency the label shows that currency's code and the FC total;
            // with mixed currencies it shows the client currency and the client-currency total.
            if (invoicesCurrency != -1)
            {
                string invoiceCurrencyCaption = ht_CurrenciesCode.ContainsKey(invoicesCurrency) ? ht_CurrenciesCode[invoicesCurrency] : string.Empty;
                string accountCurrencyCaption = ht_CurrenciesCode.ContainsKey(bankAccountCurrency) ? ht_CurrenciesCode[bankAccountCurrency] : string.Empty;
                lbl_FeeCurrencyCode.Text = lbl_CurrencyCode.Text = bankAccountCurrency != -1 ? accountCurrencyCaption : invoiceCurrencyCaption;
                lbl_InvoicesTotalAmount.Text = invoiceCurrencyCaption + " " + TzFormat.ConvertCurrencyToString(totalToPayFC);
            }
            else
            {
                lbl_FeeCurrencyCode.Text = lbl_CurrencyCode.Text = string.Empty;
                lbl_InvoicesTotalAmount.Text = client.Client[TzClientFrnFilter.ClientCurrency].StringTrimValue + " " + TzFormat.ConvertCurrencyToString(totalToPay);
            }
        }

        /// <summary>
        /// Removes the fee from the total amount using the same sign rule as CheckTotalToPay: a
        /// creditor amount of 152.55 with a fee of 2 gives 150.55, and a debtor amount of 98 with a
        /// fee of 2 gives 100.
        /// </summary>
        decimal GetTotalToPayWithoutFee()
        {
            decimal totalToPay = TotalAmount;
            decimal fee = de_Fee.DecimalValue;
            if (PersonRole != TzPersonRole.Creditor)
            {
                fee *= -1;
            }
            return totalToPay - fee;
        }

        /// <summary>
        /// New transactions show the proposal panel and saved ones the confirm panel. The panels
        /// are swapped only when the wanted one is hidden, and the rate area is then refreshed.
        /// </summary>
        void SetConfirmEnabled(bool enabled)
        {
            if (TransactionInfo.IsNew)
            {
                if (!flpProposal.Visible)
                {
                    flpProposal.Visible = true;
                    flpConfirm.Visible = false;
                }
            }
            else
            {
                if (!flpConfirm.Visible)
                {
                    flpProposal.Visible = false;
                    flpConfirm.Visible = true;
                }
            }

            de_Amount.Enabled = btn_Confirm.Enabled = enabled;
            CheckRateEnabled();
        }

        /// <summary>
        /// The rate and proposed-amount rows are shown only for a saved run whose invoices share
        /// one foreign currency that differs from the bank account's. The rate can be typed in only
        /// while the fixed exchange-rate box is unticked. Nothing changes while controls are
        /// locked.
        /// </summary>
        void CheckRateEnabled()
        {
            if (controlLocker.Locked)
            {
                return;
            }

            int bankAccountCurrency = BankAccountCurrencyFID;
            int invoicesCurrency = AllInvoicesInProposalSameCurrency();
            bool enabled = !TransactionInfo.IsNew && invoicesCurrency != -1 &&
                invoicesCurrency != client.Client.CurrencyFID &&
                !(invoicesCurrency == bankAccountCurrency);

            if (panelRate.Visible != enabled)
            {
                panelRate.Visible = panelProposedAmount.Visible = enabled;
            }

            de_Rate.Enabled = enabled && !chb_ExchangeRate.Checked;
            Panel2Resize();
        }

        /// <summary>
        /// Set while Evaluate runs so that a de_Rate_Leave call made from it does not call
        /// CheckTotalToPay and overwrite the amount being evaluated.
        /// </summary>
        private bool _fromAmount;

        /// <summary>
        /// True only while de_Amount_Leave runs Evaluate; it stops CheckTotalToPay from replacing
        /// the amount just typed when the currencies differ, and changes how SaveTransaction
        /// chooses rates.
        /// </summary>
        private bool _amountWasChangedManually = false;
        /// <summary>
        /// Rate captured when the rate box gains focus; de_Rate_Leave compares against it to skip
        /// unchanged values.
        /// </summary>
        decimal currentRate;

        /// <summary>
        /// Reacts to a new total amount. The difference from the proposal total, in FC for FC-on-FC
        /// runs and in client currency otherwise, is taken as the fee, negated for debtors: a
        /// creditor amount of 505 against 500 gives a fee of 5. The fee field takes that value only
        /// when a fee account exists, the fee is not negative, the call is not a follow-up to a fee
        /// change, and the rate is fixed or its box hidden. Otherwise, if invoices and bank account
        /// differ in currency, the rate is recomputed from the amount less fee and the FC total.
        /// </summary>
        void Evaluate(bool isAfterFeeChanged)
        {
            // Skips while data is loading, or when the amount text is unchanged since focus,
            // unless this is a follow-up to a fee change.
            if (IsDataLoading || de_Amount.Text.Trim() == str_AmountOnGotFocus && !isAfterFeeChanged)
            {
                return;
            }
            _fromAmount = true;

            bool IsFCOnFC = this.IsFCOnFC;

            decimal amount = TotalAmount;
            decimal totalToPay = IsFCOnFC ? GetTotalPayFC() : GetTotalPayKC();
            decimal fee = decimal.Round(amount - totalToPay, 2);
            if (PersonRole == TzPersonRole.Debitor)
            {
                fee *= -1;
            }

            bool defFeeID = defFeeAccountID == -1;

            bool isExFee = !defFeeID && (fee >= decimal.Zero && !isAfterFeeChanged);
            bool exRate = chb_ExchangeRate.Checked;

            if (isExFee && (exRate || !chb_ExchangeRate.Visible))
            {
                de_Fee.DecimalValue = fee;
                _fromAmount = false;
            }
            else
            {
                // CALCULATION FROM AMOUNT
                if (AllInvoicesInProposalSameCurrency() != BankAccountCurrencyFID)
                {
                    decimal fee_ = PersonRole == TzPersonRole.Debitor ? -de_Fee.DecimalValue : de_Fee.DecimalValue;
                    decimal sum = GetTotalPayFC();
                    amount -= fee_;
                    decimal newRate = de_Rate.DecimalValue;
                    de_Rate.DecimalValue = TzFormat.CalcRate(amount, sum, decimal.One, decimal.One);
                    // A changed rate is pushed into the proposal rows at once by calling the rate
                    // box's leave handler directly.
                    if (newRate != de_Rate.DecimalValue)
                    {
                        de_Rate_Leave(null, EventArgs.Empty);
                    }
                    _fromAmount = false;
                }
            }

            CheckCanSave();
        }

        /// <summary>
        /// Editing proposal rows is blocked, with a message, once a saved run is confirmed.
        /// </summary>
        bool AllowEdit()
        {
            if (TransactionInfo.IsNew || !TransactionInfo[TzTransactionFilter.Confirmed].BooleanValue)
            {
                return true;
            }
            MessageBox.Show(this, TzLocalization.CreateToolTipText(510193, "Can't edit confirmed payment run"), TzLocalization.CreateText(510193, "Edit payment run")
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        /// <summary>
        /// Adding invoices is blocked, with a message, once the saved payment is marked as sent.
        /// </summary>
        bool AllowProposal()
        {
            if (TransactionInfo.IsNew || !m_payment[TzPaymentFrnFilter.isSent].BooleanValue)
            {
                return true;
            }
            MessageBox.Show(this, TzLocalization.Localize("ID_NOT_ALLOWED_ADD_INVOICE_TO_SEND_PAYMENT_RUN"), TzLocalization.CreateText(510193, "Edit payment run")
                            , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        /// <summary>
        /// A fee account ID of -1 means no default fee account; the fee field is then disabled and
        /// SaveTransaction sends no fee.
        /// </summary>
        void GetDefaults(TzDataRow row)
        {
            defFeeAccountID = row[TzIsDefaultFilter.feeAccountFID].IntValue;
            de_Fee.Enabled = defFeeAccountID != -1;
        }

        int defFeeAccountID = -1;
        #endregion Functions

        #region DateTime / Keys
        /// <summary>
        /// Resets the key date to the document date and reloads the open invoices for it.
        /// </summary>
        void OnHandleLeaveValueDate()
        {
            AllreadyStarted = true;

            KeyDate = DocumentDate;
            GetInvoices();
        }
        /// <summary>
        /// Brings totals, rate visibility and the save state up to date after the proposal or bank
        /// account changes. The amount can be edited only when all proposal rows share one
        /// currency, and in that case the rate is re-derived.
        /// </summary>
        void HandleProposal()
        {
            AllreadyStarted = true;
            CheckTotalToPay();
            CheckRateEnabled();

            if (AllInvoicesInProposalSameCurrency() == -1)
            {
                de_Amount.Enabled = false;
            }
            else
            {
                de_Amount.Enabled = true;
                UpdateRate();
            }
            CheckCanSave();
        }
        #endregion DateTime / Keys

        #region Panel2
        /// <summary>
        /// Sizes panel2 to whichever flow panel is shown. With the designer sizes, panel2HeightDiff
        /// is 153 − 109 = 44; with the rate row hidden the confirm panel loses both 27-pixel rows,
        /// giving 109 − 54 + 44 = 99, and the 31-pixel instant/standard panel adds to that when
        /// visible.
        /// </summary>
        void Panel2Resize()
        {
            int ph;
            if (flpProposal.Visible)
            {
                ph = flpProposal.Height + panel2HeightDiff;
            }
            else
            {
                if (panelRate.Visible)
                {
                    ph = flpConfirm.Height + panel2HeightDiff;
                }
                else
                {
                    ph = flpConfirm.Height - (panelRate.Height + panelProposedAmount.Height) + panel2HeightDiff;
                }

                if (panelInstantStandardPayments.Visible)
                {
                    ph += panelInstantStandardPayments.Height;
                }
            }

            panel2.Height = ph;
        }
        #endregion Panel2

        #region Events
        /// <summary>
        /// Amount text captured on focus; Evaluate skips work when it is unchanged.
        /// </summary>
        string str_AmountOnGotFocus = "";

        /// <summary>
        /// Applies a switch between instant and standard payment. Rows in both grids are enabled
        /// only when their currency code is CHF or instant mode is off. In instant mode, any
        /// proposal rows that fail this test are offered for removal; if the user declines, the
        /// mode is switched back to standard.
        /// </summary>
        async void OnInstantPaymentChanged()
        {
            CheckBankAccountIsCorrect();

            // saving proposals which currency isn't CHF
            List<DataRow> rowsInvalid = new List<DataRow>();
            dg_Proposal.BeginUpdate();
            for (int i = 0; i < dg_Proposal.RowsCount; i++)
            {
                var dr = dg_Proposal.GetRowByIndex(i);

                bool valid = DataRowHelper.GetSafeValue<string>(dr, "currencyCode", "") == "CHF" || !IsInstantPayment;
                dr["enabled"] = valid;

                // Collect not-valid rows
                if (IsInstantPayment && !valid)
                {
                    rowsInvalid.Add(dr);
                }
            }
            dg_Proposal.EndUpdate();

            // updating addons invoices
            dg_Invoices.BeginUpdate();
            for (int i = 0; i < dg_Invoices.RowsCount; i++)
            {
                var dr = dg_Invoices.GetRowByIndex(i);

                bool valid = DataRowHelper.GetSafeValue<string>(dr, "currencyCode", "") == "CHF" || !IsInstantPayment;
                dr["enabled"] = valid;
            }
            dg_Invoices.EndUpdate();

            // removing rows from the proposal grid => restoring addons grid
            if (rowsInvalid.Count > 0)
            {
                if (MessageBox.Show(TzLocalization.Localize("ID_REMOVE_FC_INVOICES_FOR_INSTANT_PAYMENT"), TzLocalization.Localize("ID_INSTANT_PAYMENT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    dg_Proposal.BeginUpdate();
                    foreach (var dr in rowsInvalid)
                    {
                        RemoveProposal(dr);
                    }
                    dg_Proposal.EndUpdate();
                }
                else
                {
                    // Yielding lets the current radio-button change finish before standard payment
                    // is checked, which runs this method again with instant mode off.
                    await Task.Yield();
                    if (!IsDisposed)
                    {
                        IsInstantPayment = false;
                    }
                    return;
                }
            }

            CheckCanSave();
        }

        /// <summary>
        /// Both radio buttons share this handler; only the one that becomes checked acts, so each
        /// switch is handled once.
        /// </summary>
        private void chb_InstantPayment_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                OnInstantPaymentChanged();
            }
        }

        /// <summary>
        /// Keeps the splitter in the middle, giving the two grids equal height.
        /// </summary>
        void SplitGrids_Resize(object sender, EventArgs e)
        {
            if (splitGrids.Height > 0)
            {
                splitGrids.SplitterDistance = splitGrids.Height / 2;
            }
        }

        /// <summary>
        /// Colors the state and message cells by payment order state, when that data exists, and
        /// hides the signing-date cell on rows without a mandate ID.
        /// </summary>
        void Dg_Proposal_DrawRowEvent(TzRowReadOnly row)
        {
            if (dg_Proposal.DataSource != null && dg_Proposal.DataSource.Table.Columns.Contains("state"))
            {
                var invoiceID = (Guid)row["invoiceID"].Value;
                if (ht_paymentOrder_InvoideFID.ContainsKey(invoiceID))
                {
                    var color = TzPaymentOrderHelperExt.GetOrderStateColor((int)ht_paymentOrder_InvoideFID[invoiceID]["state"]);
                    row["state"].ForeColor = row["message"].ForeColor = color;
                }
            }

            row["payMethodDateOfSigning"].Visible = !string.IsNullOrWhiteSpace((string)row["payMethodMandanteID"].Value);
        }

        private void btn_CreateProposal_Click(object sender, EventArgs e)
        {
            CreateProposal();
        }

        /// <summary>
        /// An unconfirmed run is flagged as confirmed and saved in one step. An already confirmed
        /// run is sent to ConfirmPaymentRuns, and on success the first returned ID is loaded back
        /// into the form.
        /// </summary>
        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            if (!TransactionInfo[TzTransactionFilter.Confirmed].BooleanValue)
            {
                TransactionInfo[TzTransactionFilter.Confirmed].Value = true;
                SaveTransaction();
            }
            else
            {
                if (client.ConfirmPaymentRuns(false, new[] { m_payment.Guid }, out var invocieIDs) == TzCommandError.None)
                {
                    var reloadTransactionId = invocieIDs[0];
                    TransactionForm.GetTransaction(editorType, TransactionType, reloadTransactionId);
                }
            }
        }


        private void de_Rate_Enter(object sender, EventArgs e)
        {
            currentRate = de_Rate.DecimalValue;
        }

        /// <summary>
        /// Pushes a changed rate into every proposal row. For foreign rows paid in full, the
        /// client-currency balance is recomputed from it. It does nothing while loading, for a
        /// transaction without an ID, for a confirmed run, when the rate is unchanged or when it is
        /// zero. The total is refreshed unless the call comes from Evaluate.
        /// </summary>
        private void de_Rate_Leave(object sender, EventArgs e)
        {
            if (IsDataLoading)
            {
                return;
            }
            if (TransactionInfo["transactionID"].GuidValue == Guid.Empty || (!TransactionInfo.IsNew && TransactionInfo[TzTransactionFilter.Confirmed].BooleanValue)) return;
            if (currentRate == de_Rate.DecimalValue)
            {
                return;
            }
            currentRate = de_Rate.DecimalValue;

            AllreadyStarted = true;

            if (de_Rate.DecimalValue != decimal.Zero)
            {
                foreach (DataRow row in dt_Proposal.Rows)
                {
                    row["exchangeRate"] = de_Rate.DecimalValue;

                    bool isCurrencyClient = Convert.ToInt32(row["currencyFID"]) == client.Client[TzClientFrnFilter.CurrencyFID].IntValue;

                    if (!isCurrencyClient)
                    {
                        decimal toPay = Convert.ToDecimal(row["ToPay"]);
                        decimal amountFC = Convert.ToDecimal(row["notConfirmedBalanceFC"]);
                        if (toPay == amountFC)
                        {
                            bool calcOpposite = TransactionInfo.Guid == Guid.Empty && !IsFCOnFC;
                            decimal unitFC = Convert.ToDecimal(row["currencyUnit"]);
                            decimal amountKC = TzFormat.CalcAmount(toPay, de_Rate.DecimalValue, unitFC,
                                calcOpposite && client.Client[TzClientFilter.RoundTo05Rappen].BooleanValue);
                            row["notConfirmedBalance"] = amountKC;
                        }
                    }
                }
                if (!_fromAmount)
                {
                    CheckTotalToPay();
                }
            }
        }

        private void tb_Text_TextChanged(object sender, EventArgs e)
        {
            if (IsDataLoading)
            {
                return;
            }
            CheckCanSave();
        }

        void de_Amount_Enter(object sender, EventArgs e)
        {
            str_AmountOnGotFocus = de_Amount.Text.Trim();
        }
        /// <summary>
        /// The manual-amount flag is held only for the length of Evaluate and is reset in finally,
        /// even if Evaluate throws.
        /// </summary>
        void de_Amount_Leave(object sender, EventArgs e)
        {
            _amountWasChangedManually = true;
            try
            {
                Evaluate(false);
            }
            finally
            {
                _amountWasChangedManually = false;
            }
        }
        private void chb_ExchangeRate_CheckedChanged(object sender, EventArgs e)
        {
            CheckRateEnabled();
        }
        /// <summary>
        /// A negative fee is replaced by zero after a warning, then the save state and total are
        /// refreshed.
        /// </summary>
        private void de_Fee_Leave(object sender, EventArgs e)
        {
            if (de_Fee.DecimalValue < decimal.Zero)
            {
                MessageBox.Show(TzLocalization.CreateToolTipText(111534, "Fee cannot be less then 0"), TzLocalization.CreateText(111534, "Edit fee")
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                de_Fee.DecimalValue = decimal.Zero;
            }
            CheckCanSave();
            CheckTotalToPay();
        }

        /// <summary>
        /// A weekend date can be moved forward to the next Monday if the user agrees; a Saturday
        /// moves two days. Setting the corrected date triggers this handler again, but a weekday
        /// causes no prompt.
        /// </summary>
        private void dtp_DocumentDate_ValueChanged(object sender, EventArgs e)
        {
            if (controlLocker.Locked)
            {
                return;
            }
            DateTime date = DocumentDate;
            if ((date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday) && MessageBox.Show(this, TzLocalization.CreateToolTipText(510192, "Selected day is a weekend day. Do you want to change a working day?")
                                                                                        , TzLocalization.CreateText(510192, "Value date")
                                                                                        , MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                while ((date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday))
                {
                    date = date.AddDays(1);
                }
                DocumentDate = date;
            }
        }

        /// <summary>
        /// Reloads the open invoices, since the server filter depends on ToleranceKeyDate.
        /// </summary>
        private void dp_KeyDate_ValueChanged(object sender, EventArgs e)
        {
            if (controlLocker.Locked)
            {
                return;
            }
            AllreadyStarted = true;
            GetInvoices();
        }

        /// <summary>
        /// Opens the invoice behind a double-clicked row in a sub form, as a purchase invoice for
        /// creditors and a sales invoice for debtors.
        /// </summary>
        void OnInvoiceOpened(DataRow row)
        {
            if (row != null)
            {
                var invoiceID = (Guid)row["invoiceID"];
                TzTransactionEditorType editorType;
                switch (PersonRole)
                {
                    case TzPersonRole.Creditor:
                        editorType = TzTransactionEditorType.PurchaseInvoice;
                        break;
                    case TzPersonRole.Debitor:
                        editorType = TzTransactionEditorType.SalesInvoice;
                        break;
                    default:
                        throw new Exception("TODO");
                }

                TransactionForm.SubForm.IsInvoiceOpenedFromPayment = true;
                TransactionForm.SubForm.GetTransaction(editorType, TzTransactionType.Invoice, invoiceID);
            }
        }

        private void dg_Proposal_DownClick(DataRow row)
        {
            if (!AllowEdit())
            {
                return;
            }
            RemoveProposal(row);
        }

        /// <summary>
        /// Adding a row needs both an editable run and a payment that has not been sent.
        /// </summary>
        private void dg_Invoices_UpClick(DataRow row)
        {
            if (!AllowEdit())
            {
                return;
            }
            if (!AllowProposal())
            {
                return;
            }
            AddProposal(row, decimal.Zero, true, true, true);
        }

        private void dg_Proposal_RowsCountChanged(object sender, EventArgs e)
        {
            HandleProposal();
        }
        /// <summary>
        /// Validates and rebalances a proposal row when discount, toPay or write-off is edited.
        /// Lowering toPay below the remaining amount recalculates the discount from the new toPay.
        /// Editing the discount rounds it and sets toPay to balance − discount − write-off. A
        /// write-off that would leave toPay too high caps toPay. The discount percentage is then
        /// recomputed: a discount of 20 on a balance of 1000 with no write-off gives 2.
        /// </summary>
        void dg_Proposal_BeforeRowEdited(GridEventArgs args, int rowIndex, string columnName)
        {
            if (!AllowEdit())
            {
                args.Cancel = true;
                return;
            }

            if (columnName == "discount" || columnName == "toPay" || columnName == "writeOff")
            {
                DataRow row = dg_Proposal.GetRowByIndex(rowIndex);


                if (row == null)
                {
                    return;
                }
                // prevDiscount and prevWriteOff are added to the proposal table on the first edit
                // and filled only for that row; UpdateInvoiceAfterEdit compares them with the
                // current values to keep manual changes.
                if (!row.Table.Columns.Contains("prevDiscount"))
                {
                    row.Table.Columns.Add("prevDiscount", typeof(decimal));
                    row["prevDiscount"] = row["discount"];
                }
                if (!row.Table.Columns.Contains("prevWriteOff"))
                {
                    row.Table.Columns.Add("prevWriteOff", typeof(decimal));
                    row["prevWriteOff"] = row["writeOff"];
                }
                int currencyFID = Convert.ToInt32(row["currencyFID"]);
                decimal toPay = Convert.ToDecimal(row["toPay"]);
                decimal discount = Convert.ToDecimal(row["discount"]);
                decimal writeOff = Convert.ToDecimal(row["writeOff"]);
                decimal notConfirmedBalanceFC = Convert.ToDecimal(row["notConfirmedBalanceFC"]);
                int clientCurrency = client.Client[TzClientFrnFilter.CurrencyFID].IntValue;
                bool roundTo05 = client.Client[TzClientFilter.RoundDiscountTo05Rappen].BooleanValue && currencyFID == clientCurrency;

                bool IsToPayCondition = columnName == "toPay";
                bool IsDiscountCondition = columnName == "discount";
                bool IsWriteOffCondition = columnName == "writeOff";


                // Balance 1000 with discount 20 leaves 980; an entered toPay of 500 is below that,
                // so only the discount is recomputed on the base of 500.
                if (IsToPayCondition && toPay < notConfirmedBalanceFC - discount - writeOff)
                {
                    CheckRowDiscount(row, true);
                    CheckCanSave();
                    CheckTotalToPay();
                    return;
                }

                if (IsDiscountCondition)
                {
                    row["discount"] = discount = TzFormat.CalcConvertion(discount, roundTo05);
                    row["toPay"] = toPay = notConfirmedBalanceFC == decimal.Zero
                                            ? toPay - discount - writeOff
                                            : notConfirmedBalanceFC - discount - writeOff;
                }
                else if (IsWriteOffCondition && toPay > notConfirmedBalanceFC - discount - writeOff)
                {
                    toPay = notConfirmedBalanceFC - discount - writeOff;
                }

                if (notConfirmedBalanceFC - writeOff != decimal.Zero)
                {
                    row["discountPercent"] = 100m * discount / (notConfirmedBalanceFC - writeOff);
                }
                row["toPay"] = toPay;

                CheckCanSave();
                CheckTotalToPay();
            }
        }

        /// <summary>
        /// Acts only with exactly one selected row.
        /// </summary>
        private void dg_Proposal_MouseDoubleClicked(object sender, EventArgs e)
        {
            if (dg_Proposal.SelectedRowIndexes.Count == 1)
            {
                DataRow row = dg_Proposal.GetRowByIndex(dg_Proposal.SelectedRowIndexes[0]);
                dg_Proposal_DownClick(row);
            }
        }

        private void dg_Invoices_MouseDoubleClicked(object sender, EventArgs e)
        {
            if (dg_Invoices.SelectedRowIndexes.Count == 1)
            {
                DataRow row = dg_Invoices.GetRowByIndex(dg_Invoices.SelectedRowIndexes[0]);
                // In instant mode, invoices whose isKCAccount is false cannot be added by
                // double-click.
                if (IsInstantPayment && !(bool)row["isKCAccount"])
                {
                    return;
                }
                dg_Invoices_UpClick(row);
            }
        }

        /// <summary>
        /// After the proposal is refreshed, the selected account's public settings are synchronised
        /// with a timeout. The token source is disposed once the await completes.
        /// </summary>
        private async void be_BankAccount_SelectedItemChanged(object sender, EventArgs e)
        {
            if (IsDataLoading)
            {
                return;
            }

            HandleProposal();

            if (be_BankAccount.SelectedItem != null)
            {
                var dr = be_BankAccount.SelectedItem;

                using (var cts = new CancellationTokenSource(TzTypesSettings.OnlineServiceRequestTimeout))
                {
                    await PublicSettingsHelper.Synchronize(this, dr, cts.Token);
                }
            }
        }

        /// <summary>
        /// Stores the chosen number range's ID in the transaction header.
        /// </summary>
        private void be_NumberRange_SelectedItemChanged(object sender, EventArgs e)
        {
            if (be_NumberRange.SelectedItem != null)
            {
                var range = be_NumberRange.SelectedItem.Tag as TzDataRow;
                TransactionInfo[TzTransactionFrnFilter.numRangeFID].Value = range.ID;
            }
        }

        /// <summary>
        /// New defaults can change the fee account, so they are reapplied and the open invoices
        /// reloaded.
        /// </summary>
        void FormDefaults_DefaultsChanged(TzIsDefaultDataRow row)
        {
            GetDefaults(row);
            OnHandleLeaveValueDate();
        }

        /// <summary>
        /// After an invoice is saved anywhere in the client, the saved invoice is fetched again and
        /// used to refresh the row identified by previousInvoiceFID. Without exactly one
        /// UserSettings row nothing happens.
        /// </summary>
        void Instance_OnSaveInvoice(TzQuery query)
        {
            var userSettings = query.DS.Tables["UserSettings"];
            if (userSettings == null || userSettings.Rows.Count != 1)
            {
                return;
            }
            var last = (Guid)userSettings.Rows[0]["lastInvoiceFID"];
            var previous = (Guid)userSettings.Rows[0]["previousInvoiceFID"];

            GetInvoices(last, previous);
        }

        /// <summary>
        /// Refreshes a grid row from a freshly fetched single invoice; the dt_Invoice parameter
        /// holds that one row and hides the field of the same name. Old total, balance, discount
        /// and write-off are read before the columns are overwritten. A proposal row's balance then
        /// moves by the change in the invoice total: an old total of 1000 fetched as 1200 raises a
        /// balance of 1000 to 1200. Manually changed discount or write-off values are kept, and
        /// toPay becomes balance − discount − write-off.
        /// </summary>
        void UpdateInvoiceAfterEdit(DataTable dt_Invoice, bool isProposal, DataRow row)
        {
            var grid = isProposal ? dg_Proposal : dg_Invoices;
            if (dt_Invoice == null || dt_Invoice.Rows.Count != 1 || grid == null)
            {
                return;
            }
            grid.BeginUpdate();

            decimal totalAmountFC = Convert.ToDecimal(row["totalAmountFC"]);
            decimal notConfirmedBalanceFC = Convert.ToDecimal(row["notConfirmedBalanceFC"]);

            decimal prevDiscount = Convert.ToDecimal(row["discount"]);
            bool discountChanged = row.Table.Columns.Contains("prevDiscount") && !Equals(row["prevDiscount"], row["discount"]);

            decimal prevWriteOff = Convert.ToDecimal(row["writeOff"]);
            bool writeOffChanged = row.Table.Columns.Contains("prevWriteOff") && !Equals(row["prevWriteOff"], row["writeOff"]);

            decimal prevTotal = Convert.ToDecimal(dt_Invoice.Rows[0]["totalAmountFC"]);

            foreach (DataColumn col in row.Table.Columns)
            {
                if (dt_Invoice.Columns.Contains(col.ColumnName))
                {
                    row[col.ColumnName] = dt_Invoice.Rows[0][col.ColumnName];
                }
            }

            if (isProposal)
            {
                decimal paid = totalAmountFC - prevTotal;
                row["notConfirmedBalanceFC"] = notConfirmedBalanceFC - paid;

                decimal nowBalance = Convert.ToDecimal(row["notConfirmedBalanceFC"]);
                CheckRowDiscount(row);

                decimal discount = discountChanged ? prevDiscount : Convert.ToDecimal(row["discount"]);
                decimal writeOff = writeOffChanged ? prevWriteOff : Convert.ToDecimal(row["writeOff"]);
                row["toPay"] = nowBalance - discount - writeOff;
                row["discount"] = discount;
                row["writeOff"] = writeOff;
                CheckCanSave();
            }

            grid.EndUpdate();
        }

        /// <summary>
        /// Closes the hosting form with a Cancel result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            TransactionForm.DialogResult = DialogResult.Cancel;
            TransactionForm.Close();
        }
        #endregion Events

        #region InitializeComponent
        /// <summary>
        /// Designer layout: creates the controls, places them in panel2, the flow panels and the
        /// split container, and wires the handlers for the radio buttons, grids, dates, bank
        /// account, number range and buttons. panel2's 153-pixel height and flpConfirm's 109-pixel
        /// height set here determine panel2HeightDiff.
        /// </summary>
        private void InitializeComponent()
        {
            lbl_FeeCurrencyCode = new TzLabel();
            lbl_Currency = new TzLabel();
            cmb_Currency = new TzComboBox();
            be_BankAccount = new BankAccountButtonEdit();
            de_Amount = new TzTextBox();
            lbl_InvoicesTotalAmount = new TzLabel();
            de_Rate = new TzTextBox();
            lbl_Fee = new TzLabel();
            de_Fee = new TzTextBox();
            btn_Confirm = new TzButton();
            lbl_KeyDate = new TzLabel();
            btn_CreateProposal = new TzButton();
            dp_KeyDate = new TzDateTimePicker();
            pnl_Proposal = new Panel();
            dg_Proposal = new TzPaymentRunInvoiceGrid();
            lbl_ProposalInvoices = new TzLabel();
            pnl_Invoices = new Panel();
            dg_Invoices = new TzPaymentRunInvoiceGrid();
            lbl_OpenInvoices = new TzLabel();
            splitGrids = new SplitContainer();
            line4 = new Line();
            tb_Text = new TzTextBox();
            lbl_Text = new TzLabel();
            chb_ExchangeRate = new TzCheckBox();
            lbl_CurrencyCode = new TzLabel();
            lbl_TotalAmount = new TzLabel();
            panelProposal = new ScrollableControl();
            panelButtons = new Panel3D();
            btnCancel = new TzButton();
            btn_SaveTransactionFake = new TzButton();
            flpProposal = new FlowLayoutPanel();
            panelKeyDate = new Panel();
            panelCurrency = new Panel();
            panel4 = new Panel();
            flpConfirm = new FlowLayoutPanel();
            panelProposedAmount = new Panel();
            panelRate = new Panel();
            panelFee = new Panel();
            panel5 = new Panel();
            rb_StandardPayment = new TzRadioButton();
            rb_InstantPayment = new TzRadioButton();
            panelInstantStandardPayments = new Panel();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            pnl_Proposal.SuspendLayout();
            pnl_Invoices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitGrids).BeginInit();
            splitGrids.Panel1.SuspendLayout();
            splitGrids.Panel2.SuspendLayout();
            splitGrids.SuspendLayout();
            panelButtons.SuspendLayout();
            flpProposal.SuspendLayout();
            panelKeyDate.SuspendLayout();
            panelCurrency.SuspendLayout();
            panel4.SuspendLayout();
            flpConfirm.SuspendLayout();
            panelProposedAmount.SuspendLayout();
            panelRate.SuspendLayout();
            panelFee.SuspendLayout();
            panel5.SuspendLayout();
            panelInstantStandardPayments.SuspendLayout();
            SuspendLayout();
            // 
            // be_NumberRange
            // 
            be_NumberRange.Location = new Point(105, 10);
            be_NumberRange.TabIndex = 1;
            be_NumberRange.SelectedItemChanged += be_NumberRange_SelectedItemChanged;
            // 
            // lbl_Date
            // 
            lbl_Date.AutoSize = true;
            lbl_Date.Location = new Point(269, 13);
            lbl_Date.Size = new Size(30, 13);
            lbl_Date.TabIndex = 2;
            lbl_Date.TextID = 101202;
            // 
            // lbl_DocType
            // 
            lbl_DocType.Location = new Point(424, 10);
            lbl_DocType.Size = new Size(22, 20);
            lbl_DocType.TabIndex = 4;
            lbl_DocType.TextID = 101000;
            lbl_DocType.Visible = false;
            // 
            // lbl_DocNumber
            // 
            lbl_DocNumber.AutoSize = true;
            lbl_DocNumber.Location = new Point(7, 13);
            lbl_DocNumber.Size = new Size(24, 13);
            lbl_DocNumber.TabIndex = 0;
            lbl_DocNumber.TextID = 101001;
            // 
            // lbl_Difference
            // 
            lbl_Difference.Location = new Point(467, 10);
            lbl_Difference.Size = new Size(21, 20);
            lbl_Difference.TabIndex = 6;
            lbl_Difference.TextID = 101203;
            lbl_Difference.Visible = false;
            // 
            // btn_SaveTransaction
            // 
            btn_SaveTransaction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_SaveTransaction.Location = new Point(815, 10);
            btn_SaveTransaction.Size = new Size(21, 22);
            btn_SaveTransaction.TabIndex = 9;
            btn_SaveTransaction.TextID = 101204;
            // 
            // panel1
            // 
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(panelInstantStandardPayments);
            panel2.Controls.Add(be_BankAccount);
            panel2.Controls.Add(flpProposal);
            panel2.Controls.Add(tb_Text);
            panel2.Controls.Add(lbl_InvoicesTotalAmount);
            panel2.Controls.Add(lbl_Text);
            panel2.Controls.Add(line4);
            panel2.Controls.Add(flpConfirm);
            panel2.Dock = DockStyle.Top;
            panel2.Size = new Size(850, 153);
            panel2.TabIndex = 1;
            panel2.Controls.SetChildIndex(flpConfirm, 0);
            panel2.Controls.SetChildIndex(line4, 0);
            panel2.Controls.SetChildIndex(lbl_Text, 0);
            panel2.Controls.SetChildIndex(lbl_InvoicesTotalAmount, 0);
            panel2.Controls.SetChildIndex(tb_Text, 0);
            panel2.Controls.SetChildIndex(flpProposal, 0);
            panel2.Controls.SetChildIndex(btn_SaveTransaction, 0);
            panel2.Controls.SetChildIndex(edit_Difference, 0);
            panel2.Controls.SetChildIndex(dtp_DocumentDate, 0);
            panel2.Controls.SetChildIndex(lbl_Date, 0);
            panel2.Controls.SetChildIndex(be_NumberRange, 0);
            panel2.Controls.SetChildIndex(lbl_DocNumber, 0);
            panel2.Controls.SetChildIndex(lbl_DocType, 0);
            panel2.Controls.SetChildIndex(tb_DocType, 0);
            panel2.Controls.SetChildIndex(lbl_Difference, 0);
            panel2.Controls.SetChildIndex(be_BankAccount, 0);
            panel2.Controls.SetChildIndex(panelInstantStandardPayments, 0);
            // 
            // panel3
            // 
            panel3.Controls.Add(splitGrids);
            panel3.Controls.Add(panelButtons);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 153);
            panel3.Size = new Size(850, 277);
            // 
            // panelAddons
            // 
            panelAddons.TabIndex = 1;
            // 
            // tb_DocType
            // 
            tb_DocType.Location = new Point(442, 9);
            tb_DocType.Size = new Size(19, 20);
            tb_DocType.TabIndex = 5;
            tb_DocType.Visible = false;
            // 
            // dtp_DocumentDate
            // 
            dtp_DocumentDate.Location = new Point(322, 10);
            dtp_DocumentDate.TabIndex = 3;
            dtp_DocumentDate.ValueChanged += dtp_DocumentDate_ValueChanged;
            // 
            // edit_Difference
            // 
            edit_Difference.Location = new Point(484, 10);
            edit_Difference.Size = new Size(19, 20);
            edit_Difference.TabIndex = 7;
            edit_Difference.Visible = false;
            // 
            // lbl_FeeCurrencyCode
            // 
            lbl_FeeCurrencyCode.AutoEllipsis = true;
            lbl_FeeCurrencyCode.Location = new Point(239, 4);
            lbl_FeeCurrencyCode.Name = "lbl_FeeCurrencyCode";
            lbl_FeeCurrencyCode.Size = new Size(32, 20);
            lbl_FeeCurrencyCode.TabIndex = 35;
            lbl_FeeCurrencyCode.TextAlign = ContentAlignment.MiddleRight;
            lbl_FeeCurrencyCode.TextID = 0;
            lbl_FeeCurrencyCode.TooltipText = "";
            // 
            // lbl_Currency
            // 
            lbl_Currency.AutoEllipsis = true;
            lbl_Currency.AutoSize = true;
            lbl_Currency.Location = new Point(34, 6);
            lbl_Currency.Name = "lbl_Currency";
            lbl_Currency.Size = new Size(49, 13);
            lbl_Currency.TabIndex = 21;
            lbl_Currency.Text = "Currency";
            lbl_Currency.TextAlign = ContentAlignment.MiddleRight;
            lbl_Currency.TextID = 0;
            lbl_Currency.TooltipText = "";
            // 
            // cmb_Currency
            // 
            cmb_Currency.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_Currency.FormattingEnabled = true;
            cmb_Currency.IsLocalizableItems = true;
            cmb_Currency.Location = new Point(132, 3);
            cmb_Currency.Name = "cmb_Currency";
            cmb_Currency.Size = new Size(138, 21);
            cmb_Currency.TabIndex = 22;
            // 
            // be_BankAccount
            // 
            be_BankAccount.ButtonText = "GL Accounts";
            be_BankAccount.ButtonWidth = 97;
            be_BankAccount.Caption = "GL Accounts";
            be_BankAccount.DefaultDrawingText = null;
            be_BankAccount.EditStyle = TableButtonEditStyle.StyleE;
            be_BankAccount.EditText = "";
            be_BankAccount.FixedButton = true;
            be_BankAccount.FlatStyle = FlatStyle.System;
            be_BankAccount.HintMessage = "";
            be_BankAccount.IsEnableOwnerWindow = false;
            be_BankAccount.Location = new Point(7, 73);
            be_BankAccount.MinimumSize = new Size(22, 22);
            be_BankAccount.Name = "be_BankAccount";
            be_BankAccount.ReadOnly = false;
            be_BankAccount.ShowUpDown = false;
            be_BankAccount.Size = new Size(335, 22);
            be_BankAccount.SortedColumn = "accountCode";
            be_BankAccount.TabIndex = 12;
            be_BankAccount.Value = null;
            be_BankAccount.SelectedItemChanged += be_BankAccount_SelectedItemChanged;
            // 
            // de_Amount
            // 
            de_Amount.AllowPaste = true;
            de_Amount.InputType = TzInputType.numeric;
            de_Amount.Location = new Point(132, 3);
            de_Amount.MaxLength = 4000;
            de_Amount.Name = "de_Amount";
            de_Amount.Size = new Size(104, 20);
            de_Amount.TabIndex = 31;
            de_Amount.Text = "0,00";
            de_Amount.TextAlign = HorizontalAlignment.Right;
            de_Amount.WithTooltip = true;
            // 
            // lbl_InvoicesTotalAmount
            // 
            lbl_InvoicesTotalAmount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbl_InvoicesTotalAmount.AutoEllipsis = true;
            lbl_InvoicesTotalAmount.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lbl_InvoicesTotalAmount.Location = new Point(571, 9);
            lbl_InvoicesTotalAmount.Name = "lbl_InvoicesTotalAmount";
            lbl_InvoicesTotalAmount.Size = new Size(262, 23);
            lbl_InvoicesTotalAmount.TabIndex = 8;
            lbl_InvoicesTotalAmount.Text = "CHF 10 000.00";
            lbl_InvoicesTotalAmount.TextAlign = ContentAlignment.MiddleRight;
            lbl_InvoicesTotalAmount.TextID = 0;
            lbl_InvoicesTotalAmount.TooltipText = "";
            // 
            // de_Rate
            // 
            de_Rate.AllowPaste = true;
            de_Rate.Enabled = false;
            de_Rate.InputType = TzInputType.numericPositiveOnly;
            de_Rate.Location = new Point(132, 3);
            de_Rate.MaxLength = 4000;
            de_Rate.Name = "de_Rate";
            de_Rate.Size = new Size(104, 20);
            de_Rate.TabIndex = 33;
            de_Rate.TextAlign = HorizontalAlignment.Right;
            de_Rate.WithTooltip = true;
            // 
            // lbl_Fee
            // 
            lbl_Fee.AutoEllipsis = true;
            lbl_Fee.AutoSize = true;
            lbl_Fee.Location = new Point(3, 6);
            lbl_Fee.Name = "lbl_Fee";
            lbl_Fee.Size = new Size(25, 13);
            lbl_Fee.TabIndex = 34;
            lbl_Fee.Text = "Fee";
            lbl_Fee.TextAlign = ContentAlignment.MiddleRight;
            lbl_Fee.TextID = 0;
            lbl_Fee.TooltipText = "";
            // 
            // de_Fee
            // 
            de_Fee.AllowPaste = true;
            de_Fee.InputType = TzInputType.numeric;
            de_Fee.Location = new Point(132, 3);
            de_Fee.MaxLength = 4000;
            de_Fee.Name = "de_Fee";
            de_Fee.Size = new Size(104, 20);
            de_Fee.TabIndex = 36;
            de_Fee.Text = "0,00";
            de_Fee.TextAlign = HorizontalAlignment.Right;
            de_Fee.WithTooltip = true;
            // 
            // btn_Confirm
            // 
            btn_Confirm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btn_Confirm.BackColor = SystemColors.Control;
            btn_Confirm.Location = new Point(131, 2);
            btn_Confirm.Margin = new Padding(0);
            btn_Confirm.Name = "btn_Confirm";
            btn_Confirm.Size = new Size(140, 22);
            btn_Confirm.TabIndex = 37;
            btn_Confirm.Text = "Confirm";
            btn_Confirm.TextID = 0;
            btn_Confirm.TooltipText = "";
            btn_Confirm.UseVisualStyleBackColor = false;
            btn_Confirm.Click += btn_Confirm_Click;
            // 
            // lbl_KeyDate
            // 
            lbl_KeyDate.AutoEllipsis = true;
            lbl_KeyDate.AutoSize = true;
            lbl_KeyDate.Location = new Point(34, 6);
            lbl_KeyDate.Name = "lbl_KeyDate";
            lbl_KeyDate.Size = new Size(51, 13);
            lbl_KeyDate.TabIndex = 14;
            lbl_KeyDate.Text = "Key Date";
            lbl_KeyDate.TextAlign = ContentAlignment.MiddleRight;
            lbl_KeyDate.TextID = 0;
            lbl_KeyDate.TooltipText = "";
            // 
            // btn_CreateProposal
            // 
            btn_CreateProposal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btn_CreateProposal.BackColor = SystemColors.Control;
            btn_CreateProposal.Location = new Point(131, 2);
            btn_CreateProposal.Margin = new Padding(0);
            btn_CreateProposal.Name = "btn_CreateProposal";
            btn_CreateProposal.Size = new Size(140, 22);
            btn_CreateProposal.TabIndex = 23;
            btn_CreateProposal.Text = "Create Proposal";
            btn_CreateProposal.TextID = 0;
            btn_CreateProposal.TooltipText = "";
            btn_CreateProposal.UseVisualStyleBackColor = false;
            btn_CreateProposal.Click += btn_CreateProposal_Click;
            // 
            // dp_KeyDate
            // 
            dp_KeyDate.AllowSetValueBeyondMinimumMaximumValues = false;
            dp_KeyDate.Location = new Point(132, 3);
            dp_KeyDate.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            dp_KeyDate.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            dp_KeyDate.Name = "dp_KeyDate";
            dp_KeyDate.ReadOnly = false;
            dp_KeyDate.Size = new Size(138, 20);
            dp_KeyDate.TabIndex = 15;
            dp_KeyDate.Value = new DateTime(2004, 11, 17, 0, 0, 0, 0);
            dp_KeyDate.ValueChanged += dp_KeyDate_ValueChanged;
            // 
            // pnl_Proposal
            // 
            pnl_Proposal.Controls.Add(dg_Proposal);
            pnl_Proposal.Controls.Add(lbl_ProposalInvoices);
            pnl_Proposal.Dock = DockStyle.Fill;
            pnl_Proposal.Location = new Point(0, 0);
            pnl_Proposal.Name = "pnl_Proposal";
            pnl_Proposal.Size = new Size(842, 121);
            pnl_Proposal.TabIndex = 1;
            // 
            // dg_Proposal
            // 
            dg_Proposal.AllowDelete = false;
            dg_Proposal.AllowDrop = true;
            dg_Proposal.AllowFiltering = true;
            dg_Proposal.AllowMultiSelect = true;
            dg_Proposal.BackColor = Color.White;
            dg_Proposal.BorderStyle = BorderStyle.FixedSingle;
            dg_Proposal.CanSearch = false;
            dg_Proposal.ColumnBackColor = Color.LightGray;
            dg_Proposal.ConfigActive = false;
            dg_Proposal.ConfirmDelete = false;
            dg_Proposal.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dg_Proposal.Dock = DockStyle.Fill;
            dg_Proposal.IsUpGrid = false;
            dg_Proposal.LineColor = Color.LightGray;
            dg_Proposal.Location = new Point(0, 20);
            dg_Proposal.Name = "dg_Proposal";
            dg_Proposal.ShowExportExcel = true;
            dg_Proposal.Size = new Size(842, 101);
            dg_Proposal.Sortable = true;
            dg_Proposal.TabIndex = 1;
            dg_Proposal.UnFocusedSelectedColor = Color.Gray;
            dg_Proposal.MouseDoubleClicked += dg_Proposal_MouseDoubleClicked;
            dg_Proposal.RowsCountChanged += dg_Proposal_RowsCountChanged;
            // 
            // lbl_ProposalInvoices
            // 
            lbl_ProposalInvoices.AutoEllipsis = true;
            lbl_ProposalInvoices.Dock = DockStyle.Top;
            lbl_ProposalInvoices.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lbl_ProposalInvoices.ForeColor = Color.Black;
            lbl_ProposalInvoices.Location = new Point(0, 0);
            lbl_ProposalInvoices.Name = "lbl_ProposalInvoices";
            lbl_ProposalInvoices.Size = new Size(842, 20);
            lbl_ProposalInvoices.TabIndex = 0;
            lbl_ProposalInvoices.Text = "Payment Proposals";
            lbl_ProposalInvoices.TextAlign = ContentAlignment.MiddleLeft;
            lbl_ProposalInvoices.TextID = 0;
            lbl_ProposalInvoices.TooltipText = "";
            // 
            // pnl_Invoices
            // 
            pnl_Invoices.Controls.Add(dg_Invoices);
            pnl_Invoices.Controls.Add(lbl_OpenInvoices);
            pnl_Invoices.Dock = DockStyle.Fill;
            pnl_Invoices.Location = new Point(0, 0);
            pnl_Invoices.Name = "pnl_Invoices";
            pnl_Invoices.Size = new Size(842, 116);
            pnl_Invoices.TabIndex = 2;
            // 
            // dg_Invoices
            // 
            dg_Invoices.AllowDelete = false;
            dg_Invoices.AllowDrop = true;
            dg_Invoices.AllowFiltering = true;
            dg_Invoices.AllowMultiSelect = true;
            dg_Invoices.BackColor = Color.White;
            dg_Invoices.BorderStyle = BorderStyle.FixedSingle;
            dg_Invoices.CanSearch = true;
            dg_Invoices.ColumnBackColor = Color.LightGray;
            dg_Invoices.ConfigActive = false;
            dg_Invoices.ConfirmDelete = false;
            dg_Invoices.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dg_Invoices.Dock = DockStyle.Fill;
            dg_Invoices.IsUpGrid = false;
            dg_Invoices.LineColor = Color.LightGray;
            dg_Invoices.Location = new Point(0, 20);
            dg_Invoices.Name = "dg_Invoices";
            dg_Invoices.ShowExportExcel = true;
            dg_Invoices.Size = new Size(842, 96);
            dg_Invoices.Sortable = true;
            dg_Invoices.TabIndex = 1;
            dg_Invoices.UnFocusedSelectedColor = Color.Gray;
            dg_Invoices.MouseDoubleClicked += dg_Invoices_MouseDoubleClicked;
            // 
            // lbl_OpenInvoices
            // 
            lbl_OpenInvoices.AutoEllipsis = true;
            lbl_OpenInvoices.Dock = DockStyle.Top;
            lbl_OpenInvoices.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lbl_OpenInvoices.ForeColor = Color.Black;
            lbl_OpenInvoices.Location = new Point(0, 0);
            lbl_OpenInvoices.Name = "lbl_OpenInvoices";
            lbl_OpenInvoices.Size = new Size(842, 20);
            lbl_OpenInvoices.TabIndex = 0;
            lbl_OpenInvoices.Text = "Open Invoices";
            lbl_OpenInvoices.TextAlign = ContentAlignment.MiddleLeft;
            lbl_OpenInvoices.TextID = 0;
            lbl_OpenInvoices.TooltipText = "";
            // 
            // splitGrids
            // 
            splitGrids.Dock = DockStyle.Fill;
            splitGrids.Location = new Point(4, 0);
            splitGrids.MinimumSize = new Size(50, 50);
            splitGrids.Name = "splitGrids";
            splitGrids.Orientation = Orientation.Horizontal;
            // 
            // splitGrids.Panel1
            // 
            splitGrids.Panel1.Controls.Add(pnl_Proposal);
            splitGrids.Panel1MinSize = 50;
            // 
            // splitGrids.Panel2
            // 
            splitGrids.Panel2.Controls.Add(pnl_Invoices);
            splitGrids.Panel2MinSize = 50;
            splitGrids.Size = new Size(842, 241);
            splitGrids.SplitterDistance = 121;
            splitGrids.TabIndex = 3;
            // 
            // line4
            // 
            line4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            line4.Caption = "";
            line4.LineColor = SystemColors.ControlDark;
            line4.LineOrientation = LineOrientation.Horizontal;
            line4.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line4.LineWidth = 1;
            line4.Location = new Point(4, 33);
            line4.Name = "line4";
            line4.Size = new Size(839, 10);
            line4.TextID = 0;
            // 
            // tb_Text
            // 
            tb_Text.AllowPaste = true;
            tb_Text.Location = new Point(105, 48);
            tb_Text.MaxLength = 4000;
            tb_Text.Name = "tb_Text";
            tb_Text.Size = new Size(437, 20);
            tb_Text.TabIndex = 11;
            tb_Text.WithTooltip = true;
            tb_Text.TextChanged += tb_Text_TextChanged;
            // 
            // lbl_Text
            // 
            lbl_Text.AutoEllipsis = true;
            lbl_Text.AutoSize = true;
            lbl_Text.Location = new Point(7, 53);
            lbl_Text.Name = "lbl_Text";
            lbl_Text.Size = new Size(28, 13);
            lbl_Text.TabIndex = 10;
            lbl_Text.Text = "Text";
            lbl_Text.TextAlign = ContentAlignment.MiddleLeft;
            lbl_Text.TextID = 0;
            lbl_Text.TooltipText = "";
            // 
            // chb_ExchangeRate
            // 
            chb_ExchangeRate.AutoSize = true;
            chb_ExchangeRate.CheckAlign = ContentAlignment.MiddleRight;
            chb_ExchangeRate.Checked = true;
            chb_ExchangeRate.CheckState = CheckState.Checked;
            chb_ExchangeRate.Location = new Point(3, 6);
            chb_ExchangeRate.Name = "chb_ExchangeRate";
            chb_ExchangeRate.Size = new Size(64, 17);
            chb_ExchangeRate.TabIndex = 32;
            chb_ExchangeRate.TabStop = false;
            chb_ExchangeRate.Text = "Ex.Rate";
            chb_ExchangeRate.TextAlign = ContentAlignment.MiddleRight;
            chb_ExchangeRate.TextID = 0;
            chb_ExchangeRate.CheckedChanged += chb_ExchangeRate_CheckedChanged;
            // 
            // lbl_CurrencyCode
            // 
            lbl_CurrencyCode.AutoEllipsis = true;
            lbl_CurrencyCode.Location = new Point(239, 3);
            lbl_CurrencyCode.Name = "lbl_CurrencyCode";
            lbl_CurrencyCode.Size = new Size(32, 20);
            lbl_CurrencyCode.TabIndex = 38;
            lbl_CurrencyCode.TextAlign = ContentAlignment.MiddleRight;
            lbl_CurrencyCode.TextID = 0;
            lbl_CurrencyCode.TooltipText = "";
            // 
            // lbl_TotalAmount
            // 
            lbl_TotalAmount.AutoEllipsis = true;
            lbl_TotalAmount.AutoSize = true;
            lbl_TotalAmount.Location = new Point(3, 6);
            lbl_TotalAmount.Name = "lbl_TotalAmount";
            lbl_TotalAmount.Size = new Size(110, 13);
            lbl_TotalAmount.TabIndex = 39;
            lbl_TotalAmount.Text = "Proposed pay amount";
            lbl_TotalAmount.TextAlign = ContentAlignment.MiddleRight;
            lbl_TotalAmount.TextID = 0;
            lbl_TotalAmount.TooltipText = "";
            // 
            // panelProposal
            // 
            panelProposal.Dock = DockStyle.Fill;
            panelProposal.Location = new Point(0, 0);
            panelProposal.Margin = new Padding(0);
            panelProposal.Name = "panelProposal";
            panelProposal.Size = new Size(273, 190);
            panelProposal.TabIndex = 0;
            panelProposal.TabStop = false;
            panelProposal.Text = "panelProposal";
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btn_SaveTransactionFake);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(4, 241);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(842, 36);
            panelButtons.TabIndex = 0;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(685, 6);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(140, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.TextID = 0;
            btnCancel.TooltipText = "";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            // 
            // btn_SaveTransactionFake
            // 
            btn_SaveTransactionFake.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_SaveTransactionFake.BackColor = SystemColors.Control;
            btn_SaveTransactionFake.Location = new Point(540, 6);
            btn_SaveTransactionFake.Name = "btn_SaveTransactionFake";
            btn_SaveTransactionFake.Size = new Size(140, 23);
            btn_SaveTransactionFake.TabIndex = 0;
            btn_SaveTransactionFake.Text = "Save";
            btn_SaveTransactionFake.TextID = 0;
            btn_SaveTransactionFake.TooltipText = "";
            btn_SaveTransactionFake.UseVisualStyleBackColor = false;
            // 
            // flpProposal
            // 
            flpProposal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            flpProposal.Controls.Add(panelKeyDate);
            flpProposal.Controls.Add(panelCurrency);
            flpProposal.Controls.Add(panel4);
            flpProposal.Location = new Point(558, 44);
            flpProposal.Name = "flpProposal";
            flpProposal.Size = new Size(274, 91);
            flpProposal.TabIndex = 45;
            // 
            // panelKeyDate
            // 
            panelKeyDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelKeyDate.Controls.Add(lbl_KeyDate);
            panelKeyDate.Controls.Add(dp_KeyDate);
            panelKeyDate.Location = new Point(0, 0);
            panelKeyDate.Margin = new Padding(0);
            panelKeyDate.Name = "panelKeyDate";
            panelKeyDate.Size = new Size(272, 27);
            panelKeyDate.TabIndex = 0;
            // 
            // panelCurrency
            // 
            panelCurrency.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelCurrency.Controls.Add(lbl_Currency);
            panelCurrency.Controls.Add(cmb_Currency);
            panelCurrency.Location = new Point(0, 27);
            panelCurrency.Margin = new Padding(0);
            panelCurrency.Name = "panelCurrency";
            panelCurrency.Size = new Size(272, 27);
            panelCurrency.TabIndex = 47;
            // 
            // panel4
            // 
            panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel4.Controls.Add(btn_CreateProposal);
            panel4.Location = new Point(0, 54);
            panel4.Margin = new Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new Size(272, 27);
            panel4.TabIndex = 48;
            // 
            // flpConfirm
            // 
            flpConfirm.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            flpConfirm.Controls.Add(panelProposedAmount);
            flpConfirm.Controls.Add(panelRate);
            flpConfirm.Controls.Add(panelFee);
            flpConfirm.Controls.Add(panel5);
            flpConfirm.Location = new Point(558, 44);
            flpConfirm.Name = "flpConfirm";
            flpConfirm.Size = new Size(275, 109);
            flpConfirm.TabIndex = 13;
            // 
            // panelProposedAmount
            // 
            panelProposedAmount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelProposedAmount.Controls.Add(lbl_CurrencyCode);
            panelProposedAmount.Controls.Add(lbl_TotalAmount);
            panelProposedAmount.Controls.Add(de_Amount);
            panelProposedAmount.Location = new Point(0, 0);
            panelProposedAmount.Margin = new Padding(0);
            panelProposedAmount.Name = "panelProposedAmount";
            panelProposedAmount.Size = new Size(272, 27);
            panelProposedAmount.TabIndex = 46;
            // 
            // panelRate
            // 
            panelRate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelRate.Controls.Add(chb_ExchangeRate);
            panelRate.Controls.Add(de_Rate);
            panelRate.Location = new Point(0, 27);
            panelRate.Margin = new Padding(0);
            panelRate.Name = "panelRate";
            panelRate.Size = new Size(272, 27);
            panelRate.TabIndex = 47;
            // 
            // panelFee
            // 
            panelFee.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelFee.Controls.Add(lbl_FeeCurrencyCode);
            panelFee.Controls.Add(de_Fee);
            panelFee.Controls.Add(lbl_Fee);
            panelFee.Location = new Point(0, 54);
            panelFee.Margin = new Padding(0);
            panelFee.Name = "panelFee";
            panelFee.Size = new Size(272, 27);
            panelFee.TabIndex = 48;
            // 
            // panel5
            // 
            panel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel5.Controls.Add(btn_Confirm);
            panel5.Location = new Point(0, 81);
            panel5.Margin = new Padding(0);
            panel5.Name = "panel5";
            panel5.Size = new Size(272, 27);
            panel5.TabIndex = 49;
            // 
            // rb_StandardPayment
            // 
            rb_StandardPayment.AutoSize = true;
            rb_StandardPayment.Checked = true;
            rb_StandardPayment.Location = new Point(97, 7);
            rb_StandardPayment.Name = "rb_StandardPayment";
            rb_StandardPayment.Size = new Size(68, 17);
            rb_StandardPayment.TabIndex = 47;
            rb_StandardPayment.Text = "Standard";
            rb_StandardPayment.TextID = 0;
            rb_StandardPayment.CheckedChanged += chb_InstantPayment_CheckedChanged;
            // 
            // rb_InstantPayment
            // 
            rb_InstantPayment.AutoSize = true;
            rb_InstantPayment.Location = new Point(198, 7);
            rb_InstantPayment.Name = "rb_InstantPayment";
            rb_InstantPayment.Size = new Size(100, 17);
            rb_InstantPayment.TabIndex = 49;
            rb_InstantPayment.Text = "Instant payment";
            rb_InstantPayment.TextID = 0;
            rb_InstantPayment.CheckedChanged += chb_InstantPayment_CheckedChanged;
            // 
            // panelInstantStandardPayments
            // 
            panelInstantStandardPayments.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelInstantStandardPayments.Controls.Add(rb_InstantPayment);
            panelInstantStandardPayments.Controls.Add(rb_StandardPayment);
            panelInstantStandardPayments.Location = new Point(10, 99);
            panelInstantStandardPayments.Name = "panelInstantStandardPayments";
            panelInstantStandardPayments.Size = new Size(545, 31);
            panelInstantStandardPayments.TabIndex = 50;
            // 
            // TzPaymentRunEditor
            // 
            MinimumSize = new Size(850, 430);
            Name = "TzPaymentRunEditor";
            Size = new Size(850, 430);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            pnl_Proposal.ResumeLayout(false);
            pnl_Invoices.ResumeLayout(false);
            splitGrids.Panel1.ResumeLayout(false);
            splitGrids.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitGrids).EndInit();
            splitGrids.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            flpProposal.ResumeLayout(false);
            panelKeyDate.ResumeLayout(false);
            panelKeyDate.PerformLayout();
            panelCurrency.ResumeLayout(false);
            panelCurrency.PerformLayout();
            panel4.ResumeLayout(false);
            flpConfirm.ResumeLayout(false);
            panelProposedAmount.ResumeLayout(false);
            panelProposedAmount.PerformLayout();
            panelRate.ResumeLayout(false);
            panelRate.PerformLayout();
            panelFee.ResumeLayout(false);
            panelFee.PerformLayout();
            panel5.ResumeLayout(false);
            panelInstantStandardPayments.ResumeLayout(false);
            panelInstantStandardPayments.PerformLayout();
            ResumeLayout(false);

        }
        #endregion InitializeComponent
        #endregion Editor
    }
}
