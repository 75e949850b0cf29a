namespace FenvaVik
{
  partial class TzFormUninstallDB
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormUninstallDB));
      this.gb_Instance = new PelriDor.TzGroupBox();
      this.btn_RefreshInstances = new PelriDor.TzButton();
      this.cb_Instances = new PelriDor.TzComboBox();
      this.lbl_Instance = new PelriDor.TzLabel();
      this.gb_LoginInfo = new PelriDor.TzGroupBox();
      this.tb_DataBase = new PelriDor.TzTextBox();
      this.lbl_DataBase = new PelriDor.TzLabel();
      this.tb_Password = new PelriDor.TzTextBox();
      this.tb_Login = new PelriDor.TzTextBox();
      this.lbl_Password = new PelriDor.TzLabel();
      this.lbl_Login = new PelriDor.TzLabel();
      this.btn_Test = new PelriDor.TzButton();
      this.chb_UseSSPI = new PelriDor.TzCheckBox();
      this.btn_Cancel = new PelriDor.TzButton();
      this.btn_Uninstall = new PelriDor.TzButton();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.panel1 = new System.Windows.Forms.Panel();
      this.gb_Instance.SuspendLayout();
      this.gb_LoginInfo.SuspendLayout();
      this.statusStrip.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // gb_Instance
      // 
      this.gb_Instance.Controls.Add(this.btn_RefreshInstances);
      this.gb_Instance.Controls.Add(this.cb_Instances);
      this.gb_Instance.Controls.Add(this.lbl_Instance);
      this.gb_Instance.Dock = System.Windows.Forms.DockStyle.Top;
      this.gb_Instance.Enabled = false;
      this.gb_Instance.Location = new System.Drawing.Point(0, 0);
      this.gb_Instance.Name = "gb_Instance";
      this.gb_Instance.Size = new System.Drawing.Size(364, 56);
      this.gb_Instance.TabIndex = 0;
      this.gb_Instance.TabStop = false;
      this.gb_Instance.Text = "MSSQL Instance";
      // 
      // btn_RefreshInstances
      // 
      this.btn_RefreshInstances.BackColor = System.Drawing.SystemColors.Control;
      this.btn_RefreshInstances.Location = new System.Drawing.Point(269, 22);
      this.btn_RefreshInstances.Name = "btn_RefreshInstances";
      this.btn_RefreshInstances.Size = new System.Drawing.Size(93, 20);
      this.btn_RefreshInstances.TabIndex = 2;
      this.btn_RefreshInstances.Text = "Refresh";
      this.btn_RefreshInstances.TextID = 0;
      this.btn_RefreshInstances.TooltipText = "";
      this.btn_RefreshInstances.UseVisualStyleBackColor = false;
      this.btn_RefreshInstances.Click += new System.EventHandler(this.btn_RefreshInstances_Click);
      // 
      // cb_Instances
      // 
      this.cb_Instances.FormattingEnabled = true;
      this.cb_Instances.IsLocalizableItems = true;
      this.cb_Instances.Location = new System.Drawing.Point(100, 23);
      this.cb_Instances.Name = "cb_Instances";
      this.cb_Instances.Size = new System.Drawing.Size(151, 21);
      this.cb_Instances.TabIndex = 1;
      this.cb_Instances.SelectedIndexChanged += new System.EventHandler(this.cb_Instances_SelectedIndexChanged);
      this.cb_Instances.TextChanged += new System.EventHandler(this.cb_Instances_TextChanged);
      // 
      // lbl_Instance
      // 
      this.lbl_Instance.AutoEllipsis = true;
      this.lbl_Instance.Location = new System.Drawing.Point(16, 26);
      this.lbl_Instance.Name = "lbl_Instance";
      this.lbl_Instance.Size = new System.Drawing.Size(75, 18);
      this.lbl_Instance.TabIndex = 0;
      this.lbl_Instance.Text = "Instance";
      this.lbl_Instance.TextID = 0;
      this.lbl_Instance.TooltipText = "";
      // 
      // gb_LoginInfo
      // 
      this.gb_LoginInfo.Controls.Add(this.tb_DataBase);
      this.gb_LoginInfo.Controls.Add(this.lbl_DataBase);
      this.gb_LoginInfo.Controls.Add(this.tb_Password);
      this.gb_LoginInfo.Controls.Add(this.tb_Login);
      this.gb_LoginInfo.Controls.Add(this.lbl_Password);
      this.gb_LoginInfo.Controls.Add(this.lbl_Login);
      this.gb_LoginInfo.Controls.Add(this.btn_Test);
      this.gb_LoginInfo.Controls.Add(this.chb_UseSSPI);
      this.gb_LoginInfo.Dock = System.Windows.Forms.DockStyle.Top;
      this.gb_LoginInfo.Enabled = false;
      this.gb_LoginInfo.Location = new System.Drawing.Point(0, 56);
      this.gb_LoginInfo.Name = "gb_LoginInfo";
      this.gb_LoginInfo.Size = new System.Drawing.Size(364, 153);
      this.gb_LoginInfo.TabIndex = 1;
      this.gb_LoginInfo.TabStop = false;
      this.gb_LoginInfo.Text = "Login Info";
      // 
      // tb_DataBase
      // 
      this.tb_DataBase.AllowPaste = true;
      this.tb_DataBase.Location = new System.Drawing.Point(188, 94);
      this.tb_DataBase.Name = "tb_DataBase";
      this.tb_DataBase.Size = new System.Drawing.Size(156, 20);
      this.tb_DataBase.TabIndex = 6;
      this.tb_DataBase.Text = "Obbenix";
      // 
      // lbl_DataBase
      // 
      this.lbl_DataBase.AutoEllipsis = true;
      this.lbl_DataBase.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_DataBase.Location = new System.Drawing.Point(24, 94);
      this.lbl_DataBase.Name = "lbl_DataBase";
      this.lbl_DataBase.Size = new System.Drawing.Size(158, 20);
      this.lbl_DataBase.TabIndex = 5;
      this.lbl_DataBase.Text = "DataBase";
      this.lbl_DataBase.TextID = 0;
      this.lbl_DataBase.TooltipText = "";
      // 
      // tb_Password
      // 
      this.tb_Password.AllowPaste = true;
      this.tb_Password.Location = new System.Drawing.Point(188, 70);
      this.tb_Password.Name = "tb_Password";
      this.tb_Password.PasswordChar = '*';
      this.tb_Password.Size = new System.Drawing.Size(156, 20);
      this.tb_Password.TabIndex = 4;
      // 
      // tb_Login
      // 
      this.tb_Login.AllowPaste = true;
      this.tb_Login.Location = new System.Drawing.Point(188, 46);
      this.tb_Login.Name = "tb_Login";
      this.tb_Login.Size = new System.Drawing.Size(156, 20);
      this.tb_Login.TabIndex = 2;
      this.tb_Login.Text = "sa";
      // 
      // lbl_Password
      // 
      this.lbl_Password.AutoEllipsis = true;
      this.lbl_Password.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Password.Location = new System.Drawing.Point(24, 70);
      this.lbl_Password.Name = "lbl_Password";
      this.lbl_Password.Size = new System.Drawing.Size(158, 20);
      this.lbl_Password.TabIndex = 3;
      this.lbl_Password.Text = "Password";
      this.lbl_Password.TextID = 0;
      this.lbl_Password.TooltipText = "";
      // 
      // lbl_Login
      // 
      this.lbl_Login.AutoEllipsis = true;
      this.lbl_Login.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Login.Location = new System.Drawing.Point(24, 46);
      this.lbl_Login.Name = "lbl_Login";
      this.lbl_Login.Size = new System.Drawing.Size(158, 20);
      this.lbl_Login.TabIndex = 1;
      this.lbl_Login.Text = "Login";
      this.lbl_Login.TextID = 0;
      this.lbl_Login.TooltipText = "";
      // 
      // btn_Test
      // 
      this.btn_Test.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Test.Location = new System.Drawing.Point(130, 121);
      this.btn_Test.Name = "btn_Test";
      this.btn_Test.Size = new System.Drawing.Size(118, 26);
      this.btn_Test.TabIndex = 7;
      this.btn_Test.Text = "Test Connection";
      this.btn_Test.TextID = 0;
      this.btn_Test.TooltipText = "";
      this.btn_Test.UseVisualStyleBackColor = false;
      this.btn_Test.Click += new System.EventHandler(this.btn_Test_Click);
      // 
      // chb_UseSSPI
      // 
      this.chb_UseSSPI.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chb_UseSSPI.Location = new System.Drawing.Point(19, 19);
      this.chb_UseSSPI.Name = "chb_UseSSPI";
      this.chb_UseSSPI.Size = new System.Drawing.Size(144, 24);
      this.chb_UseSSPI.TabIndex = 0;
      this.chb_UseSSPI.TabStop = false;
      this.chb_UseSSPI.Text = "Windows Authentication";
      this.chb_UseSSPI.TextID = 0;
      this.chb_UseSSPI.CheckedChanged += new System.EventHandler(this.chb_Win_CheckedChanged);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(207, 14);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(125, 24);
      this.btn_Cancel.TabIndex = 3;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // btn_Uninstall
      // 
      this.btn_Uninstall.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Uninstall.Enabled = false;
      this.btn_Uninstall.Location = new System.Drawing.Point(25, 14);
      this.btn_Uninstall.Name = "btn_Uninstall";
      this.btn_Uninstall.Size = new System.Drawing.Size(125, 24);
      this.btn_Uninstall.TabIndex = 2;
      this.btn_Uninstall.Text = "Uninstall Database";
      this.btn_Uninstall.TextID = 0;
      this.btn_Uninstall.TooltipText = "";
      this.btn_Uninstall.UseVisualStyleBackColor = false;
      this.btn_Uninstall.Click += new System.EventHandler(this.btn_Uninstall_Click);
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
      this.statusStrip.Location = new System.Drawing.Point(0, 252);
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.Size = new System.Drawing.Size(364, 22);
      this.statusStrip.SizingGrip = false;
      this.statusStrip.TabIndex = 4;
      this.statusStrip.Text = "statusStrip";
      // 
      // toolStripStatusLabel
      // 
      this.toolStripStatusLabel.Name = "toolStripStatusLabel";
      this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
      // 
      // toolStripProgressBar
      // 
      this.toolStripProgressBar.MarqueeAnimationSpeed = 500;
      this.toolStripProgressBar.Maximum = 500;
      this.toolStripProgressBar.Name = "toolStripProgressBar";
      this.toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
      this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
      this.toolStripProgressBar.Step = 1;
      this.toolStripProgressBar.Visible = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btn_Cancel);
      this.panel1.Controls.Add(this.btn_Uninstall);
      this.panel1.Location = new System.Drawing.Point(2, 209);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(362, 47);
      this.panel1.TabIndex = 5;
      // 
      // TzFormUninstallDB
      // 
      this.AcceptButton = this.btn_Uninstall;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(364, 274);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.gb_LoginInfo);
      this.Controls.Add(this.gb_Instance);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(380, 312);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(380, 312);
      this.Name = "TzFormUninstallDB";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Uninstall Obbenix Database";
      this.TopMost = true;
      this.gb_Instance.ResumeLayout(false);
      this.gb_LoginInfo.ResumeLayout(false);
      this.gb_LoginInfo.PerformLayout();
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
