namespace ATM
{
	partial class TzFormTypeImportChoose
	{
		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzRadioButton rb_GLClient;
		private PelriDor.TzRadioButton rb_FullClient;
		private PelriDor.TzLabel lbl_Description;
		private PelriDor.TzLabel lbl_GLDescription;
		private PelriDor.TzLabel lbl_FullClientDescription;
		private PelriDor.TzComboBox cmb_Clients;
		private PelriDor.TzButton btn_OK;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormTypeImportChoose));
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.rb_GLClient = new PelriDor.TzRadioButton();
			this.rb_FullClient = new PelriDor.TzRadioButton();
			this.lbl_Description = new PelriDor.TzLabel();
			this.lbl_GLDescription = new PelriDor.TzLabel();
			this.lbl_FullClientDescription = new PelriDor.TzLabel();
			this.cmb_Clients = new PelriDor.TzComboBox();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(214, 251);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(295, 251);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// rb_GLClient
			// 
			this.rb_GLClient.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.rb_GLClient.Checked = true;
			this.rb_GLClient.Location = new System.Drawing.Point(12, 80);
			this.rb_GLClient.Name = "rb_GLClient";
			this.rb_GLClient.Size = new System.Drawing.Size(358, 18);
			this.rb_GLClient.TabIndex = 3;
			this.rb_GLClient.Text = "GL Client import";
			this.rb_GLClient.UseVisualStyleBackColor = true;
			// 
			// rb_FullClient
			// 
			this.rb_FullClient.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.rb_FullClient.Location = new System.Drawing.Point(12, 153);
			this.rb_FullClient.Name = "rb_FullClient";
			this.rb_FullClient.Size = new System.Drawing.Size(358, 18);
			this.rb_FullClient.TabIndex = 5;
			this.rb_FullClient.Text = "Full Client import";
			this.rb_FullClient.UseVisualStyleBackColor = true;
			this.rb_FullClient.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// lbl_Description
			// 
			this.lbl_Description.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_Description.Location = new System.Drawing.Point(12, 13);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(358, 50);
			this.lbl_Description.TabIndex = 2;
			this.lbl_Description.Text = "Bank file does not exist. Please choose possible import kind";
			this.lbl_Description.TooltipText = "";
			// 
			// lbl_GLDescription
			// 
			this.lbl_GLDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_GLDescription.Location = new System.Drawing.Point(30, 106);
			this.lbl_GLDescription.Name = "lbl_GLDescription";
			this.lbl_GLDescription.Size = new System.Drawing.Size(340, 40);
			this.lbl_GLDescription.TabIndex = 4;
			this.lbl_GLDescription.Text = "Client will be imported without banks,parties,invoices if they exists.";
			this.lbl_GLDescription.TooltipText = "";
			// 
			// lbl_FullClientDescription
			// 
			this.lbl_FullClientDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_FullClientDescription.Location = new System.Drawing.Point(30, 173);
			this.lbl_FullClientDescription.Name = "lbl_FullClientDescription";
			this.lbl_FullClientDescription.Size = new System.Drawing.Size(340, 22);
			this.lbl_FullClientDescription.TabIndex = 7;
			this.lbl_FullClientDescription.Text = "Choose banks from which client to use";
			this.lbl_FullClientDescription.TooltipText = "";
			// 
			// cmb_Clients
			// 
			this.cmb_Clients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cmb_Clients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Clients.Enabled = false;
			this.cmb_Clients.FormattingEnabled = true;
			this.cmb_Clients.Location = new System.Drawing.Point(33, 198);
			this.cmb_Clients.Name = "cmb_Clients";
			this.cmb_Clients.Size = new System.Drawing.Size(256, 21);
			this.cmb_Clients.TabIndex = 8;
			this.cmb_Clients.SelectedIndexChanged += new System.EventHandler(this.cmb_Clients_SelectedIndexChanged);
			// 
			// TzFormTypeImportChoose
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(382, 286);
			this.Controls.Add(this.cmb_Clients);
			this.Controls.Add(this.lbl_FullClientDescription);
			this.Controls.Add(this.lbl_GLDescription);
			this.Controls.Add(this.lbl_Description);
			this.Controls.Add(this.rb_FullClient);
			this.Controls.Add(this.rb_GLClient);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(287, 306);
			this.Name = "TzFormTypeImportChoose";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose import kind";
			this.ResumeLayout(false);
		}
	}
}
