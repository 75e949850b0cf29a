namespace PelvaTor
{
    partial class TzReportDepreciationPropertiesControl
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_PlanedDepreciation = new PelriDor.TzCheckBox();
            this.cmb_Depreciation = new PelriDor.TzComboBox();
            this.chb_AllDepreciations = new PelriDor.TzCheckBox();
            this.pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
            this.pnl_AdditionalTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.chb_PlanedDepreciation);
            this.pnl_Fill.Controls.Add(this.cmb_Depreciation);
            this.pnl_Fill.Controls.Add(this.chb_AllDepreciations);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(381, 114);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AllDepreciations, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_Depreciation, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_PlanedDepreciation, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_AdditionalTitle, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(320, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(203, 10);
            // 
            // chb_PlanedDepreciation
            // 
            this.chb_PlanedDepreciation.Checked = true;
            this.chb_PlanedDepreciation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_PlanedDepreciation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PlanedDepreciation.Location = new System.Drawing.Point(17, 61);
            this.chb_PlanedDepreciation.Name = "chb_PlanedDepreciation";
            this.chb_PlanedDepreciation.Size = new System.Drawing.Size(241, 24);
            this.chb_PlanedDepreciation.TabIndex = 16;
            this.chb_PlanedDepreciation.TabStop = false;
            this.chb_PlanedDepreciation.Text = "Planed Depreciation";
            this.chb_PlanedDepreciation.TextID = 0;
            // 
            // cmb_Depreciation
            // 
            this.cmb_Depreciation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Depreciation.FormattingEnabled = true;
            this.cmb_Depreciation.IsLocalizableItems = true;
            this.cmb_Depreciation.Location = new System.Drawing.Point(35, 34);
            this.cmb_Depreciation.Name = "cmb_Depreciation";
            this.cmb_Depreciation.Size = new System.Drawing.Size(223, 21);
            this.cmb_Depreciation.TabIndex = 15;
            // 
            // chb_AllDepreciations
            // 
            this.chb_AllDepreciations.Checked = true;
            this.chb_AllDepreciations.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AllDepreciations.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllDepreciations.Location = new System.Drawing.Point(16, 10);
            this.chb_AllDepreciations.Name = "chb_AllDepreciations";
            this.chb_AllDepreciations.Size = new System.Drawing.Size(241, 24);
            this.chb_AllDepreciations.TabIndex = 14;
            this.chb_AllDepreciations.TabStop = false;
            this.chb_AllDepreciations.Text = "All Depreciations";
            this.chb_AllDepreciations.TextID = 0;
            // 
            // TzReportDepreciationPropertiesControl
            // 
            this.Name = "TzReportDepreciationPropertiesControl";
            this.Size = new System.Drawing.Size(381, 146);
            this.pnl_Fill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
            this.pnl_AdditionalTitle.ResumeLayout(false);
            this.pnl_AdditionalTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
