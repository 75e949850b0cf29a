/*
 * Holds the state and controls of the client defaults form and exposes the posting texts entered
 * in it. The read-only string properties read the current text of particular text boxes and trim
 * it, so callers see the live, unsaved contents rather than a stored copy. The JokerType setter is
 * the only branching logic. It stores a new joker type and switches Mode from its CLIENT default
 * to JOKER for every type except the default-valuation one. It calls HandleMode only while the
 * form is visible. The static DefaultsChanged event is shared by all instances, and the remaining
 * fields hold the form's controls.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using PelriDor;
using IxtaVik;
using TelbeNix;
using PelvaTor;
using PelvaTor.Controls;

namespace PelvaTor
{
    /// <summary>
    /// Formular für die Klientenvorbelegungen
    /// </summary>
    public partial class TzFormDefaults : TzForm
    {
        #region Private Fields

        private TzClient _client;

        // _jokerType steht im Teil OBBENIX/PelvaTor/Forms/TzFormDefaults.cs (mit dem Anfangswert Undefined)
        /// <summary>
        /// Das zuletzt angeklickte Textfeld
        /// </summary>
        private TzTextBox lastSelectedTextBox;

        /// <summary>
        /// Verwaltung Darstellung und Interpretation der Buchungsbeschriebe
        /// </summary>
        private TzDateStringJokerManager jokerManager;
        private bool isReminderWindowAlreadySaved;
        #endregion

        #region Public

        /// <summary>
        /// Because the event is static, a handler added here is raised for every instance of the
        /// form, not just one. The event also keeps each handler's target object reachable until
        /// that handler is removed, so short-lived subscribers have to unsubscribe.
        /// </summary>
        public static event System.Action<TzIsDefaultDataRow> DefaultsChanged;

        public TzCommandError reasonErr { get; set; }

        /// <summary>
        /// Starts as CLIENT. The JokerType setter can move it to JOKER, but it never sets it back,
        /// so once a form has switched it stays in JOKER mode.
        /// </summary>
        public FormDefaultsMode Mode { get; set; } = FormDefaultsMode.CLIENT;
        
        public bool CheckReconciliationSettings { get; set; }

        #endregion

        #region Public properies
        /// <summary>
        /// Each posting-text property reads its text box on every call and trims leading and
        /// trailing whitespace. For example, "  Rechnung " comes back as "Rechnung", and a box
        /// holding only spaces yields an empty string.
        /// </summary>
        public string InvoicePostingText1
        {
            get
            {
                return tb_Invoice_1.Text.Trim();
            }

        }

        public string InvoicePostingText2
        {
            get
            {
                return tb_Invoice_2.Text.Trim();
            }
        }

        public string PrePaymentPostingText1
        {
            get
            {
                return tb_PrePayment1.Text.Trim();
            }

        }

        public string PrePaymentPostingText2
        {
            get
            {
                return tb_PrePayment2.Text.Trim();
            }

        }

        /// <summary>
        /// The payment texts are taken from the manual-payment section (tb_Manual_Posting and
        /// tb_Manual_Other), not from the payment-run boxes.
        /// </summary>
        public string PaymentPostingText1
        {
            get
            {
                return tb_Manual_Posting.Text.Trim();
            }

        }

        public string PaymentPostingText2
        {
            get
            {
                return tb_Manual_Other.Text.Trim();
            }
        }

        /// <summary>
        /// The ESR variants read the ESR section's posting and other boxes, parallel to the
        /// manual-payment pair above.
        /// </summary>
        public string PaymentESRPostingText1
        {
            get
            {
                return tb_ESR_Posting.Text.Trim();
            }
        }
        public string PaymentESRPostingText2
        {
            get
            {
                return tb_ESR_Other.Text.Trim();
            }

        }

        /// <summary>
        /// The automatic and back posting texts come from the recurrent-transaction boxes, not from
        /// a separate automatic-posting section.
        /// </summary>
        public string AutomaticPostingText
        {
            get
            {
                return text_Recurrent_Auto.Text.Trim();
            }
        }

        public string BackPostingText
        {
            get
            {
                return text_Recurrent_Back.Text.Trim();
            }
        }

        /// <summary>
        /// The valuation pair reads text_Valuation and text_Valuation_Back from the valuation
        /// section.
        /// </summary>
        public string ValuationPostingText
        {
            get
            {
                return text_Valuation.Text.Trim();
            }
        }

        public string ValuationBackPostingText
        {
            get
            {
                return text_Valuation_Back.Text.Trim();
            }
        }
        #endregion


        #region Protected Properties

        /// <summary>
        /// Gets die Hilfedatei des TzFormDefaults.
        /// </summary>
        public override TzHelpTopic HelpTopic
        {
            // Returns the same topic whatever Mode or JokerType is set, so help opens at the
            // client defaults topic even in joker mode.
            get
            {
                return TzHelpTopic.KlientenVorbelegung;
            }
        }

        /// <summary>
        /// There is no backing field in this declaration, so _jokerType is the storage that this
        /// getter and setter share.
        /// </summary>
        public TzJokerFormType JokerType
        {
            set
            {
                // Assigning the value already stored does nothing at all, so re-setting the same
                // type neither changes Mode nor calls HandleMode again.
                if (_jokerType != value)
                {
                    _jokerType = value;
                    // JOKER_DEFAULT_VALUATION is stored, but it leaves Mode as it was. For
                    // example, a form still in CLIENT mode stays in CLIENT mode after this
                    // assignment.
                    if (value != TzJokerFormType.JOKER_DEFAULT_VALUATION)
                    {
                        Mode = FormDefaultsMode.JOKER;
                        // While the form is hidden, only _jokerType and Mode change. HandleMode is
                        // not called from here in that case, so the setter does not bring the
                        // visible layout into line with the new mode.
                        if (Visible)
                        {
                            HandleMode();
                        }
                    }
                }
            }
            get
            {
                return _jokerType;
            }
        }

        /// <summary>
        /// Exposes the control instance itself, so any changes a caller makes through it act
        /// directly on the control shown in this form.
        /// </summary>
        public RFSettingsControl RFSettings => rfSettingsControl;
        #endregion

        private TzButton btn_OK;
        private TzButton btn_Cancel;
        private AccountButtonEdit be_DefferalAccount;
        private AccountButtonEdit be_DebtorWriteOff;
        private AccountButtonEdit be_Fee;
        private Line line_automaticTransaction;
        private Line line_automaticTexts;
        private AccountButtonEdit be_CreditorWriteOff;
        private AccountButtonEdit be_DebtorDiscount;
        private AccountButtonEdit be_AccrualAccount;
        private TzLabel lbl_CreditorPaymentType;
        private AccountButtonEdit be_CreditorDiscount;
        private TzComboBox cmb_CreditorPaymentType;
        private Line line_Creditor;
        private TzButton btn_ReminderTexts;
        private AccountButtonEdit be_Credit;
        private Line line_payment;
        private TzLabel lbl_DebtorPaymentType;
        private AccountButtonEdit be_Debit;
        private TzComboBox cmb_DebtorPaymentType;
        private Line line_Debtor;
        private Panel3D pn_Bottom;
        private TzToolStrip toolStrip;
        private TzToolStripLabel lbl_CopyFrom;
        /// <summary>
        /// Sits in the tool strip next to lbl_CopyFrom. Its selection is read by code that is not
        /// in this class body.
        /// </summary>
        private TzToolStripComboBox cmb_Clients;
        private Line line_e_invoices;
        private AccountButtonEdit be_RoundingAccount;
        private AccountButtonEdit be_ChargeAccount;
        private AccountButtonEdit be_ShippingAccount;
        private AccountButtonEdit be_DiscountAccount;
        private PartyButtonEdit be_Parties;
        private LinkLabel ll_DebtorPartyInfo;
        private TreeViewPanel tvp;
        private ScrollableControl debtor;
        private ScrollableControl creditor;
        private ScrollableControl e_invoices;
        private ScrollableControl automaticTransaction;
        private ScrollableControl payment;
        private ScrollableControl automaticTexts;
        private ScrollableControl defaultTexts;
        private ScrollableControl reminderText;
        private ScrollableControl reconciliationSettings;
        private Line line_defaultTexts;
        private Line line_reminderText;
        private Line lineCamtRefSettings;
        private ScrollableControl invoice;
        private ScrollableControl prepayment;
        private ScrollableControl manual_payment;
        private ScrollableControl payment_run;
        private ScrollableControl camt_ref_settings;
        private ScrollableControl camt_def_accounts;
        private ScrollableControl camt_text_settings;
        private ScrollableControl esr_payment;
        private ScrollableControl lsv_payment;
        private ScrollableControl pain001;
        private ScrollableControl pain008;
        private ScrollableControl automatic_transaction;
        private ScrollableControl valuation;
        private TzGrid grid_defaultText_Invoice;
        private TableLayoutPanel tableLayoutPanel2;
        private TzLabel lbl_Invoice_1_Text;
        private TzTextBox tb_Invoice_1;
        private TzTextBox tb_Invoice_2;
        private TzLabel lbl_Invoice_2;
        private TableLayoutPanel tableLayoutPanel3;
        private TzLabel lbl_PrePayment_1;
        private TzTextBox tb_PrePayment1;
        private TzTextBox tb_PrePayment2;
        private TzLabel lbl_PrePayment_2;
        private TzGrid grid_DefaultText_PrePayment;
        private TableLayoutPanel tlp_ManualPayment;
        private TzTextBox tb_Manual_Difference;
        private TzLabel lbl_Manual_Difference;
        private TzLabel lbl_Manual_Posting;
        private TzTextBox tb_Manual_Posting;
        private TzLabel lbl_Manual_Other;
        private TzTextBox tb_Manual_Other;
        private TzLabel lbl_Manual_Discount;
        private TzLabel lbl_Manual_WriteOff;
        private TzLabel lbl_Manual_Fee;
        private TzTextBox tb_Manual_Discount;
        private TzTextBox tb_Manual_WriteOff;
        private TzTextBox tb_Manual_Fee;
        private TzGrid grid_defaultText_Manual;
        private TableLayoutPanel tlp_Run;
        private TzTextBox tb_Run_Difference;
        private TzLabel lbl_Run_Difference;
        private TzLabel lbl_Run_Posting;
        private TzTextBox tb_Run_Posting;
        private TzLabel lbl_Run_Other;
        private TzTextBox tb_Run_Other;
        private TzLabel lbl_Run_Discount;
        private TzLabel lbl_Run_WriteOff;
        private TzLabel lbl_Run_Fee;
        private TzTextBox tb_Run_Discount;
        private TzTextBox tb_Run_WriteOff;
        private TzTextBox tb_Run_Fee;
        private TzGrid grid_defaultText_PaymentRun;
        private TableLayoutPanel tableLayoutPanel4;
        private TzTextBox tb_ESR_Difference;
        private TzLabel lbl_ESR_Difference;
        private TzLabel lbl_ESR_Posting;
        private TzTextBox tb_ESR_Posting;
        private TzLabel lbl_ESR_Other;
        private TzTextBox tb_ESR_Other;
        private TzLabel lbl_ESR_Discount;
        private TzLabel lbl_ESR_WriteOff;
        private TzLabel lbl_ESR_Fee;
        private TzTextBox tb_ESR_Discount;
        private TzTextBox tb_ESR_WriteOff;
        private TzTextBox tb_ESR_Fee;
        private TzGrid grid_defaultText_ESR;
        /// <summary>
        /// None of the posting-text properties above reads the LSV, PAIN.001 or PAIN.008 boxes.
        /// </summary>
        private TableLayoutPanel tlp_LSV;
        private TzLabel lbl_LSV_1;
        private TzLabel lbl_LSV_2;
        private TzTextBox tb_LSV_4;
        private TzTextBox tb_LSV_3;
        private TzTextBox tb_LSV_1;
        private TzTextBox tb_LSV_2;
        private TzLabel lbl_LSV_4;
        private TzLabel lbl_LSV_3;
        private TzGrid grid_defaultText_LSV;
        private TableLayoutPanel tlp_Pain001;
        private TzLabel lbl_Pain001_1;
        private TzTextBox tb_pain001_1;
        private TzGrid grid_DefaultText_Pain001;
        private TableLayoutPanel tlp_PAIN008;
        private TzLabel lbl_PAIN008_1;
        private TzTextBox tb_PAIN008_1;
        private TzGrid grid_defaultText_PAIN008;
        private TableLayoutPanel tableLayoutPanel11;
        private TzLabel lbl_Recurrent_Automatic;
        private TzTextBox text_Recurrent_Auto;
        private TzTextBox text_Recurrent_Back;
        private TzLabel lbl_Recurrent_Back;
        private TzGrid grid_DefaultText_Recurrent;
        private TableLayoutPanel tableLayoutPanel12;
        private TzLabel lbl_Valuation;
        private TzTextBox text_Valuation;
        private TzTextBox text_Valuation_Back;
        private TzLabel lbl_Valuation_Back;
        private TzGrid grid_DefaultText_Valuation;
        /// <summary>
        /// An IContainer disposes every component added to it when the container itself is
        /// disposed.
        /// </summary>
        private IContainer components;
        private TzTextBox tb_PreviewAutoText;
        private TzLabel lbl_PreviewAutoText;
        private TzGrid grid_AutoText;
        private TzButton btn_CopyToOtherClientsAutoText;
        private TzCheckBox chb_DebtorWithoutPaymethods;
        private Panel panelDebtorProposal2;
        /// <summary>
        /// WinForms makes radio buttons mutually exclusive only among siblings of the same parent
        /// container. Which of panelDebtorProposal1 and panelDebtorProposal2 each button is placed
        /// in therefore decides which choices exclude each other.
        /// </summary>
        private TzRadioButton rb_DebtorCheckDate;
        private TzRadioButton rb_DebtorNeverSubtruct;
        private TzRadioButton rb_DebtorAlwaysSubtract;
        private TzPanel panelDebtorProposal1;
        private TzRadioButton rb_DebtorDiscountDueDate;
        private TzRadioButton rb_DebtorDueDateDiscount;
        private TzRadioButton rb_DebtorDueDateInvoice;
        private TzLabel lbl_DebtorTolerance;
        private TzTextBox de_DebtorTolerance;
        private Line lineDebtorProposal;
        private TzCheckBox chb_CreditorWithoutPaymethods;
        private Panel panelCreditorProposal2;
        /// <summary>
        /// The same parent-container rule applies to the creditor radio buttons and the panels
        /// panelCreditorProposal1 and panelCreditorProposal2.
        /// </summary>
        private TzRadioButton rb_CreditorCheckDate;
        private TzRadioButton rb_CreditorNeverSubtruct;
        private TzRadioButton rb_CreditorAlwaysSubtract;
        private TzPanel panelCreditorProposal1;
        private TzRadioButton rb_CreditorDiscountDueDate;
        private TzRadioButton rb_CreditorDueDateDiscount;
        private TzRadioButton rb_CreditorDueDateInvoice;
        private TzLabel lbl_CreditorTolerance;
        private TzTextBox de_CreditorTolerance;
        private Line lineCreditorProposal;
        private Line lineCamtDefAccounts;
        private AccountButtonEdit be_CamtCost;
        private AccountButtonEdit be_CamtKasse;
        private AccountButtonEdit be_CamtRevenue;

        /// <summary>
        /// This is the same instance that the RFSettings property returns.
        /// </summary>
        private RFSettingsControl rfSettingsControl;
        private TzCheckBox chb_ReconciliationWithoutSubledgers;
        private Line line_reconciliationSettings;
        /// <summary>
        /// An ErrorProvider holds one message per control. Having two providers lets a single
        /// control show two independent markers, one from each provider, without one message
        /// overwriting the other.
        /// </summary>
        private ErrorProvider infoProvider;
        private TzCheckBox chb_ReconciliationCheckingForBookingDate;
        private ErrorProvider infoProvider2;
        private ScrollableControl budget;
        private ScrollableControl generalLedger;
        private ScrollableControl moneyTransaction;
        private TzCheckBox chbEnableAutoDistribution;
        private Line lineBudget;
        private Line lineMoneyTransaction;
        private TzCheckBox chbAutoVatAssignment;

    }
}
