namespace PelvaTor
{
    partial class TzFormPaymentOrder
    {
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzButton btn_File;

        private PelriDor.TzLabel lbl_Date;
        private PelriDor.TzLabel lbl_Up;
        private PelriDor.TzLabel lbl_Down;
        private PelriDor.TzLabel lbl_Message;
        private PelriDor.TzLabel lbl_Sender;
        private PelriDor.TzLabel lbl_Creator;

        public PelriDor.TzCheckBox cb_RoteES;
        public PelriDor.TzCheckBox cb_Frem;
        public PelriDor.TzCheckBox cb_IBAN;
        private PelriDor.TzGroupBox gb_CollectPayments;

        private PelriDor.TzLabel lb_MessageLine2;
        private PelriDor.TzLabel lb_MessageLine3;
        private PelriDor.TzLabel lb_MessageLine4;

        private PelriDor.TzGrid dg_UpOrder;
        private PelriDor.TzGrid dg_DownOrder;

        public PelriDor.TzTextBox tb_FileName;
        public PelriDor.TzTextBox tb_Sender;
        public PelriDor.TzTextBox tb_Creator;
        public PelriDor.TzTextBox tb_Message;
        private PelriDor.TzDateTimePicker dtp_Date;

        private System.Windows.Forms.Panel pnl_Messages;

        public PelriDor.TzTextBox tb_Message2;
        public PelriDor.TzTextBox tb_Message3;
        public PelriDor.TzTextBox tb_Message4;

        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnl_Bottom;
        private PelriDor.TzButton btn_print;
        private PelriDor.TzButton btn_DefaultTexts;

        public PelriDor.TzRadioButton rb_Issuer;
        public PelriDor.TzRadioButton rb_Payee;
        public PelriDor.TzRadioButton rb_Split;

        private PelriDor.TzGroupBox gb_ForeignPaymentFeeCharge;

        public PelriDor.TzCheckBox chb_UseIBAN;
        private System.Windows.Forms.SplitContainer splitGrids;
        private PelriDor.TzGroupBox gb_ReferenceFlag;
        private PelriDor.TzRadioButton rb_IPIDetails;
        private PelriDor.TzRadioButton rb_ESRReferenceNum;
        private PelriDor.TzGridPictureButton pb_Up;
        private PelriDor.TzGridPictureButton pb_Down;
        private PelriDor.TzGridDatePicker gdp_PayDate;
        private PelriDor.TzGridNumberEdit gne_PayAmount;
        private PelriDor.TzGridNumberEdit gne_InvoicesCount;

