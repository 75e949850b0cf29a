namespace PelvaTor
{
    public partial class TzFormJoker : PelriDor.TzForm
    {
        private void InitializeComponent()
       {
           System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Invoice");
           System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Prepayment");
           System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Manual Payment");
           System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Payment Run");
           System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("DTA Payment");
           System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("EZAG Payment");
           System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("ESR Payment");
           System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("LSV Payment");
           System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("PAIN001");
           System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("PAIN008");
           System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Automatic Transaction");
           System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Valuation");
           this.tlp_PAIN008 = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_PAIN008_1 = new PelriDor.TzLabel();
           this.tb_PAIN008_1 = new PelriDor.TzTextBox();
           this.grid_defaultText_PAIN008 = new PelriDor.TzGrid();
           this.text_Recurrent_Auto = new PelriDor.TzTextBox();
           this.lbl_Recurrent_Back = new PelriDor.TzLabel();
           this.text_Recurrent_Back = new PelriDor.TzTextBox();
           this.lbl_Recurrent_Automatic = new PelriDor.TzLabel();
           this.grid_DefaultText_Recurrent = new PelriDor.TzGrid();
           this.lbl_Invoice_1_Text = new PelriDor.TzLabel();
           this.grid_defaultText_Invoice = new PelriDor.TzGrid();
           this.tb_Invoice_1 = new PelriDor.TzTextBox();
           this.lbl_Invoice_2 = new PelriDor.TzLabel();
           this.tb_Invoice_2 = new PelriDor.TzTextBox();
           this.lbl_PrePayment_1 = new PelriDor.TzLabel();
           this.grid_DefaultText_PrePayment = new PelriDor.TzGrid();
           this.tb_PrePayment1 = new PelriDor.TzTextBox();
           this.lbl_PrePayment_2 = new PelriDor.TzLabel();
           this.tb_PrePayment2 = new PelriDor.TzTextBox();
           this.grid_defaultText_Manual = new PelriDor.TzGrid();
           this.grid_defaultText_PaymentRun = new PelriDor.TzGrid();
           this.tlp_DTA = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_DTA_1 = new PelriDor.TzLabel();
           this.lbl_DTA_2 = new PelriDor.TzLabel();
           this.tb_dta_4 = new PelriDor.TzTextBox();
           this.tb_dta_1 = new PelriDor.TzTextBox();
           this.tb_dta_2 = new PelriDor.TzTextBox();
           this.lbl_DTA_4 = new PelriDor.TzLabel();
           this.lbl_DTA_3 = new PelriDor.TzLabel();
           this.tb_dta_3 = new PelriDor.TzTextBox();
           this.grid_defaultText_DTA = new PelriDor.TzGrid();
           this.tlp_Pain001 = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_Pain001_1 = new PelriDor.TzLabel();
           this.tb_pain001_1 = new PelriDor.TzTextBox();
           this.grid_DefaultText_Pain001 = new PelriDor.TzGrid();
           this.tlp_EZAG = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_EZAG_1 = new PelriDor.TzLabel();
           this.lbl_EZAG_2 = new PelriDor.TzLabel();
           this.tb_EZAG_4 = new PelriDor.TzTextBox();
           this.tb_EZAG_1 = new PelriDor.TzTextBox();
           this.tb_EZAG_2 = new PelriDor.TzTextBox();
           this.lbl_EZAG_4 = new PelriDor.TzLabel();
           this.lbl_EZAG_3 = new PelriDor.TzLabel();
           this.tb_EZAG_3 = new PelriDor.TzTextBox();
           this.grid_defaultText_EZAG = new PelriDor.TzGrid();
           this.grid_defaultText_ESR = new PelriDor.TzGrid();
           this.tlp_LSV = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_LSV_1 = new PelriDor.TzLabel();
           this.lbl_LSV_2 = new PelriDor.TzLabel();
           this.tb_LSV_4 = new PelriDor.TzTextBox();
           this.tb_LSV_3 = new PelriDor.TzTextBox();
           this.tb_LSV_1 = new PelriDor.TzTextBox();
           this.tb_LSV_2 = new PelriDor.TzTextBox();
           this.lbl_LSV_4 = new PelriDor.TzLabel();
           this.lbl_LSV_3 = new PelriDor.TzLabel();
           this.grid_defaultText_LSV = new PelriDor.TzGrid();
           this.pnl_Bottom = new System.Windows.Forms.Panel();
           this.btn_OK = new PelriDor.TzButton();
           this.btn_Cancel = new PelriDor.TzButton();
           this.tzGrid1 = new PelriDor.TzGrid();
           this.tzLabel1 = new PelriDor.TzLabel();
           this.tzLabel2 = new PelriDor.TzLabel();
           this.tzTextBox1 = new PelriDor.TzTextBox();
           this.tzTextBox2 = new PelriDor.TzTextBox();
           this.tzTextBox3 = new PelriDor.TzTextBox();
           this.tzTextBox4 = new PelriDor.TzTextBox();
           this.tzLabel3 = new PelriDor.TzLabel();
           this.tzLabel4 = new PelriDor.TzLabel();
           this.tzGrid2 = new PelriDor.TzGrid();
           this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
           this.tzGrid3 = new PelriDor.TzGrid();
           this.treeViewPanel = new TelbeNix.TreeViewPanel();
           this.invoice = new System.Windows.Forms.ScrollableControl();
           this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
           this.prepayment = new System.Windows.Forms.ScrollableControl();
           this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
           this.manual_payment = new System.Windows.Forms.ScrollableControl();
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
           this.dta_payment = new System.Windows.Forms.ScrollableControl();
           this.pain001 = new System.Windows.Forms.ScrollableControl();
           this.ezag_payment = new System.Windows.Forms.ScrollableControl();
           this.esr_payment = new System.Windows.Forms.ScrollableControl();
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
           this.pain008 = new System.Windows.Forms.ScrollableControl();
           this.automatic_transaction = new System.Windows.Forms.ScrollableControl();
           this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
           this.valuation = new System.Windows.Forms.ScrollableControl();
           this.grid_DefaultText_Valuation = new PelriDor.TzGrid();
           this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
           this.lbl_Valuation = new PelriDor.TzLabel();
           this.text_Valuation = new PelriDor.TzTextBox();
           this.text_Valuation_Back = new PelriDor.TzTextBox();
           this.lbl_Valuation_Back = new PelriDor.TzLabel();
           this.tlp_PAIN008.SuspendLayout();
           this.tlp_DTA.SuspendLayout();
           this.tlp_Pain001.SuspendLayout();
           this.tlp_EZAG.SuspendLayout();
           this.tlp_LSV.SuspendLayout();
           this.pnl_Bottom.SuspendLayout();
           this.tableLayoutPanel1.SuspendLayout();
           this.invoice.SuspendLayout();
           this.tableLayoutPanel2.SuspendLayout();
           this.prepayment.SuspendLayout();
           this.tableLayoutPanel3.SuspendLayout();
           this.manual_payment.SuspendLayout();
           this.tlp_ManualPayment.SuspendLayout();
           this.payment_run.SuspendLayout();
           this.tlp_Run.SuspendLayout();
           this.dta_payment.SuspendLayout();
           this.pain001.SuspendLayout();
           this.ezag_payment.SuspendLayout();
           this.esr_payment.SuspendLayout();
           this.tableLayoutPanel4.SuspendLayout();
           this.lsv_payment.SuspendLayout();
           this.pain008.SuspendLayout();
           this.automatic_transaction.SuspendLayout();
           this.tableLayoutPanel11.SuspendLayout();
           this.valuation.SuspendLayout();
           this.tableLayoutPanel12.SuspendLayout();
           this.SuspendLayout();
            // 
            // tlp_PAIN008
            // 
            this.tlp_PAIN008.ColumnCount = 1;
            this.tlp_PAIN008.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_PAIN008.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_PAIN008.Controls.Add(this.lbl_PAIN008_1, 0, 0);
            this.tlp_PAIN008.Controls.Add(this.tb_PAIN008_1, 0, 1);
            this.tlp_PAIN008.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_PAIN008.Location = new System.Drawing.Point(0, 403);
            this.tlp_PAIN008.Name = "tlp_PAIN008";
            this.tlp_PAIN008.RowCount = 4;
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_PAIN008.Size = new System.Drawing.Size(579, 92);
            this.tlp_PAIN008.TabIndex = 20;
            // 
            // lbl_PAIN008_1
            // 
            this.lbl_PAIN008_1.AutoEllipsis = true;
            this.lbl_PAIN008_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_PAIN008_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_PAIN008_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_PAIN008_1.Name = "lbl_PAIN008_1";
            this.lbl_PAIN008_1.Size = new System.Drawing.Size(577, 21);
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
            this.tb_PAIN008_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_PAIN008_1.Name = "tb_PAIN008_1";
            this.tb_PAIN008_1.Size = new System.Drawing.Size(577, 20);
            this.tb_PAIN008_1.TabIndex = 11;
            this.tb_PAIN008_1.WordWrap = false;
            // 
            // grid_defaultText_PAIN008
            // 
            this.grid_defaultText_PAIN008.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_PAIN008.AllowDelete = false;
            this.grid_defaultText_PAIN008.AllowDrop = true;
            this.grid_defaultText_PAIN008.AllowFiltering = false;
            this.grid_defaultText_PAIN008.AllowMultiSelect = true;
            this.grid_defaultText_PAIN008.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_PAIN008.Size = new System.Drawing.Size(579, 403);
            this.grid_defaultText_PAIN008.Sortable = true;
            this.grid_defaultText_PAIN008.TabIndex = 10;
            this.grid_defaultText_PAIN008.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_PAIN008.VirtualSorting = false;
            this.grid_defaultText_PAIN008.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // text_Recurrent_Auto
            // 
            this.text_Recurrent_Auto.AllowPaste = true;
            this.text_Recurrent_Auto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Recurrent_Auto.Location = new System.Drawing.Point(3, 28);
            this.text_Recurrent_Auto.Name = "text_Recurrent_Auto";
            this.text_Recurrent_Auto.Size = new System.Drawing.Size(573, 20);
            this.text_Recurrent_Auto.TabIndex = 6;
            this.text_Recurrent_Auto.WordWrap = false;
            // 
            // lbl_Recurrent_Back
            // 
            this.lbl_Recurrent_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Recurrent_Back.AutoEllipsis = true;
            this.lbl_Recurrent_Back.Location = new System.Drawing.Point(3, 52);
            this.lbl_Recurrent_Back.Name = "lbl_Recurrent_Back";
            this.lbl_Recurrent_Back.Size = new System.Drawing.Size(573, 23);
            this.lbl_Recurrent_Back.TabIndex = 9;
            this.lbl_Recurrent_Back.Text = "Back postings";
            this.lbl_Recurrent_Back.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Recurrent_Back.TextID = 0;
            this.lbl_Recurrent_Back.TooltipText = "";
            // 
            // text_Recurrent_Back
            // 
            this.text_Recurrent_Back.AllowPaste = true;
            this.text_Recurrent_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Recurrent_Back.Location = new System.Drawing.Point(3, 78);
            this.text_Recurrent_Back.Name = "text_Recurrent_Back";
            this.text_Recurrent_Back.Size = new System.Drawing.Size(573, 20);
            this.text_Recurrent_Back.TabIndex = 8;
            this.text_Recurrent_Back.WordWrap = false;
            // 
            // lbl_Recurrent_Automatic
            // 
            this.lbl_Recurrent_Automatic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Recurrent_Automatic.AutoEllipsis = true;
            this.lbl_Recurrent_Automatic.Location = new System.Drawing.Point(3, 2);
            this.lbl_Recurrent_Automatic.Name = "lbl_Recurrent_Automatic";
            this.lbl_Recurrent_Automatic.Size = new System.Drawing.Size(573, 23);
            this.lbl_Recurrent_Automatic.TabIndex = 7;
            this.lbl_Recurrent_Automatic.Text = "Automatic postings";
            this.lbl_Recurrent_Automatic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Recurrent_Automatic.TextID = 0;
            this.lbl_Recurrent_Automatic.TooltipText = "";
            // 
            // grid_DefaultText_Recurrent
            // 
            this.grid_DefaultText_Recurrent.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_Recurrent.AllowDelete = false;
            this.grid_DefaultText_Recurrent.AllowDrop = true;
            this.grid_DefaultText_Recurrent.AllowFiltering = false;
            this.grid_DefaultText_Recurrent.AllowMultiSelect = true;
            this.grid_DefaultText_Recurrent.BackColor = System.Drawing.Color.White;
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
            this.grid_DefaultText_Recurrent.Size = new System.Drawing.Size(579, 395);
            this.grid_DefaultText_Recurrent.Sortable = true;
            this.grid_DefaultText_Recurrent.TabIndex = 2;
            this.grid_DefaultText_Recurrent.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Recurrent.VirtualSorting = false;
            this.grid_DefaultText_Recurrent.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // lbl_Invoice_1_Text
            // 
            this.lbl_Invoice_1_Text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Invoice_1_Text.AutoEllipsis = true;
            this.lbl_Invoice_1_Text.AutoSize = true;
            this.lbl_Invoice_1_Text.Location = new System.Drawing.Point(3, 12);
            this.lbl_Invoice_1_Text.Name = "lbl_Invoice_1_Text";
            this.lbl_Invoice_1_Text.Size = new System.Drawing.Size(573, 13);
            this.lbl_Invoice_1_Text.TabIndex = 14;
            this.lbl_Invoice_1_Text.Text = "Invoice Text";
            this.lbl_Invoice_1_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Invoice_1_Text.TextID = 0;
            this.lbl_Invoice_1_Text.TooltipText = "";
            // 
            // grid_defaultText_Invoice
            // 
            this.grid_defaultText_Invoice.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_Invoice.AllowDelete = false;
            this.grid_defaultText_Invoice.AllowDrop = true;
            this.grid_defaultText_Invoice.AllowFiltering = false;
            this.grid_defaultText_Invoice.AllowMultiSelect = true;
            this.grid_defaultText_Invoice.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_Invoice.Size = new System.Drawing.Size(579, 395);
            this.grid_defaultText_Invoice.Sortable = true;
            this.grid_defaultText_Invoice.TabIndex = 0;
            this.grid_defaultText_Invoice.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_Invoice.VirtualSorting = false;
            this.grid_defaultText_Invoice.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tb_Invoice_1
            // 
            this.tb_Invoice_1.AllowPaste = true;
            this.tb_Invoice_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Invoice_1.Location = new System.Drawing.Point(3, 28);
            this.tb_Invoice_1.Name = "tb_Invoice_1";
            this.tb_Invoice_1.Size = new System.Drawing.Size(573, 20);
            this.tb_Invoice_1.TabIndex = 10;
            this.tb_Invoice_1.WordWrap = false;
            // 
            // lbl_Invoice_2
            // 
            this.lbl_Invoice_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Invoice_2.AutoEllipsis = true;
            this.lbl_Invoice_2.AutoSize = true;
            this.lbl_Invoice_2.Location = new System.Drawing.Point(3, 62);
            this.lbl_Invoice_2.Name = "lbl_Invoice_2";
            this.lbl_Invoice_2.Size = new System.Drawing.Size(573, 13);
            this.lbl_Invoice_2.TabIndex = 16;
            this.lbl_Invoice_2.Text = "Invoice Text";
            this.lbl_Invoice_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Invoice_2.TextID = 0;
            this.lbl_Invoice_2.TooltipText = "";
            // 
            // tb_Invoice_2
            // 
            this.tb_Invoice_2.AllowPaste = true;
            this.tb_Invoice_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Invoice_2.Location = new System.Drawing.Point(3, 78);
            this.tb_Invoice_2.Name = "tb_Invoice_2";
            this.tb_Invoice_2.Size = new System.Drawing.Size(573, 20);
            this.tb_Invoice_2.TabIndex = 15;
            this.tb_Invoice_2.WordWrap = false;
            // 
            // lbl_PrePayment_1
            // 
            this.lbl_PrePayment_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PrePayment_1.AutoEllipsis = true;
            this.lbl_PrePayment_1.AutoSize = true;
            this.lbl_PrePayment_1.Location = new System.Drawing.Point(3, 12);
            this.lbl_PrePayment_1.Name = "lbl_PrePayment_1";
            this.lbl_PrePayment_1.Size = new System.Drawing.Size(573, 13);
            this.lbl_PrePayment_1.TabIndex = 19;
            this.lbl_PrePayment_1.Text = "Prepayment Text";
            this.lbl_PrePayment_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrePayment_1.TextID = 0;
            this.lbl_PrePayment_1.TooltipText = "";
            // 
            // grid_DefaultText_PrePayment
            // 
            this.grid_DefaultText_PrePayment.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_PrePayment.AllowDelete = false;
            this.grid_DefaultText_PrePayment.AllowDrop = true;
            this.grid_DefaultText_PrePayment.AllowFiltering = false;
            this.grid_DefaultText_PrePayment.AllowMultiSelect = true;
            this.grid_DefaultText_PrePayment.BackColor = System.Drawing.Color.White;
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
            this.grid_DefaultText_PrePayment.Size = new System.Drawing.Size(579, 395);
            this.grid_DefaultText_PrePayment.Sortable = true;
            this.grid_DefaultText_PrePayment.TabIndex = 17;
            this.grid_DefaultText_PrePayment.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_PrePayment.VirtualSorting = false;
            this.grid_DefaultText_PrePayment.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tb_PrePayment1
            // 
            this.tb_PrePayment1.AllowPaste = true;
            this.tb_PrePayment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PrePayment1.Location = new System.Drawing.Point(3, 28);
            this.tb_PrePayment1.Name = "tb_PrePayment1";
            this.tb_PrePayment1.Size = new System.Drawing.Size(573, 20);
            this.tb_PrePayment1.TabIndex = 18;
            this.tb_PrePayment1.WordWrap = false;
            // 
            // lbl_PrePayment_2
            // 
            this.lbl_PrePayment_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PrePayment_2.AutoEllipsis = true;
            this.lbl_PrePayment_2.AutoSize = true;
            this.lbl_PrePayment_2.Location = new System.Drawing.Point(3, 62);
            this.lbl_PrePayment_2.Name = "lbl_PrePayment_2";
            this.lbl_PrePayment_2.Size = new System.Drawing.Size(573, 13);
            this.lbl_PrePayment_2.TabIndex = 21;
            this.lbl_PrePayment_2.Text = "Prepayment Text";
            this.lbl_PrePayment_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrePayment_2.TextID = 0;
            this.lbl_PrePayment_2.TooltipText = "";
            // 
            // tb_PrePayment2
            // 
            this.tb_PrePayment2.AllowPaste = true;
            this.tb_PrePayment2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PrePayment2.Location = new System.Drawing.Point(3, 78);
            this.tb_PrePayment2.Name = "tb_PrePayment2";
            this.tb_PrePayment2.Size = new System.Drawing.Size(573, 20);
            this.tb_PrePayment2.TabIndex = 20;
            this.tb_PrePayment2.WordWrap = false;
            // 
            // grid_defaultText_Manual
            // 
            this.grid_defaultText_Manual.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_Manual.AllowDelete = false;
            this.grid_defaultText_Manual.AllowDrop = true;
            this.grid_defaultText_Manual.AllowFiltering = false;
            this.grid_defaultText_Manual.AllowMultiSelect = true;
            this.grid_defaultText_Manual.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_Manual.Size = new System.Drawing.Size(579, 350);
            this.grid_defaultText_Manual.Sortable = true;
            this.grid_defaultText_Manual.TabIndex = 1;
            this.grid_defaultText_Manual.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_Manual.VirtualSorting = false;
            this.grid_defaultText_Manual.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // grid_defaultText_PaymentRun
            // 
            this.grid_defaultText_PaymentRun.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_PaymentRun.AllowDelete = false;
            this.grid_defaultText_PaymentRun.AllowDrop = true;
            this.grid_defaultText_PaymentRun.AllowFiltering = false;
            this.grid_defaultText_PaymentRun.AllowMultiSelect = true;
            this.grid_defaultText_PaymentRun.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_PaymentRun.Size = new System.Drawing.Size(579, 350);
            this.grid_defaultText_PaymentRun.Sortable = true;
            this.grid_defaultText_PaymentRun.TabIndex = 1;
            this.grid_defaultText_PaymentRun.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_PaymentRun.VirtualSorting = false;
            this.grid_defaultText_PaymentRun.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tlp_DTA
            // 
            this.tlp_DTA.ColumnCount = 2;
            this.tlp_DTA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_DTA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_DTA.Controls.Add(this.lbl_DTA_1, 0, 0);
            this.tlp_DTA.Controls.Add(this.lbl_DTA_2, 1, 0);
            this.tlp_DTA.Controls.Add(this.tb_dta_4, 1, 3);
            this.tlp_DTA.Controls.Add(this.tb_dta_1, 0, 1);
            this.tlp_DTA.Controls.Add(this.tb_dta_2, 1, 1);
            this.tlp_DTA.Controls.Add(this.lbl_DTA_4, 1, 2);
            this.tlp_DTA.Controls.Add(this.lbl_DTA_3, 0, 2);
            this.tlp_DTA.Controls.Add(this.tb_dta_3, 0, 3);
            this.tlp_DTA.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_DTA.Location = new System.Drawing.Point(0, 403);
            this.tlp_DTA.Name = "tlp_DTA";
            this.tlp_DTA.RowCount = 4;
            this.tlp_DTA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_DTA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_DTA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_DTA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_DTA.Size = new System.Drawing.Size(579, 92);
            this.tlp_DTA.TabIndex = 10;
            // 
            // lbl_DTA_1
            // 
            this.lbl_DTA_1.AutoEllipsis = true;
            this.lbl_DTA_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_DTA_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_DTA_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_DTA_1.Name = "lbl_DTA_1";
            this.lbl_DTA_1.Size = new System.Drawing.Size(287, 21);
            this.lbl_DTA_1.TabIndex = 6;
            this.lbl_DTA_1.Text = "record 1";
            this.lbl_DTA_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DTA_1.TextID = 0;
            this.lbl_DTA_1.TooltipText = "";
            // 
            // lbl_DTA_2
            // 
            this.lbl_DTA_2.AutoEllipsis = true;
            this.lbl_DTA_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_DTA_2.Location = new System.Drawing.Point(290, 1);
            this.lbl_DTA_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_DTA_2.Name = "lbl_DTA_2";
            this.lbl_DTA_2.Size = new System.Drawing.Size(288, 21);
            this.lbl_DTA_2.TabIndex = 8;
            this.lbl_DTA_2.Text = "record 2";
            this.lbl_DTA_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DTA_2.TextID = 0;
            this.lbl_DTA_2.TooltipText = "";
            // 
            // tb_dta_4
            // 
            this.tb_dta_4.AllowPaste = true;
            this.tb_dta_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_dta_4.Location = new System.Drawing.Point(290, 70);
            this.tb_dta_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_dta_4.Name = "tb_dta_4";
            this.tb_dta_4.Size = new System.Drawing.Size(288, 20);
            this.tb_dta_4.TabIndex = 5;
            this.tb_dta_4.WordWrap = false;
            // 
            // tb_dta_1
            // 
            this.tb_dta_1.AllowPaste = true;
            this.tb_dta_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_dta_1.Location = new System.Drawing.Point(1, 24);
            this.tb_dta_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_dta_1.Name = "tb_dta_1";
            this.tb_dta_1.Size = new System.Drawing.Size(287, 20);
            this.tb_dta_1.TabIndex = 2;
            this.tb_dta_1.WordWrap = false;
            // 
            // tb_dta_2
            // 
            this.tb_dta_2.AllowPaste = true;
            this.tb_dta_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_dta_2.Location = new System.Drawing.Point(290, 24);
            this.tb_dta_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_dta_2.Name = "tb_dta_2";
            this.tb_dta_2.Size = new System.Drawing.Size(288, 20);
            this.tb_dta_2.TabIndex = 3;
            this.tb_dta_2.WordWrap = false;
            // 
            // lbl_DTA_4
            // 
            this.lbl_DTA_4.AutoEllipsis = true;
            this.lbl_DTA_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_DTA_4.Location = new System.Drawing.Point(290, 47);
            this.lbl_DTA_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_DTA_4.Name = "lbl_DTA_4";
            this.lbl_DTA_4.Size = new System.Drawing.Size(288, 21);
            this.lbl_DTA_4.TabIndex = 9;
            this.lbl_DTA_4.Text = "record 4";
            this.lbl_DTA_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DTA_4.TextID = 0;
            this.lbl_DTA_4.TooltipText = "";
            // 
            // lbl_DTA_3
            // 
            this.lbl_DTA_3.AutoEllipsis = true;
            this.lbl_DTA_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_DTA_3.Location = new System.Drawing.Point(1, 47);
            this.lbl_DTA_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_DTA_3.Name = "lbl_DTA_3";
            this.lbl_DTA_3.Size = new System.Drawing.Size(287, 21);
            this.lbl_DTA_3.TabIndex = 7;
            this.lbl_DTA_3.Text = "record 3";
            this.lbl_DTA_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DTA_3.TextID = 0;
            this.lbl_DTA_3.TooltipText = "";
            // 
            // tb_dta_3
            // 
            this.tb_dta_3.AllowPaste = true;
            this.tb_dta_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_dta_3.Location = new System.Drawing.Point(1, 70);
            this.tb_dta_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_dta_3.Name = "tb_dta_3";
            this.tb_dta_3.Size = new System.Drawing.Size(287, 20);
            this.tb_dta_3.TabIndex = 4;
            this.tb_dta_3.WordWrap = false;
            // 
            // grid_defaultText_DTA
            // 
            this.grid_defaultText_DTA.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_DTA.AllowDelete = false;
            this.grid_defaultText_DTA.AllowDrop = true;
            this.grid_defaultText_DTA.AllowFiltering = false;
            this.grid_defaultText_DTA.AllowMultiSelect = true;
            this.grid_defaultText_DTA.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_DTA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_DTA.CanAddNewRow = false;
            this.grid_defaultText_DTA.CanSearch = false;
            this.grid_defaultText_DTA.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_DTA.ConfigActive = true;
            this.grid_defaultText_DTA.ConfirmDelete = true;
            this.grid_defaultText_DTA.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_DTA.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_DTA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_DTA.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_DTA.FirstVisibleRowNumber = 0;
            this.grid_defaultText_DTA.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_DTA.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_DTA.Name = "grid_defaultText_DTA";
            this.grid_defaultText_DTA.ReadOnly = true;
            this.grid_defaultText_DTA.RowsCount = 0;
            this.grid_defaultText_DTA.RowsCountToSendRequest = 5;
            this.grid_defaultText_DTA.ShowExportExcel = true;
            this.grid_defaultText_DTA.Size = new System.Drawing.Size(579, 403);
            this.grid_defaultText_DTA.Sortable = true;
            this.grid_defaultText_DTA.TabIndex = 1;
            this.grid_defaultText_DTA.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_DTA.VirtualSorting = false;
            this.grid_defaultText_DTA.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tlp_Pain001
            // 
            this.tlp_Pain001.ColumnCount = 1;
            this.tlp_Pain001.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Pain001.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Pain001.Controls.Add(this.lbl_Pain001_1, 0, 0);
            this.tlp_Pain001.Controls.Add(this.tb_pain001_1, 0, 1);
            this.tlp_Pain001.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_Pain001.Location = new System.Drawing.Point(0, 403);
            this.tlp_Pain001.Name = "tlp_Pain001";
            this.tlp_Pain001.RowCount = 4;
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_Pain001.Size = new System.Drawing.Size(579, 92);
            this.tlp_Pain001.TabIndex = 11;
            // 
            // lbl_Pain001_1
            // 
            this.lbl_Pain001_1.AutoEllipsis = true;
            this.lbl_Pain001_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Pain001_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_Pain001_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_Pain001_1.Name = "lbl_Pain001_1";
            this.lbl_Pain001_1.Size = new System.Drawing.Size(577, 21);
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
            this.tb_pain001_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_pain001_1.MaxLength = 140;
            this.tb_pain001_1.Name = "tb_pain001_1";
            this.tb_pain001_1.Size = new System.Drawing.Size(577, 20);
            this.tb_pain001_1.TabIndex = 2;
            this.tb_pain001_1.WordWrap = false;
            // 
            // grid_DefaultText_Pain001
            // 
            this.grid_DefaultText_Pain001.ActivateFirstCellOnEnter = true;
            this.grid_DefaultText_Pain001.AllowDelete = false;
            this.grid_DefaultText_Pain001.AllowDrop = true;
            this.grid_DefaultText_Pain001.AllowFiltering = false;
            this.grid_DefaultText_Pain001.AllowMultiSelect = true;
            this.grid_DefaultText_Pain001.BackColor = System.Drawing.Color.White;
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
            this.grid_DefaultText_Pain001.Size = new System.Drawing.Size(579, 403);
            this.grid_DefaultText_Pain001.Sortable = true;
            this.grid_DefaultText_Pain001.TabIndex = 2;
            this.grid_DefaultText_Pain001.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Pain001.VirtualSorting = false;
            this.grid_DefaultText_Pain001.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tlp_EZAG
            // 
            this.tlp_EZAG.ColumnCount = 2;
            this.tlp_EZAG.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_EZAG.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_EZAG.Controls.Add(this.lbl_EZAG_1, 0, 0);
            this.tlp_EZAG.Controls.Add(this.lbl_EZAG_2, 1, 0);
            this.tlp_EZAG.Controls.Add(this.tb_EZAG_4, 1, 3);
            this.tlp_EZAG.Controls.Add(this.tb_EZAG_1, 0, 1);
            this.tlp_EZAG.Controls.Add(this.tb_EZAG_2, 1, 1);
            this.tlp_EZAG.Controls.Add(this.lbl_EZAG_4, 1, 2);
            this.tlp_EZAG.Controls.Add(this.lbl_EZAG_3, 0, 2);
            this.tlp_EZAG.Controls.Add(this.tb_EZAG_3, 0, 3);
            this.tlp_EZAG.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp_EZAG.Location = new System.Drawing.Point(0, 403);
            this.tlp_EZAG.Name = "tlp_EZAG";
            this.tlp_EZAG.RowCount = 4;
            this.tlp_EZAG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_EZAG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_EZAG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_EZAG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_EZAG.Size = new System.Drawing.Size(579, 92);
            this.tlp_EZAG.TabIndex = 19;
            // 
            // lbl_EZAG_1
            // 
            this.lbl_EZAG_1.AutoEllipsis = true;
            this.lbl_EZAG_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_EZAG_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_EZAG_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_EZAG_1.Name = "lbl_EZAG_1";
            this.lbl_EZAG_1.Size = new System.Drawing.Size(287, 21);
            this.lbl_EZAG_1.TabIndex = 15;
            this.lbl_EZAG_1.Text = "record 1";
            this.lbl_EZAG_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_EZAG_1.TextID = 0;
            this.lbl_EZAG_1.TooltipText = "";
            // 
            // lbl_EZAG_2
            // 
            this.lbl_EZAG_2.AutoEllipsis = true;
            this.lbl_EZAG_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_EZAG_2.Location = new System.Drawing.Point(290, 1);
            this.lbl_EZAG_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_EZAG_2.Name = "lbl_EZAG_2";
            this.lbl_EZAG_2.Size = new System.Drawing.Size(288, 21);
            this.lbl_EZAG_2.TabIndex = 17;
            this.lbl_EZAG_2.Text = "record 2";
            this.lbl_EZAG_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_EZAG_2.TextID = 0;
            this.lbl_EZAG_2.TooltipText = "";
            // 
            // tb_EZAG_4
            // 
            this.tb_EZAG_4.AllowPaste = true;
            this.tb_EZAG_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_EZAG_4.Location = new System.Drawing.Point(290, 70);
            this.tb_EZAG_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_EZAG_4.Name = "tb_EZAG_4";
            this.tb_EZAG_4.Size = new System.Drawing.Size(288, 20);
            this.tb_EZAG_4.TabIndex = 14;
            this.tb_EZAG_4.WordWrap = false;
            // 
            // tb_EZAG_1
            // 
            this.tb_EZAG_1.AllowPaste = true;
            this.tb_EZAG_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_EZAG_1.Location = new System.Drawing.Point(1, 24);
            this.tb_EZAG_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_EZAG_1.Name = "tb_EZAG_1";
            this.tb_EZAG_1.Size = new System.Drawing.Size(287, 20);
            this.tb_EZAG_1.TabIndex = 11;
            this.tb_EZAG_1.WordWrap = false;
            // 
            // tb_EZAG_2
            // 
            this.tb_EZAG_2.AllowPaste = true;
            this.tb_EZAG_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_EZAG_2.Location = new System.Drawing.Point(290, 24);
            this.tb_EZAG_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_EZAG_2.Name = "tb_EZAG_2";
            this.tb_EZAG_2.Size = new System.Drawing.Size(288, 20);
            this.tb_EZAG_2.TabIndex = 12;
            this.tb_EZAG_2.WordWrap = false;
            // 
            // lbl_EZAG_4
            // 
            this.lbl_EZAG_4.AutoEllipsis = true;
            this.lbl_EZAG_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_EZAG_4.Location = new System.Drawing.Point(290, 47);
            this.lbl_EZAG_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_EZAG_4.Name = "lbl_EZAG_4";
            this.lbl_EZAG_4.Size = new System.Drawing.Size(288, 21);
            this.lbl_EZAG_4.TabIndex = 18;
            this.lbl_EZAG_4.Text = "record 4";
            this.lbl_EZAG_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_EZAG_4.TextID = 0;
            this.lbl_EZAG_4.TooltipText = "";
            // 
            // lbl_EZAG_3
            // 
            this.lbl_EZAG_3.AutoEllipsis = true;
            this.lbl_EZAG_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_EZAG_3.Location = new System.Drawing.Point(1, 47);
            this.lbl_EZAG_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_EZAG_3.Name = "lbl_EZAG_3";
            this.lbl_EZAG_3.Size = new System.Drawing.Size(287, 21);
            this.lbl_EZAG_3.TabIndex = 16;
            this.lbl_EZAG_3.Text = "record 3";
            this.lbl_EZAG_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_EZAG_3.TextID = 0;
            this.lbl_EZAG_3.TooltipText = "";
            // 
            // tb_EZAG_3
            // 
            this.tb_EZAG_3.AllowPaste = true;
            this.tb_EZAG_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_EZAG_3.Location = new System.Drawing.Point(1, 70);
            this.tb_EZAG_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_EZAG_3.Name = "tb_EZAG_3";
            this.tb_EZAG_3.Size = new System.Drawing.Size(287, 20);
            this.tb_EZAG_3.TabIndex = 13;
            this.tb_EZAG_3.WordWrap = false;
            // 
            // grid_defaultText_EZAG
            // 
            this.grid_defaultText_EZAG.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_EZAG.AllowDelete = false;
            this.grid_defaultText_EZAG.AllowDrop = true;
            this.grid_defaultText_EZAG.AllowFiltering = false;
            this.grid_defaultText_EZAG.AllowMultiSelect = true;
            this.grid_defaultText_EZAG.BackColor = System.Drawing.Color.White;
            this.grid_defaultText_EZAG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText_EZAG.CanAddNewRow = false;
            this.grid_defaultText_EZAG.CanSearch = false;
            this.grid_defaultText_EZAG.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_EZAG.ConfigActive = true;
            this.grid_defaultText_EZAG.ConfirmDelete = true;
            this.grid_defaultText_EZAG.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText_EZAG.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText_EZAG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText_EZAG.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText_EZAG.FirstVisibleRowNumber = 0;
            this.grid_defaultText_EZAG.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText_EZAG.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText_EZAG.Name = "grid_defaultText_EZAG";
            this.grid_defaultText_EZAG.ReadOnly = true;
            this.grid_defaultText_EZAG.RowsCount = 0;
            this.grid_defaultText_EZAG.RowsCountToSendRequest = 5;
            this.grid_defaultText_EZAG.ShowExportExcel = true;
            this.grid_defaultText_EZAG.Size = new System.Drawing.Size(579, 403);
            this.grid_defaultText_EZAG.Sortable = true;
            this.grid_defaultText_EZAG.TabIndex = 10;
            this.grid_defaultText_EZAG.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_EZAG.VirtualSorting = false;
            this.grid_defaultText_EZAG.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // grid_defaultText_ESR
            // 
            this.grid_defaultText_ESR.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_ESR.AllowDelete = false;
            this.grid_defaultText_ESR.AllowDrop = true;
            this.grid_defaultText_ESR.AllowFiltering = false;
            this.grid_defaultText_ESR.AllowMultiSelect = true;
            this.grid_defaultText_ESR.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_ESR.Size = new System.Drawing.Size(579, 350);
            this.grid_defaultText_ESR.Sortable = true;
            this.grid_defaultText_ESR.TabIndex = 1;
            this.grid_defaultText_ESR.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_ESR.VirtualSorting = false;
            this.grid_defaultText_ESR.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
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
            this.tlp_LSV.Location = new System.Drawing.Point(0, 403);
            this.tlp_LSV.Name = "tlp_LSV";
            this.tlp_LSV.RowCount = 4;
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_LSV.Size = new System.Drawing.Size(579, 92);
            this.tlp_LSV.TabIndex = 20;
            // 
            // lbl_LSV_1
            // 
            this.lbl_LSV_1.AutoEllipsis = true;
            this.lbl_LSV_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_1.Location = new System.Drawing.Point(1, 1);
            this.lbl_LSV_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_LSV_1.Name = "lbl_LSV_1";
            this.lbl_LSV_1.Size = new System.Drawing.Size(287, 21);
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
            this.lbl_LSV_2.Location = new System.Drawing.Point(290, 1);
            this.lbl_LSV_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_LSV_2.Name = "lbl_LSV_2";
            this.lbl_LSV_2.Size = new System.Drawing.Size(288, 21);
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
            this.tb_LSV_4.Location = new System.Drawing.Point(290, 70);
            this.tb_LSV_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_LSV_4.Name = "tb_LSV_4";
            this.tb_LSV_4.Size = new System.Drawing.Size(288, 20);
            this.tb_LSV_4.TabIndex = 14;
            this.tb_LSV_4.WordWrap = false;
            // 
            // tb_LSV_3
            // 
            this.tb_LSV_3.AllowPaste = true;
            this.tb_LSV_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_3.Location = new System.Drawing.Point(1, 70);
            this.tb_LSV_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_LSV_3.Name = "tb_LSV_3";
            this.tb_LSV_3.Size = new System.Drawing.Size(287, 20);
            this.tb_LSV_3.TabIndex = 13;
            this.tb_LSV_3.WordWrap = false;
            // 
            // tb_LSV_1
            // 
            this.tb_LSV_1.AllowPaste = true;
            this.tb_LSV_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_1.Location = new System.Drawing.Point(1, 24);
            this.tb_LSV_1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_LSV_1.Name = "tb_LSV_1";
            this.tb_LSV_1.Size = new System.Drawing.Size(287, 20);
            this.tb_LSV_1.TabIndex = 11;
            this.tb_LSV_1.WordWrap = false;
            // 
            // tb_LSV_2
            // 
            this.tb_LSV_2.AllowPaste = true;
            this.tb_LSV_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LSV_2.Location = new System.Drawing.Point(290, 24);
            this.tb_LSV_2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tb_LSV_2.Name = "tb_LSV_2";
            this.tb_LSV_2.Size = new System.Drawing.Size(288, 20);
            this.tb_LSV_2.TabIndex = 12;
            this.tb_LSV_2.WordWrap = false;
            // 
            // lbl_LSV_4
            // 
            this.lbl_LSV_4.AutoEllipsis = true;
            this.lbl_LSV_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_LSV_4.Location = new System.Drawing.Point(290, 47);
            this.lbl_LSV_4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_LSV_4.Name = "lbl_LSV_4";
            this.lbl_LSV_4.Size = new System.Drawing.Size(288, 21);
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
            this.lbl_LSV_3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.lbl_LSV_3.Name = "lbl_LSV_3";
            this.lbl_LSV_3.Size = new System.Drawing.Size(287, 21);
            this.lbl_LSV_3.TabIndex = 16;
            this.lbl_LSV_3.Text = "record 3";
            this.lbl_LSV_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LSV_3.TextID = 0;
            this.lbl_LSV_3.TooltipText = "";
            // 
            // grid_defaultText_LSV
            // 
            this.grid_defaultText_LSV.ActivateFirstCellOnEnter = true;
            this.grid_defaultText_LSV.AllowDelete = false;
            this.grid_defaultText_LSV.AllowDrop = true;
            this.grid_defaultText_LSV.AllowFiltering = false;
            this.grid_defaultText_LSV.AllowMultiSelect = true;
            this.grid_defaultText_LSV.BackColor = System.Drawing.Color.White;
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
            this.grid_defaultText_LSV.Size = new System.Drawing.Size(579, 403);
            this.grid_defaultText_LSV.Sortable = true;
            this.grid_defaultText_LSV.TabIndex = 10;
            this.grid_defaultText_LSV.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText_LSV.VirtualSorting = false;
            this.grid_defaultText_LSV.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 505);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(784, 56);
            this.pnl_Bottom.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(608, 16);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(696, 16);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tzGrid1
            // 
            this.tzGrid1.ActivateFirstCellOnEnter = true;
            this.tzGrid1.AllowDelete = false;
            this.tzGrid1.AllowDrop = true;
            this.tzGrid1.AllowFiltering = false;
            this.tzGrid1.AllowMultiSelect = true;
            this.tzGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tzGrid1.BackColor = System.Drawing.Color.White;
            this.tzGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tzGrid1.CanAddNewRow = false;
            this.tzGrid1.CanSearch = false;
            this.tzGrid1.ColumnBackColor = System.Drawing.Color.LightGray;
            this.tzGrid1.ConfigActive = true;
            this.tzGrid1.ConfirmDelete = true;
            this.tzGrid1.CopyCellVisibleWhenCreateNewRow = false;
            this.tzGrid1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tzGrid1.DoNotShowCaptionCreateNewRow = false;
            this.tzGrid1.FirstVisibleRowNumber = 0;
            this.tzGrid1.LineColor = System.Drawing.Color.LightGray;
            this.tzGrid1.Location = new System.Drawing.Point(8, 8);
            this.tzGrid1.Name = "tzGrid1";
            this.tzGrid1.ReadOnly = true;
            this.tzGrid1.RowsCount = 0;
            this.tzGrid1.RowsCountToSendRequest = 5;
            this.tzGrid1.ShowExportExcel = true;
            this.tzGrid1.Size = new System.Drawing.Size(686, 134);
            this.tzGrid1.Sortable = true;
            this.tzGrid1.TabIndex = 10;
            this.tzGrid1.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.tzGrid1.VirtualSorting = false;
            // 
            // tzLabel1
            // 
            this.tzLabel1.AutoEllipsis = true;
            this.tzLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzLabel1.Location = new System.Drawing.Point(1, 1);
            this.tzLabel1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzLabel1.Name = "tzLabel1";
            this.tzLabel1.Size = new System.Drawing.Size(355, 21);
            this.tzLabel1.TabIndex = 15;
            this.tzLabel1.Text = "record 1";
            this.tzLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tzLabel1.TextID = 0;
            this.tzLabel1.TooltipText = "";
            // 
            // tzLabel2
            // 
            this.tzLabel2.AutoEllipsis = true;
            this.tzLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzLabel2.Location = new System.Drawing.Point(358, 1);
            this.tzLabel2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzLabel2.Name = "tzLabel2";
            this.tzLabel2.Size = new System.Drawing.Size(356, 21);
            this.tzLabel2.TabIndex = 17;
            this.tzLabel2.Text = "record 2";
            this.tzLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tzLabel2.TextID = 0;
            this.tzLabel2.TooltipText = "";
            // 
            // tzTextBox1
            // 
            this.tzTextBox1.AllowPaste = true;
            this.tzTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzTextBox1.Location = new System.Drawing.Point(358, 70);
            this.tzTextBox1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzTextBox1.Name = "tzTextBox1";
            this.tzTextBox1.Size = new System.Drawing.Size(356, 20);
            this.tzTextBox1.TabIndex = 14;
            this.tzTextBox1.WordWrap = false;
            // 
            // tzTextBox2
            // 
            this.tzTextBox2.AllowPaste = true;
            this.tzTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzTextBox2.Location = new System.Drawing.Point(1, 70);
            this.tzTextBox2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzTextBox2.Name = "tzTextBox2";
            this.tzTextBox2.Size = new System.Drawing.Size(355, 20);
            this.tzTextBox2.TabIndex = 13;
            this.tzTextBox2.WordWrap = false;
            // 
            // tzTextBox3
            // 
            this.tzTextBox3.AllowPaste = true;
            this.tzTextBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzTextBox3.Location = new System.Drawing.Point(1, 24);
            this.tzTextBox3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzTextBox3.Name = "tzTextBox3";
            this.tzTextBox3.Size = new System.Drawing.Size(355, 20);
            this.tzTextBox3.TabIndex = 11;
            this.tzTextBox3.WordWrap = false;
            // 
            // tzTextBox4
            // 
            this.tzTextBox4.AllowPaste = true;
            this.tzTextBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzTextBox4.Location = new System.Drawing.Point(358, 24);
            this.tzTextBox4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzTextBox4.Name = "tzTextBox4";
            this.tzTextBox4.Size = new System.Drawing.Size(356, 20);
            this.tzTextBox4.TabIndex = 12;
            this.tzTextBox4.WordWrap = false;
            // 
            // tzLabel3
            // 
            this.tzLabel3.AutoEllipsis = true;
            this.tzLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzLabel3.Location = new System.Drawing.Point(358, 47);
            this.tzLabel3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzLabel3.Name = "tzLabel3";
            this.tzLabel3.Size = new System.Drawing.Size(356, 21);
            this.tzLabel3.TabIndex = 18;
            this.tzLabel3.Text = "record 4";
            this.tzLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tzLabel3.TextID = 0;
            this.tzLabel3.TooltipText = "";
            // 
            // tzLabel4
            // 
            this.tzLabel4.AutoEllipsis = true;
            this.tzLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tzLabel4.Location = new System.Drawing.Point(1, 47);
            this.tzLabel4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tzLabel4.Name = "tzLabel4";
            this.tzLabel4.Size = new System.Drawing.Size(355, 21);
            this.tzLabel4.TabIndex = 16;
            this.tzLabel4.Text = "record 3";
            this.tzLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tzLabel4.TextID = 0;
            this.tzLabel4.TooltipText = "";
            // 
            // tzGrid2
            // 
            this.tzGrid2.ActivateFirstCellOnEnter = true;
            this.tzGrid2.AllowDelete = false;
            this.tzGrid2.AllowDrop = true;
            this.tzGrid2.AllowFiltering = false;
            this.tzGrid2.AllowMultiSelect = true;
            this.tzGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tzGrid2.BackColor = System.Drawing.Color.White;
            this.tzGrid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tzGrid2.CanAddNewRow = false;
            this.tzGrid2.CanSearch = false;
            this.tzGrid2.ColumnBackColor = System.Drawing.Color.LightGray;
            this.tzGrid2.ConfigActive = true;
            this.tzGrid2.ConfirmDelete = true;
            this.tzGrid2.CopyCellVisibleWhenCreateNewRow = false;
            this.tzGrid2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tzGrid2.DoNotShowCaptionCreateNewRow = false;
            this.tzGrid2.FirstVisibleRowNumber = 0;
            this.tzGrid2.LineColor = System.Drawing.Color.LightGray;
            this.tzGrid2.Location = new System.Drawing.Point(8, 8);
            this.tzGrid2.Name = "tzGrid2";
            this.tzGrid2.ReadOnly = true;
            this.tzGrid2.RowsCount = 0;
            this.tzGrid2.RowsCountToSendRequest = 5;
            this.tzGrid2.ShowExportExcel = true;
            this.tzGrid2.Size = new System.Drawing.Size(716, 134);
            this.tzGrid2.Sortable = true;
            this.tzGrid2.TabIndex = 10;
            this.tzGrid2.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.tzGrid2.VirtualSorting = false;
            this.tzGrid2.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.tzLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tzLabel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tzTextBox1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tzTextBox2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tzTextBox3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tzTextBox4, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tzLabel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tzLabel4, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 148);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(715, 92);
            this.tableLayoutPanel1.TabIndex = 20;
            // 
            // tzGrid3
            // 
            this.tzGrid3.ActivateFirstCellOnEnter = true;
            this.tzGrid3.AllowDelete = false;
            this.tzGrid3.AllowDrop = true;
            this.tzGrid3.AllowFiltering = false;
            this.tzGrid3.AllowMultiSelect = true;
            this.tzGrid3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tzGrid3.BackColor = System.Drawing.Color.White;
            this.tzGrid3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tzGrid3.CanAddNewRow = false;
            this.tzGrid3.CanSearch = false;
            this.tzGrid3.ColumnBackColor = System.Drawing.Color.LightGray;
            this.tzGrid3.ConfigActive = true;
            this.tzGrid3.ConfirmDelete = true;
            this.tzGrid3.CopyCellVisibleWhenCreateNewRow = false;
            this.tzGrid3.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tzGrid3.DoNotShowCaptionCreateNewRow = false;
            this.tzGrid3.FirstVisibleRowNumber = 0;
            this.tzGrid3.LineColor = System.Drawing.Color.LightGray;
            this.tzGrid3.Location = new System.Drawing.Point(8, 8);
            this.tzGrid3.Name = "tzGrid3";
            this.tzGrid3.ReadOnly = true;
            this.tzGrid3.RowsCount = 0;
            this.tzGrid3.RowsCountToSendRequest = 5;
            this.tzGrid3.ShowExportExcel = true;
            this.tzGrid3.Size = new System.Drawing.Size(716, 134);
            this.tzGrid3.Sortable = true;
            this.tzGrid3.TabIndex = 1;
            this.tzGrid3.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.tzGrid3.VirtualSorting = false;
            // 
            // treeViewPanel
            // 
            this.treeViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPanel.Location = new System.Drawing.Point(0, 0);
            this.treeViewPanel.Name = "treeViewPanel";
            treeNode1.Name = "invoice";
            treeNode1.Text = "Invoice";
            treeNode2.Name = "prepayment";
            treeNode2.Text = "Prepayment";
            treeNode3.Name = "manual_payment";
            treeNode3.Text = "Manual Payment";
            treeNode4.Name = "payment_run";
            treeNode4.Text = "Payment Run";
            treeNode5.Name = "dta_payment";
            treeNode5.Text = "DTA Payment";
            treeNode6.Name = "ezag_payment";
            treeNode6.Text = "EZAG Payment";
            treeNode7.Name = "esr_payment";
            treeNode7.Text = "ESR Payment";
            treeNode8.Name = "lsv_payment";
            treeNode8.Text = "LSV Payment";
            treeNode9.Name = "pain001";
            treeNode9.Text = "PAIN001";
            treeNode10.Name = "pain008";
            treeNode10.Text = "PAIN008";
            treeNode11.Name = "automatic_transaction";
            treeNode11.Text = "Automatic Transaction";
            treeNode12.Name = "valuation";
            treeNode12.Text = "Valuation";
            this.treeViewPanel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12});
            this.treeViewPanel.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.treeViewPanel.Panels.Add(this.invoice);
            this.treeViewPanel.Panels.Add(this.prepayment);
            this.treeViewPanel.Panels.Add(this.manual_payment);
            this.treeViewPanel.Panels.Add(this.payment_run);
            this.treeViewPanel.Panels.Add(this.dta_payment);
            this.treeViewPanel.Panels.Add(this.pain001);
            this.treeViewPanel.Panels.Add(this.ezag_payment);
            this.treeViewPanel.Panels.Add(this.esr_payment);
            this.treeViewPanel.Panels.Add(this.lsv_payment);
            this.treeViewPanel.Panels.Add(this.pain008);
            this.treeViewPanel.Panels.Add(this.automatic_transaction);
            this.treeViewPanel.Panels.Add(this.valuation);
            this.treeViewPanel.Size = new System.Drawing.Size(784, 505);
            this.treeViewPanel.SplitterDistance = 191;
            this.treeViewPanel.TabIndex = 2;
            // 
            // invoice
            // 
            this.invoice.Controls.Add(this.grid_defaultText_Invoice);
            this.invoice.Controls.Add(this.tableLayoutPanel2);
            this.invoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.invoice.Location = new System.Drawing.Point(0, 0);
            this.invoice.Name = "invoice";
            this.invoice.Size = new System.Drawing.Size(579, 495);
            this.invoice.TabIndex = 0;
            this.invoice.Text = "invoice";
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
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 395);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(579, 100);
            this.tableLayoutPanel2.TabIndex = 17;
            // 
            // prepayment
            // 
            this.prepayment.Controls.Add(this.grid_DefaultText_PrePayment);
            this.prepayment.Controls.Add(this.tableLayoutPanel3);
            this.prepayment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prepayment.Location = new System.Drawing.Point(0, 0);
            this.prepayment.Name = "prepayment";
            this.prepayment.Size = new System.Drawing.Size(579, 495);
            this.prepayment.TabIndex = 0;
            this.prepayment.Text = "prepayment";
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
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 395);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(579, 100);
            this.tableLayoutPanel3.TabIndex = 22;
            // 
            // manual_payment
            // 
            this.manual_payment.Controls.Add(this.grid_defaultText_Manual);
            this.manual_payment.Controls.Add(this.tlp_ManualPayment);
            this.manual_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manual_payment.Location = new System.Drawing.Point(0, 0);
            this.manual_payment.Name = "manual_payment";
            this.manual_payment.Size = new System.Drawing.Size(579, 495);
            this.manual_payment.TabIndex = 0;
            this.manual_payment.Text = "manual_payment";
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
            this.tlp_ManualPayment.Location = new System.Drawing.Point(0, 350);
            this.tlp_ManualPayment.Name = "tlp_ManualPayment";
            this.tlp_ManualPayment.RowCount = 6;
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_ManualPayment.Size = new System.Drawing.Size(579, 145);
            this.tlp_ManualPayment.TabIndex = 24;
            // 
            // tb_Manual_Difference
            // 
            this.tb_Manual_Difference.AllowPaste = true;
            this.tb_Manual_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_Manual_Difference.Name = "tb_Manual_Difference";
            this.tb_Manual_Difference.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_Difference.TabIndex = 30;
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
            this.tb_Manual_Posting.Name = "tb_Manual_Posting";
            this.tb_Manual_Posting.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_Posting.TabIndex = 16;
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
            this.tb_Manual_Other.Name = "tb_Manual_Other";
            this.tb_Manual_Other.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_Other.TabIndex = 22;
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
            this.tb_Manual_Discount.Name = "tb_Manual_Discount";
            this.tb_Manual_Discount.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_Discount.TabIndex = 27;
            this.tb_Manual_Discount.WordWrap = false;
            // 
            // tb_Manual_WriteOff
            // 
            this.tb_Manual_WriteOff.AllowPaste = true;
            this.tb_Manual_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_Manual_WriteOff.Name = "tb_Manual_WriteOff";
            this.tb_Manual_WriteOff.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_WriteOff.TabIndex = 28;
            this.tb_Manual_WriteOff.WordWrap = false;
            // 
            // tb_Manual_Fee
            // 
            this.tb_Manual_Fee.AllowPaste = true;
            this.tb_Manual_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Manual_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_Manual_Fee.Name = "tb_Manual_Fee";
            this.tb_Manual_Fee.Size = new System.Drawing.Size(373, 20);
            this.tb_Manual_Fee.TabIndex = 29;
            this.tb_Manual_Fee.WordWrap = false;
            // 
            // payment_run
            // 
            this.payment_run.Controls.Add(this.grid_defaultText_PaymentRun);
            this.payment_run.Controls.Add(this.tlp_Run);
            this.payment_run.Dock = System.Windows.Forms.DockStyle.Fill;
            this.payment_run.Location = new System.Drawing.Point(0, 0);
            this.payment_run.Name = "payment_run";
            this.payment_run.Size = new System.Drawing.Size(579, 495);
            this.payment_run.TabIndex = 0;
            this.payment_run.Text = "payment_run";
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
            this.tlp_Run.Location = new System.Drawing.Point(0, 350);
            this.tlp_Run.Name = "tlp_Run";
            this.tlp_Run.RowCount = 6;
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_Run.Size = new System.Drawing.Size(579, 145);
            this.tlp_Run.TabIndex = 29;
            // 
            // tb_Run_Difference
            // 
            this.tb_Run_Difference.AllowPaste = true;
            this.tb_Run_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_Run_Difference.Name = "tb_Run_Difference";
            this.tb_Run_Difference.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_Difference.TabIndex = 30;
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
            this.tb_Run_Posting.Name = "tb_Run_Posting";
            this.tb_Run_Posting.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_Posting.TabIndex = 16;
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
            this.tb_Run_Other.Name = "tb_Run_Other";
            this.tb_Run_Other.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_Other.TabIndex = 22;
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
            this.tb_Run_Discount.Name = "tb_Run_Discount";
            this.tb_Run_Discount.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_Discount.TabIndex = 27;
            this.tb_Run_Discount.WordWrap = false;
            // 
            // tb_Run_WriteOff
            // 
            this.tb_Run_WriteOff.AllowPaste = true;
            this.tb_Run_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_Run_WriteOff.Name = "tb_Run_WriteOff";
            this.tb_Run_WriteOff.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_WriteOff.TabIndex = 28;
            this.tb_Run_WriteOff.WordWrap = false;
            // 
            // tb_Run_Fee
            // 
            this.tb_Run_Fee.AllowPaste = true;
            this.tb_Run_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Run_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_Run_Fee.Name = "tb_Run_Fee";
            this.tb_Run_Fee.Size = new System.Drawing.Size(373, 20);
            this.tb_Run_Fee.TabIndex = 29;
            this.tb_Run_Fee.WordWrap = false;
            // 
            // dta_payment
            // 
            this.dta_payment.Controls.Add(this.grid_defaultText_DTA);
            this.dta_payment.Controls.Add(this.tlp_DTA);
            this.dta_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dta_payment.Location = new System.Drawing.Point(0, 0);
            this.dta_payment.Name = "dta_payment";
            this.dta_payment.Size = new System.Drawing.Size(579, 495);
            this.dta_payment.TabIndex = 0;
            this.dta_payment.Text = "dta_payment";
            // 
            // pain001
            // 
            this.pain001.Controls.Add(this.grid_DefaultText_Pain001);
            this.pain001.Controls.Add(this.tlp_Pain001);
            this.pain001.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pain001.Location = new System.Drawing.Point(0, 0);
            this.pain001.Name = "pain001";
            this.pain001.Size = new System.Drawing.Size(579, 495);
            this.pain001.TabIndex = 0;
            this.pain001.Text = "pain001";
            // 
            // ezag_payment
            // 
            this.ezag_payment.Controls.Add(this.grid_defaultText_EZAG);
            this.ezag_payment.Controls.Add(this.tlp_EZAG);
            this.ezag_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ezag_payment.Location = new System.Drawing.Point(0, 0);
            this.ezag_payment.Name = "ezag_payment";
            this.ezag_payment.Size = new System.Drawing.Size(579, 495);
            this.ezag_payment.TabIndex = 0;
            this.ezag_payment.Text = "ezag_payment";
            // 
            // esr_payment
            // 
            this.esr_payment.Controls.Add(this.grid_defaultText_ESR);
            this.esr_payment.Controls.Add(this.tableLayoutPanel4);
            this.esr_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.esr_payment.Location = new System.Drawing.Point(0, 0);
            this.esr_payment.Name = "esr_payment";
            this.esr_payment.Size = new System.Drawing.Size(579, 495);
            this.esr_payment.TabIndex = 0;
            this.esr_payment.Text = "esr_payment";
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
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 350);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 6;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(579, 145);
            this.tableLayoutPanel4.TabIndex = 31;
            // 
            // tb_ESR_Difference
            // 
            this.tb_ESR_Difference.AllowPaste = true;
            this.tb_ESR_Difference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Difference.Location = new System.Drawing.Point(203, 123);
            this.tb_ESR_Difference.Name = "tb_ESR_Difference";
            this.tb_ESR_Difference.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_Difference.TabIndex = 30;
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
            this.tb_ESR_Posting.Name = "tb_ESR_Posting";
            this.tb_ESR_Posting.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_Posting.TabIndex = 16;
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
            this.tb_ESR_Other.Name = "tb_ESR_Other";
            this.tb_ESR_Other.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_Other.TabIndex = 22;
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
            this.tb_ESR_Discount.Name = "tb_ESR_Discount";
            this.tb_ESR_Discount.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_Discount.TabIndex = 27;
            this.tb_ESR_Discount.WordWrap = false;
            // 
            // tb_ESR_WriteOff
            // 
            this.tb_ESR_WriteOff.AllowPaste = true;
            this.tb_ESR_WriteOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_WriteOff.Location = new System.Drawing.Point(203, 75);
            this.tb_ESR_WriteOff.Name = "tb_ESR_WriteOff";
            this.tb_ESR_WriteOff.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_WriteOff.TabIndex = 28;
            this.tb_ESR_WriteOff.WordWrap = false;
            // 
            // tb_ESR_Fee
            // 
            this.tb_ESR_Fee.AllowPaste = true;
            this.tb_ESR_Fee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ESR_Fee.Location = new System.Drawing.Point(203, 99);
            this.tb_ESR_Fee.Name = "tb_ESR_Fee";
            this.tb_ESR_Fee.Size = new System.Drawing.Size(373, 20);
            this.tb_ESR_Fee.TabIndex = 29;
            this.tb_ESR_Fee.WordWrap = false;
            // 
            // lsv_payment
            // 
            this.lsv_payment.Controls.Add(this.grid_defaultText_LSV);
            this.lsv_payment.Controls.Add(this.tlp_LSV);
            this.lsv_payment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsv_payment.Location = new System.Drawing.Point(0, 0);
            this.lsv_payment.Name = "lsv_payment";
            this.lsv_payment.Size = new System.Drawing.Size(579, 495);
            this.lsv_payment.TabIndex = 0;
            this.lsv_payment.Text = "lsv_payment";
            // 
            // pain008
            // 
            this.pain008.Controls.Add(this.grid_defaultText_PAIN008);
            this.pain008.Controls.Add(this.tlp_PAIN008);
            this.pain008.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pain008.Location = new System.Drawing.Point(0, 0);
            this.pain008.Name = "pain008";
            this.pain008.Size = new System.Drawing.Size(579, 495);
            this.pain008.TabIndex = 0;
            this.pain008.Text = "pain008";
            // 
            // automatic_transaction
            // 
            this.automatic_transaction.Controls.Add(this.grid_DefaultText_Recurrent);
            this.automatic_transaction.Controls.Add(this.tableLayoutPanel11);
            this.automatic_transaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automatic_transaction.Location = new System.Drawing.Point(0, 0);
            this.automatic_transaction.Name = "automatic_transaction";
            this.automatic_transaction.Size = new System.Drawing.Size(579, 495);
            this.automatic_transaction.TabIndex = 0;
            this.automatic_transaction.Text = "automatic_transaction";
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
            this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 395);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 4;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(579, 100);
            this.tableLayoutPanel11.TabIndex = 26;
            // 
            // valuation
            // 
            this.valuation.Controls.Add(this.grid_DefaultText_Valuation);
            this.valuation.Controls.Add(this.tableLayoutPanel12);
            this.valuation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuation.Location = new System.Drawing.Point(0, 0);
            this.valuation.Name = "valuation";
            this.valuation.Size = new System.Drawing.Size(579, 495);
            this.valuation.TabIndex = 0;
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
            this.grid_DefaultText_Valuation.Size = new System.Drawing.Size(579, 395);
            this.grid_DefaultText_Valuation.Sortable = true;
            this.grid_DefaultText_Valuation.TabIndex = 10;
            this.grid_DefaultText_Valuation.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_DefaultText_Valuation.VirtualSorting = false;
            this.grid_DefaultText_Valuation.MouseDoubleClicked += new System.EventHandler(this.grid_MouseDoubleClicked);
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
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 395);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(579, 100);
            this.tableLayoutPanel12.TabIndex = 26;
            // 
            // lbl_Valuation
            // 
            this.lbl_Valuation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Valuation.AutoEllipsis = true;
            this.lbl_Valuation.Location = new System.Drawing.Point(3, 2);
            this.lbl_Valuation.Name = "lbl_Valuation";
            this.lbl_Valuation.Size = new System.Drawing.Size(573, 23);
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
            this.text_Valuation.Name = "text_Valuation";
            this.text_Valuation.Size = new System.Drawing.Size(573, 20);
            this.text_Valuation.TabIndex = 11;
            this.text_Valuation.WordWrap = false;
            // 
            // text_Valuation_Back
            // 
            this.text_Valuation_Back.AllowPaste = true;
            this.text_Valuation_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_Valuation_Back.Location = new System.Drawing.Point(3, 78);
            this.text_Valuation_Back.Name = "text_Valuation_Back";
            this.text_Valuation_Back.Size = new System.Drawing.Size(573, 20);
            this.text_Valuation_Back.TabIndex = 13;
            this.text_Valuation_Back.WordWrap = false;
            // 
            // lbl_Valuation_Back
            // 
            this.lbl_Valuation_Back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Valuation_Back.AutoEllipsis = true;
            this.lbl_Valuation_Back.Location = new System.Drawing.Point(3, 52);
            this.lbl_Valuation_Back.Name = "lbl_Valuation_Back";
            this.lbl_Valuation_Back.Size = new System.Drawing.Size(573, 23);
            this.lbl_Valuation_Back.TabIndex = 14;
            this.lbl_Valuation_Back.Text = "Back postings";
            this.lbl_Valuation_Back.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Valuation_Back.TextID = 0;
            this.lbl_Valuation_Back.TooltipText = "";
            // 
            // TzFormJoker
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.treeViewPanel);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "TzFormJoker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TzFormJoker";
            this.tlp_PAIN008.ResumeLayout(false);
            this.tlp_PAIN008.PerformLayout();
            this.tlp_DTA.ResumeLayout(false);
            this.tlp_DTA.PerformLayout();
            this.tlp_Pain001.ResumeLayout(false);
            this.tlp_Pain001.PerformLayout();
            this.tlp_EZAG.ResumeLayout(false);
            this.tlp_EZAG.PerformLayout();
            this.tlp_LSV.ResumeLayout(false);
            this.tlp_LSV.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.invoice.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.prepayment.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.manual_payment.ResumeLayout(false);
            this.tlp_ManualPayment.ResumeLayout(false);
            this.tlp_ManualPayment.PerformLayout();
            this.payment_run.ResumeLayout(false);
            this.tlp_Run.ResumeLayout(false);
            this.tlp_Run.PerformLayout();
            this.dta_payment.ResumeLayout(false);
            this.pain001.ResumeLayout(false);
            this.ezag_payment.ResumeLayout(false);
            this.esr_payment.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.lsv_payment.ResumeLayout(false);
            this.pain008.ResumeLayout(false);
            this.automatic_transaction.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.valuation.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.ResumeLayout(false);

       }

        private System.Windows.Forms.TableLayoutPanel tlp_PAIN008;
        private PelriDor.TzLabel lbl_PAIN008_1;
        private PelriDor.TzTextBox tb_PAIN008_1;
        private PelriDor.TzGrid grid_defaultText_PAIN008;
        private PelriDor.TzTextBox text_Recurrent_Auto;
        private PelriDor.TzLabel lbl_Recurrent_Back;
        private PelriDor.TzTextBox text_Recurrent_Back;
        private PelriDor.TzLabel lbl_Recurrent_Automatic;
        private PelriDor.TzGrid grid_DefaultText_Recurrent;
        private PelriDor.TzLabel lbl_Invoice_1_Text;
        private PelriDor.TzGrid grid_defaultText_Invoice;
        private PelriDor.TzTextBox tb_Invoice_1;
        private PelriDor.TzLabel lbl_Invoice_2;
        private PelriDor.TzTextBox tb_Invoice_2;
        private PelriDor.TzLabel lbl_PrePayment_1;
        private PelriDor.TzGrid grid_DefaultText_PrePayment;
        private PelriDor.TzTextBox tb_PrePayment1;
        private PelriDor.TzLabel lbl_PrePayment_2;
        private PelriDor.TzTextBox tb_PrePayment2;
        private PelriDor.TzGrid grid_defaultText_Manual;
        private PelriDor.TzGrid grid_defaultText_PaymentRun;
        private System.Windows.Forms.TableLayoutPanel tlp_DTA;
        private PelriDor.TzLabel lbl_DTA_1;
        private PelriDor.TzLabel lbl_DTA_2;
        private PelriDor.TzTextBox tb_dta_4;
        private PelriDor.TzTextBox tb_dta_1;
        private PelriDor.TzTextBox tb_dta_2;
        private PelriDor.TzLabel lbl_DTA_4;
        private PelriDor.TzLabel lbl_DTA_3;
        private PelriDor.TzTextBox tb_dta_3;
        private PelriDor.TzGrid grid_defaultText_DTA;
        private System.Windows.Forms.TableLayoutPanel tlp_Pain001;
        private PelriDor.TzLabel lbl_Pain001_1;
        private PelriDor.TzTextBox tb_pain001_1;
        private PelriDor.TzGrid grid_DefaultText_Pain001;
        private System.Windows.Forms.TableLayoutPanel tlp_EZAG;
        private PelriDor.TzLabel lbl_EZAG_1;
        private PelriDor.TzLabel lbl_EZAG_2;
        private PelriDor.TzTextBox tb_EZAG_4;
        private PelriDor.TzTextBox tb_EZAG_1;
        private PelriDor.TzTextBox tb_EZAG_2;
        private PelriDor.TzLabel lbl_EZAG_4;
        private PelriDor.TzLabel lbl_EZAG_3;
        private PelriDor.TzTextBox tb_EZAG_3;
        private PelriDor.TzGrid grid_defaultText_EZAG;
        private PelriDor.TzGrid grid_defaultText_ESR;
        private System.Windows.Forms.TableLayoutPanel tlp_LSV;
        private PelriDor.TzLabel lbl_LSV_1;
        private PelriDor.TzLabel lbl_LSV_2;
        private PelriDor.TzTextBox tb_LSV_4;
        private PelriDor.TzTextBox tb_LSV_3;
        private PelriDor.TzTextBox tb_LSV_1;
        private PelriDor.TzTextBox tb_LSV_2;
        private PelriDor.TzLabel lbl_LSV_4;
        private PelriDor.TzLabel lbl_LSV_3;
        private PelriDor.TzGrid grid_defaultText_LSV;
        private System.Windows.Forms.Panel pnl_Bottom;
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzGrid tzGrid1;
        private PelriDor.TzLabel tzLabel1;
        private PelriDor.TzLabel tzLabel2;
        private PelriDor.TzTextBox tzTextBox1;
        private PelriDor.TzTextBox tzTextBox2;
        private PelriDor.TzTextBox tzTextBox3;
        private PelriDor.TzTextBox tzTextBox4;
        private PelriDor.TzLabel tzLabel3;
        private PelriDor.TzLabel tzLabel4;
        private PelriDor.TzGrid tzGrid2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private PelriDor.TzGrid tzGrid3;
        private TelbeNix.TreeViewPanel treeViewPanel;
        private System.Windows.Forms.ScrollableControl invoice;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ScrollableControl prepayment;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.ScrollableControl manual_payment;
        private System.Windows.Forms.TableLayoutPanel tlp_ManualPayment;
        private PelriDor.TzTextBox tb_Manual_Difference;
        private PelriDor.TzLabel lbl_Manual_Difference;
        private PelriDor.TzLabel lbl_Manual_Posting;
        private PelriDor.TzTextBox tb_Manual_Posting;
        private PelriDor.TzLabel lbl_Manual_Other;
        private PelriDor.TzTextBox tb_Manual_Other;
        private PelriDor.TzLabel lbl_Manual_Discount;
        private PelriDor.TzLabel lbl_Manual_WriteOff;
        private PelriDor.TzLabel lbl_Manual_Fee;
        private PelriDor.TzTextBox tb_Manual_Discount;
        private PelriDor.TzTextBox tb_Manual_WriteOff;
        private PelriDor.TzTextBox tb_Manual_Fee;
        private System.Windows.Forms.ScrollableControl payment_run;
        private System.Windows.Forms.TableLayoutPanel tlp_Run;
        private PelriDor.TzTextBox tb_Run_Difference;
        private PelriDor.TzLabel lbl_Run_Difference;
        private PelriDor.TzLabel lbl_Run_Posting;
        private PelriDor.TzTextBox tb_Run_Posting;
        private PelriDor.TzLabel lbl_Run_Other;
        private PelriDor.TzTextBox tb_Run_Other;
        private PelriDor.TzLabel lbl_Run_Discount;
        private PelriDor.TzLabel lbl_Run_WriteOff;
        private PelriDor.TzLabel lbl_Run_Fee;
        private PelriDor.TzTextBox tb_Run_Discount;
        private PelriDor.TzTextBox tb_Run_WriteOff;
        private PelriDor.TzTextBox tb_Run_Fee;
        private System.Windows.Forms.ScrollableControl dta_payment;
        private System.Windows.Forms.ScrollableControl pain001;
        private System.Windows.Forms.ScrollableControl ezag_payment;
        private System.Windows.Forms.ScrollableControl esr_payment;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private PelriDor.TzTextBox tb_ESR_Difference;
        private PelriDor.TzLabel lbl_ESR_Difference;
        private PelriDor.TzLabel lbl_ESR_Posting;
        private PelriDor.TzTextBox tb_ESR_Posting;
        private PelriDor.TzLabel lbl_ESR_Other;
        private PelriDor.TzTextBox tb_ESR_Other;
        private PelriDor.TzLabel lbl_ESR_Discount;
        private PelriDor.TzLabel lbl_ESR_WriteOff;
        private PelriDor.TzLabel lbl_ESR_Fee;
        private PelriDor.TzTextBox tb_ESR_Discount;
        private PelriDor.TzTextBox tb_ESR_WriteOff;
        private PelriDor.TzTextBox tb_ESR_Fee;
        private System.Windows.Forms.ScrollableControl lsv_payment;
        private System.Windows.Forms.ScrollableControl pain008;
        private System.Windows.Forms.ScrollableControl automatic_transaction;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.ScrollableControl valuation;
        private PelriDor.TzGrid grid_DefaultText_Valuation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private PelriDor.TzLabel lbl_Valuation;
        private PelriDor.TzTextBox text_Valuation;
        private PelriDor.TzTextBox text_Valuation_Back;
        private PelriDor.TzLabel lbl_Valuation_Back;
    }
}
