/*
 * Edits a payment that settles one party's invoices from one money account. A party change loads
 * that party's invoices from a server query into the invoices store. The currency combo narrows
 * the grid to one invoice currency, and FilteredInvoices gives each shown invoice a fresh
 * TzPaymentDetailInfo in dictPaymentInvoices, keyed by the invoice Guid kept in the grid row.
 * Account, invoice and key currency select EditorTypeCurrency, which drives the visible fields and
 * the conversions. A total pay amount starts a subset search, sometimes on a background thread,
 * that ticks matching invoices. TzEventLocker fields keep handlers from reacting to programmatic
 * updates, and AllowSaveEnabled recomputes totals to gate saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;
using PelriDor.WaitForm;

namespace PelvaTor
{
    /// <summary>
    /// Payment transaction editor. It overrides the editor hooks InitEditor, FillTransactionBegin,
    /// FillTransaction, SaveTransaction, OnSaveTransaction and DoneEditor, and reports Payment as
    /// its transaction type.
    /// </summary>
    public class TzManualPaymentEditor : TzTransactionEditor
    {
        /// <summary>
        /// Invoice grid. Its dt_Invoice table holds one row per invoice of the current currency,
        /// with a "selected" tick, the invoiceID key and display amounts. The payment figures
        /// themselves live in dictPaymentInvoices.
        /// </summary>
        private TzGridManualInvoicesReadOnly dg_Invoice;
        private AccountButtonEdit be_MoneyAccount;
        private PartyButtonEdit be_Party;
        private AccountButtonEdit be_Discount;
        private AccountButtonEdit be_WriteOff;
        private TzParamLabel lbl_Write;
        private TzParamLabel lbl_Disc;
        private TzLabel lbl_Tolerance;
        private TzLabel lbl_Currency;
        private TzParamLabel lbl_TotalPayAmount;
        private TzParamLabel lbl_PayAmount;
        private TzParamLabel lbl_TotalPayAmountFC;
        private TzLabel lbl_InvoiceRate;
        private TzParamLabel lbl_PayDiff;
        private TzLabel lbl_Text;
        public TzCheckBox chb_ShowAllInvoices;

        /// <summary>
        /// Each of these four setters writes to the party box only when PersonRole matches.
        /// Localization can therefore assign all four text IDs and only the customer or supplier
        /// pair takes effect, so PersonRole has to be set before Localization runs.
        /// </summary>
        private int locSuppliersID { set { if (PersonRole == TzPersonRole.Supplier) be_Party.ButtonTextID = value; } }
        private int locCustomersID { set { if (PersonRole == TzPersonRole.Customer) be_Party.ButtonTextID = value; } }
        private int locCustomerID { set { if (PersonRole == TzPersonRole.Customer) be_Party.CaptionID = value; } }
        private int locSupplierID { set { if (PersonRole == TzPersonRole.Supplier) be_Party.CaptionID = value; } }

        public override bool CallNewTransactionWhenVatPeriodChanged { get { return false; } }

        private TzLabel lbl_PaymentRate;

        private TzGroupBox gb_InvoiceDetails;
        private TzGroupBox gb_PaymentDetails;
        private TzButton btn_WriteOff;
        private TzButton btn_Discount;
        private Panel panel_Invoice;
        private Panel panel_Payment;
        private TzTextBox tb_PayText;
        private TzTextBox tb_InvoicePartyInfo;
        private TzTextBox tb_MoneyAccountName;
        protected TzTextBox tb_MoneyAccountBalance;
        private ComboEditBox ce_Currencies;
        private TzTextBox de_PaymentRate;
        private TzTextBox de_TotalPay;
        private TzTextBox de_PayAmount;
        private TzTextBox de_TotalPayFC;
        private TzTextBox de_InvoiceRate;
        private TzTextBox de_PayDiff;
        private TzTextBox de_WriteOff;
        private TzTextBox de_Disc;
        private NumericUpDown de_Tolerance;
        private TzParamLabel lbl_AccountCurrency_Pay;
        private TzTextBox de_AccountCurrency_Pay;
        private TzParamLabel lbl_InvoiceCurrency_Pay;

        private TzTextBox de_InvoiceCurrency_Pay;
        public TzCheckBox chb_ShowInvoicesOfFollowingFY;
        private TzLabel lbl_Fee;
        private TzTextBox de_Fee;
        private TzLabel lbl_CurrencyCode;

        /// <summary>
        /// Payment header. FillTransaction imports it from the Payment table for existing
        /// transactions, and SaveTransaction fills account, currency, role, party and fee before
        /// exporting it.
        /// </summary>
        private TzPaymentInfo PaymentInfo;
        /// <summary>
        /// Row of the chosen money account. Its currencyFID takes part in every currency decision,
        /// and MoneyAccountInfo_OnUpdate is subscribed to its OnUpdate event.
        /// </summary>
        private TzAccountDataRow MoneyAccountInfo;
        /// <summary>
        /// Selected party; an ID of -1 means none, and GetInvoices then loads nothing.
        /// </summary>
        private TzDataRow PartyRow;
        private TzPersonRole m_PersonRole;
        private bool m_PayDiffEnabled;
        /// <summary>
        /// Set near the end of InitEditor. SetCurrencies returns at once until then, because it
        /// writes label parameters and may rerun the tick logic.
        /// </summary>
        private bool m_LocStringsPrepared;

        /// <summary>
        /// True when the chosen invoice currency is the key currency; SetCurrencies uses it to pick
        /// the code shown next to the foreign total.
        /// </summary>
        private bool isInvoiceCurrencyKey;
        /// <summary>
        /// Client rounding flags read once in the constructor: toRoundKC applies to key-currency
        /// amounts derived from foreign ones, toRoundDiscount to discounts.
        /// </summary>
        private bool toRoundKC;
        private bool toRoundDiscount;
        /// <summary>
        /// True while FillTransaction runs. Programmatic selection of the default discount and
        /// write-off accounts then does not flag them as changed, and the show-all checkbox does
        /// not reload invoices.
        /// </summary>
        private bool lockerSaveDefault;

        /// <summary>
        /// Set when the user picks a discount or write-off account other than the loaded default.
        /// SaveTransaction then adds that account's column to the payment row, and
        /// OnSaveTransaction asks whether to make it the new default.
        /// </summary>
        private bool isDiscountAccountChanged;
        private bool isWriteOffAccountChanged;
        /// <summary>
        /// Outcome of the last pay-amount search, written by StartSearch or SearchMethod and read
        /// by FinishSearch.
        /// </summary>
        private TzResult result;

        /// <summary>
        /// Party ID recorded when the party box gains focus; leaving the box reloads invoices only
        /// if PartyRow.ID differs from it.
        /// </summary>
        private int selectedPartyFID = -1;
        /// <summary>
        /// Currency chosen in the combo box, copied from the selected item; the code throughout
        /// treats ID -1 as no currency.
        /// </summary>
        private TzCurrencyDataRow InvoiceCurrencyInfo = new TzCurrencyDataRow();
        /// <summary>
        /// Key currency ID and code from the UserSettings table. The ID is -1 until FillTransaction
        /// runs, and SetCurrencies picks no editor type while it is -1.
        /// </summary>
        private int keyCurrencyFID = -1;
        private string keyCurrencyCode = string.Empty;
        /// <summary>
        /// All invoices returned for the party, in every currency; the grid shows only those
        /// matching InvoiceCurrencyInfo.
        /// </summary>
        private Invoices invoices = new Invoices();
        /// <summary>
        /// Payment detail per invoice Guid, rebuilt by FilteredInvoices for the invoices of the
        /// current currency only. FindPaymentInvoice therefore throws for invoices of any other
        /// currency.
        /// </summary>
        private Dictionary<Guid, TzPaymentDetailInfo> dictPaymentInvoices = new Dictionary<Guid, TzPaymentDetailInfo>();
        /// <summary>
        /// Distinct currencies of the loaded invoices in first-seen order;
        /// OnInvoiceCurrenciesUpdate copies it into the combo box.
        /// </summary>
        private List<TzCurrencyDataRow> listInvoiceCurrency = new List<TzCurrencyDataRow>();
        /// <summary>
        /// Suppresses the invoice reload in be_Party_Leave while FillTransaction sets the party
        /// itself.
        /// </summary>
        private TzEventLocker m_LockParty = new TzEventLocker(true, null);
        /// <summary>
        /// Guards most input handlers and OnInvoiceCurrencyUpdate during bulk refills such as
        /// FillTransactionBegin, GetInvoices and FillCalcControls. Writing a control during these
        /// refills then does not write back into the payment details.
        /// </summary>
        private TzEventLocker m_LockPayControls = new TzEventLocker(true, null);
        /// <summary>
        /// Blocks SetAverageInvoicesExchangeRate while FillTransaction and FillCalcControls load
        /// rates.
        /// </summary>
        private TzEventLocker m_LockRate = new TzEventLocker(true, null);
        /// <summary>
        /// Held while the currency combo is rebuilt or filled programmatically, so each item change
        /// does not refilter the grid.
        /// </summary>
        private TzEventLocker m_LockCurrency = new TzEventLocker(true, null);
        /// <summary>
        /// Held by de_toPay_Changed while it writes the opposite pay box, and by FillCalcControls
        /// while it loads both boxes. This keeps the two boxes from recalculating each other in a
        /// loop.
        /// </summary>
        private TzEventLocker m_LockPay = new TzEventLocker(true, null);
        /// <summary>
        /// Default write-off and discount accounts for the current role, read from the IsDefault
        /// table; a user choice that differs sets the matching changed flag.
        /// </summary>
        private int defWriteOffAccountFID = -1;
        private int defDiscountAccountFID = -1;
        /// <summary>
        /// Account and party of the last new transaction saved in this editor; FillTransaction
        /// preselects them for the next new one.
        /// </summary>
        private int lastAccountFID = -1;
        private int lastPartyFID = -1;
        /// <summary>
        /// Posting text template, expanded per invoice by ParseDefaultText whenever a ticked
        /// invoice has no text.
        /// </summary>
        private string defaultPostingText = string.Empty;
        /// <summary>
        /// For generated payments, the invoices and amounts to tick after the invoices are
        /// reloaded; emptied once applied.
        /// </summary>
        private List<InvoiceData> invoiceGUIDs = new List<InvoiceData>();
        /// <summary>
        /// Snapshot of ticked invoices and their payment details, taken by GetInvoices before it
        /// clears everything and used to restore ticks after a reload.
        /// </summary>
        private Dictionary<Guid, TzPaymentDetailInfo> selectedInvoices = new Dictionary<Guid, TzPaymentDetailInfo>();
        /// <summary>
        /// Original exchange rates of invoices whose rate ProcessInvoice replaced in
        /// KCAccountFCInvoice mode, keyed by invoice Guid. ProcessInvoice restores and removes them
        /// under any other mode, and ProcessInvoices clears the table.
        /// </summary>
        private Hashtable ht_invoiceFIDExchangeRate = new Hashtable();
        /// <summary>
        /// Currency of the default fee account, or -1 when there is no fee account or it is missing
        /// from the Account table. The fee is saved only when this is not -1, and a nonzero fee
        /// needs it to match the invoice, account or key currency.
        /// </summary>
        private int defFeeCurrencyFID = -1;


        /// <summary>
        /// Keeps the invoices twice: a dictionary for lookup by Guid, and a list that preserves
        /// load order for enumeration and index access. Add throws ArgumentException when the Guid
        /// is already present. Find throws KeyNotFoundException for an unknown Guid, so callers
        /// check ContainsID first.
        /// </summary>
        private class Invoices : IEnumerable
        {
            private Dictionary<Guid, TzInvoiceDataRow> dict = new Dictionary<Guid, TzInvoiceDataRow>();

            private List<TzInvoiceDataRow> list = new List<TzInvoiceDataRow>();

            public TzInvoiceDataRow this[int index] { get { return list[index]; } }

            public void Clear()
            {
                dict.Clear();
                list.Clear();
            }

            public TzInvoiceDataRow Add(DataRow dr)
            {
                TzInvoiceDataRow info = new TzInvoiceDataRow(dr);
                dict.Add(info.Guid, info);
                list.Add(info);
                return info;
            }

            public IEnumerator GetEnumerator()
            {
                return list.GetEnumerator();
            }

            internal bool ContainsID(Guid invoiceFID)
            {
                return dict.ContainsKey(invoiceFID);
            }

            internal TzInvoiceDataRow Find(Guid invoiceFID)
            {
                return dict[invoiceFID];
            }

            public int Count { get { return list.Count; } }
        }

        /// <summary>
        /// Currency mode chosen by SetCurrencies from account, invoice and key currency. KC means
        /// all three match. FC means account and invoice share a non-key currency.
        /// KCAccountFCInvoice means the account is in key currency and the invoice is not. None
        /// covers any other mix or a still-unknown currency, and saving stays disabled under it.
        /// </summary>
        private enum EditorType
        {
            None,
            KC,
            KCAccountFCInvoice,
            FC
        }

        private EditorType _editorType = EditorType.None;
        private TzLabel lbl_PayDiffPercent;
        private EditorType _oldEditorType;

        /// <summary>
        /// A new mode reprocesses the grid invoices' exchange rates only when entering or leaving
        /// KCAccountFCInvoice, because ProcessInvoice replaces rates in that mode and restores them
        /// otherwise. Switching from FC to KC changes no rates, while KC to KCAccountFCInvoice may.
        /// Setting None skips the reprocessing but still becomes the remembered previous mode.
        /// </summary>
        private EditorType EditorTypeCurrency
        {
            get
            {
                return _editorType;
            }
            set
            {
                if (value != _editorType)
                {
                    _editorType = value;

                    if (_editorType != EditorType.None && _oldEditorType != _editorType)
                    {
                        if (_editorType == EditorType.KCAccountFCInvoice || _oldEditorType == EditorType.KCAccountFCInvoice)
                        {
                            // processing invoices because the exchange rate changed
                            bool hasChanges = false;
                            DataRow selectedRow = null;

                            // Rows are read through DataSource by index so that iRow matches the
                            // grid's SelectedRowIndexes; if the selected row changed, it is
                            // reloaded into the detail controls afterwards.
                            for (int iRow = 0; iRow < dg_Invoice.dt_Invoice.Rows.Count; iRow++)
                            {
                                DataRow row = dg_Invoice.DataSource[iRow].Row;
                                Guid invoiceID = (Guid)row["invoiceID"];
                                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                                if (this.ProcessInvoice(info))
                                {
                                    hasChanges = true;
                                    if (dg_Invoice.SelectedRowIndexes.Contains(iRow))
                                        selectedRow = row;

                                }
                            }

                            // PreparePaymentInvoices recomputes discounts and pay amounts for
                            // every row with the new rates.
                            if (hasChanges)
                                PreparePaymentInvoices();

                            if (selectedRow != null)
                                FillCalcControls(selectedRow);
                        }
                    }

                    _oldEditorType = _editorType;
                }
            }
        }

        /// <summary>
        /// Stored and passed on to the party box; FillTransaction, Localization, SaveTransaction
        /// and ShowInvoiceClick_OnClick branch on it.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return m_PersonRole; }
            set
            {
                m_PersonRole = value;
                be_Party.PersonRole = value;
            }
        }

        /// <summary>
        /// Backed by the tolerance up-down box. Once handlers are attached, setting a different
        /// value fires de_Tolerance_ValueChanged, which saves settings and reloads invoices.
        /// </summary>
        public int ToleranceDays
        {
            get
            {
                return (int)de_Tolerance.Value;
            }
            set
            {
                de_Tolerance.Value = value;
            }
        }

        public string DefaultPostingText
        {
            set
            {
                this.defaultPostingText = value;
            }
        }

        /// <summary>
        /// The document date minus the tolerance days. With document day 14 and 3 tolerance days
        /// this is day 11. An invoice whose discount period ends on day 11 or later keeps its
        /// discount in PreparePaymentInvoices, and the same date is sent as discDate in the invoice
        /// query.
        /// </summary>
        private DateTime ToleranceDocumentDate
        {
            get
            {
                return DocumentDate.AddDays(-ToleranceDays);
            }
        }

        /// <summary>
        /// Enables the difference box and both transfer buttons together. CalculateDifference turns
        /// it on whenever the difference is nonzero, and the transfer buttons turn it off.
        /// </summary>
        private bool PayDifferenceEnabled
        {
            get
            {
                return m_PayDiffEnabled;
            }
            set
            {
                m_PayDiffEnabled = value;

                de_PayDiff.Enabled = value;

                btn_Discount.Enabled = value;
                btn_WriteOff.Enabled = value;
            }
        }

        public override TzTransactionType TransactionType
        {
            get
            {
                return TzTransactionType.Payment;
            }
        }

        /// <summary>
        /// Reads the client's discount and key-currency rounding flags once; later changes to those
        /// settings are not seen by this instance.
        /// </summary>
        public TzManualPaymentEditor(TzTransactionForm form)
            : base(form)
        {
            toRoundDiscount = client.Client[TzClientFilter.RoundDiscount].BooleanValue;
            toRoundKC = client.Client[TzClientFilter.RoundKeyCurrency].BooleanValue;
        }

        /// <summary>
        /// Builds the controls, adds the hidden invoice text column, creates the data objects and
        /// sets caption IDs, and only then attaches event handlers so the setup assignments don't
        /// trigger recalculation. In design mode it stops after the controls are built.
        /// </summary>
        protected override void InitEditor()
        {
            base.InitEditor();

            InitializeComponent();

            if (DesignMode)
                return;

            // add new columns

            TzColumnReadOnly c_InvoiceText = new TzColumnReadOnly("invoiceText", "Invoice Text");
            c_InvoiceText.Visible = false;
            c_InvoiceText.CaptionID = 117912;
            dg_Invoice.Columns.Add(c_InvoiceText);

            dg_Invoice.LoadConfig(false);


            this.defWidth = this.Width;
            this.defHeight = this.Height;

            this.WithAccountsForm = true;

            // init data objects
            PaymentInfo = new TzPaymentInfo();

            this.defWidth = this.Width;
            this.defHeight = this.Height;

            MoneyAccountInfo = new TzAccountDataRow();
            // be_MoneyAccount_SelectedItemChanged imports the selected row into this object and
            // then calls InvokeUpdate on it.
            MoneyAccountInfo.OnUpdate += new EventHandler(MoneyAccountInfo_OnUpdate);

            PartyRow = new TzDataRow(TzTable.Party);

            be_NumberRange.AutoComplete = false;
            be_MoneyAccount.isMarkMoney = true;

            PelriDor.TzMenuItem mi = new TzMenuItem("Open invoice", ShowInvoiceClick_OnClick);
            mi.TextID = 109327;
            dg_Invoice.AddMenuItem(mi, TzContextMenuItemEnabled.OnlyOneRow);

            lbl_AccountCurrency_Pay.TextID = 109223;
            lbl_InvoiceCurrency_Pay.TextID = 109223;
            lbl_TotalPayAmount.TextID = 109222;
            lbl_TotalPayAmountFC.TextID = 109222;
            lbl_PayAmount.TextID = 109221;
            lbl_Disc.TextID = 109224;
            lbl_Write.TextID = 109225;
            lbl_PayDiff.TextID = 109226;

            // Must be set before the SetCurrencies call below, which returns early otherwise.
            this.m_LocStringsPrepared = true;

            SetCurrencies();

            // We need this AFTER ALL other initializations
            this.dg_Invoice.AfterRowEdited += new RowReadOnlyAfterEditedEventHandler(dg_Invoice_AfterRowEdited);
            this.dg_Invoice.MouseDoubleClicked += new EventHandler(dg_Invoice_MouseDoubleClick);
            this.dg_Invoice.SelectedIndexChanged += new EventHandler(dg_Invoice_SelectedIndexChanged);
            this.dg_Invoice.DrawRowEvent += new RowReadOnlyEventHandler(dg_Invoice_DrawRowEvent);

            this.dtp_DocumentDate.ValueChanged += new EventHandler(dtp_DocumentDate_ValueChanged);
            this.be_NumberRange.SelectedItemChanged += new EventHandler(this.be_NumberRange_SelectedItemChanged);
            this.ce_Currencies.OnSelectedIndexChanged += new EventHandler(this.ce_Currencies_OnSelectedIndexChanged);
            this.chb_ShowAllInvoices.CheckedChanged += new EventHandler(this.chb_ShowAll_CheckedChanged);
            this.be_MoneyAccount.SelectedItemChanged += new EventHandler(this.be_MoneyAccount_SelectedItemChanged);
            this.be_MoneyAccount.Enter += new EventHandler(this.be_MoneyAccount_Enter);
            this.be_MoneyAccount.Leave += new EventHandler(this.be_MoneyAccount_Leave);
            this.be_Party.Leave += new EventHandler(this.be_Party_Leave);
            this.be_Party.Enter += new EventHandler(this.be_Party_Enter);
            this.be_Party.SelectedItemChanged += new EventHandler(this.be_Party_SelectedItemChanged);
            this.de_PayAmount.TextChanged += new EventHandler(this.de_PayAmount_TextChanged);
            this.de_PayAmount.Leave += new EventHandler(this.de_PayAmount_Leave);
            this.de_Tolerance.ValueChanged += new EventHandler(this.de_Tolerance_ValueChanged);
            this.be_Discount.SelectedItemChanged += new EventHandler(this.be_Discount_SelectedIndexChanged);
            this.be_WriteOff.SelectedItemChanged += new EventHandler(this.be_WriteOff_SelectedIndexChanged);
            this.de_PayDiff.TextChanged += new EventHandler(this.de_PayDiff_TextChanged);
            this.btn_WriteOff.Click += new EventHandler(this.btn_WriteOff_Click);
            this.btn_Discount.Click += new EventHandler(this.btn_Discount_Click);
            this.tb_PayText.TextChanged += new EventHandler(this.tb_PayText_TextChanged);
            this.de_WriteOff.TextChanged += new EventHandler(this.de_WriteOff_TextChanged);
            this.de_Disc.TextChanged += new EventHandler(this.de_Disc_TextChanged);

            this.de_InvoiceCurrency_Pay.TextChanged += this.de_toPay_Changed;
            this.de_AccountCurrency_Pay.TextChanged += this.de_toPay_Changed;
            this.de_Fee.TextChanged += this.TransactionControl_TextChanged;

            // Static wait-window cancel event; DoneEditor removes this handler again.
            TzFormWaitMessage.Cancelled += new TzFormWaitEventHandler(TzFormWaitMessage_Cancelled);
        }

        /// <summary>
        /// Shows the mandatory-text options and hides the automatic-text options on the form's
        /// toolbar, but only when the form and its left bar exist.
        /// </summary>
        protected override void InitToolbar()
        {
            base.InitToolbar();

            if (TransactionForm != null && TransactionForm.BarLeft != null)
            {
                TransactionForm.TextMandatoryOptionsVisible = true;
                TransactionForm.AutoTextOptionsVisible = false;
            }
        }

        /// <summary>
        /// Creates and lays out all controls. The invoice details group starts disabled until a
        /// ticked invoice is selected. The FC total and payment rate fields start hidden until
        /// SetCurrencies decides the currency mode.
        /// </summary>
        private void InitializeComponent()
        {
			this.panel_Payment = new System.Windows.Forms.Panel();
			this.lbl_PayAmount = new PelriDor.TzParamLabel();
			this.chb_ShowInvoicesOfFollowingFY = new PelriDor.TzCheckBox();
			this.lbl_CurrencyCode = new PelriDor.TzLabel();
			this.lbl_Fee = new PelriDor.TzLabel();
			this.de_Fee = new PelriDor.TzTextBox();
			this.tb_MoneyAccountBalance = new PelriDor.TzTextBox();
			this.lbl_Currency = new PelriDor.TzLabel();
			this.ce_Currencies = new PelriDor.ComboEditBox();
			this.chb_ShowAllInvoices = new PelriDor.TzCheckBox();
			this.be_MoneyAccount = new PelvaTor.AccountButtonEdit();
			this.be_Party = new PelvaTor.PartyButtonEdit();
			this.tb_MoneyAccountName = new PelriDor.TzTextBox();
			this.tb_InvoicePartyInfo = new PelriDor.TzTextBox();
			this.de_TotalPay = new PelriDor.TzTextBox();
			this.lbl_TotalPayAmount = new PelriDor.TzParamLabel();
			this.de_PayAmount = new PelriDor.TzTextBox();
			this.de_TotalPayFC = new PelriDor.TzTextBox();
			this.de_PaymentRate = new PelriDor.TzTextBox();
			this.lbl_PaymentRate = new PelriDor.TzLabel();
			this.lbl_TotalPayAmountFC = new PelriDor.TzParamLabel();
			this.lbl_InvoiceRate = new PelriDor.TzLabel();
			this.de_InvoiceRate = new PelriDor.TzTextBox();
			this.dg_Invoice = new PelvaTor.TzGridManualInvoicesReadOnly();
			this.panel_Invoice = new System.Windows.Forms.Panel();
			this.gb_PaymentDetails = new PelriDor.TzGroupBox();
			this.de_Tolerance = new System.Windows.Forms.NumericUpDown();
			this.lbl_Tolerance = new PelriDor.TzLabel();
			this.be_Discount = new PelvaTor.AccountButtonEdit();
			this.be_WriteOff = new PelvaTor.AccountButtonEdit();
			this.gb_InvoiceDetails = new PelriDor.TzGroupBox();
			this.lbl_AccountCurrency_Pay = new PelriDor.TzParamLabel();
			this.de_AccountCurrency_Pay = new PelriDor.TzTextBox();
			this.lbl_InvoiceCurrency_Pay = new PelriDor.TzParamLabel();
			this.de_PayDiff = new PelriDor.TzTextBox();
			this.btn_WriteOff = new PelriDor.TzButton();
			this.btn_Discount = new PelriDor.TzButton();
			this.lbl_PayDiff = new PelriDor.TzParamLabel();
			this.lbl_Text = new PelriDor.TzLabel();
			this.tb_PayText = new PelriDor.TzTextBox();
			this.de_WriteOff = new PelriDor.TzTextBox();
			this.de_Disc = new PelriDor.TzTextBox();
			this.lbl_Write = new PelriDor.TzParamLabel();
			this.de_InvoiceCurrency_Pay = new PelriDor.TzTextBox();
			this.lbl_Disc = new PelriDor.TzParamLabel();
			this.lbl_PayDiffPercent = new PelriDor.TzLabel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel_Payment.SuspendLayout();
			this.panel_Invoice.SuspendLayout();
			this.gb_PaymentDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_Tolerance)).BeginInit();
			this.gb_InvoiceDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// be_NumberRange
			// 
			this.be_NumberRange.ButtonText = "";
			this.be_NumberRange.ButtonWidth = 20;
			this.be_NumberRange.Caption = "";
			this.be_NumberRange.Size = new System.Drawing.Size(113, 22);
			this.be_NumberRange.TabIndex = 3;
			// 
			// lbl_Date
			// 
			this.lbl_Date.TabIndex = 4;
			this.lbl_Date.Text = "";
			this.lbl_Date.TextID = 101202;
			// 
			// lbl_DocType
			// 
			this.lbl_DocType.Location = new System.Drawing.Point(6, 4);
			this.lbl_DocType.Size = new System.Drawing.Size(51, 20);
			this.lbl_DocType.TabIndex = 0;
			this.lbl_DocType.Text = "";
			this.lbl_DocType.TextID = 101000;
			// 
			// lbl_DocNumber
			// 
			this.lbl_DocNumber.TabIndex = 2;
			this.lbl_DocNumber.Text = "";
			this.lbl_DocNumber.TextID = 101001;
			// 
			// lbl_Difference
			// 
			this.lbl_Difference.TabIndex = 6;
			this.lbl_Difference.Text = "";
			this.lbl_Difference.TextID = 101203;
			// 
			// btn_SaveTransaction
			// 
			this.btn_SaveTransaction.Size = new System.Drawing.Size(150, 22);
			this.btn_SaveTransaction.TabIndex = 8;
			this.btn_SaveTransaction.Text = "";
			this.btn_SaveTransaction.TextID = 101204;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dg_Invoice);
			this.panel1.Controls.Add(this.panel_Invoice);
			this.panel1.Controls.Add(this.panel_Payment);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Size = new System.Drawing.Size(824, 296);
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.TabIndex = 0;
			// 
			// tb_DocType
			// 
			this.tb_DocType.TabIndex = 1;
			// 
			// dtp_DocumentDate
			// 
			this.dtp_DocumentDate.TabIndex = 5;
			// 
			// edit_Difference
			// 
			this.edit_Difference.TabIndex = 7;
			// 
			// panel_Payment
			// 
			this.panel_Payment.Controls.Add(this.lbl_PayAmount);
			this.panel_Payment.Controls.Add(this.chb_ShowInvoicesOfFollowingFY);
			this.panel_Payment.Controls.Add(this.lbl_CurrencyCode);
			this.panel_Payment.Controls.Add(this.lbl_Fee);
			this.panel_Payment.Controls.Add(this.de_Fee);
			this.panel_Payment.Controls.Add(this.tb_MoneyAccountBalance);
			this.panel_Payment.Controls.Add(this.lbl_Currency);
			this.panel_Payment.Controls.Add(this.ce_Currencies);
			this.panel_Payment.Controls.Add(this.chb_ShowAllInvoices);
			this.panel_Payment.Controls.Add(this.be_MoneyAccount);
			this.panel_Payment.Controls.Add(this.be_Party);
			this.panel_Payment.Controls.Add(this.tb_MoneyAccountName);
			this.panel_Payment.Controls.Add(this.tb_InvoicePartyInfo);
			this.panel_Payment.Controls.Add(this.de_TotalPay);
			this.panel_Payment.Controls.Add(this.lbl_TotalPayAmount);
			this.panel_Payment.Controls.Add(this.de_PayAmount);
			this.panel_Payment.Controls.Add(this.de_TotalPayFC);
			this.panel_Payment.Controls.Add(this.de_PaymentRate);
			this.panel_Payment.Controls.Add(this.lbl_PaymentRate);
			this.panel_Payment.Controls.Add(this.lbl_TotalPayAmountFC);
			this.panel_Payment.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Payment.Location = new System.Drawing.Point(4, 0);
			this.panel_Payment.Name = "panel_Payment";
			this.panel_Payment.Size = new System.Drawing.Size(816, 100);
			this.panel_Payment.TabIndex = 0;
			// 
			// lbl_PayAmount
			// 
			this.lbl_PayAmount.AutoEllipsis = true;
			this.lbl_PayAmount.Location = new System.Drawing.Point(575, 4);
			this.lbl_PayAmount.Name = "lbl_PayAmount";
			this.lbl_PayAmount.Param = null;
			this.lbl_PayAmount.Size = new System.Drawing.Size(122, 20);
			this.lbl_PayAmount.TabIndex = 8;
			this.lbl_PayAmount.Text = "Pay Amount";
			this.lbl_PayAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayAmount.TextID = 0;
			this.lbl_PayAmount.TooltipText = "";
			// 
			// chb_ShowInvoicesOfFollowingFY
			// 
			this.chb_ShowInvoicesOfFollowingFY.Checked = true;
			this.chb_ShowInvoicesOfFollowingFY.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_ShowInvoicesOfFollowingFY.Location = new System.Drawing.Point(272, 76);
			this.chb_ShowInvoicesOfFollowingFY.Name = "chb_ShowInvoicesOfFollowingFY";
			this.chb_ShowInvoicesOfFollowingFY.Size = new System.Drawing.Size(240, 20);
			this.chb_ShowInvoicesOfFollowingFY.TabIndex = 19;
			this.chb_ShowInvoicesOfFollowingFY.TabStop = false;
			this.chb_ShowInvoicesOfFollowingFY.Text = "Show invoices of following F.Y.";
			this.chb_ShowInvoicesOfFollowingFY.TextID = 0;
			this.chb_ShowInvoicesOfFollowingFY.CheckedChanged += new System.EventHandler(this.chb_ShowInvoicesOfFollowingFY_CheckedChanged);
			// 
			// lbl_CurrencyCode
			// 
			this.lbl_CurrencyCode.AutoEllipsis = true;
			this.lbl_CurrencyCode.Location = new System.Drawing.Point(516, 52);
			this.lbl_CurrencyCode.Name = "lbl_CurrencyCode";
			this.lbl_CurrencyCode.Size = new System.Drawing.Size(37, 20);
			this.lbl_CurrencyCode.TabIndex = 18;
			this.lbl_CurrencyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_CurrencyCode.TextID = 0;
			this.lbl_CurrencyCode.TooltipText = "";
			// 
			// lbl_Fee
			// 
			this.lbl_Fee.AutoEllipsis = true;
			this.lbl_Fee.Location = new System.Drawing.Point(388, 52);
			this.lbl_Fee.Name = "lbl_Fee";
			this.lbl_Fee.Size = new System.Drawing.Size(50, 20);
			this.lbl_Fee.TabIndex = 16;
			this.lbl_Fee.Text = "Fee";
			this.lbl_Fee.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lbl_Fee.TextID = 0;
			this.lbl_Fee.TooltipText = "";
			// 
			// de_Fee
			// 
			this.de_Fee.AllowPaste = true;
			this.de_Fee.InputType = PelriDor.TzInputType.Money;
			this.de_Fee.Location = new System.Drawing.Point(442, 52);
			this.de_Fee.MaxLength = 4000;
			this.de_Fee.Name = "de_Fee";
			this.de_Fee.Size = new System.Drawing.Size(70, 20);
			this.de_Fee.TabIndex = 17;
			this.de_Fee.Text = "0,00";
			this.de_Fee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_Fee.WithTooltip = true;
			// 
			// tb_MoneyAccountBalance
			// 
			this.tb_MoneyAccountBalance.AllowPaste = true;
			this.tb_MoneyAccountBalance.Location = new System.Drawing.Point(172, 28);
			this.tb_MoneyAccountBalance.MaxLength = 2;
			this.tb_MoneyAccountBalance.Name = "tb_MoneyAccountBalance";
			this.tb_MoneyAccountBalance.ReadOnly = true;
			this.tb_MoneyAccountBalance.Size = new System.Drawing.Size(76, 20);
			this.tb_MoneyAccountBalance.TabIndex = 2;
			this.tb_MoneyAccountBalance.TabStop = false;
			this.tb_MoneyAccountBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tb_MoneyAccountBalance.WithTooltip = true;
			// 
			// lbl_Currency
			// 
			this.lbl_Currency.AutoEllipsis = true;
			this.lbl_Currency.Location = new System.Drawing.Point(104, 52);
			this.lbl_Currency.Name = "lbl_Currency";
			this.lbl_Currency.Size = new System.Drawing.Size(64, 20);
			this.lbl_Currency.TabIndex = 5;
			this.lbl_Currency.Text = "Currency";
			this.lbl_Currency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Currency.TextID = 0;
			this.lbl_Currency.TooltipText = "";
			// 
			// ce_Currencies
			// 
			this.ce_Currencies.Location = new System.Drawing.Point(172, 52);
			this.ce_Currencies.Name = "ce_Currencies";
			this.ce_Currencies.ReadOnly = false;
			this.ce_Currencies.SelectedIndex = -1;
			this.ce_Currencies.SelectedItem = null;
			this.ce_Currencies.Size = new System.Drawing.Size(76, 21);
			this.ce_Currencies.TabIndex = 6;
			this.ce_Currencies.TabStop = false;
			// 
			// chb_ShowAllInvoices
			// 
			this.chb_ShowAllInvoices.Location = new System.Drawing.Point(272, 52);
			this.chb_ShowAllInvoices.Name = "chb_ShowAllInvoices";
			this.chb_ShowAllInvoices.Size = new System.Drawing.Size(114, 20);
			this.chb_ShowAllInvoices.TabIndex = 7;
			this.chb_ShowAllInvoices.TabStop = false;
			this.chb_ShowAllInvoices.Text = "Show All Invoices";
			this.chb_ShowAllInvoices.TextID = 0;
			// 
			// be_MoneyAccount
			// 
			this.be_MoneyAccount.ButtonText = "Acc.";
			this.be_MoneyAccount.ButtonWidth = 100;
			this.be_MoneyAccount.ButtonWidthPercent = 40;
			this.be_MoneyAccount.Caption = "Money Accounts";
			this.be_MoneyAccount.DefaultDrawingText = null;
			this.be_MoneyAccount.EditStyle = PelriDor.TableButtonEditStyle.Standard;
			this.be_MoneyAccount.EditText = "";
			this.be_MoneyAccount.FixedButton = false;
			this.be_MoneyAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_MoneyAccount.IsEnableOwnerWindow = false;
			this.be_MoneyAccount.Location = new System.Drawing.Point(-1, 3);
			this.be_MoneyAccount.MinimumSize = new System.Drawing.Size(22, 22);
			this.be_MoneyAccount.Name = "be_MoneyAccount";
			this.be_MoneyAccount.ReadOnly = false;
			this.be_MoneyAccount.ShowUpDown = true;
			this.be_MoneyAccount.Size = new System.Drawing.Size(250, 23);
			this.be_MoneyAccount.SortedColumn = "code";
			this.be_MoneyAccount.TabIndex = 0;
			this.be_MoneyAccount.Value = null;
			// 
			// be_Party
			// 
			this.be_Party.ButtonText = "Parties";
			this.be_Party.ButtonWidth = 96;
			this.be_Party.ButtonWidthPercent = 40;
			this.be_Party.Caption = "";
			this.be_Party.DefaultDrawingText = null;
			this.be_Party.EditStyle = PelriDor.TableButtonEditStyle.Standard;
			this.be_Party.EditText = "";
			this.be_Party.FixedButton = false;
			this.be_Party.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Party.IsEnableOwnerWindow = false;
			this.be_Party.Location = new System.Drawing.Point(271, 3);
			this.be_Party.MinimumSize = new System.Drawing.Size(22, 22);
			this.be_Party.Name = "be_Party";
			this.be_Party.PersonRole = TzPersonRole.All;
			this.be_Party.ReadOnly = false;
			this.be_Party.ShowUpDown = true;
			this.be_Party.Size = new System.Drawing.Size(242, 22);
			this.be_Party.SortedColumn = "partyNum";
			this.be_Party.TabIndex = 3;
			this.be_Party.Value = null;
			// 
			// tb_MoneyAccountName
			// 
			this.tb_MoneyAccountName.AllowPaste = true;
			this.tb_MoneyAccountName.Location = new System.Drawing.Point(0, 28);
			this.tb_MoneyAccountName.MaxLength = 4000;
			this.tb_MoneyAccountName.Name = "tb_MoneyAccountName";
			this.tb_MoneyAccountName.ReadOnly = true;
			this.tb_MoneyAccountName.Size = new System.Drawing.Size(170, 20);
			this.tb_MoneyAccountName.TabIndex = 1;
			this.tb_MoneyAccountName.TabStop = false;
			this.tb_MoneyAccountName.WithTooltip = true;
			// 
			// tb_InvoicePartyInfo
			// 
			this.tb_InvoicePartyInfo.AllowPaste = true;
			this.tb_InvoicePartyInfo.Location = new System.Drawing.Point(272, 28);
			this.tb_InvoicePartyInfo.MaxLength = 4000;
			this.tb_InvoicePartyInfo.Name = "tb_InvoicePartyInfo";
			this.tb_InvoicePartyInfo.ReadOnly = true;
			this.tb_InvoicePartyInfo.Size = new System.Drawing.Size(240, 20);
			this.tb_InvoicePartyInfo.TabIndex = 4;
			this.tb_InvoicePartyInfo.TabStop = false;
			this.tb_InvoicePartyInfo.WithTooltip = true;
			// 
			// de_TotalPay
			// 
			this.de_TotalPay.AllowPaste = true;
			this.de_TotalPay.InputType = PelriDor.TzInputType.Money;
			this.de_TotalPay.Location = new System.Drawing.Point(703, 28);
			this.de_TotalPay.MaxLength = 4000;
			this.de_TotalPay.Name = "de_TotalPay";
			this.de_TotalPay.ReadOnly = true;
			this.de_TotalPay.Size = new System.Drawing.Size(112, 20);
			this.de_TotalPay.TabIndex = 11;
			this.de_TotalPay.TabStop = false;
			this.de_TotalPay.Text = "0,00";
			this.de_TotalPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_TotalPay.WithTooltip = true;
			// 
			// lbl_TotalPayAmount
			// 
			this.lbl_TotalPayAmount.AutoEllipsis = true;
			this.lbl_TotalPayAmount.Location = new System.Drawing.Point(575, 28);
			this.lbl_TotalPayAmount.Name = "lbl_TotalPayAmount";
			this.lbl_TotalPayAmount.Param = null;
			this.lbl_TotalPayAmount.Size = new System.Drawing.Size(122, 20);
			this.lbl_TotalPayAmount.TabIndex = 10;
			this.lbl_TotalPayAmount.Text = "Total Pay Amount";
			this.lbl_TotalPayAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_TotalPayAmount.TextID = 0;
			this.lbl_TotalPayAmount.TooltipText = "";
			// 
			// de_PayAmount
			// 
			this.de_PayAmount.AllowPaste = true;
			this.de_PayAmount.InputType = PelriDor.TzInputType.Money;
			this.de_PayAmount.Location = new System.Drawing.Point(703, 4);
			this.de_PayAmount.MaxLength = 4000;
			this.de_PayAmount.Name = "de_PayAmount";
			this.de_PayAmount.Size = new System.Drawing.Size(112, 20);
			this.de_PayAmount.TabIndex = 9;
			this.de_PayAmount.Text = "0,00";
			this.de_PayAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_PayAmount.WithTooltip = true;
			// 
			// de_TotalPayFC
			// 
			this.de_TotalPayFC.AllowPaste = true;
			this.de_TotalPayFC.InputType = PelriDor.TzInputType.Money;
			this.de_TotalPayFC.Location = new System.Drawing.Point(703, 52);
			this.de_TotalPayFC.MaxLength = 4000;
			this.de_TotalPayFC.Name = "de_TotalPayFC";
			this.de_TotalPayFC.ReadOnly = true;
			this.de_TotalPayFC.Size = new System.Drawing.Size(112, 20);
			this.de_TotalPayFC.TabIndex = 13;
			this.de_TotalPayFC.TabStop = false;
			this.de_TotalPayFC.Text = "0,00";
			this.de_TotalPayFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_TotalPayFC.Visible = false;
			this.de_TotalPayFC.WithTooltip = true;
			// 
			// de_PaymentRate
			// 
			this.de_PaymentRate.AllowPaste = true;
			this.de_PaymentRate.Enabled = false;
			this.de_PaymentRate.InputType = PelriDor.TzInputType.Rate;
			this.de_PaymentRate.Location = new System.Drawing.Point(703, 76);
			this.de_PaymentRate.MaxLength = 4000;
			this.de_PaymentRate.Name = "de_PaymentRate";
			this.de_PaymentRate.ReadOnly = true;
			this.de_PaymentRate.Size = new System.Drawing.Size(112, 20);
			this.de_PaymentRate.TabIndex = 15;
			this.de_PaymentRate.TabStop = false;
			this.de_PaymentRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_PaymentRate.Visible = false;
			this.de_PaymentRate.WithTooltip = true;
			// 
			// lbl_PaymentRate
			// 
			this.lbl_PaymentRate.AutoEllipsis = true;
			this.lbl_PaymentRate.Location = new System.Drawing.Point(575, 76);
			this.lbl_PaymentRate.Name = "lbl_PaymentRate";
			this.lbl_PaymentRate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lbl_PaymentRate.Size = new System.Drawing.Size(122, 20);
			this.lbl_PaymentRate.TabIndex = 14;
			this.lbl_PaymentRate.Text = "Exchange Rate";
			this.lbl_PaymentRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_PaymentRate.TextID = 0;
			this.lbl_PaymentRate.TooltipText = "";
			this.lbl_PaymentRate.Visible = false;
			// 
			// lbl_TotalPayAmountFC
			// 
			this.lbl_TotalPayAmountFC.AutoEllipsis = true;
			this.lbl_TotalPayAmountFC.Location = new System.Drawing.Point(575, 52);
			this.lbl_TotalPayAmountFC.Name = "lbl_TotalPayAmountFC";
			this.lbl_TotalPayAmountFC.Param = null;
			this.lbl_TotalPayAmountFC.Size = new System.Drawing.Size(122, 20);
			this.lbl_TotalPayAmountFC.TabIndex = 12;
			this.lbl_TotalPayAmountFC.Text = "Total Pay Amount FC";
			this.lbl_TotalPayAmountFC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_TotalPayAmountFC.TextID = 0;
			this.lbl_TotalPayAmountFC.TooltipText = "";
			this.lbl_TotalPayAmountFC.Visible = false;
			// 
			// lbl_InvoiceRate
			// 
			this.lbl_InvoiceRate.AutoEllipsis = true;
			this.lbl_InvoiceRate.Location = new System.Drawing.Point(14, 16);
			this.lbl_InvoiceRate.Name = "lbl_InvoiceRate";
			this.lbl_InvoiceRate.Size = new System.Drawing.Size(80, 20);
			this.lbl_InvoiceRate.TabIndex = 0;
			this.lbl_InvoiceRate.Text = "Rate";
			this.lbl_InvoiceRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_InvoiceRate.TextID = 0;
			this.lbl_InvoiceRate.TooltipText = "";
			// 
			// de_InvoiceRate
			// 
			this.de_InvoiceRate.AllowPaste = true;
			this.de_InvoiceRate.InputType = PelriDor.TzInputType.Rate;
			this.de_InvoiceRate.Location = new System.Drawing.Point(102, 16);
			this.de_InvoiceRate.MaxLength = 4000;
			this.de_InvoiceRate.Name = "de_InvoiceRate";
			this.de_InvoiceRate.ReadOnly = true;
			this.de_InvoiceRate.Size = new System.Drawing.Size(72, 20);
			this.de_InvoiceRate.TabIndex = 1;
			this.de_InvoiceRate.TabStop = false;
			this.de_InvoiceRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_InvoiceRate.WithTooltip = true;
			// 
			// dg_Invoice
			// 
			this.dg_Invoice.AllowDelete = false;
			this.dg_Invoice.AllowDrop = true;
			this.dg_Invoice.AllowFiltering = true;
			this.dg_Invoice.AllowMultiSelect = true;
			this.dg_Invoice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dg_Invoice.BackColor = System.Drawing.Color.White;
			this.dg_Invoice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dg_Invoice.CanSearch = false;
			this.dg_Invoice.ColumnBackColor = System.Drawing.Color.LightGray;
			this.dg_Invoice.ConfigActive = false;
			this.dg_Invoice.ConfirmDelete = true;
			this.dg_Invoice.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.dg_Invoice.LineColor = System.Drawing.Color.LightGray;
			this.dg_Invoice.Location = new System.Drawing.Point(4, 100);
			this.dg_Invoice.Name = "dg_Invoice";
			this.dg_Invoice.ShowExportExcel = true;
			this.dg_Invoice.Size = new System.Drawing.Size(816, 92);
			this.dg_Invoice.Sortable = true;
			this.dg_Invoice.TabIndex = 1;
			this.dg_Invoice.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			// 
			// panel_Invoice
			// 
			this.panel_Invoice.Controls.Add(this.gb_PaymentDetails);
			this.panel_Invoice.Controls.Add(this.gb_InvoiceDetails);
			this.panel_Invoice.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel_Invoice.Location = new System.Drawing.Point(4, 192);
			this.panel_Invoice.Name = "panel_Invoice";
			this.panel_Invoice.Size = new System.Drawing.Size(816, 104);
			this.panel_Invoice.TabIndex = 2;
			// 
			// gb_PaymentDetails
			// 
			this.gb_PaymentDetails.Controls.Add(this.de_Tolerance);
			this.gb_PaymentDetails.Controls.Add(this.lbl_Tolerance);
			this.gb_PaymentDetails.Controls.Add(this.be_Discount);
			this.gb_PaymentDetails.Controls.Add(this.be_WriteOff);
			this.gb_PaymentDetails.Location = new System.Drawing.Point(528, 4);
			this.gb_PaymentDetails.Name = "gb_PaymentDetails";
			this.gb_PaymentDetails.Size = new System.Drawing.Size(288, 92);
			this.gb_PaymentDetails.TabIndex = 1;
			this.gb_PaymentDetails.TabStop = false;
			this.gb_PaymentDetails.Text = "Payment Details";
			this.gb_PaymentDetails.TextID = 0;
			// 
			// de_Tolerance
			// 
			this.de_Tolerance.Location = new System.Drawing.Point(208, 16);
			this.de_Tolerance.Name = "de_Tolerance";
			this.de_Tolerance.Size = new System.Drawing.Size(72, 20);
			this.de_Tolerance.TabIndex = 1;
			// 
			// lbl_Tolerance
			// 
			this.lbl_Tolerance.AutoEllipsis = true;
			this.lbl_Tolerance.Location = new System.Drawing.Point(16, 16);
			this.lbl_Tolerance.Name = "lbl_Tolerance";
			this.lbl_Tolerance.Size = new System.Drawing.Size(168, 20);
			this.lbl_Tolerance.TabIndex = 0;
			this.lbl_Tolerance.Text = "Tolerance Days";
			this.lbl_Tolerance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Tolerance.TextID = 0;
			this.lbl_Tolerance.TooltipText = "";
			// 
			// be_Discount
			// 
			this.be_Discount.ButtonText = "Discount Acc.";
			this.be_Discount.ButtonWidth = 134;
			this.be_Discount.ButtonWidthPercent = 51;
			this.be_Discount.Caption = "Discount Accouns";
			this.be_Discount.DefaultDrawingText = null;
			this.be_Discount.EditStyle = PelriDor.TableButtonEditStyle.Standard;
			this.be_Discount.EditText = "";
			this.be_Discount.FixedButton = false;
			this.be_Discount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Discount.IsEnableOwnerWindow = false;
			this.be_Discount.Location = new System.Drawing.Point(16, 39);
			this.be_Discount.MinimumSize = new System.Drawing.Size(22, 22);
			this.be_Discount.Name = "be_Discount";
			this.be_Discount.ReadOnly = false;
			this.be_Discount.ShowUpDown = true;
			this.be_Discount.Size = new System.Drawing.Size(264, 22);
			this.be_Discount.SortedColumn = "code";
			this.be_Discount.TabIndex = 2;
			this.be_Discount.TabStop = false;
			this.be_Discount.Value = null;
			// 
			// be_WriteOff
			// 
			this.be_WriteOff.ButtonText = "WriteOff Acc.";
			this.be_WriteOff.ButtonWidth = 134;
			this.be_WriteOff.ButtonWidthPercent = 51;
			this.be_WriteOff.Caption = "WriteOff Accounts";
			this.be_WriteOff.DefaultDrawingText = null;
			this.be_WriteOff.EditStyle = PelriDor.TableButtonEditStyle.Standard;
			this.be_WriteOff.EditText = "";
			this.be_WriteOff.FixedButton = false;
			this.be_WriteOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_WriteOff.IsEnableOwnerWindow = false;
			this.be_WriteOff.Location = new System.Drawing.Point(16, 63);
			this.be_WriteOff.MinimumSize = new System.Drawing.Size(22, 22);
			this.be_WriteOff.Name = "be_WriteOff";
			this.be_WriteOff.ReadOnly = false;
			this.be_WriteOff.ShowUpDown = true;
			this.be_WriteOff.Size = new System.Drawing.Size(264, 22);
			this.be_WriteOff.SortedColumn = "code";
			this.be_WriteOff.TabIndex = 3;
			this.be_WriteOff.TabStop = false;
			this.be_WriteOff.Value = null;
			// 
			// gb_InvoiceDetails
			// 
			this.gb_InvoiceDetails.Controls.Add(this.lbl_AccountCurrency_Pay);
			this.gb_InvoiceDetails.Controls.Add(this.de_AccountCurrency_Pay);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_InvoiceCurrency_Pay);
			this.gb_InvoiceDetails.Controls.Add(this.de_PayDiff);
			this.gb_InvoiceDetails.Controls.Add(this.btn_WriteOff);
			this.gb_InvoiceDetails.Controls.Add(this.btn_Discount);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_PayDiff);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Text);
			this.gb_InvoiceDetails.Controls.Add(this.tb_PayText);
			this.gb_InvoiceDetails.Controls.Add(this.de_WriteOff);
			this.gb_InvoiceDetails.Controls.Add(this.de_Disc);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Write);
			this.gb_InvoiceDetails.Controls.Add(this.de_InvoiceCurrency_Pay);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Disc);
			this.gb_InvoiceDetails.Controls.Add(this.de_InvoiceRate);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_InvoiceRate);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_PayDiffPercent);
			this.gb_InvoiceDetails.Enabled = false;
			this.gb_InvoiceDetails.Location = new System.Drawing.Point(8, 4);
			this.gb_InvoiceDetails.Name = "gb_InvoiceDetails";
			this.gb_InvoiceDetails.Size = new System.Drawing.Size(512, 92);
			this.gb_InvoiceDetails.TabIndex = 0;
			this.gb_InvoiceDetails.TabStop = false;
			this.gb_InvoiceDetails.Text = "Invoice Details";
			this.gb_InvoiceDetails.TextID = 0;
			// 
			// lbl_AccountCurrency_Pay
			// 
			this.lbl_AccountCurrency_Pay.AutoEllipsis = true;
			this.lbl_AccountCurrency_Pay.Location = new System.Drawing.Point(6, 64);
			this.lbl_AccountCurrency_Pay.Name = "lbl_AccountCurrency_Pay";
			this.lbl_AccountCurrency_Pay.Param = null;
			this.lbl_AccountCurrency_Pay.Size = new System.Drawing.Size(88, 20);
			this.lbl_AccountCurrency_Pay.TabIndex = 6;
			this.lbl_AccountCurrency_Pay.Text = "Pay Amount";
			this.lbl_AccountCurrency_Pay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_AccountCurrency_Pay.TextID = 0;
			this.lbl_AccountCurrency_Pay.TooltipText = "";
			// 
			// de_AccountCurrency_Pay
			// 
			this.de_AccountCurrency_Pay.AllowPaste = true;
			this.de_AccountCurrency_Pay.InputType = PelriDor.TzInputType.Money;
			this.de_AccountCurrency_Pay.Location = new System.Drawing.Point(102, 64);
			this.de_AccountCurrency_Pay.MaxLength = 4000;
			this.de_AccountCurrency_Pay.Name = "de_AccountCurrency_Pay";
			this.de_AccountCurrency_Pay.Size = new System.Drawing.Size(72, 20);
			this.de_AccountCurrency_Pay.TabIndex = 7;
			this.de_AccountCurrency_Pay.Text = "0,00";
			this.de_AccountCurrency_Pay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_AccountCurrency_Pay.WithTooltip = true;
			// 
			// lbl_InvoiceCurrency_Pay
			// 
			this.lbl_InvoiceCurrency_Pay.AutoEllipsis = true;
			this.lbl_InvoiceCurrency_Pay.Location = new System.Drawing.Point(6, 40);
			this.lbl_InvoiceCurrency_Pay.Name = "lbl_InvoiceCurrency_Pay";
			this.lbl_InvoiceCurrency_Pay.Param = null;
			this.lbl_InvoiceCurrency_Pay.Size = new System.Drawing.Size(88, 20);
			this.lbl_InvoiceCurrency_Pay.TabIndex = 4;
			this.lbl_InvoiceCurrency_Pay.Text = "Pay Amount";
			this.lbl_InvoiceCurrency_Pay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_InvoiceCurrency_Pay.TextID = 0;
			this.lbl_InvoiceCurrency_Pay.TooltipText = "";
			// 
			// de_PayDiff
			// 
			this.de_PayDiff.AllowPaste = true;
			this.de_PayDiff.Enabled = false;
			this.de_PayDiff.InputType = PelriDor.TzInputType.Money;
			this.de_PayDiff.Location = new System.Drawing.Point(229, 64);
			this.de_PayDiff.MaxLength = 4000;
			this.de_PayDiff.Name = "de_PayDiff";
			this.de_PayDiff.ReadOnly = true;
			this.de_PayDiff.Size = new System.Drawing.Size(72, 20);
			this.de_PayDiff.TabIndex = 9;
			this.de_PayDiff.TabStop = false;
			this.de_PayDiff.Text = "0,00";
			this.de_PayDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_PayDiff.WithTooltip = true;
			// 
			// btn_WriteOff
			// 
			this.btn_WriteOff.BackColor = System.Drawing.SystemColors.Control;
			this.btn_WriteOff.Enabled = false;
			this.btn_WriteOff.Location = new System.Drawing.Point(302, 63);
			this.btn_WriteOff.Name = "btn_WriteOff";
			this.btn_WriteOff.Size = new System.Drawing.Size(36, 22);
			this.btn_WriteOff.TabIndex = 12;
			this.btn_WriteOff.TabStop = false;
			this.btn_WriteOff.Text = ">>>";
			this.btn_WriteOff.TextID = 0;
			this.btn_WriteOff.TooltipText = "";
			this.btn_WriteOff.UseVisualStyleBackColor = false;
			// 
			// btn_Discount
			// 
			this.btn_Discount.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Discount.Enabled = false;
			this.btn_Discount.Location = new System.Drawing.Point(302, 39);
			this.btn_Discount.Name = "btn_Discount";
			this.btn_Discount.Size = new System.Drawing.Size(36, 22);
			this.btn_Discount.TabIndex = 10;
			this.btn_Discount.TabStop = false;
			this.btn_Discount.Text = ">>>";
			this.btn_Discount.TextID = 0;
			this.btn_Discount.TooltipText = "";
			this.btn_Discount.UseVisualStyleBackColor = false;
			// 
			// lbl_PayDiff
			// 
			this.lbl_PayDiff.AutoEllipsis = true;
			this.lbl_PayDiff.Location = new System.Drawing.Point(190, 40);
			this.lbl_PayDiff.Name = "lbl_PayDiff";
			this.lbl_PayDiff.Param = null;
			this.lbl_PayDiff.Size = new System.Drawing.Size(108, 20);
			this.lbl_PayDiff.TabIndex = 8;
			this.lbl_PayDiff.Text = "Difference";
			this.lbl_PayDiff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayDiff.TextID = 0;
			this.lbl_PayDiff.TooltipText = "";
			// 
			// lbl_Text
			// 
			this.lbl_Text.AutoEllipsis = true;
			this.lbl_Text.Location = new System.Drawing.Point(178, 16);
			this.lbl_Text.Name = "lbl_Text";
			this.lbl_Text.Size = new System.Drawing.Size(60, 20);
			this.lbl_Text.TabIndex = 2;
			this.lbl_Text.Text = "Pay Text";
			this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Text.TextID = 0;
			this.lbl_Text.TooltipText = "";
			// 
			// tb_PayText
			// 
			this.tb_PayText.AllowPaste = true;
			this.tb_PayText.Location = new System.Drawing.Point(244, 16);
			this.tb_PayText.MaxLength = 255;
			this.tb_PayText.Multiline = true;
			this.tb_PayText.Name = "tb_PayText";
			this.tb_PayText.Size = new System.Drawing.Size(260, 20);
			this.tb_PayText.TabIndex = 3;
			this.tb_PayText.WithTooltip = true;
			// 
			// de_WriteOff
			// 
			this.de_WriteOff.AllowPaste = true;
			this.de_WriteOff.InputType = PelriDor.TzInputType.Money;
			this.de_WriteOff.Location = new System.Drawing.Point(432, 64);
			this.de_WriteOff.MaxLength = 4000;
			this.de_WriteOff.Name = "de_WriteOff";
			this.de_WriteOff.Size = new System.Drawing.Size(72, 20);
			this.de_WriteOff.TabIndex = 15;
			this.de_WriteOff.Text = "0,00";
			this.de_WriteOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_WriteOff.WithTooltip = true;
			// 
			// de_Disc
			// 
			this.de_Disc.AllowPaste = true;
			this.de_Disc.InputType = PelriDor.TzInputType.Money;
			this.de_Disc.Location = new System.Drawing.Point(432, 40);
			this.de_Disc.MaxLength = 4000;
			this.de_Disc.Name = "de_Disc";
			this.de_Disc.Size = new System.Drawing.Size(72, 20);
			this.de_Disc.TabIndex = 14;
			this.de_Disc.Text = "0,00";
			this.de_Disc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_Disc.WithTooltip = true;
			// 
			// lbl_Write
			// 
			this.lbl_Write.AutoEllipsis = true;
			this.lbl_Write.Location = new System.Drawing.Point(340, 64);
			this.lbl_Write.Name = "lbl_Write";
			this.lbl_Write.Param = null;
			this.lbl_Write.Size = new System.Drawing.Size(88, 20);
			this.lbl_Write.TabIndex = 13;
			this.lbl_Write.Text = "Write Off";
			this.lbl_Write.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Write.TextID = 0;
			this.lbl_Write.TooltipText = "";
			// 
			// de_InvoiceCurrency_Pay
			// 
			this.de_InvoiceCurrency_Pay.AllowPaste = true;
			this.de_InvoiceCurrency_Pay.InputType = PelriDor.TzInputType.Money;
			this.de_InvoiceCurrency_Pay.Location = new System.Drawing.Point(102, 40);
			this.de_InvoiceCurrency_Pay.MaxLength = 4000;
			this.de_InvoiceCurrency_Pay.Name = "de_InvoiceCurrency_Pay";
			this.de_InvoiceCurrency_Pay.Size = new System.Drawing.Size(72, 20);
			this.de_InvoiceCurrency_Pay.TabIndex = 5;
			this.de_InvoiceCurrency_Pay.Text = "0,00";
			this.de_InvoiceCurrency_Pay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_InvoiceCurrency_Pay.WithTooltip = true;
			// 
			// lbl_Disc
			// 
			this.lbl_Disc.AutoEllipsis = true;
			this.lbl_Disc.Location = new System.Drawing.Point(340, 40);
			this.lbl_Disc.Name = "lbl_Disc";
			this.lbl_Disc.Param = null;
			this.lbl_Disc.Size = new System.Drawing.Size(88, 20);
			this.lbl_Disc.TabIndex = 11;
			this.lbl_Disc.Text = "Discount";
			this.lbl_Disc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Disc.TextID = 0;
			this.lbl_Disc.TooltipText = "";
			// 
			// lbl_PayDiffPercent
			// 
			this.lbl_PayDiffPercent.AutoEllipsis = true;
			this.lbl_PayDiffPercent.Location = new System.Drawing.Point(177, 67);
			this.lbl_PayDiffPercent.Name = "lbl_PayDiffPercent";
			this.lbl_PayDiffPercent.Size = new System.Drawing.Size(48, 13);
			this.lbl_PayDiffPercent.TabIndex = 16;
			this.lbl_PayDiffPercent.Text = "XXX";
			this.lbl_PayDiffPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayDiffPercent.TextID = 0;
			this.lbl_PayDiffPercent.TooltipText = "";
			// 
			// TzManualPaymentEditor
			// 
			this.Name = "TzManualPaymentEditor";
			this.Size = new System.Drawing.Size(824, 320);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel_Payment.ResumeLayout(false);
			this.panel_Payment.PerformLayout();
			this.panel_Invoice.ResumeLayout(false);
			this.gb_PaymentDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.de_Tolerance)).EndInit();
			this.gb_InvoiceDetails.ResumeLayout(false);
			this.gb_InvoiceDetails.PerformLayout();
			this.ResumeLayout(false);

        }

        /// <summary>
        /// Stops any running search first. It then saves the grid layout, detaches each handler
        /// attached in InitEditor together with the account update and wait-cancel handlers, and
        /// releases the data objects before the base teardown.
        /// </summary>
        protected override void DoneEditor()
        {
            StopSearch();
            
            dg_Invoice.SaveConfig(false);

            this.dg_Invoice.AfterRowEdited -= new RowReadOnlyAfterEditedEventHandler(dg_Invoice_AfterRowEdited);
            this.dg_Invoice.MouseDoubleClicked -= new EventHandler(dg_Invoice_MouseDoubleClick);
            this.dg_Invoice.SelectedIndexChanged -= new EventHandler(dg_Invoice_SelectedIndexChanged);
            this.dg_Invoice.DrawRowEvent -= new RowReadOnlyEventHandler(dg_Invoice_DrawRowEvent);

            this.dtp_DocumentDate.ValueChanged -= new EventHandler(dtp_DocumentDate_ValueChanged);
            this.be_NumberRange.SelectedItemChanged -= new EventHandler(this.be_NumberRange_SelectedItemChanged);
            this.ce_Currencies.OnSelectedIndexChanged -= new EventHandler(this.ce_Currencies_OnSelectedIndexChanged);
            this.chb_ShowAllInvoices.CheckedChanged -= new EventHandler(this.chb_ShowAll_CheckedChanged);
            this.be_MoneyAccount.SelectedItemChanged -= new EventHandler(this.be_MoneyAccount_SelectedItemChanged);
            this.be_MoneyAccount.Enter -= new EventHandler(this.be_MoneyAccount_Enter);
            this.be_MoneyAccount.Leave -= new EventHandler(this.be_MoneyAccount_Leave);
            this.be_Party.Leave -= new EventHandler(this.be_Party_Leave);
            this.be_Party.Enter -= new EventHandler(this.be_Party_Enter);
            this.be_Party.SelectedItemChanged -= new EventHandler(this.be_Party_SelectedItemChanged);
            this.de_PayAmount.TextChanged -= new EventHandler(this.de_PayAmount_TextChanged);
            this.de_PayAmount.Leave -= new EventHandler(this.de_PayAmount_Leave);
            this.de_Tolerance.ValueChanged -= new EventHandler(this.de_Tolerance_ValueChanged);
            this.be_Discount.SelectedItemChanged -= new EventHandler(this.be_Discount_SelectedIndexChanged);
            this.be_WriteOff.SelectedItemChanged -= new EventHandler(this.be_WriteOff_SelectedIndexChanged);
            this.de_PayDiff.TextChanged -= new EventHandler(this.de_PayDiff_TextChanged);
            this.btn_WriteOff.Click -= new EventHandler(this.btn_WriteOff_Click);
            this.btn_Discount.Click -= new EventHandler(this.btn_Discount_Click);
            this.tb_PayText.TextChanged -= new EventHandler(this.tb_PayText_TextChanged);
            this.de_WriteOff.TextChanged -= new EventHandler(this.de_WriteOff_TextChanged);
            this.de_Disc.TextChanged -= new EventHandler(this.de_Disc_TextChanged);
            this.de_InvoiceCurrency_Pay.TextChanged -= this.de_toPay_Changed;
            this.de_AccountCurrency_Pay.TextChanged -= this.de_toPay_Changed;
            this.de_Fee.TextChanged -= this.TransactionControl_TextChanged;

            PaymentInfo = null;

            invoices.Clear();
            dictPaymentInvoices.Clear();

            if (MoneyAccountInfo != null)
            {
                MoneyAccountInfo.OnUpdate -= new EventHandler(MoneyAccountInfo_OnUpdate);
                MoneyAccountInfo = null;
            }

            if (PartyRow != null)
            {
                PartyRow = null;
            }

            TzFormWaitMessage.Cancelled -= new TzFormWaitEventHandler(TzFormWaitMessage_Cancelled);

            base.DoneEditor();
        }

        /// <summary>
        /// Assigns caption IDs. The four party IDs go through the role-checking setters, so only
        /// the pair for the current role reaches the party box.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            locCustomerID = 109217;
            locSupplierID = 109218;
            locCustomersID = 109219;
            locSuppliersID = 109220;


            be_MoneyAccount.ButtonTextID = 109000;
            be_MoneyAccount.CaptionID = 109001;

            lbl_Tolerance.TextID = 109202;
            lbl_Currency.TextID = 109204;
            lbl_InvoiceRate.TextID = 109208;
            lbl_Text.TextID = 109210;

            chb_ShowAllInvoices.TextID = 109211;
            lbl_PaymentRate.TextID = 109212;

            gb_InvoiceDetails.TextID = 109213;
            gb_PaymentDetails.TextID = 109214;
            btn_WriteOff.TextID = 109215;
            btn_Discount.TextID = 109216;
                         
            be_Discount.ButtonTextID = 113200;
            be_Discount.CaptionID = 113201;

            be_WriteOff.ButtonTextID = 113000;
            be_WriteOff.CaptionID = 113001;

            this.lbl_Fee.TextID = 111418;

            this.chb_ShowInvoicesOfFollowingFY.TextID = 109329;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Recomputes the pay totals shown in the header and decides whether saving is allowed.
        /// Ticked rows add toPay to the FC total and toPayKC to the key-currency total. The rules
        /// below then run in order, each able to overwrite the earlier result, and the last
        /// requires the header difference to be zero.
        /// </summary>
        protected override bool AllowSaveEnabled()
        {
            // calculate the sum of amounts payed to invoices 
            if (EditorTypeCurrency == EditorType.FC)
            {
                // The average rate is refreshed first, which under its own conditions can rewrite
                // invoice exchange rates on every save check.
                SetAverageInvoicesExchangeRate();
            }

            decimal diff = 0;
            bool ret = false;

            decimal totalPayKC = 0;
            decimal totalPayFC = 0, totalKCFC = 0;
            int invSelCount = 0;

            foreach (DataRow row in dg_Invoice.dt_Invoice.Rows)
            {
                if (Convert.ToBoolean(row["selected"]))
                {
                    Guid invoiceID = (Guid)row["invoiceID"];
                    TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                    TzPaymentDetailInfo dInfo = FindPaymentInvoice(info);

                    // For new transactions in KCAccountFCInvoice mode, the key-currency amount is
                    // converted with the client rounding flag before it is summed.
                    decimal paycAmount = dInfo["toPayKC"].DecimalValue;
                    if (EditorTypeCurrency == EditorType.KCAccountFCInvoice && this.TransactionInfo["transactionID"].GuidValue == Guid.Empty)
                        paycAmount = TzFormat.CalcConvertion(paycAmount, toRoundKC);
                    decimal paymentAmount = dInfo["toPay"].DecimalValue;


                    // This mixed-currency total only serves as a nonzero test. A ticked invoice
                    // with toPay 0 but a write-off of 20 still makes the payment saveable.
                    totalKCFC += System.Math.Abs(dInfo["toPayKC"].DecimalValue);

                    totalKCFC += System.Math.Abs(dInfo["writeOff"].DecimalValue);
                    totalKCFC += System.Math.Abs(dInfo["discount"].DecimalValue);

                    totalPayFC += paymentAmount;
                    totalPayKC += paycAmount;
                    invSelCount++;
                }
            }

            if (totalKCFC > 0)
                ret = true;

            de_TotalPayFC.DecimalValue = totalPayFC;
            de_TotalPay.DecimalValue = totalPayKC;

            // The difference is computed only when a pay amount was entered; with pay amount 0 it
            // stays 0. A pay amount of 500 against ticked amounts of 300 and 180 gives 20, which
            // blocks saving at the last rule.
            if (de_PayAmount.DecimalValue > 0)
                diff = de_PayAmount.DecimalValue - totalPayFC;

            edit_Difference.DecimalValue = diff;

            int invCurFID = InvoiceCurrencyInfo.ID;
            int accCurFID = MoneyAccountInfo["currencyFID"].IntValue;

            // A money account without a currency is treated as being in the invoice currency once
            // invoices are ticked.
            if (accCurFID == -1 && invSelCount > 0 && invCurFID != -1)
            {
                accCurFID = invCurFID;
            }

            // At least two of account, invoice and key currency must be equal; three different
            // currencies disable saving.
            if (accCurFID != invCurFID && invCurFID != keyCurrencyFID && accCurFID != keyCurrencyFID)
            {
                ret = false;
            }

            if (EditorTypeCurrency == EditorType.None)
            {
                ret = false;
            }

            // Without a money account, this replaces the result so far with "invoices ticked and
            // key-currency total zero"; the fee and difference rules below still apply.
            if (be_MoneyAccount.SelectedIndex == -1)
            {
                ret = invSelCount > 0 && de_TotalPay.DecimalValue == 0;
            }

            // A nonzero fee requires the default fee account's currency to equal the invoice
            // currency, the money account's currency or the key currency.
            if (ret && de_Fee.DecimalValue != 0)
            {
                ret = InvoiceCurrencyInfo.ID == defFeeCurrencyFID || MoneyAccountInfo[TzAccountFilter.CurrencyFID].IntValue == defFeeCurrencyFID || defFeeCurrencyFID == keyCurrencyFID;
            }

            if (ret)
            {
                ret = this.edit_Difference.DecimalValue == 0;
            }

            return ret;
        }

        /// <summary>
        /// Keypad "*" and "/" move focus forward and backward like Tab and Shift+Tab. Enter is
        /// swallowed while a grid cell is being edited, so it does not reach the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Multiply:

                    ProcessTabKey(true);
                    return true;

                case Keys.Enter:

                    if (dg_Invoice.NowEditing)
                        return true;

                    break;

                case Keys.Divide:

                    ProcessTabKey(false);
                    return true;

            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Sobytiya ot menedzhera tranzaktsiy

        internal override void FillTransactionBegin()
        {
            // Resets the editor before a transaction is filled. The pay-controls lock is held
            // throughout, so clearing boxes and the grid does not run their handlers. The user
            // configuration for manual payments is loaded last, still under the lock.
            m_LockPayControls.Lock();

            try
            {
                base.FillTransactionBegin();

                TransactionForm.ShowInformation(String.Empty);

                // Mode None skips the setter's rate reprocessing; the invoice data is discarded
                // below anyway.
                this.EditorTypeCurrency = EditorType.None;
                this.defaultPostingText = String.Empty;
                InvoiceCurrencyInfo.Reset();
                dg_Invoice.dt_Invoice.Rows.Clear();
                dg_Invoice.SelectedRowIndexes.Clear();
                dg_Invoice.SetDataSource();
                be_MoneyAccount.Clear();
                be_Party.Clear();

                be_NumberRange.Items.Clear();
                tb_InvoicePartyInfo.Text = String.Empty;
                tb_DocType.Text = "";

                SaveEnabled = false;

                invoices.Clear();
                dictPaymentInvoices.Clear();
                listInvoiceCurrency.Clear();

                PayDifferenceEnabled = false;
                de_Disc.Enabled = true;

                de_TotalPay.DecimalValue = 0m;
                de_PayAmount.DecimalValue = 0m;
                de_TotalPayFC.DecimalValue = 0m;
                edit_Difference.DecimalValue = 0m;

                de_InvoiceCurrency_Pay.DecimalValue = 0m;
                de_AccountCurrency_Pay.DecimalValue = 0m;
                de_Fee.DecimalValue = 0m;
                de_PayDiff.DecimalValue = 0m;
                lbl_PayDiffPercent.Text = String.Empty;
                de_Disc.DecimalValue = 0m;
                de_WriteOff.DecimalValue = 0m;

                tb_PayText.Text = "";

                // set default document date as last input date
                DocumentDateMimimum = client.FiscalYear.DateFrom;
                // Document date limits follow the client's current fiscal year.
                DocumentDateMaximum = client.FiscalYear.DateUntil;
                DocumentDate = TzTransactionForm.LastDate;

                de_TotalPayFC.Visible = false;
                lbl_TotalPayAmountFC.Visible = false;

                lbl_PaymentRate.Visible = false;
                de_PaymentRate.Visible = false;
                de_TotalPay.Visible = true;
                lbl_TotalPayAmount.Visible = true;

                dg_Invoice.Enabled = true;

                TzClient.UserConfig.ManualPaymentSettings.Load(this);
            }
            finally
            {
                m_LockPayControls.Unlock();
            }
        }

        // nam nuzhen dataset so vsemi dannymi po tranzaktsii

        internal override void FillTransaction(DataSet ds)
        {
            // Fills the editor from the dataset returned for a transaction. lockerSaveDefault
            // stays true until the end, so default account selection and checkbox changes don't
            // count as user edits. The IsDefault, UserSettings and DefaultText tables are read at
            // row 0, so each must hold at least one row.
            lockerSaveDefault = true;

            invoiceGUIDs.Clear();

            base.FillTransaction(ds);

            DataTable dt_Transaction = ds.Tables["Transaction"];
            DataTable dt_NumRange = ds.Tables["NumRange"];
            DataTable dt_UserSettings = ds.Tables["UserSettings"];
            DataTable dt_Account = ds.Tables["Account"];
            DataTable dt_MoneyAccount = ds.Tables["MoneyAccount"];
            DataTable dt_IsDefault = ds.Tables["IsDefault"];
            DataTable dt_DefaultText = ds.Tables["DefaultText"];
            DataTable dt_Payment = ds.Tables["Payment"];

            // A payment counts as generated only when the Payment table has the isGenerated column
            // and exactly one row. Generated payments are restored like existing ones but tick
            // their invoices from the Invoice table afterwards.
            bool isGenerated = false;
            if (dt_Payment != null)
            {
                if (dt_Payment.Columns.Contains("isGenerated"))
                {
                    if (dt_Payment.Rows.Count == 1)
                    {
                        isGenerated = Convert.ToBoolean(dt_Payment.Rows[0]["isGenerated"]);
                        TransactionForm.generatedTransaction = isGenerated;
                    }
                }
            }

            DataTable dt_Party = client.UpdateCache(editorType, ds).DS.Tables["Party"];

            // Looks up the fee account's currency in the Account table; defFeeCurrencyFID stays -1
            // when there is no fee account or it is not listed.
            int feeAccountFID = (int)dt_IsDefault.Rows[0]["defFeeAccountFID"];
            defFeeCurrencyFID = -1;
            if (feeAccountFID != -1)
            {
                foreach (DataRow row in dt_Account.Rows)
                {
                    if ((int)row["accountID"] == feeAccountFID)
                    {
                        defFeeCurrencyFID = (int)row["currencyFID"];
                        break;
                    }
                }
            }

            TransactionInfo.Import(dt_Transaction.Rows[0], false);

            // Any role other than Customer uses the creditor defaults.
            if (PersonRole == TzPersonRole.Customer)
            {
                defWriteOffAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defDebtorWriteOffAccountFID"]);
                defDiscountAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defDebtorDiscountAccountFID"]);
            }
            else
            {
                defWriteOffAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defCreditorWriteOffAccountFID"]);
                defDiscountAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defCreditorDiscountAccountFID"]);
            }

            // KeyCurrency
            keyCurrencyFID = (int)dt_UserSettings.Rows[0]["keyCurrencyID"];
            keyCurrencyCode = Convert.ToString(dt_UserSettings.Rows[0]["keyCurrencyCode"]).Trim();

            // Default text
            string dT = Convert.ToString(dt_DefaultText.Rows[0]["text"]).Trim();
            defaultPostingText = dT;

            // MoneyAccounts Disposition
            DataTable dt_Accounts_Narrowed = dt_MoneyAccount.Copy();
            // The money account box gets its own copy of the money accounts, renamed to the table
            // name "Account".
            dt_Accounts_Narrowed.TableName = "Account";
            be_MoneyAccount.DataTable = dt_Accounts_Narrowed;


            DataRow[] drs_MoneyAccount = dt_MoneyAccount.Select("[accountID]=" + feeAccountFID);
            TzAccountDataRow MoneyAccountInfo = new TzAccountDataRow();
            if (drs_MoneyAccount.Length > 0)
                MoneyAccountInfo.Import(drs_MoneyAccount[0], false);


            // Each account box gets a separate copy of the account table. Selecting the defaults
            // here happens while lockerSaveDefault is true, so the changed flags stay false.
            be_Discount.DataTable = dt_Account.Copy();
            be_Discount.SelectedID = defDiscountAccountFID;

            be_WriteOff.DataTable = dt_Account.Copy();
            be_WriteOff.SelectedID = defWriteOffAccountFID;

            // NumRange Disposition

            be_NumberRange.ImportFromTable(dt_NumRange);

            // Selects the first number range whose default flag is set; for existing transactions
            // the saved range replaces it below.
            foreach (TzRow row in be_NumberRange.Items)
            {
                TzDataRow info = row.Tag as TzDataRow;
                if (info[TzNumRangeFrnFilter.DefaultFlag].BooleanValue)
                {
                    be_NumberRange.SelectedItem = row;
                    break;
                }
            }

            // parties
            be_Party.DataTable = dt_Party;

            // lock invoice-filter elements if transaction IsNew=True
            bool onlyNewTransaction = TransactionInfo.Guid == Guid.Empty;

            // The invoice filter checkboxes can be changed only for unsaved transactions, meaning
            // an empty Guid; for saved ones both are forced off.
            chb_ShowAllInvoices.Enabled = onlyNewTransaction;
            chb_ShowInvoicesOfFollowingFY.Enabled = onlyNewTransaction;

            if (!onlyNewTransaction)
            {
                chb_ShowAllInvoices.Checked = false;
                chb_ShowInvoicesOfFollowingFY.Checked = false;
            }

            // Existing transactions, and generated ones even when new, restore the document
            // fields, account, party, invoices and payment details from the dataset.
            if (!TransactionInfo.IsNew || isGenerated)
            {
                DocumentDate = TransactionInfo["docDate"].DateTimeValue;

                tb_DocType.Text = TransactionInfo["docType"].StringTrimValue;
                int numRangeFID = TransactionInfo["numRangeFID"].IntValue;

                foreach (TzRow nr_row in be_NumberRange.Items)
                {
                    TzDataRow info = nr_row.Tag as TzDataRow;

                    if (info["numRangeID"].IntValue == numRangeFID)
                    {
                        be_NumberRange.SelectedItem = be_NumberRange.FindByTag(info);
                        break;
                    }
                }

                // A docNum of -1 means no number. The edit text is then cleared, except for
                // generated payments, which keep what the number range supplies.
                if (TransactionInfo["docNum"].IntValue != -1)
                {
                    be_NumberRange.EditText = TransactionInfo["docNum"].StringTrimValue;
                }
                else
                {
                    if (!isGenerated)
                    {
                        be_NumberRange.EditText = "";
                    }
                }

                // The party lock keeps SetParty and the be_Party_Leave call below from reloading
                // invoices from the server while the saved data is applied.
                m_LockParty.Lock();
                m_LockCurrency.Locked = true;


                DataTable dt_PaymentDetail = ds.Tables["PaymentDetail"];
                DataTable dt_Invoice = ds.Tables["Invoice"];


                // Requires a Payment row. For generated payments ProcessInvoices is skipped, so
                // their invoices arrive through GetInvoices further down.
                PaymentInfo.Import(dt_Payment, dt_Payment.Rows[0]);

                decimal fee = PaymentInfo["fee"].DecimalValue;
                de_Fee.DecimalValue = fee;

                this.be_MoneyAccount.SelectedID = PaymentInfo["accountFID"].IntValue;
                SetParty(PaymentInfo["partyFID"].IntValue);

                int invoiceCurrencyFID = -1;

                // Generated payments record each invoice's Guid and, when the Invoice table has a
                // toPay column, its amounts; invoiceCurrencyFID ends as the currency of the last
                // row.
                if (isGenerated)
                {
                    // po invoiceGUIDs
                    foreach (DataRow row in dt_Invoice.Rows)
                    {
                        InvoiceData item = new InvoiceData();
                        item.InvoiceID = (Guid)row["invoiceID"];

                        if (dt_Invoice.Columns.Contains("toPay"))
                        {
                            item.ToPay = (decimal)row["toPay"];
                            item.Discount = (decimal)row["totalDiscount"];
                            item.WriteOff = (decimal)row["totalWriteOff"];
                        }
                        invoiceGUIDs.Add(item);
                        invoiceCurrencyFID = (int)row["currencyFID"];
                    }
                }
                else
                {
                    // Prepare dictionary of invoices
                    ProcessInvoices(dt_Invoice, true);
                }


                m_LockParty.Unlock();

                m_LockRate.Lock();

                m_LockCurrency.Unlocked = true;
                int invCurFID_ = -1;

                // The currency to show comes from the first saved payment detail's invoice, or for
                // generated payments from the invoice rows; it stays -1 when neither is available.
                if (dt_PaymentDetail != null && dt_PaymentDetail.Rows.Count > 0)
                {
                    Guid invoiceID = (Guid)dt_PaymentDetail.Rows[0]["invoiceFID"];
                    if (invoices.ContainsID(invoiceID))
                    {
                        TzInvoiceDataRow info = invoices.Find(invoiceID);
                        invCurFID_ = info["currencyFID"].IntValue;
                    }
                }
                else
                {
                    if (invoiceCurrencyFID != -1)
                    {
                        invCurFID_ = invoiceCurrencyFID;
                    }
                }

                m_LockRate.Unlock();

                // Selects that currency in the combo, fills the grid with its invoices and then
                // settles the editor mode, fee code and totals.
                SetSelectedCurrency(invCurFID_);
                FilteredInvoices(invCurFID_);

                OnInvoiceCurrencyUpdate();


                // Under the party lock this call only marks the editor as started; it does not
                // reload invoices.
                m_LockParty.Lock();

                be_Party_Leave(null, EventArgs.Empty);

                m_LockParty.Unlock();

                // проставляем/не проставляем чекбоксы
                if (dt_PaymentDetail != null)
                {
                    // Ticks the saved invoices and restores their amounts; every detail's invoice
                    // must be among the grid rows.
                    ProcessPaymentInvoices(dt_PaymentDetail);
                }

                // Generated payments reload invoices from the server for the party and refilter to
                // the same currency. Each row listed in invoiceGUIDs is then ticked with its saved
                // amounts through CheckRowInTheGridByRowIndex, which runs the normal tick logic.
                if (isGenerated)
                {
                    GetInvoices(false);
                    dg_Invoice.BeginUpdate();
                    SetSelectedCurrency(invCurFID_);
                    FilteredInvoices(invCurFID_);
                    dg_Invoice.SelectedRowIndexes.Clear();

                    for (int i = 0; i < dg_Invoice.dt_Invoice.Rows.Count; i++)
                    {
                        DataRow row = dg_Invoice.DataSource[i].Row;
                        Guid invoiceID = (Guid)row["invoiceID"];

                        // SingleOrDefault throws if invoiceGUIDs holds the same invoice twice.
                        InvoiceData invgud = invoiceGUIDs.Where(id => id.InvoiceID == invoiceID).SingleOrDefault<InvoiceData>();
                        if (invgud != null)
                        {
                            dg_Invoice.SelectedRowIndexes.Clear();
                            dg_Invoice.SelectedRowIndexes.Add(i);
                            row["toPayFC"] = invgud.ToPay;
                            row["writeOffFC"] = invgud.WriteOff;
                            row["discountFC"] = invgud.Discount;
                            CheckRowInTheGridByRowIndex(i);
                        }
                    }
                    dg_Invoice.EndUpdate();
                    invoiceGUIDs.Clear();
                }
            }
            else
            {
                // New transactions reuse the account and party of the last payment saved by this
                // editor. be_Party_Leave then loads that party's invoices if it differs from the
                // party recorded when the box was entered.
                if (lastAccountFID != -1)
                {
                    be_MoneyAccount.SelectedID = lastAccountFID;

                    be_Party.SelectedID = lastPartyFID;
                    be_Party_Leave(null, EventArgs.Empty);
                }
            }

            // Releases the flag and evaluates saving once against the final state.
            lockerSaveDefault = false;
            CheckSaveEnabled();
        }

        /// <summary>
        /// Collects the editor's state into a TzQuery and hands it to OnBeforeSaveTransaction. New
        /// transactions first store the user's manual-payment settings. Saving stops with a message
        /// when posting text is mandatory and any ticked invoice has empty text.
        /// </summary>
        internal override void SaveTransaction()
        {
            if (TransactionInfo.Guid == Guid.Empty)
            {
                TzClient.UserConfig.ManualPaymentSettings.Save(this);
            }

            bool hasEmptyText = false;

            foreach (DataRow eR in dg_Invoice.dt_Invoice.Rows)
            {
                if ((bool)eR["selected"] && Convert.ToString(eR["text"]).Trim() == string.Empty)
                {
                    hasEmptyText = true;
                    break;
                }
            }

            if (TzClient.ClientConfig.isTransactionTextMandatory & hasEmptyText)
            {
                MessageBox.Show(this.TransactionForm, TzLocalization.CreateText(101817, "Can't save transaction with empty posting text"), TzLocalization.CreateText(103315, "Edit Transaction"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            TransactionInfo[TzTransactionFilter.DocType].Value = tb_DocType.Text;
            TransactionInfo[TzTransactionFilter.DocNum].Value = be_NumberRange.EditText.Trim();
            TransactionInfo[TzTransactionFilter.DocDate].Value = DocumentDate;
            TransactionInfo[TzTransactionFilter.TransactionType].Value = TzTransactionType.Payment;
            // IsOrderTransaction (Beleg eines Zahlungsauftrags): in diesem Schema keine Spalte

            if (TransactionInfo.PKey.GuidValue == Guid.Empty)
            {
                // Remembered only for new transactions, so the next new payment starts with the
                // same account and party.
                lastAccountFID = MoneyAccountInfo["accountID"].IntValue;
                lastPartyFID = PartyRow.ID;
            }

            PaymentInfo["accountFID"].Value = MoneyAccountInfo["accountID"].Value;
            PaymentInfo["currencyFID"].Value = InvoiceCurrencyInfo.ID;
            PaymentInfo["personRoleFID"].Value = PersonRole;
            PaymentInfo["partyFID"].Value = PartyRow["partyID"].Value;
            PaymentInfo["paymentTransactionTypeFID"].Value = TzPaymentTransactionType.Payment;

            // The fee is written only when a default fee account currency is known; otherwise
            // PaymentInfo keeps whatever fee it already held.
            if (defFeeCurrencyFID != -1)
            {
                PaymentInfo["fee"].Value = de_Fee.DecimalValue;
            }

            using (TzQuery updater = new TzQuery(this, TzCommand.TransactionPayment_Insert))
            {
                DataTable dt_Transaction = TransactionInfo.ExportToFullDataTable();
                updater.DS.Tables.Add(dt_Transaction);

                DataTable dt_Payment = PaymentInfo.CreateDataTable("Payment");
                dt_Payment.Rows.Add(PaymentInfo.Export(dt_Payment));

                // The optional account columns are added to the payment row only when the user
                // changed that account, with -1 when the box is empty.
                if (isWriteOffAccountChanged)
                {
                    if (!dt_Payment.Columns.Contains("writeOffAccountFID"))
                        dt_Payment.Columns.Add("writeOffAccountFID", typeof(int));

                    int writeOffAccountFID = be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID;
                    dt_Payment.Rows[0]["writeOffAccountFID"] = writeOffAccountFID;
                }

                if (isDiscountAccountChanged)
                {
                    if (!dt_Payment.Columns.Contains("discountAccountFID"))
                        dt_Payment.Columns.Add("discountAccountFID", typeof(int));

                    int discountAccountFID = be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID;
                    dt_Payment.Rows[0]["discountAccountFID"] = discountAccountFID;
                }




                updater.DS.Tables.Add(dt_Payment);

                TzPaymentDetailInfo dInfo = new TzPaymentDetailInfo();
                DataTable dt_PaymentDetail = dInfo.CreateDataTable("PaymentDetail");

                updater.DS.Tables.Add(dt_PaymentDetail);

                // Adds one detail row per ticked invoice with a nonzero pay, write-off or discount
                // amount; ticked invoices with all three at zero are left out.
                foreach (DataRow row in dg_Invoice.dt_Invoice.Rows)
                {
                    if ((bool)row["selected"])
                    {
                        Guid invoiceID = (Guid)row["invoiceID"];
                        TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                        TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                        // The invoice's current exchange rate is saved as paymentRate, with 0
                        // replaced by 1; ProcessPaymentInvoices reads it back when the payment is
                        // reopened.
                        decimal rate = info["exchangeRate"].DecimalValue;
                        if (rate == 0)
                            rate = 1;

                        if (invInfo["toPay"].DecimalValue != 0 || invInfo["writeOff"].DecimalValue != 0 || invInfo["discount"].DecimalValue != 0)
                        {
                            DataRow dr = invInfo.Export(dt_PaymentDetail);
                            dr["paymentRate"] = rate;
                            dt_PaymentDetail.Rows.Add(dr);
                        }
                    }
                }

                OnBeforeSaveTransaction(updater);
            }


        }

        /// <summary>
        /// After saving, asks for each changed account whether it becomes the default for the
        /// current role, and stores it through SetDefault on yes. The flag is cleared whatever the
        /// answer, so the question comes once per change.
        /// </summary>
        public override void OnSaveTransaction(TzQuery readQuery)
        {
            if (isWriteOffAccountChanged)
            {
                int writeOffAccountFID = be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID;
                string writeOffAccount = be_WriteOff.SelectedIndex == -1 ? String.Empty : be_WriteOff.SelectedItem[TzAccountFrnFilter.Code].StringTrimValue;

                if (MessageBox.Show(TzLocalization.CreateText(109334, "Write off account has been changed to {0}. To save this account as default write off account?", writeOffAccount), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (PersonRole == TzPersonRole.Customer)
                    {
                        SetDefault(TzIsDefaultFilter.DefDebtorWriteOffAccountFID, writeOffAccountFID);
                    }
                    else
                    {
                        SetDefault(TzIsDefaultFilter.DefCreditorWriteOffAccountFID, writeOffAccountFID);
                    }
                }
                isWriteOffAccountChanged = false;
            }
            if (isDiscountAccountChanged)
            {
                int discountAccountFID = be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID;
                string discountAccount = be_Discount.SelectedIndex == -1 ? String.Empty : be_Discount.SelectedItem[TzAccountFrnFilter.Code].StringTrimValue;
                if (MessageBox.Show(TzLocalization.CreateText(109335, "Discount account has been changed to {0}. To save this account as default discount account?", discountAccount), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (PersonRole == TzPersonRole.Customer)
                    {
                        SetDefault(TzIsDefaultFilter.DefDebtorDiscountAccountFID, discountAccountFID);
                    }
                    else
                    {
                        SetDefault(TzIsDefaultFilter.DefCreditorDiscountAccountFID, discountAccountFID);
                    }
                }
                isDiscountAccountChanged = false;
            }

            base.OnSaveTransaction(readQuery);
        }

        public override void SetupFocus()
        {
            this.dtp_DocumentDate.Focus();
        }

        #region Methods

        /// <summary>
        /// Ticks a grid row from code and runs the same logic as a user tick, filling pay amounts,
        /// default text and detail controls.
        /// </summary>
        public void CheckRowInTheGridByRowIndex(int rowIndex)
        {
            dg_Invoice.DataSource[rowIndex].Row["selected"] = true;
            GridEventArgs args = new GridEventArgs();
            dg_Invoice_AfterRowEdited(rowIndex, "selected");
        }

        /// <summary>
        /// Setting the text fires tb_PayText_TextChanged, which stores it on the single selected
        /// invoice unless pay controls are locked.
        /// </summary>
        public void SetPayText(string text)
        {
            tb_PayText.Text = text;
        }

        #endregion

        /// <summary>
        /// Adjusts or restores one invoice's exchange rate and returns true when it changed. In
        /// KCAccountFCInvoice mode, converting balanceFC at the stored rate may not give the stored
        /// key-currency balance. The rate then becomes balance / balanceFC and the old rate is
        /// kept: if balanceFC 100 converts to 108 while balance is 110, the rate becomes 1.1. In
        /// any other mode a saved rate is put back and removed.
        /// </summary>
        private bool ProcessInvoice(TzInvoiceDataRow info)
        {
            if (EditorTypeCurrency == EditorType.KCAccountFCInvoice)
            {
                decimal balance = info["balance"].DecimalValue;
                decimal balanceFC = info["balanceFC"].DecimalValue;
                // Invoices without a foreign balance are left alone, which also keeps the division
                // below from dividing by zero.
                if (balanceFC != 0)
                {
                    decimal exchangeRate = info["exchangeRate"].DecimalValue;
                    decimal unit = info["currencyUnit"].DecimalValue;
                    decimal balanceKC = TzFormat.CalcAmount(balanceFC, exchangeRate, unit, this.toRoundKC);
                    if (balanceKC != balance)
                    {
                        // save previous exchange rate
                        exchangeRate = balance / balanceFC;
                        if (this.ht_invoiceFIDExchangeRate.ContainsKey(info.Guid))
                        {
                            ht_invoiceFIDExchangeRate[info.Guid] = info["exchangeRate"].Value;
                        }
                        else
                        {
                            ht_invoiceFIDExchangeRate.Add(info.Guid, info["exchangeRate"].Value);
                        }
                        info["exchangeRate"].Value = exchangeRate;
                        return true;
                    }
                }
            }
            else
            { // restore into default exchange rate
                if (ht_invoiceFIDExchangeRate.ContainsKey(info.Guid))
                {
                    info["exchangeRate"].Value = (decimal)ht_invoiceFIDExchangeRate[info.Guid];
                    ht_invoiceFIDExchangeRate.Remove(info.Guid);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reloads the party's invoices from the server. Ticked invoices are snapshotted first,
        /// then every store is cleared, and with no party it ends there. The query filters by
        /// party, role, open status, the tolerance-adjusted discount date and the next-fiscal-year
        /// flag. After the lock is released the currency combo and grid are rebuilt, and with
        /// restoreSelected the snapshot is reapplied.
        /// </summary>
        private void GetInvoices(bool restoreSelected = false)
        {
            m_LockPayControls.Lock();

            try
            {
                int partyFID = PartyRow.ID;

                selectedInvoices.Clear();

                foreach (DataRow row in dg_Invoice.dt_Invoice.Rows)
                {
                    if ((bool)row["selected"])
                    {
                        Guid invoiceID = (Guid)row["invoiceID"];
                        TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                        TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);
                        selectedInvoices.Add(invoiceID, invInfo);
                    }
                }

                invoices.Clear();
                dictPaymentInvoices.Clear();
                listInvoiceCurrency.Clear();

                dictPaymentInvoices.Clear();

                InvoiceCurrencyInfo.Reset();

                dg_Invoice.dt_Invoice.Rows.Clear();

                dg_Invoice.SelectedRowIndexes.Clear();
                dg_Invoice.SetDataSource();

                // Returning here still releases the lock in finally, but skips the status
                // messages, currency refresh and save check after the try block.
                if (partyFID == -1)
                    return;


                // Progress goes to the form's status line when the editor is visible, and to the
                // wait window otherwise.
                if (this.Visible)
                    TransactionForm.ShowInformation(TzLocalization.CreateText(109330, "Get invoices"));
                else
                    client.ShowWaitMessage(null, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(109330, "Get invoices"), TzWaitOptionsEnum.None, false, TzWaitEnum.Invoices);


                using (var updater = new TzQuery(this, TzCommand.Invoice_OpenedListEx))
                {
                    DataTable dt_InvoiceFilter = updater.DS.Tables.Add("InvoiceFilter");
                    dt_InvoiceFilter.Columns.Add("partyFID", typeof(int));
                    dt_InvoiceFilter.Columns.Add("personRoleFID", typeof(int));
                    dt_InvoiceFilter.Columns.Add("openStatus", typeof(int));
                    dt_InvoiceFilter.Columns.Add("discDate", typeof(DateTime));
                    dt_InvoiceFilter.Columns.Add("selectNextFY", typeof(bool));

                    DataRow dr = dt_InvoiceFilter.NewRow();
                    dr["partyFID"] = partyFID;
                    dr["personRoleFID"] = PersonRole;
                    // Show-all requests every invoice instead of only open ones.
                    dr["openStatus"] = chb_ShowAllInvoices.Checked ? TzInvoiceSelectEnum.NoFilter : TzInvoiceSelectEnum.OnlyOpen;
                    dr["discDate"] = ToleranceDocumentDate;
                    dr["selectNextFY"] = chb_ShowInvoicesOfFollowingFY.Checked;
                    dt_InvoiceFilter.Rows.Add(dr);

                    using (TzQuery reader = TzClient.Manager.ProcessQuery(updater, false))
                    {
                        if (this.Visible)
                            TransactionForm.ShowInformation(TzLocalization.CreateText(109331, "Process invoices"));
                        else
                            client.ShowWaitMessage(null, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(109331, "Process invoices"), TzWaitOptionsEnum.None, false, TzWaitEnum.Invoices);

                        if (reader.Result == TzCommandError.None)
                        {
                            ProcessInvoices(reader.DS.Tables["Invoice"], false);
                        }
                        else
                        {
                            // When the form is closing, a failed query aborts the caller with
                            // OperationCanceledException instead of showing the error.
                            if (TransactionForm.IsCloseRequired)
                                throw new OperationCanceledException();

                            reader.ShowMessage(this);
                        }
                    }
                }
            }
            finally
            {
                m_LockPayControls.Unlock();
            }

            if (this.Visible)
                TransactionForm.ShowInformation(TzLocalization.CreateText(109332, "Fill invoices ({0} rows)", invoices.Count));
            else
                client.ShowWaitMessage(null, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(109332, "Fill invoices ({0} rows)", invoices.Count), TzWaitOptionsEnum.None, false, TzWaitEnum.Invoices);


            // Rebuilds the currency combo and, unless a lock is held, refilters the grid through
            // OnInvoiceCurrencyUpdate. The payment details are rebuilt empty, so the snapshot is
            // the only source of previous ticks.
            OnInvoiceCurrenciesUpdate();


            if (this.Visible)
                TransactionForm.ShowInformation(String.Empty);
            else
                client.HideWaitMessage(TzWaitEnum.Invoices);

            // Each restored row is made the single grid selection and run through AfterRowEdited,
            // so the last restored row ends up shown in the detail controls.
            if (restoreSelected && selectedInvoices.Count > 0)
            {
                dg_Invoice.BeginUpdate();

                for (int i = 0; i < dg_Invoice.dt_Invoice.Rows.Count; i++)
                {
                    DataRow row = dg_Invoice.DataSource[i].Row;
                    Guid invoiceID = (Guid)row["invoiceID"];

                    if (selectedInvoices.ContainsKey(invoiceID))
                    {
                        dg_Invoice.SelectedRowIndexes.Clear();
                        dg_Invoice.SelectedRowIndexes.Add(i);
                        row["selected"] = true;

                        TzPaymentDetailInfo savedInfo = selectedInvoices[invoiceID];
                        // Manual edits are restored only when the freshly computed toPay differs
                        // from the saved one; otherwise the recomputed values stand.
                        if (savedInfo.IsEditedManually)
                        {
                            TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                            TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                            // Se if we re-calced the sum - save only new value
                            if (savedInfo["toPay"].DecimalValue != invInfo["toPay"].DecimalValue)
                            {
                                row["toPayFC"] = invInfo["toPay"].Value = savedInfo["toPay"].DecimalValue;
                                invInfo["toPayKC"].Value = savedInfo["toPayKC"].DecimalValue;
                                row["writeOffFC"] = invInfo["writeOff"].Value = savedInfo["writeOff"].DecimalValue;
                                row["discountFC"] = invInfo["discount"].Value = savedInfo["discount"].DecimalValue;
                                invInfo["difference"].Value = savedInfo["difference"].DecimalValue;
                            }
                        }

                        GridEventArgs args = new GridEventArgs();
                        dg_Invoice_AfterRowEdited(i, "selected");
                    }
                }

                dg_Invoice.EndUpdate();

                selectedInvoices.Clear();
            }

            CheckSaveEnabled();
        }

        /// <summary>
        /// Replaces the invoice store with the rows of dt_Invoice, clears payment details and saved
        /// rates, and collects the distinct invoice currencies; isRefresh also rebuilds the
        /// currency combo. Add throws if dt_Invoice holds the same invoice Guid twice.
        /// </summary>
        private void ProcessInvoices(DataTable dt_Invoice, bool isRefresh)
        {
            invoices.Clear();
            dictPaymentInvoices.Clear();

            ht_invoiceFIDExchangeRate.Clear();
            listInvoiceCurrency.Clear();

            foreach (DataRow row in dt_Invoice.Rows)
            {
                TzInvoiceDataRow info = invoices.Add(row);
                this.CurrencyManagement(info["currencyFID"].IntValue, info["currencyCode"].StringTrimValue, info["exchangeRate"].DecimalValue);
            }

            if (isRefresh)
                OnInvoiceCurrenciesUpdate();
        }

        /// <summary>
        /// Rebuilds the combo items under the currency lock, so each item change does not trigger a
        /// refresh, then unlocks and runs one refresh in finally.
        /// </summary>
        private void OnInvoiceCurrenciesUpdate()
        {
            this.m_LockCurrency.Lock();

            try
            {
                this.ce_Currencies.Items.Clear();

                foreach (TzCurrencyDataRow info in listInvoiceCurrency)
                {
                    ce_Currencies.Items.Add(info);
                }
            }
            finally
            {
                m_LockCurrency.Unlock();

                OnInvoiceCurrencyUpdate();
            }
        }

        /// <summary>
        /// Skipped while pay controls or currency are locked. The currency ID is read before
        /// SetCurrencies, which may change the editor mode and reprocess rows, and the grid is then
        /// refilled for that currency.
        /// </summary>
        private void OnInvoiceCurrencyUpdate()
        {
            if (m_LockPayControls.Locked || m_LockCurrency.Locked)
                return;

            int invoiceCurrencyFID = InvoiceCurrencyInfo.ID;

            SetCurrencies();

            FilteredInvoices(invoiceCurrencyFID);

            RefreshFeeCode();
            CheckSaveEnabled();
        }

        /// <summary>
        /// Restores a saved payment onto the grid. Each detail is imported into its invoice's
        /// payment info, and the difference is balanceFC minus pay, write-off and discount, e.g.
        /// 1000 - 900 - 20 - 30 = 50. The invoice rate comes from the saved paymentRate, or is 1
        /// for key-currency invoices, and the row is ticked with its amounts.
        /// </summary>
        private void ProcessPaymentInvoices(DataTable dt_PaymentDetail)
        {
            dg_Invoice.BeginUpdate();

            Dictionary<Guid, DataRow> idgridrows = new Dictionary<Guid, DataRow>();
            foreach (DataRow row in dg_Invoice.dt_Invoice.Rows)
            {
                Guid invoiceid = (Guid)row["invoiceID"];
                idgridrows.Add(invoiceid, row);
            }

            foreach (DataRow row in dt_PaymentDetail.Rows)
            {
                Guid invoiceID = (Guid)row["invoiceFID"];

                // The dictionary indexer throws KeyNotFoundException if a saved detail refers to
                // an invoice that is not in the grid.
                DataRow invoiceRow = idgridrows[invoiceID];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                invInfo.Import(dt_PaymentDetail, row);
                invInfo["difference"].Value = info["balanceFC"].DecimalValue - invInfo["toPay"].DecimalValue - invInfo["writeOff"].DecimalValue - invInfo["discount"].DecimalValue;

                if (info["currencyFID"].IntValue != keyCurrencyFID)
                {
                    info["exchangeRate"].Value = Convert.ToDecimal(row["paymentRate"]);
                }
                else
                {
                    info["exchangeRate"].Value = 1;
                }

                info["toPay"].Value = invInfo["toPay"].Value;

                invoiceRow["selected"] = true;

                info["selected"].Value = true;
                invoiceRow["text"] = invInfo["text"].StringTrimValue;
                invoiceRow["totalAmountFC"] = info["totalAmountFC"].DecimalValue;
                invoiceRow["balanceFC"] = info["balanceFC"].DecimalValue;
                invoiceRow["discountFC"] = invInfo["discount"].DecimalValue;
                invoiceRow["writeOffFC"] = invInfo["writeOff"].DecimalValue;
                invoiceRow["toPayFC"] = invInfo["toPay"].DecimalValue;
            }

            CheckSaveEnabled();

            dg_Invoice.EndUpdate();
        }

        /// <summary>
        /// Refills the grid with the invoices of one currency, each unticked and with a new empty
        /// payment detail, so all ticks and manual amounts are lost. Invoices of other currencies
        /// get no payment detail. PreparePaymentInvoices then fills the display columns before the
        /// grid is rebound.
        /// </summary>
        private void FilteredInvoices(int currencyID)
        {
            dg_Invoice.BeginUpdate();

            dg_Invoice.dt_Invoice.Rows.Clear();
            dg_Invoice.SelectedRowIndexes.Clear();
            this.dictPaymentInvoices.Clear();

            foreach (TzInvoiceDataRow invoiceInfo in invoices)
            {
                if (invoiceInfo[TzInvoiceFrnFilter.CurrencyFID].IntValue == currencyID)
                {
                    TzPaymentDetailInfo dInfo = new TzPaymentDetailInfo();
                    dInfo["invoiceFID"].Value = invoiceInfo["invoiceID"].Value;


                    dictPaymentInvoices.Add(invoiceInfo.Guid, dInfo);

                    DataRow dr = dg_Invoice.dt_Invoice.NewRow();
                    invoiceInfo["selected"].Value = false;
                    dr["selected"] = false;
                    dr["invoiceID"] = invoiceInfo["invoiceID"].GuidValue;

                    dg_Invoice.dt_Invoice.Rows.Add(dr);

                }
            }

            PreparePaymentInvoices();

            dg_Invoice.SetDataSource();

            dg_Invoice.EndUpdate();

            CheckSaveEnabled();
        }

        /// <summary>
        /// Recomputes every grid row's payment detail and display columns. payAmount takes
        /// notConfirmedBalanceFC, write-off and difference reset to 0, and the discount applies
        /// while its period has not ended before the tolerance date. Ticked rows pay balanceFC
        /// minus discount, converted to key currency without rounding; unticked rows pay 0. The
        /// selected row is then loaded into the detail controls.
        /// </summary>
        private void PreparePaymentInvoices()
        {
            dg_Invoice.BeginUpdate();

            DataRow rowForControlsrefresh = null;

            for (int i = 0; i < dg_Invoice.dt_Invoice.Rows.Count; i++)
            {
                DataRow row = dg_Invoice.dt_Invoice.Rows[i];

                Guid invoiceID = (Guid)row["invoiceID"];
                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);

                if (dg_Invoice.SelectedRowIndexes.Contains(i))
                    rowForControlsrefresh = row;

                TzPaymentDetailInfo dInfo = FindPaymentInvoice(info);

                // EquBalanceFC heisst in diesem Schema notConfirmedBalanceFC (offen auch nach unbestätigten Zahlungen, Rechnungswährung)
                dInfo["payAmount"].Value = info[TzInvoiceFrnFilter.notConfirmedBalanceFC].Value;

                dInfo["writeOff"].Value = 0;
                dInfo["difference"].Value = 0;


                // проверяем не наступил ли скидочный период
                DateTime discountToleranceDate = info["invoiceDate"].DateTimeValue.AddDays(info["maxWithinDays"].IntValue);
                // With invoice day 1 and 10 discount days the period ends on day 11, so a
                // tolerance date on or before day 11 keeps the discount. CalcConvertion is told to
                // round only when the invoice currency is the client's key currency and discount
                // rounding is on.
                if (discountToleranceDate >= ToleranceDocumentDate)
                    dInfo["discount"].Value = TzFormat.CalcConvertion(info.Discount, client.Client[TzClientFrnFilter.KeyCurrencyFID].IntValue == InvoiceCurrencyInfo.ID && toRoundDiscount);
                else
                    dInfo["discount"].Value = 0;

                if (Convert.ToBoolean(row["selected"]))
                {
                    dInfo["toPay"].Value = CalcTotalPay(dInfo, info);
                    dInfo["toPayKC"].Value = TzFormat.CalcAmount(dInfo["toPay"].DecimalValue, info["exchangeRate"].DecimalValue, info[TzInvoiceFrnFilter.CurrencyUnit].DecimalValue, false);
                }
                else
                {
                    dInfo["toPay"].Value = 0;
                    dInfo["toPayKC"].Value = 0;
                }

                row["invoiceNum"] = info[TzInvoiceFilter.InvoiceNum].IntValue;
                row["freeInvoiceNum"] = info[TzInvoiceFilter.FreeInvoiceNum].StringTrimValue;
                row["partyNum"] = info[TzInvoiceFrnFilter.PartyNum].IntValue;
                row["freePartyNum"] = info[TzInvoiceFrnFilter.FreePartyNum].StringTrimValue;
                row["text"] = dInfo["text"].StringTrimValue;
                row["date"] = info["invoiceDate"].DateTimeValue;
                row["dueDate"] = info["dueDate"].DateTimeValue;
                row["totalAmountFC"] = info["totalAmountFC"].DecimalValue;
                row["balanceFC"] = info["balanceFC"].DecimalValue;
                row["discountFC"] = dInfo["discount"].DecimalValue;
                row["writeOffFC"] = dInfo["writeOff"].DecimalValue;
                row["toPayFC"] = dInfo["toPay"].DecimalValue;
                row["invoiceText"] = info["text"].StringTrimValue;
            }

            dg_Invoice.EndUpdate();

            FillCalcControls(rowForControlsrefresh);

            CheckSaveEnabled();
        }

        /// <summary>
        /// Adds the currency to listInvoiceCurrency unless its ID is already listed, and returns
        /// true for a duplicate. The stored rate is that of the first invoice seen in that
        /// currency.
        /// </summary>
        private bool CurrencyManagement(int currencyID, string isoCode, decimal rate)
        {
            TzCurrencyDataRow currency = new TzCurrencyDataRow();
            currency.ID = currencyID;
            currency[TzCurrencyFilter.Iso4217Code].Value = isoCode;
            currency[TzCurrencyFilter.Rate].Value = rate;

            foreach (TzCurrencyDataRow row in listInvoiceCurrency)
            {
                if (row.ID == currency.ID)
                    return true;
            }

            listInvoiceCurrency.Add(currency);

            return false;

        }

        /// <summary>
        /// Throws when the invoice has no payment detail, which happens for invoices outside the
        /// currently filtered currency.
        /// </summary>
        private TzPaymentDetailInfo FindPaymentInvoice(TzInvoiceDataRow invoiceInfo)
        {
            Guid id = invoiceInfo["invoiceID"].GuidValue;
            if (dictPaymentInvoices.ContainsKey(id))
            {
                return dictPaymentInvoices[id] as TzPaymentDetailInfo;
            }

            throw new Exception("Invoice not found");
        }

        private TzInvoiceDataRow FindInvoiceInfo(Guid invoiceID)
        {
            if (invoices.ContainsID(invoiceID))
            {
                return invoices.Find(invoiceID);
            }

            throw new Exception("TzInvoiceDataRow not found");
        }

        /// <summary>
        /// Loads one grid row's payment values into the detail boxes, or clears them for null. The
        /// pay and rate locks keep de_toPay_Changed from recalculating while both pay boxes are
        /// written, and the pay-controls lock does the same for text, discount and write-off. The
        /// difference box is written after unlocking, so its handler updates the difference state
        /// and percentage.
        /// </summary>
        private void FillCalcControls(DataRow row)
        {
            if (row != null)
            {
                Guid invoiceID = (Guid)row["invoiceID"];
                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                m_LockRate.Lock();
                m_LockPay.Lock();

                de_InvoiceCurrency_Pay.DecimalValue = invInfo["toPay"].DecimalValue;
                de_AccountCurrency_Pay.DecimalValue = invInfo["toPayKC"].DecimalValue;
                de_InvoiceRate.DecimalValue = info["exchangeRate"].DecimalValue;

                m_LockRate.Unlock();
                m_LockPay.Unlock();


                m_LockPayControls.Lock();

                tb_PayText.Text = invInfo["text"].StringTrimValue;


                // For new KCAccountFCInvoice payments whose key-currency amount differs from the
                // invoice's key-currency balance, the account box is recomputed with rounding. The
                // pay-controls lock is still held, so this display value is not written back to
                // the payment detail.
                if (m_LockPay.Unlocked && EditorTypeCurrency == EditorType.KCAccountFCInvoice && this.TransactionInfo["transactionID"].GuidValue == Guid.Empty)
                {
                    if (invInfo["toPayKC"].DecimalValue != info["balance"].DecimalValue)
                        de_AccountCurrency_Pay.DecimalValue = TzFormat.CalcAmount(de_InvoiceCurrency_Pay.DecimalValue, de_InvoiceRate.DecimalValue, info["currencyUnit"].DecimalValue, toRoundKC);
                }

                de_Disc.DecimalValue = invInfo["discount"].DecimalValue;
                de_WriteOff.DecimalValue = invInfo["writeOff"].DecimalValue;

                m_LockPayControls.Unlock();

                de_PayDiff.DecimalValue = invInfo["difference"].DecimalValue;
            }
            else
            {
                // Clearing leaves the account-currency pay box unchanged.
                de_InvoiceRate.DecimalValue = 0m;

                tb_PayText.Text = String.Empty;

                de_InvoiceCurrency_Pay.DecimalValue = 0m;

                de_Disc.DecimalValue = 0m;
                de_WriteOff.DecimalValue = 0m;

                de_PayDiff.DecimalValue = 0m;
            }
        }

        private void SetParty(int partyID)
        {
            be_Party.SelectedID = partyID;
        }

        /// <summary>
        /// Leaves the combo unchanged when no item has the ID, for example -1.
        /// </summary>
        private void SetSelectedCurrency(int currencyID)
        {
            foreach (TzCurrencyDataRow info in ce_Currencies.Items)
            {
                if (info.PKey.IntValue == currencyID)
                {
                    ce_Currencies.SelectedItem = info;
                    return;
                }
            }
        }

        /// <summary>
        /// Sends one IsDefault row, holding table, filter enum and value, to the server to change a
        /// default account.
        /// </summary>
        private void SetDefault(TzIsDefaultFilter filter, int value)
        {
            TzQuery query = new TzQuery(this, TzCommand.IsDefault_Update);

            DataTable dt_IsDefault = query.DS.Tables.Add("IsDefault");
            dt_IsDefault.Columns.Add("defEnum", typeof(int));
            dt_IsDefault.Columns.Add("defTable", typeof(int));
            dt_IsDefault.Columns.Add("defValue", typeof(int));

            DataRow dr = dt_IsDefault.NewRow();
            dr["defTable"] = (int)TzTable.IsDefault;
            dr["defEnum"] = (int)filter;
            dr["defValue"] = value;
            dt_IsDefault.Rows.Add(dr);

            TzClient.Manager.Query(query);
            query.Dispose();
        }

        /// <summary>
        /// Amount still to pay: balanceFC minus discount and write-off, e.g. 1000 - 20 - 0 = 980.
        /// </summary>
        private decimal CalcTotalPay(TzPaymentDetailInfo info, TzInvoiceDataRow manualInfo)
        {
            return manualInfo["balanceFC"].DecimalValue - info["discount"].DecimalValue - info["writeOff"].DecimalValue;
        }

        private void CheckSaveEnabled()
        {
            SaveEnabled = AllowSaveEnabled();
        }

        /// <summary>
        /// Stores both pay boxes on the single selected invoice and marks it edited, so a restoring
        /// reload keeps the values. The difference is what remains after the pay amount: balanceFC
        /// 1000 with discount 20 and pay 900 gives 980 - 900 = 80. Writing de_PayDiff runs
        /// CalculateDifference through its handler unless pay controls are locked.
        /// </summary>
        private void CalculatePayment()
        {
            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                dg_Invoice.BeginUpdate();

                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                invInfo.IsEditedManually = true;

                de_PayDiff.DecimalValue = CalcTotalPay(invInfo, info) - de_InvoiceCurrency_Pay.DecimalValue;

                invInfo["toPayKC"].Value = de_AccountCurrency_Pay.DecimalValue;
                invInfo["toPay"].Value = de_InvoiceCurrency_Pay.DecimalValue;

                // update datatable value

                row["toPayFC"] = invInfo["toPay"].DecimalValue;

                dg_Invoice.EndUpdate();
            }

            CheckSaveEnabled();
        }

        /// <summary>
        /// Stores the discount box on the selected invoice and recomputes the difference, which
        /// shrinks as the discount grows.
        /// </summary>
        private void CalculateDiscount()
        {
            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                dg_Invoice.BeginUpdate();

                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                invInfo.IsEditedManually = true;

                invInfo["discount"].Value = de_Disc.DecimalValue;

                row["discountFC"] = invInfo["discount"].DecimalValue;

                de_PayDiff.DecimalValue = CalcTotalPay(invInfo, info) - de_InvoiceCurrency_Pay.DecimalValue;

                dg_Invoice.EndUpdate();
            }

            CheckSaveEnabled();
        }

        /// <summary>
        /// Same as CalculateDiscount, for the write-off amount.
        /// </summary>
        private void CalculateWriteOff()
        {
            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                dg_Invoice.BeginUpdate();

                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);


                invInfo.IsEditedManually = true;

                invInfo["writeOff"].Value = de_WriteOff.DecimalValue;

                row["writeOffFC"] = invInfo["writeOff"].DecimalValue;

                de_PayDiff.DecimalValue = CalcTotalPay(invInfo, info) - de_InvoiceCurrency_Pay.DecimalValue;

                dg_Invoice.EndUpdate();
            }

            CheckSaveEnabled();
        }

        /// <summary>
        /// Stores the difference and enables the transfer controls only while it is nonzero. The
        /// percentage is relative to the open amount, rounded to two places, and hidden when zero:
        /// 80 of 980 gives 8.16%.
        /// </summary>
        private void CalculateDifference()
        {
            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                invInfo["difference"].Value = de_PayDiff.DecimalValue;

                PayDifferenceEnabled = de_PayDiff.DecimalValue != 0m;

                btn_Discount.Enabled = de_Disc.Enabled = PayDifferenceEnabled;

                decimal sum = CalcTotalPay(invInfo, info);
                decimal percent = sum == 0m ? 0m : decimal.Round(100 * de_PayDiff.DecimalValue / sum, 2);
                lbl_PayDiffPercent.Text = percent == 0m ? String.Empty : percent.ToString() + "%";
            }

            CheckSaveEnabled();
        }

        /// <summary>
        /// Averages the ticked invoices' rates into the payment rate box. This runs only when the
        /// account currency equals a non-key invoice currency and the rate lock is free. An invoice
        /// with no partial payments yet (balanceFC equal to totalAmountFC) but a changed
        /// key-currency balance first gets its rate recomputed from the unconfirmed balances. Rates
        /// 1.10 and 1.20 average to 1.15.
        /// </summary>
        private void SetAverageInvoicesExchangeRate()
        {
            int moneyCurFID = MoneyAccountInfo["currencyFID"].IntValue;
            int invCurFID = InvoiceCurrencyInfo.PKey.IntValue;

            if (moneyCurFID != -1 && moneyCurFID == invCurFID && invCurFID != keyCurrencyFID && !m_LockRate.Locked)
            {
                decimal total = 0;
                int count = 0;
                decimal exchangeRate = 0;

                foreach (DataRow row in dg_Invoice.dt_Invoice.Rows)
                {
                    if ((bool)row["selected"])
                    {
                        Guid invoiceID = (Guid)row["invoiceID"];
                        TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);

                        exchangeRate = info["exchangeRate"].DecimalValue;

                        decimal balanceKC = info["notConfirmedBalance"].DecimalValue;
                        decimal balanceFC = info["notConfirmedBalanceFC"].DecimalValue;

                        decimal totalAmountKC = info["totalAmount"].DecimalValue;
                        decimal totalAmountFC = info["totalAmountFC"].DecimalValue;

                        // if balanceFC == totalAmountFC, no partial payments (originally known in invoices) were done yet ...
                        if (balanceFC == totalAmountFC)
                        {
                            if (totalAmountKC != balanceKC)
                            {
                                decimal unit = info["currencyUnit"].DecimalValue;
                                exchangeRate = TzFormat.CalcRate(balanceKC, balanceFC, unit, decimal.One);

                                info["exchangeRate"].Value = exchangeRate;
                            }
                        }

                        total += exchangeRate;
                        count++;
                    }
                }

                if (count > 0)
                {
                    decimal averageRate = total / count;

                    de_PaymentRate.DecimalValue = averageRate;
                }
            }
        }

        /// <summary>
        /// Derives the editor mode, the visible fields and the currency labels. A money account
        /// without a currency, with an empty pay amount, takes the invoice currency. Mode and
        /// visibility change only when account, invoice and key currency are all known, while label
        /// parameters and the save check update in every case.
        /// </summary>
        private void SetCurrencies()
        {
            if (!this.m_LocStringsPrepared)
            {
                return;
            }

            string payCode = String.Empty;
            string acountCode = String.Empty;

            int invoiceCurrencyFID = InvoiceCurrencyInfo.PKey.IntValue;

            int accountCurrencyFID = MoneyAccountInfo[TzAccountFilter.CurrencyFID].IntValue;

            if (accountCurrencyFID == -1 && de_PayAmount.DecimalValue == 0 && invoiceCurrencyFID != -1)
            {
                accountCurrencyFID = invoiceCurrencyFID;
            }

            if (accountCurrencyFID != -1 && invoiceCurrencyFID != -1 && this.keyCurrencyFID != -1)
            {
                // Each run with all three currencies known clears the entered total pay amount.
                de_PayAmount.DecimalValue = 0;

                // Account = invoice = key gives KC; account = invoice but not key gives FC;
                // account = key but not invoice gives KCAccountFCInvoice; anything else gives
                // None.
                if (accountCurrencyFID == invoiceCurrencyFID && accountCurrencyFID == keyCurrencyFID)
                {
                    this.EditorTypeCurrency = EditorType.KC;
                }
                else if (accountCurrencyFID == invoiceCurrencyFID)
                {
                    this.EditorTypeCurrency = EditorType.FC;
                }
                else if (accountCurrencyFID == keyCurrencyFID)
                {
                    this.EditorTypeCurrency = EditorType.KCAccountFCInvoice;
                }
                else
                {
                    this.EditorTypeCurrency = EditorType.None;
                }

                isInvoiceCurrencyKey = invoiceCurrencyFID == keyCurrencyFID && invoiceCurrencyFID != -1;


                // The key-currency total shows when account and invoice currency differ or the
                // invoice is in key currency. The FC total shows when they differ or the invoice
                // is foreign. So KC mode shows only the first, FC mode only the second, and
                // KCAccountFCInvoice both.
                de_TotalPay.Visible = lbl_TotalPayAmount.Visible = accountCurrencyFID != invoiceCurrencyFID || invoiceCurrencyFID == keyCurrencyFID;
                de_TotalPayFC.Visible = lbl_TotalPayAmountFC.Visible = accountCurrencyFID != invoiceCurrencyFID || invoiceCurrencyFID != keyCurrencyFID;

                lbl_PaymentRate.Visible = de_PaymentRate.Visible = EditorTypeCurrency == EditorType.FC;

                // The account-currency pay field and the invoice rate are shown only when the two
                // currencies differ.
                bool differentCurrency = accountCurrencyFID != invoiceCurrencyFID;
                de_AccountCurrency_Pay.Visible = differentCurrency;
                de_InvoiceRate.Visible = differentCurrency;
                lbl_AccountCurrency_Pay.Visible = differentCurrency;
                lbl_InvoiceRate.Visible = differentCurrency;

                if (accountCurrencyFID == invoiceCurrencyFID && invoiceCurrencyFID == keyCurrencyFID)
                {
                    acountCode = payCode = this.InvoiceCurrencyInfo[TzCurrencyFilter.Iso4217Code].StringTrimValue;
                    de_PaymentRate.DecimalValue = 1m;
                }
                else if (accountCurrencyFID == invoiceCurrencyFID || accountCurrencyFID == keyCurrencyFID)
                {
                    acountCode = payCode = this.InvoiceCurrencyInfo[TzCurrencyFilter.Iso4217Code].StringTrimValue;
                }
                else
                {
                    acountCode = payCode = this.InvoiceCurrencyInfo[TzCurrencyFilter.Iso4217Code].StringTrimValue;
                    // Reached only when the account currency differs from both invoice and key
                    // currency.
                    if (this.isInvoiceCurrencyKey)
                    {
                        acountCode = this.MoneyAccountInfo[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
                    }
                    if (invoiceCurrencyFID == keyCurrencyFID)
                    {
                        de_PaymentRate.DecimalValue = MoneyAccountInfo[TzAccountFrnFilter.Rate].DecimalValue;
                    }
                }

                // Reruns the tick logic for the single selected row, so its amounts follow the new
                // mode.
                if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
                    dg_Invoice_AfterRowEdited(dg_Invoice.SelectedRowIndexes[0], "selected");
            }

            lbl_AccountCurrency_Pay.Param = MoneyAccountInfo[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
            lbl_InvoiceCurrency_Pay.Param = InvoiceCurrencyInfo[TzCurrencyFilter.Iso4217Code].StringTrimValue;

            lbl_TotalPayAmount.Param = this.keyCurrencyCode;

            lbl_TotalPayAmountFC.Param = acountCode;

            lbl_PayAmount.Param = payCode;
            lbl_Disc.Param = payCode;
            lbl_Write.Param = payCode;
            lbl_PayDiff.Param = payCode;

            CheckSaveEnabled();
        }

        /// <summary>
        /// Expands the default posting text for one invoice through TzJokerManager, using the
        /// TzPaymentJokers placeholders.
        /// </summary>
        private string ParseDefaultText(TzInvoiceDataRow drInvoice)
        {
            return TzJokerManager.GetString(this.defaultPostingText, typeof(TzPaymentJokers), drInvoice);
        }

        private void UpdateParties()
        {

        }

        /// <summary>
        /// Ensures at least one posting exists, aimed at the chosen money account or at -1 when
        /// none is selected.
        /// </summary>
        public override void OnFillPostings(Transaction transaction)
        {
            base.OnFillPostings(transaction);
            if (transaction.Postings.Count == 0)
            {
                Posting targetPosting = new Posting();
                targetPosting.AccountFID = be_MoneyAccount.SelectedID == null ? -1 : (int)be_MoneyAccount.SelectedID;
                transaction.AddPosting(targetPosting);
            }
        }
        /// <summary>
        /// Copies the first posting's account code and amount into the money account box and the
        /// pay amount.
        /// </summary>
        public override void OnLoadPostings(Transaction transaction)
        {
            base.OnLoadPostings(transaction);
            if (transaction.Postings.Count > 0)
            {
                string text = transaction.Postings[0][TzPostingFrnFilter.AccountCode].StringTrimValue;
                if (!string.IsNullOrEmpty(text))
                    be_MoneyAccount.EditText = text;
                de_PayAmount.DecimalValue = transaction.Postings[0].Amount;
            }
        }

        #region Control Events

        /// <summary>
        /// The fee label shows the money account's currency code once both an invoice currency and
        /// an account are chosen, and stays blank otherwise.
        /// </summary>
        private void RefreshFeeCode()
        {
            string feeCode = "";
            if (InvoiceCurrencyInfo.ID != -1 && MoneyAccountInfo.ID != -1)
                feeCode = MoneyAccountInfo[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
            lbl_CurrencyCode.Text = feeCode;
        }

        /// <summary>
        /// Shows the account name and balance: the key-currency balance for key-currency accounts
        /// and the foreign balance otherwise. It then recomputes currencies and the fee label.
        /// </summary>
        private void MoneyAccountInfo_OnUpdate(object sender, EventArgs e)
        {
            tb_MoneyAccountName.Text = MoneyAccountInfo["name"].StringTrimValue;

            // isKCAccount decides which of the two balances is formatted.
            tb_MoneyAccountBalance.Text = MoneyAccountInfo["isKCAccount"].BooleanValue ?
                TzFormat.ConvertCurrencyToString(MoneyAccountInfo["balance"].DecimalValue) :
                TzFormat.ConvertCurrencyToString(MoneyAccountInfo["balanceFC"].DecimalValue);

            SetCurrencies();

            RefreshFeeCode();
        }

        /// <summary>
        /// Context-menu action that opens the single selected invoice in the sub form, with the
        /// debtor editor for customers and the creditor editor for suppliers.
        /// </summary>
        private void ShowInvoiceClick_OnClick(object sender, EventArgs e)
        {
            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];
                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzTransactionEditorType editorType = TzTransactionEditorType.Unknown;

                switch (this.PersonRole)
                {
                    case TzPersonRole.Customer:
                        editorType = TzTransactionEditorType.Debtor;
                        break;
                    case TzPersonRole.Supplier:
                        editorType = TzTransactionEditorType.Creditor;
                        break;
                    default:
                        throw new Exception("TODO");
                }

                TransactionForm.SubForm.IsInvoiceOpenedFromPayment = true;
                TransactionForm.SubForm.GetTransaction(editorType, TzTransactionType.Invoice, info.Guid, null, FillAction.None, false);
            }
        }

        /// <summary>
        /// Moves the current difference into the discount. Writing de_Disc runs CalculateDiscount,
        /// which recomputes the difference. With balanceFC 1000, discount 0 and pay 900 the
        /// difference is 100; after the click the discount is 100 and the difference is 900 - 900 =
        /// 0, which is added to the pay box. If the difference did not change, it is cleared
        /// directly.
        /// </summary>
        private void btn_Discount_Click(object sender, EventArgs e)
        {
            decimal baseValue = de_PayDiff.DecimalValue;
            de_Disc.DecimalValue += baseValue;

            if (baseValue != de_PayDiff.DecimalValue)
                de_InvoiceCurrency_Pay.DecimalValue += de_PayDiff.DecimalValue;
            else
            {
                de_PayDiff.DecimalValue = 0m;
                PayDifferenceEnabled = false;
            }
        }

        /// <summary>
        /// Moves the difference into the write-off. CalculateWriteOff recomputes the difference
        /// through the handler, and it is then forced to zero and the transfer controls are
        /// disabled.
        /// </summary>
        private void btn_WriteOff_Click(object sender, EventArgs e)
        {
            de_WriteOff.DecimalValue += de_PayDiff.DecimalValue;
            de_PayDiff.DecimalValue = 0m;
            PayDifferenceEnabled = false;
        }

        /// <summary>
        /// Stores the chosen number range's ID on the transaction.
        /// </summary>
        private void be_NumberRange_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.be_NumberRange.SelectedItem != null)
            {
                TzDataRow row = this.be_NumberRange.SelectedItem.Tag as TzDataRow;
                this.TransactionInfo[TzTransactionFrnFilter.NumRangeFID].Value = row.ID;
            }
        }

        /// <summary>
        /// Copies the chosen currency into InvoiceCurrencyInfo, or resets it when nothing is
        /// chosen; the grid is refiltered only while the currency lock is free.
        /// </summary>
        private void ce_Currencies_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ce_Currencies.SelectedIndex != -1)
            {
                (this.ce_Currencies.SelectedItem as TzCurrencyDataRow).CopyTo(this.InvoiceCurrencyInfo);
            }
            else
            {
                this.InvoiceCurrencyInfo.Reset();
            }

            if (m_LockCurrency.Unlocked)
                OnInvoiceCurrencyUpdate();
        }

        /// <summary>
        /// Imports the selected account into MoneyAccountInfo and loads its postings, or resets it
        /// when nothing is selected, and then calls InvokeUpdate on it.
        /// </summary>
        private void be_MoneyAccount_SelectedItemChanged(object sender, EventArgs e)
        {
            AllreadyStarted = true;

            if (be_MoneyAccount.SelectedIndex != -1)
            {
                this.MoneyAccountInfo.Import(be_MoneyAccount.SelectedRow, false);
                this.GetPostings(this.MoneyAccountInfo);
            }
            else
            {
                this.MoneyAccountInfo.Reset();
            }
            this.MoneyAccountInfo.InvokeUpdate();
        }

        /// <summary>
        /// Reloads postings for the current account whenever the box gains focus.
        /// </summary>
        void be_MoneyAccount_Enter(object sender, EventArgs e)
        {
            if (this.be_MoneyAccount.SelectedIndex != -1)
            {
                this.GetPostings(this.MoneyAccountInfo);
            }
        }

        /// <summary>
        /// Only updates PartyRow and the info text; invoices are reloaded when the box loses focus.
        /// </summary>
        private void be_Party_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.be_Party.SelectedItem != null)
            {
                this.PartyRow.Import(this.be_Party.SelectedRow, false);
            }
            else
            {
                this.PartyRow.Reset();
            }
            this.tb_InvoicePartyInfo.Text = this.PartyRow[TzPartyFilter.PartyInfo].StringTrimValue;
        }

        // Tak kak invoices obnovlyayutsa ot setki interfeysa

        private void be_Party_Leave(object sender, EventArgs e)
        {
            // Reloads invoices when the party changed since the box gained focus and the party
            // lock is free. FillTransaction also calls this directly with a null sender.
            AllreadyStarted = true;

            if (m_LockParty.Unlocked && this.selectedPartyFID != this.PartyRow.ID)
            {
                this.GetInvoices(false);

                this.RefreshFeeCode();
            }
        }

        /// <summary>
        /// Records the party shown on entry for comparison in be_Party_Leave.
        /// </summary>
        void be_Party_Enter(object sender, EventArgs e)
        {
            selectedPartyFID = this.PartyRow.ID;
        }

        /// <summary>
        /// Flags a discount account that differs from the default. The flag is cleared only in
        /// OnSaveTransaction, so switching back to the default still keeps it set.
        /// </summary>
        private void be_Discount_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!lockerSaveDefault)
            {
                int discountAccountFID = be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID;
                if (defDiscountAccountFID != discountAccountFID)
                {
                    isDiscountAccountChanged = true;
                }
            }
        }

        /// <summary>
        /// Write-off counterpart of be_Discount_SelectedIndexChanged.
        /// </summary>
        private void be_WriteOff_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!lockerSaveDefault)
            {
                int writeOffAccountFID = be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID;
                if (defWriteOffAccountFID != writeOffAccountFID)
                {
                    isWriteOffAccountChanged = true;
                }
            }
        }

        /// <summary>
        /// Reloads invoices without restoring ticks, except while FillTransaction runs.
        /// </summary>
        private void chb_ShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (lockerSaveDefault)
                return;

            GetInvoices(false);
        }

        /// <summary>
        /// The tolerance date follows the document date, so new transactions reload invoices and
        /// restore their ticks; ignored while pay controls are locked.
        /// </summary>
        private void dtp_DocumentDate_ValueChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
                return;

            if (TransactionInfo.IsNew)
            {
                // NOTA BENE Inache poteryalis' galki
                GetInvoices(true);
            }

        }

        /// <summary>
        /// Only re-evaluates saving; the search for matching invoices starts when the box loses
        /// focus.
        /// </summary>
        private void de_PayAmount_TextChanged(object sender, EventArgs e)
        {
            AllreadyStarted = true;

            CheckSaveEnabled();
        }

        /// <summary>
        /// Starts the invoice search when a positive amount is entered for a new transaction, the
        /// currency mode is known and the grid has rows.
        /// </summary>
        private void de_PayAmount_Leave(object sender, EventArgs e)
        {
            if (de_PayAmount.DecimalValue > 0 && this.EditorTypeCurrency != EditorType.None && this.TransactionInfo.Guid == Guid.Empty && dg_Invoice.dt_Invoice.Rows.Count > 0)
            {
                StartSearch();
            }
        }

        /// <summary>
        /// Keeps the invoice-currency and account-currency pay boxes consistent for the single
        /// selected invoice, then stores both through CalculatePayment. m_LockPay is held while the
        /// other box is written, so that write does not re-enter this handler.
        /// </summary>
        private void de_toPay_Changed(object sender, EventArgs e)
        {
            // Marks the editor as started even when the change came from code and the handler
            // returns early.
            AllreadyStarted = true;

            if (m_LockPayControls.Locked)
                return;

            if (m_LockPay.Locked)
                return;

            if (dg_Invoice.SelectedRowIndexes.Count != 1)
                return;

            m_LockPay.Lock();


            TzTextBox _de_toPay = (TzTextBox)sender;

            decimal rate = 1;
            DataRow selectedRow = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
            Guid invoiceID = (Guid)selectedRow["invoiceID"];
            TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);

            // From the invoice-currency box outside FC mode, the account amount is the invoice
            // amount times the invoice rate, rounded in KCAccountFCInvoice mode: 100 times 1.1
            // gives 110. In FC mode the rate box is used instead.
            if (_de_toPay == de_InvoiceCurrency_Pay)
            {
                if (EditorTypeCurrency != EditorType.FC)
                {
                    rate = info["exchangeRate"].DecimalValue;
                    if (EditorTypeCurrency == EditorType.KCAccountFCInvoice)
                    {
                        this.de_AccountCurrency_Pay.DecimalValue = TzFormat.CalcConvertion(de_InvoiceCurrency_Pay.DecimalValue * rate, this.toRoundKC);
                    }
                    else
                    {
                        de_AccountCurrency_Pay.DecimalValue = de_InvoiceCurrency_Pay.DecimalValue * rate;
                    }
                }
                else if (EditorTypeCurrency == EditorType.FC)
                {
                    de_AccountCurrency_Pay.DecimalValue = de_InvoiceCurrency_Pay.DecimalValue * de_InvoiceRate.DecimalValue;
                }
            }
            else if (_de_toPay == de_AccountCurrency_Pay)
            {
                // From the account-currency box, the account amount is forced to 0 when there is
                // no invoice amount. In KCAccountFCInvoice mode the implied rate is account amount
                // times unit divided by invoice amount (110 times 1 / 100 = 1.1), stored on the
                // invoice and shown when it differs.
                if (de_InvoiceCurrency_Pay.DecimalValue == 0M)
                {
                    de_AccountCurrency_Pay.DecimalValue = 0m;
                }
                else
                {
                    if (EditorTypeCurrency == EditorType.KCAccountFCInvoice)
                    {
                        rate = de_AccountCurrency_Pay.DecimalValue * info["currencyUnit"].DecimalValue / de_InvoiceCurrency_Pay.DecimalValue;
                    }
                    if (info["exchangeRate"].DecimalValue != rate)
                    {
                        info["exchangeRate"].Value = rate;
                        this.de_InvoiceRate.DecimalValue = rate;
                    }
                }
            }

            // Stores both pay amounts and the new difference on the invoice before the lock is
            // released.
            CalculatePayment();
            m_LockPay.Unlock();

        }

        /// <summary>
        /// Rounds the discount when discount rounding is on in KC mode, but only while the box is
        /// not focused, so typing is not disturbed. The rewrite fires this handler once more before
        /// CalculateDiscount runs.
        /// </summary>
        private void de_Disc_TextChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
                return;

            decimal conv = TzFormat.CalcConvertion(de_Disc.DecimalValue, toRoundDiscount && this.EditorTypeCurrency == EditorType.KC);
            if (conv != de_Disc.DecimalValue && !de_Disc.Focused)
                de_Disc.DecimalValue = conv;

            CalculateDiscount();
        }

        /// <summary>
        /// Ignored during programmatic fills; otherwise stores the write-off on the selected
        /// invoice.
        /// </summary>
        private void de_WriteOff_TextChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
                return;

            AllreadyStarted = true;

            CalculateWriteOff();
        }

        /// <summary>
        /// Ignored during programmatic fills; otherwise stores the difference and updates its
        /// controls.
        /// </summary>
        private void de_PayDiff_TextChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
                return;

            AllreadyStarted = true;

            CalculateDifference();
        }

        /// <summary>
        /// Stores the trimmed text on the single selected invoice and mirrors it into the grid row.
        /// </summary>
        private void tb_PayText_TextChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
                return;

            AllreadyStarted = true;

            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                dg_Invoice.BeginUpdate();

                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;
                Guid invoiceID = (Guid)row["invoiceID"];

                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                invInfo["text"].Value = tb_PayText.Text.Trim(); // { трим лишних пробелов в конце текста}

                row["text"] = invInfo["text"].Value;

                dg_Invoice.EndUpdate();
            }
        }

        /// <summary>
        /// The details group is enabled only for a single selected row that is ticked; during
        /// locked bulk updates it is disabled without loading values.
        /// </summary>
        private void dg_Invoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_LockPayControls.Locked)
            {
                this.gb_InvoiceDetails.Enabled = false;
                return;
            }

            if (dg_Invoice.SelectedRowIndexes.Count == 1 && dg_Invoice.SelectedRowIndexes[0] != -1)
            {
                DataRow row = dg_Invoice.DataSource[dg_Invoice.SelectedRowIndexes[0]].Row;

                bool selected = Convert.ToBoolean(row["selected"]);
                gb_InvoiceDetails.Enabled = selected;

                FillCalcControls(row);
            }
            else
            {
                gb_InvoiceDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Applies a tick change in the "selected" column to the invoice's payment detail; other
        /// columns are ignored. Ticking takes a nonzero grid toPayFC with any nonzero write-off and
        /// discount, or else pays the open amount. Unticking zeroes pay and difference but keeps
        /// discount and write-off. Empty text gets the default posting text, and then the detail
        /// controls and save state are refreshed.
        /// </summary>
        private void dg_Invoice_AfterRowEdited(int rowIndex, string columnName)
        {
            if (columnName == "selected")
            {
                dg_Invoice.BeginUpdate();

                try
                {
                    DataRow row = dg_Invoice.DataSource[rowIndex].Row;
                    Guid invoiceID = (Guid)row["invoiceID"];

                    bool selected = Convert.ToBoolean(row["selected"]);

                    TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                    info["selected"].Value = selected;

                    TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                    if (selected)
                    {
                        // получение значений из таблицы маловероятно так как пользователь имеет возможность задать значения редактируя таблицу напрямую
                        if ((decimal)row["toPayFC"] != 0)
                        {
                            invInfo["toPay"].Value = row["toPayFC"];
                            if ((decimal)row["writeOffFC"] != 0)
                                invInfo["writeOff"].Value = row["writeOffFC"];
                            if ((decimal)row["discountFC"] != 0)
                                invInfo["discount"].Value = row["discountFC"];
                        }
                        else
                        {
                            invInfo["toPay"].Value = CalcTotalPay(invInfo, info);
                        }

                        // Paying the whole foreign balance takes the stored key-currency balance
                        // exactly: balanceFC 1000 with balance 1085 gives 1085 whatever the rate.
                        // Partial amounts are converted, and rounded for new transactions.
                        decimal toPayKC = invInfo["toPay"].DecimalValue == info["balanceFC"].DecimalValue ? info["balance"].DecimalValue : TzFormat.CalcAmount(invInfo["toPay"].DecimalValue, info["exchangeRate"].DecimalValue, info["currencyUnit"].DecimalValue, false);

                        if (this.TransactionInfo["transactionID"].GuidValue == Guid.Empty && invInfo["toPay"].DecimalValue != info["balanceFC"].DecimalValue)
                            invInfo["toPayKC"].Value = TzFormat.CalcConvertion(toPayKC, toRoundKC);
                        else
                            invInfo["toPayKC"].Value = toPayKC;
                    }
                    else
                    {
                        invInfo["toPayKC"].Value = 0m;
                        invInfo["toPay"].Value = 0m;
                        invInfo["difference"].Value = 0m;
                    }

                    row["toPayFC"] = invInfo["toPay"].DecimalValue;
                    if (invInfo["text"].StringTrimValue == String.Empty)
                    {
                        invInfo["text"].Value = ParseDefaultText(info);
                        row["text"] = invInfo["text"].Value;
                    }

                    FillCalcControls(row);

                    CheckSaveEnabled();

                    gb_InvoiceDetails.Enabled = selected;
                }
                finally
                {
                    dg_Invoice.EndUpdate();
                }
            }
        }

        private void dg_Invoice_MouseDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Colours the amount columns blue for a nonnegative invoice total and red for a negative
        /// one.
        /// </summary>
        private void dg_Invoice_DrawRowEvent(TzRowReadOnly row)
        {
            if (Convert.ToDecimal(row["totalAmountFC"].Value) >= 0)
            {
                row["totalAmountFC"].ForeColor = Color.Blue;
                row["balanceFC"].ForeColor = Color.Blue;
                row["discountFC"].ForeColor = Color.Blue;
                row["writeOffFC"].ForeColor = Color.Blue;
                row["toPayFC"].ForeColor = Color.Blue;
            }
            else
            {
                row["totalAmountFC"].ForeColor = Color.Red;
                row["balanceFC"].ForeColor = Color.Red;
                row["discountFC"].ForeColor = Color.Red;
                row["writeOffFC"].ForeColor = Color.Red;
                row["toPayFC"].ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Saves the tolerance to the user settings and reloads invoices, since the discount date
        /// in the query depends on it; ticks are not restored.
        /// </summary>
        private void de_Tolerance_ValueChanged(object sender, EventArgs e)
        {
            AllreadyStarted = true;

            TzClient.UserConfig.ManualPaymentSettings.Save(this);

            this.GetInvoices(false);
        }

        /// <summary>
        /// Acts only when the mode stayed None. It warns when a key-currency invoice would be paid
        /// from a foreign-currency account, a mix that SetCurrencies maps to None.
        /// </summary>
        private void be_MoneyAccount_Leave(object sender, EventArgs e)
        {
            if (this.EditorTypeCurrency != EditorType.None)
                return;

            int invCurFID = InvoiceCurrencyInfo.ID;
            int accCurFID = MoneyAccountInfo[TzAccountFilter.CurrencyFID].IntValue;

            if (invCurFID != -1 && accCurFID != -1 && invCurFID == this.keyCurrencyFID && accCurFID != this.keyCurrencyFID)
            {
                MessageBox.Show(TzLocalization.CreateText(103317, "It's not allowed to pay a key currency invoice trough a foreign currency account"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Reacts only to cancelling the search wait window; other wait windows are ignored here.
        /// </summary>
        void TzFormWaitMessage_Cancelled(object sender, TzFormWaitEventArgs args)
        {
            if (args.id == TzWaitEnum.Search)
            {
                args.cancel = true;
                StopSearch();
            }
        }

        #endregion events

        /// <summary>
        /// For unsaved transactions with a party, reloads invoices when the following-fiscal-year
        /// filter changes while the box is enabled.
        /// </summary>
        private void chb_ShowInvoicesOfFollowingFY_CheckedChanged(object sender, EventArgs e)
        {
            if (TransactionInfo.Guid == Guid.Empty)
            {
                if (this.chb_ShowInvoicesOfFollowingFY.Enabled && PartyRow.ID != -1)
                    this.GetInvoices(false);
            }
        }

        #region class - Search

        /// <summary>
        /// Carries a TzResult as event arguments for ResultHandler.
        /// </summary>
        public class ResultEventArgs
        {
            public readonly TzResult result;
            public ResultEventArgs(TzResult result)
            {
                this.result = result;
            }
        }

        /// <summary>
        /// Combination of indices into the static list_toPay decimal list. Sum adds the referenced
        /// amounts. hashCode weights the indices by powers of Mnog in list order, so indices 2 then
        /// 5 give 2 x 1 + 5 x 10 = 52.
        /// </summary>
        class TzSum
        {
            public ulong hashCode;
            public decimal Sum
            {
                get
                {
                    decimal sum = 0;
                    foreach (int index in list)
                    {
                        sum += list_toPay[index];
                    }
                    return sum;
                }
            }
            public List<int> list = new List<int>();
            public TzSum(TzSum sum, int index)
            {
                if (sum != null)
                {
                    list.AddRange(sum.list);
                }
                if (index != -1)
                {
                    AddIndex(index);
                }
            }
            private void AddIndex(int index)
            {
                int n = 0;
                foreach (int i in list)
                {
                    if (i > index)
                        break;
                    n++;
                }
                list.Add(index);
                hashCode = 0;
                int m = 1;
                foreach (int i in list)
                {
                    hashCode += (ulong)(i * m);
                    m *= Mnog;
                }
            }
            public bool ContainsIndex(int index)
            {
                return list.Contains(index);
            }
            public override string ToString()
            {
                string ret = Sum.ToString() + " [";
                for (int i = 0; i < list.Count; i++)
                {
                    ret += list[i].ToString() + (i == list.Count - 1 ? string.Empty : ",");
                }
                return ret + "]";
            }
            public static List<decimal> list_toPay = null;
            public static int Mnog = 10;
        }

        /// <summary>
        /// One distinct invoice amount and how many invoices have it. The outer instance owns one
        /// child per possible multiplicity, so amount 50 with count 3 holds children for 50, 100
        /// and 150. A child's MaxAmount is amount times its count; the outer's is that of its last
        /// child, the full amount times count.
        /// </summary>
        class TzAmount
        {
            private decimal amount;
            private int count;

            private bool isChild;

            public decimal Amount
            {
                get
                {
                    return amount;
                }
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public decimal MaxAmount
            {
                get
                {
                    if (!isChild)
                        return amounts[amounts.Count - 1].MaxAmount;
                    else
                        return Amount * Count;
                }
            }
            public List<TzAmount> amounts = new List<TzAmount>();
            public TzAmount(decimal amount, int count)
            {
                this.amount = amount;
                this.count = count;

                for (int i = 1; i <= count; i++)
                {
                    amounts.Add(new TzAmount(amount, i, true));
                }
            }
            /// <summary>
            /// Child constructor; it marks the instance as a child whatever flag is passed in.
            /// </summary>
            public TzAmount(decimal amount, int count, bool isChild)
            {
                this.amount = amount;
                this.count = count;

                this.isChild = true;
            }

            public override string ToString()
            {
                return Math.Round(amount * count, 2) + "  [" + amount.ToString() + "/" + count.ToString() + "]";
            }
        }

        /// <summary>
        /// One candidate choice of TzAmount children; as SearchForBestSum builds it, there is at
        /// most one child per distinct amount. Sum adds their MaxAmount values, and the copy
        /// constructor copies the references of another list's entries.
        /// </summary>
        class TzAmountList
        {
            public decimal Sum
            {
                get
                {
                    decimal sum = 0;
                    foreach (TzAmount amount in list)
                    {
                        sum += amount.MaxAmount;
                    }
                    return sum;
                }
            }

            public List<TzAmount> list = new List<TzAmount>();

            public TzAmountList(TzAmountList amount)
            {
                if (amount != null)
                {
                    foreach (TzAmount a in amount.list)
                    {
                        list.Add(a);
                    }
                }
            }

            public void Add(TzAmount amount)
            {
                list.Add(amount);
            }
        }

        public delegate void ResultHandler(ResultEventArgs args);

        /// <summary>
        /// Search target and chosen invoice amounts, one entry per invoice to tick. IsPayed needs
        /// an exact match, and NotPayed is the rest: target 500 with entries 200 and 200 leaves
        /// 100.
        /// </summary>
        public class TzResult
        {
            public decimal toPay;
            private decimal Sum
            {
                get
                {
                    decimal sum = 0;
                    foreach (decimal p in list)
                    {
                        sum += p;
                    }
                    return sum;
                }
            }
            public bool IsPayed
            {
                get
                {
                    return Sum == toPay;
                }
            }
            public decimal NotPayed
            {
                get
                {
                    return toPay - Sum;
                }
            }
            public List<decimal> list = new List<decimal>();
            public TzResult(decimal toPay)
            {
                this.toPay = toPay;
            }
        }
        /// <summary>
        /// Distinct open amounts with their capped counts, built by StartSearch and read by the
        /// search. The list itself is the lock object shared by the UI and search threads.
        /// </summary>
        List<TzAmount> list_toPay = new List<TzAmount>();

        /// <summary>
        /// Search target, copied from the pay amount box when the search starts.
        /// </summary>
        decimal userPayAmount = 0;

        /// <summary>
        /// Picks invoices whose open amounts add up to the entered pay amount. Each grid invoice's
        /// open amount is stored in info.Tag and counted per distinct value, and negative amounts
        /// are summed separately. Counts are capped so that amount times count plus the negatives
        /// stays within the target, and amounts where not even one fits are dropped. If everything
        /// fits, the whole set is taken without searching.
        /// </summary>
        private void StartSearch()
        {
            StopSearch();

            userPayAmount = de_PayAmount.DecimalValue;

            int curInv = 0;

            lock (list_toPay)
            {
                list_toPay.Clear();
                Dictionary<decimal, int> list_toPayCount = new Dictionary<decimal, int>();
                for (int iRow = 0; iRow < dg_Invoice.dt_Invoice.Rows.Count; iRow++)
                {
                    DataRow row = dg_Invoice.DataSource[iRow].Row;
                    Guid invoiceID = (Guid)row["invoiceID"];

                    TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                    TzPaymentDetailInfo dInfo = FindPaymentInvoice(info);

                    decimal toPayControl = CalcTotalPay(dInfo, info);

                    // info.Tag carries the open amount to FinishSearch, which matches rows by it.
                    info.Tag = toPayControl;

                    if (!list_toPayCount.ContainsKey(toPayControl))
                        list_toPayCount.Add(toPayControl, 0);
                    list_toPayCount[toPayControl]++;
                }

                decimal totalAmountLess = 0;
                // Negative open amounts are summed so that every fit test below already accounts
                // for them.
                for (int iRow = 0; iRow < dg_Invoice.dt_Invoice.Rows.Count; iRow++)
                {
                    DataRow row = dg_Invoice.DataSource[iRow].Row;
                    Guid invoiceID = (Guid)row["invoiceID"];

                    TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                    TzPaymentDetailInfo dInfo = FindPaymentInvoice(info);

                    decimal toPayControl = CalcTotalPay(dInfo, info);

                    if (toPayControl < decimal.Zero)
                        totalAmountLess += toPayControl;
                }

                List<decimal> list_delete = new List<decimal>();
                Dictionary<decimal, int> list_add = new Dictionary<decimal, int>();

                // With target 500 and no negatives, amount 200 held by three invoices is capped at
                // two (400 fits, 600 does not), and an amount of 600 is dropped.
                foreach (decimal price in list_toPayCount.Keys)
                {
                    int count = 0;
                    for (int j = 1; j <= list_toPayCount[price]; j++)
                    {
                        if (!(price * j + totalAmountLess <= userPayAmount))
                            break;
                        count = j;
                    }
                    if (count != list_toPayCount[price])
                    {
                        list_delete.Add(price);
                        if (count != 0)
                            list_add.Add(price, count);
                    }
                }
                foreach (decimal price in list_delete)
                {
                    list_toPayCount.Remove(price);
                }
                foreach (decimal price in list_add.Keys)
                {
                    list_toPayCount.Add(price, list_add[price]);
                }

                decimal totalAmount = 0;
                foreach (decimal price in list_toPayCount.Keys)
                {
                    if (price > 0)
                        totalAmount += price * list_toPayCount[price];
                }

                foreach (decimal price in list_toPayCount.Keys)
                {
                    list_toPay.Add(new TzAmount(price, list_toPayCount[price]));
                }

                // Negative amounts are included only when everything adds up exactly; otherwise
                // only nonnegative amounts are taken and FinishSearch fills the rest.
                if (totalAmount + totalAmountLess == userPayAmount || totalAmount <= userPayAmount)
                {
                    result = new TzResult(userPayAmount);
                    bool force = totalAmount + totalAmountLess == userPayAmount;
                    foreach (TzAmount amount in list_toPay)
                    {
                        if (amount.Amount >= decimal.Zero || force)
                        {
                            for (int i = 1; i <= amount.Count; i++)
                            {
                                result.list.Add(amount.Amount);
                            }
                        }
                    }
                    FinishSearch();
                    return;
                }

                curInv = list_toPay.Count;
            }

            // More than one distinct amount runs on a background thread behind a cancellable wait
            // window; a single amount is searched synchronously.
            if (curInv > 1)
            {
                searchThread = new Thread(SearchThreadMethod);
                searchThread.IsBackground = true;
                searchThread.Start();

                client.ShowWaitMessage(TransactionForm, TzLocalization.CreateText(520063, "Please wait..."), TzLocalization.CreateText(109328, "Search invoices to pay"), TzWaitOptionsEnum.Increase, true, TzWaitEnum.Search);
            }
            else
            {
                SearchMethod();
                FinishSearch();
            }
        }

        /// <summary>
        /// Hides the search wait window and drops the thread reference. It is called before each
        /// new search, from FinishSearch and on teardown.
        /// </summary>
        private void StopSearch()
        {
            if (searchThread != null)
            {
                client.HideWaitMessage(TzWaitEnum.Search);

                if ((searchThread.ThreadState & ThreadState.Running) == 0)
                {
                    searchThread.Abort();
                }

                searchThread = null;
            }
        }

        /// <summary>
        /// Applies the search result on the UI thread. Each grid row whose open amount occurs in
        /// the result is ticked and consumes one occurrence, so with two invoices of 200 and one
        /// result entry of 200 only the first row is ticked; all other rows are unticked. Every row
        /// then runs the tick logic. If the result falls short, the remainder is spread over
        /// unticked invoices from the oldest date.
        /// </summary>
        private void FinishSearch()
        {
            try
            {
                List<decimal> list_count = new List<decimal>();
                foreach (decimal i in result.list)
                {
                    list_count.Add(i);
                }

                dg_Invoice.BeginUpdate();

                List<int> list_checked = new List<int>();

                for (int iRow = 0; iRow < dg_Invoice.dt_Invoice.Rows.Count; iRow++)
                {
                    DataRow row = dg_Invoice.DataSource[iRow].Row;
                    Guid invoiceID = (Guid)row["invoiceID"];

                    TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                    decimal toPayControl = (decimal)info.Tag;
                    TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);

                    bool ok = list_count.Contains(toPayControl);

                    if (ok)
                    {
                        list_count.Remove(toPayControl);

                        bool allInvoiceAmount = toPayControl == invInfo["payAmount"].DecimalValue;

                        invInfo["toPay"].Value = toPayControl;

                        // Rows paid in full at a rate other than 1 skip this step; AfterRowEdited
                        // below takes the stored key-currency balance for them.
                        if (info["exchangeRate"].DecimalValue == 1m || !allInvoiceAmount)
                        {
                            decimal toPayKC = TzFormat.CalcAmount(invInfo["toPay"].DecimalValue, info["exchangeRate"].DecimalValue, info["currencyUnit"].DecimalValue, false);

                            if (this.TransactionInfo["transactionID"].GuidValue == Guid.Empty)
                                invInfo["toPayKC"].Value = TzFormat.CalcConvertion(toPayKC, toRoundKC);
                            else
                                invInfo["toPayKC"].Value = toPayKC;
                        }

                        list_checked.Add(iRow);
                    }
                    else
                    {
                        invInfo["toPayKC"].Value = 0m;
                        invInfo["toPay"].Value = 0m;
                        invInfo["difference"].Value = 0m;
                    }

                    row["toPayFC"] = invInfo["toPay"].DecimalValue;

                    if (invInfo["text"].StringTrimValue == String.Empty)
                    {
                        invInfo["text"].Value = ParseDefaultText(info);
                        row["text"] = invInfo["text"].Value;
                    }

                    row["selected"] = ok;
                    info["selected"].Value = ok;

                    this.dg_Invoice_AfterRowEdited(iRow, "selected");
                }

                if (!result.IsPayed)
                {
                    // Fill least invoices with amount more that the rest of the sum to be payed
                    Dictionary<DateTime, List<int>> byDates = new Dictionary<DateTime, List<int>>(); // DateTime - Index Invoice
                    for (int iRow = 0; iRow < dg_Invoice.dt_Invoice.Rows.Count; iRow++)
                    {
                        if (list_checked.Contains(iRow))
                            continue;

                        DataRow row = dg_Invoice.DataSource[iRow].Row;
                        Guid invoiceID = (Guid)row["invoiceID"];

                        TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                        decimal toPayControl = (decimal)info.Tag;

                        DateTime date = info["invoiceDate"].DateValue;
                        if (!byDates.ContainsKey(date))
                        {
                            byDates.Add(date, new List<int>());
                        }
                        byDates[date].Add(iRow);

                    }
                    if (byDates.Count > 0)
                    {
                        List<DateTime> dates = new List<DateTime>(byDates.Keys);
                        dates.Sort();

                        decimal last = result.NotPayed;
                        for (int i = 0; i < dates.Count && last > 0; i++)
                        {
                            for (int j = 0; j < byDates[dates[i]].Count; j++)
                            {
                                int iRow = byDates[dates[i]][j];
                                DataRow row = dg_Invoice.DataSource[iRow].Row;
                                Guid invoiceID = (Guid)row["invoiceID"];

                                TzInvoiceDataRow info = FindInvoiceInfo(invoiceID);
                                decimal toPayControl = (decimal)info.Tag;

                                // When some invoices were already matched, only invoices at least
                                // as large as the remainder are used, so the remainder lands on
                                // one partly paid invoice. With 200 left, an invoice of 150 is
                                // skipped, and one with open balance 250 pays 200 with a
                                // difference of 50. With no match at all, invoices are taken in
                                // date order until the remainder is used up.
                                if (result.list.Count != 0 && toPayControl < last)
                                    continue;

                                TzPaymentDetailInfo invInfo = FindPaymentInvoice(info);
                                decimal sum = Math.Min(last, toPayControl);
                                invInfo["toPay"].Value = sum;
                                last -= sum;
                                invInfo["difference"].Value = info["balanceFC"].DecimalValue - invInfo["toPay"].DecimalValue;

                                decimal toPayKC = TzFormat.CalcAmount(invInfo["toPay"].DecimalValue, info["exchangeRate"].DecimalValue, info["currencyUnit"].DecimalValue, false);
                                if (this.TransactionInfo["transactionID"].GuidValue == Guid.Empty)
                                    invInfo["toPayKC"].Value = TzFormat.CalcConvertion(toPayKC, toRoundKC);
                                else
                                    invInfo["toPayKC"].Value = toPayKC;

                                row["toPayFC"] = invInfo["toPay"].DecimalValue;
                                if (invInfo["text"].StringTrimValue == String.Empty)
                                {
                                    invInfo["text"].Value = ParseDefaultText(info);
                                    row["text"] = invInfo["text"].Value;
                                }
                                row["selected"] = true;
                                info["selected"].Value = true;
                                if (last <= 0)
                                    break;
                            }
                        }
                    }
                }
                dg_Invoice.EndUpdate();

                CheckSaveEnabled();
            }
            finally
            {
                StopSearch();
            }
        }

        Thread searchThread = null;

        /// <summary>
        /// Background search body: it waits briefly, searches, and always queues FinishSearch to
        /// the UI thread through BeginInvoke. An abort is reset so the finally block still runs,
        /// other exceptions are shown, and a failing BeginInvoke is ignored.
        /// </summary>
        private void SearchThreadMethod()
        {
            try
            {
                Thread.Sleep(100);

                SearchMethod();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
            }
            finally
            {
                try
                {
                    this.BeginInvoke(new NullEventHandler(FinishSearch));
                }
                catch (Exception)
                { //Can't do anything
                }
            }
        }

        private void SearchMethod()
        {
            lock (list_toPay)
            {
                result = new TzResult(userPayAmount);
                // With more than twelve distinct amounts, Search returns at once and leaves the
                // result empty, so FinishSearch fills invoices purely by date, oldest first.
                bool isDynamic = list_toPay.Count > 12;

                Search(ref result, isDynamic);
            }
        }
        /// <summary>
        /// Enumerates combinations of distinct amounts by size, stopping once one reaches the
        /// target exactly. Each combination is then evaluated with SearchForBestSum, the largest
        /// sum within the target is kept, and the winner is expanded into one result entry per
        /// invoice.
        /// </summary>
        public void Search(ref TzResult result, bool isDynamic)
        {
            if (list_toPay.Count == 0)
                return;
            if (isDynamic)
                return;

            List<List<int>> list_all = new List<List<int>>();

            for (int i = 1; i <= list_toPay.Count; i++)
            {
                List<int> currentList = new List<int>();
                bool finished = false;
                SearchAll_Perebor(0, i, ref currentList, ref list_all, ref finished);
                if (finished)
                    break;
            }

            TzAmountList finalList = null;

            for (int i = 0; i < list_all.Count; i++)
            {
                List<int> currentList = list_all[i];
                TzAmountList currentAmountList = SearchForBestSum(currentList);

                if (finalList == null || currentAmountList.Sum > finalList.Sum)
                {
                    finalList = currentAmountList;
                }
                decimal? Sum = finalList?.Sum;
                if (Sum == userPayAmount)
                    break;
            }

            if (finalList != null)
            {
                foreach (TzAmount amount in finalList.list)
                {
                    for (int i = 1; i <= amount.Count; i++)
                    {
                        result.list.Add(amount.Amount);
                    }
                }
            }
        }


        /// <summary>
        /// Builds partial selections over the given distinct amounts. For each amount it extends
        /// every earlier selection with each multiplicity that still fits, and also starts
        /// selections with that amount alone. With target 500, amounts 200 (two invoices) and 100
        /// (one): the first step gives 200 and 400, and the second extends 400 by 100 to 500.
        /// Returns null when nothing fits.
        /// </summary>
        private TzAmountList SearchForBestSum(List<int> list)
        {
            List<TzAmountList> list_all_temp = new List<TzAmountList>();

            TzAmountList finalList = null;

            int count = list_all_temp.Count;

            for (int i = 0; i < list.Count; i++)
            {
                if (finalList != null && finalList.Sum == userPayAmount)
                    break;

                for (int j = 0; j < count; j++)
                {
                    if (finalList != null && finalList.Sum == userPayAmount)
                        break;

                    foreach (TzAmount amount in list_toPay[list[i]].amounts)
                    {
                        if (finalList != null && finalList.Sum == userPayAmount)
                            break;

                        if (list_all_temp[j].Sum + amount.MaxAmount <= userPayAmount)
                        {
                            TzAmountList amountList = new TzAmountList(list_all_temp[j]);
                            amountList.Add(amount);
                            list_all_temp.Add(amountList);
                            if (finalList == null || amountList.Sum > finalList.Sum)
                            {
                                finalList = amountList;
                            }
                        }
                    }
                }
                foreach (TzAmount amount in list_toPay[list[i]].amounts)
                {
                    if (amount.MaxAmount <= userPayAmount)
                    {
                        TzAmountList amountList = new TzAmountList(null);
                        amountList.Add(amount);
                        list_all_temp.Add(amountList);
                        if (finalList == null || amountList.Sum > finalList.Sum)
                        {
                            finalList = amountList;
                        }
                    }
                }
                count = list_all_temp.Count;
            }

            return finalList;
        }

        /// <summary>
        /// Recursively collects ascending index combinations of exactly count distinct amounts into
        /// list_allResults, and stops all recursion when one combination reaches the target. It
        /// returns early when the remaining indices cannot complete a combination: with 5 amounts,
        /// count 3, one index chosen and index 4 next, two are needed but only one remains.
        /// </summary>
        private void SearchAll_Perebor(int index, int count, ref List<int> list_currentResult, ref List<List<int>> list_allResults, ref bool finished)
        {
            if (index >= list_toPay.Count | finished || count - list_currentResult.Count > list_toPay.Count - index)
                return;

            list_currentResult.Add(index);

            if (list_currentResult.Count == count)
            {
                list_allResults.Add(new List<int>());

                for (int i = 0; i < list_currentResult.Count; i++)
                {
                    list_allResults[list_allResults.Count - 1].Add(list_currentResult[i]);
                }

                TzAmountList finalList = SearchForBestSum(list_currentResult);

                if (finalList != null && finalList.Sum == userPayAmount)
                {
                    finished = true;
                    return;
                }

                list_currentResult.RemoveAt(list_currentResult.Count - 1);
            }
            SearchAll_Perebor(index + 1, count, ref list_currentResult, ref list_allResults, ref finished);
            if (list_currentResult.Count > 0)
            {
                index = list_currentResult[list_currentResult.Count - 1];
                list_currentResult.RemoveAt(list_currentResult.Count - 1);
                SearchAll_Perebor(index + 1, count, ref list_currentResult, ref list_allResults, ref finished);
            }
        }

        /*
            Все методы, присутствующие в классе, не адаптированны к количеству инвойсов. 
            Большее количество инвойсов приводит к ошибке.
            Причина ошибки: количество порождаемых результатов стремиться к бесконечности.
            (зависит от того есть ли решение или нету)
         */

        #endregion class - Search
    }
}
