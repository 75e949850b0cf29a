/*
 * Sets up a Windows Forms editor for invoice and note transactions that extends the compound
 * transaction editor with an invoice header above the inherited postings grid. InitEditor builds
 * the controls and localized captions, creates the currency calculator that links the key-currency
 * total, the foreign total and the exchange rate, registers three boxes with the client's
 * integration manager, and wires every event. The InvoiceType setter then reshapes the header for
 * one of four kinds. It shows or hides controls, fixes the sign of both totals, switches the party
 * search between debtor and creditor, and rebinds the calculator. The FirstButtonState setter
 * drives the posting button caption and the level combo. All of these members share the
 * InvoiceInfo and PartyInfo rows and the event lockers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor.Controls.SearchBox;
using PelvaTor.Controls.SearchBox.SubControls;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        #region varialbles

        protected GLAccountButtonEdit be_GLAccounts;
        protected PartySearchControl partySearchControl;
        protected TzRadioButton rb_Invoice;
        protected TzRadioButton rb_Note;
        protected TzCheckBox chb_ExchRate;
        protected TzCheckBox chb_Autorized;
        protected TzCheckBox chb_NoReminders;
        protected TzButton btn_FirstPosting;
        protected TzLabel lbl_By;
        protected TzLabel lbl_FreeInvoiceNum;
        protected TzLabel lbl_PayslipCode;
        protected TzLabel lbl_InvoiceTotalFC;
        protected TzLabel lbl_InvoiceKeyCurrency;
        protected TzLabel lbl_AccCurrency;
        protected TzLabel lbl_Level;
        protected TzLabel lbl_InvoiceTerms;
        protected TzLabel lbl_InvoiceTotal;
        protected TzLabel lbl_InvoiceText;
        protected TzLabel lbl_InvoiceDate;
        protected ClickLabel lbl_InvoiceNum;
        protected TzLabel lbl_DueDate;
        protected ComboBox ce_By;
        protected ComboBox ce_Terms;
        protected ClickLabel ll_BankAccountInfo;
        protected TzTextBox tb_FreeInvoiceNum;
        protected TzTextBox tb_PayslipCode;
        protected ClickLabel ll_PartyInfo;
        protected AutoExpandTextBox tb_InvoiceText;
        protected TzComboBox cb_Level;
        protected Panel panel_Invoice;
        protected TzTextBox de_ExchangeRate;
        protected TzTextBox de_Total;
        protected TzTextBox de_KeyTotal;
        protected TzTextBox de_InvoiceNum;
        protected TzDateTimePicker dtp_InvoiceDate;
        protected TzDateTimePicker dtp_DueDate;
        protected CurrencyUnitControl invUnitControl;
        protected VATButtonEditSpec be_InvoiceVAT;
        protected ClickLabel lbl_InvoiceVATPercent;
        //
        // BarCode
        //
        protected TzLabel lbl_InvoiceBarCode;
        protected TzTextBox tb_InvoiceBarCode;
        /// <summary>
        /// Not created by the designer; InitEditor takes it from partySearchControl.SearchBox
        /// before any handler is attached to it.
        /// </summary>
        private PartySearchBox be_Parties;
        private TzMenuItem mi_SwapInvoiceNumbers;
        /// <summary>
        /// Shown only for purchase invoices. It is enabled only when the header is enabled, the
        /// button state is SaveInvoice, the invoice has no payments and at least one posting
        /// exists.
        /// </summary>
        private TzToolStripDropDownButton tdb_SaveAndAccrue;

        private TzToolStripSplitButton tdb_DocuWare;
        private ToolStripSeparator tsp_SaveAndAccrue;
        private TzMenuItem mi_SingleAccrual;
        private TzMenuItem mi_PeriodicalAccrual;

        /// <summary>
        /// Created in InitEditor with fixed localization IDs and English fallbacks;
        /// FirstButtonState copies their LocalizationID into the TextID of the labels and the
        /// button.
        /// </summary>
        TzLocalizationString locTotal;
        TzLocalizationString locTotalOpen;
        TzLocalizationString locFirstPosting;
        TzLocalizationString locUpdatePosting;
        TzLocalizationString locSaveInvoice;

        // данные

        Party PartyInfo = new Party();
        /// <summary>
        /// The current invoice record; an empty invoiceID Guid marks an invoice that has no id yet,
        /// as IsNewInvoice and FirstButtonState test.
        /// </summary>
        TzDataRow InvoiceInfo = new TzInvoiceDataRow();
        PayMethod GLAccount;
        TzArrayList m_SavedPostings;
        TzPayTermInfo PayTermInfo = new TzPayTermInfo();

        /// <summary>
        /// m_LockType is held while the InvoiceType setter rewrites the radio buttons, totals and
        /// visibility, and released before control settings are reloaded.
        /// </summary>
        TzEventLocker m_LockType = new TzEventLocker(true);
        TzEventLocker m_LockPayslip = new TzEventLocker(true);
        TzEventLocker m_LockDate = new TzEventLocker(true);
        TzEventLocker m_LockText = new TzEventLocker(true);
        TzEventLocker m_lockHeader = new TzEventLocker(false);
        /// <summary>
        /// Setting InvoiceAllreadyStarted to false also clears isNeedUpdateInvoicePosting.
        /// </summary>
        bool invoiceAllreadyStarted = false;
        bool isNeedUpdateInvoicePosting = false;
        bool isShowWarningMessage = true;

        /// <summary>
        /// Format mask with a single placeholder, so by default the value is used unchanged.
        /// </summary>
        String defInvoiceTextMask = "{0}";

        String lastFreeNum = String.Empty;

        String defaultPostingText1 = String.Empty;
        String defaultPostingText2 = String.Empty;

        // состояния
        TzInvoiceTransactionEditor.InvoiceButtonState m_InvoiceButtonState;

        TzInvoiceType m_InvoiceType;

        /// <summary>
        /// Created only when TzClient.Instance exists; the InvoiceType setter unbinds it before
        /// rewriting the totals and binds it again afterwards.
        /// </summary>
        CurrencyCalculator m_Calculator;
        bool isNumbersSwaped = false;
        TzDataRow clearInvoice;
        int defInvoiceNum;
        string defFreeInvoiceNum;

        protected TzLabel lbl_Remarks;
        protected TzTextBox tb_Remarks;

        bool autoChangeInvoiceType = true;
        #endregion

        /// <summary>
        /// True while the row's invoiceID is Guid.Empty.
        /// </summary>
        public bool IsNewInvoice
        {
            get
            {
                return InvoiceInfo["invoiceID"].GuidValue == Guid.Empty;
            }
        }

        /// <summary>
        /// The getter reads only the exchange rate box. The setter shows or hides the foreign total
        /// label and box, the account currency label, the rate box, the rate checkbox and the unit
        /// control together, and makes the rate box read-only whenever it is hidden.
        /// </summary>
        public bool CurrencyVisible
        {
            get
            {
                return de_ExchangeRate.Visible;
            }
            set
            {
                lbl_InvoiceTotalFC.Visible
                    = de_Total.Visible
                    = lbl_AccCurrency.Visible
                    = de_ExchangeRate.Visible
                    = chb_ExchRate.Visible = value;
                de_ExchangeRate.ReadOnly = !value;
                invUnitControl.Visible = value;
            }
        }

        /// <summary>
        /// Starts true. The setter touches be_InvoiceVAT only on a real change, so assigning the
        /// current value leaves the control as it is.
        /// </summary>
        private bool _invoiceVATVisible = true;
        public bool InvoiceVATVisible
        {
            get
            {
                return _invoiceVATVisible;
            }
            set
            {
                if (_invoiceVATVisible != value)
                {
                    _invoiceVATVisible = value;
                    be_InvoiceVAT.Visible = value;
                }
            }
        }

        /// <summary>
        /// The getter mirrors btn_FirstPosting.Enabled. Setting true enables Save-and-accrue only
        /// in SaveInvoice state with no payments and a non-empty postings list. For example, true
        /// with three postings and no payments enables it, while true with zero postings leaves it
        /// disabled. Setting false always disables both.
        /// </summary>
        public Boolean InvoiceHeaderState
        {
            get
            {
                return btn_FirstPosting.Enabled;
            }
            set
            {
                btn_FirstPosting.Enabled = value;
                tdb_SaveAndAccrue.Enabled = value && FirstButtonState == InvoiceButtonState.SaveInvoice
                    && InvoiceInfo[TzInvoiceFrnFilter.HasPayments].BooleanValue == false && Postings.Count > 0;
            }
        }

        /// <summary>
        /// Assigning the current type or None does nothing. Otherwise the settings of the old type
        /// are saved first, the new type is applied under m_LockType with the calculator unbound,
        /// and the settings of the new type are loaded last.
        /// </summary>
        public TzInvoiceType InvoiceType
        {
            get
            {
                return m_InvoiceType;
            }
            set
            {
                if ((m_InvoiceType != value) && (value != TzInvoiceType.None))
                {
                    SaveControlSettings();

                    m_InvoiceType = value;
                    Boolean autoDef = false;
                    m_LockType.Lock();

                    m_Calculator.Unbind();
                    // Invoices force both totals to be non-negative and notes force them negative,
                    // drawn in red. For example, a total of 150 becomes -150 on a credit note and
                    // 150 again on a sales invoice. A box that has focus keeps what the user
                    // typed. Sales invoices and credit notes search debtors, and purchase invoices
                    // and debit notes search creditors.
                    switch (m_InvoiceType)
                    {
                        case TzInvoiceType.SalesInvoice:
                            rb_Invoice.Checked = true;
                            chb_Autorized.Visible = false;
                            lbl_By.Visible = false;
                            ce_By.Visible = false;
                            lbl_Level.Visible = true;
                            cb_Level.Visible = true;
                            chb_NoReminders.Visible = true;
                            de_Total.ForeColor = Color.Black;
                            de_KeyTotal.ForeColor = Color.Black;
                                if (!de_Total.Focused)
                                    de_Total.DecimalValue = System.Math.Abs(de_Total.DecimalValue);

                            if (!de_KeyTotal.Focused)
                                de_KeyTotal.DecimalValue = System.Math.Abs(de_KeyTotal.DecimalValue);

                            be_Parties.PersonRole = TzPersonRole.Debitor;

                            autoDef = false;
                            break;

                        case TzInvoiceType.PurchaseInvoice:
                            rb_Invoice.Checked = true;
                            chb_Autorized.Visible = true;
                            lbl_By.Visible = true;
                            ce_By.Visible = true;
                            lbl_Level.Visible = false;
                            cb_Level.Visible = false;
                            chb_NoReminders.Visible = false;
                            de_Total.ForeColor = Color.Black;
                            de_KeyTotal.ForeColor = Color.Black;
                                if (!de_Total.Focused)
                                    de_Total.DecimalValue = System.Math.Abs(de_Total.DecimalValue);

                            if (!de_KeyTotal.Focused)
                                de_KeyTotal.DecimalValue = System.Math.Abs(de_KeyTotal.DecimalValue);

                            be_Parties.PersonRole = TzPersonRole.Creditor;

                            autoDef = true;
                            break;

                        case TzInvoiceType.CreditNote:
                            rb_Note.Checked = true;
                            chb_Autorized.Visible = false;
                            lbl_By.Visible = false;
                            ce_By.Visible = false;
                            lbl_Level.Visible = true;
                            cb_Level.Visible = true;
                            chb_NoReminders.Visible = true;
                            de_Total.ForeColor = Color.Red;
                            de_KeyTotal.ForeColor = Color.Red;
                                if (!de_Total.Focused)
                                    de_Total.DecimalValue = - System.Math.Abs(de_Total.DecimalValue);

                            if (!de_KeyTotal.Focused)
                                de_KeyTotal.DecimalValue = - System.Math.Abs(de_KeyTotal.DecimalValue);

                            be_Parties.PersonRole = TzPersonRole.Debitor;

                            autoDef = false;
                            break;

                        case TzInvoiceType.DebitNote:
                            rb_Note.Checked = true;
                            chb_Autorized.Visible = true;
                            lbl_By.Visible = true;
                            ce_By.Visible = true;
                            lbl_Level.Visible = false;
                            cb_Level.Visible = false;
                            chb_NoReminders.Visible = false;
                            de_Total.ForeColor = Color.Red;
                            de_KeyTotal.ForeColor = Color.Red;
                                if (!de_Total.Focused)
                                    de_Total.DecimalValue = - System.Math.Abs(de_Total.DecimalValue);

                            if (!de_KeyTotal.Focused)
                                de_KeyTotal.DecimalValue = - System.Math.Abs(de_KeyTotal.DecimalValue);

                            be_Parties.PersonRole = TzPersonRole.Creditor;

                            autoDef = false;
                            break;
                    }

                    // The swap preference comes from the user's transaction settings, read
                    // separately for debtor and creditor roles. The swap is only ever applied
                    // here, never undone, and only when it is wanted and has not already been
                    // done.
                    if (IsDebtor)
                        mi_SwapInvoiceNumbers.Checked = TzClient.UserConfig.TransactionSettings.swapDebtorInvoiceNumbers;
                    else
                        mi_SwapInvoiceNumbers.Checked = TzClient.UserConfig.TransactionSettings.swapCreditorInvoiceNumbers;

                    if ((mi_SwapInvoiceNumbers.Checked == true) && (isNumbersSwaped == false))
                        SwapInvoiceNumbers();

                    // autoDef is true only for purchase invoices, so the Save-and-accrue button
                    // and its separator appear for that type alone.
                    tdb_SaveAndAccrue.Visible = autoDef;
                    tsp_SaveAndAccrue.Visible = autoDef;

                    m_Calculator.Bind();

                    m_LockType.Unlock();

                    LoadControlSettings();
                }
            }
        }

        /// <summary>
        /// Returns the editor's own row object, so changes made through it affect the editor's
        /// state directly.
        /// </summary>
        public TzDataRow InvoiceRow
        {
            get
            {
                return InvoiceInfo;
            }
        }

        public bool IsDebtor
        {
            get
            {
                return PersonRole == TzPersonRole.Debitor;
            }
        }

        /// <summary>
        /// The setter resets both total labels to the plain "Total" caption. It shows the invoice
        /// VAT control only for an invoice dated before the first fiscal year. It then sets the
        /// button caption, and allows the level combo only when saving an invoice that still has no
        /// id.
        /// </summary>
        InvoiceButtonState FirstButtonState
        {
            set
            {
                m_InvoiceButtonState = value;

                lbl_InvoiceTotal.TextID = locTotal.LocalizationID;
                lbl_InvoiceTotalFC.TextID = locTotal.LocalizationID;

                if (IsNullInvoice)
                    InvoiceVATVisible = true;
                else
                    InvoiceVATVisible = false;

                switch (value)
                {
                    case InvoiceButtonState.FirstPosting:
                        btn_FirstPosting.TextID = locFirstPosting.LocalizationID;
                        cb_Level.Enabled = false;
                        break;

                    case InvoiceButtonState.UpdatePosting:
                        btn_FirstPosting.TextID = locUpdatePosting.LocalizationID;
                        cb_Level.Enabled = false;
                        break;
                    case InvoiceButtonState.SaveInvoice:
                        btn_FirstPosting.TextID = locSaveInvoice.LocalizationID;
                        cb_Level.Enabled = (InvoiceInfo["invoiceID"].GuidValue == Guid.Empty);
                        break;
                }
            }
            get
            {
                return m_InvoiceButtonState;
            }
        }

        /// <summary>
        /// True when the invoice date lies before firstFYDateFrom. IsGetNumRangesByDate returns the
        /// opposite, so such invoices do not take number ranges by date.
        /// </summary>
        bool IsNullInvoice
        {
            get
            {
                return dtp_InvoiceDate.Value < firstFYDateFrom;
            }
        }

        /// <summary>
        /// The type decides first. Sales invoices and credit notes map to Debitor, and purchase
        /// invoices and debit notes to Creditor. With no type set, the form's editor type is used,
        /// and if that does not decide either, an exception is thrown.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get
            {
                if (InvoiceType == TzInvoiceType.SalesInvoice || InvoiceType == TzInvoiceType.CreditNote)
                    return TzPersonRole.Debitor;
                else if (InvoiceType == TzInvoiceType.PurchaseInvoice || InvoiceType == TzInvoiceType.DebitNote)
                    return TzPersonRole.Creditor;
                // vor der ersten Rechnung (Aufbau der Maske): die Art der Maske im Belegfenster
                else if (TransactionForm != null && TransactionForm.TransactionEditorType == TzTransactionEditorType.SalesInvoice)
                    return TzPersonRole.Debitor;
                else if (TransactionForm != null && TransactionForm.TransactionEditorType == TzTransactionEditorType.PurchaseInvoice)
                    return TzPersonRole.Creditor;
                else
                    throw (new Exception("PersonRole"));
            }
        }

        internal string DefaultPostingText1 { set => defaultPostingText1 = value; }
        internal string DefaultPostingText2 { set => defaultPostingText2 = value; }

        /// <summary>
        /// Applied only when the current role is Debitor, so the customer and supplier label IDs
        /// can both be assigned and only the one matching the role reaches the search control.
        /// </summary>
        int customerID
        {
            set
            {
                if (PersonRole == TzPersonRole.Debitor)
                    partySearchControl.LabelTextID = value;
            }
        }

        int supplierID
        {
            set
            {
                if (PersonRole == TzPersonRole.Creditor)
                    partySearchControl.LabelTextID = value;
            }
        }

        /// <summary>
        /// Setting true leaves isNeedUpdateInvoicePosting unchanged; setting false resets it.
        /// </summary>
        public bool InvoiceAllreadyStarted
        {
            get => invoiceAllreadyStarted;
            set
            {
                invoiceAllreadyStarted = value;

                if (value == false)
                    isNeedUpdateInvoicePosting = false;
            }
        }

        /// <summary>
        /// After the base stores the new state, posting creation is re-checked so its availability
        /// follows the add button.
        /// </summary>
        protected override TzCompoundTransactionEditor.TzButtonState AddButtonState
        {
            get
            {
                return base.AddButtonState;
            }
            set
            {
                base.AddButtonState = value;
                CheckCreatePostingEnabled();
            }
        }

        #region Constructor/Init
        /// <summary>
        /// A party flagged as not taxable for invoices turns off automatic VAT defaulting
        /// regardless of the base setting.
        /// </summary>
        public override bool VATAutoDefault
        {
            get
            {
                if (PartyInfo[TzPartyFrnFilter.IsInvoiceNotTaxable].BooleanValue == true)
                    return false;
                return base.VATAutoDefault;
            }
        }

        protected override bool IsGetNumRangesByDate
        {
            get
            {
                return !IsNullInvoice;
            }
        }

        public override TzTransactionType TransactionType
        {
            get
            {
                return TzTransactionType.Invoice;
            }
        }

        public TzInvoiceTransactionEditor() : base() { }
        public TzInvoiceTransactionEditor(TzTransactionForm form) : base(form) { }

        /// <summary>
        /// Order matters here. The base editor and the designer controls must exist before
        /// be_Parties is taken from the search control, and be_Parties must be set before the
        /// InvoiceType setter or the event wiring use it.
        /// </summary>
        protected override void InitEditor()
		{
			base.InitEditor();

            InitializeComponent();

            be_Parties = partySearchControl.SearchBox;

            // setup grid type
            dg_Postings.GridType = TzGridType.Invoice;
            dg_Postings.TransactionType = TzTransactionType.Invoice;

            isTemplateVisibility = false;
            lbl_InvoiceVATPercent.Visible = false;

            // Each caption pairs a localization ID with the English text used as a fallback.
            locTotal = new TzLocalizationString(107426, "Total");
            locTotalOpen = new TzLocalizationString(107427, "Total Open");
            locFirstPosting = new TzLocalizationString(107428, "First Posting");
            locUpdatePosting = new TzLocalizationString(107429, "UpdatePosting");
            locSaveInvoice = new TzLocalizationString(107430, "Save Invoice");

            // Gives the due date picker the warning text shown when the due date is earlier than
            // the invoice date.
            dtp_DueDate.SetOtherDate(new TzLocalizationString(107447, "Date is less then invoice date!"));
            m_PostingType = TzPostingType.Invoice;

            // Records the designed size of the editor.
            defWidth = Width;
            defHeight = Height;

            InvoiceType = TzInvoiceType.None;
            InvoiceInfo.Reset();

            // The key currency and the GL account info both report updates through their handlers;
            // PartyInfo and InvoiceInfo are reset so the editor starts with no party and no
            // invoice id.
            KeyCurrency.OnUpdate += new EventHandler(KeyCurrencyInfo_OnUpdate);
            PartyInfo.Reset();
            GLAccount = new PayMethod();
            GLAccount.OnUpdate += new EventHandler(GLAccountInfo_OnUpdate);
            m_SavedPostings = new TzArrayList();
            // The level combo offers the integers 0 to 5 as its only choices.
            cb_Level.Items.Clear();
            cb_Level.Items.Add(0);
            cb_Level.Items.Add(1);
            cb_Level.Items.Add(2);
            cb_Level.Items.Add(3);
            cb_Level.Items.Add(4);
            cb_Level.Items.Add(5);
            lbl_InvoiceKeyCurrency.Text = "";
            lbl_AccCurrency.Text = "";

            // The first posting cannot be edited by hand, but a zero amount is accepted for it.
            m_AllowEditFirstPosting = false;
            m_AllowZeroFirstPosting = true;

            m_CurrencyFilter = true;
            // The header controls start disabled, and the inherited bar code field and save button
            // are hidden in this editor.
            ControlsEnabled = false;

            lbl_BarCode.Visible = false;
            tb_BarCode.Visible = false;
            btn_SaveTransaction.Visible = false; // И не нужно показываьт кнопку

            if (TzClient.Instance != null)
            {
                // инициализируем объект для расчета сумм счета в различных валютах
                m_Calculator = new CurrencyCalculator();
                // The calculator joins the unit control, the key total, the foreign total, the
                // rate box and the rate checkbox, using the client's exchange-rate flag, and
                // reports new amounts through Calculator_AmountChanged.
                m_Calculator.Setup(invUnitControl, de_KeyTotal, de_Total, de_ExchangeRate, chb_ExchRate, TzClient.Instance.Client[TzClientFilter.CurrencyExchageRate].BooleanValue);
                m_Calculator.AmountChanged += new AmountChangedEventHandler(Calculator_AmountChanged);
            }

            // Set DocuWare integration
            de_InvoiceNum.Name = TzDWIntegratorControl.InvoiceNum.ToString();
            tb_FreeInvoiceNum.Name = TzDWIntegratorControl.FreeInvoiceNum.ToString();
            tb_InvoiceBarCode.Name = TzDWIntegratorControl.InvoiceBarCode.ToString();

            client.DocuWareManager.Init(this);
            client.DocuWareManager.SetControl(TzDWControl.InvoiceNum, de_InvoiceNum);
            client.DocuWareManager.SetControl(TzDWControl.InvoiceLink, tb_FreeInvoiceNum);
            client.DocuWareManager.SetControl(TzDWControl.InvoiceBarCode, tb_InvoiceBarCode);

			// Several controls get two handlers, such as de_Total.TextChanged. Delegates run in
			// the order they were added, so each specific handler runs before the shared
			// HeaderControl_Changed handler added later.
			de_KeyTotal.Leave += new EventHandler(de_KeyTotal_Leave);
			de_Total.Leave += new EventHandler(de_Total_Leave);
			be_GLAccounts.SelectedItemChanged += new EventHandler(be_GLAccounts_SelectedItemChanged);
            de_Total.TextChanged += new EventHandler(de_Total_TextChanged);
            de_KeyTotal.TextChanged += new EventHandler(de_KeyTotal_TextChanged);
			ce_Terms.SelectedIndexChanged += new EventHandler(ce_Terms_OnSelectedIndexChanged);
			btn_FirstPosting.Click += new EventHandler(btn_FirstPosting_Click);
            dtp_InvoiceDate.ValueChanged += new EventHandler(dtp_InvoiceDate_ValueChanged);
            be_Parties.GotFocus += new EventHandler(be_Parties_GotFocus);
            be_Parties.SelectedRowChanged += new EventHandler(be_Parties_SelectedRowChanged);
            rb_Note.CheckedChanged += new EventHandler(rb_Note_CheckedChanged);
            tb_PayslipCode.LostFocus += new EventHandler(tb_PayslipCode_LostFocus);
            be_InvoiceVAT.SelectedItemChanged += new EventHandler(be_InvoiceVAT_OnSelectedIndexChanged);

            be_GLAccounts.Leave += new EventHandler(be_GLAccounts_Leave);
            dtp_InvoiceDate.Leave += new EventHandler(dtp_InvoiceDate_Leave);
            be_GLAccounts.Enter += new EventHandler(be_GLAccounts_Enter);

            tb_InvoiceText.Leave += new EventHandler(tb_InvoiceText_Leave);

            // CHANGECONTROLS
			rb_Note.CheckedChanged += new EventHandler(HeaderControl_Changed);
			de_InvoiceNum.TextChanged += new EventHandler(HeaderControl_Changed);
			dtp_InvoiceDate.ValueChanged += new EventHandler(HeaderControl_Changed);
            be_GLAccounts.SelectedItemChanged += new EventHandler(HeaderControl_Changed);
			tb_InvoiceText.TextChanged += new EventHandler(HeaderControl_Changed);
			ce_Terms.SelectedIndexChanged += new EventHandler(HeaderControl_Changed);
			dtp_DueDate.ValueChanged += new EventHandler(HeaderControl_Changed);
			chb_NoReminders.CheckedChanged += new EventHandler(HeaderControl_Changed);
			cb_Level.SelectedIndexChanged += new EventHandler(HeaderControl_Changed);
			de_Total.TextChanged += new EventHandler(HeaderControl_Changed);
            de_KeyTotal.TextChanged += new EventHandler(HeaderControl_Changed);
			chb_ExchRate.CheckedChanged += new EventHandler(HeaderControl_Changed);
			tb_PayslipCode.TextChanged += new EventHandler(HeaderControl_Changed);
			tb_FreeInvoiceNum.TextChanged += new EventHandler(HeaderControl_Changed);
			chb_Autorized.CheckedChanged += new EventHandler(HeaderControl_Changed);
			ce_By.SelectedIndexChanged += new EventHandler(HeaderControl_Changed);
			be_InvoiceVAT.SelectedItemChanged += new EventHandler(HeaderControl_Changed);
			tb_DocType.TextChanged += new EventHandler(HeaderControl_Changed);
			be_NumberRange.EditTextChanged += new EventHandler(HeaderControl_Changed);
            tb_InvoiceBarCode.TextChanged += new EventHandler(HeaderControl_Changed);
            tb_Remarks.TextChanged += new EventHandler(HeaderControl_Changed);

            lbl_InvoiceNum.LinkClicked += new LinkLabelLinkClickedEventHandler(lbl_InvoiceNum_LinkClicked);
            ce_By.SelectedIndexChanged += new EventHandler(ce_By_SelectedIndexChanged);
            chb_Autorized.CheckedChanged += new EventHandler(chb_Autorized_CheckedChanged);

            // The GL account button edit is switched to overridden click handling, and the
            // drop-down lists of the four button edits are emptied.
            be_GLAccounts.OverrideClick = true;

            be_GLAccounts.DropDownItems.Clear();
            be_Account.DropDownItems.Clear();
            be_VATCode.DropDownItems.Clear();
            be_InvoiceVAT.DropDownItems.Clear();
            // The invoice number link starts out of the tab order, and later TabStop changes are
            // reported to lbl_InvoiceNum_TabStopChanged.
            lbl_InvoiceNum.TabStop = false;
            lbl_InvoiceNum.TabStopChanged += new EventHandler(lbl_InvoiceNum_TabStopChanged);

            // The party and bank account links open the property views of the party search box and
            // the GL account button edit.
            ll_PartyInfo.LinkClicked += delegate (object s, LinkLabelLinkClickedEventArgs e) { be_Parties.ShowProperties(); };
            ll_BankAccountInfo.LinkClicked += delegate (object s, LinkLabelLinkClickedEventArgs e) { be_GLAccounts.ShowProperties(); };
		}
        #endregion

        #region Line
        private TextBox tb_QR;

        /// <summary>
        /// Start as false, null and false respectively.
        /// </summary>
        private bool isInvoiceOpenedFromPayment = false;
        private Invoice savedInvoice = null;
        private bool isPartySource = false;
        #endregion
    }
}
