namespace PelvaTor
{
	
	partial class TzFormAccountStatementReconciliation
	{
        private void InitializeComponent()
        {
			this.pnl_Filter = new PelriDor.TzPanel();
			this.panelStatementUtils = new System.Windows.Forms.Panel();
			this.lbl_StatementFiles = new PelriDor.TzLabel();
			this.btn_LoadStatements = new PelriDor.TzButton();
			this.btn_SaveStatements = new PelriDor.TzButton();
			this.line4 = new PelriDor.Line();
			this.panelOrientation = new System.Windows.Forms.Panel();
			this.rb_Vertical = new PelriDor.TzRadioButton();
			this.rb_Horizontal = new PelriDor.TzRadioButton();
			this.lbl_Orientation = new PelriDor.TzLabel();
			this.line2 = new PelriDor.Line();
			this.panelDates = new System.Windows.Forms.Panel();
			this.lbl_DatesFilter = new PelriDor.TzLabel();
			this.dtp_DateFrom = new PelriDor.TzDateTimePicker();
			this.dtp_DateTo = new PelriDor.TzDateTimePicker();
			this.line1 = new PelriDor.Line();
			this.panelDocType = new System.Windows.Forms.Panel();
			this.rb_camt_054 = new PelriDor.TzRadioButton();
			this.rb_camt_053 = new PelriDor.TzRadioButton();
			this.lbl_DocumentType = new PelriDor.TzLabel();
			this.line3 = new PelriDor.Line();
			this.panelBA = new System.Windows.Forms.Panel();
			this.lblAccount = new PelriDor.TzLabel();
			this.be_BankAccount = new PelvaTor.TzBankAccountButtonEdit();
			this.btn_Refresh = new PelriDor.TzButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridTarget = new PelriDor.TzGrid();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStrip_labelDock = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip_StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip_ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.gridSource = new PelriDor.TzGrid();
			this.lbl_BankStatement = new PelriDor.TzLabel();
			this.lbl_DatabaseStatement = new PelriDor.TzLabel();
			this.pnl_Filter.SuspendLayout();
			this.panelStatementUtils.SuspendLayout();
			this.panelOrientation.SuspendLayout();
			this.panelDates.SuspendLayout();
			this.panelDocType.SuspendLayout();
			this.panelBA.SuspendLayout();
			this.statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Filter
			// 
			this.pnl_Filter.Controls.Add(this.panelStatementUtils);
			this.pnl_Filter.Controls.Add(this.line4);
			this.pnl_Filter.Controls.Add(this.panelOrientation);
			this.pnl_Filter.Controls.Add(this.line2);
			this.pnl_Filter.Controls.Add(this.panelDates);
			this.pnl_Filter.Controls.Add(this.line1);
			this.pnl_Filter.Controls.Add(this.panelDocType);
			this.pnl_Filter.Controls.Add(this.line3);
			this.pnl_Filter.Controls.Add(this.panelBA);
			this.pnl_Filter.Controls.Add(this.panel2);
			this.pnl_Filter.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Filter.Location = new System.Drawing.Point(4, 4);
			this.pnl_Filter.Name = "pnl_Filter";
			this.pnl_Filter.Size = new System.Drawing.Size(1000, 85);
			this.pnl_Filter.TabIndex = 0;
			// 
			// panelStatementUtils
			// 
			this.panelStatementUtils.Controls.Add(this.lbl_StatementFiles);
			this.panelStatementUtils.Controls.Add(this.btn_LoadStatements);
			this.panelStatementUtils.Controls.Add(this.btn_SaveStatements);
			this.panelStatementUtils.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelStatementUtils.Location = new System.Drawing.Point(778, 0);
			this.panelStatementUtils.Name = "panelStatementUtils";
			this.panelStatementUtils.Padding = new System.Windows.Forms.Padding(4);
			this.panelStatementUtils.Size = new System.Drawing.Size(220, 85);
			this.panelStatementUtils.TabIndex = 19;
			// 
			// lbl_StatementFiles
			// 
			this.lbl_StatementFiles.AutoEllipsis = true;
			this.lbl_StatementFiles.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_StatementFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_StatementFiles.Location = new System.Drawing.Point(4, 4);
			this.lbl_StatementFiles.Name = "lbl_StatementFiles";
			this.lbl_StatementFiles.Size = new System.Drawing.Size(212, 16);
			this.lbl_StatementFiles.TabIndex = 14;
			this.lbl_StatementFiles.Text = "Load/Save statements";
			this.lbl_StatementFiles.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_StatementFiles.TextID = 0;
			this.lbl_StatementFiles.TooltipText = "";
			// 
			// btn_LoadStatements
			// 
			this.btn_LoadStatements.BackColor = System.Drawing.SystemColors.Control;
			this.btn_LoadStatements.Location = new System.Drawing.Point(6, 47);
			this.btn_LoadStatements.Name = "btn_LoadStatements";
			this.btn_LoadStatements.Size = new System.Drawing.Size(207, 22);
			this.btn_LoadStatements.TabIndex = 18;
			this.btn_LoadStatements.Text = "Load from file";
			this.btn_LoadStatements.TextID = 0;
			this.btn_LoadStatements.TooltipText = "";
			this.btn_LoadStatements.UseVisualStyleBackColor = false;
			this.btn_LoadStatements.Click += new System.EventHandler(this.btn_LoadStatements_Click);
			// 
			// btn_SaveStatements
			// 
			this.btn_SaveStatements.BackColor = System.Drawing.SystemColors.Control;
			this.btn_SaveStatements.Location = new System.Drawing.Point(6, 21);
			this.btn_SaveStatements.Name = "btn_SaveStatements";
			this.btn_SaveStatements.Size = new System.Drawing.Size(207, 22);
			this.btn_SaveStatements.TabIndex = 17;
			this.btn_SaveStatements.Text = "Save to file";
			this.btn_SaveStatements.TextID = 0;
			this.btn_SaveStatements.TooltipText = "";
			this.btn_SaveStatements.UseVisualStyleBackColor = false;
			this.btn_SaveStatements.Click += new System.EventHandler(this.btn_SaveStatements_Click);
			// 
			// line4
			// 
			this.line4.Caption = "line4";
			this.line4.Dock = System.Windows.Forms.DockStyle.Left;
			this.line4.LineColor = System.Drawing.Color.Black;
			this.line4.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.line4.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line4.LineWidth = 1;
			this.line4.Location = new System.Drawing.Point(766, 0);
			this.line4.Name = "line4";
			this.line4.Size = new System.Drawing.Size(12, 85);
			this.line4.TabIndex = 12;
			this.line4.Text = "line4";
			this.line4.TextID = 0;
			// 
			// panelOrientation
			// 
			this.panelOrientation.Controls.Add(this.rb_Vertical);
			this.panelOrientation.Controls.Add(this.rb_Horizontal);
			this.panelOrientation.Controls.Add(this.lbl_Orientation);
			this.panelOrientation.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelOrientation.Location = new System.Drawing.Point(586, 0);
			this.panelOrientation.Name = "panelOrientation";
			this.panelOrientation.Padding = new System.Windows.Forms.Padding(4);
			this.panelOrientation.Size = new System.Drawing.Size(180, 85);
			this.panelOrientation.TabIndex = 23;
			// 
			// rb_Vertical
			// 
			this.rb_Vertical.AutoSize = true;
			this.rb_Vertical.Location = new System.Drawing.Point(10, 26);
			this.rb_Vertical.Name = "rb_Vertical";
			this.rb_Vertical.Size = new System.Drawing.Size(60, 17);
			this.rb_Vertical.TabIndex = 0;
			this.rb_Vertical.Text = "Vertical";
			this.rb_Vertical.TextID = 0;
			this.rb_Vertical.UseVisualStyleBackColor = true;
			this.rb_Vertical.CheckedChanged += new System.EventHandler(this.rb_Vertical_CheckedChanged);
			// 
			// rb_Horizontal
			// 
			this.rb_Horizontal.AutoSize = true;
			this.rb_Horizontal.Checked = true;
			this.rb_Horizontal.Location = new System.Drawing.Point(10, 48);
			this.rb_Horizontal.Name = "rb_Horizontal";
			this.rb_Horizontal.Size = new System.Drawing.Size(72, 17);
			this.rb_Horizontal.TabIndex = 1;
			this.rb_Horizontal.Text = "Horizontal";
			this.rb_Horizontal.TextID = 0;
			this.rb_Horizontal.UseVisualStyleBackColor = true;
			this.rb_Horizontal.CheckedChanged += new System.EventHandler(this.rb_Horizontal_CheckedChanged);
			// 
			// lbl_Orientation
			// 
			this.lbl_Orientation.AutoEllipsis = true;
			this.lbl_Orientation.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_Orientation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_Orientation.Location = new System.Drawing.Point(4, 4);
			this.lbl_Orientation.Name = "lbl_Orientation";
			this.lbl_Orientation.Size = new System.Drawing.Size(172, 16);
			this.lbl_Orientation.TabIndex = 10;
			this.lbl_Orientation.Text = "Orientation";
			this.lbl_Orientation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_Orientation.TextID = 0;
			this.lbl_Orientation.TooltipText = "";
			// 
			// line2
			// 
			this.line2.Caption = "line2";
			this.line2.Dock = System.Windows.Forms.DockStyle.Left;
			this.line2.LineColor = System.Drawing.Color.Black;
			this.line2.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line2.LineWidth = 1;
			this.line2.Location = new System.Drawing.Point(574, 0);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(12, 85);
			this.line2.TabIndex = 9;
			this.line2.Text = "line2";
			this.line2.TextID = 0;
			// 
			// panelDates
			// 
			this.panelDates.Controls.Add(this.lbl_DatesFilter);
			this.panelDates.Controls.Add(this.dtp_DateFrom);
			this.panelDates.Controls.Add(this.dtp_DateTo);
			this.panelDates.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelDates.Location = new System.Drawing.Point(454, 0);
			this.panelDates.Name = "panelDates";
			this.panelDates.Padding = new System.Windows.Forms.Padding(4);
			this.panelDates.Size = new System.Drawing.Size(120, 85);
			this.panelDates.TabIndex = 22;
			// 
			// lbl_DatesFilter
			// 
			this.lbl_DatesFilter.AutoEllipsis = true;
			this.lbl_DatesFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_DatesFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_DatesFilter.Location = new System.Drawing.Point(4, 4);
			this.lbl_DatesFilter.Name = "lbl_DatesFilter";
			this.lbl_DatesFilter.Size = new System.Drawing.Size(112, 16);
			this.lbl_DatesFilter.TabIndex = 6;
			this.lbl_DatesFilter.Text = "Dates filter";
			this.lbl_DatesFilter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_DatesFilter.TextID = 0;
			this.lbl_DatesFilter.TooltipText = "";
			// 
			// dtp_DateFrom
			// 
			this.dtp_DateFrom.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_DateFrom.Location = new System.Drawing.Point(6, 26);
			this.dtp_DateFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateFrom.MinValue = new System.DateTime(((long)(0)));
			this.dtp_DateFrom.Name = "dtp_DateFrom";
			this.dtp_DateFrom.ReadOnly = false;
			this.dtp_DateFrom.Size = new System.Drawing.Size(102, 23);
			this.dtp_DateFrom.TabIndex = 7;
			this.dtp_DateFrom.Value = new System.DateTime(2016, 6, 23, 0, 0, 0, 0);
			this.dtp_DateFrom.ValueChanged += new System.EventHandler(this.dtp_DateFrom_ValueChanged);
			// 
			// dtp_DateTo
			// 
			this.dtp_DateTo.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_DateTo.Location = new System.Drawing.Point(6, 49);
			this.dtp_DateTo.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateTo.MinValue = new System.DateTime(((long)(0)));
			this.dtp_DateTo.Name = "dtp_DateTo";
			this.dtp_DateTo.ReadOnly = false;
			this.dtp_DateTo.Size = new System.Drawing.Size(102, 23);
			this.dtp_DateTo.TabIndex = 8;
			this.dtp_DateTo.Value = new System.DateTime(2016, 6, 23, 0, 0, 0, 0);
			this.dtp_DateTo.ValueChanged += new System.EventHandler(this.dtp_DateTo_ValueChanged);
			// 
			// line1
			// 
			this.line1.Caption = "line1";
			this.line1.Dock = System.Windows.Forms.DockStyle.Left;
			this.line1.LineColor = System.Drawing.Color.Black;
			this.line1.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line1.LineWidth = 1;
			this.line1.Location = new System.Drawing.Point(442, 0);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(12, 85);
			this.line1.TabIndex = 5;
			this.line1.Text = "line1";
			this.line1.TextID = 0;
			// 
			// panelDocType
			// 
			this.panelDocType.Controls.Add(this.rb_camt_054);
			this.panelDocType.Controls.Add(this.rb_camt_053);
			this.panelDocType.Controls.Add(this.lbl_DocumentType);
			this.panelDocType.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelDocType.Location = new System.Drawing.Point(212, 0);
			this.panelDocType.Name = "panelDocType";
			this.panelDocType.Padding = new System.Windows.Forms.Padding(4);
			this.panelDocType.Size = new System.Drawing.Size(230, 85);
			this.panelDocType.TabIndex = 21;
			// 
			// rb_camt_054
			// 
			this.rb_camt_054.AutoSize = true;
			this.rb_camt_054.Location = new System.Drawing.Point(10, 54);
			this.rb_camt_054.Name = "rb_camt_054";
			this.rb_camt_054.Size = new System.Drawing.Size(72, 17);
			this.rb_camt_054.TabIndex = 1;
			this.rb_camt_054.Text = "camt_054";
			this.rb_camt_054.TextID = 0;
			this.rb_camt_054.UseVisualStyleBackColor = true;
			this.rb_camt_054.CheckedChanged += new System.EventHandler(this.rb_camt_CheckedChanged);
			// 
			// rb_camt_053
			// 
			this.rb_camt_053.AutoSize = true;
			this.rb_camt_053.Checked = true;
			this.rb_camt_053.Location = new System.Drawing.Point(10, 31);
			this.rb_camt_053.Name = "rb_camt_053";
			this.rb_camt_053.Size = new System.Drawing.Size(72, 17);
			this.rb_camt_053.TabIndex = 0;
			this.rb_camt_053.Text = "camt_053";
			this.rb_camt_053.TextID = 0;
			this.rb_camt_053.UseVisualStyleBackColor = true;
			this.rb_camt_053.CheckedChanged += new System.EventHandler(this.rb_camt_CheckedChanged);
			// 
			// lbl_DocumentType
			// 
			this.lbl_DocumentType.AutoEllipsis = true;
			this.lbl_DocumentType.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_DocumentType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_DocumentType.Location = new System.Drawing.Point(4, 4);
			this.lbl_DocumentType.Name = "lbl_DocumentType";
			this.lbl_DocumentType.Size = new System.Drawing.Size(222, 16);
			this.lbl_DocumentType.TabIndex = 3;
			this.lbl_DocumentType.Text = "Document type";
			this.lbl_DocumentType.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_DocumentType.TextID = 0;
			this.lbl_DocumentType.TooltipText = "";
			// 
			// line3
			// 
			this.line3.Caption = "line3";
			this.line3.Dock = System.Windows.Forms.DockStyle.Left;
			this.line3.LineColor = System.Drawing.Color.Black;
			this.line3.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.line3.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line3.LineWidth = 1;
			this.line3.Location = new System.Drawing.Point(200, 0);
			this.line3.Name = "line3";
			this.line3.Size = new System.Drawing.Size(12, 85);
			this.line3.TabIndex = 2;
			this.line3.Text = "line3";
			this.line3.TextID = 0;
			// 
			// panelBA
			// 
			this.panelBA.Controls.Add(this.lblAccount);
			this.panelBA.Controls.Add(this.be_BankAccount);
			this.panelBA.Controls.Add(this.btn_Refresh);
			this.panelBA.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelBA.Location = new System.Drawing.Point(0, 0);
			this.panelBA.Name = "panelBA";
			this.panelBA.Padding = new System.Windows.Forms.Padding(4);
			this.panelBA.Size = new System.Drawing.Size(200, 85);
			this.panelBA.TabIndex = 20;
			// 
			// lblAccount
			// 
			this.lblAccount.AutoEllipsis = true;
			this.lblAccount.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblAccount.Location = new System.Drawing.Point(4, 4);
			this.lblAccount.Name = "lblAccount";
			this.lblAccount.Size = new System.Drawing.Size(192, 16);
			this.lblAccount.TabIndex = 13;
			this.lblAccount.Text = "Bank account";
			this.lblAccount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblAccount.TextID = 0;
			this.lblAccount.TooltipText = "";
			// 
			// be_BankAccount
			// 
			this.be_BankAccount.ButtonText = "...";
			this.be_BankAccount.ButtonWidth = 34;
			this.be_BankAccount.ButtonWidthPercent = 18;
			this.be_BankAccount.Caption = "Bank Accounts";
			this.be_BankAccount.DefaultColumnIndex = 0;
			this.be_BankAccount.DefaultValue = null;
			this.be_BankAccount.EditStyle = PelriDor.TzButtonEditStyle.Plain;
			this.be_BankAccount.EditText = "";
			this.be_BankAccount.FixedButton = true;
			this.be_BankAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_BankAccount.IsBindingGrid = false;
			this.be_BankAccount.Location = new System.Drawing.Point(9, 22);
			this.be_BankAccount.Name = "be_BankAccount";
			this.be_BankAccount.ReadOnly = false;
			this.be_BankAccount.Selectable = true;
			this.be_BankAccount.SelectedItem = null;
			this.be_BankAccount.Size = new System.Drawing.Size(181, 22);
			this.be_BankAccount.TabIndex = 0;
			this.be_BankAccount.UpdateDataHandler = null;
			this.be_BankAccount.Value = null;
			this.be_BankAccount.SelectedItemChanged += new System.EventHandler(this.be_Account_SelectedItemChanged);
			// 
			// btn_Refresh
			// 
			this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Refresh.Location = new System.Drawing.Point(9, 47);
			this.btn_Refresh.Name = "btn_Refresh";
			this.btn_Refresh.Size = new System.Drawing.Size(148, 22);
			this.btn_Refresh.TabIndex = 1;
			this.btn_Refresh.Text = "Refresh";
			this.btn_Refresh.TextID = 0;
			this.btn_Refresh.TooltipText = "";
			this.btn_Refresh.UseVisualStyleBackColor = false;
			this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(435, 26);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(97, 53);
			this.panel2.TabIndex = 11;
			// 
			// gridTarget
			// 
			this.gridTarget.ActivateFirstCellOnEnter = true;
			this.gridTarget.AllowDelete = false;
			this.gridTarget.AllowDrop = true;
			this.gridTarget.AllowFiltering = false;
			this.gridTarget.AllowMultiSelect = false;
			this.gridTarget.BackColor = System.Drawing.Color.White;
			this.gridTarget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridTarget.CanAddNewRow = false;
			this.gridTarget.CanSearch = false;
			this.gridTarget.ColumnBackColor = System.Drawing.Color.LightGray;
			this.gridTarget.ConfigActive = true;
			this.gridTarget.ConfirmDelete = true;
			this.gridTarget.CopyCellVisibleWhenCreateNewRow = false;
			this.gridTarget.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.gridTarget.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTarget.DoNotShowCaptionCreateNewRow = false;
			this.gridTarget.FirstVisibleRowNumber = 0;
			this.gridTarget.LineColor = System.Drawing.Color.LightGray;
			this.gridTarget.Location = new System.Drawing.Point(4, 20);
			this.gridTarget.Name = "gridTarget";
			this.gridTarget.ReadOnly = false;
			this.gridTarget.RowsCount = 0;
			this.gridTarget.RowsCountToSendRequest = 5;
			this.gridTarget.ShowExportExcel = true;
			this.gridTarget.Size = new System.Drawing.Size(990, 213);
			this.gridTarget.Sortable = true;
			this.gridTarget.TabIndex = 0;
			this.gridTarget.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.gridTarget.VirtualSorting = false;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrip_labelDock,
            this.toolStrip_StatusLabel,
            this.toolStrip_ProgressBar});
			this.statusStrip.Location = new System.Drawing.Point(4, 575);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(1000, 22);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStrip_labelDock
			// 
			this.toolStrip_labelDock.Name = "toolStrip_labelDock";
			this.toolStrip_labelDock.Size = new System.Drawing.Size(985, 17);
			this.toolStrip_labelDock.Spring = true;
			// 
			// toolStrip_StatusLabel
			// 
			this.toolStrip_StatusLabel.Name = "toolStrip_StatusLabel";
			this.toolStrip_StatusLabel.Size = new System.Drawing.Size(118, 17);
			this.toolStrip_StatusLabel.Text = "toolStripStatusLabel1";
			this.toolStrip_StatusLabel.Visible = false;
			// 
			// toolStrip_ProgressBar
			// 
			this.toolStrip_ProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStrip_ProgressBar.Name = "toolStrip_ProgressBar";
			this.toolStrip_ProgressBar.Size = new System.Drawing.Size(100, 16);
			this.toolStrip_ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.toolStrip_ProgressBar.Visible = false;
			// 
			// splitContainer
			// 
			this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(4, 89);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.gridSource);
			this.splitContainer.Panel1.Controls.Add(this.lbl_BankStatement);
			this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.gridTarget);
			this.splitContainer.Panel2.Controls.Add(this.lbl_DatabaseStatement);
			this.splitContainer.Panel2.Margin = new System.Windows.Forms.Padding(4);
			this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(4);
			this.splitContainer.Size = new System.Drawing.Size(1000, 486);
			this.splitContainer.SplitterDistance = 243;
			this.splitContainer.TabIndex = 3;
			// 
			// gridSource
			// 
			this.gridSource.ActivateFirstCellOnEnter = true;
			this.gridSource.AllowDelete = false;
			this.gridSource.AllowDrop = true;
			this.gridSource.AllowFiltering = false;
			this.gridSource.AllowMultiSelect = false;
			this.gridSource.BackColor = System.Drawing.Color.White;
			this.gridSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridSource.CanAddNewRow = false;
			this.gridSource.CanSearch = false;
			this.gridSource.ColumnBackColor = System.Drawing.Color.LightGray;
			this.gridSource.ConfigActive = true;
			this.gridSource.ConfirmDelete = true;
			this.gridSource.CopyCellVisibleWhenCreateNewRow = false;
			this.gridSource.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.gridSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSource.DoNotShowCaptionCreateNewRow = false;
			this.gridSource.FirstVisibleRowNumber = 0;
			this.gridSource.LineColor = System.Drawing.Color.LightGray;
			this.gridSource.Location = new System.Drawing.Point(4, 20);
			this.gridSource.Name = "gridSource";
			this.gridSource.ReadOnly = false;
			this.gridSource.RowsCount = 0;
			this.gridSource.RowsCountToSendRequest = 5;
			this.gridSource.ShowExportExcel = true;
			this.gridSource.Size = new System.Drawing.Size(990, 217);
			this.gridSource.Sortable = true;
			this.gridSource.TabIndex = 0;
			this.gridSource.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.gridSource.VirtualSorting = false;
			// 
			// lbl_BankStatement
			// 
			this.lbl_BankStatement.AutoEllipsis = true;
			this.lbl_BankStatement.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_BankStatement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_BankStatement.Location = new System.Drawing.Point(4, 4);
			this.lbl_BankStatement.Name = "lbl_BankStatement";
			this.lbl_BankStatement.Size = new System.Drawing.Size(990, 16);
			this.lbl_BankStatement.TabIndex = 14;
			this.lbl_BankStatement.Text = "Bank Statement";
			this.lbl_BankStatement.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_BankStatement.TextID = 0;
			this.lbl_BankStatement.TooltipText = "";
			// 
			// lbl_DatabaseStatement
			// 
			this.lbl_DatabaseStatement.AutoEllipsis = true;
			this.lbl_DatabaseStatement.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_DatabaseStatement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_DatabaseStatement.Location = new System.Drawing.Point(4, 4);
			this.lbl_DatabaseStatement.Name = "lbl_DatabaseStatement";
			this.lbl_DatabaseStatement.Size = new System.Drawing.Size(990, 16);
			this.lbl_DatabaseStatement.TabIndex = 15;
			this.lbl_DatabaseStatement.Text = "Database Statement";
			this.lbl_DatabaseStatement.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_DatabaseStatement.TextID = 0;
			this.lbl_DatabaseStatement.TooltipText = "";
			// 
			// TzFormAccountStatementReconciliation
			// 
			this.ClientSize = new System.Drawing.Size(1008, 601);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.pnl_Filter);
			this.Controls.Add(this.statusStrip);
			this.MinimumSize = new System.Drawing.Size(1024, 640);
			this.Name = "TzFormAccountStatementReconciliation";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Reconciliation";
			this.pnl_Filter.ResumeLayout(false);
			this.panelStatementUtils.ResumeLayout(false);
			this.panelOrientation.ResumeLayout(false);
			this.panelOrientation.PerformLayout();
			this.panelDates.ResumeLayout(false);
			this.panelDocType.ResumeLayout(false);
			this.panelDocType.PerformLayout();
			this.panelBA.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
	}
}
