namespace DradaVel
{
    partial class TzFormLogin
    {
        private PelriDor.TzLabel lbl_Server;
        private PelriDor.TzLabel lbl_UserName;
        private PelriDor.TzLabel lbl_Password;
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzTextBox tb_Password;
        private PelriDor.TzComboBox cb_Servers;
        private PelriDor.TzComboBox cb_Users;
        private PelriDor.TzCheckBox2 chb_SysLogin;
        private PelriDor.TzCheckBox2 chb_Password;
        private PelriDor.TzCheckBox2 chb_ClientSelectionOnLogin;
        private PelriDor.TzCheckBox2 chb_UseSSL;
        private PelriDor.TzLabel lbl_Info;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox pictureBox;
        private PelriDor.TzButton btn_SSL;
        private System.Windows.Forms.ProgressBar toolStripProgressBar;
        private PelriDor.TzLabel lbl_App;
        private System.Windows.Forms.Panel panelButtons;
        private PelriDor.TzLabel lbl_Certificate;
        private System.Windows.Forms.Panel panelLoginModes;
        private System.Windows.Forms.Panel panelLoginCertificate;
        private System.Windows.Forms.Panel panelLoginStandard;
        private PelriDor.TzButton btn_LoginStandard;
        private PelriDor.TzComboBox cb_Certificates;
        private PelriDor.TzButton btn_LoginCertificate;
        private PelriDor.TzCheckBox2 chb_ClientSelectionOnLogin2;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tb_Password = new PelriDor.TzTextBox();
            this.chb_Password = new PelriDor.TzCheckBox2();
            this.cb_Users = new PelriDor.TzComboBox();
            this.lbl_Server = new PelriDor.TzLabel();
            this.lbl_UserName = new PelriDor.TzLabel();
            this.lbl_Password = new PelriDor.TzLabel();
            this.cb_Servers = new PelriDor.TzComboBox();
            this.chb_SysLogin = new PelriDor.TzCheckBox2();
            this.chb_UseSSL = new PelriDor.TzCheckBox2();
            this.chb_ClientSelectionOnLogin = new PelriDor.TzCheckBox2();
            this.lbl_Info = new PelriDor.TzLabel();
            this.panel = new System.Windows.Forms.Panel();
            this.panelLoginModes = new System.Windows.Forms.Panel();
            this.panelLoginCertificate = new System.Windows.Forms.Panel();
            this.chb_ClientSelectionOnLogin2 = new PelriDor.TzCheckBox2();
            this.btn_LoginStandard = new PelriDor.TzButton();
            this.cb_Certificates = new PelriDor.TzComboBox();
            this.lbl_Certificate = new PelriDor.TzLabel();
            this.panelLoginStandard = new System.Windows.Forms.Panel();
            this.btn_SSL = new PelriDor.TzButton();
            this.btn_LoginCertificate = new PelriDor.TzButton();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.lbl_App = new PelriDor.TzLabel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolStripProgressBar = new System.Windows.Forms.ProgressBar();
            this.panel.SuspendLayout();
            this.panelLoginModes.SuspendLayout();
            this.panelLoginCertificate.SuspendLayout();
            this.panelLoginStandard.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(57, 11);
            this.btn_OK.Margin = new System.Windows.Forms.Padding(0);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(108, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(171, 11);
            this.btn_Cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(108, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tb_Password
            // 
            this.tb_Password.AllowPaste = true;
            this.tb_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Password.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb_Password.Location = new System.Drawing.Point(6, 77);
            this.tb_Password.MaxLength = 4000;
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(133, 23);
            this.tb_Password.TabIndex = 5;
            this.tb_Password.WithTooltip = true;
            this.tb_Password.TextChanged += new System.EventHandler(this.tb_Password_TextChanged);
            // 
            // chb_Password
            // 
            this.chb_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_Password.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Password.Location = new System.Drawing.Point(7, 110);
            this.chb_Password.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.chb_Password.Name = "chb_Password";
            this.chb_Password.Size = new System.Drawing.Size(99, 16);
            this.chb_Password.TabIndex = 6;
            this.chb_Password.Text = "Save password";
            this.chb_Password.TextID = 0;
            this.chb_Password.CheckedChanged += new System.EventHandler(this.chb_Password_CheckedChanged);
            // 
            // cb_Users
            // 
            this.cb_Users.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Users.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb_Users.FormattingEnabled = true;
            this.cb_Users.IsLocalizableItems = true;
            this.cb_Users.Location = new System.Drawing.Point(6, 27);
            this.cb_Users.Name = "cb_Users";
            this.cb_Users.Size = new System.Drawing.Size(104, 24);
            this.cb_Users.TabIndex = 3;
            this.cb_Users.SelectedIndexChanged += new System.EventHandler(this.cb_Users_SelectedIndexChanged);
            this.cb_Users.TextChanged += new System.EventHandler(this.cb_Users_TextChanged);
            // 
            // lbl_Server
            // 
            this.lbl_Server.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Server.AutoEllipsis = true;
            this.lbl_Server.Location = new System.Drawing.Point(30, 291);
            this.lbl_Server.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Server.Name = "lbl_Server";
            this.lbl_Server.Size = new System.Drawing.Size(273, 21);
            this.lbl_Server.TabIndex = 11;
            this.lbl_Server.Text = "IP Address of Obbenix Server";
            this.lbl_Server.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Server.TextID = 0;
            this.lbl_Server.TooltipText = "";
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_UserName.AutoEllipsis = true;
            this.lbl_UserName.Location = new System.Drawing.Point(3, 9);
            this.lbl_UserName.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(126, 16);
            this.lbl_UserName.TabIndex = 2;
            this.lbl_UserName.Text = "User Name";
            this.lbl_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UserName.TextID = 0;
            this.lbl_UserName.TooltipText = "";
            // 
            // lbl_Password
            // 
            this.lbl_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.Location = new System.Drawing.Point(3, 60);
            this.lbl_Password.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(126, 16);
            this.lbl_Password.TabIndex = 4;
            this.lbl_Password.Text = "Password";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Password.TextID = 0;
            this.lbl_Password.TooltipText = "";
            // 
            // cb_Servers
            // 
            this.cb_Servers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Servers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb_Servers.FormattingEnabled = true;
            this.cb_Servers.IsLocalizableItems = true;
            this.cb_Servers.Location = new System.Drawing.Point(33, 315);
            this.cb_Servers.Name = "cb_Servers";
            this.cb_Servers.Size = new System.Drawing.Size(273, 24);
            this.cb_Servers.TabIndex = 12;
            this.cb_Servers.SelectedIndexChanged += new System.EventHandler(this.cb_Servers_SelectedIndexChanged);
            this.cb_Servers.TextChanged += new System.EventHandler(this.cb_Servers_TextChanged);
            // 
            // chb_SysLogin
            // 
            this.chb_SysLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_SysLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_SysLogin.Location = new System.Drawing.Point(7, 170);
            this.chb_SysLogin.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chb_SysLogin.Name = "chb_SysLogin";
            this.chb_SysLogin.Size = new System.Drawing.Size(103, 16);
            this.chb_SysLogin.TabIndex = 10;
            this.chb_SysLogin.Text = "System Login";
            this.chb_SysLogin.TextID = 0;
            // 
            // chb_UseSSL
            // 
            this.chb_UseSSL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_UseSSL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_UseSSL.Location = new System.Drawing.Point(7, 130);
            this.chb_UseSSL.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chb_UseSSL.Name = "chb_UseSSL";
            this.chb_UseSSL.Size = new System.Drawing.Size(83, 16);
            this.chb_UseSSL.TabIndex = 7;
            this.chb_UseSSL.Text = "Use SSL";
            this.chb_UseSSL.TextID = 0;
            this.chb_UseSSL.CheckedChanged += new System.EventHandler(this.chb_UseSSL_CheckedChanged);
            // 
            // chb_ClientSelectionOnLogin
            // 
            this.chb_ClientSelectionOnLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_ClientSelectionOnLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ClientSelectionOnLogin.Location = new System.Drawing.Point(7, 150);
            this.chb_ClientSelectionOnLogin.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chb_ClientSelectionOnLogin.Name = "chb_ClientSelectionOnLogin";
            this.chb_ClientSelectionOnLogin.Size = new System.Drawing.Size(123, 16);
            this.chb_ClientSelectionOnLogin.TabIndex = 9;
            this.chb_ClientSelectionOnLogin.Text = "Client selection";
            this.chb_ClientSelectionOnLogin.TextID = 0;
            this.chb_ClientSelectionOnLogin.CheckedChanged += new System.EventHandler(this.chb_ClientSelectionOnLogin_CheckedChanged);
            // 
            // lbl_Info
            // 
            this.lbl_Info.AutoEllipsis = true;
            this.lbl_Info.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Info.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Info.Location = new System.Drawing.Point(3, 382);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(332, 20);
            this.lbl_Info.TabIndex = 1;
            this.lbl_Info.Text = "INFO";
            this.lbl_Info.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lbl_Info.TextID = 0;
            this.lbl_Info.TooltipText = "";
            this.lbl_Info.Visible = false;
            // 
            // panel
            // 
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.panelLoginModes);
            this.panel.Controls.Add(this.panelButtons);
            this.panel.Controls.Add(this.lbl_App);
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Controls.Add(this.lbl_Info);
            this.panel.Controls.Add(this.toolStripProgressBar);
            this.panel.Controls.Add(this.cb_Servers);
            this.panel.Controls.Add(this.lbl_Server);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(340, 409);
            this.panel.TabIndex = 0;
            // 
            // panelLoginModes
            // 
            this.panelLoginModes.Controls.Add(this.panelLoginCertificate);
            this.panelLoginModes.Controls.Add(this.panelLoginStandard);
            this.panelLoginModes.Location = new System.Drawing.Point(27, 71);
            this.panelLoginModes.Name = "panelLoginModes";
            this.panelLoginModes.Size = new System.Drawing.Size(280, 195);
            this.panelLoginModes.TabIndex = 5;
            // 
            // panelLoginCertificate
            // 
            this.panelLoginCertificate.Controls.Add(this.chb_ClientSelectionOnLogin2);
            this.panelLoginCertificate.Controls.Add(this.btn_LoginStandard);
            this.panelLoginCertificate.Controls.Add(this.cb_Certificates);
            this.panelLoginCertificate.Controls.Add(this.lbl_Certificate);
            this.panelLoginCertificate.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLoginCertificate.Location = new System.Drawing.Point(140, 0);
            this.panelLoginCertificate.Name = "panelLoginCertificate";
            this.panelLoginCertificate.Size = new System.Drawing.Size(140, 195);
            this.panelLoginCertificate.TabIndex = 1;
            // 
            // chb_ClientSelectionOnLogin2
            // 
            this.chb_ClientSelectionOnLogin2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_ClientSelectionOnLogin2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ClientSelectionOnLogin2.Location = new System.Drawing.Point(7, 63);
            this.chb_ClientSelectionOnLogin2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chb_ClientSelectionOnLogin2.Name = "chb_ClientSelectionOnLogin2";
            this.chb_ClientSelectionOnLogin2.Size = new System.Drawing.Size(123, 16);
            this.chb_ClientSelectionOnLogin2.TabIndex = 18;
            this.chb_ClientSelectionOnLogin2.Text = "Client selection";
            this.chb_ClientSelectionOnLogin2.TextID = 0;
            this.chb_ClientSelectionOnLogin2.CheckedChanged += new System.EventHandler(this.chb_ClientSelectionOnLogin2_CheckedChanged);
            // 
            // btn_LoginStandard
            // 
            this.btn_LoginStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_LoginStandard.BackColor = System.Drawing.SystemColors.Control;
            this.btn_LoginStandard.Location = new System.Drawing.Point(113, 26);
            this.btn_LoginStandard.Name = "btn_LoginStandard";
            this.btn_LoginStandard.Size = new System.Drawing.Size(26, 26);
            this.btn_LoginStandard.TabIndex = 17;
            this.btn_LoginStandard.Text = "<-";
            this.btn_LoginStandard.TextID = 0;
            this.btn_LoginStandard.TooltipText = "";
            this.btn_LoginStandard.UseVisualStyleBackColor = false;
            this.btn_LoginStandard.Click += new System.EventHandler(this.btn_LoginStandard_Click);
            // 
            // cb_Certificates
            // 
            this.cb_Certificates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Certificates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Certificates.DropDownWidth = 200;
            this.cb_Certificates.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb_Certificates.FormattingEnabled = true;
            this.cb_Certificates.IsLocalizableItems = true;
            this.cb_Certificates.Location = new System.Drawing.Point(6, 27);
            this.cb_Certificates.Name = "cb_Certificates";
            this.cb_Certificates.Size = new System.Drawing.Size(104, 24);
            this.cb_Certificates.TabIndex = 4;
            this.cb_Certificates.SelectedIndexChanged += new System.EventHandler(this.cb_Certificates_SelectedIndexChanged);
            // 
            // lbl_Certificate
            // 
            this.lbl_Certificate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Certificate.AutoEllipsis = true;
            this.lbl_Certificate.Location = new System.Drawing.Point(3, 9);
            this.lbl_Certificate.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Certificate.Name = "lbl_Certificate";
            this.lbl_Certificate.Size = new System.Drawing.Size(128, 16);
            this.lbl_Certificate.TabIndex = 3;
            this.lbl_Certificate.Text = "Certificate";
            this.lbl_Certificate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Certificate.TextID = 0;
            this.lbl_Certificate.TooltipText = "";
            // 
            // panelLoginStandard
            // 
            this.panelLoginStandard.Controls.Add(this.btn_SSL);
            this.panelLoginStandard.Controls.Add(this.btn_LoginCertificate);
            this.panelLoginStandard.Controls.Add(this.lbl_UserName);
            this.panelLoginStandard.Controls.Add(this.chb_SysLogin);
            this.panelLoginStandard.Controls.Add(this.tb_Password);
            this.panelLoginStandard.Controls.Add(this.lbl_Password);
            this.panelLoginStandard.Controls.Add(this.cb_Users);
            this.panelLoginStandard.Controls.Add(this.chb_Password);
            this.panelLoginStandard.Controls.Add(this.chb_ClientSelectionOnLogin);
            this.panelLoginStandard.Controls.Add(this.chb_UseSSL);
            this.panelLoginStandard.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLoginStandard.Location = new System.Drawing.Point(0, 0);
            this.panelLoginStandard.Name = "panelLoginStandard";
            this.panelLoginStandard.Size = new System.Drawing.Size(140, 195);
            this.panelLoginStandard.TabIndex = 0;
            // 
            // btn_SSL
            // 
            this.btn_SSL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SSL.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SSL.Location = new System.Drawing.Point(113, 125);
            this.btn_SSL.Name = "btn_SSL";
            this.btn_SSL.Size = new System.Drawing.Size(26, 24);
            this.btn_SSL.TabIndex = 8;
            this.btn_SSL.TextID = 0;
            this.btn_SSL.TooltipText = "";
            this.btn_SSL.UseVisualStyleBackColor = false;
            this.btn_SSL.Click += new System.EventHandler(this.tsi_SSL_Click);
            // 
            // btn_LoginCertificate
            // 
            this.btn_LoginCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_LoginCertificate.BackColor = System.Drawing.SystemColors.Control;
            this.btn_LoginCertificate.Location = new System.Drawing.Point(113, 26);
            this.btn_LoginCertificate.Name = "btn_LoginCertificate";
            this.btn_LoginCertificate.Size = new System.Drawing.Size(26, 26);
            this.btn_LoginCertificate.TabIndex = 16;
            this.btn_LoginCertificate.Text = "->";
            this.btn_LoginCertificate.TextID = 0;
            this.btn_LoginCertificate.TooltipText = "";
            this.btn_LoginCertificate.UseVisualStyleBackColor = false;
            this.btn_LoginCertificate.Click += new System.EventHandler(this.btn_LoginCertificate_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelButtons.Controls.Add(this.btn_OK);
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Location = new System.Drawing.Point(27, 346);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(282, 36);
            this.panelButtons.TabIndex = 13;
            // 
            // lbl_App
            // 
            this.lbl_App.AutoEllipsis = true;
            this.lbl_App.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.lbl_App.Location = new System.Drawing.Point(170, 38);
            this.lbl_App.Name = "lbl_App";
            this.lbl_App.Size = new System.Drawing.Size(164, 21);
            this.lbl_App.TabIndex = 0;
            this.lbl_App.Text = "Administration";
            this.lbl_App.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_App.TextID = 0;
            this.lbl_App.TooltipText = "";
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::DradaVel.Properties.Resources.ObbenixLogoAbout;
            this.pictureBox.Location = new System.Drawing.Point(33, 19);
            this.pictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(140, 49);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripProgressBar.Location = new System.Drawing.Point(0, 402);
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(338, 5);
            this.toolStripProgressBar.Step = 1;
            this.toolStripProgressBar.TabIndex = 14;
            this.toolStripProgressBar.Visible = false;
            // 
            // TzFormLogin
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(340, 409);
            this.ControlBox = false;
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(340, 400);
            this.Name = "TzFormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.panel.ResumeLayout(false);
            this.panelLoginModes.ResumeLayout(false);
            this.panelLoginCertificate.ResumeLayout(false);
            this.panelLoginStandard.ResumeLayout(false);
            this.panelLoginStandard.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
