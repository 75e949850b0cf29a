using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PelvaTor
{
    /// <summary>
    /// Template support from the two interfaces runs through TemplateControls, AddControls,
    /// AllowAdd, SaveTemplate, InitTemplateMode and DoneTemplateMode, and focus checks run through
    /// CheckAllowAdd; these change how AllowSaveEnabled, SaveTransaction and the date picker
    /// behave.
    /// </summary>
    public class TzSimpleTransactionEditor : TzTransactionEditor, ITemplateTransactionControl, IQFocusControl
    {
        /// <summary>
        /// Names which of the two postings carries the VAT code, the cost center or the foreign
        /// currency. In the code shown only m_CurrencyLink is ever set to Both (by SetLinks, when
        /// both accounts share one foreign currency), although CalculatePostingsAmounts also
        /// handles Both for the VAT link.
        /// </summary>
        public enum Link
        {
            None,
            Debit,
            Credit,
            Both

        }

        protected AccountButtonEdit be_CreditAccount;
        protected AccountButtonEdit be_DebitAccount;
        protected TzCostCenterButtonEdit be_CostCenter;
        protected PelriDor.TzLabel lbl_Free;
        protected PelriDor.TzLabel lbl_KeyCurrency;
        protected PelriDor.TzLabel lbl_Text;
        protected PelriDor.TzLabel lbl_AccountCurrency;
        protected PelriDor.TzRadioButton rb_DebitCostCenter;
        protected PelriDor.TzRadioButton rb_CreditCostCenter;
        protected PelriDor.TzRadioButton rb_Inclusive;
        protected PelriDor.TzRadioButton rb_Exclusive;
        protected PelriDor.TzRadioButton rb_DebitVAT;
        protected PelriDor.TzRadioButton rb_CreditVAT;
        protected PelriDor.TzGroupBox gb_LinkedVAT;
        protected PelriDor.TzGroupBox gb_LinkedCostCenter;
        protected PelriDor.TzCheckBox chb_ExchangeRate;
        protected VATButtonEditSpec be_VATCode;
        protected PelriDor.TzTextBox tb_CostCenterBalance;
        protected PelriDor.TzTextBox tb_CostCenterName;
        protected PelriDor.TzTextBox tb_CreditAccountBalance;
        protected PelriDor.TzTextBox tb_CreditAccountName;
        protected PelriDor.TzTextBox tb_DebitAccountBalance;
        protected PelriDor.TzTextBox tb_DebitAccountName;
        protected PelriDor.TzTextBox tb_Free;
        protected PelriDor.AutoExpandTextBox tb_Text;
        protected PelriDor.TzTextBox edit_Amount;
        protected PelriDor.TzTextBox edit_VATAmount;
        protected PelriDor.TzTextBox edit_ExchangeRate;
        protected PelriDor.TzTextBox edit_FCAmount;
        protected PelriDor.TzPanel panel_InclExcl;
        protected PelriDor.TzLabel lbl_BarCode;
        protected PelriDor.TzTextBox tb_BarCode;

        /// <summary>
        /// Shows the currency unit of the foreign account; CurrencyControlsVisible hides it
        /// whenever the unit is exactly one, and CalculateAmount and OnFillPostings pass its Unit
        /// into the FC conversion.
        /// </summary>
        protected PelriDor.CurrencyUnitControl unitControl;

        /// <summary>
        /// The two posting rows that are filled from loaded data, recalculated by CalculateAmount
        /// and finally exported on save; CalculateAmount tells them apart by their IsDebit column,
        /// which FillTransactionBegin and SaveTransaction set explicitly.
        /// </summary>
        private IxtaVik.TzDataRow DebitPosting;
        private IxtaVik.TzDataRow CreditPosting;
        /// <summary>
        /// Copy of the selected cost center's row; its ID is -1 after Reset, which SaveTransaction
        /// treats as "no cost center chosen".
        /// </summary>
        private IxtaVik.TzDataRow CostCenterInfo;
        /// <summary>
        /// Replaced by a fresh row on every account selection and reset when the picker is cleared;
        /// SetLinks, SetDebitCredit and SaveTransaction read currency, VAT, cost center, lock and
        /// type settings from these rows.
        /// </summary>
        private IxtaVik.TzDataRow DebitAccountInfo;
        private IxtaVik.TzDataRow CreditAccountInfo;
        /// <summary>
        /// Copy of the selected VAT code's row, or a reset row with ID -1 when none is chosen;
        /// SetDebitCredit may overwrite its rate and quote with 100.
        /// </summary>
        private IxtaVik.TzDataRow VATInfo;
        /// <summary>
        /// Built from the UserSettings table in FillTransaction; its ID is compared with account
        /// and posting currency IDs to tell key-currency accounts from foreign ones.
        /// </summary>
        private IxtaVik.TzDataRow KeyCurrencyInfo;

        private System.Data.DataTable dt_Account;
        private System.Data.DataTable dt_CostCenter;

        /// <summary>
        /// Holds the rows loaded from the Posting table; SaveTransaction replaces its contents with
        /// exactly the current debit and credit rows.
        /// </summary>
        private IxtaVik.TzArrayList Postings;

        /// <summary>
        /// -1 means "not known". m_AccCurrencyFID holds the foreign currency of the linked
        /// account(s); while it is -1, IsAllowedAccount lets every account through.
        /// </summary>
        private int m_KeyCurrencyFID = -1;
        private int m_AccCurrencyFID = -1;
        /// <summary>
        /// Side of the VAT code, the cost center and the foreign currency. They are recomputed by
        /// SetLinks, SetDebitCredit, the radio-button handlers and the loading code, and read by
        /// CalculatePostingsAmounts, CalculateAmount and FillTransactionEnd.
        /// </summary>
        private Link m_VATLink;
        private Link m_CostCenterLink;
        private Link m_CurrencyLink;

        /// <summary>
        /// Ties the amount, FC amount, exchange rate, rate checkbox and unit control together and
        /// raises AmountChanged. It is created only in InitEditor when a client exists, yet
        /// FillTransactionBegin, FillTransaction, SwapSign and others call it without a null check,
        /// so those paths need a client.
        /// </summary>
        private PelriDor.CurrencyCalculator m_PostingCalculator;
        private IxtaVik.TzPostingType m_PostingType;

        private System.Data.DataSet m_DataSet;

        /// <summary>
        /// True for a loaded posting whose currency side has a key amount but an FC amount of zero;
        /// it sets the rate checkbox, locks the FC field through SetLockFC and stops
        /// OnDocDateLeaved from fetching a new rate.
        /// </summary>
        private bool isValuation;
        /// <summary>
        /// Set only when the loaded DataSet has a TransactionLink row; while it is non-null,
        /// SaveTransaction refuses to save and shows which side of the link this transaction is.
        /// </summary>
        private IxtaVik.TzTransactionLinkDataRow dr_TransactionLink;

        /// <summary>
        /// The getter reports only the checkbox; the setter shows or hides all five currency
        /// controls together. When showing, a unit of exactly one hides the unit control and gives
        /// the rate field the full amount width; otherwise the rate field shrinks to leave room.
        /// With the designer sizes (amount 160, unit control 53) that is 160 - 53 - 4 = 103 pixels.
        /// </summary>
        private bool CurrencyControlsVisible { get => (this.chb_ExchangeRate).Visible;
            set {
                (this.chb_ExchangeRate).Visible = value;
                (this.edit_ExchangeRate).Visible = value;
                (this.lbl_AccountCurrency).Visible = value;
                (this.edit_FCAmount).Visible = value;
                (this.unitControl).Visible = value;
                if (value)
                {
                    if (this.unitControl.Unit == decimal.One)
                    {
                        (this.edit_ExchangeRate).Width = (this.edit_Amount).Width;
                        (this.unitControl).Visible = false;
                    }
                    else
                    {
                        (this.edit_ExchangeRate).Width = (this.edit_Amount).Width - (this.unitControl).Width - 4;
                        (this.unitControl).Visible = true;
                    }
                }
            } }

        /// <summary>
        /// The getter reflects only the inclusive/exclusive panel, but the setter enables or
        /// disables the VAT amount field with it.
        /// </summary>
        protected bool VATEnabled
        {
            get { return panel_InclExcl.Enabled; }
            set
            {
                panel_InclExcl.Enabled = value;
                edit_VATAmount.Enabled = value;
            }
        }

        /// <summary>
        /// Re-entry guards created unlocked. m_LockInclExcl stops recalculation from the incl/excl
        /// and VAT handlers, m_LockEvents mutes the radio-button handlers, m_LockDebit and
        /// m_LockCredit block the account handlers (also while SetLinks refills a list), and
        /// m_LockLinks stops SetLinks after its list refresh and keeps VAT selection from
        /// re-linking during loads.
        /// </summary>
        private IxtaVik.TzEventLocker m_LockInclExcl = new IxtaVik.TzEventLocker(true, null);
        private IxtaVik.TzEventLocker m_LockEvents = new IxtaVik.TzEventLocker(true, null);
        private IxtaVik.TzEventLocker m_LockDebit = new IxtaVik.TzEventLocker(true, null);
        private IxtaVik.TzEventLocker m_LockCredit = new IxtaVik.TzEventLocker(true, null);
        private IxtaVik.TzEventLocker m_LockLinks = new IxtaVik.TzEventLocker(true, null);

        /// <summary>
        /// Account IDs and text of the last successful save attempt; FillTransaction preselects
        /// them for the next new transaction when both IDs are set, and OnBeforeDiscardTransaction
        /// clears them.
        /// </summary>
        private int oldDebAccountFID = -1;
        private int oldCredAccountFID = -1;
        private string oldText = string.Empty;

        /// <summary>
        /// Liste der für die Anzeige in der Vorlagensuche relevanten Controle
        /// </summary>
        private List<System.Windows.Forms.Control> addControls = new System.Collections.Generic.List<System.Windows.Forms.Control>();

        /// <summary>
        /// Liste der für die Speicherung in einer Vorlage relevanten Control;
        /// </summary>
        private List<System.Windows.Forms.Control> templateControls = new System.Collections.Generic.List<System.Windows.Forms.Control>();

        /// <summary>
        /// Raised by SaveTransaction instead of a real save while template mode is running and a
        /// handler is attached.
        /// </summary>
        public event EventHandler SaveTemplate;

        /// <summary>
        /// Assigning a new DataSet disposes the previous one, so no other code may keep using the
        /// old copy once FillTransaction has replaced it.
        /// </summary>
        public System.Data.DataSet DS
        {
            get { return m_DataSet; }
            set
            {
                if (m_DataSet != null)
                {
                    m_DataSet.Dispose();
                }
                m_DataSet = value;
            }
        }

        public override IxtaVik.TzTransactionType TransactionType
        {
            get { return IxtaVik.TzTransactionType.SimpleTransaction; }
        }

        /// <summary>
        /// The template list is read when a template is stored, and the shorter addControls list
        /// marks the three fields shown in template search; both arrays take the control fields as
        /// they are at construction time.
        /// </summary>
        public TzSimpleTransactionEditor(TzTransactionForm form)
            : base(form)
        {
            templateControls.AddRange(new System.Windows.Forms.Control[] { this.rb_CreditCostCenter
                                                                             , this.rb_DebitCostCenter
                                                                             , this.rb_Exclusive
                                                                             , this.rb_Inclusive
                                                                             , this.be_VATCode
                                                                             , this.tb_Text
                                                                             , this.be_CreditAccount
                                                                             , this.be_DebitAccount
                                                                             , this.edit_Amount
                                                                             , this.edit_FCAmount
                                                                             , this.dtp_DocumentDate
                                                                             , this.tb_DocType
                                                                             , this.tb_Free
                                                                             , this.be_CostCenter
                                                                             , this.btn_SaveTransaction
                                                                             , this.rb_CreditVAT
                                                                             , this.rb_DebitVAT
                                                                             , this.be_NumberRange
                                                                             , this.edit_ExchangeRate});

            addControls.AddRange(new System.Windows.Forms.Control[] { this.be_CreditAccount, this.be_DebitAccount, this.edit_Amount });
        }

        /// <summary>
        /// Order matters: the base editor is prepared first, InitializeComponent then creates the
        /// controls, and only after that can the handlers below be attached and the calculator
        /// bound to the controls.
        /// </summary>
        protected override void InitEditor()
        {
            base.InitEditor();

            InitializeComponent();

            // The editor's default size is recorded and it is marked as not resizable;
            // WithAccountsForm enables the separate accounts form for this editor.
            isTemplateVisibility = true;

            defWidth = Width;
            defHeight = Height;
            sizable = false;
            WithAccountsForm = true;

            m_PostingType = IxtaVik.TzPostingType.Posting;

            // All info rows start empty, with their IDs taken as -1 by the rest of the code, so
            // the link and validation logic works before anything is loaded.
            DebitPosting = new IxtaVik.TzDataRow(IxtaVik.TzTable.Posting);
            CreditPosting = new IxtaVik.TzDataRow(IxtaVik.TzTable.Posting);
            DebitAccountInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);
            CreditAccountInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);
            CostCenterInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Costcenter);
            VATInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.VAT);
            KeyCurrencyInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Currency);

            Postings = new IxtaVik.TzArrayList();

            // The number range picker does not autocomplete; FillTransaction selects the default
            // range or the stored one itself.
            be_NumberRange.AutoComplete = false;

            be_VATCode.DataRefreshed += new IxtaVik.NullEventHandler(be_VATCode_DataRefreshed);
            be_VATCode.SelectedItemChanged += new EventHandler(be_VATCode_OnSelectedIndexChanged);

            // The specific account and cost-center handlers are attached before
            // Control_TextChanged on the same events, so the info rows are already updated when
            // Control_TextChanged asks AllowSaveEnabled whether saving is allowed.
            be_CreditAccount.SelectedItemChanged += new EventHandler(be_CreditAccount_SelectedIndexChanged);
            be_DebitAccount.SelectedItemChanged += new EventHandler(be_DebitAccount_SelectedIndexChanged);
            be_CostCenter.SelectedItemChanged += new EventHandler(be_CostCenter_SelectedIndexChanged);

            tb_DocType.TextChanged += new EventHandler(this.tb_DocType_TextChanged);
            rb_Inclusive.CheckedChanged += new EventHandler(this.rb_InclExcl_CheckedChanged);
            rb_Exclusive.CheckedChanged += new EventHandler(this.rb_InclExcl_CheckedChanged);

            rb_DebitVAT.CheckedChanged += new EventHandler(this.rb_DebitCreditVAT_CheckedChanged);
            rb_CreditVAT.CheckedChanged += new EventHandler(this.rb_DebitCreditVAT_CheckedChanged);

            rb_DebitCostCenter.CheckedChanged += new EventHandler(this.rb_DebitCreditCostCenter_CheckedChanged);
            rb_CreditCostCenter.CheckedChanged += new EventHandler(this.rb_DebitCreditCostCenter_CheckedChanged);
            tb_Text.TextChanged += new EventHandler(Control_TextChanged);
            tb_Free.TextChanged += new EventHandler(Control_TextChanged);
            be_DebitAccount.SelectedItemChanged += new EventHandler(Control_TextChanged);
            be_CreditAccount.SelectedItemChanged += new EventHandler(Control_TextChanged);
            be_CostCenter.SelectedItemChanged += new EventHandler(Control_TextChanged);
            // Only one button of each radio pair is hooked here; a switch between the buttons of a
            // pair changes both, so the change is still noticed.
            rb_Inclusive.CheckedChanged += new EventHandler(Control_TextChanged);
            rb_CreditCostCenter.CheckedChanged += new EventHandler(Control_TextChanged);
            rb_CreditVAT.CheckedChanged += new EventHandler(Control_TextChanged);
            be_VATCode.SelectedItemChanged += new EventHandler(Control_TextChanged);
            chb_ExchangeRate.CheckedChanged += new EventHandler(Control_TextChanged);
            edit_Amount.TextChanged += new EventHandler(Control_TextChanged);
            edit_ExchangeRate.TextChanged += new EventHandler(Control_TextChanged);
            edit_FCAmount.TextChanged += new EventHandler(Control_TextChanged);
            this.tb_BarCode.TextChanged += Control_TextChanged;
            this.tb_Text.Leave += new System.EventHandler(this.tb_Text_Leave);

            this.be_CreditAccount.Enter += new System.EventHandler(this.be_CreditAccount_Enter);
            this.be_CreditAccount.Leave += new System.EventHandler(this.be_CreditAccount_Leave);
            this.be_DebitAccount.Enter += new System.EventHandler(this.be_DebitAccount_Enter);
            this.be_DebitAccount.Leave += new System.EventHandler(this.be_DebitAccount_Leave);
            // The calculator exists only when a client is present. AllowInclusive from the client
            // settings is passed to it, and its AmountChanged event recomputes both posting rows
            // after every amount, FC amount or rate edit.
            if (client != null)
            {
                m_PostingCalculator = new PelriDor.CurrencyCalculator();
                m_PostingCalculator.Setup(unitControl, edit_Amount, edit_FCAmount, edit_ExchangeRate, chb_ExchangeRate, client.Client[IxtaVik.TzClientFilter.AllowInclusive].BooleanValue);
                m_PostingCalculator.Bind();
                m_PostingCalculator.AmountChanged += new PelriDor.AmountChangedEventHandler(m_PostingCalculator_AmountChanged);
            }
        }

        /// <summary>
        /// Reverses InitEditor. Removing with a new delegate works because delegates of the same
        /// method and target compare equal. The posting rows are dropped at the end, so this editor
        /// must not be filled again afterwards without another InitEditor.
        /// </summary>
        protected override void DoneEditor()
        {
            if (client != null && m_PostingCalculator != null)
            {
                m_PostingCalculator.Unbind();
                m_PostingCalculator.AmountChanged -= new PelriDor.AmountChangedEventHandler(m_PostingCalculator_AmountChanged);
                m_PostingCalculator = null;
            }

            be_VATCode.DataRefreshed -= new IxtaVik.NullEventHandler(be_VATCode_DataRefreshed);
            be_VATCode.SelectedItemChanged -= new EventHandler(be_VATCode_OnSelectedIndexChanged);

            be_CreditAccount.SelectedItemChanged -= new EventHandler(be_CreditAccount_SelectedIndexChanged);
            be_DebitAccount.SelectedItemChanged -= new EventHandler(be_DebitAccount_SelectedIndexChanged);
            be_CostCenter.SelectedItemChanged -= new EventHandler(be_CostCenter_SelectedIndexChanged);

            tb_DocType.TextChanged -= new EventHandler(this.tb_DocType_TextChanged);
            rb_Inclusive.CheckedChanged -= new EventHandler(this.rb_InclExcl_CheckedChanged);
            rb_Exclusive.CheckedChanged -= new EventHandler(this.rb_InclExcl_CheckedChanged);

            rb_DebitVAT.CheckedChanged -= new EventHandler(this.rb_DebitCreditVAT_CheckedChanged);
            rb_CreditVAT.CheckedChanged -= new EventHandler(this.rb_DebitCreditVAT_CheckedChanged);

            rb_DebitCostCenter.CheckedChanged -= new EventHandler(this.rb_DebitCreditCostCenter_CheckedChanged);
            rb_CreditCostCenter.CheckedChanged -= new EventHandler(this.rb_DebitCreditCostCenter_CheckedChanged);
            tb_Text.TextChanged -= new EventHandler(Control_TextChanged);
            tb_Free.TextChanged -= new EventHandler(Control_TextChanged);
            be_DebitAccount.SelectedItemChanged -= new EventHandler(Control_TextChanged);
            be_CreditAccount.SelectedItemChanged -= new EventHandler(Control_TextChanged);
            be_CostCenter.SelectedItemChanged -= new EventHandler(Control_TextChanged);
            rb_Inclusive.CheckedChanged -= new EventHandler(Control_TextChanged);
            rb_CreditCostCenter.CheckedChanged -= new EventHandler(Control_TextChanged);
            rb_CreditVAT.CheckedChanged -= new EventHandler(Control_TextChanged);
            be_VATCode.SelectedItemChanged -= new EventHandler(Control_TextChanged);
            chb_ExchangeRate.CheckedChanged -= new EventHandler(Control_TextChanged);
            edit_Amount.TextChanged -= new EventHandler(Control_TextChanged);
            edit_ExchangeRate.TextChanged -= new EventHandler(Control_TextChanged);
            edit_FCAmount.TextChanged -= new EventHandler(Control_TextChanged);
            tb_BarCode.TextChanged -= new EventHandler(Control_TextChanged);
            this.tb_Text.Leave -= new System.EventHandler(this.tb_Text_Leave);

            this.be_CreditAccount.Enter -= new System.EventHandler(this.be_CreditAccount_Enter);
            this.be_CreditAccount.Leave -= new System.EventHandler(this.be_CreditAccount_Leave);
            this.be_DebitAccount.Enter -= new System.EventHandler(this.be_DebitAccount_Enter);
            this.be_DebitAccount.Leave -= new System.EventHandler(this.be_DebitAccount_Leave);

            DebitPosting = null;
            CreditPosting = null;

            base.DoneEditor();
        }

        /// <summary>
        /// Assigns localized text IDs to the controls added by this editor; the VAT picker uses one
        /// ID for both its button and its caption.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            be_DebitAccount.ButtonTextID = 101205;
            be_DebitAccount.CaptionID = 101206;
            be_CreditAccount.ButtonTextID = 101405;
            be_CreditAccount.CaptionID = 101406;
            be_VATCode.ButtonTextID = 101816;
            be_VATCode.CaptionID = 101816;
            chb_ExchangeRate.TextID = 101605;
            gb_LinkedCostCenter.TextID = 101606;
            rb_DebitCostCenter.TextID = 101607;
            rb_CreditCostCenter.TextID = 101608;
            lbl_Text.TextID = 101609;
            lbl_Free.TextID = 101610;
            rb_Inclusive.TextID = 101611;
            rb_Exclusive.TextID = 101612;
            be_CostCenter.ButtonTextID = 101716;
            be_CostCenter.CaptionID = 101614;
            gb_LinkedVAT.TextID = 101813;
            rb_DebitVAT.TextID = 101814;
            rb_CreditVAT.TextID = 101815;
            lbl_BarCode.TextID = 107437;

        }

        /// <summary>
        /// Registers each configurable field with its label text ID, its name string, the control
        /// itself, three option flags and the companion controls that go with it. The stored client
        /// configuration, if any, is applied afterwards, so it takes precedence over the flags
        /// given here.
        /// </summary>
        protected override void LoadControlSettings()
        {
            csc.ClearItems();

            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_DocType.TextID, "DocType", this.tb_DocType, true, false, false, new System.Windows.Forms.Control[] { this.lbl_DocType }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_DocNumber.TextID, "DocNumber", this.be_NumberRange, true, false, true, new System.Windows.Forms.Control[] { this.lbl_DocNumber }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_Date.TextID, "DocDate", this.dtp_DocumentDate, true, true, true, new System.Windows.Forms.Control[] { this.lbl_Date }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.be_DebitAccount.ButtonTextID, "DebitAccount", this.be_DebitAccount, true, true, true, new System.Windows.Forms.Control[] { }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.be_CreditAccount.ButtonTextID, "CreditAccount", this.be_CreditAccount, true, true, true, new System.Windows.Forms.Control[] { }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(103311, "AmountFC", this.edit_FCAmount, true, true, true, new System.Windows.Forms.Control[] { this.lbl_AccountCurrency }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(103312, "Amount", this.edit_Amount, true, true, true, new System.Windows.Forms.Control[] { this.lbl_KeyCurrency }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.chb_ExchangeRate.TextID, "ExchangeRate", this.edit_ExchangeRate, true, true, true, new System.Windows.Forms.Control[] { this.chb_ExchangeRate }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(101816, "VAT", this.be_VATCode, true, false, false, new System.Windows.Forms.Control[] { this.edit_VATAmount, this.panel_InclExcl, this.gb_LinkedVAT }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_Text.TextID, "Text", this.tb_Text, true, true, true, new System.Windows.Forms.Control[] { this.lbl_Text }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.be_CostCenter.ButtonTextID, "CostCenter", this.be_CostCenter, false, false, false, new System.Windows.Forms.Control[] { this.tb_CostCenterName, gb_LinkedCostCenter }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_Free.TextID, "Free", this.tb_Free, false, false, false, new System.Windows.Forms.Control[] { this.lbl_Free }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.lbl_BarCode.TextID, "BarCode", this.tb_BarCode, false, false, false, new System.Windows.Forms.Control[] { this.lbl_BarCode }));
            csc.AddItem(new PelriDor.TzControlSettingsItem(this.btn_SaveTransaction.TextID, "Save", this.btn_SaveTransaction, true, false, true, new System.Windows.Forms.Control[] { }));

            if (TzClient.ClientConfig != null)
                csc.LoadConfig(TzClient.ClientConfig.SimpleControlSettings);

            // The control-settings dialog is told not to offer its simple cost-center approach for
            // this editor.
            csc.AllowSimpleCCApproach = false;
        }

        /// <summary>
        /// Writes the current field settings back into the client configuration, from where
        /// LoadControlSettings reads them the next time.
        /// </summary>
        protected override void SaveControlSettings()
        {
            if (csc != null)
                TzClient.ClientConfig.SimpleControlSettings = csc.SaveConfig();
        }

        private PelriDor.TzToolStripButton tbtn_SwapDebitCredit;
        private PelriDor.TzToolStripButton tbtn_SwapSign;
        private PelriDor.TzToolStripButton tbtn_SimpleCompound;

        /// <summary>
        /// Adds three image-only buttons for swapping debit and credit, swapping the sign and
        /// switching to the compound editor, with icons read from embedded resources. They are
        /// inserted at positions 2 to 4 of the left bar, and the form's extra options are shown
        /// only when that bar exists.
        /// </summary>
        protected override void InitToolbar()
        {
            base.InitToolbar();

            tbtn_SwapDebitCredit = new PelriDor.TzToolStripButton("Swap Debit/Credit", new System.EventHandler(tbtn_SwapDebitCredit_OnClick));
            tbtn_SwapDebitCredit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tbtn_SwapDebitCredit.Image = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TransactionIcons.SwapDebitCredit.ico"));

            tbtn_SwapSign = new PelriDor.TzToolStripButton("Swap Sign", new System.EventHandler(tbtn_SwapSign_OnClick));
            tbtn_SwapSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tbtn_SwapSign.Image = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.SwapSign.ico"));

            tbtn_SimpleCompound = new PelriDor.TzToolStripButton("Simple/Compound", new System.EventHandler(this.tbtn_SimpleCompound_OnClick));
            tbtn_SimpleCompound.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tbtn_SimpleCompound.Image = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Redo.ico"));

            if (TransactionForm != null && TransactionForm.BarLeft != null)
            {
                TransactionForm.BarLeft.Items.Insert(2, tbtn_SwapDebitCredit);
                TransactionForm.BarLeft.Items.Insert(3, tbtn_SwapSign);
                TransactionForm.BarLeft.Items.Insert(4, tbtn_SimpleCompound);

                TransactionForm.ControlSettingsVisible = true;
                TransactionForm.TextMandatoryOptionsVisible = true;
                TransactionForm.AutoTextOptionsVisible = true;
                TransactionForm.tbtn_SaveAndPrint.Visible = true;
                TransactionForm.sep_SaveAndPrint.Visible = true;

            }

            tbtn_SimpleCompound.TextID = 100028;
            tbtn_SwapDebitCredit.TextID = 100029;
            tbtn_SwapSign.TextID = 100030;
        }

        /// <summary>
        /// Removes the three buttons from the bar before disposing them, so the bar never holds
        /// disposed items, then nulls the fields so a second call does nothing.
        /// </summary>
        protected override void DoneToolbar()
        {
            if (TransactionForm != null && TransactionForm.BarLeft != null)
            {
                TransactionForm.BarLeft.Items.Remove(tbtn_SwapDebitCredit);
                TransactionForm.BarLeft.Items.Remove(tbtn_SwapSign);
                TransactionForm.BarLeft.Items.Remove(tbtn_SimpleCompound);
            }

            if (tbtn_SwapDebitCredit != null)
            {
                tbtn_SwapDebitCredit.Dispose();
                tbtn_SwapDebitCredit = null;
            }

            if (tbtn_SwapSign != null)
            {
                tbtn_SwapSign.Dispose();
                tbtn_SwapSign = null;
            }

            if (tbtn_SimpleCompound != null)
            {
                tbtn_SimpleCompound.Dispose();
                tbtn_SimpleCompound = null;
            }

            base.DoneToolbar();
        }

        #region Validation

        /// <summary>
        /// In template mode AllowAdd alone is enough; otherwise both accounts and any non-zero
        /// amount are needed. In normal mode an amount below 0.01 in absolute value (for example
        /// 0.004) blocks saving, while a negative amount such as -5 passes on to the account checks
        /// and then to the base rules.
        /// </summary>
        protected override bool AllowSaveEnabled()
        {

            if (templateRunning)
                return AllowAdd || (be_DebitAccount.SelectedIndex != -1
                                 && be_CreditAccount.SelectedIndex != -1
                                 && Math.Abs(edit_Amount.DecimalValue) > 0);
            else
            {
                if (Math.Abs(edit_Amount.DecimalValue) < 0.01m)
                    return false;
                else if (be_DebitAccount.SelectedIndex == -1)
                    return false;
                else if (be_CreditAccount.SelectedIndex == -1)
                    return false;
                else
                    return base.AllowSaveEnabled();
            }
        }

        #endregion

        /// <summary>
        /// Sends focus straight to the document date instead of running the base handling.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            dtp_DocumentDate.Focus();
        }

        /// <summary>
        /// After the date changes, fetches the rate for the linked account's currency and the new
        /// date. With Link.Both the debit account is read, since both accounts then share one
        /// currency. Valuation postings keep their rate.
        /// </summary>
        protected override void OnDocDateLeaved()
        {
            base.OnDocDateLeaved();

            if (this.client != null && this.CurrencyControlsVisible && !this.isValuation)
            {
                string code = null;
                decimal unit = 1;

                if (m_CurrencyLink == Link.Debit)
                {
                    code = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringValue;
                    unit = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyUnit].DecimalValue;
                }
                else if (m_CurrencyLink == Link.Credit)
                {
                    code = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringValue;
                    unit = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyUnit].DecimalValue;
                }
                else if (m_CurrencyLink == Link.Both)
                {
                    code = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringValue;
                    unit = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyUnit].DecimalValue;
                }

                // With Link.None and the controls still visible, code stays null and unit stays 1
                // when the rate is requested.
                edit_ExchangeRate.DecimalValue = client.GetCurrencyRate(code, DocumentDate, unit);
            }
        }

        #region Vat

        protected override void OnVatVisibleChanged()
        {
            base.OnVatVisibleChanged();

            be_VATCode.Visible = VATVisible;
            panel_InclExcl.Visible = VATVisible;
            edit_VATAmount.Visible = VATVisible;
            gb_LinkedVAT.Visible = VATVisible;
        }

        /// <summary>
        /// The old VAT code and the inclusive setting are captured before the table is replaced,
        /// because replacing it drops the selection and re-selecting fires handlers that can change
        /// the radio buttons.
        /// </summary>
        protected override void OnRefreshVatRates(System.Data.DataTable dt)
        {
            base.OnRefreshVatRates(dt);

            // When nothing is selected an empty VAT row stands in, so the code lookup below finds
            // no match and leaves the new list unselected.
            IxtaVik.TzDataRow oldVAT = be_VATCode.SelectedItem != null ? be_VATCode.SelectedItem : new IxtaVik.TzDataRow(IxtaVik.TzTable.VAT);
            bool isInclusive = rb_Inclusive.Checked;

            be_VATCode.DataTable = dt;
            SetVATCode(oldVAT[IxtaVik.TzVATFilter.Code].StringTrimValue);

            // The inclusive or exclusive choice is restored last, overriding whatever the
            // reselection handlers set.
            if (isInclusive)
                rb_Inclusive.Checked = true;
            else
                rb_Exclusive.Checked = true;
        }

        #endregion

        /// <summary>
        /// Ctrl+L acts only in debug mode. Left and Right switch the debit/credit radio of
        /// whichever picker has focus, and the numeric-pad plus key swaps debit and credit outside
        /// template mode. Returning true consumes the key; other keys reach the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control:
                    {
                        if (IxtaVik.TzTypesSettings.isDebugMode)
                        {
                            System.Windows.Forms.MessageBox.Show("DEBUG: Lock posting calculator");
                            m_PostingCalculator.SetCalcFCAmount();
                        }
                        break;
                    }

                case System.Windows.Forms.Keys.Left:
                    {
                        if (be_CostCenter.Focused)
                        {
                            // The radio button gets focus briefly before it is checked, and focus
                            // then goes back to the picker so typing continues there.
                            rb_DebitCostCenter.Focus();
                            rb_DebitCostCenter.Checked = true;
                            be_CostCenter.Focus();
                            return true;
                        }
                        else if (be_VATCode.Focused)
                        {
                            rb_Inclusive.Focus();
                            rb_Inclusive.Checked = true;
                            be_VATCode.Focus();
                            return true;
                        }
                        break;
                    }

                case System.Windows.Forms.Keys.Right:
                    {
                        if (be_CostCenter.Focused)
                        {
                            rb_CreditCostCenter.Focus();
                            rb_CreditCostCenter.Checked = true;
                            be_CostCenter.Focus();
                            return true;
                        }
                        else if (be_VATCode.Focused)
                        {
                            rb_Exclusive.Focus();
                            rb_Exclusive.Checked = true;
                            be_VATCode.Focus();
                            return true;
                        }
                        break;
                    }

                case System.Windows.Forms.Keys.Add:
                    {
                        if (!templateRunning)
                        {
                            SwapDebitCredit();
                            return true;
                        }
                        break;
                    }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        //IQFocusControl
        public void CheckAllowAdd()
        {
            // Refreshes the save button from the same rules the text-change handler uses.
            SaveEnabled = AllowSaveEnabled();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When the server reports a missing cost center, the debit side is chosen if its account
        /// needs one, otherwise the credit side, and focus moves to the cost-center picker so it
        /// can be filled in. If neither account needs one, nothing changes.
        /// </summary>
        protected override void OnErrorProcessing(IxtaVik.TzQuery readQuery)
        {
            base.OnErrorProcessing(readQuery);

            if (readQuery.Result == IxtaVik.TzCommandError.NoCostCenter)
            {
                if (DebitAccountInfo[IxtaVik.TzAccountFilter.NeedCostCenter].BooleanValue)
                {
                    rb_DebitCostCenter.Checked = true;
                    be_CostCenter.Focus();
                }
                else if (CreditAccountInfo[IxtaVik.TzAccountFilter.NeedCostCenter].BooleanValue)
                {
                    rb_CreditCostCenter.Checked = true;
                    be_CostCenter.Focus();
                }
            }
        }

        //  Template
        public List<System.Windows.Forms.Control> AddControls
        {
            get { return addControls; }
        }

        public bool AllowAdd
        {
            get { return allowAdd; }
            set { allowAdd = value; }
        }

        public List<System.Windows.Forms.Control> TemplateControls
        {
            get { return templateControls; }
        }

        private bool allowAdd;
        private bool templateRunning;

        /// <summary>
        /// The date picker grows by 22 pixels and shows its button in template mode.
        /// DoneTemplateMode undoes this only while the mode is running, so repeated calls cannot
        /// shrink the picker twice.
        /// </summary>
        public void InitTemplateMode()
        {
            templateRunning = true;
            SaveEnabled = AllowSaveEnabled();
            dtp_DocumentDate.Width += 22;
            dtp_DocumentDate.ButtonVisible = true;
        }

        public void DoneTemplateMode()
        {
            if (templateRunning)
            {
                templateRunning = false;
                dtp_DocumentDate.Width -= 22;
                dtp_DocumentDate.ButtonVisible = false;
            }
        }

        // Edit Actions

        internal override void FillTransactionBegin()
        {
            // Resets the editor for a new entry. The calculator is unbound and the locks are taken
            // first so that clearing the fields does not run the link and amount logic on
            // half-reset data.
            base.FillTransactionBegin();

            m_PostingCalculator.Unbind();
            m_LockEvents.Lock();
            m_LockInclExcl.Lock();
            m_LockLinks.Lock();

            SaveEnabled = false;

            // PageSimpleTransaction

            DebitPosting.Reset();
            // IsDebit is set again right after each Reset, because CalculateAmount uses this
            // column to tell which side a row stands for.
            DebitPosting[IxtaVik.TzPostingFilter.IsDebit].Value = true;
            CreditPosting.Reset();
            CreditPosting[IxtaVik.TzPostingFilter.IsDebit].Value = false;

            // New entries are limited to the current fiscal year and start on the last date used
            // in the form.
            DocumentDateMimimum = client.FiscalYear.DateFrom;
            DocumentDateMaximum = client.FiscalYear.DateUntil;
            DocumentDate = TzTransactionForm.LastDate;
            tb_Text.Text = "";
            // Setting both account pickers to -1 with m_LockLinks held still runs the account
            // handlers, which reset the info rows, but SetLinks stops early.
            be_DebitAccount.SelectedIndex = -1;
            be_CreditAccount.SelectedIndex = -1;
            edit_Amount.DecimalValue = 0;
            // Defaults: VAT and cost center on the debit side, exclusive VAT, rate 1 with the rate
            // checkbox cleared and the currency controls hidden.
            rb_DebitVAT.Checked = true;
            rb_DebitCostCenter.Checked = true;

            tb_DebitAccountName.Text = "";
            tb_CreditAccountName.Text = "";

            edit_VATAmount.DecimalValue = 0;
            rb_Exclusive.Checked = true;

            tb_Free.Text = "";
            tb_BarCode.Text = string.Empty;

            edit_ExchangeRate.DecimalValue = 1;
            chb_ExchangeRate.Checked = false;

            lbl_AccountCurrency.Text = "";
            edit_FCAmount.DecimalValue = 0;

            CurrencyControlsVisible = false;
            isValuation = false;

            // The links and account currency are cleared, so IsAllowedAccount lets all accounts
            // through again.
            m_VATLink = Link.None;
            m_CurrencyLink = Link.None;

            m_AccCurrencyFID = -1;

            // The locks are released and the calculator is bound again only after every field
            // holds its reset value.
            m_LockInclExcl.Unlock();
            m_LockEvents.Unlock();
            m_LockLinks.Unlock();

            m_PostingCalculator.Bind();
        }

        /// <summary>
        /// Loads the given DataSet into the editor. lockGetAccPostings stays taken for the whole
        /// load and is released in finally even when the load throws.
        /// </summary>
        internal override void FillTransaction(System.Data.DataSet ds)
        {
            lockGetAccPostings.Lock();
            try
            {
                base.FillTransaction(ds);

                // m_LockLinks keeps the account handlers that fire while the pickers are being
                // filled from fetching rates or moving VAT and cost-center links.
                m_LockLinks.Lock();

                // The editor works on a copy of the DataSet; the DS setter disposes the copy from
                // the previous load.
                DS = ds.Copy();

                System.Data.DataTable dt_Transaction = DS.Tables["Transaction"];
                System.Data.DataTable dt_FiscalYear = DS.Tables["FiscalYear"];
                System.Data.DataTable dt_VATPeriod = DS.Tables["VATPeriod"];
                System.Data.DataTable dt_CostCenter = DS.Tables["Costcenter"];
                System.Data.DataTable dt_NumRange = DS.Tables["NumRange"];
                System.Data.DataTable dt_UserSettings = DS.Tables["UserSettings"];
                System.Data.DataTable dt_TransactionLink = DS.Tables["TransactionLink"];

                // Only the first TransactionLink row is used; a missing or empty table clears any
                // link left from an earlier load.
                if (dt_TransactionLink != null && dt_TransactionLink.Rows.Count > 0)
                {
                    dr_TransactionLink = new IxtaVik.TzTransactionLinkDataRow();
                    dr_TransactionLink.Import(dt_TransactionLink.Rows[0], false);
                }
                else
                {
                    dr_TransactionLink = null;
                }

                IxtaVik.TzDataTable dt_Postings = new IxtaVik.TzDataTable(IxtaVik.TzTable.Posting, DS);

                // The account, VAT and cost-center tables are kept in fields because FillAccounts
                // and OnLoadPostings use them after this method returns.
                dt_Account = DS.Tables["Account"];
                dt_VAT = DS.Tables["VAT"];
                this.dt_CostCenter = DS.Tables["Costcenter"];

                // The transaction header comes from the first row, so the DataSet must contain at
                // least one Transaction row.
                TransactionInfo.Import(dt_Transaction.Rows[0], false);

                // The VAT controls are shown only when the control settings show the VAT field and
                // VAT is required.
                VATVisible = csc.IsControlVisible(be_VATCode) && VATRequired;
                OnVatVisibleChanged();

                // The first number range flagged as default becomes the selection; an existing
                // transaction may override it further down.
                be_NumberRange.ImportFromTable(dt_NumRange);
                foreach (PelriDor.TzRow row in be_NumberRange.Items)
                {
                    if ((row.Tag as IxtaVik.TzDataRow)[IxtaVik.TzNumRangeFrnFilter.IsDefault].BooleanValue)
                    {
                        be_NumberRange.SelectedItem = row;
                        break;
                    }
                }

                // PageTransaction

                KeyCurrencyInfo.ID = IxtaVik.DataRowHelper.GetSafeValue(dt_UserSettings.Rows[0], "keyCurrencyID", -1);
                // Missing user settings fall back to ID -1 and an empty code. The code is trimmed
                // before it is shown as the key-currency label.
                KeyCurrencyInfo[IxtaVik.TzCurrencyFilter.Code].Value = IxtaVik.DataRowHelper.GetSafeValue(dt_UserSettings.Rows[0], "keyCurrencyCode", string.Empty).Trim();
                m_KeyCurrencyFID = KeyCurrencyInfo.ID;
                lbl_KeyCurrency.Text = KeyCurrencyInfo[IxtaVik.TzCurrencyFilter.Code].StringTrimValue;

                // PageSimpleTransaction

                FillAccounts(be_DebitAccount, false);
                // Both account pickers first get the full, unfiltered list; SetLinks later refills
                // them filtered by currency.
                FillAccounts(be_CreditAccount, false);

                // The cost-center rows are built in one batch between BeginUpdate and EndUpdate.
                // Each item's Tag holds the imported TzCostCenterDataRow, which SetCostCenter, the
                // selection handler and SaveTransaction read back.
                be_CostCenter.BeginUpdate();
                be_CostCenter.Clear();
                System.Collections.ArrayList Items = new System.Collections.ArrayList();
                foreach (System.Data.DataRow dr in dt_CostCenter.Rows)
                {
                    IxtaVik.TzCostCenterDataRow lr_CostCenter = new IxtaVik.TzCostCenterDataRow();
                    lr_CostCenter.Import(dr, false);
                    PelriDor.TzRow row = be_CostCenter.NewItem();
                    row.Tag = lr_CostCenter;
                    row["code"].Value = lr_CostCenter[IxtaVik.TzCostCenterFilter.Code].StringValue;
                    row["name"].Value = lr_CostCenter[IxtaVik.TzCostCenterFilter.Name].StringValue;
                    // Spalte isProject: in diesem Schema die Spalte isProject der Kostenstelle
                    row["isProject"].Value = lr_CostCenter[IxtaVik.TzCostCenterFilter.IsProject].BooleanValue;
                    Items.Add(row);
                }
                be_CostCenter.Items.AddRange(Items);
                be_CostCenter.EndUpdate();

                //Postings auf das objekt Postings aufbauen._______________________

                Postings.Clear();
                // Each posting gets its gross amounts. At a VAT percent of 100 the gross equals
                // the stored amount; otherwise it is amount plus VAT, so an amount of 100 with VAT
                // 8 gives a gross of 108, and the same rule applies to the FC columns.
                foreach (IxtaVik.TzDataRow dr in dt_Postings.Rows)
                {
                    if (dr[IxtaVik.TzPostingFilter.VATPercent].DecimalValue == 100)
                    {
                        dr[IxtaVik.TzPostingFrnFilter.GrossAmount].Value = dr[IxtaVik.TzPostingFilter.Amount].DecimalValue;
                        dr[IxtaVik.TzPostingFrnFilter.GrossFCAmount].Value = dr[IxtaVik.TzPostingFilter.FCAmount].DecimalValue;
                    }
                    else
                    {
                        dr[IxtaVik.TzPostingFrnFilter.GrossAmount].Value = dr[IxtaVik.TzPostingFilter.Amount].DecimalValue + dr[IxtaVik.TzPostingFilter.VATAmount].DecimalValue;
                        dr[IxtaVik.TzPostingFrnFilter.GrossFCAmount].Value = dr[IxtaVik.TzPostingFilter.FCAmount].DecimalValue + dr[IxtaVik.TzPostingFilter.VATFCAmount].DecimalValue;
                    }

                    // For postings whose account currency differs from the key currency, the
                    // stored exchange rate is registered with the client as the temporary rate for
                    // the document date, so later rate lookups for that date can use it.
                    if (dr[IxtaVik.TzPostingFrnFilter.AccountCurrencyFID].IntValue != KeyCurrencyInfo.ID)
                    {
                        string Currency = dr[IxtaVik.TzPostingFrnFilter.AccountCurrencyStringCode].StringTrimValue;
                        System.DateTime CurrencyDate = TransactionInfo[IxtaVik.TzTransactionFilter.DocDate].DateValue;
                        client.SetTempCurrencyRate(Currency, CurrencyDate, dr[IxtaVik.TzPostingFilter.ExchangeRate].DecimalValue);
                    }

                    Postings.Add(dr);
                }


                // Rows with posting type 8 contribute only their cost center to the matching side.
                // Every other row is copied whole into DebitPosting or CreditPosting, so when a
                // side has several such rows, the last one in the table wins.
                foreach (IxtaVik.TzDataRow dr in Postings)
                {
                    if (dr[IxtaVik.TzPostingFilter.PostingType].IntValue == 8)
                    {
                        if (dr["isDebit"].BooleanValue)
                        {
                            DebitPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = dr[IxtaVik.TzPostingFilter.CostCenterFID].Value;
                        }
                        else
                        {
                            CreditPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = dr[IxtaVik.TzPostingFilter.CostCenterFID].Value;
                        }
                    }
                    else
                    {
                        if (dr["isDebit"].BooleanValue)
                        {
                            dr.CopyTo(DebitPosting);
                        }
                        else
                        {
                            dr.CopyTo(CreditPosting);
                        }
                    }
                }

                //ReportInfos
                //----------------------------------------------------------------------------------------
                System.Data.DataTable dt_Reports = ds.Tables["TransactionReport"];
                // Report information is read from the DataSet passed in rather than from the copy,
                // and handed to the form's report list.
                List<IxtaVik.TzReportInfo> reportInfos = new List<IxtaVik.TzReportInfo>();
                foreach (System.Data.DataRow dr in dt_Reports.Rows)
                {
                    IxtaVik.TzReportInfo exportdataInfo = new IxtaVik.TzReportInfo();
                    exportdataInfo.Import(dt_Reports, dr);
                    reportInfos.Add(exportdataInfo);
                }
                TransactionForm.FillListReports(reportInfos);
                // The link lock is released here; the existing-transaction branch below takes it
                // again together with the other locks.
                m_LockLinks.Unlock();


                // Inhalt von Transaction aufbereiten_______________________

                if (!TransactionInfo["transactionID"].GuidValue.Equals(System.Guid.Empty))
                {
                    // An existing transaction, marked by a non-empty transaction GUID, is mapped
                    // back onto the controls with every lock held and the calculator unbound, so
                    // none of the handlers recompute while the stored values are being set.
                    m_LockInclExcl.Lock();
                    m_PostingCalculator.Unbind();
                    m_LockLinks.Lock();
                    m_LockEvents.Lock();

                    // The date limits are opened to the full picker range so that a stored date
                    // outside the current fiscal year can still be shown.
                    DocumentDateMimimum = System.Windows.Forms.DateTimePicker.MinimumDateTime;
                    DocumentDateMaximum = System.Windows.Forms.DateTimePicker.MaximumDateTime;

                    DocumentDate = TransactionInfo["docDate"].DateValue;
                    tb_DocType.Text = TransactionInfo["docType"].StringTrimValue;
                    tb_BarCode.Text = TransactionInfo[IxtaVik.TzTransactionFilter.BarCode].StringTrimValue;
                    int iNumRangeID = TransactionInfo[IxtaVik.TzTransactionFrnFilter.CounterID].IntValue;
                    foreach (PelriDor.TzRow row in be_NumberRange.Items)
                    {
                        if ((row.Tag as IxtaVik.TzDataRow).ID == iNumRangeID)
                        {
                            be_NumberRange.SelectedItem = row;
                            break;
                        }
                    }
                    // The stored document number is shown only when it is positive; otherwise the
                    // selected range's own text stays.
                    if (TransactionInfo[IxtaVik.TzTransactionFilter.DocNr].IntValue > 0)
                    {
                        be_NumberRange.EditText = TransactionInfo[IxtaVik.TzTransactionFilter.DocNr].StringValue;
                    }

                    // Selecting the accounts runs the account handlers and SetLinks. With
                    // m_LockLinks held, SetLinks only sets m_CurrencyLink, the account filters and
                    // the currency label, and the amount branch right below relies on that
                    // m_CurrencyLink.
                    SetAccounts(DebitPosting[IxtaVik.TzPostingFilter.AccountFID].IntValue, CreditPosting[IxtaVik.TzPostingFilter.AccountFID].IntValue);

                    decimal amount;
                    decimal fcAmount;
                    decimal grossAmount;
                    decimal grossFcAmount;
                    decimal exRate;
                    decimal unit;

                    //Aufbereitung der Dateien

                    if (m_CurrencyLink == Link.Credit)
                    {
                        // Amounts, rate and unit come from the currency-linked posting: credit for
                        // Link.Credit, debit for Debit, Both and None.
                        amount = CreditPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue;
                        fcAmount = CreditPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue;
                        grossAmount = CreditPosting[IxtaVik.TzPostingFrnFilter.GrossAmount].DecimalValue;
                        grossFcAmount = CreditPosting[IxtaVik.TzPostingFrnFilter.GrossFCAmount].DecimalValue;
                        exRate = CreditPosting[IxtaVik.TzPostingFilter.ExchangeRate].DecimalValue;
                        unit = CreditPosting[IxtaVik.TzPostingFrnFilter.CurrencyUnit].DecimalValue;
                    }
                    else
                    {
                        amount = DebitPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue;
                        fcAmount = DebitPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue;
                        grossAmount = DebitPosting[IxtaVik.TzPostingFrnFilter.GrossAmount].DecimalValue;
                        grossFcAmount = DebitPosting[IxtaVik.TzPostingFrnFilter.GrossFCAmount].DecimalValue;
                        exRate = DebitPosting[IxtaVik.TzPostingFilter.ExchangeRate].DecimalValue;
                        unit = DebitPosting[IxtaVik.TzPostingFrnFilter.CurrencyUnit].DecimalValue;
                    }

                    int vatID;
                    bool vatIsInclusive;
                    decimal vatValue;

                    //Aufbereitung von VAt
                    vatID = -1;
                    // Defaults for a transaction without VAT. The radio buttons are set here while
                    // the event lock is held, so their handlers stay silent.
                    vatIsInclusive = true;

                    rb_DebitVAT.Checked = true;
                    rb_Inclusive.Checked = true;

                    vatValue = 0;

                    // The VAT side is found from the stored VAT IDs; when both postings carry one,
                    // the debit side wins.
                    if (DebitPosting[IxtaVik.TzPostingFilter.VATFID].IntValue == -1 &&
                        CreditPosting[IxtaVik.TzPostingFilter.VATFID].IntValue == -1)
                    {
                        m_VATLink = Link.None;
                    }
                    else if (DebitPosting[IxtaVik.TzPostingFilter.VATFID].IntValue != -1)
                    {
                        m_VATLink = Link.Debit;
                        rb_DebitVAT.Checked = true;
                        vatID = DebitPosting[IxtaVik.TzPostingFilter.VATFID].IntValue;
                        vatIsInclusive = DebitPosting[IxtaVik.TzPostingFilter.VATIsInclusive].BooleanValue;
                        vatValue = DebitPosting[IxtaVik.TzPostingFilter.VATAmount].DecimalValue;

                        // With VAT on the debit side but the currency on the credit side, the key
                        // amount is taken from the debit (VAT) posting and its gross is rebuilt as
                        // net plus VAT, e.g. 100 + 8 = 108. The FC net is recomputed from that net
                        // with the credit rate and unit, unless the credit FC amount is zero.
                        if (m_CurrencyLink == Link.Credit)
                        {
                            amount = DebitPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue;
                            grossAmount = amount + vatValue;

                            if (CreditPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue == 0)
                            {
                                fcAmount = 0;
                                grossFcAmount = 0;
                            }
                            else
                            {
                                fcAmount = IxtaVik.TzFormat.CalcFCAmount(amount, exRate, unit);
                                grossFcAmount = CreditPosting[IxtaVik.TzPostingFrnFilter.GrossFCAmount].DecimalValue;
                            }
                        }
                    }
                    else if (CreditPosting[IxtaVik.TzPostingFilter.VATFID].IntValue != -1)
                    {
                        m_VATLink = Link.Credit;
                        rb_CreditVAT.Checked = true;
                        vatID = CreditPosting[IxtaVik.TzPostingFilter.VATFID].IntValue;
                        vatIsInclusive = CreditPosting[IxtaVik.TzPostingFilter.VATIsInclusive].BooleanValue;
                        vatValue = CreditPosting[IxtaVik.TzPostingFilter.VATAmount].DecimalValue;

                        // Mirror of the debit case: VAT on the credit side and currency on the
                        // debit side take the net amount from the credit posting and the FC gross
                        // from the debit posting.
                        if (m_CurrencyLink == Link.Debit)
                        {
                            amount = CreditPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue;
                            grossAmount = amount + vatValue;

                            if (DebitPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue == 0)
                            {
                                fcAmount = 0;
                                grossFcAmount = 0;
                            }
                            else
                            {
                                fcAmount = IxtaVik.TzFormat.CalcFCAmount(amount, exRate, unit);
                                grossFcAmount = DebitPosting[IxtaVik.TzPostingFrnFilter.GrossFCAmount].DecimalValue;
                            }
                        }
                    }
                    else
                    {
                        m_VATLink = Link.None;
                    }

                    // VAT editing is enabled only when one of the postings carries a VAT code.
                    VATEnabled = !(vatID == -1);

                    if (vatIsInclusive)
                        rb_Inclusive.Checked = true;
                    else
                        rb_Exclusive.Checked = true;

                    // SetVATCode resets the picker first when the same ID is already selected, so
                    // the VAT info row is refreshed from the stored code.
                    SetVATCode(vatID);

                    // Aufbereitung von CostCenter
                    rb_DebitCostCenter.Checked = true;

                    // The cost-center side is found the same way as the VAT side, debit first.
                    // SetCostCenter with -1 leaves the picker empty.
                    int costCenterID;
                    costCenterID = -1;

                    if (DebitPosting[IxtaVik.TzPostingFilter.CostCenterFID].IntValue != -1)
                    {
                        m_CostCenterLink = Link.Debit;
                        rb_DebitCostCenter.Checked = true;
                        costCenterID = DebitPosting[IxtaVik.TzPostingFilter.CostCenterFID].IntValue;
                    }
                    else if (CreditPosting[IxtaVik.TzPostingFilter.CostCenterFID].IntValue != -1)
                    {
                        m_CostCenterLink = Link.Credit;
                        rb_CreditCostCenter.Checked = true;
                        costCenterID = CreditPosting[IxtaVik.TzPostingFilter.CostCenterFID].IntValue;
                    }
                    else
                    {
                        m_CostCenterLink = Link.None;
                    }
                    SetCostCenter(costCenterID);

                    // Aufbereitung von CurrencyControls______________________________________
                    edit_ExchangeRate.DecimalValue = exRate;
                    // The rate and unit from the chosen posting go into the currency controls
                    // while the calculator is unbound, so nothing is recalculated from them yet.
                    unitControl.Unit = unit;

                    // Inclusive VAT shows gross values in the amount fields and exclusive shows
                    // net values; with net 100 and VAT 8, an inclusive posting shows 108.
                    if (vatIsInclusive)
                    {
                        edit_Amount.DecimalValue = grossAmount;
                        edit_FCAmount.DecimalValue = grossFcAmount;
                    }
                    else
                    {
                        edit_Amount.DecimalValue = amount;
                        edit_FCAmount.DecimalValue = fcAmount;
                    }

                    // VAT
                    edit_VATAmount.DecimalValue = vatValue;
                    // The currency controls appear only when one of the accounts is in a foreign
                    // currency.
                    CurrencyControlsVisible = m_CurrencyLink != Link.None;

                    // Text and free code are taken from the debit posting; on save both postings
                    // get the same values.
                    tb_Text.Text = DebitPosting[IxtaVik.TzPostingFilter.Text].StringTrimValue;
                    tb_Free.Text = DebitPosting[IxtaVik.TzPostingFilter.FreeCode].StringTrimValue;
                    // A valuation posting is one whose currency side has a non-zero key amount and
                    // a zero FC amount, e.g. debit link, amount 50, FC 0. With Link.Both or
                    // Link.None neither condition applies, so isValuation is false.
                    isValuation = ((m_CurrencyLink == Link.Debit) && (DebitPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue != 0) && (DebitPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue == 0)) ||
                               ((m_CurrencyLink == Link.Credit) && (CreditPosting[IxtaVik.TzPostingFilter.Amount].DecimalValue != 0) && (CreditPosting[IxtaVik.TzPostingFilter.FCAmount].DecimalValue == 0));

                    // The calculator is bound again before the locks are released, in the reverse
                    // order of taking them.
                    m_PostingCalculator.Bind();
                    m_LockInclExcl.Unlock();
                    m_LockLinks.Unlock();
                    m_LockEvents.Unlock();
                }
                else
                {
                    // A new transaction keeps its date and is typed as a simple transaction. The
                    // text and both accounts from the last save are restored, but the accounts
                    // only when both of them were recorded.
                    DocumentDate = TransactionInfo["docDate"].DateValue;
                    TransactionInfo["transactionTypeFID"].Value = IxtaVik.TzTransactionType.SimpleTransaction;

                    tb_Text.Text = oldText;
                    if (oldDebAccountFID != -1 && oldCredAccountFID != -1)
                    {
                        SetAccounts(oldDebAccountFID, oldCredAccountFID);
                    }
                }

                // The rate checkbox and the FC lock follow isValuation, so a valuation posting
                // cannot have its FC amount recalculated.
                chb_ExchangeRate.Checked = isValuation;
                m_PostingCalculator.SetLockFC(isValuation);

                CheckVatPossibility();

                // A new transaction gets the normal save check; an existing one starts with saving
                // disabled until Control_TextChanged reacts to an edit.
                if (IsNewTransaction)
                {
                    SaveEnabled = AllowSaveEnabled();
                }
                else
                {
                    SaveEnabled = false;
                }
            }
            finally
            {
                lockGetAccPostings.Unlock();
            }
        }

        /// <summary>
        /// When the end action includes CreateTemplate, the current entries are stored as a
        /// template. Account, VAT and cost-center values go in as their display text, and a None
        /// link is passed as false, the same as a credit link.
        /// </summary>
        internal override void FillTransactionEnd(FillAction action)
        {
            base.FillTransactionEnd(action);

            if ((action & FillAction.CreateTemplate) != 0)
            {
                TransactionForm.TemplateManager.SaveTemplateFromSimpleTransaction(DocumentDate,
                                                                                    tb_Text.Text.Trim(),
                                                                                    be_DebitAccount.EditText,
                                                                                    be_CreditAccount.EditText,
                                                                                    edit_Amount.DecimalValue,
                                                                                    edit_FCAmount.DecimalValue,
                                                                                    this.m_VATLink == TzSimpleTransactionEditor.Link.Debit,
                                                                                    be_VATCode.EditText,
                                                                                    rb_Inclusive.Checked,
                                                                                    this.m_CostCenterLink == TzSimpleTransactionEditor.Link.Debit,
                                                                                    be_CostCenter.EditText,
                                                                                    tb_DocType.Text.Trim(),
                                                                                    tb_Free.Text.Trim());
            }
        }

        /// <summary>
        /// In template mode with a listener attached, saving only raises SaveTemplate. Otherwise
        /// the checks run in order: locked accounts, linked transactions, mandatory text, required
        /// cost center, cost-center method, same account on both sides. Each failed check
        /// re-enables the save button before returning so the user can correct the input and try
        /// again.
        /// </summary>
        internal override void SaveTransaction()
        {
            if (templateRunning && SaveTemplate != null)
            {
                SaveTemplate(this, EventArgs.Empty);
            }
            else
            {

                if (DebitAccountInfo[IxtaVik.TzAccountFilter.UserLocked].BooleanValue || CreditAccountInfo[IxtaVik.TzAccountFilter.UserLocked].BooleanValue)
                {
                    System.Windows.Forms.MessageBox.Show(this, IxtaVik.TzLocalization.GetEnumText(IxtaVik.TzCommandError.AccountUserLocked), IxtaVik.TzLocalization.CreateText(103315, "Edit Transaction"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    // Focus goes to the first locked account, debit before credit.
                    if (DebitAccountInfo[IxtaVik.TzAccountFilter.UserLocked].BooleanValue)
                    {
                        be_DebitAccount.Focus();
                    }
                    else if (CreditAccountInfo[IxtaVik.TzAccountFilter.UserLocked].BooleanValue)
                    {
                        be_CreditAccount.Focus();
                    }
                    SaveEnabled = true;
                    return;
                }

                if (dr_TransactionLink != null)
                {
                    // The message depends on whether this transaction is the back posting or the
                    // origin of the link; in either case nothing is saved.
                    if (dr_TransactionLink[IxtaVik.TzTransactionLinkFilter.BackPostingTransactionID].GuidValue == TransactionInfo.Guid)
                    {
                        System.Windows.Forms.MessageBox.Show(IxtaVik.TzLocalization.CreateToolTipText(103321, "Back posting: Back posting transaction cannot be edited because it is linked to the origin transaction"), IxtaVik.TzLocalization.CreateText(103321, "Edit transaction"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(IxtaVik.TzLocalization.CreateToolTipText(103322, "Origin transaction: Origin transaction cannot be edited because it is linked to the back posting"), IxtaVik.TzLocalization.CreateText(103322, "Edit transaction"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    SaveEnabled = true;
                    return;
                }

                // An empty or whitespace-only text blocks saving when the client configuration
                // makes the text mandatory.
                if (TzClient.ClientConfig.isTransactionTextMandatory && string.IsNullOrEmpty(tb_Text.Text.Trim()))
                {
                    System.Windows.Forms.MessageBox.Show(this, IxtaVik.TzLocalization.CreateText(101817, "Can't save transaction with empty posting text"), IxtaVik.TzLocalization.CreateText(103315, "Edit Transaction"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    tb_Text.Focus();
                    SaveEnabled = true;
                    return;
                }

                // Only when no cost center is chosen: saving is blocked if the account on the
                // checked cost-center side requires one.
                if (CostCenterInfo[IxtaVik.TzCostCenterFilter.ID].IntValue == -1)
                {
                    //Wenn auf der Bewegung eine cc nötig ist
                    if ((rb_DebitCostCenter.Checked && DebitAccountInfo[IxtaVik.TzAccountFilter.NeedCostCenter].BooleanValue)
                        || (rb_CreditCostCenter.Checked && CreditAccountInfo[IxtaVik.TzAccountFilter.NeedCostCenter].BooleanValue))
                    {
                        System.Windows.Forms.MessageBox.Show(this, IxtaVik.TzLocalization.CreateText(101820, "Can't save transaction without required cc/project"), IxtaVik.TzLocalization.CreateText(103315, "Edit Transaction"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        be_CostCenter.Focus();
                        SaveEnabled = true;
                        return;
                    }
                }

                IxtaVik.TzDataRow dr_CostCenterInfo = null;
                // The accounts and text are remembered before the remaining prompts, so they carry
                // over to the next new transaction even if the user cancels one of the later
                // questions.
                oldCredAccountFID = CreditAccountInfo.ID;
                oldDebAccountFID = DebitAccountInfo.ID;
                oldText = this.tb_Text.Text.Trim();
                // TransactionMethod______________________________________________

                if (be_CostCenter.SelectedItem != null)
                {

                    // A cost center flagged with a method asks for confirmation first; Cancel
                    // stops the save.
                    dr_CostCenterInfo = be_CostCenter.SelectedItem.Tag as IxtaVik.TzDataRow;

                    //prüfen ob Methode gewählt + nachfragen
                    if (dr_CostCenterInfo[IxtaVik.TzCostCenterFrnFilter.HasMethod].BooleanValue)
                    {
                        if (System.Windows.Forms.MessageBox.Show(this, IxtaVik.TzLocalization.CreateText(101821, "It is no allowed to use methods in simple transaction. Transaction will be converted to compound after saving. Continue?"), IxtaVik.TzLocalization.CreateText(103315, "Edit Transaction"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            SaveEnabled = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Without a selection, an empty cost-center row is used, so its ID of -1 ends
                    // up in both postings.
                    dr_CostCenterInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Costcenter);
                }

                // SaveTransaction________________________________________________

                TransactionInfo[IxtaVik.TzTransactionFilter.DocType].Value = tb_DocType.Text;
                // The header fields are copied from the controls; the document number and bar code
                // are trimmed.
                TransactionInfo[IxtaVik.TzTransactionFilter.DocDate].Value = DocumentDate;
                TransactionInfo[IxtaVik.TzTransactionFrnFilter.CounterID].Value = be_NumberRange.LastNumRangeID;
                TransactionInfo[IxtaVik.TzTransactionFilter.DocNr].Value = be_NumberRange.EditText.Trim();
                TransactionInfo[IxtaVik.TzTransactionFilter.BarCode].Value = tb_BarCode.Text.Trim();
                // IsCompound: in diesem Schema keine Spalte; zusammengesetzt ist eine Buchung mit mehr als zwei Buchungszeilen

                DebitPosting[IxtaVik.TzPostingFilter.IsDebit].Value = true;
                // IsDebit is set again because CopyTo of loaded rows may have overwritten it.
                CreditPosting[IxtaVik.TzPostingFilter.IsDebit].Value = false;

                DebitPosting[IxtaVik.TzPostingFilter.AccountFID].Value = DebitAccountInfo[IxtaVik.TzAccountFilter.ID].IntValue;
                DebitPosting[IxtaVik.TzPostingFrnFilter.AccountCode].Value = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.Code].StringValue;

                CreditPosting[IxtaVik.TzPostingFilter.AccountFID].Value = CreditAccountInfo[IxtaVik.TzAccountFilter.ID].IntValue;
                CreditPosting[IxtaVik.TzPostingFrnFilter.AccountCode].Value = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.Code].StringValue;

                // Both postings point to the transaction's key; an empty GUID here is what the
                // next check treats as a new transaction.
                DebitPosting[IxtaVik.TzPostingFilter.TransactionFID].Value = TransactionInfo.PKey.GuidValue;
                CreditPosting[IxtaVik.TzPostingFilter.TransactionFID].Value = TransactionInfo.PKey.GuidValue;

                // TransactionTypeFID der Buchungszeile: in diesem Schema keine Spalte (die Art steht im Buchungskopf)

                if (TransactionInfo.PKey.GuidValue.Equals(System.Guid.Empty))
                {		//nur bei neuen Posting
                    // Only new transactions get the editor's posting type; existing postings keep
                    // theirs.
                    DebitPosting[IxtaVik.TzPostingFilter.PostingType].Value = m_PostingType;
                    CreditPosting[IxtaVik.TzPostingFilter.PostingType].Value = m_PostingType;
                }

                // The cost center goes only to the checked side; the other posting gets -1.
                if (rb_DebitCostCenter.Checked)
                {
                    DebitPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = dr_CostCenterInfo.ID;
                    CreditPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = -1;
                }
                else
                {
                    DebitPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = -1;
                    CreditPosting[IxtaVik.TzPostingFilter.CostCenterFID].Value = dr_CostCenterInfo.ID;
                }

                // Both postings get the same trimmed text and free code.
                CreditPosting[IxtaVik.TzPostingFilter.Text].Value = DebitPosting[IxtaVik.TzPostingFilter.Text].Value = this.tb_Text.Text.Trim();
                CreditPosting[IxtaVik.TzPostingFilter.FreeCode].Value = DebitPosting[IxtaVik.TzPostingFilter.FreeCode].Value = tb_Free.Text.Trim();

                // The same account on both sides needs an explicit Yes; any other answer stops the
                // save.
                if (CreditPosting[IxtaVik.TzPostingFilter.AccountFID].IntValue == DebitPosting[IxtaVik.TzPostingFilter.AccountFID].IntValue)
                {
                    if (System.Windows.Forms.MessageBox.Show(IxtaVik.TzLocalization.CreateText(100070, "You are using the same account for debit and credit postings. Do you really want to save this transaction?"), IxtaVik.TzLocalization.CreateText(520040, "Warning"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                    {
                        SaveEnabled = true;
                        return;
                    }
                }

                // The posting list is rebuilt with exactly the two current rows while refreshes
                // are held back.
                Postings.LockRefresh();
                Postings.Clear();
                Postings.Add(DebitPosting);
                Postings.Add(CreditPosting);
                Postings.UnlockRefresh(false);

                // The query carries the full transaction table and a postings table whose schema
                // comes from the debit row, holding both rows. The query is disposed when the
                // using block ends, so OnBeforeSaveTransaction must be finished with it before it
                // returns.
                using (IxtaVik.TzQuery lr_Query = new IxtaVik.TzQuery(this, IxtaVik.TzCommand.TransactionSave))
                {
                    System.Data.DataTable dt_Transaction = TransactionInfo.ExportToFullDataTable();
                    lr_Query.DS.Tables.Add(dt_Transaction);

                    System.Data.DataTable dt_Postings = DebitPosting.CreateTableSchema(null);
                    DebitPosting.ExportToDataRow(dt_Postings, null, -1);
                    CreditPosting.ExportToDataRow(dt_Postings, null, -1);
                    lr_Query.DS.Tables.Add(dt_Postings);

                    OnBeforeSaveTransaction(lr_Query);
                }
            }
        }

        /// <summary>
        /// Only the amount is handled here, and only when it has a value; the date is left to the
        /// base class.
        /// </summary>
        public override void SetAmountAndDate(decimal? amount, DateTime? date)
        {
            base.SetAmountAndDate(amount, date);

            if (amount.HasValue)
                edit_Amount.DecimalValue = amount.Value;
        }

        /// <summary>
        /// Clears the values remembered by SaveTransaction so the next new transaction starts with
        /// no accounts or text.
        /// </summary>
        public override void OnBeforeDiscardTransaction()
        {
            oldCredAccountFID = -1;
            oldDebAccountFID = -1;
            oldText = string.Empty;
            base.OnBeforeDiscardTransaction();
        }

        /// <summary>
        /// Turns the current entries into a debit and a credit posting for a template. Both start
        /// with the full amount; on the VAT side the VAT is subtracted when inclusive, so 108 with
        /// VAT 8 on the debit side gives debit 100 and credit 108. Account, VAT and cost-center
        /// codes are also copied as text, so entries that were never resolved to an ID are kept.
        /// </summary>
        public override void OnFillPostings(DradaVel.Transaction transaction)
        {
            base.OnFillPostings(transaction);

            transaction[IxtaVik.TzTransactionFilter.BarCode].Value = tb_BarCode.Text;

            DradaVel.Posting debit = new DradaVel.Posting();
            debit.Amount = edit_Amount.DecimalValue;
            debit.FcAmount = edit_FCAmount.DecimalValue;
            debit.ExchangeRate = edit_ExchangeRate.DecimalValue;
            debit.IsDebit = true;
            debit.AccountFID = be_DebitAccount.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_DebitAccount.SelectedItem, false).ID;
            debit[IxtaVik.TzPostingFrnFilter.AccountCode].Value = be_DebitAccount.EditText;
            debit.Text = tb_Text.Text;
            debit.FreeCode = tb_Free.Text;

            if (rb_DebitVAT.Checked)
            {
                debit.VatFID = be_VATCode.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_VATCode.SelectedItem, false).ID;
                debit.VatAmount = edit_VATAmount.DecimalValue;
                // The VAT FC amount is zero when the rate is zero; otherwise it is converted with
                // the posting's rate and the unit control's unit.
                debit.VatFcAmount = debit.ExchangeRate == 0 ? 0 : IxtaVik.TzFormat.CalcFCAmount(edit_VATAmount.DecimalValue, debit.ExchangeRate, unitControl.Unit);
                if (rb_Inclusive.Checked)
                {
                    debit.Amount -= debit.VatAmount;
                    debit.FcAmount -= debit.VatFcAmount;
                }

                debit[IxtaVik.TzPostingFrnFilter.VATCode].Value = be_VATCode.EditText;
            }

            if (rb_DebitCostCenter.Checked)
            {
                // The cost-center ID is read from the item's Tag row, while the account and VAT
                // IDs are read from the selected item itself.
                debit.CostCenterFID = be_CostCenter.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_CostCenter.SelectedItem.Tag as IxtaVik.TzDataRow, false).ID;
                debit[IxtaVik.TzPostingFrnFilter.CostCenterCode].Value = be_CostCenter.EditText;
            }

            DradaVel.Posting credit = new DradaVel.Posting();
            credit.Amount = edit_Amount.DecimalValue;
            credit.FcAmount = edit_FCAmount.DecimalValue;
            credit.ExchangeRate = edit_ExchangeRate.DecimalValue;
            credit.IsDebit = false;
            credit.AccountFID = be_CreditAccount.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_CreditAccount.SelectedItem, false).ID;
            credit[IxtaVik.TzPostingFrnFilter.AccountCode].Value = be_CreditAccount.EditText;
            credit.Text = tb_Text.Text;
            credit.FreeCode = tb_Free.Text;

            if (rb_CreditVAT.Checked)
            {
                credit.VatFID = be_VATCode.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_VATCode.SelectedItem, false).ID;
                credit.VatAmount = edit_VATAmount.DecimalValue;
                credit.VatFcAmount = credit.ExchangeRate == 0 ? 0 : IxtaVik.TzFormat.CalcFCAmount(edit_VATAmount.DecimalValue, credit.ExchangeRate, unitControl.Unit);
                if (rb_Inclusive.Checked)
                {
                    credit.Amount -= credit.VatAmount;
                    credit.FcAmount -= credit.VatFcAmount;
                }

                credit[IxtaVik.TzPostingFrnFilter.VATCode].Value = be_VATCode.EditText;
            }

            if (rb_CreditCostCenter.Checked)
            {
                credit.CostCenterFID = be_CostCenter.SelectedItem == null ? -1 : new IxtaVik.TzDataRow(be_CostCenter.SelectedItem.Tag as IxtaVik.TzDataRow, false).ID;
                credit[IxtaVik.TzPostingFrnFilter.CostCenterCode].Value = be_CostCenter.EditText;
            }

            // A posting is added only when it has an account ID or code, a non-zero amount or some
            // text, so a completely empty side is left out of the template.
            if (debit.AccountFID != -1 || !string.IsNullOrEmpty(debit[IxtaVik.TzPostingFrnFilter.AccountCode].StringTrimValue) || debit.Amount != 0 || !string.IsNullOrEmpty(debit.Text))
                transaction.AddPosting(debit);

            if (credit.AccountFID != -1 || !string.IsNullOrEmpty(credit[IxtaVik.TzPostingFrnFilter.AccountCode].StringTrimValue) || credit.Amount != 0 || !string.IsNullOrEmpty(credit.Text))
                transaction.AddPosting(credit);
        }

        /// <summary>
        /// Fills the editor from a template's postings. Nothing happens when there are none. The
        /// calculator is unbound while fields are set, and in finally it is bound again and the
        /// posting rows are recalculated, even if an exception occurs.
        /// </summary>
        public override void OnLoadPostings(DradaVel.Transaction transaction)
        {
            base.OnLoadPostings(transaction);

            if (transaction == null || transaction.Postings.Count == 0)
                return;

            m_PostingCalculator.Unbind();
            try
            {
                // HandleFIDs works against the tables stored by FillTransaction to settle the
                // postings' IDs before they are applied.
                TransactionExtention.HandleFIDs(transaction, dt_Account, dt_VAT, dt_CostCenter);

                // The first credit and first debit posting are used; a side that is missing
                // becomes an empty posting, so the code below needs no null checks.
                DradaVel.Posting credit = transaction.Postings.Where(i => !i.IsDebit).FirstOrDefault() ?? new DradaVel.Posting { IsDebit = false };
                DradaVel.Posting debit = transaction.Postings.Where(i => i.IsDebit).FirstOrDefault() ?? new DradaVel.Posting { IsDebit = true };

                // VAT is cleared first so that a template without VAT does not keep the previous
                // code.
                SetVATCode(-1);

                string accountCode = debit[IxtaVik.TzPostingFrnFilter.AccountCode].StringTrimValue;
                // A positive account ID selects the account. Otherwise a stored code is shown as
                // text in red to mark an account that could not be resolved.
                if (debit.AccountFID > 0)
                    be_DebitAccount.SelectedID = debit.AccountFID;
                else if (!string.IsNullOrEmpty(accountCode))
                {
                    be_DebitAccount.EditText = accountCode;
                    be_DebitAccount.ForeColor = System.Drawing.Color.Red;
                }

                accountCode = credit[IxtaVik.TzPostingFrnFilter.AccountCode].StringTrimValue;
                if (credit.AccountFID > 0)
                    be_CreditAccount.SelectedID = credit.AccountFID;
                else if (!string.IsNullOrEmpty(accountCode))
                {
                    be_CreditAccount.EditText = accountCode;
                    be_CreditAccount.ForeColor = System.Drawing.Color.Red;
                }

                string creditVatCode = credit[IxtaVik.TzPostingFrnFilter.VATCode].StringTrimValue;
                string debitVatCode = debit[IxtaVik.TzPostingFrnFilter.VATCode].StringTrimValue;

                // VAT priority: credit ID, debit ID, credit code, debit code. Only the first match
                // is applied, and an unresolved code is shown as plain text.
                if (credit.VatFID > 0)
                {
                    rb_CreditVAT.Checked = true;
                    SetVATCode(credit.VatFID);
                }
                else if (debit.VatFID > 0)
                {
                    rb_DebitVAT.Checked = true;
                    SetVATCode(debit.VatFID);
                }
                else if (!string.IsNullOrEmpty(creditVatCode))
                {
                    rb_CreditVAT.Checked = true;
                    be_VATCode.EditText = creditVatCode;
                }
                else if (!string.IsNullOrEmpty(debitVatCode))
                {
                    rb_DebitVAT.Checked = true;
                    be_VATCode.EditText = debitVatCode;
                }

                string creditCostCenterCode = credit[IxtaVik.TzPostingFrnFilter.CostCenterCode].StringTrimValue;
                string debitCostCenterCode = debit[IxtaVik.TzPostingFrnFilter.CostCenterCode].StringTrimValue;

                // Cost centers follow the same priority as VAT: credit ID, debit ID, credit code,
                // debit code.
                if (credit.CostCenterFID > 0)
                {
                    rb_CreditCostCenter.Checked = true;
                    SetCostCenter(credit.CostCenterFID);
                }
                else if (debit.CostCenterFID > 0)
                {
                    rb_DebitCostCenter.Checked = true;
                    SetCostCenter(debit.CostCenterFID);
                }
                else if (!string.IsNullOrEmpty(creditCostCenterCode))
                {
                    rb_CreditCostCenter.Checked = true;
                    be_CostCenter.EditText = creditCostCenterCode;
                }
                else if (!string.IsNullOrEmpty(debitCostCenterCode))
                {
                    rb_DebitCostCenter.Checked = true;
                    be_CostCenter.EditText = debitCostCenterCode;
                }

                // VAT is folded back into both postings to get the gross amounts, e.g. 100 + 8 =
                // 108, and the VAT fields are zeroed; CalculatePostingsAmounts in finally splits
                // the VAT out again.
                credit.Amount += credit.VatAmount;
                credit.VatAmount = 0;
                credit.FcAmount += credit.VatFcAmount;
                credit.VatFcAmount = 0;

                debit.Amount += debit.VatAmount;
                debit.VatAmount = 0;
                debit.FcAmount += debit.VatFcAmount;
                debit.VatFcAmount = 0;

                // The amount fields take the credit posting's gross values. The VAT amount shown
                // is zero at this point, because the credit VAT was just folded in and zeroed.
                edit_Amount.DecimalValue = credit.Amount;
                edit_FCAmount.DecimalValue = credit.FcAmount;
                edit_ExchangeRate.DecimalValue = credit.ExchangeRate;
                edit_VATAmount.DecimalValue = credit.VatAmount;

                tb_Text.Text = credit.Text;
                tb_Free.Text = credit.FreeCode;
                tb_BarCode.Text = transaction[IxtaVik.TzTransactionFilter.BarCode].StringTrimValue;

                // The rate just entered is registered as the temporary rate for the linked
                // account's currency.
                SetTempCurrencyRate();
            }
            finally
            {
                m_PostingCalculator.Bind();

                CalculatePostingsAmounts();
            }

            // When the editor is visible, the account picker dialog opens for each side that has
            // neither a selection nor typed text.
            if (this.Visible)
            {
                if (be_DebitAccount.SelectedItem == null && string.IsNullOrEmpty(be_DebitAccount.EditText))
                {
                    this.be_DebitAccount.ShowEditForm(null);
                }
                if (be_CreditAccount.SelectedItem == null && string.IsNullOrEmpty(be_CreditAccount.EditText))
                {
                    this.be_CreditAccount.ShowEditForm(null);
                }
            }
            SaveEnabled = AllowSaveEnabled();
        }

        /// <summary>
        /// Before the accounts form opens, posting details are fetched for whichever account picker
        /// currently has focus.
        /// </summary>
        public override void OnBeforeShowAccountsForm()
        {
            base.OnBeforeShowAccountsForm();

            if (be_DebitAccount.Focused)
            {
                GetPostingsFromButtonEdit(be_DebitAccount);
            }
            if (be_CreditAccount.Focused)
            {
                GetPostingsFromButtonEdit(be_CreditAccount);
            }
        }

        //  Controls        

        private void m_PostingCalculator_AmountChanged(decimal amount, decimal fcAmount, decimal exchangeRate)
        {
            // Every amount change reported by the calculator rebuilds both posting rows and the
            // VAT amount.
            CalculatePostingsAmounts();
        }

        private void tbtn_SwapDebitCredit_OnClick(object sender, System.EventArgs e)
        {
            SwapDebitCredit();
        }

        private void tbtn_SwapSign_OnClick(object sender, System.EventArgs e)
        {
            SwapSign();
        }

        private void tbtn_SimpleCompound_OnClick(object sender, EventArgs e)
        {
            SimpleCompound();
        }

        private void be_DebitAccount_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Entering the debit picker fetches postings only when the debit account is set or the
        /// credit account is also empty; a set credit account with an empty debit skips the lookup.
        /// </summary>
        private void be_DebitAccount_Enter(object sender, EventArgs e)
        {
            if (be_CreditAccount.SelectedIndex != -1 && be_DebitAccount.SelectedIndex == -1)
                return;

            GetPostingsFromButtonEdit(be_DebitAccount);
        }

        private void be_CreditAccount_Leave(object sender, EventArgs e)
        {

        }

        private void be_CreditAccount_Enter(object sender, EventArgs e)
        {
            // Mirror of the debit rule: a set debit account with an empty credit skips the lookup.
            if (be_DebitAccount.SelectedIndex != -1 && be_CreditAccount.SelectedIndex == -1)
                return;

            GetPostingsFromButtonEdit(be_CreditAccount);
        }

        #region Gui helper
        /// <summary>
        /// Registers the rate from the rate field as the client's temporary rate for the linked
        /// currency on the document date. Link.Both reads the credit account's code, which matches
        /// the debit one in that case. Nothing happens without a client or with Link.None.
        /// </summary>
        private void SetTempCurrencyRate()
        {
            if (client == null)
                return;

            System.DateTime date = DocumentDate;
            decimal rate = edit_ExchangeRate.DecimalValue;

            if (m_CurrencyLink == Link.Debit)
            {
                string code = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringTrimValue;
                client.SetTempCurrencyRate(code, date, rate);
            }
            else if (m_CurrencyLink == Link.Credit)
            {
                string code = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringTrimValue;
                client.SetTempCurrencyRate(code, date, rate);
            }
            else if (m_CurrencyLink == Link.Both)
            {
                string code = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringTrimValue;
                client.SetTempCurrencyRate(code, date, rate);
            }
        }

        /// <summary>
        /// Rebuilds a picker's list from the stored account table, optionally keeping only accounts
        /// that pass IsAllowedAccount. The selected ID (-1 when empty) is remembered first and set
        /// again after the new table is assigned.
        /// </summary>
        private void FillAccounts(AccountButtonEdit be, bool withFilter)
        {
            int fid = be.SelectedIndex == -1 ? -1 : (int)be.SelectedID;
            // Clone copies only the schema, so the new table starts empty and receives just the
            // rows that pass.
            System.Data.DataTable dt = dt_Account.Clone();
            foreach (System.Data.DataRow dr in dt_Account.Rows)
            {
                IxtaVik.TzDataRow dr_acc = new IxtaVik.TzDataRow(dr);
                if (!withFilter || IsAllowedAccount(dr_acc))
                    dt.ImportRow(dr);
            }
            be.DataTable = dt;
            be.SelectedID = fid;
        }

        private void edit_ExchangeRate_Leave(object sender, EventArgs e)
        {
            SetTempCurrencyRate();
        }

        /// <summary>
        /// Leaving the text field applies the text auto-replacement, except while the form is
        /// writing a template.
        /// </summary>
        private void tb_Text_Leave(object sender, EventArgs e)
        {
            if (!TransactionForm.IsTemplateWriting)
                CheckTextForAutoReplace(this.tb_Text);
        }

        /// <summary>
        /// Setting the IDs runs the account selection handlers, unless the matching account lock is
        /// held.
        /// </summary>
        private void SetAccounts(Int32 debAccountFID, Int32 creAccountFID)
        {
            be_DebitAccount.SelectedID = debAccountFID;
            be_CreditAccount.SelectedID = creAccountFID;
        }

        /// <summary>
        /// When the requested ID is already selected, the picker is reset to -1 first so that the
        /// following assignment is a real change and refreshes the VAT info row. For example, with
        /// 5 selected, SetVATCode(5) goes 5, -1, 5.
        /// </summary>
        private void SetVATCode(Int32 vatID)
        {
            int i = (int)(be_VATCode.SelectedID ?? -1);
            if (i != -1 && i == vatID)
                be_VATCode.SelectedID = -1;

            be_VATCode.SelectedID = vatID;
        }

        /// <summary>
        /// Looks up the VAT row by its code column and selects it by its vatID column; an unknown
        /// code leaves the picker unchanged.
        /// </summary>
        protected void SetVATCode(String vatCode)
        {
            DataRow dr = be_VATCode.FindRow("code", vatCode);

            if (dr != null)
                SetVATCode((int)dr["vatID"]);
        }

        /// <summary>
        /// The selection is cleared first, then the items are searched by their Tag row's ID. An ID
        /// of -1, or one not in the list, leaves the picker empty.
        /// </summary>
        private void SetCostCenter(Int32 costCenterFID)
        {
            be_CostCenter.SelectedItem = null;

            foreach (PelriDor.TzRow lr_Row in be_CostCenter.Items)
            {
                if ((lr_Row.Tag as IxtaVik.TzDataRow).ID == costCenterFID)
                {
                    be_CostCenter.SelectedItem = lr_Row;
                    break;
                }
            }
        }
        #endregion

        #region Bewegungen

        /// <summary>
        /// Moves the VAT code's data onto the checked side's posting and clears the VAT fields of
        /// the other posting. It then sets the inclusive or exclusive button from the VAT code and
        /// recalculates. With setup set and VATAutoDefault on, the side's account default VAT code
        /// is selected as well.
        /// </summary>
        private void SetDebitCredit(bool setup)
        {
            bool isInclusive = false;

            if (rb_DebitVAT.Checked)
            {
                IxtaVik.TzDataRow dr_DebitAccountInfo = null;

                // When the side has no account selected, an empty account row is used, so its
                // accountID does not match a VAT account below.
                if (be_DebitAccount.SelectedIndex != -1)
                {
                    dr_DebitAccountInfo = new IxtaVik.TzDataRow(be_DebitAccount.SelectedRow);
                }
                else
                {
                    dr_DebitAccountInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);
                }

                // VAT editing and the debit VAT link are enabled only when a VAT code is selected.
                isInclusive = VATInfo["isInclusive"].BooleanValue;
                VATEnabled = !(VATInfo.ID == -1);
                if (VATEnabled)
                    m_VATLink = Link.Debit;

                // When the VAT code's own account is the posting's account (for example both the
                // same account row), rate and quote are forced to 100 on VATInfo itself, and
                // CalculateAmount then treats the amount as gross.
                if (VATInfo["accountFID"].IntValue == dr_DebitAccountInfo["accountID"].IntValue && VATInfo["accountFID"].IntValue != -1)
                {
                    VATInfo["rate"].Value = 100;
                    VATInfo["quote"].Value = 100;
                }

                DebitPosting["vatFID"].Value = VATInfo["vatID"].IntValue;
                DebitPosting["vatAccountFID"].Value = VATInfo["accountFID"].IntValue;
                DebitPosting["vatPercent"].Value = VATInfo["rate"].DecimalValue;
                DebitPosting["vatQuote"].Value = VATInfo["quote"].DecimalValue;

                CreditPosting["vatFID"].Value = -1;
                CreditPosting["vatPercent"].Value = 0;
                CreditPosting["vatQuote"].Value = 0;

                // Selecting the account's default VAT code can run the VAT selection handler,
                // which calls this method again with setup false.
                if (setup && VATAutoDefault)
                    SetVATCode(DebitAccountInfo["vatFID"].IntValue);

            }
            else
            {
                IxtaVik.TzDataRow dr_CreditAccountInfo = null;
                if (be_CreditAccount.SelectedIndex != -1)
                {
                    dr_CreditAccountInfo = new IxtaVik.TzDataRow(be_CreditAccount.SelectedRow);
                }
                else
                {
                    dr_CreditAccountInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);
                }

                // Mirror of the debit branch with the VAT data moved to the credit posting.
                isInclusive = VATInfo["isInclusive"].BooleanValue;
                VATEnabled = !(VATInfo.ID == -1);
                if (VATEnabled)
                    m_VATLink = Link.Credit;

                if (VATInfo["accountFID"].IntValue == dr_CreditAccountInfo["accountID"].IntValue && VATInfo["accountFID"].IntValue != -1)
                {
                    VATInfo["rate"].Value = 100;
                    VATInfo["quote"].Value = 100;
                }

                DebitPosting["vatFID"].Value = -1;
                DebitPosting["vatPercent"].Value = 0;
                DebitPosting["vatQuote"].Value = 0;

                CreditPosting["vatFID"].Value = VATInfo["vatID"].IntValue;
                CreditPosting["vatAccountFID"].Value = VATInfo["accountFID"].IntValue;
                CreditPosting["vatPercent"].Value = VATInfo["rate"].DecimalValue;
                CreditPosting["vatQuote"].Value = VATInfo["quote"].DecimalValue;

                if (setup && VATAutoDefault)
                    SetVATCode(CreditAccountInfo["vatFID"].IntValue);

            }
            // VAT editing is checked again because selecting a default VAT code above may have
            // changed VATInfo.
            VATEnabled = !(VATInfo["vatID"].IntValue == -1);

            // The incl/excl change is made under m_LockInclExcl so its handler does not
            // recalculate; the single recalculation follows at the end.
            m_LockInclExcl.Lock();
            if (isInclusive)
                rb_Inclusive.Checked = true;
            else
                rb_Exclusive.Checked = true;
            m_LockInclExcl.Unlock();

            CalculatePostingsAmounts();
        }

        /// <summary>
        /// True only for a set account whose currency is not the key currency; an empty account (ID
        /// -1) never needs a currency link.
        /// </summary>
        private bool CurrencyLinkRequired(IxtaVik.TzDataRow info)
        {
            return !(info[IxtaVik.TzAccountFilter.ID].IntValue == -1 ||
                        (info[IxtaVik.TzAccountFilter.CurrencyFID].IntValue == KeyCurrencyInfo.ID));
        }

        /// <summary>
        /// True when the account is set and has a default VAT code.
        /// </summary>
        private bool VATLinkRequired(IxtaVik.TzDataRow info)
        {
            // VATLocked (MWST-Code des Kontos gesperrt): in diesem Schema keine Spalte, der Code des Kontos gilt
            return (info[IxtaVik.TzAccountFilter.ID].IntValue != -1
                    && info[IxtaVik.TzAccountFilter.VATFID].IntValue != -1);
        }

        /// <summary>
        /// Called from the account handlers with the side whose account changed. It decides the
        /// currency side, refilters both account lists and sets the currency label; unless
        /// m_LockLinks is held it then refreshes unit and rate, moves the VAT link and picks the
        /// cost-center side and code.
        /// </summary>
        private void SetLinks(bool isDebitSender)
        {
            IxtaVik.TzDataRow accInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);

            bool debCurLinkRequired = CurrencyLinkRequired(DebitAccountInfo);
            bool creCurLinkRequired = CurrencyLinkRequired(CreditAccountInfo);

            m_CurrencyLink = Link.None;
            m_AccCurrencyFID = -1;

            // Neither account is foreign, so there is no currency link and no account filtering.
            if (!(debCurLinkRequired || creCurLinkRequired))
            {
                m_CurrencyLink = Link.None;
                m_AccCurrencyFID = -1;
                accInfo = new IxtaVik.TzDataRow(IxtaVik.TzTable.Account);
            }
            else
            {
                if (debCurLinkRequired && !creCurLinkRequired)
                {
                    m_CurrencyLink = Link.Debit;
                    m_AccCurrencyFID = DebitAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue;
                    accInfo = DebitAccountInfo;
                }
                else if (!debCurLinkRequired && creCurLinkRequired)
                {
                    m_CurrencyLink = Link.Credit;
                    m_AccCurrencyFID = CreditAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue;
                    accInfo = CreditAccountInfo;
                }
                else if (DebitAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue == CreditAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue)
                {
                    m_CurrencyLink = Link.Both;
                    m_AccCurrencyFID = DebitAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue;
                    accInfo = DebitAccountInfo;
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show(TransactionForm, IxtaVik.TzLocalization.Localize("ID_SIMPLE_TO_COMPOUND_QUESTION"),
                                                IxtaVik.TzLocalization.CreateText(520040, "Warning"),
                                                System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                    {
                        TransactionForm.ExecuteAction(delegate
                        {
                            SimpleCompound();
                        });
                    }
                    else
                    {
                        TransactionForm.ExecuteAction(delegate
                        {
                            if (isDebitSender)
                            {
                                be_DebitAccount.EditText = "";
                            }
                            else
                            {
                                be_CreditAccount.EditText = "";
                            }
                        });
                    }
                }
            }
            // A foreign debit side restricts the credit list to key-currency and same-currency
            // accounts, and the other way round. The side's lock stops the refill from running its
            // selection handler again.
            bool debCurLinkKeyCurrency = (m_CurrencyLink == Link.Both || m_CurrencyLink == Link.Debit);

            m_LockCredit.Lock();
            FillAccounts(be_CreditAccount, debCurLinkKeyCurrency);
            m_LockCredit.Unlock();

            bool creCurLinkKeyCurrency = (m_CurrencyLink == Link.Both || m_CurrencyLink == Link.Credit);

            m_LockDebit.Lock();
            FillAccounts(be_DebitAccount, creCurLinkKeyCurrency);
            m_LockDebit.Unlock();

            // An empty account row gives an empty currency label when there is no currency link.
            lbl_AccountCurrency.Text = accInfo[IxtaVik.TzAccountFrnFilter.CurrencyCode].StringTrimValue;

            // While loading, the stored rate, VAT and cost center are kept and only the link,
            // filters and label were updated.
            if (m_LockLinks.Locked)
                return;


            // Unit and rate are taken for the linked account's currency and the document date,
            // with the calculator switched around the update, and the rate checkbox is cleared.
            m_PostingCalculator.SetCalcFCAmount();
            unitControl.Unit = accInfo[IxtaVik.TzAccountFrnFilter.CurrencyUnit].DecimalValue;
            edit_ExchangeRate.DecimalValue = client.GetCurrencyRate(lbl_AccountCurrency.Text, DocumentDate, accInfo[IxtaVik.TzAccountFrnFilter.CurrencyRate].DecimalValue);

            chb_ExchangeRate.Checked = false;
            m_PostingCalculator.SetCalcAmount();
            CurrencyControlsVisible = (m_CurrencyLink != Link.None);
            //		Links des neuen Kontos hinzufuegen oder wenn nötig link von beiden löschen 

            bool debVATLinkRequired = VATLinkRequired(DebitAccountInfo);
            bool creVATLinkRequired = VATLinkRequired(CreditAccountInfo);
            int vatFID = -1;
            bool setVATButtons = true;


            // The VAT link follows the account that just changed: if it has a default VAT code the
            // link moves to it, unless the link already sits on the other side. If only the other
            // account has one, the link moves there. If neither has one, a link on the other side
            // stays and anything else becomes None.
            if (isDebitSender)
            {
                // isDebitSender
                // Link XOR debVATLinkRequired
                if (debVATLinkRequired)
                {
                    if (m_VATLink == Link.Credit)
                    {
                        setVATButtons = false;
                    }
                    else
                    {
                        rb_DebitVAT.Checked = true;
                        m_VATLink = Link.Debit;

                        vatFID = DebitAccountInfo[IxtaVik.TzAccountFilter.VATFID].IntValue;
                    }
                }
                else
                {	//debit not required
                    if (creVATLinkRequired)
                    {
                        if (m_VATLink == Link.Debit)
                        {
                            rb_CreditVAT.Checked = true;
                            m_VATLink = Link.Credit;

                            vatFID = CreditAccountInfo[IxtaVik.TzAccountFilter.VATFID].IntValue;
                        }
                        else
                        {
                            setVATButtons = false;
                        }
                    }
                    else
                    {
                        // no one required
                        if (m_VATLink == Link.Credit)
                        {
                            setVATButtons = false;
                        }
                        else
                        {
                            m_VATLink = Link.None;
                        }
                    }
                }
            }
            else
            {
                // isReceiveSender
                // Link XOR creVATLinkRequired  
                if (creVATLinkRequired)
                {
                    if (m_VATLink == Link.Debit)
                    {
                        setVATButtons = false;
                    }
                    else
                    {
                        rb_CreditVAT.Checked = true;
                        m_VATLink = Link.Credit;

                        vatFID = CreditAccountInfo[IxtaVik.TzAccountFilter.VATFID].IntValue;
                    }
                }
                else
                {	//credit not required
                    if (debVATLinkRequired)
                    {
                        if (m_VATLink == Link.Credit)
                        {
                            rb_DebitVAT.Checked = true;
                            m_VATLink = Link.Debit;

                            vatFID = DebitAccountInfo[IxtaVik.TzAccountFilter.VATFID].IntValue;
                        }
                        else
                        {
                            setVATButtons = false;
                        }
                    }
                    else
                    {
                        // no one required
                        if (m_VATLink == Link.Debit)
                        {
                            setVATButtons = false;
                        }
                        else
                        {
                            m_VATLink = Link.None;
                        }
                    }
                }
            }
            // Only when the VAT link was moved is the new side's default code applied (if
            // VATAutoDefault is set) and the VAT data moved between the postings.
            if (setVATButtons)	// vat link has changed
            {
                if (VATAutoDefault) // VAT sace default is set so put in vat id
                    SetVATCode(vatFID);
                SetDebitCredit(false);
            }

            // CostCenter

            if (DebitAccountInfo.ID != -1 && CreditAccountInfo.ID != -1)
            {
                // With both accounts set, the cost center goes to the side whose account is income
                // or expenditure when the other is not, and to debit otherwise; for example
                // expenditure debit and balance credit gives debit, balance debit and income
                // credit gives credit. The event lock keeps the radio handler from also running.
                IxtaVik.TzAccountTypeEnum debAccountType = (IxtaVik.TzAccountTypeEnum)DebitAccountInfo[IxtaVik.TzAccountFilter.AccountType].IntValue;
                IxtaVik.TzAccountTypeEnum creAccountType = (IxtaVik.TzAccountTypeEnum)CreditAccountInfo[IxtaVik.TzAccountFilter.AccountType].IntValue;

                m_LockEvents.Lock();
                try
                {
                    if ((debAccountType == IxtaVik.TzAccountTypeEnum.Income || debAccountType == IxtaVik.TzAccountTypeEnum.Expenditure)
                        && (creAccountType != IxtaVik.TzAccountTypeEnum.Income && creAccountType != IxtaVik.TzAccountTypeEnum.Expenditure))
                        rb_DebitCostCenter.Checked = true;
                    else
                        if ((creAccountType == IxtaVik.TzAccountTypeEnum.Income || creAccountType == IxtaVik.TzAccountTypeEnum.Expenditure)
                            && (debAccountType != IxtaVik.TzAccountTypeEnum.Income && debAccountType != IxtaVik.TzAccountTypeEnum.Expenditure))
                        rb_CreditCostCenter.Checked = true;
                    else rb_DebitCostCenter.Checked = true;
                }
                finally
                {
                    m_LockEvents.Unlock();
                }
            }

            // The chosen side's account default cost center is selected, or none if that account
            // has none.
            if (rb_DebitCostCenter.Checked)
            {
                SetCostCenter(DebitAccountInfo["costCenterFID"].IntValue);
            }
            else
                if (rb_CreditCostCenter.Checked)
            {
                SetCostCenter(CreditAccountInfo["costCenterFID"].IntValue);
            }
            else
                SetCostCenter(-1);
        }

        #endregion

        #region Operationen

        private void SimpleCompound()
        {
            // Hands the current transaction over to the compound editor.
            TransactionForm.ChangeType(IxtaVik.TzTransactionEditorType.Compound, this.Transaction);
        }

        /// <summary>
        /// Swaps the two accounts and moves the VAT and cost-center links to the opposite side,
        /// keeping codes and amounts. The old values are captured first because clearing and
        /// re-selecting the accounts runs SetLinks, which rewrites rate, links and cost center.
        /// Both accounts are cleared and the amounts zeroed with the calculator unbound, so the
        /// handlers run on an empty editor before the swapped accounts are set.
        /// </summary>
        private void SwapDebitCredit()
        {
            int debAccountFID = DebitAccountInfo.ID;
            int creAccountFID = CreditAccountInfo.ID;
            int vatFID = VATInfo.ID;
            int costCenterFID = CostCenterInfo.ID;
            decimal amount = edit_Amount.DecimalValue;
            decimal fcAmount = edit_FCAmount.DecimalValue;
            decimal exchangeRate = edit_ExchangeRate.DecimalValue;
            bool isInclusive = rb_Inclusive.Checked;
            bool isVATDebit = rb_DebitVAT.Checked;
            bool isCostCenterDebit = rb_DebitCostCenter.Checked;

            SetAccounts(-1, -1);

            m_PostingCalculator.Unbind();

            edit_FCAmount.DecimalValue = 0;
            edit_Amount.DecimalValue = 0;

            SetVATCode(-1);
            SetCostCenter(-1);

            SetAccounts(creAccountFID, debAccountFID);

            if (isVATDebit)
                rb_CreditVAT.Checked = true;
            else
                rb_DebitVAT.Checked = true;

            if (isCostCenterDebit)
                rb_CreditCostCenter.Checked = true;
            else
                rb_DebitCostCenter.Checked = true;

            // VAT code, cost center, amounts and rate are restored after the accounts are set,
            // overriding the defaults SetLinks chose, and a single recalculation follows once the
            // calculator is bound again.
            SetVATCode(vatFID);
            SetCostCenter(costCenterFID);

            edit_FCAmount.DecimalValue = fcAmount;
            edit_Amount.DecimalValue = amount;
            edit_ExchangeRate.DecimalValue = exchangeRate;

            m_PostingCalculator.Bind();

            CalculatePostingsAmounts();
        }

        /// <summary>
        /// Negates the amount, FC amount and VAT amount with the calculator unbound so it does not
        /// recompute between the three changes, e.g. 100 / 80 / 8 become -100 / -80 / -8.
        /// </summary>
        private void SwapSign()
        {
            m_PostingCalculator.Unbind();

            edit_Amount.DecimalValue = -edit_Amount.DecimalValue;
            edit_FCAmount.DecimalValue = -edit_FCAmount.DecimalValue;
            edit_VATAmount.DecimalValue = -edit_VATAmount.DecimalValue;

            m_PostingCalculator.Bind();

            CalculatePostingsAmounts();
        }

        #endregion

        #region Allgemeine Funktionen

        /// <summary>
        /// With no currency link every account is allowed; otherwise only accounts in the key
        /// currency or in the linked currency are. With key currency ID 1 and linked ID 3, accounts
        /// in 1 or 3 pass and one in 2 does not.
        /// </summary>
        private bool IsAllowedAccount(IxtaVik.TzDataRow account)
        {
            if (m_AccCurrencyFID == -1 || account["currencyFID"].IntValue == m_KeyCurrencyFID || account["currencyFID"].IntValue == m_AccCurrencyFID)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Puts the rate on the foreign side(s) and 1 on the key side, then the inclusive flag on
        /// the VAT side only. CalculateAmount then runs with the checked VAT side as the first
        /// posting, and the VAT amount field is updated from that posting.
        /// </summary>
        private void CalculatePostingsAmounts()
        {
            bool isInclusive = this.rb_Inclusive.Checked;

            switch (m_CurrencyLink)
            {
                case Link.Debit:
                    {
                        DebitPosting["exchangeRate"].Value = edit_ExchangeRate.DecimalValue;
                        CreditPosting["exchangeRate"].Value = 1;
                        break;
                    }

                case Link.Credit:
                    {
                        DebitPosting["exchangeRate"].Value = 1;
                        CreditPosting["exchangeRate"].Value = edit_ExchangeRate.DecimalValue;
                        break;
                    }

                case Link.None:
                    {
                        DebitPosting["exchangeRate"].Value = 1;
                        CreditPosting["exchangeRate"].Value = 1;
                        break;
                    }

                case Link.Both:
                    {
                        DebitPosting["exchangeRate"].Value = edit_ExchangeRate.DecimalValue;
                        CreditPosting["exchangeRate"].Value = edit_ExchangeRate.DecimalValue;
                        break;
                    }
            }
            switch (m_VATLink)
            {
                case Link.Debit:
                    {
                        DebitPosting["isInclusive"].Value = isInclusive;
                        CreditPosting["isInclusive"].Value = false;
                        break;
                    }

                case Link.Credit:
                    {
                        DebitPosting["isInclusive"].Value = false;
                        CreditPosting["isInclusive"].Value = isInclusive;
                        break;
                    }

                case Link.None:
                    {
                        DebitPosting["isInclusive"].Value = false;
                        CreditPosting["isInclusive"].Value = false;
                        break;
                    }

                case Link.Both:
                    {
                        DebitPosting["isInclusive"].Value = isInclusive;
                        CreditPosting["isInclusive"].Value = isInclusive;
                        break;
                    }
            }
            if (rb_DebitVAT.Checked)
            {
                CalculateAmount(DebitPosting, CreditPosting, isInclusive);
                edit_VATAmount.DecimalValue = DebitPosting["vatAmount"].DecimalValue;
            }
            else
            {
                CalculateAmount(CreditPosting, DebitPosting, isInclusive);
                edit_VATAmount.DecimalValue = CreditPosting["vatAmount"].DecimalValue;
            }
        }

        /// <summary>
        /// postingOne is the VAT side; postingTwo receives postingOne's gross as its amount,
        /// without VAT. setTwoC is true when postingOne is not the foreign side (or there is no
        /// link), so its FC values are copied from the key values; setOneFC is true when postingOne
        /// is the foreign side or there is no link. With Link.Both both flags are false.
        /// </summary>
        private void CalculateAmount(IxtaVik.TzDataRow postingOne, IxtaVik.TzDataRow postingTwo, bool isInclusive)
        {
            decimal grossAmount;
            bool setTwoC;

            bool postingOneIsDebit = postingOne[IxtaVik.TzPostingFilter.IsDebit].BooleanValue;

            setTwoC = (m_CurrencyLink == Link.None) || (m_CurrencyLink == Link.Debit && !postingOneIsDebit) ||
                                (m_CurrencyLink == Link.Credit && postingOneIsDebit);

            bool setOneFC = (m_CurrencyLink == Link.None) || (m_CurrencyLink == Link.Debit && postingOneIsDebit) ||
                                                (m_CurrencyLink == Link.Credit && !postingOneIsDebit);


            grossAmount = 0;
            decimal nettoAmount = 0;
            decimal nettoFCAmount = 0;
            decimal vatAmount = 0;
            decimal vatFCAmount = 0;
            decimal fcAmount = 0;

            // VAT is split out only when VAT is required and not simplified; otherwise postingOne
            // takes the entered amount and FC amount unchanged, with zero VAT.
            if (VATRequired && !VATSimplefied)
            {

                IxtaVik.TzFormat.CalcVATAmount(edit_Amount.DecimalValue,
                    postingOne[IxtaVik.TzPostingFilter.VATPercent].DecimalValue,
                    postingOne[IxtaVik.TzPostingFilter.VATQuote].DecimalValue,
                    isInclusive,
                    client.Client[IxtaVik.TzClientFilter.RoundSwiss].BooleanValue,
                    ref nettoAmount, ref vatAmount);

                // When postingOne is not foreign, its FC values simply equal the key values;
                // otherwise the FC amount field gets its own VAT split, and an FC amount of zero
                // gives an FC net of zero.
                if (setTwoC)
                {
                    nettoFCAmount = nettoAmount;
                    vatFCAmount = vatAmount;
                }
                else
                {
                    IxtaVik.TzFormat.CalcVATAmount(edit_FCAmount.DecimalValue,
                        postingOne[IxtaVik.TzPostingFilter.VATPercent].DecimalValue,
                        postingOne[IxtaVik.TzPostingFilter.VATQuote].DecimalValue,
                        isInclusive,
                        setTwoC ? client.Client[IxtaVik.TzClientFilter.RoundSwiss].BooleanValue : false,
                        ref nettoFCAmount, ref vatFCAmount);

                    if (edit_FCAmount.DecimalValue == 0)
                        nettoFCAmount = 0;
                }

                postingOne["vatAmount"].Value = vatAmount;
                postingOne["vatFcAmount"].Value = vatFCAmount;
                postingOne["amount"].Value = nettoAmount;
                postingOne["fcAmount"].Value = nettoFCAmount;
            }
            else
            {
                postingOne["vatAmount"].Value = 0;
                postingOne["vatFcAmount"].Value = 0;
                postingOne["amount"].Value = edit_Amount.DecimalValue;
                postingOne["fcAmount"].Value = edit_FCAmount.DecimalValue;
            }

            // At a VAT percent of 100 the gross equals the amount; otherwise it is amount plus
            // VAT, e.g. net 100 and VAT 8 give 108.
            if (postingOne["vatPercent"].DecimalValue == 100)
            {
                postingOne["grossAmount"].Value = postingOne["amount"].DecimalValue;
                postingOne["grossFcAmount"].Value = postingOne["fcAmount"].DecimalValue;
            }
            else
            {
                postingOne["grossAmount"].Value = postingOne["amount"].DecimalValue + postingOne["vatAmount"].DecimalValue;
                postingOne["grossFcAmount"].Value = postingOne["fcAmount"].DecimalValue + postingOne["vatFcAmount"].DecimalValue;
            }

            // The counter posting books postingOne's gross without VAT of its own.
            postingTwo["amount"].Value = grossAmount = postingOne["grossAmount"].DecimalValue;
            postingTwo["vatAmount"].Value = vatAmount = 0;

            fcAmount = 0;

            // Counter FC amount: the key gross when postingOne is foreign or there is no link; 0
            // when the FC field is 0; the entered FC amount when inclusive, since it is already
            // gross; otherwise the gross converted with postingTwo's rate and unit.
            if (setOneFC)
                fcAmount = grossAmount;
            else
                if (edit_FCAmount.DecimalValue == 0)
                fcAmount = 0;
            else
                if (isInclusive)
                fcAmount = edit_FCAmount.DecimalValue;
            else
            {
                decimal exRate = postingTwo[IxtaVik.TzPostingFilter.ExchangeRate].DecimalValue;
                decimal unit = postingTwo[IxtaVik.TzPostingFrnFilter.CurrencyUnit].DecimalValue;
                fcAmount = IxtaVik.TzFormat.CalcFCAmount(grossAmount, exRate, unit);
            }

            postingTwo["fcAmount"].Value = fcAmount;
            postingTwo["vatFcAmount"].Value = vatFCAmount = 0;

            // The counter posting's gross equals its amount, since its VAT was just set to zero.
            postingTwo["grossAmount"].Value = postingTwo["amount"].DecimalValue + postingTwo["vatAmount"].DecimalValue;
            postingTwo["grossFcAmount"].Value = postingTwo["fcAmount"].DecimalValue + postingTwo["vatFcAmount"].DecimalValue;

            edit_VATAmount.DecimalValue = postingOne["vatAmount"].DecimalValue;
        }

        #endregion

        #region vat

        private void CheckVatPossibility()
        {
            // VATLocked (MWST-Code des Kontos gesperrt): in diesem Schema keine Spalte, der MWST-Code bleibt wählbar
            be_VATCode.Enabled = true;
        }

        #endregion

        #region controls

        /// <summary>
        /// A refreshed VAT list runs the same reselection as a rate refresh, keeping the current
        /// code and incl/excl setting.
        /// </summary>
        private void be_VATCode_DataRefreshed()
        {
            OnRefreshVatRates(be_VATCode.DataTable);
        }

        /// <summary>
        /// Of any control in Editor has fired TextChanged.
        /// Check if user has allready started entering fields.
        /// </summary>
        private void Control_TextChanged(object sender, EventArgs e)
        {
            // Changes made while data is loading are ignored, so filling the editor does not count
            // as the user having started an entry.
            if (IsDataLoading)
                return;

            AllreadyStarted = true;

            SaveEnabled = AllowSaveEnabled();
        }

        /// <summary>
        /// The lock check skips this handler when SetLinks refills the debit list or when the
        /// handler runs again from within itself. A selection replaces DebitAccountInfo with a
        /// fresh row and fetches the account's postings; clearing the picker resets the row. The
        /// name and balance fields are then refreshed and SetLinks runs with the debit side as
        /// sender.
        /// </summary>
        private void be_DebitAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_LockDebit.Unlocked)
            {
                m_LockDebit.Lock();
                if (be_DebitAccount.SelectedIndex != -1)
                {
                    be_DebitAccount.ForeColor = System.Drawing.Color.Black;
                    DebitAccountInfo = new IxtaVik.TzDataRow(be_DebitAccount.SelectedRow);
                    GetPostingsFromButtonEdit(be_DebitAccount);
                }
                else
                {
                    DebitAccountInfo.Reset();
                }

                tb_DebitAccountName.Text = DebitAccountInfo[IxtaVik.TzAccountFrnFilter.Name].StringTrimValue;
                // BalanceAsDC: in diesem Schema keine Spalte; Konten in Schlüsselwährung zeigen den Saldo, Fremdwährungskonten den Saldo in ihrer Währung
                tb_DebitAccountBalance.Text = IxtaVik.TzFormat.ConvertCurrencyToString(DebitAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue == m_KeyCurrencyFID ? DebitAccountInfo[IxtaVik.TzAccountFrnFilter.BalanceAmount].DecimalValue : DebitAccountInfo[IxtaVik.TzAccountFrnFilter.BalanceAccAmount].DecimalValue);

                SetLinks(true);
                m_LockDebit.Unlock();
            }
            // Runs even when the handler was locked.
            CheckVatPossibility();
        }

        /// <summary>
        /// Mirror of the debit handler. It sets the lock through the Locked property rather than
        /// Lock and Unlock, and runs SetLinks with the credit side as sender.
        /// </summary>
        private void be_CreditAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_LockCredit.Unlocked)
            {
                m_LockCredit.Locked = true;
                if (be_CreditAccount.SelectedIndex != -1)
                {
                    be_CreditAccount.ForeColor = System.Drawing.Color.Black;
                    CreditAccountInfo = new IxtaVik.TzDataRow(be_CreditAccount.SelectedRow);
                    GetPostingsFromButtonEdit(be_CreditAccount);
                }
                else
                {
                    CreditAccountInfo.Reset();
                }

                tb_CreditAccountName.Text = CreditAccountInfo[IxtaVik.TzAccountFrnFilter.Name].StringTrimValue;
                // BalanceAsDC: in diesem Schema keine Spalte; Konten in Schlüsselwährung zeigen den Saldo, Fremdwährungskonten den Saldo in ihrer Währung
                tb_CreditAccountBalance.Text = IxtaVik.TzFormat.ConvertCurrencyToString(CreditAccountInfo[IxtaVik.TzAccountFilter.CurrencyFID].IntValue == m_KeyCurrencyFID ? CreditAccountInfo[IxtaVik.TzAccountFrnFilter.BalanceAmount].DecimalValue : CreditAccountInfo[IxtaVik.TzAccountFrnFilter.BalanceAccAmount].DecimalValue);

                SetLinks(false);
                m_LockCredit.Locked = false;
            }
            CheckVatPossibility();
        }

        /// <summary>
        /// Copies the chosen cost center into CostCenterInfo, or resets it when the picker is
        /// empty. The balance field is set to "0". The cost-center link is None without a cost
        /// center and otherwise follows the checked radio button.
        /// </summary>
        private void be_CostCenter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (be_CostCenter.SelectedItem != null)
            {
                (be_CostCenter.SelectedItem.Tag as IxtaVik.TzDataRow).CopyTo(CostCenterInfo);
            }
            else
            {
                CostCenterInfo.Reset();
            }

            tb_CostCenterName.Text = CostCenterInfo[IxtaVik.TzCostCenterFilter.Name].StringTrimValue;
            tb_CostCenterBalance.Text = "0";

            if (CostCenterInfo.ID == -1)
            {
                m_CostCenterLink = Link.None;
            }
            else
            {
                if (rb_CreditCostCenter.Checked)
                {
                    m_CostCenterLink = Link.Credit;
                }
                else
                {
                    m_CostCenterLink = Link.Debit;
                }
            }

        }

        /// <summary>
        /// VATInfo follows the picker in every case, but the posting rows are updated only while
        /// m_LockLinks is free. A second recalculation runs when the incl/excl lock is also free.
        /// </summary>
        private void be_VATCode_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (be_VATCode.SelectedItem != null)
            {
                be_VATCode.SelectedItem.CopyTo(VATInfo);
            }
            else
            {
                VATInfo.Reset();
            }

            if (m_LockLinks.Unlocked)
            {
                SetDebitCredit(false);
                if (m_LockInclExcl.Unlocked)
                    CalculatePostingsAmounts();
            }
        }

        private void tb_DocType_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both buttons of the pair fire on a switch; only the newly checked one is handled. The
        /// inclusive flag goes to the VAT side's posting and the other side's flag is cleared.
        /// </summary>
        private void rb_InclExcl_CheckedChanged(object sender, EventArgs e)
        {
            PelriDor.TzRadioButton rb_InclExclSelection = (PelriDor.TzRadioButton)sender;

            if (m_LockEvents.Unlocked && rb_InclExclSelection.Checked == true)
            {

                if (rb_DebitVAT.Checked == true)
                {
                    DebitPosting["isInclusive"].Value = rb_Inclusive.Checked;
                    CreditPosting["isInclusive"].Value = false;
                }
                else
                {
                    DebitPosting["isInclusive"].Value = false;
                    CreditPosting["isInclusive"].Value = rb_Inclusive.Checked;
                }

                if (m_LockInclExcl.Unlocked)
                    CalculatePostingsAmounts();
            }
        }

        /// <summary>
        /// Reacts only to the newly checked button. The VAT link becomes None without a VAT code
        /// and otherwise the checked side. SetDebitCredit runs with setup true, so that side's
        /// account default VAT code may be selected.
        /// </summary>
        private void rb_DebitCreditVAT_CheckedChanged(object sender, EventArgs e)
        {
            PelriDor.TzRadioButton rb_DebitCreditVATSelection = (PelriDor.TzRadioButton)sender;

            if (m_LockEvents.Unlocked && rb_DebitCreditVATSelection.Checked)
            {
                //wenn VAT auf NONE und einer der RadioButtons wird aktiviert, setze neues m_VATLink
                if (VATInfo.ID == -1)
                    m_VATLink = Link.None;
                else
                    if (rb_DebitVAT.Checked == true)
                    m_VATLink = Link.Debit;
                else
                    m_VATLink = Link.Credit;

                CheckVatPossibility();
                SetDebitCredit(true);
            }
        }

        /// <summary>
        /// Reacts only to the newly checked button outside locked updates, and selects the default
        /// cost center of the checked side's account.
        /// </summary>
        private void rb_DebitCreditCostCenter_CheckedChanged(object sender, EventArgs e)
        {
            PelriDor.TzRadioButton rb_DebitCreditCostCenterSelection = (PelriDor.TzRadioButton)sender;

            if (m_LockEvents.Locked || !rb_DebitCreditCostCenterSelection.Checked)
                return;

            if (rb_DebitCostCenter.Checked)
            {
                SetCostCenter(DebitAccountInfo[IxtaVik.TzAccountFilter.CostCenterFID].IntValue);
            }
            else if (rb_CreditCostCenter.Checked)
            {
                SetCostCenter(CreditAccountInfo[IxtaVik.TzAccountFilter.CostCenterFID].IntValue);
            }
            else
            {
                SetCostCenter(-1);
            }
        }

        #endregion

        #region component designer generated code

        /// <summary>
        /// Creates and lays out the controls added by this editor inside panel2 and repositions the
        /// inherited header controls. The initial checked states set here (credit cost center,
        /// credit VAT, exclusive) are replaced by FillTransactionBegin and FillTransaction. The
        /// rate field's Leave handler, which registers the temporary rate, is attached here rather
        /// than in InitEditor.
        /// </summary>
        private void InitializeComponent()
        {
            this.be_VATCode = new VATButtonEditSpec();
            this.gb_LinkedCostCenter = new PelriDor.TzGroupBox();
            this.rb_DebitCostCenter = new PelriDor.TzRadioButton();
            this.rb_CreditCostCenter = new PelriDor.TzRadioButton();
            this.tb_CostCenterBalance = new PelriDor.TzTextBox();
            this.tb_CostCenterName = new PelriDor.TzTextBox();
            this.tb_CreditAccountBalance = new PelriDor.TzTextBox();
            this.tb_CreditAccountName = new PelriDor.TzTextBox();
            this.tb_DebitAccountBalance = new PelriDor.TzTextBox();
            this.tb_DebitAccountName = new PelriDor.TzTextBox();
            this.be_CreditAccount = new AccountButtonEdit();
            this.lbl_KeyCurrency = new PelriDor.TzLabel();
            this.chb_ExchangeRate = new PelriDor.TzCheckBox();
            this.be_DebitAccount = new AccountButtonEdit();
            this.be_CostCenter = new TzCostCenterButtonEdit();
            this.lbl_Text = new PelriDor.TzLabel();
            this.tb_Text = new PelriDor.AutoExpandTextBox();
            this.edit_Amount = new PelriDor.TzTextBox();
            this.edit_VATAmount = new PelriDor.TzTextBox();
            this.lbl_Free = new PelriDor.TzLabel();
            this.tb_Free = new PelriDor.TzTextBox();
            this.edit_ExchangeRate = new PelriDor.TzTextBox();
            this.lbl_AccountCurrency = new PelriDor.TzLabel();
            this.edit_FCAmount = new PelriDor.TzTextBox();
            this.panel_InclExcl = new PelriDor.TzPanel();
            this.rb_Inclusive = new PelriDor.TzRadioButton();
            this.rb_Exclusive = new PelriDor.TzRadioButton();
            this.gb_LinkedVAT = new PelriDor.TzGroupBox();
            this.rb_DebitVAT = new PelriDor.TzRadioButton();
            this.rb_CreditVAT = new PelriDor.TzRadioButton();
            this.unitControl = new PelriDor.CurrencyUnitControl();
            this.lbl_BarCode = new PelriDor.TzLabel();
            this.tb_BarCode = new PelriDor.TzTextBox();
            this.panel2.SuspendLayout();
            this.gb_LinkedCostCenter.SuspendLayout();
            this.panel_InclExcl.SuspendLayout();
            this.gb_LinkedVAT.SuspendLayout();
            this.SuspendLayout();
            // 
            // be_NumberRange
            // 
            this.be_NumberRange.ButtonText = "";
            this.be_NumberRange.ButtonWidth = 20;
            this.be_NumberRange.Caption = "";
            this.be_NumberRange.Location = new System.Drawing.Point(168, 3);
            this.be_NumberRange.Size = new System.Drawing.Size(93, 22);
            // 
            // lbl_Date
            // 
            this.lbl_Date.Location = new System.Drawing.Point(350, 4);
            this.lbl_Date.Size = new System.Drawing.Size(56, 20);
            this.lbl_Date.Text = "";
            this.lbl_Date.TextID = 101202;
            // 
            // lbl_DocType
            // 
            this.lbl_DocType.Location = new System.Drawing.Point(12, 4);
            this.lbl_DocType.Size = new System.Drawing.Size(55, 20);
            this.lbl_DocType.Text = "Doc. -Grp";
            this.lbl_DocType.TextID = 101000;
            // 
            // lbl_DocNumber
            // 
            this.lbl_DocNumber.Location = new System.Drawing.Point(124, 3);
            this.lbl_DocNumber.Size = new System.Drawing.Size(36, 20);
            this.lbl_DocNumber.Text = "";
            this.lbl_DocNumber.TextID = 101001;
            // 
            // lbl_Difference
            // 
            this.lbl_Difference.Location = new System.Drawing.Point(551, 4);
            this.lbl_Difference.Size = new System.Drawing.Size(33, 20);
            this.lbl_Difference.Text = "Diff";
            this.lbl_Difference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Difference.TextID = 101203;
            this.lbl_Difference.Visible = false;
            // 
            // btn_SaveTransaction
            // 
            this.btn_SaveTransaction.Location = new System.Drawing.Point(652, 3);
            this.btn_SaveTransaction.Size = new System.Drawing.Size(160, 22);
            this.btn_SaveTransaction.Text = "";
            this.btn_SaveTransaction.TextID = 101204;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbl_BarCode);
            this.panel2.Controls.Add(this.tb_BarCode);
            this.panel2.Controls.Add(this.tb_Text);
            this.panel2.Controls.Add(this.unitControl);
            this.panel2.Controls.Add(this.be_VATCode);
            this.panel2.Controls.Add(this.be_DebitAccount);
            this.panel2.Controls.Add(this.gb_LinkedVAT);
            this.panel2.Controls.Add(this.gb_LinkedCostCenter);
            this.panel2.Controls.Add(this.panel_InclExcl);
            this.panel2.Controls.Add(this.tb_CostCenterBalance);
            this.panel2.Controls.Add(this.edit_FCAmount);
            this.panel2.Controls.Add(this.tb_CostCenterName);
            this.panel2.Controls.Add(this.lbl_AccountCurrency);
            this.panel2.Controls.Add(this.tb_CreditAccountBalance);
            this.panel2.Controls.Add(this.edit_ExchangeRate);
            this.panel2.Controls.Add(this.tb_CreditAccountName);
            this.panel2.Controls.Add(this.tb_DebitAccountBalance);
            this.panel2.Controls.Add(this.lbl_Free);
            this.panel2.Controls.Add(this.tb_DebitAccountName);
            this.panel2.Controls.Add(this.edit_VATAmount);
            this.panel2.Controls.Add(this.edit_Amount);
            this.panel2.Controls.Add(this.be_CreditAccount);
            this.panel2.Controls.Add(this.lbl_KeyCurrency);
            this.panel2.Controls.Add(this.lbl_Text);
            this.panel2.Controls.Add(this.chb_ExchangeRate);
            this.panel2.Controls.Add(this.be_CostCenter);
            this.panel2.Controls.Add(this.tb_Free);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Size = new System.Drawing.Size(824, 184);
            this.panel2.Controls.SetChildIndex(this.tb_Free, 0);
            this.panel2.Controls.SetChildIndex(this.be_CostCenter, 0);
            this.panel2.Controls.SetChildIndex(this.chb_ExchangeRate, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_Text, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_KeyCurrency, 0);
            this.panel2.Controls.SetChildIndex(this.be_CreditAccount, 0);
            this.panel2.Controls.SetChildIndex(this.edit_Amount, 0);
            this.panel2.Controls.SetChildIndex(this.edit_VATAmount, 0);
            this.panel2.Controls.SetChildIndex(this.tb_DebitAccountName, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_Free, 0);
            this.panel2.Controls.SetChildIndex(this.tb_DebitAccountBalance, 0);
            this.panel2.Controls.SetChildIndex(this.tb_CreditAccountName, 0);
            this.panel2.Controls.SetChildIndex(this.edit_ExchangeRate, 0);
            this.panel2.Controls.SetChildIndex(this.tb_CreditAccountBalance, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_AccountCurrency, 0);
            this.panel2.Controls.SetChildIndex(this.tb_CostCenterName, 0);
            this.panel2.Controls.SetChildIndex(this.edit_FCAmount, 0);
            this.panel2.Controls.SetChildIndex(this.tb_CostCenterBalance, 0);
            this.panel2.Controls.SetChildIndex(this.panel_InclExcl, 0);
            this.panel2.Controls.SetChildIndex(this.gb_LinkedCostCenter, 0);
            this.panel2.Controls.SetChildIndex(this.gb_LinkedVAT, 0);
            this.panel2.Controls.SetChildIndex(this.be_DebitAccount, 0);
            this.panel2.Controls.SetChildIndex(this.be_VATCode, 0);
            this.panel2.Controls.SetChildIndex(this.btn_SaveTransaction, 0);
            this.panel2.Controls.SetChildIndex(this.unitControl, 0);
            this.panel2.Controls.SetChildIndex(this.edit_Difference, 0);
            this.panel2.Controls.SetChildIndex(this.dtp_DocumentDate, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_Date, 0);
            this.panel2.Controls.SetChildIndex(this.be_NumberRange, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_DocNumber, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_DocType, 0);
            this.panel2.Controls.SetChildIndex(this.tb_DocType, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_Difference, 0);
            this.panel2.Controls.SetChildIndex(this.tb_Text, 0);
            this.panel2.Controls.SetChildIndex(this.tb_BarCode, 0);
            this.panel2.Controls.SetChildIndex(this.lbl_BarCode, 0);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 184);
            // 
            // tb_DocType
            // 
            this.tb_DocType.Location = new System.Drawing.Point(80, 4);
            this.tb_DocType.Size = new System.Drawing.Size(42, 20);
            // 
            // dtp_DocumentDate
            // 
            this.dtp_DocumentDate.Location = new System.Drawing.Point(412, 4);
            // 
            // edit_Difference
            // 
            this.edit_Difference.Location = new System.Drawing.Point(590, 4);
            this.edit_Difference.Size = new System.Drawing.Size(56, 20);
            this.edit_Difference.Visible = false;
            // 
            // be_VATCode
            // 
            this.be_VATCode.ButtonText = "VAT";
            this.be_VATCode.ButtonWidth = 95;
            this.be_VATCode.ButtonWidthPercent = 37;
            this.be_VATCode.Caption = "VAT Codes";
            this.be_VATCode.DefaultDrawingText = null;
            this.be_VATCode.EditStyle = PelriDor.TableButtonEditStyle.ComboList;
            this.be_VATCode.EditText = "";
            this.be_VATCode.FixedButton = false;
            this.be_VATCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_VATCode.Location = new System.Drawing.Point(554, 100);
            this.be_VATCode.Name = "be_VATCode";
            this.be_VATCode.ReadOnly = false;
            this.be_VATCode.ShowUpDown = true;
            this.be_VATCode.Size = new System.Drawing.Size(258, 21);
            this.be_VATCode.SortedColumn = "name";
            this.be_VATCode.TabIndex = 63;
            this.be_VATCode.TabStop = false;
            this.be_VATCode.Value = null;
            // 
            // gb_LinkedCostCenter
            // 
            this.gb_LinkedCostCenter.Controls.Add(this.rb_DebitCostCenter);
            this.gb_LinkedCostCenter.Controls.Add(this.rb_CreditCostCenter);
            this.gb_LinkedCostCenter.Location = new System.Drawing.Point(27, 128);
            this.gb_LinkedCostCenter.Name = "gb_LinkedCostCenter";
            this.gb_LinkedCostCenter.Size = new System.Drawing.Size(216, 48);
            this.gb_LinkedCostCenter.TabIndex = 61;
            this.gb_LinkedCostCenter.TabStop = false;
            this.gb_LinkedCostCenter.Text = "Linked Cost Center";
            // 
            // rb_DebitCostCenter
            // 
            this.rb_DebitCostCenter.Location = new System.Drawing.Point(16, 18);
            this.rb_DebitCostCenter.Name = "rb_DebitCostCenter";
            this.rb_DebitCostCenter.Size = new System.Drawing.Size(96, 25);
            this.rb_DebitCostCenter.TabIndex = 0;
            this.rb_DebitCostCenter.Text = "Debit";
            this.rb_DebitCostCenter.TextID = 0;
            // 
            // rb_CreditCostCenter
            // 
            this.rb_CreditCostCenter.Checked = true;
            this.rb_CreditCostCenter.Location = new System.Drawing.Point(124, 19);
            this.rb_CreditCostCenter.Name = "rb_CreditCostCenter";
            this.rb_CreditCostCenter.Size = new System.Drawing.Size(86, 25);
            this.rb_CreditCostCenter.TabIndex = 1;
            this.rb_CreditCostCenter.TabStop = true;
            this.rb_CreditCostCenter.Text = "Credit";
            this.rb_CreditCostCenter.TextID = 0;
            // 
            // tb_CostCenterBalance
            // 
            this.tb_CostCenterBalance.AllowPaste = true;
            this.tb_CostCenterBalance.Location = new System.Drawing.Point(183, 100);
            this.tb_CostCenterBalance.MaxLength = 2;
            this.tb_CostCenterBalance.Name = "tb_CostCenterBalance";
            this.tb_CostCenterBalance.ReadOnly = true;
            this.tb_CostCenterBalance.Size = new System.Drawing.Size(77, 20);
            this.tb_CostCenterBalance.TabIndex = 56;
            this.tb_CostCenterBalance.TabStop = false;
            this.tb_CostCenterBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_CostCenterBalance.Visible = false;
            // 
            // tb_CostCenterName
            // 
            this.tb_CostCenterName.AllowPaste = true;
            this.tb_CostCenterName.Location = new System.Drawing.Point(12, 100);
            this.tb_CostCenterName.MaxLength = 2;
            this.tb_CostCenterName.Name = "tb_CostCenterName";
            this.tb_CostCenterName.ReadOnly = true;
            this.tb_CostCenterName.Size = new System.Drawing.Size(248, 20);
            this.tb_CostCenterName.TabIndex = 55;
            this.tb_CostCenterName.TabStop = false;
            // 
            // tb_CreditAccountBalance
            // 
            this.tb_CreditAccountBalance.AllowPaste = true;
            this.tb_CreditAccountBalance.Location = new System.Drawing.Point(471, 52);
            this.tb_CreditAccountBalance.MaxLength = 2;
            this.tb_CreditAccountBalance.Name = "tb_CreditAccountBalance";
            this.tb_CreditAccountBalance.ReadOnly = true;
            this.tb_CreditAccountBalance.Size = new System.Drawing.Size(77, 20);
            this.tb_CreditAccountBalance.TabIndex = 43;
            this.tb_CreditAccountBalance.TabStop = false;
            this.tb_CreditAccountBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb_CreditAccountName
            // 
            this.tb_CreditAccountName.AllowPaste = true;
            this.tb_CreditAccountName.Location = new System.Drawing.Point(300, 52);
            this.tb_CreditAccountName.MaxLength = 2;
            this.tb_CreditAccountName.Name = "tb_CreditAccountName";
            this.tb_CreditAccountName.ReadOnly = true;
            this.tb_CreditAccountName.Size = new System.Drawing.Size(170, 20);
            this.tb_CreditAccountName.TabIndex = 42;
            this.tb_CreditAccountName.TabStop = false;
            // 
            // tb_DebitAccountBalance
            // 
            this.tb_DebitAccountBalance.AllowPaste = true;
            this.tb_DebitAccountBalance.Location = new System.Drawing.Point(183, 52);
            this.tb_DebitAccountBalance.MaxLength = 2;
            this.tb_DebitAccountBalance.Name = "tb_DebitAccountBalance";
            this.tb_DebitAccountBalance.ReadOnly = true;
            this.tb_DebitAccountBalance.Size = new System.Drawing.Size(77, 20);
            this.tb_DebitAccountBalance.TabIndex = 40;
            this.tb_DebitAccountBalance.TabStop = false;
            this.tb_DebitAccountBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb_DebitAccountName
            // 
            this.tb_DebitAccountName.AllowPaste = true;
            this.tb_DebitAccountName.Location = new System.Drawing.Point(12, 52);
            this.tb_DebitAccountName.MaxLength = 2;
            this.tb_DebitAccountName.Name = "tb_DebitAccountName";
            this.tb_DebitAccountName.ReadOnly = true;
            this.tb_DebitAccountName.Size = new System.Drawing.Size(170, 20);
            this.tb_DebitAccountName.TabIndex = 39;
            this.tb_DebitAccountName.TabStop = false;
            // 
            // be_CreditAccount
            // 
            this.be_CreditAccount.ButtonText = "Credit-Acc...";
            this.be_CreditAccount.ButtonWidth = 111;
            this.be_CreditAccount.ButtonWidthPercent = 45;
            this.be_CreditAccount.Caption = "Credit Accounts";
            this.be_CreditAccount.DefaultDrawingText = null;
            this.be_CreditAccount.EditStyle = PelriDor.TableButtonEditStyle.ComboList;
            this.be_CreditAccount.EditText = "";
            this.be_CreditAccount.FixedButton = false;
            this.be_CreditAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CreditAccount.Location = new System.Drawing.Point(300, 27);
            this.be_CreditAccount.Name = "be_CreditAccount";
            this.be_CreditAccount.ReadOnly = false;
            this.be_CreditAccount.ShowUpDown = true;
            this.be_CreditAccount.Size = new System.Drawing.Size(248, 22);
            this.be_CreditAccount.SortedColumn = "code";
            this.be_CreditAccount.TabIndex = 41;
            this.be_CreditAccount.Value = null;
            // 
            // lbl_KeyCurrency
            // 
            this.lbl_KeyCurrency.AutoEllipsis = true;
            this.lbl_KeyCurrency.Location = new System.Drawing.Point(612, 28);
            this.lbl_KeyCurrency.Name = "lbl_KeyCurrency";
            this.lbl_KeyCurrency.Size = new System.Drawing.Size(40, 20);
            this.lbl_KeyCurrency.TabIndex = 48;
            this.lbl_KeyCurrency.Text = "CHF";
            this.lbl_KeyCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_KeyCurrency.TextID = 0;
            this.lbl_KeyCurrency.TooltipText = "";
            // 
            // chb_ExchangeRate
            // 
            this.chb_ExchangeRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chb_ExchangeRate.Location = new System.Drawing.Point(583, 52);
            this.chb_ExchangeRate.Name = "chb_ExchangeRate";
            this.chb_ExchangeRate.Size = new System.Drawing.Size(64, 22);
            this.chb_ExchangeRate.TabIndex = 46;
            this.chb_ExchangeRate.TabStop = false;
            this.chb_ExchangeRate.Text = "Ex.Rate";
            this.chb_ExchangeRate.TextID = 0;
            // 
            // be_DebitAccount
            // 
            this.be_DebitAccount.ButtonText = "Debit-Acc...";
            this.be_DebitAccount.ButtonWidth = 111;
            this.be_DebitAccount.ButtonWidthPercent = 45;
            this.be_DebitAccount.Caption = "Debit Accounts";
            this.be_DebitAccount.DefaultDrawingText = null;
            this.be_DebitAccount.EditStyle = PelriDor.TableButtonEditStyle.ComboList;
            this.be_DebitAccount.EditText = "";
            this.be_DebitAccount.FixedButton = false;
            this.be_DebitAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_DebitAccount.Location = new System.Drawing.Point(12, 27);
            this.be_DebitAccount.Name = "be_DebitAccount";
            this.be_DebitAccount.ReadOnly = false;
            this.be_DebitAccount.ShowUpDown = true;
            this.be_DebitAccount.Size = new System.Drawing.Size(248, 22);
            this.be_DebitAccount.SortedColumn = "code";
            this.be_DebitAccount.TabIndex = 38;
            this.be_DebitAccount.Value = null;
            // 
            // be_CostCenter
            // 
            this.be_CostCenter.ButtonText = "Cost Centers...";
            this.be_CostCenter.ButtonWidth = 111;
            this.be_CostCenter.ButtonWidthPercent = 45;
            this.be_CostCenter.Caption = "Cost Centers...";
            this.be_CostCenter.DefaultColumnIndex = 0;
            this.be_CostCenter.DefaultValue = null;
            this.be_CostCenter.EditStyle = PelriDor.TzButtonEditStyle.ComboList;
            this.be_CostCenter.EditText = "";
            this.be_CostCenter.FixedButton = false;
            this.be_CostCenter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter.IsBindingGrid = false;
            this.be_CostCenter.Location = new System.Drawing.Point(12, 75);
            this.be_CostCenter.Name = "be_CostCenter";
            this.be_CostCenter.ReadOnly = false;
            this.be_CostCenter.Selectable = true;
            this.be_CostCenter.SelectedItem = null;
            this.be_CostCenter.Size = new System.Drawing.Size(248, 22);
            this.be_CostCenter.TabIndex = 54;
            this.be_CostCenter.UpdateDataHandler = null;
            this.be_CostCenter.Value = null;
            // 
            // lbl_Text
            // 
            this.lbl_Text.AutoEllipsis = true;
            this.lbl_Text.Location = new System.Drawing.Point(260, 76);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(36, 20);
            this.lbl_Text.TabIndex = 50;
            this.lbl_Text.Text = "Text";
            this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Text.TextID = 0;
            this.lbl_Text.TooltipText = "";
            // 
            // tb_Text
            // 
            this.tb_Text.HideSelection = false;
            this.tb_Text.Location = new System.Drawing.Point(300, 76);
            this.tb_Text.MaxExpandHeight = 50;
            this.tb_Text.MaxLength = 255;
            this.tb_Text.Multiline = true;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(248, 20);
            this.tb_Text.TabIndex = 51;
            // 
            // edit_Amount
            // 
            this.edit_Amount.AllowPaste = true;
            this.edit_Amount.InputType = PelriDor.TzInputType.Amount;
            this.edit_Amount.Location = new System.Drawing.Point(652, 28);
            this.edit_Amount.Name = "edit_Amount";
            this.edit_Amount.Size = new System.Drawing.Size(160, 20);
            this.edit_Amount.TabIndex = 49;
            this.edit_Amount.Text = "0,00";
            this.edit_Amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edit_VATAmount
            // 
            this.edit_VATAmount.AllowPaste = true;
            this.edit_VATAmount.InputType = PelriDor.TzInputType.Amount;
            this.edit_VATAmount.Location = new System.Drawing.Point(652, 125);
            this.edit_VATAmount.Name = "edit_VATAmount";
            this.edit_VATAmount.ReadOnly = true;
            this.edit_VATAmount.Size = new System.Drawing.Size(160, 20);
            this.edit_VATAmount.TabIndex = 60;
            this.edit_VATAmount.TabStop = false;
            this.edit_VATAmount.Text = "0,00";
            this.edit_VATAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_Free
            // 
            this.lbl_Free.AutoEllipsis = true;
            this.lbl_Free.Location = new System.Drawing.Point(260, 100);
            this.lbl_Free.Name = "lbl_Free";
            this.lbl_Free.Size = new System.Drawing.Size(36, 20);
            this.lbl_Free.TabIndex = 52;
            this.lbl_Free.Text = "Free";
            this.lbl_Free.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Free.TextID = 0;
            this.lbl_Free.TooltipText = "";
            // 
            // tb_Free
            // 
            this.tb_Free.AllowPaste = true;
            this.tb_Free.Location = new System.Drawing.Point(300, 100);
            this.tb_Free.MaxLength = 13;
            this.tb_Free.Name = "tb_Free";
            this.tb_Free.Size = new System.Drawing.Size(66, 20);
            this.tb_Free.TabIndex = 53;
            // 
            // edit_ExchangeRate
            // 
            this.edit_ExchangeRate.AllowPaste = true;
            this.edit_ExchangeRate.InputType = PelriDor.TzInputType.Currency;
            this.edit_ExchangeRate.Location = new System.Drawing.Point(652, 52);
            this.edit_ExchangeRate.Name = "edit_ExchangeRate";
            this.edit_ExchangeRate.Size = new System.Drawing.Size(100, 20);
            this.edit_ExchangeRate.TabIndex = 47;
            this.edit_ExchangeRate.TabStop = false;
            this.edit_ExchangeRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edit_ExchangeRate.Leave += new System.EventHandler(this.edit_ExchangeRate_Leave);
            // 
            // lbl_AccountCurrency
            // 
            this.lbl_AccountCurrency.AutoEllipsis = true;
            this.lbl_AccountCurrency.Location = new System.Drawing.Point(612, 76);
            this.lbl_AccountCurrency.Name = "lbl_AccountCurrency";
            this.lbl_AccountCurrency.Size = new System.Drawing.Size(40, 20);
            this.lbl_AccountCurrency.TabIndex = 44;
            this.lbl_AccountCurrency.Text = "CHF";
            this.lbl_AccountCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_AccountCurrency.TextID = 0;
            this.lbl_AccountCurrency.TooltipText = "";
            // 
            // edit_FCAmount
            // 
            this.edit_FCAmount.AllowPaste = true;
            this.edit_FCAmount.InputType = PelriDor.TzInputType.Amount;
            this.edit_FCAmount.Location = new System.Drawing.Point(652, 76);
            this.edit_FCAmount.Name = "edit_FCAmount";
            this.edit_FCAmount.Size = new System.Drawing.Size(160, 20);
            this.edit_FCAmount.TabIndex = 45;
            this.edit_FCAmount.Text = "0,00";
            this.edit_FCAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel_InclExcl
            // 
            this.panel_InclExcl.Controls.Add(this.rb_Inclusive);
            this.panel_InclExcl.Controls.Add(this.rb_Exclusive);
            this.panel_InclExcl.Location = new System.Drawing.Point(652, 145);
            this.panel_InclExcl.Name = "panel_InclExcl";
            this.panel_InclExcl.Size = new System.Drawing.Size(160, 32);
            this.panel_InclExcl.TabIndex = 58;
            // 
            // rb_Inclusive
            // 
            this.rb_Inclusive.Location = new System.Drawing.Point(8, 3);
            this.rb_Inclusive.Name = "rb_Inclusive";
            this.rb_Inclusive.Size = new System.Drawing.Size(69, 25);
            this.rb_Inclusive.TabIndex = 0;
            this.rb_Inclusive.Text = "Incl.";
            this.rb_Inclusive.TextID = 0;
            // 
            // rb_Exclusive
            // 
            this.rb_Exclusive.Checked = true;
            this.rb_Exclusive.Location = new System.Drawing.Point(83, 3);
            this.rb_Exclusive.Name = "rb_Exclusive";
            this.rb_Exclusive.Size = new System.Drawing.Size(69, 25);
            this.rb_Exclusive.TabIndex = 1;
            this.rb_Exclusive.TabStop = true;
            this.rb_Exclusive.Text = "Excl.";
            this.rb_Exclusive.TextID = 0;
            // 
            // gb_LinkedVAT
            // 
            this.gb_LinkedVAT.Controls.Add(this.rb_DebitVAT);
            this.gb_LinkedVAT.Controls.Add(this.rb_CreditVAT);
            this.gb_LinkedVAT.Location = new System.Drawing.Point(324, 128);
            this.gb_LinkedVAT.Name = "gb_LinkedVAT";
            this.gb_LinkedVAT.Size = new System.Drawing.Size(208, 48);
            this.gb_LinkedVAT.TabIndex = 57;
            this.gb_LinkedVAT.TabStop = false;
            this.gb_LinkedVAT.Text = "Linked VAT";
            // 
            // rb_DebitVAT
            // 
            this.rb_DebitVAT.Location = new System.Drawing.Point(16, 17);
            this.rb_DebitVAT.Name = "rb_DebitVAT";
            this.rb_DebitVAT.Size = new System.Drawing.Size(88, 25);
            this.rb_DebitVAT.TabIndex = 0;
            this.rb_DebitVAT.Text = "Debit";
            this.rb_DebitVAT.TextID = 0;
            // 
            // rb_CreditVAT
            // 
            this.rb_CreditVAT.Checked = true;
            this.rb_CreditVAT.Location = new System.Drawing.Point(110, 17);
            this.rb_CreditVAT.Name = "rb_CreditVAT";
            this.rb_CreditVAT.Size = new System.Drawing.Size(90, 25);
            this.rb_CreditVAT.TabIndex = 1;
            this.rb_CreditVAT.TabStop = true;
            this.rb_CreditVAT.Text = "Credit";
            this.rb_CreditVAT.TextID = 0;
            // 
            // unitControl
            // 
            this.unitControl.Location = new System.Drawing.Point(759, 52);
            this.unitControl.Name = "unitControl";
            this.unitControl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.unitControl.Size = new System.Drawing.Size(53, 20);
            this.unitControl.TabIndex = 64;
            this.unitControl.TabStop = false;
            // 
            // lbl_BarCode
            // 
            this.lbl_BarCode.AutoEllipsis = true;
            this.lbl_BarCode.Location = new System.Drawing.Point(369, 101);
            this.lbl_BarCode.Name = "lbl_BarCode";
            this.lbl_BarCode.Size = new System.Drawing.Size(66, 20);
            this.lbl_BarCode.TabIndex = 71;
            this.lbl_BarCode.Text = "Bar Code";
            this.lbl_BarCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_BarCode.TextID = 0;
            this.lbl_BarCode.TooltipText = "";
            // 
            // tb_BarCode
            // 
            this.tb_BarCode.AllowPaste = true;
            this.tb_BarCode.Location = new System.Drawing.Point(436, 101);
            this.tb_BarCode.MaxLength = 64;
            this.tb_BarCode.Name = "tb_BarCode";
            this.tb_BarCode.Size = new System.Drawing.Size(112, 20);
            this.tb_BarCode.TabIndex = 72;
            this.tb_BarCode.TabStop = false;
            // 
            // TzSimpleTransactionEditor
            // 
            this.Name = "TzSimpleTransactionEditor";
            this.Size = new System.Drawing.Size(824, 184);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gb_LinkedCostCenter.ResumeLayout(false);
            this.panel_InclExcl.ResumeLayout(false);
            this.gb_LinkedVAT.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