        #region Windows Form Designer generated code
        /// <summary>
        /// Initialisiert die Windows Form-Komponente.
        /// </summary>
        private void InitializeComponent()
        {
            this.dg_DownOrder = new PelriDor.TzGrid();
            this.lbl_Down = new PelriDor.TzLabel();
            this.dg_UpOrder = new PelriDor.TzGrid();
            this.lbl_Up = new PelriDor.TzLabel();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.gb_ReferenceFlag = new PelriDor.TzGroupBox();
            this.rb_IPIDetails = new PelriDor.TzRadioButton();
            this.rb_ESRReferenceNum = new PelriDor.TzRadioButton();
            this.chb_UseIBAN = new PelriDor.TzCheckBox();
            this.gb_ForeignPaymentFeeCharge = new PelriDor.TzGroupBox();
            this.rb_Split = new PelriDor.TzRadioButton();
            this.rb_Payee = new PelriDor.TzRadioButton();
            this.rb_Issuer = new PelriDor.TzRadioButton();
            this.btn_DefaultTexts = new PelriDor.TzButton();
            this.btn_print = new PelriDor.TzButton();
            this.pnl_Messages = new System.Windows.Forms.Panel();
            this.tb_Message4 = new PelriDor.TzTextBox();
            this.tb_Message3 = new PelriDor.TzTextBox();
            this.lbl_Message = new PelriDor.TzLabel();
            this.tb_Message2 = new PelriDor.TzTextBox();
            this.tb_Message = new PelriDor.TzTextBox();
            this.lb_MessageLine4 = new PelriDor.TzLabel();
            this.lb_MessageLine3 = new PelriDor.TzLabel();
            this.lb_MessageLine2 = new PelriDor.TzLabel();
            this.gb_CollectPayments = new PelriDor.TzGroupBox();
            this.cb_IBAN = new PelriDor.TzCheckBox();
            this.cb_Frem = new PelriDor.TzCheckBox();
            this.cb_RoteES = new PelriDor.TzCheckBox();
            this.dtp_Date = new PelriDor.TzDateTimePicker();
            this.lbl_Date = new PelriDor.TzLabel();
            this.lbl_Sender = new PelriDor.TzLabel();
            this.lbl_Creator = new PelriDor.TzLabel();
            this.tb_Sender = new PelriDor.TzTextBox();
            this.tb_Creator = new PelriDor.TzTextBox();
            this.btn_File = new PelriDor.TzButton();
            this.tb_FileName = new PelriDor.TzTextBox();
            this.btn_OK = new PelriDor.TzButton();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitGrids = new System.Windows.Forms.SplitContainer();
            this.pnl_Bottom.SuspendLayout();
            this.gb_ReferenceFlag.SuspendLayout();
            this.gb_ForeignPaymentFeeCharge.SuspendLayout();
            this.pnl_Messages.SuspendLayout();
            this.gb_CollectPayments.SuspendLayout();
            this.splitGrids.Panel1.SuspendLayout();
            this.splitGrids.Panel2.SuspendLayout();
            this.splitGrids.SuspendLayout();
            this.SuspendLayout();
            //
            // dg_DownOrder
            //
            this.dg_DownOrder.ActivateFirstCellOnEnter = true;
            this.dg_DownOrder.AllowDelete = false;
            this.dg_DownOrder.AllowDrop = true;
            this.dg_DownOrder.AllowFiltering = true;
            this.dg_DownOrder.AllowMultiSelect = true;
            this.dg_DownOrder.BackColor = System.Drawing.Color.White;
            this.dg_DownOrder.CanAddNewRow = false;
            this.dg_DownOrder.CanSearch = false;
            this.dg_DownOrder.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_DownOrder.ConfigActive = false;
            this.dg_DownOrder.ConfirmDelete = true;
            this.dg_DownOrder.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_DownOrder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_DownOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_DownOrder.DoNotShowCaptionCreateNewRow = false;
            this.dg_DownOrder.FirstVisibleRowNumber = 0;
            this.dg_DownOrder.LineColor = System.Drawing.Color.LightGray;
            this.dg_DownOrder.Location = new System.Drawing.Point(0, 20);
            this.dg_DownOrder.Name = "dg_DownOrder";
            this.dg_DownOrder.ReadOnly = false;
            this.dg_DownOrder.RowsCount = 0;
            this.dg_DownOrder.RowsCountToSendRequest = 5;
            this.dg_DownOrder.RowSearchEditLikeColumn = false;
            this.dg_DownOrder.ShowExportExcel = true;
            this.dg_DownOrder.Size = new System.Drawing.Size(652, 122);
            this.dg_DownOrder.Sortable = true;
            this.dg_DownOrder.TabIndex = 0;
            this.dg_DownOrder.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_DownOrder.VirtualSorting = false;
            this.dg_DownOrder.MouseDoubleClicked += new System.EventHandler(this.dg_Down_MouseDoubleClicked);
            //
            // lbl_Down
            //
            this.lbl_Down.AutoEllipsis = false;
            this.lbl_Down.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Down.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Down.Location = new System.Drawing.Point(0, 0);
            this.lbl_Down.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.lbl_Down.Name = "lbl_Down";
            this.lbl_Down.Size = new System.Drawing.Size(652, 20);
            this.lbl_Down.TabIndex = 0;
            this.lbl_Down.Text = "Payments";
            this.lbl_Down.TextID = 0;
            this.lbl_Down.TooltipText = "";
            //
            // dg_UpOrder
            //
            this.dg_UpOrder.ActivateFirstCellOnEnter = true;
            this.dg_UpOrder.AllowDelete = false;
            this.dg_UpOrder.AllowDrop = true;
            this.dg_UpOrder.AllowFiltering = true;
            this.dg_UpOrder.AllowMultiSelect = true;
            this.dg_UpOrder.BackColor = System.Drawing.Color.White;
            this.dg_UpOrder.CanAddNewRow = false;
            this.dg_UpOrder.CanSearch = false;
            this.dg_UpOrder.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_UpOrder.ConfigActive = false;
            this.dg_UpOrder.ConfirmDelete = true;
            this.dg_UpOrder.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_UpOrder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_UpOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_UpOrder.DoNotShowCaptionCreateNewRow = false;
            this.dg_UpOrder.FirstVisibleRowNumber = 0;
            this.dg_UpOrder.LineColor = System.Drawing.Color.LightGray;
            this.dg_UpOrder.Location = new System.Drawing.Point(0, 20);
            this.dg_UpOrder.Name = "dg_UpOrder";
            this.dg_UpOrder.ReadOnly = false;
            this.dg_UpOrder.RowsCount = 0;
            this.dg_UpOrder.RowsCountToSendRequest = 5;
            this.dg_UpOrder.RowSearchEditLikeColumn = false;
            this.dg_UpOrder.ShowExportExcel = true;
            this.dg_UpOrder.Size = new System.Drawing.Size(652, 103);
            this.dg_UpOrder.Sortable = true;
            this.dg_UpOrder.TabIndex = 0;
            this.dg_UpOrder.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_UpOrder.VirtualSorting = false;
            this.dg_UpOrder.MouseDoubleClicked += new System.EventHandler(this.dg_Up_MouseDoubleClicked);
            //
            // lbl_Up
            //
            this.lbl_Up.AutoEllipsis = false;
            this.lbl_Up.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Up.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Up.Location = new System.Drawing.Point(0, 0);
            this.lbl_Up.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.lbl_Up.Name = "lbl_Up";
            this.lbl_Up.Size = new System.Drawing.Size(652, 20);
            this.lbl_Up.TabIndex = 0;
            this.lbl_Up.Text = "Proposal Payment Order";
            this.lbl_Up.TextID = 0;
            this.lbl_Up.TooltipText = "";
            //
            // pnl_Bottom
            //
            this.pnl_Bottom.Controls.Add(this.gb_ReferenceFlag);
            this.pnl_Bottom.Controls.Add(this.chb_UseIBAN);
            this.pnl_Bottom.Controls.Add(this.gb_ForeignPaymentFeeCharge);
            this.pnl_Bottom.Controls.Add(this.btn_DefaultTexts);
            this.pnl_Bottom.Controls.Add(this.btn_print);
            this.pnl_Bottom.Controls.Add(this.pnl_Messages);
            this.pnl_Bottom.Controls.Add(this.gb_CollectPayments);
            this.pnl_Bottom.Controls.Add(this.dtp_Date);
            this.pnl_Bottom.Controls.Add(this.lbl_Date);
            this.pnl_Bottom.Controls.Add(this.lbl_Sender);
            this.pnl_Bottom.Controls.Add(this.lbl_Creator);
            this.pnl_Bottom.Controls.Add(this.tb_Sender);
            this.pnl_Bottom.Controls.Add(this.tb_Creator);
            this.pnl_Bottom.Controls.Add(this.btn_File);
            this.pnl_Bottom.Controls.Add(this.tb_FileName);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 0);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(652, 96);
            this.pnl_Bottom.TabIndex = 0;
            //
            // gb_ReferenceFlag
            //
            this.gb_ReferenceFlag.Controls.Add(this.rb_IPIDetails);
            this.gb_ReferenceFlag.Controls.Add(this.rb_ESRReferenceNum);
            this.gb_ReferenceFlag.Location = new System.Drawing.Point(206, 2);
            this.gb_ReferenceFlag.Name = "gb_ReferenceFlag";
            this.gb_ReferenceFlag.Size = new System.Drawing.Size(134, 53);
            this.gb_ReferenceFlag.TabIndex = 15;
            this.gb_ReferenceFlag.TabStop = false;
            this.gb_ReferenceFlag.Text = "Reference Flag";
            this.gb_ReferenceFlag.Visible = false;
            //
            // rb_IPIDetails
            //
            this.rb_IPIDetails.AutoSize = true;
            this.rb_IPIDetails.Location = new System.Drawing.Point(6, 32);
            this.rb_IPIDetails.Name = "rb_IPIDetails";
            this.rb_IPIDetails.Size = new System.Drawing.Size(73, 17);
            this.rb_IPIDetails.TabIndex = 1;
            this.rb_IPIDetails.Text = "IPI Details";
            this.rb_IPIDetails.TextID = 0;
            this.rb_IPIDetails.UseVisualStyleBackColor = true;
            //
            // rb_ESRReferenceNum
            //
            this.rb_ESRReferenceNum.AutoSize = true;
            this.rb_ESRReferenceNum.Checked = true;
            this.rb_ESRReferenceNum.Location = new System.Drawing.Point(6, 13);
            this.rb_ESRReferenceNum.Name = "rb_ESRReferenceNum";
            this.rb_ESRReferenceNum.Size = new System.Drawing.Size(107, 17);
            this.rb_ESRReferenceNum.TabIndex = 0;
            this.rb_ESRReferenceNum.TabStop = true;
            this.rb_ESRReferenceNum.Text = "ESR Reference#";
            this.rb_ESRReferenceNum.TextID = 0;
            this.rb_ESRReferenceNum.UseVisualStyleBackColor = true;
            //
            // chb_UseIBAN
            //
            this.chb_UseIBAN.Location = new System.Drawing.Point(342, 10);
            this.chb_UseIBAN.Name = "chb_UseIBAN";
            this.chb_UseIBAN.Size = new System.Drawing.Size(129, 20);
            this.chb_UseIBAN.TabIndex = 6;
            this.chb_UseIBAN.TabStop = false;
            this.chb_UseIBAN.Text = "Use IBAN";
            this.chb_UseIBAN.TextID = 0;
            //
            // gb_ForeignPaymentFeeCharge
            //
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Split);
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Payee);
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Issuer);
            this.gb_ForeignPaymentFeeCharge.Location = new System.Drawing.Point(348, 96);
            this.gb_ForeignPaymentFeeCharge.Name = "gb_ForeignPaymentFeeCharge";
            this.gb_ForeignPaymentFeeCharge.Size = new System.Drawing.Size(288, 105);
            this.gb_ForeignPaymentFeeCharge.TabIndex = 14;
            this.gb_ForeignPaymentFeeCharge.TabStop = false;
            this.gb_ForeignPaymentFeeCharge.Text = "Foreign Payment Fee Charge";
            this.gb_ForeignPaymentFeeCharge.Visible = false;
            //
            // rb_Split
            //
            this.rb_Split.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rb_Split.Location = new System.Drawing.Point(6, 15);
            this.rb_Split.Name = "rb_Split";
            this.rb_Split.Size = new System.Drawing.Size(276, 24);
            this.rb_Split.TabIndex = 0;
            this.rb_Split.TabStop = true;
            this.rb_Split.Text = "Split";
            this.rb_Split.TextID = 0;
            this.rb_Split.UseVisualStyleBackColor = true;
            //
            // rb_Payee
            //
            this.rb_Payee.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rb_Payee.Location = new System.Drawing.Point(6, 45);
            this.rb_Payee.Name = "rb_Payee";
            this.rb_Payee.Size = new System.Drawing.Size(276, 24);
            this.rb_Payee.TabIndex = 1;
            this.rb_Payee.TabStop = true;
            this.rb_Payee.Text = "Payee";
            this.rb_Payee.TextID = 0;
            this.rb_Payee.UseVisualStyleBackColor = true;
            //
            // rb_Issuer
            //
            this.rb_Issuer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rb_Issuer.Location = new System.Drawing.Point(6, 75);
            this.rb_Issuer.Name = "rb_Issuer";
            this.rb_Issuer.Size = new System.Drawing.Size(276, 24);
            this.rb_Issuer.TabIndex = 2;
            this.rb_Issuer.TabStop = true;
            this.rb_Issuer.Text = "Issuer";
            this.rb_Issuer.TextID = 0;
            this.rb_Issuer.UseVisualStyleBackColor = true;
            //
            // btn_DefaultTexts
            //
            this.btn_DefaultTexts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_DefaultTexts.Location = new System.Drawing.Point(342, 32);
            this.btn_DefaultTexts.Name = "btn_DefaultTexts";
            this.btn_DefaultTexts.Size = new System.Drawing.Size(140, 22);
            this.btn_DefaultTexts.TabIndex = 8;
            this.btn_DefaultTexts.Text = "Default Texts";
            this.btn_DefaultTexts.TextID = 0;
            this.btn_DefaultTexts.TooltipText = "";
            this.btn_DefaultTexts.UseVisualStyleBackColor = false;
            this.btn_DefaultTexts.Click += new System.EventHandler(this.btn_DefaultTexts_Click);
            //
            // btn_print
            //
            this.btn_print.BackColor = System.Drawing.SystemColors.Control;
            this.btn_print.Enabled = false;
            this.btn_print.Location = new System.Drawing.Point(496, 32);
            this.btn_print.Name = "btn_print";
            this.btn_print.Size = new System.Drawing.Size(140, 22);
            this.btn_print.TabIndex = 11;
            this.btn_print.Text = "Print";
            this.btn_print.TextID = 0;
            this.btn_print.TooltipText = "";
            this.btn_print.UseVisualStyleBackColor = false;
            this.btn_print.Click += new System.EventHandler(this.btn_print_Click);
            //
            // pnl_Messages
            //
            this.pnl_Messages.Controls.Add(this.tb_Message4);
            this.pnl_Messages.Controls.Add(this.tb_Message3);
            this.pnl_Messages.Controls.Add(this.lbl_Message);
            this.pnl_Messages.Controls.Add(this.tb_Message2);
            this.pnl_Messages.Controls.Add(this.tb_Message);
            this.pnl_Messages.Controls.Add(this.lb_MessageLine4);
            this.pnl_Messages.Controls.Add(this.lb_MessageLine3);
            this.pnl_Messages.Controls.Add(this.lb_MessageLine2);
            this.pnl_Messages.Location = new System.Drawing.Point(280, 207);
            this.pnl_Messages.Name = "pnl_Messages";
            this.pnl_Messages.Size = new System.Drawing.Size(456, 134);
            this.pnl_Messages.TabIndex = 11;
            this.pnl_Messages.Visible = false;
            //
            // tb_Message4
            //
            this.tb_Message4.AllowPaste = true;
            this.tb_Message4.Location = new System.Drawing.Point(168, 100);
            this.tb_Message4.Name = "tb_Message4";
            this.tb_Message4.Size = new System.Drawing.Size(264, 20);
            this.tb_Message4.TabIndex = 5;
            //
            // tb_Message3
            //
            this.tb_Message3.AllowPaste = true;
            this.tb_Message3.Location = new System.Drawing.Point(168, 68);
            this.tb_Message3.Name = "tb_Message3";
            this.tb_Message3.Size = new System.Drawing.Size(264, 20);
            this.tb_Message3.TabIndex = 4;
            //
            // lbl_Message
            //
            this.lbl_Message.AutoEllipsis = false;
            this.lbl_Message.Location = new System.Drawing.Point(16, 3);
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.Size = new System.Drawing.Size(144, 23);
            this.lbl_Message.TabIndex = 0;
            this.lbl_Message.Text = "Message Line";
            this.lbl_Message.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbl_Message.TextID = 0;
            this.lbl_Message.TooltipText = "";
            //
            // tb_Message2
            //
            this.tb_Message2.AllowPaste = true;
            this.tb_Message2.Location = new System.Drawing.Point(168, 36);
            this.tb_Message2.Name = "tb_Message2";
            this.tb_Message2.Size = new System.Drawing.Size(264, 20);
            this.tb_Message2.TabIndex = 3;
            //
            // tb_Message
            //
            this.tb_Message.AllowPaste = true;
            this.tb_Message.Location = new System.Drawing.Point(168, 3);
            this.tb_Message.Name = "tb_Message";
            this.tb_Message.Size = new System.Drawing.Size(264, 20);
            this.tb_Message.TabIndex = 4;
            //
            // lb_MessageLine4
            //
            this.lb_MessageLine4.AutoEllipsis = false;
            this.lb_MessageLine4.Location = new System.Drawing.Point(16, 100);
            this.lb_MessageLine4.Name = "lb_MessageLine4";
            this.lb_MessageLine4.Size = new System.Drawing.Size(144, 23);
            this.lb_MessageLine4.TabIndex = 2;
            this.lb_MessageLine4.Text = "Message Line 4";
            this.lb_MessageLine4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lb_MessageLine4.TextID = 0;
            this.lb_MessageLine4.TooltipText = "";
            //
            // lb_MessageLine3
            //
            this.lb_MessageLine3.AutoEllipsis = false;
            this.lb_MessageLine3.Location = new System.Drawing.Point(16, 68);
            this.lb_MessageLine3.Name = "lb_MessageLine3";
            this.lb_MessageLine3.Size = new System.Drawing.Size(144, 23);
            this.lb_MessageLine3.TabIndex = 1;
            this.lb_MessageLine3.Text = "Message Line 3";
            this.lb_MessageLine3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lb_MessageLine3.TextID = 0;
            this.lb_MessageLine3.TooltipText = "";
            //
            // lb_MessageLine2
            //
            this.lb_MessageLine2.AutoEllipsis = false;
            this.lb_MessageLine2.Location = new System.Drawing.Point(16, 36);
            this.lb_MessageLine2.Name = "lb_MessageLine2";
            this.lb_MessageLine2.Size = new System.Drawing.Size(144, 23);
            this.lb_MessageLine2.TabIndex = 0;
            this.lb_MessageLine2.Text = "Message Line 2";
            this.lb_MessageLine2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lb_MessageLine2.TextID = 0;
            this.lb_MessageLine2.TooltipText = "";
            //
            // gb_CollectPayments
            //
            this.gb_CollectPayments.Controls.Add(this.cb_IBAN);
            this.gb_CollectPayments.Controls.Add(this.cb_Frem);
            this.gb_CollectPayments.Controls.Add(this.cb_RoteES);
            this.gb_CollectPayments.Location = new System.Drawing.Point(8, 96);
            this.gb_CollectPayments.Name = "gb_CollectPayments";
            this.gb_CollectPayments.Size = new System.Drawing.Size(332, 105);
            this.gb_CollectPayments.TabIndex = 10;
            this.gb_CollectPayments.TabStop = false;
            this.gb_CollectPayments.Text = "Collect Payments";
            this.gb_CollectPayments.Visible = false;
            //
            // cb_IBAN
            //
            this.cb_IBAN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cb_IBAN.Location = new System.Drawing.Point(8, 75);
            this.cb_IBAN.Name = "cb_IBAN";
            this.cb_IBAN.Size = new System.Drawing.Size(318, 24);
            this.cb_IBAN.TabIndex = 2;
            this.cb_IBAN.TabStop = false;
            this.cb_IBAN.Text = "Payment Type \"IBAN\"";
            this.cb_IBAN.TextID = 0;
            //
            // cb_Frem
            //
            this.cb_Frem.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cb_Frem.Location = new System.Drawing.Point(8, 46);
            this.cb_Frem.Name = "cb_Frem";
            this.cb_Frem.Size = new System.Drawing.Size(318, 24);
            this.cb_Frem.TabIndex = 1;
            this.cb_Frem.TabStop = false;
            this.cb_Frem.Text = "Payment Type \"Fremdwдhrung\"";
            this.cb_Frem.TextID = 0;
            //
            // cb_RoteES
            //
            this.cb_RoteES.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cb_RoteES.Location = new System.Drawing.Point(8, 16);
            this.cb_RoteES.Name = "cb_RoteES";
            this.cb_RoteES.Size = new System.Drawing.Size(318, 24);
            this.cb_RoteES.TabIndex = 0;
            this.cb_RoteES.TabStop = false;
            this.cb_RoteES.Text = "Payment Type \"Rote ES\"";
            this.cb_RoteES.TextID = 0;
            //
            // dtp_Date
            //
            this.dtp_Date.Location = new System.Drawing.Point(104, 8);
            this.dtp_Date.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_Date.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_Date.Name = "dtp_Date";
            this.dtp_Date.ReadOnly = false;
            this.dtp_Date.Size = new System.Drawing.Size(96, 20);
            this.dtp_Date.TabIndex = 1;
            this.dtp_Date.Value = new System.DateTime(2005, 4, 9, 12, 24, 26, 515);
            //
            // lbl_Date
            //
            this.lbl_Date.AutoEllipsis = false;
            this.lbl_Date.Location = new System.Drawing.Point(8, 11);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(96, 18);
            this.lbl_Date.TabIndex = 0;
            this.lbl_Date.Text = "Date";
            this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Date.TextID = 0;
            this.lbl_Date.TooltipText = "";
            //
            // lbl_Sender
            //
            this.lbl_Sender.AutoEllipsis = false;
            this.lbl_Sender.Location = new System.Drawing.Point(8, 34);
            this.lbl_Sender.Name = "lbl_Sender";
            this.lbl_Sender.Size = new System.Drawing.Size(96, 18);
            this.lbl_Sender.TabIndex = 2;
            this.lbl_Sender.Text = "Sender ID";
            this.lbl_Sender.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Sender.TextID = 0;
            this.lbl_Sender.TooltipText = "";
            //
            // lbl_Creator
            //
            this.lbl_Creator.AutoEllipsis = false;
            this.lbl_Creator.Location = new System.Drawing.Point(8, 60);
            this.lbl_Creator.Name = "lbl_Creator";
            this.lbl_Creator.Size = new System.Drawing.Size(96, 18);
            this.lbl_Creator.TabIndex = 4;
            this.lbl_Creator.Text = "Creator ID";
            this.lbl_Creator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Creator.TextID = 0;
            this.lbl_Creator.TooltipText = "";
            //
            // tb_Sender
            //
            this.tb_Sender.AllowPaste = true;
            this.tb_Sender.Location = new System.Drawing.Point(104, 34);
            this.tb_Sender.MaxLength = 5;
            this.tb_Sender.Name = "tb_Sender";
            this.tb_Sender.Size = new System.Drawing.Size(96, 20);
            this.tb_Sender.TabIndex = 3;
            //
            // tb_Creator
            //
            this.tb_Creator.AllowPaste = true;
            this.tb_Creator.Location = new System.Drawing.Point(104, 60);
            this.tb_Creator.MaxLength = 5;
            this.tb_Creator.Name = "tb_Creator";
            this.tb_Creator.Size = new System.Drawing.Size(96, 20);
            this.tb_Creator.TabIndex = 5;
            //
            // btn_File
            //
            this.btn_File.BackColor = System.Drawing.SystemColors.Control;
            this.btn_File.Location = new System.Drawing.Point(496, 58);
            this.btn_File.Name = "btn_File";
            this.btn_File.Size = new System.Drawing.Size(140, 22);
            this.btn_File.TabIndex = 10;
            this.btn_File.Text = "File";
            this.btn_File.TextID = 0;
            this.btn_File.TooltipText = "";
            this.btn_File.UseVisualStyleBackColor = false;
            this.btn_File.Click += new System.EventHandler(this.btn_File_Click);
            //
            // tb_FileName
            //
            this.tb_FileName.AllowPaste = true;
            this.tb_FileName.Location = new System.Drawing.Point(206, 59);
            this.tb_FileName.Name = "tb_FileName";
            this.tb_FileName.ReadOnly = true;
            this.tb_FileName.Size = new System.Drawing.Size(276, 20);
            this.tb_FileName.TabIndex = 7;
            this.tb_FileName.TabStop = false;
            this.tb_FileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // btn_OK
            //
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(497, 8);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(140, 22);
            this.btn_OK.TabIndex = 9;
            this.btn_OK.Text = "Save";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            //
            // splitter2
            //
            this.splitter2.BackColor = System.Drawing.Color.Black;
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter2.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 96);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(652, 1);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            //
            // splitGrids
            //
            this.splitGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGrids.Location = new System.Drawing.Point(0, 97);
            this.splitGrids.Name = "splitGrids";
            this.splitGrids.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // splitGrids.Panel1
            //
            this.splitGrids.Panel1.Controls.Add(this.dg_UpOrder);
            this.splitGrids.Panel1.Controls.Add(this.lbl_Up);
            this.splitGrids.Panel1MinSize = 50;
            //
            // splitGrids.Panel2
            //
            this.splitGrids.Panel2.Controls.Add(this.dg_DownOrder);
            this.splitGrids.Panel2.Controls.Add(this.lbl_Down);
            this.splitGrids.Panel2MinSize = 50;
            this.splitGrids.Size = new System.Drawing.Size(652, 269);
            this.splitGrids.SplitterDistance = 123;
            this.splitGrids.TabIndex = 3;
            //
            // TzFormPaymentOrder
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(652, 366);
            this.Controls.Add(this.splitGrids);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimumSize = new System.Drawing.Size(660, 340);
            this.Name = "TzFormPaymentOrder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Closed += new System.EventHandler(this.TzFormPaymentOrder_Closed);
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.gb_ReferenceFlag.ResumeLayout(false);
            this.gb_ReferenceFlag.PerformLayout();
            this.gb_ForeignPaymentFeeCharge.ResumeLayout(false);
            this.pnl_Messages.ResumeLayout(false);
            this.pnl_Messages.PerformLayout();
            this.gb_CollectPayments.ResumeLayout(false);
            this.splitGrids.Panel1.ResumeLayout(false);
            this.splitGrids.Panel2.ResumeLayout(false);
            this.splitGrids.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
