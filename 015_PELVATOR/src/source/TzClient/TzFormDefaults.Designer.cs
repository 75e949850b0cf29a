namespace PelvaTor
{
    partial class TzFormDefaults
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Money Transaction");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("General Ledger", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Debtor");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Creditor");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("E-Invoices");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Automatic transaction");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Payment");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Automatic texts");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Invoice");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Prepayment");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Manual Payment");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Payment Run");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("ESR Payment");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("LSV Payment");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("PAIN001");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("PAIN008");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Automatic Transaction");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Valuation");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Default texts", new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16,
            treeNode17,
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Reminder texts");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("CAMT Reference Settings");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("CAMT Default Accounts");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("CAMT Text Settings");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Reconciliation settings", new System.Windows.Forms.TreeNode[] {
            treeNode21,
            treeNode22,
            treeNode23});
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Budget");
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.line_automaticTransaction = new PelriDor.Line();
            this.line_automaticTexts = new PelriDor.Line();
            this.lbl_CreditorPaymentType = new PelriDor.TzLabel();
            this.cmb_CreditorPaymentType = new PelriDor.TzComboBox();
            this.line_Creditor = new PelriDor.Line();
            this.btn_ReminderTexts = new PelriDor.TzButton();
            this.line_payment = new PelriDor.Line();
            this.lbl_DebtorPaymentType = new PelriDor.TzLabel();
            this.cmb_DebtorPaymentType = new PelriDor.TzComboBox();
            this.line_Debtor = new PelriDor.Line();
            this.ll_DebtorPartyInfo = new System.Windows.Forms.LinkLabel();
            this.line_e_invoices = new PelriDor.Line();
            this.pn_Bottom = new PelriDor.Panel3D();
            this.toolStrip = new PelriDor.TzToolStrip();
            this.lbl_CopyFrom = new PelriDor.TzToolStripLabel();
            this.cmb_Clients = new PelriDor.TzToolStripComboBox();
            this.tvp = new TelbeNix.TreeViewPanel();
            this.generalLedger = new System.Windows.Forms.ScrollableControl();
            this.debtor = new System.Windows.Forms.ScrollableControl();
            this.chb_DebtorWithoutPaymethods = new PelriDor.TzCheckBox();
            this.panelDebtorProposal2 = new System.Windows.Forms.Panel();
            this.rb_DebtorCheckDate = new PelriDor.TzRadioButton();
            this.rb_DebtorNeverSubtruct = new PelriDor.TzRadioButton();
            this.rb_DebtorAlwaysSubtract = new PelriDor.TzRadioButton();
            this.panelDebtorProposal1 = new PelriDor.TzPanel();
            this.rb_DebtorDiscountDueDate = new PelriDor.TzRadioButton();
            this.rb_DebtorDueDateDiscount = new PelriDor.TzRadioButton();
            this.rb_DebtorDueDateInvoice = new PelriDor.TzRadioButton();
            this.lbl_DebtorTolerance = new PelriDor.TzLabel();
            this.de_DebtorTolerance = new PelriDor.TzTextBox();
            this.lineDebtorProposal = new PelriDor.Line();
            this.be_DebtorWriteOff = new AccountButtonEdit();
            this.be_Parties = new PartyButtonEdit();
            this.be_DebtorDiscount = new AccountButtonEdit();
            this.be_Debit = new AccountButtonEdit();
            this.creditor = new System.Windows.Forms.ScrollableControl();
            this.chb_CreditorWithoutPaymethods = new PelriDor.TzCheckBox();
            this.panelCreditorProposal2 = new System.Windows.Forms.Panel();
            this.rb_CreditorCheckDate = new PelriDor.TzRadioButton();
            this.rb_CreditorNeverSubtruct = new PelriDor.TzRadioButton();
            this.rb_CreditorAlwaysSubtract = new PelriDor.TzRadioButton();
            this.panelCreditorProposal1 = new PelriDor.TzPanel();
            this.rb_CreditorDiscountDueDate = new PelriDor.TzRadioButton();
            this.rb_CreditorDueDateDiscount = new PelriDor.TzRadioButton();
            this.rb_CreditorDueDateInvoice = new PelriDor.TzRadioButton();
            this.lbl_CreditorTolerance = new PelriDor.TzLabel();
            this.de_CreditorTolerance = new PelriDor.TzTextBox();
            this.lineCreditorProposal = new PelriDor.Line();
            this.be_CreditorWriteOff = new AccountButtonEdit();
            this.be_CreditorDiscount = new AccountButtonEdit();
            this.be_Credit = new AccountButtonEdit();
            this.e_invoices = new System.Windows.Forms.ScrollableControl();
            this.be_DiscountAccount = new AccountButtonEdit();
            this.be_RoundingAccount = new AccountButtonEdit();
            this.be_ChargeAccount = new AccountButtonEdit();
            this.be_ShippingAccount = new AccountButtonEdit();
            this.automaticTransaction = new System.Windows.Forms.ScrollableControl();
            this.be_DefferalAccount = new AccountButtonEdit();
            this.be_AccrualAccount = new AccountButtonEdit();
            this.payment = new System.Windows.Forms.ScrollableControl();
            this.be_Fee = new AccountButtonEdit();
            this.automaticTexts = new System.Windows.Forms.ScrollableControl();
            this.btn_CopyToOtherClientsAutoText = new PelriDor.TzButton();
            this.tb_PreviewAutoText = new PelriDor.TzTextBox();
            this.lbl_PreviewAutoText = new PelriDor.TzLabel();
            this.grid_AutoText = new PelriDor.TzGrid();
            this.defaultTexts = new System.Windows.Forms.ScrollableControl();
            this.line_defaultTexts = new PelriDor.Line();
            this.reminderText = new System.Windows.Forms.ScrollableControl();
            this.line_reminderText = new PelriDor.Line();
            this.reconciliationSettings = new System.Windows.Forms.ScrollableControl();
            this.chb_ReconciliationCheckingForBookingDate = new PelriDor.TzCheckBox();
            this.chb_ReconciliationWithoutSubledgers = new PelriDor.TzCheckBox();
            this.line_reconciliationSettings = new PelriDor.Line();
            this.invoice = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_Invoice = new PelriDor.TzGrid();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_Invoice_1_Text = new PelriDor.TzLabel();
            this.tb_Invoice_1 = new PelriDor.TzTextBox();
            this.tb_Invoice_2 = new PelriDor.TzTextBox();
            this.lbl_Invoice_2 = new PelriDor.TzLabel();
            this.prepayment = new System.Windows.Forms.ScrollableControl();
            this.grid_DefaultText_PrePayment = new PelriDor.TzGrid();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_PrePayment_1 = new PelriDor.TzLabel();
            this.tb_PrePayment1 = new PelriDor.TzTextBox();
            this.tb_PrePayment2 = new PelriDor.TzTextBox();
            this.lbl_PrePayment_2 = new PelriDor.TzLabel();
            this.manual_payment = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_Manual = new PelriDor.TzGrid();
            this.tlp_ManualPayment = new System.Windows.Forms.TableLayoutPanel();
            this.tb_Manual_Difference = new PelriDor.TzTextBox();
            this.lbl_Manual_Difference = new PelriDor.TzLabel();
            this.lbl_Manual_Posting = new PelriDor.TzLabel();
            this.tb_Manual_Posting = new PelriDor.TzTextBox();
            this.lbl_Manual_Other = new PelriDor.TzLabel();
            this.tb_Manual_Other = new PelriDor.TzTextBox();
            this.lbl_Manual_Discount = new PelriDor.TzLabel();
            this.lbl_Manual_WriteOff = new PelriDor.TzLabel();
            this.lbl_Manual_Fee = new PelriDor.TzLabel();
            this.tb_Manual_Discount = new PelriDor.TzTextBox();
            this.tb_Manual_WriteOff = new PelriDor.TzTextBox();
            this.tb_Manual_Fee = new PelriDor.TzTextBox();
            this.payment_run = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_PaymentRun = new PelriDor.TzGrid();
            this.tlp_Run = new System.Windows.Forms.TableLayoutPanel();
            this.tb_Run_Difference = new PelriDor.TzTextBox();
            this.lbl_Run_Difference = new PelriDor.TzLabel();
            this.lbl_Run_Posting = new PelriDor.TzLabel();
            this.tb_Run_Posting = new PelriDor.TzTextBox();
            this.lbl_Run_Other = new PelriDor.TzLabel();
            this.tb_Run_Other = new PelriDor.TzTextBox();
            this.lbl_Run_Discount = new PelriDor.TzLabel();
            this.lbl_Run_WriteOff = new PelriDor.TzLabel();
            this.lbl_Run_Fee = new PelriDor.TzLabel();
            this.tb_Run_Discount = new PelriDor.TzTextBox();
            this.tb_Run_WriteOff = new PelriDor.TzTextBox();
            this.tb_Run_Fee = new PelriDor.TzTextBox();
            this.camt_ref_settings = new System.Windows.Forms.ScrollableControl();
            this.rfSettingsControl = new PelvaTor.Controls.RFSettingsControl();
            this.lineCamtRefSettings = new PelriDor.Line();
            this.camt_def_accounts = new System.Windows.Forms.ScrollableControl();
            this.lineCamtDefAccounts = new PelriDor.Line();
            this.be_CamtCost = new AccountButtonEdit();
            this.be_CamtKasse = new AccountButtonEdit();
            this.be_CamtRevenue = new AccountButtonEdit();
            this.camt_text_settings = new System.Windows.Forms.ScrollableControl();
            this.esr_payment = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_ESR = new PelriDor.TzGrid();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tb_ESR_Difference = new PelriDor.TzTextBox();
            this.lbl_ESR_Difference = new PelriDor.TzLabel();
            this.lbl_ESR_Posting = new PelriDor.TzLabel();
            this.tb_ESR_Posting = new PelriDor.TzTextBox();
            this.lbl_ESR_Other = new PelriDor.TzLabel();
            this.tb_ESR_Other = new PelriDor.TzTextBox();
            this.lbl_ESR_Discount = new PelriDor.TzLabel();
            this.lbl_ESR_WriteOff = new PelriDor.TzLabel();
            this.lbl_ESR_Fee = new PelriDor.TzLabel();
            this.tb_ESR_Discount = new PelriDor.TzTextBox();
            this.tb_ESR_WriteOff = new PelriDor.TzTextBox();
            this.tb_ESR_Fee = new PelriDor.TzTextBox();
            this.lsv_payment = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_LSV = new PelriDor.TzGrid();
            this.tlp_LSV = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_LSV_1 = new PelriDor.TzLabel();
            this.lbl_LSV_2 = new PelriDor.TzLabel();
            this.tb_LSV_4 = new PelriDor.TzTextBox();
            this.tb_LSV_3 = new PelriDor.TzTextBox();
            this.tb_LSV_1 = new PelriDor.TzTextBox();
            this.tb_LSV_2 = new PelriDor.TzTextBox();
            this.lbl_LSV_4 = new PelriDor.TzLabel();
            this.lbl_LSV_3 = new PelriDor.TzLabel();
            this.pain001 = new System.Windows.Forms.ScrollableControl();
            this.grid_DefaultText_Pain001 = new PelriDor.TzGrid();
            this.tlp_Pain001 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_Pain001_1 = new PelriDor.TzLabel();
            this.tb_pain001_1 = new PelriDor.TzTextBox();
            this.pain008 = new System.Windows.Forms.ScrollableControl();
            this.grid_defaultText_PAIN008 = new PelriDor.TzGrid();
            this.tlp_PAIN008 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_PAIN008_1 = new PelriDor.TzLabel();
            this.tb_PAIN008_1 = new PelriDor.TzTextBox();
            this.automatic_transaction = new System.Windows.Forms.ScrollableControl();
            this.grid_DefaultText_Recurrent = new PelriDor.TzGrid();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_Recurrent_Automatic = new PelriDor.TzLabel();
            this.text_Recurrent_Auto = new PelriDor.TzTextBox();
            this.text_Recurrent_Back = new PelriDor.TzTextBox();
            this.lbl_Recurrent_Back = new PelriDor.TzLabel();
            this.valuation = new System.Windows.Forms.ScrollableControl();
            this.grid_DefaultText_Valuation = new PelriDor.TzGrid();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_Valuation = new PelriDor.TzLabel();
            this.text_Valuation = new PelriDor.TzTextBox();
            this.text_Valuation_Back = new PelriDor.TzTextBox();
            this.lbl_Valuation_Back = new PelriDor.TzLabel();
            this.budget = new System.Windows.Forms.ScrollableControl();
            this.moneyTransaction = new System.Windows.Forms.ScrollableControl();
            this.infoProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.infoProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lineMoneyTransaction = new PelriDor.Line();
            this.lineBudget = new PelriDor.Line();
            this.chbEnableAutoDistribution = new PelriDor.TzCheckBox();
            this.chbAutoVatAssignment = new PelriDor.TzCheckBox();
            this.pn_Bottom.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.debtor.SuspendLayout();
            this.panelDebtorProposal2.SuspendLayout();
            this.panelDebtorProposal1.SuspendLayout();
            this.creditor.SuspendLayout();
            this.panelCreditorProposal2.SuspendLayout();
            this.panelCreditorProposal1.SuspendLayout();
            this.e_invoices.SuspendLayout();
            this.automaticTransaction.SuspendLayout();
            this.payment.SuspendLayout();
            this.automaticTexts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_AutoText)).BeginInit();
            this.defaultTexts.SuspendLayout();
            this.reminderText.SuspendLayout();
            this.reconciliationSettings.SuspendLayout();
            this.invoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_Invoice)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.prepayment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_PrePayment)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.manual_payment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_Manual)).BeginInit();
            this.tlp_ManualPayment.SuspendLayout();
            this.payment_run.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_PaymentRun)).BeginInit();
            this.tlp_Run.SuspendLayout();
            this.camt_ref_settings.SuspendLayout();
            this.camt_def_accounts.SuspendLayout();
            this.esr_payment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_ESR)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.lsv_payment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_LSV)).BeginInit();
            this.tlp_LSV.SuspendLayout();
            this.pain001.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Pain001)).BeginInit();
            this.tlp_Pain001.SuspendLayout();
            this.pain008.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_PAIN008)).BeginInit();
            this.tlp_PAIN008.SuspendLayout();
            this.automatic_transaction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Recurrent)).BeginInit();
            this.tableLayoutPanel11.SuspendLayout();
            this.valuation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Valuation)).BeginInit();
            this.tableLayoutPanel12.SuspendLayout();
            this.budget.SuspendLayout();
            this.moneyTransaction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(571, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(677, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // line_automaticTransaction
            // 
            this.line_automaticTransaction.Caption = "Automatic Transactions";
            this.line_automaticTransaction.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_automaticTransaction.ForeColor = System.Drawing.Color.Blue;
            this.line_automaticTransaction.LineColor = System.Drawing.Color.LightGray;
            this.line_automaticTransaction.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_automaticTransaction.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_automaticTransaction.LineWidth = 1;
            this.line_automaticTransaction.Location = new System.Drawing.Point(0, 0);
            this.line_automaticTransaction.Name = "line_automaticTransaction";
            this.line_automaticTransaction.Size = new System.Drawing.Size(501, 18);
            this.line_automaticTransaction.Text = "Automatic Transactions";
            this.line_automaticTransaction.TextID = 0;
            // 
            // line_automaticTexts
            // 
            this.line_automaticTexts.Caption = "Automatic texts";
            this.line_automaticTexts.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_automaticTexts.ForeColor = System.Drawing.Color.Blue;
            this.line_automaticTexts.LineColor = System.Drawing.Color.LightGray;
            this.line_automaticTexts.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_automaticTexts.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_automaticTexts.LineWidth = 1;
            this.line_automaticTexts.Location = new System.Drawing.Point(0, 0);
            this.line_automaticTexts.Name = "line_automaticTexts";
            this.line_automaticTexts.Size = new System.Drawing.Size(501, 18);
            this.line_automaticTexts.Text = "Automatic texts";
            this.line_automaticTexts.TextID = 0;
            // 
            // lbl_CreditorPaymentType
            // 
            this.lbl_CreditorPaymentType.AutoEllipsis = true;
            this.lbl_CreditorPaymentType.AutoSize = true;
            this.lbl_CreditorPaymentType.Location = new System.Drawing.Point(3, 28);
            this.lbl_CreditorPaymentType.Name = "lbl_CreditorPaymentType";
            this.lbl_CreditorPaymentType.Size = new System.Drawing.Size(75, 13);
            this.lbl_CreditorPaymentType.TabIndex = 9;
            this.lbl_CreditorPaymentType.Text = "Payment Type";
            this.lbl_CreditorPaymentType.TextID = 0;
            this.lbl_CreditorPaymentType.TooltipText = "";
            // 
            // cmb_CreditorPaymentType
            // 
            this.cmb_CreditorPaymentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_CreditorPaymentType.FormattingEnabled = true;
            this.cmb_CreditorPaymentType.IsLocalizableItems = true;
            this.cmb_CreditorPaymentType.Location = new System.Drawing.Point(203, 25);
            this.cmb_CreditorPaymentType.Name = "cmb_CreditorPaymentType";
            this.cmb_CreditorPaymentType.Size = new System.Drawing.Size(200, 21);
            this.cmb_CreditorPaymentType.TabIndex = 10;
            // 
            // line_Creditor
            // 
            this.line_Creditor.Caption = "Creditor";
            this.line_Creditor.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_Creditor.ForeColor = System.Drawing.Color.Blue;
            this.line_Creditor.LineColor = System.Drawing.Color.LightGray;
            this.line_Creditor.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Creditor.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Creditor.LineWidth = 1;
            this.line_Creditor.Location = new System.Drawing.Point(0, 0);
            this.line_Creditor.Name = "line_Creditor";
            this.line_Creditor.Size = new System.Drawing.Size(501, 18);
            this.line_Creditor.Text = "Creditor";
            this.line_Creditor.TextID = 0;
            // 
            // btn_ReminderTexts
            // 
            this.btn_ReminderTexts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ReminderTexts.Location = new System.Drawing.Point(3, 29);
            this.btn_ReminderTexts.Name = "btn_ReminderTexts";
            this.btn_ReminderTexts.Size = new System.Drawing.Size(237, 23);
            this.btn_ReminderTexts.TabIndex = 26;
            this.btn_ReminderTexts.Text = "Reminder Texts";
            this.btn_ReminderTexts.TextID = 0;
            this.btn_ReminderTexts.TooltipText = "";
            this.btn_ReminderTexts.UseVisualStyleBackColor = true;
            // 
            // line_payment
            // 
            this.line_payment.Caption = "Payment";
            this.line_payment.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_payment.ForeColor = System.Drawing.Color.Blue;
            this.line_payment.LineColor = System.Drawing.Color.LightGray;
            this.line_payment.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_payment.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_payment.LineWidth = 1;
            this.line_payment.Location = new System.Drawing.Point(0, 0);
            this.line_payment.Name = "line_payment";
            this.line_payment.Size = new System.Drawing.Size(501, 18);
            this.line_payment.Text = "Payment";
            this.line_payment.TextID = 0;
            // 
            // lbl_DebtorPaymentType
            // 
            this.lbl_DebtorPaymentType.AutoEllipsis = true;
            this.lbl_DebtorPaymentType.AutoSize = true;
            this.lbl_DebtorPaymentType.Location = new System.Drawing.Point(3, 28);
            this.lbl_DebtorPaymentType.Name = "lbl_DebtorPaymentType";
            this.lbl_DebtorPaymentType.Size = new System.Drawing.Size(75, 13);
            this.lbl_DebtorPaymentType.TabIndex = 1;
            this.lbl_DebtorPaymentType.Text = "Payment Type";
            this.lbl_DebtorPaymentType.TextID = 0;
            this.lbl_DebtorPaymentType.TooltipText = "";
            // 
            // cmb_DebtorPaymentType
            // 
            this.cmb_DebtorPaymentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_DebtorPaymentType.FormattingEnabled = true;
            this.cmb_DebtorPaymentType.IsLocalizableItems = true;
            this.cmb_DebtorPaymentType.Location = new System.Drawing.Point(203, 25);
            this.cmb_DebtorPaymentType.Name = "cmb_DebtorPaymentType";
            this.cmb_DebtorPaymentType.Size = new System.Drawing.Size(200, 21);
            this.cmb_DebtorPaymentType.TabIndex = 2;
            // 
            // line_Debtor
            // 
            this.line_Debtor.Caption = "Debtor";
            this.line_Debtor.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_Debtor.ForeColor = System.Drawing.Color.Blue;
            this.line_Debtor.LineColor = System.Drawing.Color.LightGray;
            this.line_Debtor.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Debtor.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Debtor.LineWidth = 1;
            this.line_Debtor.Location = new System.Drawing.Point(0, 0);
            this.line_Debtor.Name = "line_Debtor";
            this.line_Debtor.Size = new System.Drawing.Size(501, 18);
            this.line_Debtor.Text = "Debtor";
            this.line_Debtor.TextID = 0;
            // 
            // ll_DebtorPartyInfo
            // 
            this.ll_DebtorPartyInfo.Location = new System.Drawing.Point(229, 470);
            this.ll_DebtorPartyInfo.Name = "ll_DebtorPartyInfo";
            this.ll_DebtorPartyInfo.Size = new System.Drawing.Size(207, 20);
            this.ll_DebtorPartyInfo.TabIndex = 7;
            this.ll_DebtorPartyInfo.TabStop = true;
            this.ll_DebtorPartyInfo.Text = "ll_DebtorPartyInfo";
            this.ll_DebtorPartyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ll_DebtorPartyInfo.Visible = false;
            // 
            // line_e_invoices
            // 
            this.line_e_invoices.Caption = "E-Invoices";
            this.line_e_invoices.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_e_invoices.ForeColor = System.Drawing.Color.Blue;
            this.line_e_invoices.LineColor = System.Drawing.Color.LightGray;
            this.line_e_invoices.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_e_invoices.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_e_invoices.LineWidth = 1;
            this.line_e_invoices.Location = new System.Drawing.Point(0, 0);
            this.line_e_invoices.Name = "line_e_invoices";
            this.line_e_invoices.Size = new System.Drawing.Size(501, 18);
            this.line_e_invoices.Text = "E-Invoices";
            this.line_e_invoices.TextID = 0;
            // 
            // pn_Bottom
            // 
            this.pn_Bottom.Controls.Add(this.btn_Cancel);
            this.pn_Bottom.Controls.Add(this.btn_OK);
            this.pn_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_Bottom.Location = new System.Drawing.Point(0, 527);
            this.pn_Bottom.Name = "pn_Bottom";
            this.pn_Bottom.Size = new System.Drawing.Size(784, 34);
            this.pn_Bottom.TabIndex = 2;
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_CopyFrom,
            this.cmb_Clients});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(784, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "tzToolStrip1";
            this.toolStrip.TextID = -1;
            // 
            // lbl_CopyFrom
            // 
            this.lbl_CopyFrom.Name = "lbl_CopyFrom";
            this.lbl_CopyFrom.Size = new System.Drawing.Size(69, 22);
            this.lbl_CopyFrom.Text = "Copy From:";
            this.lbl_CopyFrom.TextID = -1;
            // 
            // cmb_Clients
            // 
            this.cmb_Clients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Clients.Name = "cmb_Clients";
            this.cmb_Clients.Size = new System.Drawing.Size(121, 25);
            // 
            // tvp
            // 
            this.tvp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvp.Location = new System.Drawing.Point(0, 25);
            this.tvp.Name = "tvp";
            treeNode1.Name = "moneyTransaction";
            treeNode1.Text = "Money Transaction";
            treeNode2.Name = "generalLedger";
            treeNode2.Text = "General Ledger";
            treeNode3.Name = "debtor";
            treeNode3.Text = "Debtor";
            treeNode4.Name = "creditor";
            treeNode4.Text = "Creditor";
            treeNode5.Name = "e_invoices";
            treeNode5.Text = "E-Invoices";
            treeNode6.Name = "automaticTransaction";
            treeNode6.Text = "Automatic transaction";
            treeNode7.Name = "payment";
            treeNode7.Text = "Payment";
            treeNode8.Name = "automaticTexts";
            treeNode8.Text = "Automatic texts";
            treeNode9.Name = "invoice";
            treeNode9.Text = "Invoice";
            treeNode10.Name = "prepayment";
            treeNode10.Text = "Prepayment";
            treeNode11.Name = "manual_payment";
            treeNode11.Text = "Manual Payment";
            treeNode12.Name = "payment_run";
            treeNode12.Text = "Payment Run";
            treeNode13.Name = "esr_payment";
            treeNode13.Text = "ESR Payment";
            treeNode14.Name = "lsv_payment";
            treeNode14.Text = "LSV Payment";
            treeNode15.Name = "pain001";
            treeNode15.Text = "PAIN001";
            treeNode16.Name = "pain008";
            treeNode16.Text = "PAIN008";
            treeNode17.Name = "automatic_transaction";
            treeNode17.Text = "Automatic Transaction";
            treeNode18.Name = "valuation";
            treeNode18.Text = "Valuation";
            treeNode19.Name = "defaultTexts";
            treeNode19.Text = "Default texts";
            treeNode20.Name = "reminderText";
            treeNode20.Text = "Reminder texts";
            treeNode21.Name = "camt_ref_settings";
            treeNode21.Text = "CAMT Reference Settings";
            treeNode22.Name = "camt_def_accounts";
            treeNode22.Text = "CAMT Default Accounts";
            treeNode23.Name = "camt_text_settings";
            treeNode23.Text = "CAMT Text Settings";
            treeNode24.Name = "reconciliationSettings";
            treeNode24.Text = "Reconciliation settings";
            treeNode25.Name = "budget";
            treeNode25.Text = "Budget";
            this.tvp.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode19,
            treeNode20,
            treeNode24,
            treeNode25});
            this.tvp.Padding = new System.Windows.Forms.Padding(4);
            this.tvp.Panels.Add(this.generalLedger);
            this.tvp.Panels.Add(this.debtor);
            this.tvp.Panels.Add(this.creditor);
            this.tvp.Panels.Add(this.e_invoices);
            this.tvp.Panels.Add(this.automaticTransaction);
            this.tvp.Panels.Add(this.payment);
            this.tvp.Panels.Add(this.automaticTexts);
            this.tvp.Panels.Add(this.defaultTexts);
            this.tvp.Panels.Add(this.reminderText);
            this.tvp.Panels.Add(this.reconciliationSettings);
            this.tvp.Panels.Add(this.invoice);
            this.tvp.Panels.Add(this.prepayment);
            this.tvp.Panels.Add(this.manual_payment);
            this.tvp.Panels.Add(this.payment_run);
            this.tvp.Panels.Add(this.camt_ref_settings);
            this.tvp.Panels.Add(this.camt_def_accounts);
            this.tvp.Panels.Add(this.camt_text_settings);
            this.tvp.Panels.Add(this.esr_payment);
            this.tvp.Panels.Add(this.lsv_payment);
            this.tvp.Panels.Add(this.pain001);
            this.tvp.Panels.Add(this.pain008);
            this.tvp.Panels.Add(this.automatic_transaction);
            this.tvp.Panels.Add(this.valuation);
            this.tvp.Panels.Add(this.budget);
            this.tvp.Panels.Add(this.moneyTransaction);
            this.tvp.Size = new System.Drawing.Size(784, 502);
            this.tvp.SplitterDistance = 271;
            this.tvp.TabIndex = 3;
            // 
            // generalLedger
            // 
            this.generalLedger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalLedger.Location = new System.Drawing.Point(0, 0);
            this.generalLedger.Name = "generalLedger";
            this.generalLedger.Size = new System.Drawing.Size(501, 494);
            this.generalLedger.TabIndex = 0;
            this.generalLedger.TabStop = false;
            this.generalLedger.Text = "generalLedger";
            // 
            // debtor
            // 
            this.debtor.Controls.Add(this.chb_DebtorWithoutPaymethods);
            this.debtor.Controls.Add(this.panelDebtorProposal2);
            this.debtor.Controls.Add(this.panelDebtorProposal1);
            this.debtor.Controls.Add(this.lbl_DebtorTolerance);
            this.debtor.Controls.Add(this.de_DebtorTolerance);
            this.debtor.Controls.Add(this.lineDebtorProposal);
            this.debtor.Controls.Add(this.line_Debtor);
            this.debtor.Controls.Add(this.ll_DebtorPartyInfo);
            this.debtor.Controls.Add(this.be_DebtorWriteOff);
            this.debtor.Controls.Add(this.be_Parties);
            this.debtor.Controls.Add(this.be_DebtorDiscount);
            this.debtor.Controls.Add(this.lbl_DebtorPaymentType);
            this.debtor.Controls.Add(this.be_Debit);
            this.debtor.Controls.Add(this.cmb_DebtorPaymentType);
            this.debtor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.debtor.Location = new System.Drawing.Point(0, 0);
            this.debtor.Name = "debtor";
            this.debtor.Size = new System.Drawing.Size(501, 494);
            this.debtor.TabIndex = 0;
            this.debtor.TabStop = false;
            this.debtor.Text = "debtor";
            // 
            // chb_DebtorWithoutPaymethods
            // 
            this.chb_DebtorWithoutPaymethods.AutoSize = true;
            this.chb_DebtorWithoutPaymethods.Checked = true;
            this.chb_DebtorWithoutPaymethods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_DebtorWithoutPaymethods.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_DebtorWithoutPaymethods.Location = new System.Drawing.Point(15, 344);
            this.chb_DebtorWithoutPaymethods.Name = "chb_DebtorWithoutPaymethods";
            this.chb_DebtorWithoutPaymethods.Size = new System.Drawing.Size(214, 18);
            this.chb_DebtorWithoutPaymethods.TabIndex = 31;
            this.chb_DebtorWithoutPaymethods.TabStop = false;
            this.chb_DebtorWithoutPaymethods.Text = "Without \"manual paymethod\" Invoices";
            this.chb_DebtorWithoutPaymethods.TextID = 0;
            // 
            // panelDebtorProposal2
            // 
            this.panelDebtorProposal2.Controls.Add(this.rb_DebtorCheckDate);
            this.panelDebtorProposal2.Controls.Add(this.rb_DebtorNeverSubtruct);
            this.panelDebtorProposal2.Controls.Add(this.rb_DebtorAlwaysSubtract);
            this.panelDebtorProposal2.Location = new System.Drawing.Point(15, 270);
            this.panelDebtorProposal2.Name = "panelDebtorProposal2";
            this.panelDebtorProposal2.Size = new System.Drawing.Size(336, 68);
            this.panelDebtorProposal2.TabIndex = 30;
            // 
            // rb_DebtorCheckDate
            // 
            this.rb_DebtorCheckDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_DebtorCheckDate.AutoSize = true;
            this.rb_DebtorCheckDate.Location = new System.Drawing.Point(3, 3);
            this.rb_DebtorCheckDate.Name = "rb_DebtorCheckDate";
            this.rb_DebtorCheckDate.Size = new System.Drawing.Size(82, 17);
            this.rb_DebtorCheckDate.TabIndex = 0;
            this.rb_DebtorCheckDate.Text = "Check Date";
            this.rb_DebtorCheckDate.TextID = 0;
            // 
            // rb_DebtorNeverSubtruct
            // 
            this.rb_DebtorNeverSubtruct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_DebtorNeverSubtruct.AutoSize = true;
            this.rb_DebtorNeverSubtruct.Location = new System.Drawing.Point(3, 45);
            this.rb_DebtorNeverSubtruct.Name = "rb_DebtorNeverSubtruct";
            this.rb_DebtorNeverSubtruct.Size = new System.Drawing.Size(95, 17);
            this.rb_DebtorNeverSubtruct.TabIndex = 2;
            this.rb_DebtorNeverSubtruct.Text = "Never subtract";
            this.rb_DebtorNeverSubtruct.TextID = 0;
            // 
            // rb_DebtorAlwaysSubtract
            // 
            this.rb_DebtorAlwaysSubtract.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_DebtorAlwaysSubtract.AutoSize = true;
            this.rb_DebtorAlwaysSubtract.Checked = true;
            this.rb_DebtorAlwaysSubtract.Location = new System.Drawing.Point(3, 24);
            this.rb_DebtorAlwaysSubtract.Name = "rb_DebtorAlwaysSubtract";
            this.rb_DebtorAlwaysSubtract.Size = new System.Drawing.Size(99, 17);
            this.rb_DebtorAlwaysSubtract.TabIndex = 1;
            this.rb_DebtorAlwaysSubtract.TabStop = true;
            this.rb_DebtorAlwaysSubtract.Text = "Always subtract";
            this.rb_DebtorAlwaysSubtract.TextID = 0;
            // 
            // panelDebtorProposal1
            // 
            this.panelDebtorProposal1.Controls.Add(this.rb_DebtorDiscountDueDate);
            this.panelDebtorProposal1.Controls.Add(this.rb_DebtorDueDateDiscount);
            this.panelDebtorProposal1.Controls.Add(this.rb_DebtorDueDateInvoice);
            this.panelDebtorProposal1.Location = new System.Drawing.Point(15, 195);
            this.panelDebtorProposal1.Name = "panelDebtorProposal1";
            this.panelDebtorProposal1.Size = new System.Drawing.Size(336, 68);
            this.panelDebtorProposal1.TabIndex = 29;
            // 
            // rb_DebtorDiscountDueDate
            // 
            this.rb_DebtorDiscountDueDate.AutoSize = true;
            this.rb_DebtorDiscountDueDate.Checked = true;
            this.rb_DebtorDiscountDueDate.Location = new System.Drawing.Point(3, 3);
            this.rb_DebtorDiscountDueDate.Name = "rb_DebtorDiscountDueDate";
            this.rb_DebtorDiscountDueDate.Size = new System.Drawing.Size(149, 17);
            this.rb_DebtorDiscountDueDate.TabIndex = 0;
            this.rb_DebtorDiscountDueDate.Text = "For due date and discount";
            this.rb_DebtorDiscountDueDate.TextID = 0;
            // 
            // rb_DebtorDueDateDiscount
            // 
            this.rb_DebtorDueDateDiscount.AutoSize = true;
            this.rb_DebtorDueDateDiscount.Location = new System.Drawing.Point(3, 24);
            this.rb_DebtorDueDateDiscount.Name = "rb_DebtorDueDateDiscount";
            this.rb_DebtorDueDateDiscount.Size = new System.Drawing.Size(184, 17);
            this.rb_DebtorDueDateDiscount.TabIndex = 1;
            this.rb_DebtorDueDateDiscount.Text = "Entitled for discount and due date";
            this.rb_DebtorDueDateDiscount.TextID = 0;
            // 
            // rb_DebtorDueDateInvoice
            // 
            this.rb_DebtorDueDateInvoice.AutoSize = true;
            this.rb_DebtorDueDateInvoice.Location = new System.Drawing.Point(3, 45);
            this.rb_DebtorDueDateInvoice.Name = "rb_DebtorDueDateInvoice";
            this.rb_DebtorDueDateInvoice.Size = new System.Drawing.Size(127, 17);
            this.rb_DebtorDueDateInvoice.TabIndex = 2;
            this.rb_DebtorDueDateInvoice.Text = "For Due Date Invoice";
            this.rb_DebtorDueDateInvoice.TextID = 0;
            // 
            // lbl_DebtorTolerance
            // 
            this.lbl_DebtorTolerance.AutoEllipsis = true;
            this.lbl_DebtorTolerance.AutoSize = true;
            this.lbl_DebtorTolerance.Location = new System.Drawing.Point(12, 170);
            this.lbl_DebtorTolerance.Name = "lbl_DebtorTolerance";
            this.lbl_DebtorTolerance.Size = new System.Drawing.Size(82, 13);
            this.lbl_DebtorTolerance.TabIndex = 27;
            this.lbl_DebtorTolerance.Text = "Tolerance Days";
            this.lbl_DebtorTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DebtorTolerance.TextID = 0;
            this.lbl_DebtorTolerance.TooltipText = "";
            // 
            // de_DebtorTolerance
            // 
            this.de_DebtorTolerance.AllowPaste = true;
            this.de_DebtorTolerance.Location = new System.Drawing.Point(203, 168);
            this.de_DebtorTolerance.MaxLength = 4000;
            this.de_DebtorTolerance.Name = "de_DebtorTolerance";
            this.de_DebtorTolerance.Size = new System.Drawing.Size(200, 20);
            this.de_DebtorTolerance.TabIndex = 28;
            this.de_DebtorTolerance.WithTooltip = true;
            // 
            // lineDebtorProposal
            // 
            this.lineDebtorProposal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineDebtorProposal.Caption = "Proposal payment run";
            this.lineDebtorProposal.ForeColor = System.Drawing.Color.Blue;
            this.lineDebtorProposal.LineColor = System.Drawing.Color.LightGray;
            this.lineDebtorProposal.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineDebtorProposal.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineDebtorProposal.LineWidth = 1;
            this.lineDebtorProposal.Location = new System.Drawing.Point(0, 146);
            this.lineDebtorProposal.Name = "lineDebtorProposal";
            this.lineDebtorProposal.Size = new System.Drawing.Size(500, 18);
            this.lineDebtorProposal.Text = "Proposal payment run";
            this.lineDebtorProposal.TextID = 0;
            // 
            // be_DebtorWriteOff
            // 
            this.be_DebtorWriteOff.ButtonText = "WriteOff Acc.";
            this.be_DebtorWriteOff.ButtonWidth = 200;
            this.be_DebtorWriteOff.Caption = "WriteOff Accounts";
            this.be_DebtorWriteOff.DefaultDrawingText = null;
            this.be_DebtorWriteOff.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_DebtorWriteOff.EditText = "";
            this.be_DebtorWriteOff.FixedButton = false;
            this.be_DebtorWriteOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_DebtorWriteOff.HintMessage = "";
            this.be_DebtorWriteOff.IsEnableOwnerWindow = false;
            this.be_DebtorWriteOff.Location = new System.Drawing.Point(3, 82);
            this.be_DebtorWriteOff.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_DebtorWriteOff.Name = "be_DebtorWriteOff";
            this.be_DebtorWriteOff.ReadOnly = false;
            this.be_DebtorWriteOff.ShowUpDown = true;
            this.be_DebtorWriteOff.Size = new System.Drawing.Size(400, 23);
            this.be_DebtorWriteOff.SortedColumn = "code";
            this.be_DebtorWriteOff.TabIndex = 4;
            this.be_DebtorWriteOff.Value = null;
            // 
            // be_Parties
            // 
            this.be_Parties.ButtonText = "Party";
            this.be_Parties.ButtonWidth = 200;
            this.be_Parties.Caption = "";
            this.be_Parties.DefaultDrawingText = null;
            this.be_Parties.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_Parties.EditText = "";
            this.be_Parties.FixedButton = false;
            this.be_Parties.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Parties.HintMessage = "";
            this.be_Parties.IsEnableOwnerWindow = false;
            this.be_Parties.Location = new System.Drawing.Point(18, 444);
            this.be_Parties.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_Parties.Name = "be_Parties";
            this.be_Parties.ReadOnly = false;
            this.be_Parties.ShowUpDown = true;
            this.be_Parties.Size = new System.Drawing.Size(400, 23);
            this.be_Parties.SortedColumn = "partyNum";
            this.be_Parties.TabIndex = 6;
            this.be_Parties.Value = null;
            this.be_Parties.Visible = false;
            // 
            // be_DebtorDiscount
            // 
            this.be_DebtorDiscount.ButtonText = "Discount Acc.";
            this.be_DebtorDiscount.ButtonWidth = 200;
            this.be_DebtorDiscount.Caption = "Discount Accouns";
            this.be_DebtorDiscount.DefaultDrawingText = null;
            this.be_DebtorDiscount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_DebtorDiscount.EditText = "";
            this.be_DebtorDiscount.FixedButton = false;
            this.be_DebtorDiscount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_DebtorDiscount.HintMessage = "";
            this.be_DebtorDiscount.IsEnableOwnerWindow = false;
            this.be_DebtorDiscount.Location = new System.Drawing.Point(3, 56);
            this.be_DebtorDiscount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_DebtorDiscount.Name = "be_DebtorDiscount";
            this.be_DebtorDiscount.ReadOnly = false;
            this.be_DebtorDiscount.ShowUpDown = true;
            this.be_DebtorDiscount.Size = new System.Drawing.Size(400, 23);
            this.be_DebtorDiscount.SortedColumn = "code";
            this.be_DebtorDiscount.TabIndex = 3;
            this.be_DebtorDiscount.Value = null;
            // 
            // be_Debit
            // 
            this.be_Debit.ButtonText = "Transaction Method Acc.";
            this.be_Debit.ButtonWidth = 200;
            this.be_Debit.Caption = "Accounts";
            this.be_Debit.DefaultDrawingText = null;
            this.be_Debit.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_Debit.EditText = "";
            this.be_Debit.FixedButton = false;
            this.be_Debit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Debit.HintMessage = "";
            this.be_Debit.IsEnableOwnerWindow = false;
            this.be_Debit.Location = new System.Drawing.Point(3, 108);
            this.be_Debit.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_Debit.Name = "be_Debit";
            this.be_Debit.ReadOnly = false;
            this.be_Debit.ShowUpDown = true;
            this.be_Debit.Size = new System.Drawing.Size(400, 23);
            this.be_Debit.SortedColumn = "code";
            this.be_Debit.TabIndex = 5;
            this.be_Debit.Value = null;
            // 
            // creditor
            // 
            this.creditor.Controls.Add(this.chb_CreditorWithoutPaymethods);
            this.creditor.Controls.Add(this.panelCreditorProposal2);
            this.creditor.Controls.Add(this.panelCreditorProposal1);
            this.creditor.Controls.Add(this.lbl_CreditorTolerance);
            this.creditor.Controls.Add(this.de_CreditorTolerance);
            this.creditor.Controls.Add(this.lineCreditorProposal);
            this.creditor.Controls.Add(this.line_Creditor);
            this.creditor.Controls.Add(this.be_CreditorWriteOff);
            this.creditor.Controls.Add(this.lbl_CreditorPaymentType);
            this.creditor.Controls.Add(this.be_CreditorDiscount);
            this.creditor.Controls.Add(this.cmb_CreditorPaymentType);
            this.creditor.Controls.Add(this.be_Credit);
            this.creditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.creditor.Location = new System.Drawing.Point(0, 0);
            this.creditor.Name = "creditor";
            this.creditor.Size = new System.Drawing.Size(501, 494);
            this.creditor.TabIndex = 0;
            this.creditor.TabStop = false;
            this.creditor.Text = "creditor";
            // 
            // chb_CreditorWithoutPaymethods
            // 
            this.chb_CreditorWithoutPaymethods.AutoSize = true;
            this.chb_CreditorWithoutPaymethods.Checked = true;
            this.chb_CreditorWithoutPaymethods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_CreditorWithoutPaymethods.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CreditorWithoutPaymethods.Location = new System.Drawing.Point(15, 345);
            this.chb_CreditorWithoutPaymethods.Name = "chb_CreditorWithoutPaymethods";
            this.chb_CreditorWithoutPaymethods.Size = new System.Drawing.Size(214, 18);
            this.chb_CreditorWithoutPaymethods.TabIndex = 39;
            this.chb_CreditorWithoutPaymethods.TabStop = false;
            this.chb_CreditorWithoutPaymethods.Text = "Without \"manual paymethod\" Invoices";
            this.chb_CreditorWithoutPaymethods.TextID = 0;
            // 
            // panelCreditorProposal2
            // 
            this.panelCreditorProposal2.Controls.Add(this.rb_CreditorCheckDate);
            this.panelCreditorProposal2.Controls.Add(this.rb_CreditorNeverSubtruct);
            this.panelCreditorProposal2.Controls.Add(this.rb_CreditorAlwaysSubtract);
            this.panelCreditorProposal2.Location = new System.Drawing.Point(15, 271);
            this.panelCreditorProposal2.Name = "panelCreditorProposal2";
            this.panelCreditorProposal2.Size = new System.Drawing.Size(336, 68);
            this.panelCreditorProposal2.TabIndex = 38;
            // 
            // rb_CreditorCheckDate
            // 
            this.rb_CreditorCheckDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CreditorCheckDate.AutoSize = true;
            this.rb_CreditorCheckDate.Location = new System.Drawing.Point(3, 3);
            this.rb_CreditorCheckDate.Name = "rb_CreditorCheckDate";
            this.rb_CreditorCheckDate.Size = new System.Drawing.Size(82, 17);
            this.rb_CreditorCheckDate.TabIndex = 0;
            this.rb_CreditorCheckDate.Text = "Check Date";
            this.rb_CreditorCheckDate.TextID = 0;
            // 
            // rb_CreditorNeverSubtruct
            // 
            this.rb_CreditorNeverSubtruct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CreditorNeverSubtruct.AutoSize = true;
            this.rb_CreditorNeverSubtruct.Location = new System.Drawing.Point(3, 45);
            this.rb_CreditorNeverSubtruct.Name = "rb_CreditorNeverSubtruct";
            this.rb_CreditorNeverSubtruct.Size = new System.Drawing.Size(95, 17);
            this.rb_CreditorNeverSubtruct.TabIndex = 2;
            this.rb_CreditorNeverSubtruct.Text = "Never subtract";
            this.rb_CreditorNeverSubtruct.TextID = 0;
            // 
            // rb_CreditorAlwaysSubtract
            // 
            this.rb_CreditorAlwaysSubtract.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_CreditorAlwaysSubtract.AutoSize = true;
            this.rb_CreditorAlwaysSubtract.Checked = true;
            this.rb_CreditorAlwaysSubtract.Location = new System.Drawing.Point(3, 24);
            this.rb_CreditorAlwaysSubtract.Name = "rb_CreditorAlwaysSubtract";
            this.rb_CreditorAlwaysSubtract.Size = new System.Drawing.Size(99, 17);
            this.rb_CreditorAlwaysSubtract.TabIndex = 1;
            this.rb_CreditorAlwaysSubtract.TabStop = true;
            this.rb_CreditorAlwaysSubtract.Text = "Always subtract";
            this.rb_CreditorAlwaysSubtract.TextID = 0;
            // 
            // panelCreditorProposal1
            // 
            this.panelCreditorProposal1.Controls.Add(this.rb_CreditorDiscountDueDate);
            this.panelCreditorProposal1.Controls.Add(this.rb_CreditorDueDateDiscount);
            this.panelCreditorProposal1.Controls.Add(this.rb_CreditorDueDateInvoice);
            this.panelCreditorProposal1.Location = new System.Drawing.Point(15, 196);
            this.panelCreditorProposal1.Name = "panelCreditorProposal1";
            this.panelCreditorProposal1.Size = new System.Drawing.Size(336, 68);
            this.panelCreditorProposal1.TabIndex = 37;
            // 
            // rb_CreditorDiscountDueDate
            // 
            this.rb_CreditorDiscountDueDate.AutoSize = true;
            this.rb_CreditorDiscountDueDate.Checked = true;
            this.rb_CreditorDiscountDueDate.Location = new System.Drawing.Point(3, 3);
            this.rb_CreditorDiscountDueDate.Name = "rb_CreditorDiscountDueDate";
            this.rb_CreditorDiscountDueDate.Size = new System.Drawing.Size(149, 17);
            this.rb_CreditorDiscountDueDate.TabIndex = 0;
            this.rb_CreditorDiscountDueDate.Text = "For due date and discount";
            this.rb_CreditorDiscountDueDate.TextID = 0;
            // 
            // rb_CreditorDueDateDiscount
            // 
            this.rb_CreditorDueDateDiscount.AutoSize = true;
            this.rb_CreditorDueDateDiscount.Location = new System.Drawing.Point(3, 24);
            this.rb_CreditorDueDateDiscount.Name = "rb_CreditorDueDateDiscount";
            this.rb_CreditorDueDateDiscount.Size = new System.Drawing.Size(184, 17);
            this.rb_CreditorDueDateDiscount.TabIndex = 1;
            this.rb_CreditorDueDateDiscount.Text = "Entitled for discount and due date";
            this.rb_CreditorDueDateDiscount.TextID = 0;
            // 
            // rb_CreditorDueDateInvoice
            // 
            this.rb_CreditorDueDateInvoice.AutoSize = true;
            this.rb_CreditorDueDateInvoice.Location = new System.Drawing.Point(3, 45);
            this.rb_CreditorDueDateInvoice.Name = "rb_CreditorDueDateInvoice";
            this.rb_CreditorDueDateInvoice.Size = new System.Drawing.Size(127, 17);
            this.rb_CreditorDueDateInvoice.TabIndex = 2;
            this.rb_CreditorDueDateInvoice.Text = "For Due Date Invoice";
            this.rb_CreditorDueDateInvoice.TextID = 0;
            // 
            // lbl_CreditorTolerance
            // 
            this.lbl_CreditorTolerance.AutoEllipsis = true;
            this.lbl_CreditorTolerance.AutoSize = true;
            this.lbl_CreditorTolerance.Location = new System.Drawing.Point(12, 171);
            this.lbl_CreditorTolerance.Name = "lbl_CreditorTolerance";
            this.lbl_CreditorTolerance.Size = new System.Drawing.Size(82, 13);
            this.lbl_CreditorTolerance.TabIndex = 35;
            this.lbl_CreditorTolerance.Text = "Tolerance Days";
            this.lbl_CreditorTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CreditorTolerance.TextID = 0;
            this.lbl_CreditorTolerance.TooltipText = "";
            // 
            // de_CreditorTolerance
            // 
            this.de_CreditorTolerance.AllowPaste = true;
            this.de_CreditorTolerance.Location = new System.Drawing.Point(203, 170);
            this.de_CreditorTolerance.MaxLength = 4000;
            this.de_CreditorTolerance.Name = "de_CreditorTolerance";
            this.de_CreditorTolerance.Size = new System.Drawing.Size(200, 20);
            this.de_CreditorTolerance.TabIndex = 36;
            this.de_CreditorTolerance.WithTooltip = true;
            // 
            // lineCreditorProposal
            // 
            this.lineCreditorProposal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineCreditorProposal.Caption = "Proposal payment run";
            this.lineCreditorProposal.ForeColor = System.Drawing.Color.Blue;
            this.lineCreditorProposal.LineColor = System.Drawing.Color.LightGray;
            this.lineCreditorProposal.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineCreditorProposal.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineCreditorProposal.LineWidth = 1;
            this.lineCreditorProposal.Location = new System.Drawing.Point(0, 147);
            this.lineCreditorProposal.Name = "lineCreditorProposal";
            this.lineCreditorProposal.Size = new System.Drawing.Size(500, 18);
            this.lineCreditorProposal.Text = "Proposal payment run";
            this.lineCreditorProposal.TextID = 0;
            // 
            // be_CreditorWriteOff
            // 
            this.be_CreditorWriteOff.ButtonText = "WriteOff Acc.";
            this.be_CreditorWriteOff.ButtonWidth = 200;
            this.be_CreditorWriteOff.Caption = "WriteOff Accounts";
            this.be_CreditorWriteOff.DefaultDrawingText = null;
            this.be_CreditorWriteOff.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_CreditorWriteOff.EditText = "";
            this.be_CreditorWriteOff.FixedButton = false;
            this.be_CreditorWriteOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CreditorWriteOff.HintMessage = "";
            this.be_CreditorWriteOff.IsEnableOwnerWindow = false;
            this.be_CreditorWriteOff.Location = new System.Drawing.Point(3, 82);
            this.be_CreditorWriteOff.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_CreditorWriteOff.Name = "be_CreditorWriteOff";
            this.be_CreditorWriteOff.ReadOnly = false;
            this.be_CreditorWriteOff.ShowUpDown = true;
            this.be_CreditorWriteOff.Size = new System.Drawing.Size(400, 23);
            this.be_CreditorWriteOff.SortedColumn = "code";
            this.be_CreditorWriteOff.TabIndex = 12;
            this.be_CreditorWriteOff.Value = null;
            // 
            // be_CreditorDiscount
            // 
            this.be_CreditorDiscount.ButtonText = "Discount Acc.";
            this.be_CreditorDiscount.ButtonWidth = 200;
            this.be_CreditorDiscount.Caption = "Discount Accouns";
            this.be_CreditorDiscount.DefaultDrawingText = null;
            this.be_CreditorDiscount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_CreditorDiscount.EditText = "";
            this.be_CreditorDiscount.FixedButton = false;
            this.be_CreditorDiscount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CreditorDiscount.HintMessage = "";
            this.be_CreditorDiscount.IsEnableOwnerWindow = false;
            this.be_CreditorDiscount.Location = new System.Drawing.Point(3, 56);
            this.be_CreditorDiscount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_CreditorDiscount.Name = "be_CreditorDiscount";
            this.be_CreditorDiscount.ReadOnly = false;
            this.be_CreditorDiscount.ShowUpDown = true;
            this.be_CreditorDiscount.Size = new System.Drawing.Size(400, 23);
            this.be_CreditorDiscount.SortedColumn = "code";
            this.be_CreditorDiscount.TabIndex = 11;
            this.be_CreditorDiscount.Value = null;
            // 
            // be_Credit
            // 
            this.be_Credit.ButtonText = "Transaction Method Acc.";
            this.be_Credit.ButtonWidth = 200;
            this.be_Credit.Caption = "Accounts";
            this.be_Credit.DefaultDrawingText = null;
            this.be_Credit.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_Credit.EditText = "";
            this.be_Credit.FixedButton = false;
            this.be_Credit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Credit.HintMessage = "";
            this.be_Credit.IsEnableOwnerWindow = false;
            this.be_Credit.Location = new System.Drawing.Point(3, 108);
            this.be_Credit.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_Credit.Name = "be_Credit";
            this.be_Credit.ReadOnly = false;
            this.be_Credit.ShowUpDown = true;
            this.be_Credit.Size = new System.Drawing.Size(400, 23);
            this.be_Credit.SortedColumn = "code";
            this.be_Credit.TabIndex = 13;
            this.be_Credit.Value = null;
            // 
            // e_invoices
            // 
            this.e_invoices.Controls.Add(this.line_e_invoices);
            this.e_invoices.Controls.Add(this.be_DiscountAccount);
            this.e_invoices.Controls.Add(this.be_RoundingAccount);
            this.e_invoices.Controls.Add(this.be_ChargeAccount);
            this.e_invoices.Controls.Add(this.be_ShippingAccount);
            this.e_invoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.e_invoices.Location = new System.Drawing.Point(0, 0);
            this.e_invoices.Name = "e_invoices";
            this.e_invoices.Size = new System.Drawing.Size(501, 494);
            this.e_invoices.TabIndex = 0;
            this.e_invoices.TabStop = false;
            this.e_invoices.Text = "e-invoices";
            // 
            // be_DiscountAccount
            // 
            this.be_DiscountAccount.ButtonText = "Discount Acc.";
            this.be_DiscountAccount.ButtonWidth = 200;
            this.be_DiscountAccount.Caption = "Discount Account";
            this.be_DiscountAccount.DefaultDrawingText = null;
            this.be_DiscountAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_DiscountAccount.EditText = "";
            this.be_DiscountAccount.FixedButton = false;
            this.be_DiscountAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_DiscountAccount.HintMessage = "";
            this.be_DiscountAccount.IsEnableOwnerWindow = false;
            this.be_DiscountAccount.Location = new System.Drawing.Point(3, 104);
            this.be_DiscountAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_DiscountAccount.Name = "be_DiscountAccount";
            this.be_DiscountAccount.ReadOnly = false;
            this.be_DiscountAccount.ShowUpDown = true;
            this.be_DiscountAccount.Size = new System.Drawing.Size(400, 23);
            this.be_DiscountAccount.SortedColumn = "code";
            this.be_DiscountAccount.TabIndex = 23;
            this.be_DiscountAccount.Value = null;
            // 
            // be_RoundingAccount
            // 
            this.be_RoundingAccount.ButtonText = "Rounding Difference Acc.";
            this.be_RoundingAccount.ButtonWidth = 200;
            this.be_RoundingAccount.Caption = "Rounding Difference Accounts";
            this.be_RoundingAccount.DefaultDrawingText = null;
            this.be_RoundingAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_RoundingAccount.EditText = "";
            this.be_RoundingAccount.FixedButton = false;
            this.be_RoundingAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_RoundingAccount.HintMessage = "";
            this.be_RoundingAccount.IsEnableOwnerWindow = false;
            this.be_RoundingAccount.Location = new System.Drawing.Point(3, 25);
            this.be_RoundingAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_RoundingAccount.Name = "be_RoundingAccount";
            this.be_RoundingAccount.ReadOnly = false;
            this.be_RoundingAccount.ShowUpDown = true;
            this.be_RoundingAccount.Size = new System.Drawing.Size(400, 23);
            this.be_RoundingAccount.SortedColumn = "code";
            this.be_RoundingAccount.TabIndex = 20;
            this.be_RoundingAccount.Value = null;
            // 
            // be_ChargeAccount
            // 
            this.be_ChargeAccount.ButtonText = "Charge Acc.";
            this.be_ChargeAccount.ButtonWidth = 200;
            this.be_ChargeAccount.Caption = "Charge Account";
            this.be_ChargeAccount.DefaultDrawingText = null;
            this.be_ChargeAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_ChargeAccount.EditText = "";
            this.be_ChargeAccount.FixedButton = false;
            this.be_ChargeAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_ChargeAccount.HintMessage = "";
            this.be_ChargeAccount.IsEnableOwnerWindow = false;
            this.be_ChargeAccount.Location = new System.Drawing.Point(3, 77);
            this.be_ChargeAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_ChargeAccount.Name = "be_ChargeAccount";
            this.be_ChargeAccount.ReadOnly = false;
            this.be_ChargeAccount.ShowUpDown = true;
            this.be_ChargeAccount.Size = new System.Drawing.Size(400, 23);
            this.be_ChargeAccount.SortedColumn = "code";
            this.be_ChargeAccount.TabIndex = 22;
            this.be_ChargeAccount.Value = null;
            // 
            // be_ShippingAccount
            // 
            this.be_ShippingAccount.ButtonText = "Shipping/Handling Acc.";
            this.be_ShippingAccount.ButtonWidth = 200;
            this.be_ShippingAccount.Caption = "Shipping/Handling Account";
            this.be_ShippingAccount.DefaultDrawingText = null;
            this.be_ShippingAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_ShippingAccount.EditText = "";
            this.be_ShippingAccount.FixedButton = false;
            this.be_ShippingAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_ShippingAccount.HintMessage = "";
            this.be_ShippingAccount.IsEnableOwnerWindow = false;
            this.be_ShippingAccount.Location = new System.Drawing.Point(3, 51);
            this.be_ShippingAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_ShippingAccount.Name = "be_ShippingAccount";
            this.be_ShippingAccount.ReadOnly = false;
            this.be_ShippingAccount.ShowUpDown = true;
            this.be_ShippingAccount.Size = new System.Drawing.Size(400, 23);
            this.be_ShippingAccount.SortedColumn = "code";
            this.be_ShippingAccount.TabIndex = 21;
            this.be_ShippingAccount.Value = null;
            // 
            // automaticTransaction
            // 
            this.automaticTransaction.Controls.Add(this.line_automaticTransaction);
            this.automaticTransaction.Controls.Add(this.be_DefferalAccount);
            this.automaticTransaction.Controls.Add(this.be_AccrualAccount);
            this.automaticTransaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticTransaction.Location = new System.Drawing.Point(0, 0);
            this.automaticTransaction.Name = "automaticTransaction";
            this.automaticTransaction.Size = new System.Drawing.Size(501, 494);
            this.automaticTransaction.TabIndex = 0;
            this.automaticTransaction.TabStop = false;
            this.automaticTransaction.Text = "automaticTransaction";
            // 
            // be_DefferalAccount
            // 
            this.be_DefferalAccount.ButtonText = "Accrual";
            this.be_DefferalAccount.ButtonWidth = 200;
            this.be_DefferalAccount.Caption = "Accounts";
            this.be_DefferalAccount.DefaultDrawingText = null;
            this.be_DefferalAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_DefferalAccount.EditText = "";
            this.be_DefferalAccount.FixedButton = false;
            this.be_DefferalAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_DefferalAccount.HintMessage = "";
            this.be_DefferalAccount.IsEnableOwnerWindow = false;
            this.be_DefferalAccount.Location = new System.Drawing.Point(0, 52);
            this.be_DefferalAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_DefferalAccount.Name = "be_DefferalAccount";
            this.be_DefferalAccount.ReadOnly = false;
            this.be_DefferalAccount.ShowUpDown = true;
            this.be_DefferalAccount.Size = new System.Drawing.Size(400, 23);
            this.be_DefferalAccount.SortedColumn = "code";
            this.be_DefferalAccount.TabIndex = 16;
            this.be_DefferalAccount.Value = null;
            // 
            // be_AccrualAccount
            // 
            this.be_AccrualAccount.ButtonText = "Defferal";
            this.be_AccrualAccount.ButtonWidth = 200;
            this.be_AccrualAccount.Caption = "Accounts";
            this.be_AccrualAccount.DefaultDrawingText = null;
            this.be_AccrualAccount.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_AccrualAccount.EditText = "";
            this.be_AccrualAccount.FixedButton = false;
            this.be_AccrualAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_AccrualAccount.HintMessage = "";
            this.be_AccrualAccount.IsEnableOwnerWindow = false;
            this.be_AccrualAccount.Location = new System.Drawing.Point(0, 26);
            this.be_AccrualAccount.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_AccrualAccount.Name = "be_AccrualAccount";
            this.be_AccrualAccount.ReadOnly = false;
            this.be_AccrualAccount.ShowUpDown = true;
            this.be_AccrualAccount.Size = new System.Drawing.Size(400, 23);
            this.be_AccrualAccount.SortedColumn = "code";
            this.be_AccrualAccount.TabIndex = 15;
            this.be_AccrualAccount.Value = null;
            // 
            // payment
            // 
            this.payment.Controls.Add(this.line_payment);
            this.payment.Controls.Add(this.be_Fee);
            this.payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.payment.Location = new System.Drawing.Point(0, 0);
            this.payment.Name = "payment";
            this.payment.Size = new System.Drawing.Size(501, 494);
            this.payment.TabIndex = 0;
            this.payment.TabStop = false;
            this.payment.Text = "payment";
            // 
            // be_Fee
            // 
            this.be_Fee.ButtonText = "Fee Acc.";
            this.be_Fee.ButtonWidth = 200;
            this.be_Fee.Caption = "Discount Accounts";
            this.be_Fee.DefaultDrawingText = null;
            this.be_Fee.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_Fee.EditText = "";
            this.be_Fee.FixedButton = false;
            this.be_Fee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Fee.HintMessage = "";
            this.be_Fee.IsEnableOwnerWindow = false;
            this.be_Fee.Location = new System.Drawing.Point(3, 23);
            this.be_Fee.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_Fee.Name = "be_Fee";
            this.be_Fee.ReadOnly = false;
            this.be_Fee.ShowUpDown = true;
            this.be_Fee.Size = new System.Drawing.Size(400, 23);
            this.be_Fee.SortedColumn = "code";
            this.be_Fee.TabIndex = 18;
            this.be_Fee.Value = null;
            // 
            // automaticTexts
            // 
            this.automaticTexts.Controls.Add(this.btn_CopyToOtherClientsAutoText);
            this.automaticTexts.Controls.Add(this.tb_PreviewAutoText);
            this.automaticTexts.Controls.Add(this.lbl_PreviewAutoText);
            this.automaticTexts.Controls.Add(this.grid_AutoText);
            this.automaticTexts.Controls.Add(this.line_automaticTexts);
            this.automaticTexts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticTexts.Location = new System.Drawing.Point(0, 0);
            this.automaticTexts.Name = "automaticTexts";
            this.automaticTexts.Size = new System.Drawing.Size(501, 494);
            this.automaticTexts.TabIndex = 0;
            this.automaticTexts.TabStop = false;
            this.automaticTexts.Text = "automaticTexts";
            // 
            // btn_CopyToOtherClientsAutoText
            // 
            this.btn_CopyToOtherClientsAutoText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_CopyToOtherClientsAutoText.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CopyToOtherClientsAutoText.Location = new System.Drawing.Point(2, 471);
            this.btn_CopyToOtherClientsAutoText.Name = "btn_CopyToOtherClientsAutoText";
            this.btn_CopyToOtherClientsAutoText.Size = new System.Drawing.Size(165, 23);
            this.btn_CopyToOtherClientsAutoText.TabIndex = 6;
            this.btn_CopyToOtherClientsAutoText.Text = "Copy to other client(s)";
            this.btn_CopyToOtherClientsAutoText.TextID = 0;
            this.btn_CopyToOtherClientsAutoText.TooltipText = "";
            this.btn_CopyToOtherClientsAutoText.UseVisualStyleBackColor = true;
            // 
            // tb_PreviewAutoText
            // 
            this.tb_PreviewAutoText.AllowPaste = true;
            this.tb_PreviewAutoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PreviewAutoText.Location = new System.Drawing.Point(3, 449);
            this.tb_PreviewAutoText.MaxLength = 4000;
            this.tb_PreviewAutoText.Name = "tb_PreviewAutoText";
            this.tb_PreviewAutoText.ReadOnly = true;
            this.tb_PreviewAutoText.Size = new System.Drawing.Size(496, 20);
            this.tb_PreviewAutoText.TabIndex = 5;
            this.tb_PreviewAutoText.TabStop = false;
            this.tb_PreviewAutoText.WithTooltip = true;
            // 
            // lbl_PreviewAutoText
            // 
            this.lbl_PreviewAutoText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_PreviewAutoText.AutoEllipsis = true;
            this.lbl_PreviewAutoText.AutoSize = true;
            this.lbl_PreviewAutoText.Location = new System.Drawing.Point(3, 433);
            this.lbl_PreviewAutoText.Name = "lbl_PreviewAutoText";
            this.lbl_PreviewAutoText.Size = new System.Drawing.Size(45, 13);
            this.lbl_PreviewAutoText.TabIndex = 4;
            this.lbl_PreviewAutoText.Text = "Preview";
            this.lbl_PreviewAutoText.TextID = 0;
            this.lbl_PreviewAutoText.TooltipText = "";
            // 
            // grid_AutoText
            // 
            this.grid_AutoText.ActivateFirstCellOnEnter = true;
            this.grid_AutoText.AllowDelete = true;
            this.grid_AutoText.AllowDrop = true;
            this.grid_AutoText.AllowFiltering = false;
            this.grid_AutoText.AllowMultiSelect = false;
            this.grid_AutoText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid_AutoText.BackColor = System.Drawing.Color.White;
            this.grid_AutoText.BorderColor = System.Drawing.Color.Black;
            this.grid_AutoText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_AutoText.CanAddNewRow = true;
            this.grid_AutoText.CanSearch = false;
            this.grid_AutoText.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_AutoText.ConfigActive = true;
            this.grid_AutoText.ConfirmDelete = true;
            this.grid_AutoText.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_AutoText.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_AutoText.DoNotShowCaptionCreateNewRow = false;
            this.grid_AutoText.FirstVisibleRowNumber = 0;
            this.grid_AutoText.LineColor = System.Drawing.Color.LightGray;
            this.grid_AutoText.Location = new System.Drawing.Point(3, 27);
            this.grid_AutoText.Name = "grid_AutoText";
            this.grid_AutoText.ReadOnly = false;
            this.grid_AutoText.RowsCount = 0;
            this.grid_AutoText.RowsCountToSendRequest = 5;
            this.grid_AutoText.ShowExportExcel = true;
            this.grid_AutoText.Size = new System.Drawing.Size(496, 400);
            this.grid_AutoText.Sortable = true;
            this.grid_AutoText.TabIndex = 3;
            this.grid_AutoText.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_AutoText.VirtualSorting = false;
            // 
            // defaultTexts
            // 
            this.defaultTexts.Controls.Add(this.line_defaultTexts);
            this.defaultTexts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaultTexts.Location = new System.Drawing.Point(0, 0);
            this.defaultTexts.Name = "defaultTexts";
            this.defaultTexts.Size = new System.Drawing.Size(501, 494);
            this.defaultTexts.TabIndex = 0;
            this.defaultTexts.TabStop = false;
            this.defaultTexts.Text = "defaultTexts";
            // 
            // line_defaultTexts
            // 
            this.line_defaultTexts.Caption = "Default texts";
            this.line_defaultTexts.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_defaultTexts.ForeColor = System.Drawing.Color.Blue;
            this.line_defaultTexts.LineColor = System.Drawing.Color.LightGray;
            this.line_defaultTexts.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_defaultTexts.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_defaultTexts.LineWidth = 1;
            this.line_defaultTexts.Location = new System.Drawing.Point(0, 0);
            this.line_defaultTexts.Name = "line_defaultTexts";
            this.line_defaultTexts.Size = new System.Drawing.Size(501, 18);
            this.line_defaultTexts.Text = "Default texts";
            this.line_defaultTexts.TextID = 0;
            // 
            // reminderText
            // 
            this.reminderText.Controls.Add(this.line_reminderText);
            this.reminderText.Controls.Add(this.btn_ReminderTexts);
            this.reminderText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reminderText.Location = new System.Drawing.Point(0, 0);
            this.reminderText.Name = "reminderText";
            this.reminderText.Size = new System.Drawing.Size(501, 494);
            this.reminderText.TabIndex = 0;
            this.reminderText.TabStop = false;
            this.reminderText.Text = "reminderText";
            // 
            // line_reminderText
            // 
            this.line_reminderText.Caption = "Reminder texts";
            this.line_reminderText.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_reminderText.ForeColor = System.Drawing.Color.Blue;
            this.line_reminderText.LineColor = System.Drawing.Color.LightGray;
            this.line_reminderText.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_reminderText.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_reminderText.LineWidth = 1;
            this.line_reminderText.Location = new System.Drawing.Point(0, 0);
            this.line_reminderText.Name = "line_reminderText";
            this.line_reminderText.Size = new System.Drawing.Size(501, 18);
            this.line_reminderText.Text = "Reminder texts";
            this.line_reminderText.TextID = 0;
            // 
            // reconciliationSettings
            // 
            this.reconciliationSettings.Controls.Add(this.chb_ReconciliationCheckingForBookingDate);
            this.reconciliationSettings.Controls.Add(this.chb_ReconciliationWithoutSubledgers);
            this.reconciliationSettings.Controls.Add(this.line_reconciliationSettings);
            this.reconciliationSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reconciliationSettings.Location = new System.Drawing.Point(0, 0);
            this.reconciliationSettings.Name = "reconciliationSettings";
            this.reconciliationSettings.Size = new System.Drawing.Size(501, 494);
            this.reconciliationSettings.TabIndex = 0;
            this.reconciliationSettings.TabStop = false;
            this.reconciliationSettings.Text = "reconciliationSettings";
            // 
            // chb_ReconciliationCheckingForBookingDate
            // 
            this.chb_ReconciliationCheckingForBookingDate.AutoSize = true;
            this.chb_ReconciliationCheckingForBookingDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ReconciliationCheckingForBookingDate.Location = new System.Drawing.Point(3, 57);
            this.chb_ReconciliationCheckingForBookingDate.Name = "chb_ReconciliationCheckingForBookingDate";
            this.chb_ReconciliationCheckingForBookingDate.Size = new System.Drawing.Size(226, 18);
            this.chb_ReconciliationCheckingForBookingDate.TabIndex = 34;
            this.chb_ReconciliationCheckingForBookingDate.TabStop = false;
            this.chb_ReconciliationCheckingForBookingDate.Text = "Reconciliation checking for booking date";
            this.chb_ReconciliationCheckingForBookingDate.TextID = 0;
            // 
            // chb_ReconciliationWithoutSubledgers
            // 
            this.chb_ReconciliationWithoutSubledgers.AutoSize = true;
            this.chb_ReconciliationWithoutSubledgers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ReconciliationWithoutSubledgers.Location = new System.Drawing.Point(3, 28);
            this.chb_ReconciliationWithoutSubledgers.Name = "chb_ReconciliationWithoutSubledgers";
            this.chb_ReconciliationWithoutSubledgers.Size = new System.Drawing.Size(193, 18);
            this.chb_ReconciliationWithoutSubledgers.TabIndex = 32;
            this.chb_ReconciliationWithoutSubledgers.TabStop = false;
            this.chb_ReconciliationWithoutSubledgers.Text = "Reconciliation without sub ledgers";
            this.chb_ReconciliationWithoutSubledgers.TextID = 0;
            // 
            // line_reconciliationSettings
            // 
            this.line_reconciliationSettings.Caption = "Reconciliation Settings";
            this.line_reconciliationSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_reconciliationSettings.ForeColor = System.Drawing.Color.Blue;
            this.line_reconciliationSettings.LineColor = System.Drawing.Color.LightGray;
            this.line_reconciliationSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_reconciliationSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_reconciliationSettings.LineWidth = 1;
            this.line_reconciliationSettings.Location = new System.Drawing.Point(0, 0);
            this.line_reconciliationSettings.Name = "line_reconciliationSettings";
            this.line_reconciliationSettings.Size = new System.Drawing.Size(501, 18);
            this.line_reconciliationSettings.Text = "Reconciliation Settings";
            this.line_reconciliationSettings.TextID = 0;
            // 
            // invoice
            // 
            this.invoice.Controls.Add(this.grid_defaultText_Invoice);
            this.invoice.Controls.Add(this.tableLayoutPanel2);
            this.invoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.invoice.Location = new System.Drawing.Point(0, 0);
            this.invoice.Name = "invoice";
            this.invoice.Size = new System.Drawing.Size(501, 494);
            this.invoice.TabIndex = 0;
            this.invoice.TabStop = false;
            this.invoice.Text = "invoice";
            // 
            // grid_defaultText_Invoice
            // 
            this.grid_defaultText_Invoice.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_Invoice.AllowDelete = false;
            this.grid_defaultText_Invoice.AllowDrop = true;
            this.grid_defaultText_Invoice.AllowFiltering = false;
            this.grid_defaultText_Invoice.AllowMultiSelect = true;
            this.grid_defaultText_Invoice.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_Invoice.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_Invoice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_Invoice.CanAddNewRow = false;
            this.grid_defaultText_Invoice.CanSearch = false;
            this.grid_defaultText_Invoice.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_Invoice.ConfigActive = true;
            this.grid_defaultText_Invoice.ConfirmDelete = true;
            this.grid_defaultText_Invoice.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_Invoice.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_Invoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_Invoice.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_Invoice.FirstVisibleRowNumber = 0;
            this.grid_defaultText_Invoice.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_Invoice.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_Invoice.Name = "grid_defaultText_Invoice";
            this.grid_defaultText_Invoice.ReadOnly = true;
            this.grid_defaultText_Invoice.RowsCount = 0;
            this.grid_defaultText_Invoice.RowsCountToSendRequest = 5;
            this.grid_defaultText_Invoice.ShowExportExcel = true;
            this.grid_defaultText_Invoice.Size = new System.Drawing.Size(501, 394);
            this.grid_defaultText_Invoice.Sortable = true;
            this.grid_defaultText_Invoice.TabIndex = 16;
            this.grid_defaultText_Invoice.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_Invoice.VirtualSorting = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lbl_Invoice_1_Text, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tb_Invoice_1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tb_Invoice_2, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lbl_Invoice_2, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 394);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(501, 100);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // lbl_Invoice_1_Text
            // 
            this.lbl_Invoice_1_Text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Invoice_1_Text.AutoEllipsis = true;
            this.lbl_Invoice_1_Text.AutoSize = true;
            this.lbl_Invoice_1_Text.Location = new System.Drawing.Point(3, 12);
            this.lbl_Invoice_1_Text.Name = "lbl_Invoice_1_Text";
            this.lbl_Invoice_1_Text.Size = new System.Drawing.Size(495, 13);
            this.lbl_Invoice_1_Text.TabIndex = 14;
            this.lbl_Invoice_1_Text.Text = "Invoice Text";
            this.lbl_Invoice_1_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Invoice_1_Text.TextID = 0;
            this.lbl_Invoice_1_Text.TooltipText = "";
            // 
            // tb_Invoice_1
            // 
            this.tb_Invoice_1.AllowPaste = true;
            this.tb_Invoice_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Invoice_1.Location = new System.Drawing.Point(3, 28);
            this.tb_Invoice_1.MaxLength = 4000;
            this.tb_Invoice_1.Name = "tb_Invoice_1";
            this.tb_Invoice_1.Size = new System.Drawing.Size(495, 20);
            this.tb_Invoice_1.TabIndex = 10;
            this.tb_Invoice_1.WithTooltip = true;
            this.tb_Invoice_1.WordWrap = false;
            // 
            // tb_Invoice_2
            // 
            this.tb_Invoice_2.AllowPaste = true;
            this.tb_Invoice_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Invoice_2.Location = new System.Drawing.Point(3, 78);
            this.tb_Invoice_2.MaxLength = 4000;
            this.tb_Invoice_2.Name = "tb_Invoice_2";
            this.tb_Invoice_2.Size = new System.Drawing.Size(495, 20);
            this.tb_Invoice_2.TabIndex = 15;
            this.tb_Invoice_2.WithTooltip = true;
            this.tb_Invoice_2.WordWrap = false;
            // 
            // lbl_Invoice_2
            // 
            this.lbl_Invoice_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Invoice_2.AutoEllipsis = true;
            this.lbl_Invoice_2.AutoSize = true;
            this.lbl_Invoice_2.Location = new System.Drawing.Point(3, 62);
            this.lbl_Invoice_2.Name = "lbl_Invoice_2";
            this.lbl_Invoice_2.Size = new System.Drawing.Size(495, 13);
            this.lbl_Invoice_2.TabIndex = 16;
            this.lbl_Invoice_2.Text = "Invoice Text";
            this.lbl_Invoice_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Invoice_2.TextID = 0;
            this.lbl_Invoice_2.TooltipText = "";
            // 
            // prepayment
            // 
            this.prepayment.Controls.Add(this.grid_DefaultText_PrePayment);
            this.prepayment.Controls.Add(this.tableLayoutPanel3);
            this.prepayment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prepayment.Location = new System.Drawing.Point(0, 0);
            this.prepayment.Name = "prepayment";
            this.prepayment.Size = new System.Drawing.Size(501, 494);
            this.prepayment.TabIndex = 0;
            this.prepayment.TabStop = false;
            this.prepayment.Text = "prepayment";
            // 
            // grid_DefaultText_PrePayment
            // 
            this.grid_DefaultText_PrePayment.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_PrePayment.AllowDelete = false;
            this.grid_DefaultText_PrePayment.AllowDrop = true;
            this.grid_DefaultText_PrePayment.AllowFiltering = false;
            this.grid_DefaultText_PrePayment.AllowMultiSelect = true;
            this.grid_DefaultText_PrePayment.BackColor = System.Drawing.Color.White;
            this.grid_DefaultText_PrePayment.BorderColor = System.Drawing.Color.Black;
            this.grid_DefaultText_PrePayment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_DefaultText_PrePayment.CanAddNewRow = false;
            this.grid_DefaultText_PrePayment.CanSearch = false;
            this.grid_DefaultText_PrePayment.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_PrePayment.ConfigActive = true;
            this.grid_DefaultText_PrePayment.ConfirmDelete = true;
            this.grid_DefaultText_PrePayment.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_DefaultText_PrePayment.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_DefaultText_PrePayment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_DefaultText_PrePayment.DoNotShowCaptionCreateNewRow = false;
            this.grid_DefaultText_PrePayment.FirstVisibleRowNumber = 0;
            this.grid_DefaultText_PrePayment.LineColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_PrePayment.Location = new System.Drawing.Point(0, 0);
            this.grid_DefaultText_PrePayment.Name = "grid_DefaultText_PrePayment";
            this.grid_DefaultText_PrePayment.ReadOnly = true;
            this.grid_DefaultText_PrePayment.RowsCount = 0;
            this.grid_DefaultText_PrePayment.RowsCountToSendRequest = 5;
            this.grid_DefaultText_PrePayment.ShowExportExcel = true;
            this.grid_DefaultText_PrePayment.Size = new System.Drawing.Size(501, 394);
            this.grid_DefaultText_PrePayment.Sortable = true;
            this.grid_DefaultText_PrePayment.TabIndex = 24;
            this.grid_DefaultText_PrePayment.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_PrePayment.VirtualSorting = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.lbl_PrePayment_1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tb_PrePayment1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tb_PrePayment2, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lbl_PrePayment_2, 0, 2);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 394);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(501, 100);
            this.tableLayoutPanel3.TabIndex = 23;
            // 
            // lbl_PrePayment_1
            // 
            this.lbl_PrePayment_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PrePayment_1.AutoEllipsis = true;
            this.lbl_PrePayment_1.AutoSize = true;
            this.lbl_PrePayment_1.Location = new System.Drawing.Point(3, 12);
            this.lbl_PrePayment_1.Name = "lbl_PrePayment_1";
            this.lbl_PrePayment_1.Size = new System.Drawing.Size(495, 13);
            this.lbl_PrePayment_1.TabIndex = 19;
            this.lbl_PrePayment_1.Text = "Prepayment Text";
            this.lbl_PrePayment_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrePayment_1.TextID = 0;
            this.lbl_PrePayment_1.TooltipText = "";
            // 
            // tb_PrePayment1
            // 
            this.tb_PrePayment1.AllowPaste = true;
            this.tb_PrePayment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PrePayment1.Location = new System.Drawing.Point(3, 28);
            this.tb_PrePayment1.MaxLength = 4000;
            this.tb_PrePayment1.Name = "tb_PrePayment1";
            this.tb_PrePayment1.Size = new System.Drawing.Size(495, 20);
            this.tb_PrePayment1.TabIndex = 18;
            this.tb_PrePayment1.WithTooltip = true;
            this.tb_PrePayment1.WordWrap = false;
            // 
            // tb_PrePayment2
            // 
            this.tb_PrePayment2.AllowPaste = true;
            this.tb_PrePayment2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PrePayment2.Location = new System.Drawing.Point(3, 78);
            this.tb_PrePayment2.MaxLength = 4000;
            this.tb_PrePayment2.Name = "tb_PrePayment2";
            this.tb_PrePayment2.Size = new System.Drawing.Size(495, 20);
            this.tb_PrePayment2.TabIndex = 20;
            this.tb_PrePayment2.WithTooltip = true;
            this.tb_PrePayment2.WordWrap = false;
            // 
            // lbl_PrePayment_2
            // 
            this.lbl_PrePayment_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PrePayment_2.AutoEllipsis = true;
            this.lbl_PrePayment_2.AutoSize = true;
            this.lbl_PrePayment_2.Location = new System.Drawing.Point(3, 62);
            this.lbl_PrePayment_2.Name = "lbl_PrePayment_2";
            this.lbl_PrePayment_2.Size = new System.Drawing.Size(495, 13);
            this.lbl_PrePayment_2.TabIndex = 21;
            this.lbl_PrePayment_2.Text = "Prepayment Text";
            this.lbl_PrePayment_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrePayment_2.TextID = 0;
            this.lbl_PrePayment_2.TooltipText = "";
            // 
            // manual_payment
            // 
            this.manual_payment.Controls.Add(this.grid_defaultText_Manual);
            this.manual_payment.Controls.Add(this.tlp_ManualPayment);
            this.manual_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manual_payment.Location = new System.Drawing.Point(0, 0);
            this.manual_payment.Name = "manual_payment";
            this.manual_payment.Size = new System.Drawing.Size(501, 494);
            this.manual_payment.TabIndex = 0;
            this.manual_payment.TabStop = false;
            this.manual_payment.Text = "manual_payment";
            // 
            // grid_defaultText_Manual
            // 
            this.grid_defaultText_Manual.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_Manual.AllowDelete = false;
            this.grid_defaultText_Manual.AllowDrop = true;
            this.grid_defaultText_Manual.AllowFiltering = false;
            this.grid_defaultText_Manual.AllowMultiSelect = true;
            this.grid_defaultText_Manual.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_Manual.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_Manual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_Manual.CanAddNewRow = false;
            this.grid_defaultText_Manual.CanSearch = false;
            this.grid_defaultText_Manual.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_Manual.ConfigActive = true;
            this.grid_defaultText_Manual.ConfirmDelete = true;
            this.grid_defaultText_Manual.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_Manual.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_Manual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_Manual.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_Manual.FirstVisibleRowNumber = 0;
            this.grid_defaultText_Manual.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_Manual.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_Manual.Name = "grid_defaultText_Manual";
            this.grid_defaultText_Manual.ReadOnly = true;
            this.grid_defaultText_Manual.RowsCount = 0;
            this.grid_defaultText_Manual.RowsCountToSendRequest = 5;
            this.grid_defaultText_Manual.ShowExportExcel = true;
            this.grid_defaultText_Manual.Size = new System.Drawing.Size(501, 349);
            this.grid_defaultText_Manual.Sortable = true;
            this.grid_defaultText_Manual.TabIndex = 26;
            this.grid_defaultText_Manual.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_Manual.VirtualSorting = false;
            // 
            // tlp_ManualPayment
            // 
            this.tlp_ManualPayment.ColumnCount = 2;
            this.tlp_ManualPayment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlp_ManualPayment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_Difference, 1, 5);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_Difference, 0, 5);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_Posting, 0, 0);
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_Posting, 1, 0);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_Other, 0, 1);
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_Other, 1, 1);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_Discount, 0, 2);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_WriteOff, 0, 3);
            this.tlp_ManualPayment.Controls.Add(this.lbl_Manual_Fee, 0, 4);
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_Discount, 1, 2);
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_WriteOff, 1, 3);
            this.tlp_ManualPayment.Controls.Add(this.tb_Manual_Fee, 1, 4);
            this.tlp_ManualPayment.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_ManualPayment.Location = new System.Drawing.Point(0, 349);
            this.tlp_ManualPayment.Name = "tlp_ManualPayment";
            this.tlp_ManualPayment.RowCount = 6;
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.Size = new System.Drawing.Size(501, 145);
            this.tlp_ManualPayment.TabIndex = 25;
            // 
            // tb_Manual_Difference
            // 
            this.tb_Manual_Difference.AllowPaste = true;
            this.tb_Manual_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_Manual_Difference.MaxLength = 4000;
            this.tb_Manual_Difference.Name = "tb_Manual_Difference";
            this.tb_Manual_Difference.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_Difference.TabIndex = 30;
            this.tb_Manual_Difference.WithTooltip = true;
            this.tb_Manual_Difference.WordWrap = false;
            // 
            // lbl_Manual_Difference
            // 
            this.lbl_Manual_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_Difference.AutoEllipsis = true;
            this.lbl_Manual_Difference.Location = new System.Drawing.Point(3, 122);
            this.lbl_Manual_Difference.Name = "lbl_Manual_Difference";
            this.lbl_Manual_Difference.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_Difference.TabIndex = 26;
            this.lbl_Manual_Difference.Text = "Difference posting text";
            this.lbl_Manual_Difference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_Difference.TextID = 0;
            this.lbl_Manual_Difference.TooltipText = "";
            // 
            // lbl_Manual_Posting
            // 
            this.lbl_Manual_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_Posting.AutoEllipsis = true;
            this.lbl_Manual_Posting.Location = new System.Drawing.Point(3, 1);
            this.lbl_Manual_Posting.Name = "lbl_Manual_Posting";
            this.lbl_Manual_Posting.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_Posting.TabIndex = 15;
            this.lbl_Manual_Posting.Text = "Posting text";
            this.lbl_Manual_Posting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_Posting.TextID = 0;
            this.lbl_Manual_Posting.TooltipText = "";
            // 
            // tb_Manual_Posting
            // 
            this.tb_Manual_Posting.AllowPaste = true;
            this.tb_Manual_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Posting.Location = new System.Drawing.Point(203, 3);
            this.tb_Manual_Posting.MaxLength = 4000;
            this.tb_Manual_Posting.Name = "tb_Manual_Posting";
            this.tb_Manual_Posting.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_Posting.TabIndex = 16;
            this.tb_Manual_Posting.WithTooltip = true;
            this.tb_Manual_Posting.WordWrap = false;
            // 
            // lbl_Manual_Other
            // 
            this.lbl_Manual_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_Other.AutoEllipsis = true;
            this.lbl_Manual_Other.Location = new System.Drawing.Point(3, 25);
            this.lbl_Manual_Other.Name = "lbl_Manual_Other";
            this.lbl_Manual_Other.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_Other.TabIndex = 21;
            this.lbl_Manual_Other.Text = "Other posting text";
            this.lbl_Manual_Other.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_Other.TextID = 0;
            this.lbl_Manual_Other.TooltipText = "";
            // 
            // tb_Manual_Other
            // 
            this.tb_Manual_Other.AllowPaste = true;
            this.tb_Manual_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Other.Location = new System.Drawing.Point(203, 27);
            this.tb_Manual_Other.MaxLength = 4000;
            this.tb_Manual_Other.Name = "tb_Manual_Other";
            this.tb_Manual_Other.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_Other.TabIndex = 22;
            this.tb_Manual_Other.WithTooltip = true;
            // 
            // lbl_Manual_Discount
            // 
            this.lbl_Manual_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_Discount.AutoEllipsis = true;
            this.lbl_Manual_Discount.Location = new System.Drawing.Point(3, 49);
            this.lbl_Manual_Discount.Name = "lbl_Manual_Discount";
            this.lbl_Manual_Discount.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_Discount.TabIndex = 23;
            this.lbl_Manual_Discount.Text = "Discount posting text";
            this.lbl_Manual_Discount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_Discount.TextID = 0;
            this.lbl_Manual_Discount.TooltipText = "";
            // 
            // lbl_Manual_WriteOff
            // 
            this.lbl_Manual_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_WriteOff.AutoEllipsis = true;
            this.lbl_Manual_WriteOff.Location = new System.Drawing.Point(3, 73);
            this.lbl_Manual_WriteOff.Name = "lbl_Manual_WriteOff";
            this.lbl_Manual_WriteOff.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_WriteOff.TabIndex = 24;
            this.lbl_Manual_WriteOff.Text = "WriteOff posting text";
            this.lbl_Manual_WriteOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_WriteOff.TextID = 0;
            this.lbl_Manual_WriteOff.TooltipText = "";
            // 
            // lbl_Manual_Fee
            // 
            this.lbl_Manual_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Manual_Fee.AutoEllipsis = true;
            this.lbl_Manual_Fee.Location = new System.Drawing.Point(3, 97);
            this.lbl_Manual_Fee.Name = "lbl_Manual_Fee";
            this.lbl_Manual_Fee.Size = new System.Drawing.Size(194, 23);
            this.lbl_Manual_Fee.TabIndex = 25;
            this.lbl_Manual_Fee.Text = "Fee posting text";
            this.lbl_Manual_Fee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Manual_Fee.TextID = 0;
            this.lbl_Manual_Fee.TooltipText = "";
            // 
            // tb_Manual_Discount
            // 
            this.tb_Manual_Discount.AllowPaste = true;
            this.tb_Manual_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Discount.Location = new System.Drawing.Point(203, 51);
            this.tb_Manual_Discount.MaxLength = 4000;
            this.tb_Manual_Discount.Name = "tb_Manual_Discount";
            this.tb_Manual_Discount.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_Discount.TabIndex = 27;
            this.tb_Manual_Discount.WithTooltip = true;
            this.tb_Manual_Discount.WordWrap = false;
            // 
            // tb_Manual_WriteOff
            // 
            this.tb_Manual_WriteOff.AllowPaste = true;
            this.tb_Manual_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_Manual_WriteOff.MaxLength = 4000;
            this.tb_Manual_WriteOff.Name = "tb_Manual_WriteOff";
            this.tb_Manual_WriteOff.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_WriteOff.TabIndex = 28;
            this.tb_Manual_WriteOff.WithTooltip = true;
            this.tb_Manual_WriteOff.WordWrap = false;
            // 
            // tb_Manual_Fee
            // 
            this.tb_Manual_Fee.AllowPaste = true;
            this.tb_Manual_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_Manual_Fee.MaxLength = 4000;
            this.tb_Manual_Fee.Name = "tb_Manual_Fee";
            this.tb_Manual_Fee.Size = new System.Drawing.Size(295, 20);
            this.tb_Manual_Fee.TabIndex = 29;
            this.tb_Manual_Fee.WithTooltip = true;
            this.tb_Manual_Fee.WordWrap = false;
            // 
            // payment_run
            // 
            this.payment_run.Controls.Add(this.grid_defaultText_PaymentRun);
            this.payment_run.Controls.Add(this.tlp_Run);
            this.payment_run.Dock = System.Windows.Forms.DockStyle.Fill;
            this.payment_run.Location = new System.Drawing.Point(0, 0);
            this.payment_run.Name = "payment_run";
            this.payment_run.Size = new System.Drawing.Size(501, 494);
            this.payment_run.TabIndex = 0;
            this.payment_run.TabStop = false;
            this.payment_run.Text = "payment_run";
            // 
            // grid_defaultText_PaymentRun
            // 
            this.grid_defaultText_PaymentRun.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_PaymentRun.AllowDelete = false;
            this.grid_defaultText_PaymentRun.AllowDrop = true;
            this.grid_defaultText_PaymentRun.AllowFiltering = false;
            this.grid_defaultText_PaymentRun.AllowMultiSelect = true;
            this.grid_defaultText_PaymentRun.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_PaymentRun.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_PaymentRun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_PaymentRun.CanAddNewRow = false;
            this.grid_defaultText_PaymentRun.CanSearch = false;
            this.grid_defaultText_PaymentRun.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_PaymentRun.ConfigActive = true;
            this.grid_defaultText_PaymentRun.ConfirmDelete = true;
            this.grid_defaultText_PaymentRun.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_PaymentRun.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_PaymentRun.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_PaymentRun.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_PaymentRun.FirstVisibleRowNumber = 0;
            this.grid_defaultText_PaymentRun.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_PaymentRun.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_PaymentRun.Name = "grid_defaultText_PaymentRun";
            this.grid_defaultText_PaymentRun.ReadOnly = true;
            this.grid_defaultText_PaymentRun.RowsCount = 0;
            this.grid_defaultText_PaymentRun.RowsCountToSendRequest = 5;
            this.grid_defaultText_PaymentRun.ShowExportExcel = true;
            this.grid_defaultText_PaymentRun.Size = new System.Drawing.Size(501, 349);
            this.grid_defaultText_PaymentRun.Sortable = true;
            this.grid_defaultText_PaymentRun.TabIndex = 31;
            this.grid_defaultText_PaymentRun.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_PaymentRun.VirtualSorting = false;
            // 
            // tlp_Run
            // 
            this.tlp_Run.ColumnCount = 2;
            this.tlp_Run.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlp_Run.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_Run.Controls.Add(this.tb_Run_Difference, 1, 5);
            this.tlp_Run.Controls.Add(this.lbl_Run_Difference, 0, 5);
            this.tlp_Run.Controls.Add(this.lbl_Run_Posting, 0, 0);
            this.tlp_Run.Controls.Add(this.tb_Run_Posting, 1, 0);
            this.tlp_Run.Controls.Add(this.lbl_Run_Other, 0, 1);
            this.tlp_Run.Controls.Add(this.tb_Run_Other, 1, 1);
            this.tlp_Run.Controls.Add(this.lbl_Run_Discount, 0, 2);
            this.tlp_Run.Controls.Add(this.lbl_Run_WriteOff, 0, 3);
            this.tlp_Run.Controls.Add(this.lbl_Run_Fee, 0, 4);
            this.tlp_Run.Controls.Add(this.tb_Run_Discount, 1, 2);
            this.tlp_Run.Controls.Add(this.tb_Run_WriteOff, 1, 3);
            this.tlp_Run.Controls.Add(this.tb_Run_Fee, 1, 4);
            this.tlp_Run.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_Run.Location = new System.Drawing.Point(0, 349);
            this.tlp_Run.Name = "tlp_Run";
            this.tlp_Run.RowCount = 6;
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.Size = new System.Drawing.Size(501, 145);
            this.tlp_Run.TabIndex = 30;
            // 
            // tb_Run_Difference
            // 
            this.tb_Run_Difference.AllowPaste = true;
            this.tb_Run_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_Run_Difference.MaxLength = 4000;
            this.tb_Run_Difference.Name = "tb_Run_Difference";
            this.tb_Run_Difference.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_Difference.TabIndex = 30;
            this.tb_Run_Difference.WithTooltip = true;
            this.tb_Run_Difference.WordWrap = false;
            // 
            // lbl_Run_Difference
            // 
            this.lbl_Run_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_Difference.AutoEllipsis = true;
            this.lbl_Run_Difference.Location = new System.Drawing.Point(3, 122);
            this.lbl_Run_Difference.Name = "lbl_Run_Difference";
            this.lbl_Run_Difference.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_Difference.TabIndex = 26;
            this.lbl_Run_Difference.Text = "Difference posting text";
            this.lbl_Run_Difference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_Difference.TextID = 0;
            this.lbl_Run_Difference.TooltipText = "";
            // 
            // lbl_Run_Posting
            // 
            this.lbl_Run_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_Posting.AutoEllipsis = true;
            this.lbl_Run_Posting.Location = new System.Drawing.Point(3, 1);
            this.lbl_Run_Posting.Name = "lbl_Run_Posting";
            this.lbl_Run_Posting.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_Posting.TabIndex = 15;
            this.lbl_Run_Posting.Text = "Posting text";
            this.lbl_Run_Posting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_Posting.TextID = 0;
            this.lbl_Run_Posting.TooltipText = "";
            // 
            // tb_Run_Posting
            // 
            this.tb_Run_Posting.AllowPaste = true;
            this.tb_Run_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Posting.Location = new System.Drawing.Point(203, 3);
            this.tb_Run_Posting.MaxLength = 4000;
            this.tb_Run_Posting.Name = "tb_Run_Posting";
            this.tb_Run_Posting.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_Posting.TabIndex = 16;
            this.tb_Run_Posting.WithTooltip = true;
            this.tb_Run_Posting.WordWrap = false;
            // 
            // lbl_Run_Other
            // 
            this.lbl_Run_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_Other.AutoEllipsis = true;
            this.lbl_Run_Other.Location = new System.Drawing.Point(3, 25);
            this.lbl_Run_Other.Name = "lbl_Run_Other";
            this.lbl_Run_Other.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_Other.TabIndex = 21;
            this.lbl_Run_Other.Text = "Other posting text";
            this.lbl_Run_Other.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_Other.TextID = 0;
            this.lbl_Run_Other.TooltipText = "";
            // 
            // tb_Run_Other
            // 
            this.tb_Run_Other.AllowPaste = true;
            this.tb_Run_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Other.Location = new System.Drawing.Point(203, 27);
            this.tb_Run_Other.MaxLength = 4000;
            this.tb_Run_Other.Name = "tb_Run_Other";
            this.tb_Run_Other.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_Other.TabIndex = 22;
            this.tb_Run_Other.WithTooltip = true;
            // 
            // lbl_Run_Discount
            // 
            this.lbl_Run_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_Discount.AutoEllipsis = true;
            this.lbl_Run_Discount.Location = new System.Drawing.Point(3, 49);
            this.lbl_Run_Discount.Name = "lbl_Run_Discount";
            this.lbl_Run_Discount.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_Discount.TabIndex = 23;
            this.lbl_Run_Discount.Text = "Discount posting text";
            this.lbl_Run_Discount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_Discount.TextID = 0;
            this.lbl_Run_Discount.TooltipText = "";
            // 
            // lbl_Run_WriteOff
            // 
            this.lbl_Run_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_WriteOff.AutoEllipsis = true;
            this.lbl_Run_WriteOff.Location = new System.Drawing.Point(3, 73);
            this.lbl_Run_WriteOff.Name = "lbl_Run_WriteOff";
            this.lbl_Run_WriteOff.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_WriteOff.TabIndex = 24;
            this.lbl_Run_WriteOff.Text = "WriteOff posting text";
            this.lbl_Run_WriteOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_WriteOff.TextID = 0;
            this.lbl_Run_WriteOff.TooltipText = "";
            // 
            // lbl_Run_Fee
            // 
            this.lbl_Run_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Run_Fee.AutoEllipsis = true;
            this.lbl_Run_Fee.Location = new System.Drawing.Point(3, 97);
            this.lbl_Run_Fee.Name = "lbl_Run_Fee";
            this.lbl_Run_Fee.Size = new System.Drawing.Size(194, 23);
            this.lbl_Run_Fee.TabIndex = 25;
            this.lbl_Run_Fee.Text = "Fee posting text";
            this.lbl_Run_Fee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Run_Fee.TextID = 0;
            this.lbl_Run_Fee.TooltipText = "";
            // 
            // tb_Run_Discount
            // 
            this.tb_Run_Discount.AllowPaste = true;
            this.tb_Run_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Discount.Location = new System.Drawing.Point(203, 51);
            this.tb_Run_Discount.MaxLength = 4000;
            this.tb_Run_Discount.Name = "tb_Run_Discount";
            this.tb_Run_Discount.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_Discount.TabIndex = 27;
            this.tb_Run_Discount.WithTooltip = true;
            this.tb_Run_Discount.WordWrap = false;
            // 
            // tb_Run_WriteOff
            // 
            this.tb_Run_WriteOff.AllowPaste = true;
            this.tb_Run_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_Run_WriteOff.MaxLength = 4000;
            this.tb_Run_WriteOff.Name = "tb_Run_WriteOff";
            this.tb_Run_WriteOff.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_WriteOff.TabIndex = 28;
            this.tb_Run_WriteOff.WithTooltip = true;
            this.tb_Run_WriteOff.WordWrap = false;
            // 
            // tb_Run_Fee
            // 
            this.tb_Run_Fee.AllowPaste = true;
            this.tb_Run_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_Run_Fee.MaxLength = 4000;
            this.tb_Run_Fee.Name = "tb_Run_Fee";
            this.tb_Run_Fee.Size = new System.Drawing.Size(295, 20);
            this.tb_Run_Fee.TabIndex = 29;
            this.tb_Run_Fee.WithTooltip = true;
            this.tb_Run_Fee.WordWrap = false;
            // 
            // camt_ref_settings
            // 
            this.camt_ref_settings.Controls.Add(this.rfSettingsControl);
            this.camt_ref_settings.Controls.Add(this.lineCamtRefSettings);
            this.camt_ref_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.camt_ref_settings.Location = new System.Drawing.Point(0, 0);
            this.camt_ref_settings.Name = "camt_ref_settings";
            this.camt_ref_settings.Size = new System.Drawing.Size(501, 494);
            this.camt_ref_settings.TabIndex = 0;
            this.camt_ref_settings.TabStop = false;
            this.camt_ref_settings.Text = "camt_ref_settings";
            // 
            // rfSettingsControl
            // 
            this.rfSettingsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rfSettingsControl.Location = new System.Drawing.Point(3, 33);
            this.rfSettingsControl.MinimumSize = new System.Drawing.Size(360, 360);
            this.rfSettingsControl.Name = "rfSettingsControl";
            this.rfSettingsControl.Size = new System.Drawing.Size(495, 455);
            this.rfSettingsControl.TabIndex = 1;
            this.rfSettingsControl.ToleranceDays = 0;
            this.rfSettingsControl.ToleranceDiscount = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.rfSettingsControl.ToleranceWriteOff = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lineCamtRefSettings
            // 
            this.lineCamtRefSettings.Caption = "CAMT Reference Settings";
            this.lineCamtRefSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineCamtRefSettings.ForeColor = System.Drawing.Color.Blue;
            this.lineCamtRefSettings.LineColor = System.Drawing.Color.LightGray;
            this.lineCamtRefSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineCamtRefSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineCamtRefSettings.LineWidth = 1;
            this.lineCamtRefSettings.Location = new System.Drawing.Point(0, 0);
            this.lineCamtRefSettings.Name = "lineCamtRefSettings";
            this.lineCamtRefSettings.Size = new System.Drawing.Size(501, 18);
            this.lineCamtRefSettings.Text = "CAMT Reference Settings";
            this.lineCamtRefSettings.TextID = 0;
            // 
            // camt_def_accounts
            // 
            this.camt_def_accounts.Controls.Add(this.lineCamtDefAccounts);
            this.camt_def_accounts.Controls.Add(this.be_CamtCost);
            this.camt_def_accounts.Controls.Add(this.be_CamtKasse);
            this.camt_def_accounts.Controls.Add(this.be_CamtRevenue);
            this.camt_def_accounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.camt_def_accounts.Location = new System.Drawing.Point(0, 0);
            this.camt_def_accounts.Name = "camt_def_accounts";
            this.camt_def_accounts.Size = new System.Drawing.Size(501, 494);
            this.camt_def_accounts.TabIndex = 0;
            this.camt_def_accounts.TabStop = false;
            this.camt_def_accounts.Text = "camt_def_accounts";
            // 
            // lineCamtDefAccounts
            // 
            this.lineCamtDefAccounts.Caption = "CAMT Default Accounts";
            this.lineCamtDefAccounts.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineCamtDefAccounts.ForeColor = System.Drawing.Color.Blue;
            this.lineCamtDefAccounts.LineColor = System.Drawing.Color.LightGray;
            this.lineCamtDefAccounts.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineCamtDefAccounts.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineCamtDefAccounts.LineWidth = 1;
            this.lineCamtDefAccounts.Location = new System.Drawing.Point(0, 0);
            this.lineCamtDefAccounts.Name = "lineCamtDefAccounts";
            this.lineCamtDefAccounts.Size = new System.Drawing.Size(501, 18);
            this.lineCamtDefAccounts.Text = "CAMT Default Accounts";
            this.lineCamtDefAccounts.TextID = 0;
            // 
            // be_CamtCost
            // 
            this.be_CamtCost.ButtonText = "Cost Account:";
            this.be_CamtCost.ButtonWidth = 200;
            this.be_CamtCost.Caption = "Cost Account";
            this.be_CamtCost.DefaultDrawingText = null;
            this.be_CamtCost.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_CamtCost.EditText = "";
            this.be_CamtCost.FixedButton = false;
            this.be_CamtCost.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CamtCost.HintMessage = "";
            this.be_CamtCost.IsEnableOwnerWindow = false;
            this.be_CamtCost.Location = new System.Drawing.Point(14, 51);
            this.be_CamtCost.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_CamtCost.Name = "be_CamtCost";
            this.be_CamtCost.ReadOnly = false;
            this.be_CamtCost.ShowUpDown = true;
            this.be_CamtCost.Size = new System.Drawing.Size(400, 23);
            this.be_CamtCost.SortedColumn = "code";
            this.be_CamtCost.TabIndex = 7;
            this.be_CamtCost.Value = null;
            // 
            // be_CamtKasse
            // 
            this.be_CamtKasse.ButtonText = "Kasse:";
            this.be_CamtKasse.ButtonWidth = 200;
            this.be_CamtKasse.Caption = "Kasse";
            this.be_CamtKasse.DefaultDrawingText = null;
            this.be_CamtKasse.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_CamtKasse.EditText = "";
            this.be_CamtKasse.FixedButton = false;
            this.be_CamtKasse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CamtKasse.HintMessage = "";
            this.be_CamtKasse.IsEnableOwnerWindow = false;
            this.be_CamtKasse.Location = new System.Drawing.Point(14, 25);
            this.be_CamtKasse.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_CamtKasse.Name = "be_CamtKasse";
            this.be_CamtKasse.ReadOnly = false;
            this.be_CamtKasse.ShowUpDown = true;
            this.be_CamtKasse.Size = new System.Drawing.Size(400, 23);
            this.be_CamtKasse.SortedColumn = "code";
            this.be_CamtKasse.TabIndex = 6;
            this.be_CamtKasse.Value = null;
            // 
            // be_CamtRevenue
            // 
            this.be_CamtRevenue.ButtonText = "Revenue Account:";
            this.be_CamtRevenue.ButtonWidth = 200;
            this.be_CamtRevenue.Caption = "Revenue Account";
            this.be_CamtRevenue.DefaultDrawingText = null;
            this.be_CamtRevenue.EditStyle = PelriDor.TableButtonEditStyle.ExpressionOnly;
            this.be_CamtRevenue.EditText = "";
            this.be_CamtRevenue.FixedButton = false;
            this.be_CamtRevenue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CamtRevenue.HintMessage = "";
            this.be_CamtRevenue.IsEnableOwnerWindow = false;
            this.be_CamtRevenue.Location = new System.Drawing.Point(14, 77);
            this.be_CamtRevenue.MinimumSize = new System.Drawing.Size(22, 22);
            this.be_CamtRevenue.Name = "be_CamtRevenue";
            this.be_CamtRevenue.ReadOnly = false;
            this.be_CamtRevenue.ShowUpDown = true;
            this.be_CamtRevenue.Size = new System.Drawing.Size(400, 23);
            this.be_CamtRevenue.SortedColumn = "code";
            this.be_CamtRevenue.TabIndex = 8;
            this.be_CamtRevenue.Value = null;
            // 
            // camt_text_settings
            // 
            this.camt_text_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.camt_text_settings.Location = new System.Drawing.Point(0, 0);
            this.camt_text_settings.Name = "camt_text_settings";
            this.camt_text_settings.Size = new System.Drawing.Size(501, 494);
            this.camt_text_settings.TabIndex = 0;
            this.camt_text_settings.TabStop = false;
            this.camt_text_settings.Text = "camt_text_settings";
            // 
            // esr_payment
            // 
            this.esr_payment.Controls.Add(this.grid_defaultText_ESR);
            this.esr_payment.Controls.Add(this.tableLayoutPanel4);
            this.esr_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.esr_payment.Location = new System.Drawing.Point(0, 0);
            this.esr_payment.Name = "esr_payment";
            this.esr_payment.Size = new System.Drawing.Size(501, 494);
            this.esr_payment.TabIndex = 0;
            this.esr_payment.TabStop = false;
            this.esr_payment.Text = "esr_payment";
            // 
            // grid_defaultText_ESR
            // 
            this.grid_defaultText_ESR.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_ESR.AllowDelete = false;
            this.grid_defaultText_ESR.AllowDrop = true;
            this.grid_defaultText_ESR.AllowFiltering = false;
            this.grid_defaultText_ESR.AllowMultiSelect = true;
            this.grid_defaultText_ESR.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_ESR.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_ESR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_ESR.CanAddNewRow = false;
            this.grid_defaultText_ESR.CanSearch = false;
            this.grid_defaultText_ESR.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_ESR.ConfigActive = true;
            this.grid_defaultText_ESR.ConfirmDelete = true;
            this.grid_defaultText_ESR.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_ESR.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_ESR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_ESR.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_ESR.FirstVisibleRowNumber = 0;
            this.grid_defaultText_ESR.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_ESR.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_ESR.Name = "grid_defaultText_ESR";
            this.grid_defaultText_ESR.ReadOnly = true;
            this.grid_defaultText_ESR.RowsCount = 0;
            this.grid_defaultText_ESR.RowsCountToSendRequest = 5;
            this.grid_defaultText_ESR.ShowExportExcel = true;
            this.grid_defaultText_ESR.Size = new System.Drawing.Size(501, 349);
            this.grid_defaultText_ESR.Sortable = true;
            this.grid_defaultText_ESR.TabIndex = 33;
            this.grid_defaultText_ESR.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_ESR.VirtualSorting = false;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_Difference, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_Difference, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_Posting, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_Posting, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_Other, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_Other, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_Discount, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_WriteOff, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.lbl_ESR_Fee, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_Discount, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_WriteOff, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.tb_ESR_Fee, 1, 4);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 349);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 6;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(501, 145);
            this.tableLayoutPanel4.TabIndex = 32;
            // 
            // tb_ESR_Difference
            // 
            this.tb_ESR_Difference.AllowPaste = true;
            this.tb_ESR_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_ESR_Difference.MaxLength = 4000;
            this.tb_ESR_Difference.Name = "tb_ESR_Difference";
            this.tb_ESR_Difference.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_Difference.TabIndex = 30;
            this.tb_ESR_Difference.WithTooltip = true;
            this.tb_ESR_Difference.WordWrap = false;
            // 
            // lbl_ESR_Difference
            // 
            this.lbl_ESR_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_Difference.AutoEllipsis = true;
            this.lbl_ESR_Difference.Location = new System.Drawing.Point(3, 122);
            this.lbl_ESR_Difference.Name = "lbl_ESR_Difference";
            this.lbl_ESR_Difference.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_Difference.TabIndex = 26;
            this.lbl_ESR_Difference.Text = "Difference posting text";
            this.lbl_ESR_Difference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_Difference.TextID = 0;
            this.lbl_ESR_Difference.TooltipText = "";
            // 
            // lbl_ESR_Posting
            // 
            this.lbl_ESR_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_Posting.AutoEllipsis = true;
            this.lbl_ESR_Posting.Location = new System.Drawing.Point(3, 1);
            this.lbl_ESR_Posting.Name = "lbl_ESR_Posting";
            this.lbl_ESR_Posting.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_Posting.TabIndex = 15;
            this.lbl_ESR_Posting.Text = "Posting text";
            this.lbl_ESR_Posting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_Posting.TextID = 0;
            this.lbl_ESR_Posting.TooltipText = "";
            // 
            // tb_ESR_Posting
            // 
            this.tb_ESR_Posting.AllowPaste = true;
            this.tb_ESR_Posting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Posting.Location = new System.Drawing.Point(203, 3);
            this.tb_ESR_Posting.MaxLength = 4000;
            this.tb_ESR_Posting.Name = "tb_ESR_Posting";
            this.tb_ESR_Posting.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_Posting.TabIndex = 16;
            this.tb_ESR_Posting.WithTooltip = true;
            this.tb_ESR_Posting.WordWrap = false;
            // 
            // lbl_ESR_Other
            // 
            this.lbl_ESR_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_Other.AutoEllipsis = true;
            this.lbl_ESR_Other.Location = new System.Drawing.Point(3, 25);
            this.lbl_ESR_Other.Name = "lbl_ESR_Other";
            this.lbl_ESR_Other.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_Other.TabIndex = 21;
            this.lbl_ESR_Other.Text = "Other posting text";
            this.lbl_ESR_Other.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_Other.TextID = 0;
            this.lbl_ESR_Other.TooltipText = "";
            // 
            // tb_ESR_Other
            // 
            this.tb_ESR_Other.AllowPaste = true;
            this.tb_ESR_Other.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Other.Location = new System.Drawing.Point(203, 27);
            this.tb_ESR_Other.MaxLength = 4000;
            this.tb_ESR_Other.Name = "tb_ESR_Other";
            this.tb_ESR_Other.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_Other.TabIndex = 22;
            this.tb_ESR_Other.WithTooltip = true;
            // 
            // lbl_ESR_Discount
            // 
            this.lbl_ESR_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_Discount.AutoEllipsis = true;
            this.lbl_ESR_Discount.Location = new System.Drawing.Point(3, 49);
            this.lbl_ESR_Discount.Name = "lbl_ESR_Discount";
            this.lbl_ESR_Discount.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_Discount.TabIndex = 23;
            this.lbl_ESR_Discount.Text = "Discount posting text";
            this.lbl_ESR_Discount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_Discount.TextID = 0;
            this.lbl_ESR_Discount.TooltipText = "";
            // 
            // lbl_ESR_WriteOff
            // 
            this.lbl_ESR_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_WriteOff.AutoEllipsis = true;
            this.lbl_ESR_WriteOff.Location = new System.Drawing.Point(3, 73);
            this.lbl_ESR_WriteOff.Name = "lbl_ESR_WriteOff";
            this.lbl_ESR_WriteOff.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_WriteOff.TabIndex = 24;
            this.lbl_ESR_WriteOff.Text = "WriteOff posting text";
            this.lbl_ESR_WriteOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_WriteOff.TextID = 0;
            this.lbl_ESR_WriteOff.TooltipText = "";
            // 
            // lbl_ESR_Fee
            // 
            this.lbl_ESR_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ESR_Fee.AutoEllipsis = true;
            this.lbl_ESR_Fee.Location = new System.Drawing.Point(3, 97);
            this.lbl_ESR_Fee.Name = "lbl_ESR_Fee";
            this.lbl_ESR_Fee.Size = new System.Drawing.Size(194, 23);
            this.lbl_ESR_Fee.TabIndex = 25;
            this.lbl_ESR_Fee.Text = "Fee posting text";
            this.lbl_ESR_Fee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ESR_Fee.TextID = 0;
            this.lbl_ESR_Fee.TooltipText = "";
            // 
            // tb_ESR_Discount
            // 
            this.tb_ESR_Discount.AllowPaste = true;
            this.tb_ESR_Discount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Discount.Location = new System.Drawing.Point(203, 51);
            this.tb_ESR_Discount.MaxLength = 4000;
            this.tb_ESR_Discount.Name = "tb_ESR_Discount";
            this.tb_ESR_Discount.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_Discount.TabIndex = 27;
            this.tb_ESR_Discount.WithTooltip = true;
            this.tb_ESR_Discount.WordWrap = false;
            // 
            // tb_ESR_WriteOff
            // 
            this.tb_ESR_WriteOff.AllowPaste = true;
            this.tb_ESR_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_ESR_WriteOff.MaxLength = 4000;
            this.tb_ESR_WriteOff.Name = "tb_ESR_WriteOff";
            this.tb_ESR_WriteOff.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_WriteOff.TabIndex = 28;
            this.tb_ESR_WriteOff.WithTooltip = true;
            this.tb_ESR_WriteOff.WordWrap = false;
            // 
            // tb_ESR_Fee
            // 
            this.tb_ESR_Fee.AllowPaste = true;
            this.tb_ESR_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_ESR_Fee.MaxLength = 4000;
            this.tb_ESR_Fee.Name = "tb_ESR_Fee";
            this.tb_ESR_Fee.Size = new System.Drawing.Size(295, 20);
            this.tb_ESR_Fee.TabIndex = 29;
            this.tb_ESR_Fee.WithTooltip = true;
            this.tb_ESR_Fee.WordWrap = false;
            // 
            // lsv_payment
            // 
            this.lsv_payment.Controls.Add(this.grid_defaultText_LSV);
            this.lsv_payment.Controls.Add(this.tlp_LSV);
            this.lsv_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsv_payment.Location = new System.Drawing.Point(0, 0);
            this.lsv_payment.Name = "lsv_payment";
            this.lsv_payment.Size = new System.Drawing.Size(501, 494);
            this.lsv_payment.TabIndex = 0;
            this.lsv_payment.TabStop = false;
            this.lsv_payment.Text = "lsv_payment";
            // 
            // grid_defaultText_LSV
            // 
            this.grid_defaultText_LSV.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_LSV.AllowDelete = false;
            this.grid_defaultText_LSV.AllowDrop = true;
            this.grid_defaultText_LSV.AllowFiltering = false;
            this.grid_defaultText_LSV.AllowMultiSelect = true;
            this.grid_defaultText_LSV.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_LSV.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_LSV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_LSV.CanAddNewRow = false;
            this.grid_defaultText_LSV.CanSearch = false;
            this.grid_defaultText_LSV.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_LSV.ConfigActive = true;
            this.grid_defaultText_LSV.ConfirmDelete = true;
            this.grid_defaultText_LSV.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_LSV.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_LSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_LSV.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_LSV.FirstVisibleRowNumber = 0;
            this.grid_defaultText_LSV.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_LSV.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_LSV.Name = "grid_defaultText_LSV";
            this.grid_defaultText_LSV.ReadOnly = true;
            this.grid_defaultText_LSV.RowsCount = 0;
            this.grid_defaultText_LSV.RowsCountToSendRequest = 5;
            this.grid_defaultText_LSV.ShowExportExcel = true;
            this.grid_defaultText_LSV.Size = new System.Drawing.Size(501, 402);
            this.grid_defaultText_LSV.Sortable = true;
            this.grid_defaultText_LSV.TabIndex = 22;
            this.grid_defaultText_LSV.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_LSV.VirtualSorting = false;
            // 
            // tlp_LSV
            // 
            this.tlp_LSV.ColumnCount = 2;
            this.tlp_LSV.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_LSV.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_LSV.Controls.Add(this.lbl_LSV_1, 0, 0);
            this.tlp_LSV.Controls.Add(this.lbl_LSV_2, 1, 0);
            this.tlp_LSV.Controls.Add(this.tb_LSV_4, 1, 3);
            this.tlp_LSV.Controls.Add(this.tb_LSV_3, 0, 3);
            this.tlp_LSV.Controls.Add(this.tb_LSV_1, 0, 1);
            this.tlp_LSV.Controls.Add(this.tb_LSV_2, 1, 1);
            this.tlp_LSV.Controls.Add(this.lbl_LSV_4, 1, 2);
            this.tlp_LSV.Controls.Add(this.lbl_LSV_3, 0, 2);
            this.tlp_LSV.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_LSV.Location = new System.Drawing.Point(0, 402);
            this.tlp_LSV.Name = "tlp_LSV";
            this.tlp_LSV.RowCount = 4;
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.Size = new System.Drawing.Size(501, 92);
            this.tlp_LSV.TabIndex = 21;
            // 
            // lbl_LSV_1
            // 
            this.lbl_LSV_1.AutoEllipsis = true;
            this.lbl_LSV_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_LSV_1.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_LSV_1.Name = "lbl_LSV_1";
            this.lbl_LSV_1.Size = new System.Drawing.Size(248, 21);
            this.lbl_LSV_1.TabIndex = 15;
            this.lbl_LSV_1.Text = "record 1";
            this.lbl_LSV_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LSV_1.TextID = 0;
            this.lbl_LSV_1.TooltipText = "";
            // 
            // lbl_LSV_2
            // 
            this.lbl_LSV_2.AutoEllipsis = true;
            this.lbl_LSV_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_2.Location = new System.Drawing.Point(251, 1);
            this.lbl_LSV_2.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_LSV_2.Name = "lbl_LSV_2";
            this.lbl_LSV_2.Size = new System.Drawing.Size(249, 21);
            this.lbl_LSV_2.TabIndex = 17;
            this.lbl_LSV_2.Text = "record 2";
            this.lbl_LSV_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LSV_2.TextID = 0;
            this.lbl_LSV_2.TooltipText = "";
            // 
            // tb_LSV_4
            // 
            this.tb_LSV_4.AllowPaste = true;
            this.tb_LSV_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_4.Location = new System.Drawing.Point(251, 70);
            this.tb_LSV_4.Margin = new System.Windows.Forms.Padding(1);
            this.tb_LSV_4.MaxLength = 4000;
            this.tb_LSV_4.Name = "tb_LSV_4";
            this.tb_LSV_4.Size = new System.Drawing.Size(249, 20);
            this.tb_LSV_4.TabIndex = 14;
            this.tb_LSV_4.WithTooltip = true;
            this.tb_LSV_4.WordWrap = false;
            // 
            // tb_LSV_3
            // 
            this.tb_LSV_3.AllowPaste = true;
            this.tb_LSV_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_3.Location = new System.Drawing.Point(1, 70);
            this.tb_LSV_3.Margin = new System.Windows.Forms.Padding(1);
            this.tb_LSV_3.MaxLength = 4000;
            this.tb_LSV_3.Name = "tb_LSV_3";
            this.tb_LSV_3.Size = new System.Drawing.Size(248, 20);
            this.tb_LSV_3.TabIndex = 13;
            this.tb_LSV_3.WithTooltip = true;
            this.tb_LSV_3.WordWrap = false;
            // 
            // tb_LSV_1
            // 
            this.tb_LSV_1.AllowPaste = true;
            this.tb_LSV_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_1.Location = new System.Drawing.Point(1, 24);
            this.tb_LSV_1.Margin = new System.Windows.Forms.Padding(1);
            this.tb_LSV_1.MaxLength = 4000;
            this.tb_LSV_1.Name = "tb_LSV_1";
            this.tb_LSV_1.Size = new System.Drawing.Size(248, 20);
            this.tb_LSV_1.TabIndex = 11;
            this.tb_LSV_1.WithTooltip = true;
            this.tb_LSV_1.WordWrap = false;
            // 
            // tb_LSV_2
            // 
            this.tb_LSV_2.AllowPaste = true;
            this.tb_LSV_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_2.Location = new System.Drawing.Point(251, 24);
            this.tb_LSV_2.Margin = new System.Windows.Forms.Padding(1);
            this.tb_LSV_2.MaxLength = 4000;
            this.tb_LSV_2.Name = "tb_LSV_2";
            this.tb_LSV_2.Size = new System.Drawing.Size(249, 20);
            this.tb_LSV_2.TabIndex = 12;
            this.tb_LSV_2.WithTooltip = true;
            this.tb_LSV_2.WordWrap = false;
            // 
            // lbl_LSV_4
            // 
            this.lbl_LSV_4.AutoEllipsis = true;
            this.lbl_LSV_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_4.Location = new System.Drawing.Point(251, 47);
            this.lbl_LSV_4.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_LSV_4.Name = "lbl_LSV_4";
            this.lbl_LSV_4.Size = new System.Drawing.Size(249, 21);
            this.lbl_LSV_4.TabIndex = 18;
            this.lbl_LSV_4.Text = "record 4";
            this.lbl_LSV_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LSV_4.TextID = 0;
            this.lbl_LSV_4.TooltipText = "";
            // 
            // lbl_LSV_3
            // 
            this.lbl_LSV_3.AutoEllipsis = true;
            this.lbl_LSV_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_3.Location = new System.Drawing.Point(1, 47);
            this.lbl_LSV_3.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_LSV_3.Name = "lbl_LSV_3";
            this.lbl_LSV_3.Size = new System.Drawing.Size(248, 21);
            this.lbl_LSV_3.TabIndex = 16;
            this.lbl_LSV_3.Text = "record 3";
            this.lbl_LSV_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LSV_3.TextID = 0;
            this.lbl_LSV_3.TooltipText = "";
            // 
            // pain001
            // 
            this.pain001.Controls.Add(this.grid_DefaultText_Pain001);
            this.pain001.Controls.Add(this.tlp_Pain001);
            this.pain001.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pain001.Location = new System.Drawing.Point(0, 0);
            this.pain001.Name = "pain001";
            this.pain001.Size = new System.Drawing.Size(501, 494);
            this.pain001.TabIndex = 0;
            this.pain001.TabStop = false;
            this.pain001.Text = "pain001";
            // 
            // grid_DefaultText_Pain001
            // 
            this.grid_DefaultText_Pain001.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_Pain001.AllowDelete = false;
            this.grid_DefaultText_Pain001.AllowDrop = true;
            this.grid_DefaultText_Pain001.AllowFiltering = false;
            this.grid_DefaultText_Pain001.AllowMultiSelect = true;
            this.grid_DefaultText_Pain001.BackColor = System.Drawing.Color.White;
            this.grid_DefaultText_Pain001.BorderColor = System.Drawing.Color.Black;
            this.grid_DefaultText_Pain001.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_DefaultText_Pain001.CanAddNewRow = false;
            this.grid_DefaultText_Pain001.CanSearch = false;
            this.grid_DefaultText_Pain001.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Pain001.ConfigActive = true;
            this.grid_DefaultText_Pain001.ConfirmDelete = true;
            this.grid_DefaultText_Pain001.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_DefaultText_Pain001.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_DefaultText_Pain001.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_DefaultText_Pain001.DoNotShowCaptionCreateNewRow = false;
            this.grid_DefaultText_Pain001.FirstVisibleRowNumber = 0;
            this.grid_DefaultText_Pain001.LineColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Pain001.Location = new System.Drawing.Point(0, 0);
            this.grid_DefaultText_Pain001.Name = "grid_DefaultText_Pain001";
            this.grid_DefaultText_Pain001.ReadOnly = true;
            this.grid_DefaultText_Pain001.RowsCount = 0;
            this.grid_DefaultText_Pain001.RowsCountToSendRequest = 5;
            this.grid_DefaultText_Pain001.ShowExportExcel = true;
            this.grid_DefaultText_Pain001.Size = new System.Drawing.Size(501, 402);
            this.grid_DefaultText_Pain001.Sortable = true;
            this.grid_DefaultText_Pain001.TabIndex = 13;
            this.grid_DefaultText_Pain001.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Pain001.VirtualSorting = false;
            // 
            // tlp_Pain001
            // 
            this.tlp_Pain001.ColumnCount = 1;
            this.tlp_Pain001.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Pain001.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Pain001.Controls.Add(this.lbl_Pain001_1, 0, 0);
            this.tlp_Pain001.Controls.Add(this.tb_pain001_1, 0, 1);
            this.tlp_Pain001.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_Pain001.Location = new System.Drawing.Point(0, 402);
            this.tlp_Pain001.Name = "tlp_Pain001";
            this.tlp_Pain001.RowCount = 4;
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.Size = new System.Drawing.Size(501, 92);
            this.tlp_Pain001.TabIndex = 12;
            // 
            // lbl_Pain001_1
            // 
            this.lbl_Pain001_1.AutoEllipsis = true;
            this.lbl_Pain001_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Pain001_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_Pain001_1.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_Pain001_1.Name = "lbl_Pain001_1";
            this.lbl_Pain001_1.Size = new System.Drawing.Size(499, 21);
            this.lbl_Pain001_1.TabIndex = 6;
            this.lbl_Pain001_1.Text = "Remittance Information";
            this.lbl_Pain001_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Pain001_1.TextID = 0;
            this.lbl_Pain001_1.TooltipText = "";
            // 
            // tb_pain001_1
            // 
            this.tb_pain001_1.AllowPaste = true;
            this.tb_pain001_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_pain001_1.Location = new System.Drawing.Point(1, 24);
            this.tb_pain001_1.Margin = new System.Windows.Forms.Padding(1);
            this.tb_pain001_1.MaxLength = 140;
            this.tb_pain001_1.Name = "tb_pain001_1";
            this.tb_pain001_1.Size = new System.Drawing.Size(499, 20);
            this.tb_pain001_1.TabIndex = 2;
            this.tb_pain001_1.WithTooltip = true;
            this.tb_pain001_1.WordWrap = false;
            // 
            // pain008
            // 
            this.pain008.Controls.Add(this.grid_defaultText_PAIN008);
            this.pain008.Controls.Add(this.tlp_PAIN008);
            this.pain008.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pain008.Location = new System.Drawing.Point(0, 0);
            this.pain008.Name = "pain008";
            this.pain008.Size = new System.Drawing.Size(501, 494);
            this.pain008.TabIndex = 0;
            this.pain008.TabStop = false;
            this.pain008.Text = "pain008";
            // 
            // grid_defaultText_PAIN008
            // 
            this.grid_defaultText_PAIN008.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_PAIN008.AllowDelete = false;
            this.grid_defaultText_PAIN008.AllowDrop = true;
            this.grid_defaultText_PAIN008.AllowFiltering = false;
            this.grid_defaultText_PAIN008.AllowMultiSelect = true;
            this.grid_defaultText_PAIN008.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_PAIN008.BorderColor = System.Drawing.Color.Black;
            this.grid_defaultText_PAIN008.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_PAIN008.CanAddNewRow = false;
            this.grid_defaultText_PAIN008.CanSearch = false;
            this.grid_defaultText_PAIN008.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_PAIN008.ConfigActive = true;
            this.grid_defaultText_PAIN008.ConfirmDelete = true;
            this.grid_defaultText_PAIN008.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_PAIN008.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_PAIN008.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_PAIN008.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_PAIN008.FirstVisibleRowNumber = 0;
            this.grid_defaultText_PAIN008.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_PAIN008.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_PAIN008.Name = "grid_defaultText_PAIN008";
            this.grid_defaultText_PAIN008.ReadOnly = true;
            this.grid_defaultText_PAIN008.RowsCount = 0;
            this.grid_defaultText_PAIN008.RowsCountToSendRequest = 5;
            this.grid_defaultText_PAIN008.ShowExportExcel = true;
            this.grid_defaultText_PAIN008.Size = new System.Drawing.Size(501, 402);
            this.grid_defaultText_PAIN008.Sortable = true;
            this.grid_defaultText_PAIN008.TabIndex = 22;
            this.grid_defaultText_PAIN008.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_PAIN008.VirtualSorting = false;
            // 
            // tlp_PAIN008
            // 
            this.tlp_PAIN008.ColumnCount = 1;
            this.tlp_PAIN008.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_PAIN008.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_PAIN008.Controls.Add(this.lbl_PAIN008_1, 0, 0);
            this.tlp_PAIN008.Controls.Add(this.tb_PAIN008_1, 0, 1);
            this.tlp_PAIN008.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_PAIN008.Location = new System.Drawing.Point(0, 402);
            this.tlp_PAIN008.Name = "tlp_PAIN008";
            this.tlp_PAIN008.RowCount = 4;
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.Size = new System.Drawing.Size(501, 92);
            this.tlp_PAIN008.TabIndex = 21;
            // 
            // lbl_PAIN008_1
            // 
            this.lbl_PAIN008_1.AutoEllipsis = true;
            this.lbl_PAIN008_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_PAIN008_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_PAIN008_1.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_PAIN008_1.Name = "lbl_PAIN008_1";
            this.lbl_PAIN008_1.Size = new System.Drawing.Size(499, 21);
            this.lbl_PAIN008_1.TabIndex = 15;
            this.lbl_PAIN008_1.Text = "Remittance Information";
            this.lbl_PAIN008_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PAIN008_1.TextID = 0;
            this.lbl_PAIN008_1.TooltipText = "";
            // 
            // tb_PAIN008_1
            // 
            this.tb_PAIN008_1.AllowPaste = true;
            this.tb_PAIN008_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_PAIN008_1.Location = new System.Drawing.Point(1, 24);
            this.tb_PAIN008_1.Margin = new System.Windows.Forms.Padding(1);
            this.tb_PAIN008_1.MaxLength = 4000;
            this.tb_PAIN008_1.Name = "tb_PAIN008_1";
            this.tb_PAIN008_1.Size = new System.Drawing.Size(499, 20);
            this.tb_PAIN008_1.TabIndex = 11;
            this.tb_PAIN008_1.WithTooltip = true;
            this.tb_PAIN008_1.WordWrap = false;
            // 
            // automatic_transaction
            // 
            this.automatic_transaction.Controls.Add(this.grid_DefaultText_Recurrent);
            this.automatic_transaction.Controls.Add(this.tableLayoutPanel11);
            this.automatic_transaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automatic_transaction.Location = new System.Drawing.Point(0, 0);
            this.automatic_transaction.Name = "automatic_transaction";
            this.automatic_transaction.Size = new System.Drawing.Size(501, 494);
            this.automatic_transaction.TabIndex = 0;
            this.automatic_transaction.TabStop = false;
            this.automatic_transaction.Text = "automatic_transaction";
            // 
            // grid_DefaultText_Recurrent
            // 
            this.grid_DefaultText_Recurrent.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_Recurrent.AllowDelete = false;
            this.grid_DefaultText_Recurrent.AllowDrop = true;
            this.grid_DefaultText_Recurrent.AllowFiltering = false;
            this.grid_DefaultText_Recurrent.AllowMultiSelect = true;
            this.grid_DefaultText_Recurrent.BackColor = System.Drawing.Color.White;
            this.grid_DefaultText_Recurrent.BorderColor = System.Drawing.Color.Black;
            this.grid_DefaultText_Recurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_DefaultText_Recurrent.CanAddNewRow = false;
            this.grid_DefaultText_Recurrent.CanSearch = false;
            this.grid_DefaultText_Recurrent.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Recurrent.ConfigActive = true;
            this.grid_DefaultText_Recurrent.ConfirmDelete = true;
            this.grid_DefaultText_Recurrent.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_DefaultText_Recurrent.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_DefaultText_Recurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_DefaultText_Recurrent.DoNotShowCaptionCreateNewRow = false;
            this.grid_DefaultText_Recurrent.FirstVisibleRowNumber = 0;
            this.grid_DefaultText_Recurrent.LineColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Recurrent.Location = new System.Drawing.Point(0, 0);
            this.grid_DefaultText_Recurrent.Name = "grid_DefaultText_Recurrent";
            this.grid_DefaultText_Recurrent.ReadOnly = true;
            this.grid_DefaultText_Recurrent.RowsCount = 0;
            this.grid_DefaultText_Recurrent.RowsCountToSendRequest = 5;
            this.grid_DefaultText_Recurrent.ShowExportExcel = true;
            this.grid_DefaultText_Recurrent.Size = new System.Drawing.Size(501, 394);
            this.grid_DefaultText_Recurrent.Sortable = true;
            this.grid_DefaultText_Recurrent.TabIndex = 28;
            this.grid_DefaultText_Recurrent.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Recurrent.VirtualSorting = false;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 1;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.Controls.Add(this.lbl_Recurrent_Automatic, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.text_Recurrent_Auto, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.text_Recurrent_Back, 0, 3);
            this.tableLayoutPanel11.Controls.Add(this.lbl_Recurrent_Back, 0, 2);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 394);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 4;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(501, 100);
            this.tableLayoutPanel11.TabIndex = 27;
            // 
            // lbl_Recurrent_Automatic
            // 
            this.lbl_Recurrent_Automatic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Recurrent_Automatic.AutoEllipsis = true;
            this.lbl_Recurrent_Automatic.Location = new System.Drawing.Point(3, 2);
            this.lbl_Recurrent_Automatic.Name = "lbl_Recurrent_Automatic";
            this.lbl_Recurrent_Automatic.Size = new System.Drawing.Size(495, 23);
            this.lbl_Recurrent_Automatic.TabIndex = 7;
            this.lbl_Recurrent_Automatic.Text = "Automatic postings";
            this.lbl_Recurrent_Automatic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Recurrent_Automatic.TextID = 0;
            this.lbl_Recurrent_Automatic.TooltipText = "";
            // 
            // text_Recurrent_Auto
            // 
            this.text_Recurrent_Auto.AllowPaste = true;
            this.text_Recurrent_Auto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Recurrent_Auto.Location = new System.Drawing.Point(3, 28);
            this.text_Recurrent_Auto.MaxLength = 4000;
            this.text_Recurrent_Auto.Name = "text_Recurrent_Auto";
            this.text_Recurrent_Auto.Size = new System.Drawing.Size(495, 20);
            this.text_Recurrent_Auto.TabIndex = 6;
            this.text_Recurrent_Auto.WithTooltip = true;
            this.text_Recurrent_Auto.WordWrap = false;
            // 
            // text_Recurrent_Back
            // 
            this.text_Recurrent_Back.AllowPaste = true;
            this.text_Recurrent_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Recurrent_Back.Location = new System.Drawing.Point(3, 78);
            this.text_Recurrent_Back.MaxLength = 4000;
            this.text_Recurrent_Back.Name = "text_Recurrent_Back";
            this.text_Recurrent_Back.Size = new System.Drawing.Size(495, 20);
            this.text_Recurrent_Back.TabIndex = 8;
            this.text_Recurrent_Back.WithTooltip = true;
            this.text_Recurrent_Back.WordWrap = false;
            // 
            // lbl_Recurrent_Back
            // 
            this.lbl_Recurrent_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Recurrent_Back.AutoEllipsis = true;
            this.lbl_Recurrent_Back.Location = new System.Drawing.Point(3, 52);
            this.lbl_Recurrent_Back.Name = "lbl_Recurrent_Back";
            this.lbl_Recurrent_Back.Size = new System.Drawing.Size(495, 23);
            this.lbl_Recurrent_Back.TabIndex = 9;
            this.lbl_Recurrent_Back.Text = "Back postings";
            this.lbl_Recurrent_Back.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Recurrent_Back.TextID = 0;
            this.lbl_Recurrent_Back.TooltipText = "";
            // 
            // valuation
            // 
            this.valuation.Controls.Add(this.grid_DefaultText_Valuation);
            this.valuation.Controls.Add(this.tableLayoutPanel12);
            this.valuation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuation.Location = new System.Drawing.Point(0, 0);
            this.valuation.Name = "valuation";
            this.valuation.Size = new System.Drawing.Size(501, 494);
            this.valuation.TabIndex = 0;
            this.valuation.TabStop = false;
            this.valuation.Text = "valuation";
            // 
            // grid_DefaultText_Valuation
            // 
            this.grid_DefaultText_Valuation.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_Valuation.AllowDelete = false;
            this.grid_DefaultText_Valuation.AllowDrop = true;
            this.grid_DefaultText_Valuation.AllowFiltering = false;
            this.grid_DefaultText_Valuation.AllowMultiSelect = true;
            this.grid_DefaultText_Valuation.BackColor = System.Drawing.Color.White;
            this.grid_DefaultText_Valuation.BorderColor = System.Drawing.Color.Black;
            this.grid_DefaultText_Valuation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_DefaultText_Valuation.CanAddNewRow = false;
            this.grid_DefaultText_Valuation.CanSearch = false;
            this.grid_DefaultText_Valuation.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Valuation.ConfigActive = true;
            this.grid_DefaultText_Valuation.ConfirmDelete = true;
            this.grid_DefaultText_Valuation.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_DefaultText_Valuation.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_DefaultText_Valuation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_DefaultText_Valuation.DoNotShowCaptionCreateNewRow = false;
            this.grid_DefaultText_Valuation.FirstVisibleRowNumber = 0;
            this.grid_DefaultText_Valuation.LineColor = System.Drawing.Color.LightGray;
            this.grid_DefaultText_Valuation.Location = new System.Drawing.Point(0, 0);
            this.grid_DefaultText_Valuation.Name = "grid_DefaultText_Valuation";
            this.grid_DefaultText_Valuation.ReadOnly = true;
            this.grid_DefaultText_Valuation.RowsCount = 0;
            this.grid_DefaultText_Valuation.RowsCountToSendRequest = 5;
            this.grid_DefaultText_Valuation.ShowExportExcel = true;
            this.grid_DefaultText_Valuation.Size = new System.Drawing.Size(501, 394);
            this.grid_DefaultText_Valuation.Sortable = true;
            this.grid_DefaultText_Valuation.TabIndex = 28;
            this.grid_DefaultText_Valuation.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Valuation.VirtualSorting = false;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.ColumnCount = 1;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.lbl_Valuation, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.text_Valuation, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.text_Valuation_Back, 0, 3);
            this.tableLayoutPanel12.Controls.Add(this.lbl_Valuation_Back, 0, 2);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 394);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(501, 100);
            this.tableLayoutPanel12.TabIndex = 27;
            // 
            // lbl_Valuation
            // 
            this.lbl_Valuation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Valuation.AutoEllipsis = true;
            this.lbl_Valuation.Location = new System.Drawing.Point(3, 2);
            this.lbl_Valuation.Name = "lbl_Valuation";
            this.lbl_Valuation.Size = new System.Drawing.Size(495, 23);
            this.lbl_Valuation.TabIndex = 12;
            this.lbl_Valuation.Text = "Valuation postings";
            this.lbl_Valuation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Valuation.TextID = 0;
            this.lbl_Valuation.TooltipText = "";
            // 
            // text_Valuation
            // 
            this.text_Valuation.AllowPaste = true;
            this.text_Valuation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Valuation.Location = new System.Drawing.Point(3, 28);
            this.text_Valuation.MaxLength = 4000;
            this.text_Valuation.Name = "text_Valuation";
            this.text_Valuation.Size = new System.Drawing.Size(495, 20);
            this.text_Valuation.TabIndex = 11;
            this.text_Valuation.WithTooltip = true;
            this.text_Valuation.WordWrap = false;
            // 
            // text_Valuation_Back
            // 
            this.text_Valuation_Back.AllowPaste = true;
            this.text_Valuation_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Valuation_Back.Location = new System.Drawing.Point(3, 78);
            this.text_Valuation_Back.MaxLength = 4000;
            this.text_Valuation_Back.Name = "text_Valuation_Back";
            this.text_Valuation_Back.Size = new System.Drawing.Size(495, 20);
            this.text_Valuation_Back.TabIndex = 13;
            this.text_Valuation_Back.WithTooltip = true;
            this.text_Valuation_Back.WordWrap = false;
            // 
            // lbl_Valuation_Back
            // 
            this.lbl_Valuation_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Valuation_Back.AutoEllipsis = true;
            this.lbl_Valuation_Back.Location = new System.Drawing.Point(3, 52);
            this.lbl_Valuation_Back.Name = "lbl_Valuation_Back";
            this.lbl_Valuation_Back.Size = new System.Drawing.Size(495, 23);
            this.lbl_Valuation_Back.TabIndex = 14;
            this.lbl_Valuation_Back.Text = "Back postings";
            this.lbl_Valuation_Back.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Valuation_Back.TextID = 0;
            this.lbl_Valuation_Back.TooltipText = "";
            // 
            // budget
            // 
            this.budget.Controls.Add(this.chbEnableAutoDistribution);
            this.budget.Controls.Add(this.lineBudget);
            this.budget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.budget.Location = new System.Drawing.Point(0, 0);
            this.budget.Name = "budget";
            this.budget.Size = new System.Drawing.Size(501, 494);
            this.budget.TabIndex = 0;
            this.budget.TabStop = false;
            this.budget.Text = "budget";
            // 
            // moneyTransaction
            // 
            this.moneyTransaction.Controls.Add(this.chbAutoVatAssignment);
            this.moneyTransaction.Controls.Add(this.lineMoneyTransaction);
            this.moneyTransaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moneyTransaction.Location = new System.Drawing.Point(0, 0);
            this.moneyTransaction.Name = "moneyTransaction";
            this.moneyTransaction.Size = new System.Drawing.Size(501, 494);
            this.moneyTransaction.TabIndex = 0;
            this.moneyTransaction.TabStop = false;
            this.moneyTransaction.Text = "moneyTransaction";
            // 
            // infoProvider
            // 
            this.infoProvider.ContainerControl = this;
            // 
            // infoProvider2
            // 
            this.infoProvider2.ContainerControl = this;
            // 
            // lineMoneyTransaction
            // 
            this.lineMoneyTransaction.Caption = "Money Transaction";
            this.lineMoneyTransaction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineMoneyTransaction.ForeColor = System.Drawing.Color.Blue;
            this.lineMoneyTransaction.LineColor = System.Drawing.Color.LightGray;
            this.lineMoneyTransaction.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineMoneyTransaction.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineMoneyTransaction.LineWidth = 1;
            this.lineMoneyTransaction.Location = new System.Drawing.Point(0, 0);
            this.lineMoneyTransaction.Name = "lineMoneyTransaction";
            this.lineMoneyTransaction.Size = new System.Drawing.Size(501, 18);
            this.lineMoneyTransaction.Text = "Money Transaction";
            this.lineMoneyTransaction.TextID = 0;
            // 
            // lineBudget
            // 
            this.lineBudget.Caption = "Budget";
            this.lineBudget.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineBudget.ForeColor = System.Drawing.Color.Blue;
            this.lineBudget.LineColor = System.Drawing.Color.LightGray;
            this.lineBudget.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineBudget.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineBudget.LineWidth = 1;
            this.lineBudget.Location = new System.Drawing.Point(0, 0);
            this.lineBudget.Name = "lineBudget";
            this.lineBudget.Size = new System.Drawing.Size(501, 18);
            this.lineBudget.Text = "Budget";
            this.lineBudget.TextID = 0;
            // 
            // chbEnableAutoDistribution
            // 
            this.chbEnableAutoDistribution.AutoSize = true;
            this.chbEnableAutoDistribution.Checked = true;
            this.chbEnableAutoDistribution.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbEnableAutoDistribution.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chbEnableAutoDistribution.Location = new System.Drawing.Point(12, 24);
            this.chbEnableAutoDistribution.Name = "chbEnableAutoDistribution";
            this.chbEnableAutoDistribution.Size = new System.Drawing.Size(142, 18);
            this.chbEnableAutoDistribution.TabIndex = 32;
            this.chbEnableAutoDistribution.TabStop = false;
            this.chbEnableAutoDistribution.Text = "Enable auto distribution";
            this.chbEnableAutoDistribution.TextID = 0;
            // 
            // chbAutoVatAssignment
            // 
            this.chbAutoVatAssignment.AutoSize = true;
            this.chbAutoVatAssignment.Checked = true;
            this.chbAutoVatAssignment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbAutoVatAssignment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chbAutoVatAssignment.Location = new System.Drawing.Point(12, 24);
            this.chbAutoVatAssignment.Name = "chbAutoVatAssignment";
            this.chbAutoVatAssignment.Size = new System.Drawing.Size(134, 18);
            this.chbAutoVatAssignment.TabIndex = 33;
            this.chbAutoVatAssignment.TabStop = false;
            this.chbAutoVatAssignment.Text = "Auto VAT assignment";
            this.chbAutoVatAssignment.TextID = 0;
            // 
            // TzFormDefaults
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.tvp);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.pn_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "TzFormDefaults";
            this.Text = "Defaults";
            this.pn_Bottom.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.debtor.ResumeLayout(false);
            this.debtor.PerformLayout();
            this.panelDebtorProposal2.ResumeLayout(false);
            this.panelDebtorProposal2.PerformLayout();
            this.panelDebtorProposal1.ResumeLayout(false);
            this.panelDebtorProposal1.PerformLayout();
            this.creditor.ResumeLayout(false);
            this.creditor.PerformLayout();
            this.panelCreditorProposal2.ResumeLayout(false);
            this.panelCreditorProposal2.PerformLayout();
            this.panelCreditorProposal1.ResumeLayout(false);
            this.panelCreditorProposal1.PerformLayout();
            this.e_invoices.ResumeLayout(false);
            this.automaticTransaction.ResumeLayout(false);
            this.payment.ResumeLayout(false);
            this.automaticTexts.ResumeLayout(false);
            this.automaticTexts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_AutoText)).EndInit();
            this.defaultTexts.ResumeLayout(false);
            this.reminderText.ResumeLayout(false);
            this.reconciliationSettings.ResumeLayout(false);
            this.reconciliationSettings.PerformLayout();
            this.invoice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_Invoice)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.prepayment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_PrePayment)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.manual_payment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_Manual)).EndInit();
            this.tlp_ManualPayment.ResumeLayout(false);
            this.tlp_ManualPayment.PerformLayout();
            this.payment_run.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_PaymentRun)).EndInit();
            this.tlp_Run.ResumeLayout(false);
            this.tlp_Run.PerformLayout();
            this.camt_ref_settings.ResumeLayout(false);
            this.camt_def_accounts.ResumeLayout(false);
            this.esr_payment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_ESR)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.lsv_payment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_LSV)).EndInit();
            this.tlp_LSV.ResumeLayout(false);
            this.tlp_LSV.PerformLayout();
            this.pain001.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Pain001)).EndInit();
            this.tlp_Pain001.ResumeLayout(false);
            this.tlp_Pain001.PerformLayout();
            this.pain008.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_defaultText_PAIN008)).EndInit();
            this.tlp_PAIN008.ResumeLayout(false);
            this.tlp_PAIN008.PerformLayout();
            this.automatic_transaction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Recurrent)).EndInit();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.valuation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_DefaultText_Valuation)).EndInit();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.budget.ResumeLayout(false);
            this.budget.PerformLayout();
            this.moneyTransaction.ResumeLayout(false);
            this.moneyTransaction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
