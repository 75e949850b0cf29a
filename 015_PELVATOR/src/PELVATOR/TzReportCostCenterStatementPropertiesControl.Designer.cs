namespace PelvaTor
{
    partial class TzReportCostCenterStatementPropertiesControl
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.be_CostCenterTo = new PelvaTor.TzCostCenterButtonEdit();
            this.be_CostCenterFrom = new PelvaTor.TzCostCenterButtonEdit();
            this.chb_AllCostCenters = new PelriDor.TzCheckBox();
            this.chb_CCStatementSuppressInvisiblePostings = new PelriDor.TzCheckBox();
            this.chb_CCStatementSuppressDetails = new PelriDor.TzCheckBox();
            this.chb_IncludeEmptyCostCenters = new PelriDor.TzCheckBox();
            this.chb_CCstatementNewPagePerCC = new PelriDor.TzCheckBox();
            this.dates_CostCenterStatement = new PelriDor.TzDatesFromTo();
            this.pnl_Fill.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_Fill.Controls.Add(this.be_CostCenterTo);
            this.pnl_Fill.Controls.Add(this.be_CostCenterFrom);
            this.pnl_Fill.Controls.Add(this.chb_AllCostCenters);
            this.pnl_Fill.Controls.Add(this.chb_CCStatementSuppressInvisiblePostings);
            this.pnl_Fill.Controls.Add(this.chb_CCStatementSuppressDetails);
            this.pnl_Fill.Controls.Add(this.chb_IncludeEmptyCostCenters);
            this.pnl_Fill.Controls.Add(this.chb_CCstatementNewPagePerCC);
            this.pnl_Fill.Controls.Add(this.dates_CostCenterStatement);
            this.pnl_Fill.Dock = System.Windows.Forms.DockStyle.None;
            this.pnl_Fill.Location = new System.Drawing.Point(0, 44);
            this.pnl_Fill.Size = new System.Drawing.Size(528, 265);
            // 
            // be_CostCenterTo
            // 
            this.be_CostCenterTo.AutoComplete = true;
            this.be_CostCenterTo.ButtonText = "CC to";
            this.be_CostCenterTo.ButtonTextID = 101613;
            this.be_CostCenterTo.ButtonWidth = 99;
            this.be_CostCenterTo.ButtonWidthPercent = 60;
            this.be_CostCenterTo.Caption = "Accounts";
            this.be_CostCenterTo.DefaultColumnIndex = 0;
            this.be_CostCenterTo.DefaultValue = null;
            this.be_CostCenterTo.EditStyle = PelriDor.TzButtonEditStyle.EditBeforeButton;
            this.be_CostCenterTo.EditText = "";
            this.be_CostCenterTo.FixedButton = false;
            this.be_CostCenterTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenterTo.Location = new System.Drawing.Point(288, 100);
            this.be_CostCenterTo.Name = "be_CostCenterTo";
            this.be_CostCenterTo.ReadOnly = false;
            this.be_CostCenterTo.SelectedItem = null;
            this.be_CostCenterTo.Size = new System.Drawing.Size(165, 20);
            this.be_CostCenterTo.TabIndex = 21;
            this.be_CostCenterTo.Value = null;
            // 
            // be_CostCenterFrom
            // 
            this.be_CostCenterFrom.AutoComplete = true;
            this.be_CostCenterFrom.ButtonText = "CC from";
            this.be_CostCenterFrom.ButtonTextID = 101613;
            this.be_CostCenterFrom.ButtonWidth = 99;
            this.be_CostCenterFrom.ButtonWidthPercent = 60;
            this.be_CostCenterFrom.Caption = "Accounts";
            this.be_CostCenterFrom.DefaultColumnIndex = 0;
            this.be_CostCenterFrom.DefaultValue = null;
            this.be_CostCenterFrom.EditStyle = PelriDor.TzButtonEditStyle.EditBeforeButton;
            this.be_CostCenterFrom.EditText = "";
            this.be_CostCenterFrom.FixedButton = false;
            this.be_CostCenterFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenterFrom.Location = new System.Drawing.Point(27, 100);
            this.be_CostCenterFrom.Name = "be_CostCenterFrom";
            this.be_CostCenterFrom.ReadOnly = false;
            this.be_CostCenterFrom.SelectedItem = null;
            this.be_CostCenterFrom.Size = new System.Drawing.Size(165, 20);
            this.be_CostCenterFrom.TabIndex = 20;
            this.be_CostCenterFrom.Value = null;
            // 
            // chb_AllCostCenters
            // 
            this.chb_AllCostCenters.Checked = true;
            this.chb_AllCostCenters.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AllCostCenters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllCostCenters.Location = new System.Drawing.Point(15, 73);
            this.chb_AllCostCenters.Name = "chb_AllCostCenters";
            this.chb_AllCostCenters.Size = new System.Drawing.Size(459, 24);
            this.chb_AllCostCenters.TabIndex = 19;
            this.chb_AllCostCenters.TabStop = false;
            this.chb_AllCostCenters.Text = "All Cost Centers";
            this.chb_AllCostCenters.TextID = 0;
            // 
            // chb_CCStatementSuppressInvisiblePostings
            // 
            this.chb_CCStatementSuppressInvisiblePostings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CCStatementSuppressInvisiblePostings.Location = new System.Drawing.Point(15, 198);
            this.chb_CCStatementSuppressInvisiblePostings.Name = "chb_CCStatementSuppressInvisiblePostings";
            this.chb_CCStatementSuppressInvisiblePostings.Size = new System.Drawing.Size(459, 24);
            this.chb_CCStatementSuppressInvisiblePostings.TabIndex = 25;
            this.chb_CCStatementSuppressInvisiblePostings.TabStop = false;
            this.chb_CCStatementSuppressInvisiblePostings.Text = "Suppress Invisible Postings";
            this.chb_CCStatementSuppressInvisiblePostings.TextID = 0;
            // 
            // chb_CCStatementSuppressDetails
            // 
            this.chb_CCStatementSuppressDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CCStatementSuppressDetails.Location = new System.Drawing.Point(15, 223);
            this.chb_CCStatementSuppressDetails.Name = "chb_CCStatementSuppressDetails";
            this.chb_CCStatementSuppressDetails.Size = new System.Drawing.Size(428, 24);
            this.chb_CCStatementSuppressDetails.TabIndex = 24;
            this.chb_CCStatementSuppressDetails.TabStop = false;
            this.chb_CCStatementSuppressDetails.Text = "With Details in Reports ";
            this.chb_CCStatementSuppressDetails.TextID = 0;
            // 
            // chb_IncludeEmptyCostCenters
            // 
            this.chb_IncludeEmptyCostCenters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeEmptyCostCenters.Location = new System.Drawing.Point(15, 172);
            this.chb_IncludeEmptyCostCenters.Name = "chb_IncludeEmptyCostCenters";
            this.chb_IncludeEmptyCostCenters.Size = new System.Drawing.Size(461, 24);
            this.chb_IncludeEmptyCostCenters.TabIndex = 23;
            this.chb_IncludeEmptyCostCenters.TabStop = false;
            this.chb_IncludeEmptyCostCenters.Text = "Include Empty Cost Centers";
            this.chb_IncludeEmptyCostCenters.TextID = 0;
            // 
            // chb_CCstatementNewPagePerCC
            // 
            this.chb_CCstatementNewPagePerCC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CCstatementNewPagePerCC.Location = new System.Drawing.Point(15, 145);
            this.chb_CCstatementNewPagePerCC.Name = "chb_CCstatementNewPagePerCC";
            this.chb_CCstatementNewPagePerCC.Size = new System.Drawing.Size(459, 24);
            this.chb_CCstatementNewPagePerCC.TabIndex = 22;
            this.chb_CCstatementNewPagePerCC.TabStop = false;
            this.chb_CCstatementNewPagePerCC.Text = "New Page per Cost Center";
            this.chb_CCstatementNewPagePerCC.TextID = 0;
            // 
            // dates_CostCenterStatement
            // 
            this.dates_CostCenterStatement.BackColor = System.Drawing.SystemColors.Control;
            this.dates_CostCenterStatement.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_CostCenterStatement.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_CostCenterStatement.Label = "Whole Fiscal Year";
            this.dates_CostCenterStatement.Location = new System.Drawing.Point(3, 12);
            this.dates_CostCenterStatement.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_CostCenterStatement.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_CostCenterStatement.Name = "dates_CostCenterStatement";
            this.dates_CostCenterStatement.Size = new System.Drawing.Size(536, 64);
            this.dates_CostCenterStatement.TabIndex = 18;
            // 
            // TzReportCostCenterStatementPropertiesControl
            // 
            this.Name = "TzReportCostCenterStatementPropertiesControl";
            this.Size = new System.Drawing.Size(528, 309);
            this.pnl_Fill.ResumeLayout(false);

        }

        #endregion
    }
}
