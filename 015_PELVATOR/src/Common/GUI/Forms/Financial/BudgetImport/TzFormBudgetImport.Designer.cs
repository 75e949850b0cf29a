namespace PelvaTor
{
    partial class TzFormBudgetImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.grid = new PelriDor.TzGrid();
            this.rb_Quoter = new PelriDor.TzRadioButton();
            this.rb_Month = new PelriDor.TzRadioButton();
            this.lbl_Name = new PelriDor.TzLabel();
            this.chb_Default = new PelriDor.TzCheckBox();
            this.tb_Comment = new PelriDor.TzTextBox();
            this.tb_Name = new PelriDor.TzTextBox();
            this.lbl_Comment = new PelriDor.TzLabel();
            this.chb_withOutHeader = new PelriDor.TzCheckBox();
            this.gb_QuorterMonth = new PelriDor.TzGroupBox();
            this.gb_QuorterMonth.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(603, 330);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(497, 330);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // grid
            // 
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = false;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = true;
            this.grid.AllowMultiSelect = false;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.CanAddNewRow = true;
            this.grid.CanSearch = false;
            this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = true;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = System.Drawing.Color.LightGray;
            this.grid.Location = new System.Drawing.Point(4, 138);
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.RowSearchEditLikeColumn = false;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new System.Drawing.Size(699, 179);
            this.grid.Sortable = false;
            this.grid.TabIndex = 11;
            this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid.VirtualSorting = false;
            this.grid.BeforeRowCreated += new PelriDor.RowBeforeEventHandler(this.grid_BeforeRowCreated);
            this.grid.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.grid_AfterRowEdited);
            // 
            // rb_Quoter
            // 
            this.rb_Quoter.AutoSize = true;
            this.rb_Quoter.Checked = true;
            this.rb_Quoter.Enabled = false;
            this.rb_Quoter.Location = new System.Drawing.Point(17, 19);
            this.rb_Quoter.Name = "rb_Quoter";
            this.rb_Quoter.Size = new System.Drawing.Size(57, 17);
            this.rb_Quoter.TabIndex = 8;
            this.rb_Quoter.Text = "Quoter";
            this.rb_Quoter.TextID = 0;
            this.rb_Quoter.UseVisualStyleBackColor = true;
            this.rb_Quoter.CheckedChanged += new System.EventHandler(this.rb_QuoterMonth_CheckedChanged);
            // 
            // rb_Month
            // 
            this.rb_Month.AutoSize = true;
            this.rb_Month.Enabled = false;
            this.rb_Month.Location = new System.Drawing.Point(124, 19);
            this.rb_Month.Name = "rb_Month";
            this.rb_Month.Size = new System.Drawing.Size(55, 17);
            this.rb_Month.TabIndex = 9;
            this.rb_Month.Text = "Month";
            this.rb_Month.TextID = 0;
            this.rb_Month.UseVisualStyleBackColor = true;
            this.rb_Month.CheckedChanged += new System.EventHandler(this.rb_QuoterMonth_CheckedChanged);
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoEllipsis = false;
            this.lbl_Name.Location = new System.Drawing.Point(9, 9);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(72, 18);
            this.lbl_Name.TabIndex = 2;
            this.lbl_Name.Text = "Name";
            this.lbl_Name.TextID = 0;
            this.lbl_Name.TooltipText = "";
            // 
            // chb_Default
            // 
            this.chb_Default.AutoSize = true;
            this.chb_Default.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Default.Location = new System.Drawing.Point(12, 58);
            this.chb_Default.Name = "chb_Default";
            this.chb_Default.Size = new System.Drawing.Size(103, 18);
            this.chb_Default.TabIndex = 6;
            this.chb_Default.TabStop = false;
            this.chb_Default.Text = "Default Budget";
            this.chb_Default.TextID = 0;
            // 
            // tb_Comment
            // 
            this.tb_Comment.AllowPaste = true;
            this.tb_Comment.Location = new System.Drawing.Point(136, 32);
            this.tb_Comment.Name = "tb_Comment";
            this.tb_Comment.Size = new System.Drawing.Size(244, 20);
            this.tb_Comment.TabIndex = 5;
            // 
            // tb_Name
            // 
            this.tb_Name.AllowPaste = true;
            this.tb_Name.Location = new System.Drawing.Point(136, 6);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(244, 20);
            this.tb_Name.TabIndex = 3;
            // 
            // lbl_Comment
            // 
            this.lbl_Comment.AutoEllipsis = false;
            this.lbl_Comment.Location = new System.Drawing.Point(9, 35);
            this.lbl_Comment.Name = "lbl_Comment";
            this.lbl_Comment.Size = new System.Drawing.Size(72, 18);
            this.lbl_Comment.TabIndex = 4;
            this.lbl_Comment.Text = "Comment";
            this.lbl_Comment.TextID = 0;
            this.lbl_Comment.TooltipText = "";
            // 
            // chb_withOutHeader
            // 
            this.chb_withOutHeader.AutoSize = true;
            this.chb_withOutHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_withOutHeader.Location = new System.Drawing.Point(275, 97);
            this.chb_withOutHeader.Name = "chb_withOutHeader";
            this.chb_withOutHeader.Size = new System.Drawing.Size(105, 18);
            this.chb_withOutHeader.TabIndex = 10;
            this.chb_withOutHeader.TabStop = false;
            this.chb_withOutHeader.Text = "Without header";
            this.chb_withOutHeader.TextID = 0;
            this.chb_withOutHeader.CheckedChanged += new System.EventHandler(this.chb_withOutHeader_CheckedChanged);
            // 
            // gb_QuorterMonth
            // 
            this.gb_QuorterMonth.Controls.Add(this.rb_Quoter);
            this.gb_QuorterMonth.Controls.Add(this.rb_Month);
            this.gb_QuorterMonth.Location = new System.Drawing.Point(12, 79);
            this.gb_QuorterMonth.Name = "gb_QuorterMonth";
            this.gb_QuorterMonth.Size = new System.Drawing.Size(248, 48);
            this.gb_QuorterMonth.TabIndex = 7;
            this.gb_QuorterMonth.TabStop = false;
            // 
            // TzFormBudgetImport
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(712, 365);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.chb_withOutHeader);
            this.Controls.Add(this.gb_QuorterMonth);
            this.Controls.Add(this.lbl_Name);
            this.Controls.Add(this.chb_Default);
            this.Controls.Add(this.tb_Comment);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.lbl_Comment);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(720, 320);
            this.Name = "TzFormBudgetImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import budget";
            this.gb_QuorterMonth.ResumeLayout(false);
            this.gb_QuorterMonth.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzGrid grid;
        private PelriDor.TzRadioButton rb_Quoter;
        private PelriDor.TzRadioButton rb_Month;
        private PelriDor.TzLabel lbl_Name;
        protected PelriDor.TzCheckBox chb_Default;
        private PelriDor.TzTextBox tb_Comment;
        protected PelriDor.TzTextBox tb_Name;
        private PelriDor.TzLabel lbl_Comment;
        private PelriDor.TzCheckBox chb_withOutHeader;
        private PelriDor.TzGroupBox gb_QuorterMonth;
    }
}
