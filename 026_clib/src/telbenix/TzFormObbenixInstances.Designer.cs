namespace TelbeNix
{
    partial class TzFormObbenixInstances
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
            this.lbl_InstanceName = new PelriDor.TzLabel();
            this.tb_InstanceName = new PelriDor.TzTextBox();
            this.wizard = new PelriDor.TzWizard();
            this.pageCreateInstance = new PelriDor.TzWizardPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tb_SysPassword = new PelriDor.TzTextBox();
            this.lbl_SysPassword = new PelriDor.TzLabel();
            this.tb_SysLogin = new PelriDor.TzTextBox();
            this.lbl_SysLogin = new PelriDor.TzLabel();
            this.lineSystemLogin = new PelriDor.Line();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chb_AutoStart = new PelriDor.TzCheckBox();
            this.chb_RemoteConnections = new PelriDor.TzCheckBox();
            this.lineOptions = new PelriDor.Line();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_InstanceFullName = new PelriDor.TzTextBox();
            this.line_NewInstance = new PelriDor.Line();
            this.pageMain = new PelriDor.TzWizardPage();
            this.instancesControl = new TelbeNix.ObbenixInstancesControl();
            this.pageSQL = new PelriDor.TzWizardPage();
            this.dbManagementControl = new TelbeNix.Controls.DBManagementControl();
            this.tb_InstanceInfo = new PelriDor.TzTextBox();
            this.statusStrip = new PelriDor.TzStatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tsl_Version = new System.Windows.Forms.ToolStripStatusLabel();
            this.chb_Portable = new PelriDor.TzCheckBox();
            this.tb_SetupPath = new PelriDor.TzTextBox();
            this.btn_SetupPath = new PelriDor.TzButton();
            this.wizard.SuspendLayout();
            this.pageCreateInstance.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pageMain.SuspendLayout();
            this.pageSQL.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_InstanceName
            // 
            this.lbl_InstanceName.AutoEllipsis = true;
            this.lbl_InstanceName.Location = new System.Drawing.Point(11, 15);
            this.lbl_InstanceName.Name = "lbl_InstanceName";
            this.lbl_InstanceName.Size = new System.Drawing.Size(119, 21);
            this.lbl_InstanceName.TabIndex = 0;
            this.lbl_InstanceName.Text = "Name of Instance";
            this.lbl_InstanceName.TextID = 0;
            this.lbl_InstanceName.TooltipText = "";
            // 
            // tb_InstanceName
            // 
            this.tb_InstanceName.AllowPaste = true;
            this.tb_InstanceName.InputType = PelriDor.TzInputType.AlphaNumeric;
            this.tb_InstanceName.Location = new System.Drawing.Point(143, 15);
            this.tb_InstanceName.MaxLength = 64;
            this.tb_InstanceName.Name = "tb_InstanceName";
            this.tb_InstanceName.Size = new System.Drawing.Size(159, 21);
            this.tb_InstanceName.TabIndex = 1;
            // 
            // wizard
            // 
            this.wizard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.wizard.Controls.Add(this.pageCreateInstance);
            this.wizard.Controls.Add(this.pageMain);
            this.wizard.Controls.Add(this.pageSQL);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageMain,
            this.pageCreateInstance,
            this.pageSQL});
            this.wizard.Size = new System.Drawing.Size(494, 474);
            this.wizard.TabIndex = 18;
            // 
            // pageCreateInstance
            // 
            this.pageCreateInstance.Controls.Add(this.panel3);
            this.pageCreateInstance.Controls.Add(this.lineSystemLogin);
            this.pageCreateInstance.Controls.Add(this.panel2);
            this.pageCreateInstance.Controls.Add(this.lineOptions);
            this.pageCreateInstance.Controls.Add(this.panel1);
            this.pageCreateInstance.Controls.Add(this.line_NewInstance);
            this.pageCreateInstance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCreateInstance.IsFinishPage = false;
            this.pageCreateInstance.Location = new System.Drawing.Point(0, 0);
            this.pageCreateInstance.Name = "pageCreateInstance";
            this.pageCreateInstance.Size = new System.Drawing.Size(492, 424);
            this.pageCreateInstance.TabIndex = 3;
            this.pageCreateInstance.CloseFromBack += new PelriDor.PageEventHandler(this.pageCreateInstance_CloseFromBack);
            this.pageCreateInstance.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageCreateInstance_BeforeCloseFromNext);
            this.pageCreateInstance.ShowFromNext += new System.EventHandler(this.pageCreateInstance_ShowFromNext);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tb_SysPassword);
            this.panel3.Controls.Add(this.lbl_SysPassword);
            this.panel3.Controls.Add(this.tb_SysLogin);
            this.panel3.Controls.Add(this.lbl_SysLogin);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 206);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(492, 75);
            this.panel3.TabIndex = 5;
            // 
            // tb_SysPassword
            // 
            this.tb_SysPassword.AllowPaste = true;
            this.tb_SysPassword.Location = new System.Drawing.Point(143, 40);
            this.tb_SysPassword.MaxLength = 64;
            this.tb_SysPassword.Name = "tb_SysPassword";
            this.tb_SysPassword.PasswordChar = '*';
            this.tb_SysPassword.Size = new System.Drawing.Size(159, 21);
            this.tb_SysPassword.TabIndex = 3;
            // 
            // lbl_SysPassword
            // 
            this.lbl_SysPassword.AutoEllipsis = true;
            this.lbl_SysPassword.AutoSize = true;
            this.lbl_SysPassword.Location = new System.Drawing.Point(11, 40);
            this.lbl_SysPassword.Name = "lbl_SysPassword";
            this.lbl_SysPassword.Size = new System.Drawing.Size(91, 13);
            this.lbl_SysPassword.TabIndex = 2;
            this.lbl_SysPassword.Text = "System Password";
            this.lbl_SysPassword.TextID = 0;
            this.lbl_SysPassword.TooltipText = "";
            // 
            // tb_SysLogin
            // 
            this.tb_SysLogin.AllowPaste = true;
            this.tb_SysLogin.Location = new System.Drawing.Point(143, 13);
            this.tb_SysLogin.MaxLength = 64;
            this.tb_SysLogin.Name = "tb_SysLogin";
            this.tb_SysLogin.Size = new System.Drawing.Size(159, 21);
            this.tb_SysLogin.TabIndex = 1;
            // 
            // lbl_SysLogin
            // 
            this.lbl_SysLogin.AutoEllipsis = true;
            this.lbl_SysLogin.AutoSize = true;
            this.lbl_SysLogin.Location = new System.Drawing.Point(11, 13);
            this.lbl_SysLogin.Name = "lbl_SysLogin";
            this.lbl_SysLogin.Size = new System.Drawing.Size(70, 13);
            this.lbl_SysLogin.TabIndex = 0;
            this.lbl_SysLogin.Text = "System Login";
            this.lbl_SysLogin.TextID = 0;
            this.lbl_SysLogin.TooltipText = "";
            // 
            // lineSystemLogin
            // 
            this.lineSystemLogin.Caption = "System Login";
            this.lineSystemLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineSystemLogin.ForeColor = System.Drawing.Color.Blue;
            this.lineSystemLogin.LineColor = System.Drawing.Color.Gray;
            this.lineSystemLogin.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineSystemLogin.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineSystemLogin.LineWidth = 1;
            this.lineSystemLogin.Location = new System.Drawing.Point(0, 188);
            this.lineSystemLogin.Name = "lineSystemLogin";
            this.lineSystemLogin.Size = new System.Drawing.Size(492, 18);
            this.lineSystemLogin.TabIndex = 4;
            this.lineSystemLogin.Text = "System Login";
            this.lineSystemLogin.TextID = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_SetupPath);
            this.panel2.Controls.Add(this.tb_SetupPath);
            this.panel2.Controls.Add(this.chb_Portable);
            this.panel2.Controls.Add(this.chb_AutoStart);
            this.panel2.Controls.Add(this.chb_RemoteConnections);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 84);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(492, 104);
            this.panel2.TabIndex = 3;
            // 
            // chb_AutoStart
            // 
            this.chb_AutoStart.Checked = true;
            this.chb_AutoStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AutoStart.Location = new System.Drawing.Point(11, 6);
            this.chb_AutoStart.Name = "chb_AutoStart";
            this.chb_AutoStart.Size = new System.Drawing.Size(470, 18);
            this.chb_AutoStart.TabIndex = 0;
            this.chb_AutoStart.TabStop = false;
            this.chb_AutoStart.Text = "Autostart with Obbenix Service";
            this.chb_AutoStart.TextID = 0;
            // 
            // chb_RemoteConnections
            // 
            this.chb_RemoteConnections.Location = new System.Drawing.Point(11, 30);
            this.chb_RemoteConnections.Name = "chb_RemoteConnections";
            this.chb_RemoteConnections.Size = new System.Drawing.Size(470, 18);
            this.chb_RemoteConnections.TabIndex = 3;
            this.chb_RemoteConnections.TabStop = false;
            this.chb_RemoteConnections.Text = "Allow Remote Connections";
            this.chb_RemoteConnections.TextID = 0;
            // 
            // lineOptions
            // 
            this.lineOptions.Caption = "Options";
            this.lineOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lineOptions.ForeColor = System.Drawing.Color.Blue;
            this.lineOptions.LineColor = System.Drawing.Color.Gray;
            this.lineOptions.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.lineOptions.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineOptions.LineWidth = 1;
            this.lineOptions.Location = new System.Drawing.Point(0, 66);
            this.lineOptions.Name = "lineOptions";
            this.lineOptions.Size = new System.Drawing.Size(492, 18);
            this.lineOptions.TabIndex = 2;
            this.lineOptions.Text = "Options";
            this.lineOptions.TextID = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tb_InstanceName);
            this.panel1.Controls.Add(this.tb_InstanceFullName);
            this.panel1.Controls.Add(this.lbl_InstanceName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(492, 48);
            this.panel1.TabIndex = 1;
            // 
            // tb_InstanceFullName
            // 
            this.tb_InstanceFullName.AllowPaste = true;
            this.tb_InstanceFullName.Location = new System.Drawing.Point(307, 15);
            this.tb_InstanceFullName.Name = "tb_InstanceFullName";
            this.tb_InstanceFullName.ReadOnly = true;
            this.tb_InstanceFullName.Size = new System.Drawing.Size(174, 21);
            this.tb_InstanceFullName.TabIndex = 2;
            this.tb_InstanceFullName.TabStop = false;
            // 
            // line_NewInstance
            // 
            this.line_NewInstance.Caption = "New Instance";
            this.line_NewInstance.Dock = System.Windows.Forms.DockStyle.Top;
            this.line_NewInstance.ForeColor = System.Drawing.Color.Blue;
            this.line_NewInstance.LineColor = System.Drawing.Color.Gray;
            this.line_NewInstance.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_NewInstance.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_NewInstance.LineWidth = 1;
            this.line_NewInstance.Location = new System.Drawing.Point(0, 0);
            this.line_NewInstance.Name = "line_NewInstance";
            this.line_NewInstance.Size = new System.Drawing.Size(492, 18);
            this.line_NewInstance.TabIndex = 0;
            this.line_NewInstance.Text = "New Instance";
            this.line_NewInstance.TextID = 0;
            // 
            // pageMain
            // 
            this.pageMain.Controls.Add(this.instancesControl);
            this.pageMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageMain.IsFinishPage = true;
            this.pageMain.Location = new System.Drawing.Point(0, 0);
            this.pageMain.Name = "pageMain";
            this.pageMain.Size = new System.Drawing.Size(492, 424);
            this.pageMain.TabIndex = 0;
            this.pageMain.CloseFromNext += new PelriDor.PageEventHandler(this.pageMain_CloseFromNext);
            this.pageMain.ShowFromBack += new System.EventHandler(this.pageMain_ShowFromBack);
            // 
            // instancesControl
            // 
            this.instancesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesControl.Location = new System.Drawing.Point(0, 0);
            this.instancesControl.Name = "instancesControl";
            this.instancesControl.Size = new System.Drawing.Size(492, 424);
            this.instancesControl.TabIndex = 0;
            // 
            // pageSQL
            // 
            this.pageSQL.Controls.Add(this.dbManagementControl);
            this.pageSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSQL.IsFinishPage = true;
            this.pageSQL.Location = new System.Drawing.Point(0, 0);
            this.pageSQL.Name = "pageSQL";
            this.pageSQL.Size = new System.Drawing.Size(492, 424);
            this.pageSQL.TabIndex = 4;
            this.pageSQL.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageSQL_BeforeCloseFromNext);
            this.pageSQL.ShowFromNext += new System.EventHandler(this.pageSQL_ShowFromNext);
            // 
            // dbManagementControl
            // 
            this.dbManagementControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbManagementControl.Location = new System.Drawing.Point(0, 0);
            this.dbManagementControl.MinimumSize = new System.Drawing.Size(480, 340);
            this.dbManagementControl.Name = "dbManagementControl";
            this.dbManagementControl.Size = new System.Drawing.Size(492, 424);
            this.dbManagementControl.TabIndex = 41;
            this.dbManagementControl.WithNewDB = false;
            // 
            // tb_InstanceInfo
            // 
            this.tb_InstanceInfo.AllowPaste = true;
            this.tb_InstanceInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_InstanceInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_InstanceInfo.Location = new System.Drawing.Point(11, 326);
            this.tb_InstanceInfo.Multiline = true;
            this.tb_InstanceInfo.Name = "tb_InstanceInfo";
            this.tb_InstanceInfo.ReadOnly = true;
            this.tb_InstanceInfo.Size = new System.Drawing.Size(470, 81);
            this.tb_InstanceInfo.TabIndex = 4;
            this.tb_InstanceInfo.TabStop = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar,
            this.tsl_Version});
            this.statusStrip.Location = new System.Drawing.Point(0, 474);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip.Size = new System.Drawing.Size(494, 22);
            this.statusStrip.TabIndex = 0;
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
            this.tsl_Version.Size = new System.Drawing.Size(479, 17);
            this.tsl_Version.Spring = true;
            this.tsl_Version.Text = "Version";
            this.tsl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chb_Portable
            // 
            this.chb_Portable.Location = new System.Drawing.Point(11, 54);
            this.chb_Portable.Name = "chb_Portable";
            this.chb_Portable.Size = new System.Drawing.Size(470, 18);
            this.chb_Portable.TabIndex = 4;
            this.chb_Portable.TabStop = false;
            this.chb_Portable.Text = "Portable (Allow to run obbenix server with another version)";
            this.chb_Portable.TextID = 0;
            this.chb_Portable.CheckedChanged += new System.EventHandler(this.chb_Portable_CheckedChanged);
            // 
            // tb_SetupPath
            // 
            this.tb_SetupPath.AllowPaste = true;
            this.tb_SetupPath.Enabled = false;
            this.tb_SetupPath.Location = new System.Drawing.Point(28, 78);
            this.tb_SetupPath.Name = "tb_SetupPath";
            this.tb_SetupPath.ReadOnly = true;
            this.tb_SetupPath.Size = new System.Drawing.Size(407, 21);
            this.tb_SetupPath.TabIndex = 5;
            this.tb_SetupPath.TabStop = false;
            // 
            // btn_SetupPath
            // 
            this.btn_SetupPath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SetupPath.Enabled = false;
            this.btn_SetupPath.Location = new System.Drawing.Point(441, 76);
            this.btn_SetupPath.Name = "btn_SetupPath";
            this.btn_SetupPath.Size = new System.Drawing.Size(40, 23);
            this.btn_SetupPath.TabIndex = 6;
            this.btn_SetupPath.Text = "...";
            this.btn_SetupPath.TextID = 0;
            this.btn_SetupPath.TooltipText = "";
            this.btn_SetupPath.UseVisualStyleBackColor = false;
            this.btn_SetupPath.Click += new System.EventHandler(this.btn_SetupPath_Click);
            // 
            // TzFormObbenixInstances
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 496);
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(500, 520);
            this.Name = "TzFormObbenixInstances";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obbenix Instances Wizard";
            this.wizard.ResumeLayout(false);
            this.pageCreateInstance.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pageMain.ResumeLayout(false);
            this.pageSQL.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PelriDor.TzLabel lbl_InstanceName;
        private PelriDor.TzTextBox tb_InstanceName;
        private PelriDor.TzWizard wizard;
        private PelriDor.TzWizardPage pageMain;
        private PelriDor.TzWizardPage pageCreateInstance;
        private PelriDor.Line line_NewInstance;
        private PelriDor.TzTextBox tb_InstanceFullName;
        private PelriDor.TzCheckBox chb_AutoStart;
        private System.Windows.Forms.Panel panel1;
        private ObbenixInstancesControl instancesControl;
        private PelriDor.TzTextBox tb_InstanceInfo;
        private PelriDor.TzStatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel tsl_Version;
        private PelriDor.TzWizardPage pageSQL;
        private TelbeNix.Controls.DBManagementControl dbManagementControl;
        private PelriDor.TzTextBox tb_SysLogin;
        private PelriDor.TzLabel lbl_SysLogin;
        private PelriDor.TzCheckBox chb_RemoteConnections;
        private System.Windows.Forms.Panel panel2;
        private PelriDor.Line lineOptions;
        private System.Windows.Forms.Panel panel3;
        private PelriDor.Line lineSystemLogin;
        private PelriDor.TzTextBox tb_SysPassword;
        private PelriDor.TzLabel lbl_SysPassword;
        private PelriDor.TzCheckBox chb_Portable;
        private PelriDor.TzButton btn_SetupPath;
        private PelriDor.TzTextBox tb_SetupPath;
    }
}
