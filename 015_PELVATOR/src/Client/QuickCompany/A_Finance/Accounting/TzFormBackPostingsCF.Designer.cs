namespace PelvaTor
{
    partial class TzFormBackPostingsCF
    {
        private void InitializeComponent()
        {
            this.pnl_Top = new System.Windows.Forms.Panel();
            this.tb_Text = new PelriDor.TzTextBox();
            this.chb_UseFollowingText = new PelriDor.TzCheckBox();
            this.lbl_Date = new PelriDor.TzLabel();
            this.dtp_Date = new PelriDor.TzDateTimePicker();
            this.btn_Print = new PelriDor.TzPopupButton();
            this.be_NumberRange = new TzNumRangeButtonEdit();
            this.lbl_NumberRange = new PelriDor.TzLabel();
            this.lbl_DocGroup = new PelriDor.TzLabel();
            this.tb_DocGroup = new PelriDor.TzTextBox();
            this.gb_Method = new PelriDor.TzGroupBox();
            this.rb_swapSign = new PelriDor.TzRadioButton();
            this.rb_swapDebitCredit = new PelriDor.TzRadioButton();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.grid_BackPostings = new PelriDor.TzGrid();
            this.pnl_Top.SuspendLayout();
            this.gb_Method.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Top
            // 
            this.pnl_Top.Controls.Add(this.tb_Text);
            this.pnl_Top.Controls.Add(this.chb_UseFollowingText);
            this.pnl_Top.Controls.Add(this.lbl_Date);
            this.pnl_Top.Controls.Add(this.dtp_Date);
            this.pnl_Top.Controls.Add(this.btn_Print);
            this.pnl_Top.Controls.Add(this.be_NumberRange);
            this.pnl_Top.Controls.Add(this.lbl_NumberRange);
            this.pnl_Top.Controls.Add(this.lbl_DocGroup);
            this.pnl_Top.Controls.Add(this.tb_DocGroup);
            this.pnl_Top.Controls.Add(this.gb_Method);
            this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Top.Location = new System.Drawing.Point(0, 0);
            this.pnl_Top.Name = "pnl_Top";
            this.pnl_Top.Size = new System.Drawing.Size(652, 95);
            this.pnl_Top.TabIndex = 2;
            // 
            // tb_Text
            // 
            this.tb_Text.AllowPaste = true;
            this.tb_Text.Enabled = false;
            this.tb_Text.Location = new System.Drawing.Point(362, 70);
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(185, 20);
            this.tb_Text.TabIndex = 13;
            this.tb_Text.Leave += new System.EventHandler(this.tb_Text_Leave);
            // 
            // chb_UseFollowingText
            // 
            this.chb_UseFollowingText.AutoSize = true;
            this.chb_UseFollowingText.Location = new System.Drawing.Point(362, 48);
            this.chb_UseFollowingText.Name = "chb_UseFollowingText";
            this.chb_UseFollowingText.Size = new System.Drawing.Size(109, 17);
            this.chb_UseFollowingText.TabIndex = 5;
            this.chb_UseFollowingText.TabStop = false;
            this.chb_UseFollowingText.Text = "Use following text";
            this.chb_UseFollowingText.TextID = 0;
            this.chb_UseFollowingText.UseVisualStyleBackColor = true;
            this.chb_UseFollowingText.CheckedChanged += new System.EventHandler(this.chb_UseFollowingText_CheckedChanged);
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoEllipsis = true;
            this.lbl_Date.AutoSize = true;
            this.lbl_Date.Location = new System.Drawing.Point(365, 3);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(30, 13);
            this.lbl_Date.TabIndex = 12;
            this.lbl_Date.Text = "Date";
            this.lbl_Date.TextID = 0;
            this.lbl_Date.TooltipText = "";
            // 
            // dtp_Date
            // 
            this.dtp_Date.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_Date.Location = new System.Drawing.Point(362, 23);
            this.dtp_Date.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_Date.MinValue = new System.DateTime(((long)(0)));
            this.dtp_Date.Name = "dtp_Date";
            this.dtp_Date.ReadOnly = false;
            this.dtp_Date.Size = new System.Drawing.Size(105, 22);
            this.dtp_Date.TabIndex = 11;
            this.dtp_Date.Value = new System.DateTime(2012, 12, 18, 0, 0, 0, 0);
            this.dtp_Date.ValueChanged += new System.EventHandler(this.dtp_Date_ValueChanged);
            // 
            // btn_Print
            // 
            this.btn_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Print.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Print.Enabled = false;
            this.btn_Print.Location = new System.Drawing.Point(536, 19);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(104, 23);
            this.btn_Print.TabIndex = 10;
            this.btn_Print.Text = "Print";
            this.btn_Print.TextID = 0;
            this.btn_Print.TooltipText = "";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Visible = false;
            this.btn_Print.ItemClicked += new PelriDor.TzPopupButton.ItemClickedEventHandler(this.btn_Print_ItemClicked);
            // 
            // be_NumberRange
            // 
            this.be_NumberRange.ButtonText = "...";
            this.be_NumberRange.ButtonTextID = 101002;
            this.be_NumberRange.ButtonWidth = 19;
            this.be_NumberRange.ButtonWidthPercent = 16;
            this.be_NumberRange.Caption = "TzForm";
            this.be_NumberRange.CaptionID = 101003;
            this.be_NumberRange.DefaultColumnIndex = 0;
            this.be_NumberRange.DefaultValue = null;
            this.be_NumberRange.EditStyle = PelriDor.TzButtonEditStyle.DropDown;
            this.be_NumberRange.EditText = "";
            this.be_NumberRange.FixedButton = false;
            this.be_NumberRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_NumberRange.IsBindingGrid = false;
            this.be_NumberRange.Location = new System.Drawing.Point(221, 70);
            this.be_NumberRange.Name = "be_NumberRange";
            this.be_NumberRange.ReadOnly = false;
            this.be_NumberRange.Selectable = true;
            this.be_NumberRange.SelectedItem = null;
            this.be_NumberRange.Size = new System.Drawing.Size(121, 20);
            this.be_NumberRange.TabIndex = 9;
            this.be_NumberRange.UpdateDataHandler = null;
            this.be_NumberRange.Value = null;
            // 
            // lbl_NumberRange
            // 
            this.lbl_NumberRange.AutoEllipsis = true;
            this.lbl_NumberRange.AutoSize = true;
            this.lbl_NumberRange.Location = new System.Drawing.Point(218, 51);
            this.lbl_NumberRange.Name = "lbl_NumberRange";
            this.lbl_NumberRange.Size = new System.Drawing.Size(79, 13);
            this.lbl_NumberRange.TabIndex = 7;
            this.lbl_NumberRange.Text = "Number Range";
            this.lbl_NumberRange.TextID = 0;
            this.lbl_NumberRange.TooltipText = "";
            // 
            // lbl_DocGroup
            // 
            this.lbl_DocGroup.AutoEllipsis = true;
            this.lbl_DocGroup.AutoSize = true;
            this.lbl_DocGroup.Location = new System.Drawing.Point(218, 3);
            this.lbl_DocGroup.Name = "lbl_DocGroup";
            this.lbl_DocGroup.Size = new System.Drawing.Size(62, 13);
            this.lbl_DocGroup.TabIndex = 6;
            this.lbl_DocGroup.Text = "Doc. Group";
            this.lbl_DocGroup.TextID = 0;
            this.lbl_DocGroup.TooltipText = "";
            // 
            // tb_DocGroup
            // 
            this.tb_DocGroup.AllowPaste = true;
            this.tb_DocGroup.Location = new System.Drawing.Point(221, 23);
            this.tb_DocGroup.Name = "tb_DocGroup";
            this.tb_DocGroup.Size = new System.Drawing.Size(121, 20);
            this.tb_DocGroup.TabIndex = 5;
            this.tb_DocGroup.Text = "t";
            this.tb_DocGroup.Leave += new System.EventHandler(this.tb_DocGroup_Leave);
            // 
            // gb_Method
            // 
            this.gb_Method.Controls.Add(this.rb_swapSign);
            this.gb_Method.Controls.Add(this.rb_swapDebitCredit);
            this.gb_Method.Location = new System.Drawing.Point(3, 3);
            this.gb_Method.Name = "gb_Method";
            this.gb_Method.Size = new System.Drawing.Size(200, 90);
            this.gb_Method.TabIndex = 0;
            this.gb_Method.TabStop = false;
            this.gb_Method.Text = "Method";
            // 
            // rb_swapSign
            // 
            this.rb_swapSign.AutoSize = true;
            this.rb_swapSign.Location = new System.Drawing.Point(7, 44);
            this.rb_swapSign.Name = "rb_swapSign";
            this.rb_swapSign.Size = new System.Drawing.Size(74, 17);
            this.rb_swapSign.TabIndex = 1;
            this.rb_swapSign.Text = "Swap sign";
            this.rb_swapSign.TextID = 0;
            this.rb_swapSign.UseVisualStyleBackColor = true;
            this.rb_swapSign.CheckedChanged += new System.EventHandler(this.rb_swapDebitCredit_CheckedChanged);
            // 
            // rb_swapDebitCredit
            // 
            this.rb_swapDebitCredit.AutoSize = true;
            this.rb_swapDebitCredit.Checked = true;
            this.rb_swapDebitCredit.Location = new System.Drawing.Point(7, 20);
            this.rb_swapDebitCredit.Name = "rb_swapDebitCredit";
            this.rb_swapDebitCredit.Size = new System.Drawing.Size(109, 17);
            this.rb_swapDebitCredit.TabIndex = 0;
            this.rb_swapDebitCredit.Text = "Swap debit/credit";
            this.rb_swapDebitCredit.TextID = 0;
            this.rb_swapDebitCredit.UseVisualStyleBackColor = true;
            this.rb_swapDebitCredit.CheckedChanged += new System.EventHandler(this.rb_swapDebitCredit_CheckedChanged);
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 405);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(652, 45);
            this.pnl_Bottom.TabIndex = 3;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(565, 10);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(483, 10);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // grid_BackPostings
            // 
            this.grid_BackPostings.ActivateFirstCellOnEnter = true;
            this.grid_BackPostings.AllowDelete = false;
            this.grid_BackPostings.AllowDrop = true;
            this.grid_BackPostings.AllowFiltering = false;
            this.grid_BackPostings.AllowMultiSelect = true;
            this.grid_BackPostings.BackColor = System.Drawing.Color.White;
            this.grid_BackPostings.CanAddNewRow = false;
            this.grid_BackPostings.CanSearch = false;
            this.grid_BackPostings.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_BackPostings.ConfigActive = true;
            this.grid_BackPostings.ConfirmDelete = true;
            this.grid_BackPostings.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_BackPostings.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_BackPostings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_BackPostings.DoNotShowCaptionCreateNewRow = false;
            this.grid_BackPostings.FirstVisibleRowNumber = 0;
            this.grid_BackPostings.LineColor = System.Drawing.Color.LightGray;
            this.grid_BackPostings.Location = new System.Drawing.Point(0, 95);
            this.grid_BackPostings.Name = "grid_BackPostings";
            this.grid_BackPostings.ReadOnly = true;
            this.grid_BackPostings.RowsCount = 0;
            this.grid_BackPostings.RowsCountToSendRequest = 5;
            this.grid_BackPostings.ShowExportExcel = true;
            this.grid_BackPostings.Size = new System.Drawing.Size(652, 310);
            this.grid_BackPostings.Sortable = true;
            this.grid_BackPostings.TabIndex = 4;
            this.grid_BackPostings.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_BackPostings.VirtualSorting = false;
            // 
            // TzFormBackPostingsCF
            // 
            this.ClientSize = new System.Drawing.Size(652, 450);
            this.Controls.Add(this.grid_BackPostings);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.pnl_Top);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormBackPostingsCF";
            this.Text = "Backpost Balance CF";
            this.pnl_Top.ResumeLayout(false);
            this.pnl_Top.PerformLayout();
            this.gb_Method.ResumeLayout(false);
            this.gb_Method.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnl_Top;
        protected PelriDor.TzPopupButton btn_Print;
        private TzNumRangeButtonEdit be_NumberRange;
        private PelriDor.TzLabel lbl_NumberRange;
        private PelriDor.TzLabel lbl_DocGroup;
        private PelriDor.TzTextBox tb_DocGroup;
        private PelriDor.TzGroupBox gb_Method;
        private PelriDor.TzRadioButton rb_swapSign;
        private System.Windows.Forms.Panel pnl_Bottom;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzGrid grid_BackPostings;
        private PelriDor.TzRadioButton rb_swapDebitCredit;
        private PelriDor.TzLabel lbl_Date;
        private PelriDor.TzDateTimePicker dtp_Date;
        private PelriDor.TzTextBox tb_Text;
        private PelriDor.TzCheckBox chb_UseFollowingText;
    }
}
