namespace PelvaTor
{
	partial class FormBCManagerSettings
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("General");
			this.pn_Buttons = new PelriDor.TzPanel();
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.tb_Descirption = new PelriDor.TzTextBox();
			this.lbl_Description = new PelriDor.TzLabel();
			this.tb_Text = new PelriDor.TzTextBox();
			this.lbl_Name = new PelriDor.TzLabel();
			this.lbl_communicationType = new PelriDor.TzLabel();
			this.cmb_communicationType = new PelriDor.TzComboBox();
			this.treeViewPanel = new TelbeNix.TreeViewPanel();
			this.rootGeneral = new System.Windows.Forms.ScrollableControl();
			this.lineGeneral = new PelriDor.Line();
			this.pnlButtonBright3d = new System.Windows.Forms.Panel();
			this.pnlButtonDark3d = new System.Windows.Forms.Panel();
			this.pn_Buttons.SuspendLayout();
			this.rootGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// pn_Buttons
			// 
			this.pn_Buttons.Controls.Add(this.btn_Cancel);
			this.pn_Buttons.Controls.Add(this.btn_OK);
			this.pn_Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pn_Buttons.Location = new System.Drawing.Point(4, 521);
			this.pn_Buttons.Name = "pn_Buttons";
			this.pn_Buttons.Size = new System.Drawing.Size(776, 36);
			this.pn_Buttons.TabIndex = 2;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(673, 6);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			// kein DialogResult: btn_OK_Click setzt OK erst nach dem Speichern (Mono schliesst sonst schon beim Klick)
			this.btn_OK.Location = new System.Drawing.Point(571, 6);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(100, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// tb_Descirption
			// 
			this.tb_Descirption.AllowPaste = true;
			this.tb_Descirption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Descirption.Location = new System.Drawing.Point(139, 48);
			this.tb_Descirption.MaxLength = 512;
			this.tb_Descirption.Multiline = true;
			this.tb_Descirption.Name = "tb_Descirption";
			this.tb_Descirption.Size = new System.Drawing.Size(460, 62);
			this.tb_Descirption.TabIndex = 3;
			// 
			// lbl_Description
			// 
			this.lbl_Description.AutoEllipsis = true;
			this.lbl_Description.Location = new System.Drawing.Point(3, 48);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(130, 16);
			this.lbl_Description.TabIndex = 2;
			this.lbl_Description.Text = "Description";
			this.lbl_Description.TextID = 0;
			this.lbl_Description.TooltipText = "";
			// 
			// tb_Text
			// 
			this.tb_Text.AllowPaste = true;
			this.tb_Text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Text.Location = new System.Drawing.Point(139, 22);
			this.tb_Text.MaxLength = 64;
			this.tb_Text.Name = "tb_Text";
			this.tb_Text.Size = new System.Drawing.Size(460, 20);
			this.tb_Text.TabIndex = 1;
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoEllipsis = true;
			this.lbl_Name.Location = new System.Drawing.Point(3, 22);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(130, 16);
			this.lbl_Name.TabIndex = 0;
			this.lbl_Name.Text = "Name";
			this.lbl_Name.TextID = 0;
			this.lbl_Name.TooltipText = "";
			// 
			// lbl_communicationType
			// 
			this.lbl_communicationType.AutoEllipsis = true;
			this.lbl_communicationType.Location = new System.Drawing.Point(3, 119);
			this.lbl_communicationType.Name = "lbl_communicationType";
			this.lbl_communicationType.Size = new System.Drawing.Size(130, 16);
			this.lbl_communicationType.TabIndex = 4;
			this.lbl_communicationType.Text = "Communicaion type";
			this.lbl_communicationType.TextID = 0;
			this.lbl_communicationType.TooltipText = "";
			this.lbl_communicationType.Visible = false;
			// 
			// cmb_communicationType
			// 
			this.cmb_communicationType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cmb_communicationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_communicationType.Enabled = false;
			this.cmb_communicationType.FormattingEnabled = true;
			this.cmb_communicationType.IsLocalizableItems = true;
			this.cmb_communicationType.Location = new System.Drawing.Point(139, 116);
			this.cmb_communicationType.Name = "cmb_communicationType";
			this.cmb_communicationType.Size = new System.Drawing.Size(460, 21);
			this.cmb_communicationType.TabIndex = 5;
			this.cmb_communicationType.Visible = false;
			this.cmb_communicationType.SelectedIndexChanged += new System.EventHandler(this.cmb_communicationType_SelectedIndexChanged);
			// 
			// treeViewPanel
			// 
			this.treeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewPanel.Location = new System.Drawing.Point(4, 4);
			this.treeViewPanel.Name = "treeViewPanel";
			treeNode1.Name = "rootGeneral";
			treeNode1.Text = "General";
			this.treeViewPanel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode1});
			this.treeViewPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 6);
			this.treeViewPanel.Panels.Add(this.rootGeneral);
			this.treeViewPanel.Size = new System.Drawing.Size(776, 517);
			this.treeViewPanel.SplitterDistance = 170;
			this.treeViewPanel.TabIndex = 3;
			// 
			// rootGeneral
			// 
			this.rootGeneral.Controls.Add(this.lineGeneral);
			this.rootGeneral.Controls.Add(this.cmb_communicationType);
			this.rootGeneral.Controls.Add(this.lbl_communicationType);
			this.rootGeneral.Controls.Add(this.tb_Descirption);
			this.rootGeneral.Controls.Add(this.lbl_Name);
			this.rootGeneral.Controls.Add(this.lbl_Description);
			this.rootGeneral.Controls.Add(this.tb_Text);
			this.rootGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootGeneral.Location = new System.Drawing.Point(0, 0);
			this.rootGeneral.Name = "rootGeneral";
			this.rootGeneral.Size = new System.Drawing.Size(602, 517);
			this.rootGeneral.TabIndex = 0;
			// 
			// lineGeneral
			// 
			this.lineGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lineGeneral.Caption = "General";
			this.lineGeneral.ForeColor = System.Drawing.Color.Blue;
			this.lineGeneral.LineColor = System.Drawing.Color.LightGray;
			this.lineGeneral.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.lineGeneral.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.lineGeneral.LineWidth = 1;
			this.lineGeneral.Location = new System.Drawing.Point(3, 3);
			this.lineGeneral.Name = "lineGeneral";
			this.lineGeneral.Size = new System.Drawing.Size(596, 10);
			this.lineGeneral.TabIndex = 6;
			this.lineGeneral.Text = "General";
			this.lineGeneral.TextID = 0;
			// 
			// pnlButtonBright3d
			// 
			this.pnlButtonBright3d.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlButtonBright3d.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtonBright3d.Location = new System.Drawing.Point(4, 520);
			this.pnlButtonBright3d.Name = "pnlButtonBright3d";
			this.pnlButtonBright3d.Size = new System.Drawing.Size(776, 1);
			this.pnlButtonBright3d.TabIndex = 4;
			// 
			// pnlButtonDark3d
			// 
			this.pnlButtonDark3d.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlButtonDark3d.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtonDark3d.Location = new System.Drawing.Point(4, 519);
			this.pnlButtonDark3d.Name = "pnlButtonDark3d";
			this.pnlButtonDark3d.Size = new System.Drawing.Size(776, 1);
			this.pnlButtonDark3d.TabIndex = 6;
			// 
			// FormBCManagerSettings
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.pnlButtonDark3d);
			this.Controls.Add(this.pnlButtonBright3d);
			this.Controls.Add(this.treeViewPanel);
			this.Controls.Add(this.pn_Buttons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "FormBCManagerSettings";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bank communication settings";
			this.pn_Buttons.ResumeLayout(false);
			this.rootGeneral.ResumeLayout(false);
			this.rootGeneral.PerformLayout();
			this.ResumeLayout(false);
		}

		private PelriDor.TzPanel pn_Buttons;
		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzLabel lbl_communicationType;
		private PelriDor.TzComboBox cmb_communicationType;
		private PelriDor.TzTextBox tb_Text;
		private PelriDor.TzLabel lbl_Name;
		private PelriDor.TzTextBox tb_Descirption;
		private PelriDor.TzLabel lbl_Description;
		private TelbeNix.TreeViewPanel treeViewPanel;
		private System.Windows.Forms.ScrollableControl rootGeneral;
		private PelriDor.Line lineGeneral;
		private System.Windows.Forms.Panel pnlButtonBright3d;
		private System.Windows.Forms.Panel pnlButtonDark3d;
	}
}
