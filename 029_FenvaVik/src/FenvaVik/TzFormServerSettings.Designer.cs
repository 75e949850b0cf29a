using PelriDor;

namespace JalraRex
{
    partial class TzFormServerSettings
    {
        #region Composants Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormServerSettings));
            this.btn_Save = new PelriDor.TzButton();
            this.cb_IP = new System.Windows.Forms.ComboBox();
            this.lbl_IP = new PelriDor.TzLabel();
            this.lb_State = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelNetwork = new System.Windows.Forms.Panel();
            this.lbl_Port = new PelriDor.TzLabel();
            this.lineNetworkSettings = new PelriDor.Line();
            this.tb_Port = new PelriDor.TzTextBox();
            this.btn_Cancel = new PelriDor.TzButton();
            this.statusStrip = new PelriDor.TzStatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tsl_Version = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new PelriDor.TzToolStrip();
            this.tsl_ServerInstance = new PelriDor.TzToolStripLabel();
            this.tsc_ObbenixInstances = new PelriDor.TzToolStripComboBox();
            this.tsb_NewInstance = new PelriDor.TzToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.line_SystemLogin = new PelriDor.Line();
            this.panelSysLogin = new System.Windows.Forms.Panel();
            this.chb_RemoteConnections = new PelriDor.TzCheckBox();
            this.lbl_SysPassword = new PelriDor.TzLabel();
            this.tb_SysLogin = new PelriDor.TzTextBox();
            this.lbl_SysLogin = new PelriDor.TzLabel();
            this.tb_SysPassword = new PelriDor.TzTextBox();
            this.lbl_ChangeCertificate = new PelriDor.TzButton();
            this.lbl_ViewCertificate = new PelriDor.TzButton();
            this.chb_UseSSL = new PelriDor.TzCheckBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btn_Apply = new PelriDor.TzButton();
            this.line = new PelriDor.Line();
            this.dbManagementControl = new TelbeNix.Controls.DBManagementControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_UnregisterDatabase = new PelriDor.TzButton();
            this.btn_RegisterDatabase = new PelriDor.TzButton();
            this.cb_ObbenixDatabases = new System.Windows.Forms.ComboBox();
            this.lineObbenixDatabases = new PelriDor.Line();
            this.panelSSL = new System.Windows.Forms.Panel();
            this.lineSSL = new PelriDor.Line();
            this.panelNetwork.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panelSysLogin.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelSSL.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Save.Location = new System.Drawing.Point(187, 8);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(100, 24);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = 0;
            this.btn_Save.TooltipText = "";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // cb_IP
            // 
            this.cb_IP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_IP.Location = new System.Drawing.Point(139, 19);
            this.cb_IP.Name = "cb_IP";
            this.cb_IP.Size = new System.Drawing.Size(234, 21);
            this.cb_IP.TabIndex = 2;
            // 
            // lbl_IP
            // 
            this.lbl_IP.AutoEllipsis = true;
            this.lbl_IP.Location = new System.Drawing.Point(21, 19);
            this.lbl_IP.Name = "lbl_IP";
            this.lbl_IP.Size = new System.Drawing.Size(114, 21);
            this.lbl_IP.TabIndex = 1;
            this.lbl_IP.Text = "IP Address";
            this.lbl_IP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_IP.TextID = 0;
            this.lbl_IP.TooltipText = "";
            // 
            // lb_State
            // 
            this.lb_State.Name = "lb_State";
            this.lb_State.Size = new System.Drawing.Size(0, 17);
            // 
            // panelNetwork
            // 
            this.panelNetwork.Controls.Add(this.lbl_IP);
            this.panelNetwork.Controls.Add(this.cb_IP);
            this.panelNetwork.Controls.Add(this.lbl_Port);
            this.panelNetwork.Controls.Add(this.lineNetworkSettings);
            this.panelNetwork.Controls.Add(this.tb_Port);
            this.panelNetwork.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNetwork.Location = new System.Drawing.Point(4, 4);
            this.panelNetwork.Name = "panelNetwork";
            this.panelNetwork.Size = new System.Drawing.Size(396, 74);
            this.panelNetwork.TabIndex = 22;
            // 
            // lbl_Port
            // 
            this.lbl_Port.AutoEllipsis = true;
            this.lbl_Port.Location = new System.Drawing.Point(21, 45);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Size = new System.Drawing.Size(114, 20);
            this.lbl_Port.TabIndex = 3;
            this.lbl_Port.Text = "Port";
            this.lbl_Port.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Port.TextID = 0;
            this.lbl_Port.TooltipText = "";
            // 
            // lineNetworkSettings
            // 
            this.lineNetworkSettings.Caption = "Network Settings";
            this.lineNetworkSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineNetworkSettings.ForeColor = System.Drawing.Color.Blue;
            this.lineNetworkSettings.LineColor = System.Drawing.Color.Gray;
            this.lineNetworkSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineNetworkSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineNetworkSettings.LineWidth = 1;
            this.lineNetworkSettings.Location = new System.Drawing.Point(0, 0);
            this.lineNetworkSettings.Name = "lineNetworkSettings";
            this.lineNetworkSettings.Size = new System.Drawing.Size(396, 18);
            this.lineNetworkSettings.Text = "Network Settings";
            this.lineNetworkSettings.TextID = 0;
            this.lineNetworkSettings.UseMargin = false;
            // 
            // tb_Port
            // 
            this.tb_Port.AllowPaste = true;
            this.tb_Port.InputType = PelriDor.TzInputType.Integer;
            this.tb_Port.Location = new System.Drawing.Point(139, 45);
            this.tb_Port.MaxLength = 4000;
            this.tb_Port.Name = "tb_Port";
            this.tb_Port.Size = new System.Drawing.Size(234, 20);
            this.tb_Port.TabIndex = 4;
            this.tb_Port.Text = "5001";
            this.tb_Port.WithTooltip = true;
            this.tb_Port.Leave += new System.EventHandler(this.tb_Port_Leave);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Cancel.Location = new System.Drawing.Point(293, 8);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 24);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar,
            this.tsl_Version});
            this.statusStrip.Location = new System.Drawing.Point(0, 559);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip.Size = new System.Drawing.Size(404, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip";
            this.statusStrip.TextID = -1;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.AutoSize = false;
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolStripProgressBar.MarqueeAnimationSpeed = 500;
            this.toolStripProgressBar.Maximum = 500;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Step = 1;
            this.toolStripProgressBar.Visible = false;
            // 
            // tsl_Version
            // 
            this.tsl_Version.Name = "tsl_Version";
            this.tsl_Version.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tsl_Version.Size = new System.Drawing.Size(256, 17);
            this.tsl_Version.Spring = true;
            this.tsl_Version.Text = "Version";
            this.tsl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsl_ServerInstance,
            this.tsc_ObbenixInstances,
            this.tsb_NewInstance,
            this.toolStripSeparator3});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(404, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip";
            this.toolStrip.TextID = -1;
            // 
            // tsl_ServerInstance
            // 
            this.tsl_ServerInstance.Name = "tsl_ServerInstance";
            this.tsl_ServerInstance.Size = new System.Drawing.Size(86, 22);
            this.tsl_ServerInstance.Text = "Server Instance";
            this.tsl_ServerInstance.TextID = -1;
            // 
            // tsc_ObbenixInstances
            // 
            this.tsc_ObbenixInstances.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsc_ObbenixInstances.Name = "tsc_ObbenixInstances";
            this.tsc_ObbenixInstances.Size = new System.Drawing.Size(121, 25);
            this.tsc_ObbenixInstances.SelectedIndexChanged += new System.EventHandler(this.tsc_ObbenixInstances_SelectedIndexChanged);
            // 
            // tsb_NewInstance
            // 
            this.tsb_NewInstance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_NewInstance.Image = ((System.Drawing.Image)(resources.GetObject("tsb_NewInstance.Image")));
            this.tsb_NewInstance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_NewInstance.Name = "tsb_NewInstance";
            this.tsb_NewInstance.Size = new System.Drawing.Size(35, 22);
            this.tsb_NewInstance.Text = "New";
            this.tsb_NewInstance.TextID = -1;
            this.tsb_NewInstance.UseSelfToolTip = false;
            this.tsb_NewInstance.Click += new System.EventHandler(this.tsb_NewInstance_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // line_SystemLogin
            // 
            this.line_SystemLogin.Caption = "System Login";
            this.line_SystemLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_SystemLogin.ForeColor = System.Drawing.Color.Blue;
            this.line_SystemLogin.LineColor = System.Drawing.Color.Gray;
            this.line_SystemLogin.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_SystemLogin.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_SystemLogin.LineWidth = 1;
            this.line_SystemLogin.Location = new System.Drawing.Point(0, 0);
            this.line_SystemLogin.Name = "line_SystemLogin";
            this.line_SystemLogin.Size = new System.Drawing.Size(396, 18);
            this.line_SystemLogin.Text = "System Login";
            this.line_SystemLogin.TextID = 0;
            this.line_SystemLogin.UseMargin = false;
            // 
            // panelSysLogin
            // 
            this.panelSysLogin.Controls.Add(this.chb_RemoteConnections);
            this.panelSysLogin.Controls.Add(this.lbl_SysPassword);
            this.panelSysLogin.Controls.Add(this.line_SystemLogin);
            this.panelSysLogin.Controls.Add(this.tb_SysLogin);
            this.panelSysLogin.Controls.Add(this.lbl_SysLogin);
            this.panelSysLogin.Controls.Add(this.tb_SysPassword);
            this.panelSysLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSysLogin.Location = new System.Drawing.Point(4, 155);
            this.panelSysLogin.Name = "panelSysLogin";
            this.panelSysLogin.Size = new System.Drawing.Size(396, 91);
            this.panelSysLogin.TabIndex = 24;
            // 
            // chb_RemoteConnections
            // 
            this.chb_RemoteConnections.AutoSize = true;
            this.chb_RemoteConnections.Location = new System.Drawing.Point(24, 72);
            this.chb_RemoteConnections.Name = "chb_RemoteConnections";
            this.chb_RemoteConnections.Size = new System.Drawing.Size(153, 17);
            this.chb_RemoteConnections.TabIndex = 5;
            this.chb_RemoteConnections.TabStop = false;
            this.chb_RemoteConnections.Text = "Allow Remote Connections";
            this.chb_RemoteConnections.TextID = 0;
            this.chb_RemoteConnections.UseVisualStyleBackColor = true;
            // 
            // lbl_SysPassword
            // 
            this.lbl_SysPassword.AutoEllipsis = true;
            this.lbl_SysPassword.Location = new System.Drawing.Point(21, 46);
            this.lbl_SysPassword.Name = "lbl_SysPassword";
            this.lbl_SysPassword.Size = new System.Drawing.Size(112, 18);
            this.lbl_SysPassword.TabIndex = 3;
            this.lbl_SysPassword.Text = "Password";
            this.lbl_SysPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SysPassword.TextID = 0;
            this.lbl_SysPassword.TooltipText = "";
            // 
            // tb_SysLogin
            // 
            this.tb_SysLogin.AllowPaste = true;
            this.tb_SysLogin.Location = new System.Drawing.Point(139, 23);
            this.tb_SysLogin.MaxLength = 4000;
            this.tb_SysLogin.Name = "tb_SysLogin";
            this.tb_SysLogin.Size = new System.Drawing.Size(234, 20);
            this.tb_SysLogin.TabIndex = 2;
            this.tb_SysLogin.WithTooltip = true;
            // 
            // lbl_SysLogin
            // 
            this.lbl_SysLogin.AutoEllipsis = true;
            this.lbl_SysLogin.Location = new System.Drawing.Point(21, 21);
            this.lbl_SysLogin.Name = "lbl_SysLogin";
            this.lbl_SysLogin.Size = new System.Drawing.Size(112, 18);
            this.lbl_SysLogin.TabIndex = 1;
            this.lbl_SysLogin.Text = "Login";
            this.lbl_SysLogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SysLogin.TextID = 0;
            this.lbl_SysLogin.TooltipText = "";
            // 
            // tb_SysPassword
            // 
            this.tb_SysPassword.AllowPaste = true;
            this.tb_SysPassword.Location = new System.Drawing.Point(139, 46);
            this.tb_SysPassword.MaxLength = 4000;
            this.tb_SysPassword.Name = "tb_SysPassword";
            this.tb_SysPassword.PasswordChar = '*';
            this.tb_SysPassword.Size = new System.Drawing.Size(234, 20);
            this.tb_SysPassword.TabIndex = 4;
            this.tb_SysPassword.WithTooltip = true;
            // 
            // lbl_ChangeCertificate
            // 
            this.lbl_ChangeCertificate.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_ChangeCertificate.Enabled = false;
            this.lbl_ChangeCertificate.Location = new System.Drawing.Point(224, 49);
            this.lbl_ChangeCertificate.Name = "lbl_ChangeCertificate";
            this.lbl_ChangeCertificate.Size = new System.Drawing.Size(149, 22);
            this.lbl_ChangeCertificate.TabIndex = 3;
            this.lbl_ChangeCertificate.Text = "Change Certificate";
            this.lbl_ChangeCertificate.TextID = 0;
            this.lbl_ChangeCertificate.TooltipText = "";
            this.lbl_ChangeCertificate.UseVisualStyleBackColor = false;
            this.lbl_ChangeCertificate.Click += new System.EventHandler(this.lbl_ChangeCertificate_Click);
            // 
            // lbl_ViewCertificate
            // 
            this.lbl_ViewCertificate.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_ViewCertificate.Enabled = false;
            this.lbl_ViewCertificate.Location = new System.Drawing.Point(25, 49);
            this.lbl_ViewCertificate.Name = "lbl_ViewCertificate";
            this.lbl_ViewCertificate.Size = new System.Drawing.Size(152, 22);
            this.lbl_ViewCertificate.TabIndex = 2;
            this.lbl_ViewCertificate.Text = "View Certificate";
            this.lbl_ViewCertificate.TextID = 0;
            this.lbl_ViewCertificate.TooltipText = "";
            this.lbl_ViewCertificate.UseVisualStyleBackColor = false;
            this.lbl_ViewCertificate.Click += new System.EventHandler(this.lbl_ViewCertificate_Click);
            // 
            // chb_UseSSL
            // 
            this.chb_UseSSL.AutoSize = true;
            this.chb_UseSSL.Location = new System.Drawing.Point(24, 22);
            this.chb_UseSSL.Name = "chb_UseSSL";
            this.chb_UseSSL.Size = new System.Drawing.Size(125, 17);
            this.chb_UseSSL.TabIndex = 1;
            this.chb_UseSSL.TabStop = false;
            this.chb_UseSSL.Text = "Use SSL Connection";
            this.chb_UseSSL.TextID = 0;
            this.chb_UseSSL.UseVisualStyleBackColor = true;
            this.chb_UseSSL.CheckedChanged += new System.EventHandler(this.chb_UseSSL_CheckedChanged);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelButtons);
            this.panelMain.Controls.Add(this.dbManagementControl);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Controls.Add(this.panelSysLogin);
            this.panelMain.Controls.Add(this.panelSSL);
            this.panelMain.Controls.Add(this.panelNetwork);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 25);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(4);
            this.panelMain.Size = new System.Drawing.Size(404, 534);
            this.panelMain.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btn_Apply);
            this.panelButtons.Controls.Add(this.line);
            this.panelButtons.Controls.Add(this.btn_Save);
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(4, 481);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(396, 38);
            this.panelButtons.TabIndex = 25;
            // 
            // btn_Apply
            // 
            this.btn_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Apply.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Apply.Location = new System.Drawing.Point(8, 8);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(100, 24);
            this.btn_Apply.TabIndex = 1;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.TextID = 0;
            this.btn_Apply.TooltipText = "";
            this.btn_Apply.UseVisualStyleBackColor = false;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // line
            // 
            this.line.Caption = "";
            this.line.Dock = System.Windows.Forms.DockStyle.Top;
            this.line.ForeColor = System.Drawing.Color.Blue;
            this.line.LineColor = System.Drawing.Color.Gray;
            this.line.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line.LineWidth = 1;
            this.line.Location = new System.Drawing.Point(0, 0);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(396, 4);
            this.line.TextID = 0;
            this.line.UseMargin = false;
            // 
            // dbManagementControl
            // 
            this.dbManagementControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbManagementControl.Location = new System.Drawing.Point(4, 331);
            this.dbManagementControl.MinimumSize = new System.Drawing.Size(340, 150);
            this.dbManagementControl.Name = "dbManagementControl";
            this.dbManagementControl.Size = new System.Drawing.Size(396, 150);
            this.dbManagementControl.TabIndex = 0;
            this.dbManagementControl.WithNewDB = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_UnregisterDatabase);
            this.panel1.Controls.Add(this.btn_RegisterDatabase);
            this.panel1.Controls.Add(this.cb_ObbenixDatabases);
            this.panel1.Controls.Add(this.lineObbenixDatabases);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 246);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 85);
            this.panel1.TabIndex = 26;
            // 
            // btn_UnregisterDatabase
            // 
            this.btn_UnregisterDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.btn_UnregisterDatabase.Location = new System.Drawing.Point(224, 51);
            this.btn_UnregisterDatabase.Name = "btn_UnregisterDatabase";
            this.btn_UnregisterDatabase.Size = new System.Drawing.Size(149, 22);
            this.btn_UnregisterDatabase.TabIndex = 3;
            this.btn_UnregisterDatabase.Text = "Unregister";
            this.btn_UnregisterDatabase.TextID = 0;
            this.btn_UnregisterDatabase.TooltipText = "";
            this.btn_UnregisterDatabase.UseVisualStyleBackColor = false;
            this.btn_UnregisterDatabase.Click += new System.EventHandler(this.tbtn_Unregister_Click);
            // 
            // btn_RegisterDatabase
            // 
            this.btn_RegisterDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.btn_RegisterDatabase.Location = new System.Drawing.Point(25, 51);
            this.btn_RegisterDatabase.Name = "btn_RegisterDatabase";
            this.btn_RegisterDatabase.Size = new System.Drawing.Size(152, 22);
            this.btn_RegisterDatabase.TabIndex = 2;
            this.btn_RegisterDatabase.Text = "Register";
            this.btn_RegisterDatabase.TextID = 0;
            this.btn_RegisterDatabase.TooltipText = "";
            this.btn_RegisterDatabase.UseVisualStyleBackColor = false;
            this.btn_RegisterDatabase.Click += new System.EventHandler(this.tbtn_Register_Click);
            // 
            // cb_ObbenixDatabases
            // 
            this.cb_ObbenixDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ObbenixDatabases.FormattingEnabled = true;
            this.cb_ObbenixDatabases.Location = new System.Drawing.Point(24, 24);
            this.cb_ObbenixDatabases.Name = "cb_ObbenixDatabases";
            this.cb_ObbenixDatabases.Size = new System.Drawing.Size(349, 21);
            this.cb_ObbenixDatabases.TabIndex = 1;
            this.cb_ObbenixDatabases.SelectedIndexChanged += new System.EventHandler(this.cb_ObbenixDatabases_SelectedIndexChanged);
            // 
            // lineObbenixDatabases
            // 
            this.lineObbenixDatabases.Caption = "Obbenix Databases";
            this.lineObbenixDatabases.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineObbenixDatabases.ForeColor = System.Drawing.Color.Blue;
            this.lineObbenixDatabases.LineColor = System.Drawing.Color.Gray;
            this.lineObbenixDatabases.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineObbenixDatabases.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineObbenixDatabases.LineWidth = 1;
            this.lineObbenixDatabases.Location = new System.Drawing.Point(0, 0);
            this.lineObbenixDatabases.Name = "lineObbenixDatabases";
            this.lineObbenixDatabases.Size = new System.Drawing.Size(396, 18);
            this.lineObbenixDatabases.Text = "Obbenix Databases";
            this.lineObbenixDatabases.TextID = 0;
            this.lineObbenixDatabases.UseMargin = false;
            // 
            // panelSSL
            // 
            this.panelSSL.Controls.Add(this.lbl_ChangeCertificate);
            this.panelSSL.Controls.Add(this.lineSSL);
            this.panelSSL.Controls.Add(this.lbl_ViewCertificate);
            this.panelSSL.Controls.Add(this.chb_UseSSL);
            this.panelSSL.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSSL.Location = new System.Drawing.Point(4, 78);
            this.panelSSL.Name = "panelSSL";
            this.panelSSL.Size = new System.Drawing.Size(396, 77);
            this.panelSSL.TabIndex = 23;
            // 
            // lineSSL
            // 
            this.lineSSL.Caption = "SSL settings";
            this.lineSSL.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineSSL.ForeColor = System.Drawing.Color.Blue;
            this.lineSSL.LineColor = System.Drawing.Color.Gray;
            this.lineSSL.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineSSL.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineSSL.LineWidth = 1;
            this.lineSSL.Location = new System.Drawing.Point(0, 0);
            this.lineSSL.Name = "lineSSL";
            this.lineSSL.Size = new System.Drawing.Size(396, 18);
            this.lineSSL.Text = "SSL settings";
            this.lineSSL.TextID = 0;
            this.lineSSL.UseMargin = false;
            // 
            // TzFormServerSettings
            // 
            this.AcceptButton = this.btn_Save;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(404, 581);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(420, 620);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 620);
            this.Name = "TzFormServerSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obbenix Server Settings";
            this.TopMost = true;
            this.panelNetwork.ResumeLayout(false);
            this.panelNetwork.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelSysLogin.ResumeLayout(false);
            this.panelSysLogin.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelSSL.ResumeLayout(false);
            this.panelSSL.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TzButton btn_Save;
        private TzLabel lbl_IP;
        private System.Windows.Forms.ComboBox cb_IP;
        private TzButton btn_Cancel;
        private System.Windows.Forms.ToolStripStatusLabel lb_State;
        private TzTextBox tb_Port;
        private TzLabel lbl_Port;
        private Line lineNetworkSettings;
        private TelbeNix.Controls.DBManagementControl dbManagementControl;
        private System.Windows.Forms.Panel panelNetwork;
        private TzStatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tsl_Version;
        private Line line_SystemLogin;
        private System.Windows.Forms.Panel panelSysLogin;
        private TzCheckBox chb_RemoteConnections;
        private TzLabel lbl_SysPassword;
        private TzTextBox tb_SysLogin;
        private TzLabel lbl_SysLogin;
        private TzTextBox tb_SysPassword;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private Line line;
        private TzButton btn_Apply;
        private TzToolStrip toolStrip;
        private TzToolStripLabel tsl_ServerInstance;
        private TzToolStripComboBox tsc_ObbenixInstances;
        private TzToolStripButton tsb_NewInstance;
        private System.Windows.Forms.Panel panelSSL;
        private Line lineSSL;
        private TzButton lbl_ChangeCertificate;
        private TzButton lbl_ViewCertificate;
        private TzCheckBox chb_UseSSL;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel panel1;
        private TzButton btn_UnregisterDatabase;
        private TzButton btn_RegisterDatabase;
        private System.Windows.Forms.ComboBox cb_ObbenixDatabases;
        private Line lineObbenixDatabases;
    }
}
