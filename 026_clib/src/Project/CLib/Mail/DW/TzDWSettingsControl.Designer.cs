namespace IxtaVik
{
  partial class TzDWSettingsControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.gb_UserAuthentification = new PelriDor.TzGroupBox();
      this.lbl_userName = new PelriDor.TzLabel();
      this.lbl_Passphrase = new PelriDor.TzLabel();
      this.tb_Passphrase = new System.Windows.Forms.TextBox();
      this.lbl_Password = new PelriDor.TzLabel();
      this.tb_Password = new System.Windows.Forms.TextBox();
      this.chb_UseWindowsLogin = new PelriDor.TzCheckBox();
      this.tb_Login = new System.Windows.Forms.TextBox();
      this.gb_ServerSettings = new PelriDor.TzGroupBox();
      this.tb_FileCabinetID = new System.Windows.Forms.TextBox();
      this.lbl_FileCabinetID = new PelriDor.TzLabel();
      this.btn_Test = new PelriDor.TzPopupAlwaysButton();
      this.cb_Controls = new PelriDor.TzComboBox();
      this.lblb_InvoiceAttribute = new PelriDor.TzLabel();
      this.tb_organization = new System.Windows.Forms.TextBox();
      this.lbl_Iorganization = new PelriDor.TzLabel();
      this.lbl_SearchValue = new PelriDor.TzLabel();
      this.tb_SearchValue = new System.Windows.Forms.TextBox();
      this.tb_TargetDirectory = new System.Windows.Forms.TextBox();
      this.lbl_SearchFieldName = new PelriDor.TzLabel();
      this.lbl_TargetDirectory = new PelriDor.TzLabel();
      this.tb_SearchFieldName = new System.Windows.Forms.TextBox();
      this.tb_ServerName = new System.Windows.Forms.TextBox();
      this.lbl_ServerName = new PelriDor.TzLabel();
      this.rb_schemeHTTPS = new PelriDor.TzRadioButton();
      this.rb_shemeHTTP = new PelriDor.TzRadioButton();
      this.lbl_Scheme = new PelriDor.TzLabel();
      this.gb_UserAuthentification.SuspendLayout();
      this.gb_ServerSettings.SuspendLayout();
      this.SuspendLayout();
      // 
      // gb_UserAuthentification
      // 
      this.gb_UserAuthentification.Controls.Add(this.lbl_userName);
      this.gb_UserAuthentification.Controls.Add(this.lbl_Passphrase);
      this.gb_UserAuthentification.Controls.Add(this.tb_Passphrase);
      this.gb_UserAuthentification.Controls.Add(this.lbl_Password);
      this.gb_UserAuthentification.Controls.Add(this.tb_Password);
      this.gb_UserAuthentification.Controls.Add(this.chb_UseWindowsLogin);
      this.gb_UserAuthentification.Controls.Add(this.tb_Login);
      this.gb_UserAuthentification.Dock = System.Windows.Forms.DockStyle.Top;
      this.gb_UserAuthentification.ForeColor = System.Drawing.Color.Blue;
      this.gb_UserAuthentification.Location = new System.Drawing.Point(0, 244);
      this.gb_UserAuthentification.Name = "gb_UserAuthentification";
      this.gb_UserAuthentification.Size = new System.Drawing.Size(380, 123);
      this.gb_UserAuthentification.TabIndex = 1;
      this.gb_UserAuthentification.TabStop = false;
      this.gb_UserAuthentification.Text = "User Authentication/Encryption";
      // 
      // lbl_userName
      // 
      this.lbl_userName.AutoEllipsis = true;
      this.lbl_userName.AutoSize = true;
      this.lbl_userName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_userName.Location = new System.Drawing.Point(8, 46);
      this.lbl_userName.Name = "lbl_userName";
      this.lbl_userName.Size = new System.Drawing.Size(60, 13);
      this.lbl_userName.TabIndex = 1;
      this.lbl_userName.Text = "User Name";
      this.lbl_userName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_userName.TextID = 0;
      this.lbl_userName.TooltipText = "";
      // 
      // lbl_Passphrase
      // 
      this.lbl_Passphrase.AutoEllipsis = true;
      this.lbl_Passphrase.AutoSize = true;
      this.lbl_Passphrase.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_Passphrase.Location = new System.Drawing.Point(8, 98);
      this.lbl_Passphrase.Name = "lbl_Passphrase";
      this.lbl_Passphrase.Size = new System.Drawing.Size(66, 13);
      this.lbl_Passphrase.TabIndex = 5;
      this.lbl_Passphrase.Text = "Pass Phrase";
      this.lbl_Passphrase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Passphrase.TextID = 0;
      this.lbl_Passphrase.TooltipText = "";
      // 
      // tb_Passphrase
      // 
      this.tb_Passphrase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_Passphrase.Location = new System.Drawing.Point(138, 95);
      this.tb_Passphrase.Name = "tb_Passphrase";
      this.tb_Passphrase.PasswordChar = '*';
      this.tb_Passphrase.Size = new System.Drawing.Size(230, 20);
      this.tb_Passphrase.TabIndex = 6;
      this.tb_Passphrase.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // lbl_Password
      // 
      this.lbl_Password.AutoEllipsis = true;
      this.lbl_Password.AutoSize = true;
      this.lbl_Password.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_Password.Location = new System.Drawing.Point(8, 72);
      this.lbl_Password.Name = "lbl_Password";
      this.lbl_Password.Size = new System.Drawing.Size(53, 13);
      this.lbl_Password.TabIndex = 3;
      this.lbl_Password.Text = "Password";
      this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Password.TextID = 0;
      this.lbl_Password.TooltipText = "";
      // 
      // tb_Password
      // 
      this.tb_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_Password.Location = new System.Drawing.Point(138, 69);
      this.tb_Password.Name = "tb_Password";
      this.tb_Password.PasswordChar = '*';
      this.tb_Password.Size = new System.Drawing.Size(230, 20);
      this.tb_Password.TabIndex = 4;
      this.tb_Password.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // chb_UseWindowsLogin
      // 
      this.chb_UseWindowsLogin.AutoSize = true;
      this.chb_UseWindowsLogin.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chb_UseWindowsLogin.Location = new System.Drawing.Point(9, 19);
      this.chb_UseWindowsLogin.Name = "chb_UseWindowsLogin";
      this.chb_UseWindowsLogin.Size = new System.Drawing.Size(138, 17);
      this.chb_UseWindowsLogin.TabIndex = 0;
      this.chb_UseWindowsLogin.TabStop = false;
      this.chb_UseWindowsLogin.Text = "Attempt Windows Login";
      this.chb_UseWindowsLogin.TextID = 0;
      this.chb_UseWindowsLogin.UseVisualStyleBackColor = true;
      this.chb_UseWindowsLogin.CheckedChanged += new System.EventHandler(this.chb_UseWindowsLogin_CheckedChanged);
      // 
      // tb_Login
      // 
      this.tb_Login.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_Login.Location = new System.Drawing.Point(138, 43);
      this.tb_Login.Name = "tb_Login";
      this.tb_Login.Size = new System.Drawing.Size(230, 20);
      this.tb_Login.TabIndex = 2;
      this.tb_Login.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // gb_ServerSettings
      // 
      this.gb_ServerSettings.Controls.Add(this.tb_FileCabinetID);
      this.gb_ServerSettings.Controls.Add(this.lbl_FileCabinetID);
      this.gb_ServerSettings.Controls.Add(this.btn_Test);
      this.gb_ServerSettings.Controls.Add(this.cb_Controls);
      this.gb_ServerSettings.Controls.Add(this.lblb_InvoiceAttribute);
      this.gb_ServerSettings.Controls.Add(this.tb_organization);
      this.gb_ServerSettings.Controls.Add(this.lbl_Iorganization);
      this.gb_ServerSettings.Controls.Add(this.lbl_SearchValue);
      this.gb_ServerSettings.Controls.Add(this.tb_SearchValue);
      this.gb_ServerSettings.Controls.Add(this.tb_TargetDirectory);
      this.gb_ServerSettings.Controls.Add(this.lbl_SearchFieldName);
      this.gb_ServerSettings.Controls.Add(this.lbl_TargetDirectory);
      this.gb_ServerSettings.Controls.Add(this.tb_SearchFieldName);
      this.gb_ServerSettings.Controls.Add(this.tb_ServerName);
      this.gb_ServerSettings.Controls.Add(this.lbl_ServerName);
      this.gb_ServerSettings.Controls.Add(this.rb_schemeHTTPS);
      this.gb_ServerSettings.Controls.Add(this.rb_shemeHTTP);
      this.gb_ServerSettings.Controls.Add(this.lbl_Scheme);
      this.gb_ServerSettings.Dock = System.Windows.Forms.DockStyle.Top;
      this.gb_ServerSettings.ForeColor = System.Drawing.Color.Blue;
      this.gb_ServerSettings.Location = new System.Drawing.Point(0, 0);
      this.gb_ServerSettings.Name = "gb_ServerSettings";
      this.gb_ServerSettings.Size = new System.Drawing.Size(380, 244);
      this.gb_ServerSettings.TabIndex = 0;
      this.gb_ServerSettings.TabStop = false;
      this.gb_ServerSettings.Text = "Server Settings";
      // 
      // tb_FileCabinetID
      // 
      this.tb_FileCabinetID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_FileCabinetID.Location = new System.Drawing.Point(138, 128);
      this.tb_FileCabinetID.Name = "tb_FileCabinetID";
      this.tb_FileCabinetID.Size = new System.Drawing.Size(230, 20);
      this.tb_FileCabinetID.TabIndex = 10;
      this.tb_FileCabinetID.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // lbl_FileCabinetID
      // 
      this.lbl_FileCabinetID.AutoEllipsis = true;
      this.lbl_FileCabinetID.AutoSize = true;
      this.lbl_FileCabinetID.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_FileCabinetID.Location = new System.Drawing.Point(8, 131);
      this.lbl_FileCabinetID.Name = "lbl_FileCabinetID";
      this.lbl_FileCabinetID.Size = new System.Drawing.Size(76, 13);
      this.lbl_FileCabinetID.TabIndex = 9;
      this.lbl_FileCabinetID.Text = "File Cabinet ID";
      this.lbl_FileCabinetID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_FileCabinetID.TextID = 0;
      this.lbl_FileCabinetID.TooltipText = "";
      // 
      // btn_Test
      // 
      this.btn_Test.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Test.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Test.Enabled = false;
      this.btn_Test.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btn_Test.Location = new System.Drawing.Point(275, 213);
      this.btn_Test.Name = "btn_Test";
      this.btn_Test.Size = new System.Drawing.Size(93, 23);
      this.btn_Test.TabIndex = 17;
      this.btn_Test.Text = "Test";
      this.btn_Test.TextID = 0;
      this.btn_Test.TooltipText = "";
      this.btn_Test.UseVisualStyleBackColor = true;
      this.btn_Test.Click += new System.EventHandler(this.btn_Open_Click);
      // 
      // cb_Controls
      // 
      this.cb_Controls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cb_Controls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_Controls.FormattingEnabled = true;
      this.cb_Controls.IsLocalizableItems = true;
      this.cb_Controls.Location = new System.Drawing.Point(138, 183);
      this.cb_Controls.Name = "cb_Controls";
      this.cb_Controls.Size = new System.Drawing.Size(230, 21);
      this.cb_Controls.TabIndex = 14;
      this.cb_Controls.SelectedIndexChanged += new System.EventHandler(this.cmb_InvoiceField_SelectedIndexChanged);
      // 
      // lblb_InvoiceAttribute
      // 
      this.lblb_InvoiceAttribute.AutoEllipsis = true;
      this.lblb_InvoiceAttribute.AutoSize = true;
      this.lblb_InvoiceAttribute.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblb_InvoiceAttribute.Location = new System.Drawing.Point(8, 186);
      this.lblb_InvoiceAttribute.Name = "lblb_InvoiceAttribute";
      this.lblb_InvoiceAttribute.Size = new System.Drawing.Size(84, 13);
      this.lblb_InvoiceAttribute.TabIndex = 13;
      this.lblb_InvoiceAttribute.Text = "Invoice Attribute";
      this.lblb_InvoiceAttribute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblb_InvoiceAttribute.TextID = 0;
      this.lblb_InvoiceAttribute.TooltipText = "";
      // 
      // tb_organization
      // 
      this.tb_organization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_organization.Location = new System.Drawing.Point(138, 100);
      this.tb_organization.Name = "tb_organization";
      this.tb_organization.Size = new System.Drawing.Size(230, 20);
      this.tb_organization.TabIndex = 8;
      this.tb_organization.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // lbl_Iorganization
      // 
      this.lbl_Iorganization.AutoEllipsis = true;
      this.lbl_Iorganization.AutoSize = true;
      this.lbl_Iorganization.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_Iorganization.Location = new System.Drawing.Point(8, 103);
      this.lbl_Iorganization.Name = "lbl_Iorganization";
      this.lbl_Iorganization.Size = new System.Drawing.Size(66, 13);
      this.lbl_Iorganization.TabIndex = 7;
      this.lbl_Iorganization.Text = "Organization";
      this.lbl_Iorganization.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Iorganization.TextID = 0;
      this.lbl_Iorganization.TooltipText = "";
      // 
      // lbl_SearchValue
      // 
      this.lbl_SearchValue.AutoEllipsis = true;
      this.lbl_SearchValue.AutoSize = true;
      this.lbl_SearchValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_SearchValue.Location = new System.Drawing.Point(8, 218);
      this.lbl_SearchValue.Name = "lbl_SearchValue";
      this.lbl_SearchValue.Size = new System.Drawing.Size(34, 13);
      this.lbl_SearchValue.TabIndex = 15;
      this.lbl_SearchValue.Text = "Value";
      this.lbl_SearchValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_SearchValue.TextID = 0;
      this.lbl_SearchValue.TooltipText = "";
      // 
      // tb_SearchValue
      // 
      this.tb_SearchValue.Location = new System.Drawing.Point(138, 215);
      this.tb_SearchValue.Name = "tb_SearchValue";
      this.tb_SearchValue.Size = new System.Drawing.Size(131, 20);
      this.tb_SearchValue.TabIndex = 16;
      this.tb_SearchValue.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // tb_TargetDirectory
      // 
      this.tb_TargetDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_TargetDirectory.Location = new System.Drawing.Point(138, 74);
      this.tb_TargetDirectory.Name = "tb_TargetDirectory";
      this.tb_TargetDirectory.Size = new System.Drawing.Size(230, 20);
      this.tb_TargetDirectory.TabIndex = 6;
      this.tb_TargetDirectory.Text = "DocuWare/Platform/WebClient";
      this.tb_TargetDirectory.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // lbl_SearchFieldName
      // 
      this.lbl_SearchFieldName.AutoEllipsis = true;
      this.lbl_SearchFieldName.AutoSize = true;
      this.lbl_SearchFieldName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_SearchFieldName.Location = new System.Drawing.Point(8, 157);
      this.lbl_SearchFieldName.Name = "lbl_SearchFieldName";
      this.lbl_SearchFieldName.Size = new System.Drawing.Size(58, 13);
      this.lbl_SearchFieldName.TabIndex = 11;
      this.lbl_SearchFieldName.Text = "Field name";
      this.lbl_SearchFieldName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_SearchFieldName.TextID = 0;
      this.lbl_SearchFieldName.TooltipText = "";
      // 
      // lbl_TargetDirectory
      // 
      this.lbl_TargetDirectory.AutoEllipsis = true;
      this.lbl_TargetDirectory.AutoSize = true;
      this.lbl_TargetDirectory.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_TargetDirectory.Location = new System.Drawing.Point(8, 77);
      this.lbl_TargetDirectory.Name = "lbl_TargetDirectory";
      this.lbl_TargetDirectory.Size = new System.Drawing.Size(83, 13);
      this.lbl_TargetDirectory.TabIndex = 5;
      this.lbl_TargetDirectory.Text = "Target Directory";
      this.lbl_TargetDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_TargetDirectory.TextID = 0;
      this.lbl_TargetDirectory.TooltipText = "";
      // 
      // tb_SearchFieldName
      // 
      this.tb_SearchFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_SearchFieldName.Location = new System.Drawing.Point(138, 154);
      this.tb_SearchFieldName.Name = "tb_SearchFieldName";
      this.tb_SearchFieldName.Size = new System.Drawing.Size(230, 20);
      this.tb_SearchFieldName.TabIndex = 12;
      this.tb_SearchFieldName.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // tb_ServerName
      // 
      this.tb_ServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_ServerName.Location = new System.Drawing.Point(138, 48);
      this.tb_ServerName.Name = "tb_ServerName";
      this.tb_ServerName.Size = new System.Drawing.Size(230, 20);
      this.tb_ServerName.TabIndex = 4;
      this.tb_ServerName.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // lbl_ServerName
      // 
      this.lbl_ServerName.AutoEllipsis = true;
      this.lbl_ServerName.AutoSize = true;
      this.lbl_ServerName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_ServerName.Location = new System.Drawing.Point(8, 51);
      this.lbl_ServerName.Name = "lbl_ServerName";
      this.lbl_ServerName.Size = new System.Drawing.Size(69, 13);
      this.lbl_ServerName.TabIndex = 3;
      this.lbl_ServerName.Text = "Server Name";
      this.lbl_ServerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_ServerName.TextID = 0;
      this.lbl_ServerName.TooltipText = "";
      // 
      // rb_schemeHTTPS
      // 
      this.rb_schemeHTTPS.AutoSize = true;
      this.rb_schemeHTTPS.ForeColor = System.Drawing.SystemColors.ControlText;
      this.rb_schemeHTTPS.Location = new System.Drawing.Point(173, 18);
      this.rb_schemeHTTPS.Name = "rb_schemeHTTPS";
      this.rb_schemeHTTPS.Size = new System.Drawing.Size(48, 17);
      this.rb_schemeHTTPS.TabIndex = 2;
      this.rb_schemeHTTPS.Text = "https";
      this.rb_schemeHTTPS.TextID = 0;
      this.rb_schemeHTTPS.UseVisualStyleBackColor = true;
      this.rb_schemeHTTPS.CheckedChanged += new System.EventHandler(this.rb_shemeHTTP_CheckedChanged);
      // 
      // rb_shemeHTTP
      // 
      this.rb_shemeHTTP.AutoSize = true;
      this.rb_shemeHTTP.Checked = true;
      this.rb_shemeHTTP.ForeColor = System.Drawing.SystemColors.ControlText;
      this.rb_shemeHTTP.Location = new System.Drawing.Point(124, 18);
      this.rb_shemeHTTP.Name = "rb_shemeHTTP";
      this.rb_shemeHTTP.Size = new System.Drawing.Size(43, 17);
      this.rb_shemeHTTP.TabIndex = 1;
      this.rb_shemeHTTP.TabStop = true;
      this.rb_shemeHTTP.Text = "http";
      this.rb_shemeHTTP.TextID = 0;
      this.rb_shemeHTTP.UseVisualStyleBackColor = true;
      this.rb_shemeHTTP.CheckedChanged += new System.EventHandler(this.rb_shemeHTTP_CheckedChanged);
      // 
      // lbl_Scheme
      // 
      this.lbl_Scheme.AutoEllipsis = true;
      this.lbl_Scheme.AutoSize = true;
      this.lbl_Scheme.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_Scheme.Location = new System.Drawing.Point(8, 20);
      this.lbl_Scheme.Name = "lbl_Scheme";
      this.lbl_Scheme.Size = new System.Drawing.Size(46, 13);
      this.lbl_Scheme.TabIndex = 0;
      this.lbl_Scheme.Text = "Scheme";
      this.lbl_Scheme.TextID = 0;
      this.lbl_Scheme.TooltipText = "";
      // 
      // TzDWSettingsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gb_UserAuthentification);
      this.Controls.Add(this.gb_ServerSettings);
      this.MinimumSize = new System.Drawing.Size(380, 370);
      this.Name = "TzDWSettingsControl";
      this.Size = new System.Drawing.Size(380, 372);
      this.gb_UserAuthentification.ResumeLayout(false);
      this.gb_UserAuthentification.PerformLayout();
      this.gb_ServerSettings.ResumeLayout(false);
      this.gb_ServerSettings.PerformLayout();
      this.ResumeLayout(false);
    }

    private PelriDor.TzGroupBox gb_ServerSettings;
    private PelriDor.TzPopupAlwaysButton btn_Test;
    private PelriDor.TzComboBox cb_Controls;
    private PelriDor.TzLabel lblb_InvoiceAttribute;
    private System.Windows.Forms.TextBox tb_organization;
    private PelriDor.TzLabel lbl_Iorganization;
    private PelriDor.TzLabel lbl_SearchValue;
    private System.Windows.Forms.TextBox tb_SearchValue;
    private System.Windows.Forms.TextBox tb_TargetDirectory;
    private PelriDor.TzLabel lbl_SearchFieldName;
    private PelriDor.TzLabel lbl_TargetDirectory;
    private System.Windows.Forms.TextBox tb_SearchFieldName;
    private System.Windows.Forms.TextBox tb_ServerName;
    private PelriDor.TzLabel lbl_ServerName;
    private PelriDor.TzRadioButton rb_schemeHTTPS;
    private PelriDor.TzRadioButton rb_shemeHTTP;
    private PelriDor.TzLabel lbl_Scheme;
    private PelriDor.TzGroupBox gb_UserAuthentification;
    private PelriDor.TzLabel lbl_Passphrase;
    private System.Windows.Forms.TextBox tb_Passphrase;
    private PelriDor.TzLabel lbl_Password;
    private System.Windows.Forms.TextBox tb_Password;
    private PelriDor.TzCheckBox chb_UseWindowsLogin;
    private System.Windows.Forms.TextBox tb_Login;
    private System.Windows.Forms.TextBox tb_FileCabinetID;
    private PelriDor.TzLabel lbl_FileCabinetID;
    private PelriDor.TzLabel lbl_userName;
  }
}
