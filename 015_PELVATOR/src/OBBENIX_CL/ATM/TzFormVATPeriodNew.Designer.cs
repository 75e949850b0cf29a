namespace ATM
{
	partial class TzFormVATPeriodNew
	{
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzLabel lbl_VATDate;
		public PelriDor.TzDateTimePicker dtp_VATDate;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormVATPeriodNew));
			this.btn_OK = new PelriDor.TzButton();
			this.lbl_VATDate = new PelriDor.TzLabel();
			this.dtp_VATDate = new PelriDor.TzDateTimePicker();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(203, 41);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// lbl_VATDate
			// 
			this.lbl_VATDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_VATDate.Location = new System.Drawing.Point(12, 9);
			this.lbl_VATDate.Name = "lbl_VATDate";
			this.lbl_VATDate.Size = new System.Drawing.Size(150, 23);
			this.lbl_VATDate.TabIndex = 1;
			this.lbl_VATDate.Text = "VAT period start date";
			this.lbl_VATDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_VATDate.TooltipText = "";
			// 
			// dtp_VATDate
			// 
			this.dtp_VATDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.dtp_VATDate.Location = new System.Drawing.Point(168, 8);
			this.dtp_VATDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_VATDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_VATDate.Name = "dtp_VATDate";
			this.dtp_VATDate.ReadOnly = false;
			this.dtp_VATDate.Size = new System.Drawing.Size(110, 24);
			this.dtp_VATDate.TabIndex = 2;
			this.dtp_VATDate.Value = new System.DateTime(2006, 5, 11, 14, 2, 15, 796);
			// 
			// TzFormVATPeriodNew
			// 
			this.ClientSize = new System.Drawing.Size(290, 76);
			this.Controls.Add(this.dtp_VATDate);
			this.Controls.Add(this.lbl_VATDate);
			this.Controls.Add(this.btn_OK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(200, 110);
			this.Name = "TzFormVATPeriodNew";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select date of start VAT period";
			this.ResumeLayout(false);
		}
	}
}
