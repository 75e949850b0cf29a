namespace ATM
{
	partial class TzFormVATConversion
	{
		public System.Windows.Forms.TextBox tb_From;
		private System.Windows.Forms.ComboBox cmb_To;
		private PelriDor.TzButton btn_Add;
		private PelriDor.TzLabel lbl_VATFrom;
		private PelriDor.TzLabel lbl_VATTo;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TzFormVATConversion));
			this.tb_From = new System.Windows.Forms.TextBox();
			this.cmb_To = new System.Windows.Forms.ComboBox();
			this.btn_Add = new PelriDor.TzButton();
			this.lbl_VATFrom = new PelriDor.TzLabel();
			this.lbl_VATTo = new PelriDor.TzLabel();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// tb_From
			// 
			this.tb_From.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tb_From.Location = new System.Drawing.Point(168, 16);
			this.tb_From.Name = "tb_From";
			this.tb_From.ReadOnly = true;
			this.tb_From.Size = new System.Drawing.Size(144, 20);
			this.tb_From.TabIndex = 2;
			this.tb_From.Text = "";
			this.tb_From.TextChanged += new System.EventHandler(this.tb_From_TextChanged);
			this.tb_From.Enter += new System.EventHandler(this.tb_From_Enter);
			// 
			// cmb_To
			// 
			this.cmb_To.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cmb_To.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_To.Location = new System.Drawing.Point(168, 48);
			this.cmb_To.Name = "cmb_To";
			this.cmb_To.Size = new System.Drawing.Size(144, 21);
			this.cmb_To.Sorted = true;
			this.cmb_To.TabIndex = 3;
			this.cmb_To.TextChanged += new System.EventHandler(this.cmb_To_TextChanged);
			this.cmb_To.SelectedIndexChanged += new System.EventHandler(this.cmb_To_SelectedIndexChanged);
			// 
			// btn_Add
			// 
			this.btn_Add.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Add.Enabled = false;
			this.btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_Add.Location = new System.Drawing.Point(168, 88);
			this.btn_Add.Name = "btn_Add";
			this.btn_Add.Size = new System.Drawing.Size(144, 23);
			this.btn_Add.TabIndex = 4;
			this.btn_Add.Text = "Add";
			this.btn_Add.TooltipText = "";
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			// 
			// lbl_VATFrom
			// 
			this.lbl_VATFrom.Location = new System.Drawing.Point(8, 24);
			this.lbl_VATFrom.Name = "lbl_VATFrom";
			this.lbl_VATFrom.Size = new System.Drawing.Size(160, 23);
			this.lbl_VATFrom.TabIndex = 5;
			this.lbl_VATFrom.Text = "VAT";
			this.lbl_VATFrom.TooltipText = "";
			// 
			// lbl_VATTo
			// 
			this.lbl_VATTo.Location = new System.Drawing.Point(8, 56);
			this.lbl_VATTo.Name = "lbl_VATTo";
			this.lbl_VATTo.Size = new System.Drawing.Size(160, 23);
			this.lbl_VATTo.TabIndex = 6;
			this.lbl_VATTo.Text = "Converts To";
			this.lbl_VATTo.TooltipText = "";
			// 
			// listView
			// 
			this.listView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView.Location = new System.Drawing.Point(16, 136);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(296, 144);
			this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listView.TabIndex = 8;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Convert From";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Convert To";
			this.columnHeader2.Width = 120;
			// 
			// TzFormVATConversion
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(332, 310);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.lbl_VATTo);
			this.Controls.Add(this.lbl_VATFrom);
			this.Controls.Add(this.cmb_To);
			this.Controls.Add(this.tb_From);
			this.Controls.Add(this.btn_Add);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(340, 240);
			this.Name = "TzFormVATConversion";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add VAT Conversion";
			this.ResumeLayout(false);
		}
	}
}
