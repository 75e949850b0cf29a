using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Security.Cryptography.X509Certificates;

using TelbeNix;
using IxtaVik;
using TelbeNix.UserManagement;
using PelriDor;
using AlmeDex.Controls;
using System.Security.Principal;
using System.Collections.Generic;
using System.Xml.XPath;
using Newtonsoft.Json;

namespace AlmeDex
{
    public partial class TzFormMain : PelriDor.TzForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormMain));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Instance Management");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Obbenix Server");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Network Settings");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("System Login");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("XML Backup");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("XML Restore");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Xml Backup / Restore", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Server License");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Licenses");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("License Management", new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode9});
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Commands");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Logs Management", new System.Windows.Forms.TreeNode[] {
            treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Backup");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Restore");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Database Management", new System.Windows.Forms.TreeNode[] {
            treeNode13,
            treeNode14});
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Login Via Certificate");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Users");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("User Groups");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Clients");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Active connections");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("User Management", new System.Windows.Forms.TreeNode[] {
            treeNode16,
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode20});
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Maintenance tasks");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Client tasks");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Report tasks");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Automation", new System.Windows.Forms.TreeNode[] {
            treeNode22,
            treeNode23,
            treeNode24});
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("BizBus Integration");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("3rd. Party Integration", new System.Windows.Forms.TreeNode[] {
            treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Obbenix Server Administration", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode7,
            treeNode10,
            treeNode12,
            treeNode15,
            treeNode21,
            treeNode25,
            treeNode27});
            lineStateManagement = new PelriDor.Line();
            btn_State = new System.Windows.Forms.Button();
            stateImages = new System.Windows.Forms.ImageList(components);
            btn_Start = new PelriDor.TzButton();
            btnImages = new System.Windows.Forms.ImageList(components);
            btn_Stop = new PelriDor.TzButton();
            lbl_Start = new PelriDor.TzLabel();
            lbl_Stop = new PelriDor.TzLabel();
            chb_OnlySSL = new TzCheckBox();
            lbl_ChangeCertificate = new TzButton();
            lbl_ViewCertificate = new TzButton();
            chb_UseSSLServer = new TzCheckBox();
            line_SSL = new PelriDor.Line();
            ll_ViewArchive = new TzButton();
            ll_SetArchivePath = new TzButton();
            ll_ViewLocalLogFolder = new TzButton();
            ll_ClearCommandLog = new TzButton();
            ll_ViewCommandLog = new TzButton();
            ll_ClearErrorLog = new TzButton();
            ll_ViewErrorLog = new TzButton();
            btn_SetSetupFile = new TzButton();
            ll_UpdateObbenix = new TzButton();
            ll_XMLRestore = new TzButton();
            ll_XMLBackup = new TzButton();
            line_Archive = new PelriDor.Line();
            line_Log = new PelriDor.Line();
            line_Updates = new PelriDor.Line();
            line_XMLUtilies = new PelriDor.Line();
            tb_SysLogin = new PelriDor.TzTextBox();
            btn_ChangeSysPassword = new TzButton();
            tb_DBVersion = new PelriDor.TzTextBox();
            lbl_DBVersion = new PelriDor.TzLabel();
            tb_ObbenixVersion = new PelriDor.TzTextBox();
            lbl_ObbenixVersion = new PelriDor.TzLabel();
            line_Information = new PelriDor.Line();
            lineNetworkSettings = new PelriDor.Line();
            chb_AgentRemoteConnections = new TzCheckBox();
            lineSystemLogin = new PelriDor.Line();
            tb_Port = new PelriDor.TzTextBox();
            lbl_Port = new PelriDor.TzLabel();
            lbl_IP = new PelriDor.TzLabel();
            cb_IP = new System.Windows.Forms.ComboBox();
            panelSysPassword = new System.Windows.Forms.Panel();
            lbl_VerifyNewSysPassword = new PelriDor.TzLabel();
            lbl_NewSysPassword = new PelriDor.TzLabel();
            btn_SysCancel = new TzButton();
            btn_SysOK = new TzButton();
            tb_VerifyNewSysPassword = new PelriDor.TzTextBox();
            tb_NewSysPassword = new PelriDor.TzTextBox();
            lbl_SysPassword = new PelriDor.TzLabel();
            tb_SysPassword = new PelriDor.TzTextBox();
            splitContainer = new System.Windows.Forms.SplitContainer();
            btn_ExecuteQuery = new TzButton();
            rtb_SqlQuery = new System.Windows.Forms.RichTextBox();
            dataGrid = new System.Windows.Forms.DataGridView();
            btn_Apply = new PelriDor.TzButton();
            panelButtons = new System.Windows.Forms.Panel();
            btn_Save = new PelriDor.TzButton();
            btn_Cancel = new PelriDor.TzButton();
            statusStrip = new PelriDor.TzStatusStrip();
            tsi_Server = new PelriDor.TzToolStripStatusLabel();
            separatorServer = new System.Windows.Forms.ToolStripSeparator();
            tsb_Break = new PelriDor.TzToolStripButton();
            toolStripSeparatorBreak = new System.Windows.Forms.ToolStripSeparator();
            toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            tsl_Version = new System.Windows.Forms.ToolStripStatusLabel();
            treeViewPanel = new TreeViewPanel();
            instances_management = new TelbeNix.ObbenixInstancesControl();
            fenvavik = new System.Windows.Forms.ScrollableControl();
            chb_SendSystemInfo = new TzCheckBox();
            chb_AllowMelroVikServices = new TzCheckBox();
            line_OnlineServices = new PelriDor.Line();
            panelUpdates = new System.Windows.Forms.Panel();
            btn_SwitchVersion = new TzButton();
            panelArchive = new System.Windows.Forms.Panel();
            lbl_ArchivePath = new PelriDor.TzLabel();
            tb_ArchivePath = new System.Windows.Forms.TextBox();
            panelStateManagement = new System.Windows.Forms.Panel();
            panelInformation = new System.Windows.Forms.Panel();
            network_settings = new System.Windows.Forms.ScrollableControl();
            pnl_RestApi = new Panel();
            panelRestApi = new Panel();
            lbl_RestIPAddress = new TzLabel();
            btn_RestApiChangeCertificate = new TzButton();
            btn_RestApiViewCertificate = new TzButton();
            lbl_RestApiPort = new TzLabel();
            chb_HostWebApp = new TzCheckBox();
            cb_RestAddress = new ComboBox();
            tb_RestAPIPort = new TzTextBox();
            chb_UseHttps = new TzCheckBox();
            lbl_VisitApiPage = new TzLinkLabel();
            btn_GetToken = new TzButton();
            lbl_VisitWebApp = new TzLinkLabel();
            tb_ExternalUrl = new TextBox();
            pbConnectionQrCode = new PictureBox();
            chb_HostRestApi = new TzCheckBox();
            lbl_ExternalUrl = new TzLabel();
            line_RestApi = new Line();
            panelSSLConnection = new System.Windows.Forms.Panel();
            chb_CertificateRevocation = new TzCheckBox();
            panelNetworkSettings = new System.Windows.Forms.Panel();
            system_login = new System.Windows.Forms.ScrollableControl();
            panelSSLCertificate = new System.Windows.Forms.Panel();
            chb_SAUseSSL = new TzCheckBox();
            btn_CAViewCert = new TzButton();
            btn_SAChangeCert = new TzButton();
            line_SSLCertificate = new PelriDor.Line();
            panelSystemLogin = new System.Windows.Forms.Panel();
            lbl_SysLogin = new TzLabel();
            xml_utilities = new System.Windows.Forms.ScrollableControl();
            xml_Backup = new TelbeNix.TzXMLWizardBackupControl();
            xml_Restore = new TelbeNix.TzXMLWizardRestoreControl();
            license = new System.Windows.Forms.ScrollableControl();
            licenseControl = new TzControlLicenseInfo();
            licenses = new TelbeNix.UserManagement.LicenseManagementControl();
            logs = new System.Windows.Forms.ScrollableControl();
            obbenix_database = new System.Windows.Forms.ScrollableControl();
            toolStripDB = new System.Windows.Forms.ToolStrip();
            tsbtn_Refresh = new PelriDor.TzToolStripButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            tsdb_Management = new PelriDor.TzToolStripDropDownButton();
            mi_ManageSQLServers = new PelriDor.TzMenuItem();
            mi_RegisterNewDatabase = new PelriDor.TzMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            tsdb_Tools = new PelriDor.TzToolStripDropDownButton();
            mi_ClientMigration = new PelriDor.TzMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            mi_ExportSettings = new PelriDor.TzMenuItem();
            mi_ImportSettings = new PelriDor.TzMenuItem();
            db_Backup = new TzBackupDBControl();
            db_Restore = new TzRestoreDBControl();
            loginViaCertificate = new System.Windows.Forms.ScrollableControl();
            loginViaCertSettingsControl = new AlmeDex.Controls.LoginViaCertSettingsControl();
            lineLoginViaCertificate = new PelriDor.Line();
            users = new TelbeNix.UserManagement.UserListControl();
            userGroups = new TelbeNix.UserManagement.UserGroupsListControl();
            clients = new TelbeNix.UserManagement.ClientListControl();
            connections = new TelbeNix.UserManagement.ActiveConnectionsControl();
            commands = new System.Windows.Forms.ScrollableControl();
            gridCommands = new PelriDor.TzGrid();
            automation = new System.Windows.Forms.ScrollableControl();
            bizbus = new System.Windows.Forms.ScrollableControl();
            chb_BizBusIntegration = new TzCheckBox();
            lineBizBus = new PelriDor.Line();
            control_BizBusRegistration = new AlmeDex.Controls.BizBusSettingsControl();
            automationMaintenance = new System.Windows.Forms.ScrollableControl();
            automationClient = new System.Windows.Forms.ScrollableControl();
            automationReport = new System.Windows.Forms.ScrollableControl();
            menuStrip = new PelriDor.TzMenuStrip();
            miFile = new PelriDor.TzMenuItem();
            miNewLogin = new TzMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            miExit = new PelriDor.TzMenuItem();
            miOptions = new PelriDor.TzMenuItem();
            miAutoStart = new TzMenuItem();
            miHelp = new PelriDor.TzMenuItem();
            applyInfoProvider = new System.Windows.Forms.ErrorProvider(components);

            panelSysPassword.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGrid)).BeginInit();
            panelButtons.SuspendLayout();
            statusStrip.SuspendLayout();
            fenvavik.SuspendLayout();
            panelUpdates.SuspendLayout();
            panelArchive.SuspendLayout();
            panelStateManagement.SuspendLayout();
            panelInformation.SuspendLayout();
            network_settings.SuspendLayout();
            pnl_RestApi.SuspendLayout();
            panelRestApi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbConnectionQrCode)).BeginInit();
            panelSSLConnection.SuspendLayout();
            panelNetworkSettings.SuspendLayout();
            system_login.SuspendLayout();
            panelSSLCertificate.SuspendLayout();
            panelSystemLogin.SuspendLayout();
            xml_utilities.SuspendLayout();
            license.SuspendLayout();
            logs.SuspendLayout();
            obbenix_database.SuspendLayout();
            toolStripDB.SuspendLayout();
            loginViaCertificate.SuspendLayout();
            commands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridCommands)).BeginInit();
            bizbus.SuspendLayout();
            menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(applyInfoProvider)).BeginInit();

            SuspendLayout();

            // 
            // lineStateManagement
            // 
            lineStateManagement.Caption = "State Management";
            lineStateManagement.Dock = System.Windows.Forms.DockStyle.Top;
            lineStateManagement.ForeColor = System.Drawing.Color.Blue;
            lineStateManagement.LineColor = System.Drawing.Color.Black;
            lineStateManagement.LineOrientation = PelriDor.LineOrientation.Horizontal;
            lineStateManagement.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            lineStateManagement.LineWidth = 1;
            lineStateManagement.Location = new System.Drawing.Point(0, 82);
            lineStateManagement.Name = "lineStateManagement";
            lineStateManagement.Size = new System.Drawing.Size(602, 18);
            lineStateManagement.Text = "State Management";
            lineStateManagement.TextID = 0;
            lineStateManagement.UseMargin = false;
            // 
            // btn_State
            // 
            btn_State.FlatAppearance.BorderSize = 0;
            btn_State.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn_State.ImageIndex = 0;
            btn_State.ImageList = stateImages;
            btn_State.Location = new System.Drawing.Point(3, 6);
            btn_State.Name = "btn_State";
            btn_State.Size = new System.Drawing.Size(72, 72);
            btn_State.TabIndex = 0;
            btn_State.UseVisualStyleBackColor = true;
            btn_State.Click += new System.EventHandler(btn_State_Click);
            // 
            // stateImages
            // 
            stateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImages.ImageStream")));
            stateImages.TransparentColor = System.Drawing.Color.Fuchsia;
            stateImages.Images.SetKeyName(0, "stateUnknown.bmp");
            stateImages.Images.SetKeyName(1, "stateInit.bmp");
            stateImages.Images.SetKeyName(2, "stateStart.bmp");
            stateImages.Images.SetKeyName(3, "stateStop.bmp");
            stateImages.Images.SetKeyName(4, "statePause.bmp");
            // 
            // btn_Start
            // 
            btn_Start.BackColor = System.Drawing.SystemColors.Control;
            btn_Start.Enabled = false;
            btn_Start.ImageIndex = 0;
            btn_Start.ImageList = btnImages;
            btn_Start.Location = new System.Drawing.Point(77, 13);
            btn_Start.Name = "btn_Start";
            btn_Start.Size = new System.Drawing.Size(35, 23);
            btn_Start.TabIndex = 1;
            btn_Start.TextID = 0;
            btn_Start.TooltipText = "";
            btn_Start.UseVisualStyleBackColor = true;
            btn_Start.Click += new System.EventHandler(btn_Start_Click);
            // 
            // btnImages
            // 
            btnImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("btnImages.ImageStream")));
            btnImages.TransparentColor = System.Drawing.Color.Transparent;
            btnImages.Images.SetKeyName(0, "start.ico");
            btnImages.Images.SetKeyName(1, "pause.ico");
            btnImages.Images.SetKeyName(2, "stop.ico");
            // 
            // btn_Stop
            // 
            btn_Stop.BackColor = System.Drawing.SystemColors.Control;
            btn_Stop.Enabled = false;
            btn_Stop.ImageIndex = 2;
            btn_Stop.ImageList = btnImages;
            btn_Stop.Location = new System.Drawing.Point(77, 42);
            btn_Stop.Name = "btn_Stop";
            btn_Stop.Size = new System.Drawing.Size(35, 23);
            btn_Stop.TabIndex = 3;
            btn_Stop.TextID = 0;
            btn_Stop.TooltipText = "";
            btn_Stop.UseVisualStyleBackColor = true;
            btn_Stop.Click += new System.EventHandler(btn_Stop_Click);
            // 
            // lbl_Start
            // 
            lbl_Start.AutoEllipsis = true;
            lbl_Start.AutoSize = true;
            lbl_Start.Location = new System.Drawing.Point(117, 18);
            lbl_Start.Name = "lbl_Start";
            lbl_Start.Size = new System.Drawing.Size(93, 13);
            lbl_Start.TabIndex = 2;
            lbl_Start.Text = "Start Obbenix Server";
            lbl_Start.TextID = 0;
            lbl_Start.TooltipText = "";
            // 
            // lbl_Stop
            // 
            lbl_Stop.AutoEllipsis = true;
            lbl_Stop.AutoSize = true;
            lbl_Stop.Location = new System.Drawing.Point(117, 46);
            lbl_Stop.Name = "lbl_Stop";
            lbl_Stop.Size = new System.Drawing.Size(93, 13);
            lbl_Stop.TabIndex = 4;
            lbl_Stop.Text = "Stop Obbenix Server";
            lbl_Stop.TextID = 0;
            lbl_Stop.TooltipText = "";
            // 
            // chb_OnlySSL
            // 
            chb_OnlySSL.AutoSize = true;
            chb_OnlySSL.Location = new System.Drawing.Point(16, 54);
            chb_OnlySSL.Name = "chb_OnlySSL";
            chb_OnlySSL.Size = new System.Drawing.Size(160, 17);
            chb_OnlySSL.TabIndex = 3;
            chb_OnlySSL.TabStop = false;
            chb_OnlySSL.Text = "Allow Only SSL Connections";
            chb_OnlySSL.TextID = 0;
            chb_OnlySSL.UseVisualStyleBackColor = true;
            chb_OnlySSL.CheckedChanged += new System.EventHandler(chb_OnlySSL_CheckedChanged);
            // 
            // lbl_ChangeCertificate
            // 
            lbl_ChangeCertificate.BackColor = System.Drawing.SystemColors.Control;
            lbl_ChangeCertificate.Enabled = false;
            lbl_ChangeCertificate.Location = new System.Drawing.Point(172, 27);
            lbl_ChangeCertificate.Name = "lbl_ChangeCertificate";
            lbl_ChangeCertificate.Size = new System.Drawing.Size(151, 23);
            lbl_ChangeCertificate.TabIndex = 2;
            lbl_ChangeCertificate.Text = "Change Certificate";
            lbl_ChangeCertificate.TextID = 0;
            lbl_ChangeCertificate.TooltipText = "";
            lbl_ChangeCertificate.UseVisualStyleBackColor = false;
            lbl_ChangeCertificate.Click += new System.EventHandler(lbl_ChangeCertificate_Clicked);
            // 
            // lbl_ViewCertificate
            // 
            lbl_ViewCertificate.BackColor = System.Drawing.SystemColors.Control;
            lbl_ViewCertificate.Enabled = false;
            lbl_ViewCertificate.Location = new System.Drawing.Point(16, 27);
            lbl_ViewCertificate.Name = "lbl_ViewCertificate";
            lbl_ViewCertificate.Size = new System.Drawing.Size(151, 23);
            lbl_ViewCertificate.TabIndex = 1;
            lbl_ViewCertificate.Text = "View Certificate";
            lbl_ViewCertificate.TextID = 0;
            lbl_ViewCertificate.TooltipText = "";
            lbl_ViewCertificate.UseVisualStyleBackColor = false;
            lbl_ViewCertificate.Click += new System.EventHandler(lbl_ViewCertificate_Clicked);
            // 
            // chb_UseSSLServer
            // 
            chb_UseSSLServer.AutoSize = true;
            chb_UseSSLServer.Checked = true;
            chb_UseSSLServer.CheckState = System.Windows.Forms.CheckState.Checked;
            chb_UseSSLServer.Location = new System.Drawing.Point(16, 4);
            chb_UseSSLServer.Name = "chb_UseSSLServer";
            chb_UseSSLServer.Size = new System.Drawing.Size(125, 17);
            chb_UseSSLServer.TabIndex = 0;
            chb_UseSSLServer.TabStop = false;
            chb_UseSSLServer.Text = "Use SSL Connection";
            chb_UseSSLServer.TextID = 0;
            chb_UseSSLServer.UseVisualStyleBackColor = true;
            chb_UseSSLServer.CheckedChanged += new System.EventHandler(chb_UseSSLServer_CheckedChanged);
            // 
            // line_SSL
            // 
            line_SSL.Caption = "SSL Connection";
            line_SSL.Dock = System.Windows.Forms.DockStyle.Top;
            line_SSL.ForeColor = System.Drawing.Color.Blue;
            line_SSL.LineColor = System.Drawing.Color.Black;
            line_SSL.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_SSL.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_SSL.LineWidth = 1;
            line_SSL.Location = new System.Drawing.Point(0, 72);
            line_SSL.Name = "line_SSL";
            line_SSL.Size = new System.Drawing.Size(602, 18);
            line_SSL.Text = "SSL Connection";
            line_SSL.TextID = 0;
            line_SSL.UseMargin = false;
            // 
            // ll_ViewArchive
            // 
            ll_ViewArchive.BackColor = System.Drawing.SystemColors.Control;
            ll_ViewArchive.Location = new System.Drawing.Point(8, 53);
            ll_ViewArchive.Name = "ll_ViewArchive";
            ll_ViewArchive.Size = new System.Drawing.Size(156, 23);
            ll_ViewArchive.TabIndex = 2;
            ll_ViewArchive.Text = "View Archive";
            ll_ViewArchive.TextID = 0;
            ll_ViewArchive.TooltipText = "";
            ll_ViewArchive.UseVisualStyleBackColor = false;
            ll_ViewArchive.Click += new System.EventHandler(ll_ViewArchive_Clicked);
            // 
            // ll_SetArchivePath
            // 
            ll_SetArchivePath.BackColor = System.Drawing.SystemColors.Control;
            ll_SetArchivePath.Location = new System.Drawing.Point(440, 26);
            ll_SetArchivePath.Name = "ll_SetArchivePath";
            ll_SetArchivePath.Size = new System.Drawing.Size(156, 23);
            ll_SetArchivePath.TabIndex = 1;
            ll_SetArchivePath.Text = "Change path";
            ll_SetArchivePath.TextID = 284244;
            ll_SetArchivePath.TooltipText = "";
            ll_SetArchivePath.UseVisualStyleBackColor = false;
            ll_SetArchivePath.Click += new System.EventHandler(ll_SetArchivePath_Clicked);
            // 
            // ll_ViewLocalLogFolder
            // 
            ll_ViewLocalLogFolder.BackColor = System.Drawing.SystemColors.Control;
            ll_ViewLocalLogFolder.Location = new System.Drawing.Point(16, 132);
            ll_ViewLocalLogFolder.Name = "ll_ViewLocalLogFolder";
            ll_ViewLocalLogFolder.Size = new System.Drawing.Size(187, 23);
            ll_ViewLocalLogFolder.TabIndex = 54;
            ll_ViewLocalLogFolder.Text = "View Local Log Folder";
            ll_ViewLocalLogFolder.TextID = 0;
            ll_ViewLocalLogFolder.TooltipText = "";
            ll_ViewLocalLogFolder.UseVisualStyleBackColor = false;
            ll_ViewLocalLogFolder.Click += new System.EventHandler(ll_ViewLocalLogFolder_Clicked);
            // 
            // ll_ClearCommandLog
            // 
            ll_ClearCommandLog.BackColor = System.Drawing.SystemColors.Control;
            ll_ClearCommandLog.Location = new System.Drawing.Point(16, 104);
            ll_ClearCommandLog.Name = "ll_ClearCommandLog";
            ll_ClearCommandLog.Size = new System.Drawing.Size(187, 23);
            ll_ClearCommandLog.TabIndex = 53;
            ll_ClearCommandLog.Text = "Clear Command Log";
            ll_ClearCommandLog.TextID = 0;
            ll_ClearCommandLog.TooltipText = "";
            ll_ClearCommandLog.UseVisualStyleBackColor = false;
            ll_ClearCommandLog.Click += new System.EventHandler(ll_ClearCommandLog_Clicked);
            // 
            // ll_ViewCommandLog
            // 
            ll_ViewCommandLog.BackColor = System.Drawing.SystemColors.Control;
            ll_ViewCommandLog.Location = new System.Drawing.Point(16, 80);
            ll_ViewCommandLog.Name = "ll_ViewCommandLog";
            ll_ViewCommandLog.Size = new System.Drawing.Size(187, 23);
            ll_ViewCommandLog.TabIndex = 52;
            ll_ViewCommandLog.Text = "View Command Log";
            ll_ViewCommandLog.TextID = 0;
            ll_ViewCommandLog.TooltipText = "";
            ll_ViewCommandLog.UseVisualStyleBackColor = false;
            ll_ViewCommandLog.Click += new System.EventHandler(ll_ViewCommandLog_Clicked);
            // 
            // ll_ClearErrorLog
            // 
            ll_ClearErrorLog.BackColor = System.Drawing.SystemColors.Control;
            ll_ClearErrorLog.Location = new System.Drawing.Point(16, 52);
            ll_ClearErrorLog.Name = "ll_ClearErrorLog";
            ll_ClearErrorLog.Size = new System.Drawing.Size(187, 23);
            ll_ClearErrorLog.TabIndex = 51;
            ll_ClearErrorLog.Text = "Clear Error Log";
            ll_ClearErrorLog.TextID = 0;
            ll_ClearErrorLog.TooltipText = "";
            ll_ClearErrorLog.UseVisualStyleBackColor = false;
            ll_ClearErrorLog.Click += new System.EventHandler(ll_ClearErrorLog_Clicked);
            // 
            // ll_ViewErrorLog
            // 
            ll_ViewErrorLog.BackColor = System.Drawing.SystemColors.Control;
            ll_ViewErrorLog.Location = new System.Drawing.Point(16, 28);
            ll_ViewErrorLog.Name = "ll_ViewErrorLog";
            ll_ViewErrorLog.Size = new System.Drawing.Size(187, 23);
            ll_ViewErrorLog.TabIndex = 50;
            ll_ViewErrorLog.Text = "View Error Log";
            ll_ViewErrorLog.TextID = 0;
            ll_ViewErrorLog.TooltipText = "";
            ll_ViewErrorLog.UseVisualStyleBackColor = false;
            ll_ViewErrorLog.Click += new System.EventHandler(ll_ViewErrorLog_Clicked);
            // 
            // btn_SetSetupFile
            // 
            btn_SetSetupFile.BackColor = System.Drawing.SystemColors.Control;
            btn_SetSetupFile.Location = new System.Drawing.Point(8, 32);
            btn_SetSetupFile.Name = "btn_SetSetupFile";
            btn_SetSetupFile.Size = new System.Drawing.Size(156, 23);
            btn_SetSetupFile.TabIndex = 1;
            btn_SetSetupFile.Text = "Set Setup File";
            btn_SetSetupFile.TextID = 0;
            btn_SetSetupFile.TooltipText = "";
            btn_SetSetupFile.UseVisualStyleBackColor = false;
            btn_SetSetupFile.Click += new System.EventHandler(ll_SetSetupFile_Clicked);
            // 
            // ll_UpdateObbenix
            // 
            ll_UpdateObbenix.BackColor = System.Drawing.SystemColors.Control;
            ll_UpdateObbenix.Location = new System.Drawing.Point(8, 8);
            ll_UpdateObbenix.Name = "ll_UpdateObbenix";
            ll_UpdateObbenix.Size = new System.Drawing.Size(156, 23);
            ll_UpdateObbenix.TabIndex = 0;
            ll_UpdateObbenix.Text = "Update Obbenix";
            ll_UpdateObbenix.TextID = 0;
            ll_UpdateObbenix.TooltipText = "";
            ll_UpdateObbenix.UseVisualStyleBackColor = false;
            ll_UpdateObbenix.Click += new System.EventHandler(ll_UpdateObbenix_Clicked);
            // 
            // ll_XMLRestore
            // 
            ll_XMLRestore.BackColor = System.Drawing.SystemColors.Control;
            ll_XMLRestore.Location = new System.Drawing.Point(16, 52);
            ll_XMLRestore.Name = "ll_XMLRestore";
            ll_XMLRestore.Size = new System.Drawing.Size(158, 23);
            ll_XMLRestore.TabIndex = 44;
            ll_XMLRestore.Text = "XML Restore";
            ll_XMLRestore.TextID = 0;
            ll_XMLRestore.TooltipText = "";
            ll_XMLRestore.UseVisualStyleBackColor = false;
            ll_XMLRestore.Click += new System.EventHandler(ll_XMLRestore_Clicked);
            // 
            // ll_XMLBackup
            // 
            ll_XMLBackup.BackColor = System.Drawing.SystemColors.Control;
            ll_XMLBackup.Location = new System.Drawing.Point(16, 28);
            ll_XMLBackup.Name = "ll_XMLBackup";
            ll_XMLBackup.Size = new System.Drawing.Size(158, 23);
            ll_XMLBackup.TabIndex = 43;
            ll_XMLBackup.Text = "XML Backup";
            ll_XMLBackup.TextID = 0;
            ll_XMLBackup.TooltipText = "";
            ll_XMLBackup.UseVisualStyleBackColor = false;
            ll_XMLBackup.Click += new System.EventHandler(ll_XMLBackup_Clicked);
            // 
            // line_Archive
            // 
            line_Archive.BackColor = System.Drawing.Color.Transparent;
            line_Archive.Caption = "Archive";
            line_Archive.Dock = System.Windows.Forms.DockStyle.Top;
            line_Archive.Enabled = false;
            line_Archive.ForeColor = System.Drawing.Color.Blue;
            line_Archive.LineColor = System.Drawing.Color.Black;
            line_Archive.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_Archive.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Archive.LineWidth = 1;
            line_Archive.Location = new System.Drawing.Point(0, 181);
            line_Archive.Name = "line_Archive";
            line_Archive.Size = new System.Drawing.Size(602, 23);
            line_Archive.Text = "Archive";
            line_Archive.TextID = 0;
            line_Archive.UseMargin = false;
            // 
            // line_Log
            // 
            line_Log.BackColor = System.Drawing.Color.Transparent;
            line_Log.Caption = "Log";
            line_Log.Dock = System.Windows.Forms.DockStyle.Top;
            line_Log.Enabled = false;
            line_Log.ForeColor = System.Drawing.Color.Blue;
            line_Log.LineColor = System.Drawing.Color.Black;
            line_Log.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_Log.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Log.LineWidth = 1;
            line_Log.Location = new System.Drawing.Point(0, 0);
            line_Log.Name = "line_Log";
            line_Log.Size = new System.Drawing.Size(602, 23);
            line_Log.Text = "Log";
            line_Log.TextID = 0;
            line_Log.UseMargin = false;
            // 
            // line_Updates
            // 
            line_Updates.BackColor = System.Drawing.Color.Transparent;
            line_Updates.Caption = "Updates";
            line_Updates.Dock = System.Windows.Forms.DockStyle.Top;
            line_Updates.Enabled = false;
            line_Updates.ForeColor = System.Drawing.Color.Blue;
            line_Updates.LineColor = System.Drawing.Color.Black;
            line_Updates.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_Updates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Updates.LineWidth = 1;
            line_Updates.Location = new System.Drawing.Point(0, 291);
            line_Updates.Name = "line_Updates";
            line_Updates.Size = new System.Drawing.Size(602, 23);
            line_Updates.Text = "Updates";
            line_Updates.TextID = 0;
            line_Updates.UseMargin = false;
            // 
            // line_XMLUtilies
            // 
            line_XMLUtilies.BackColor = System.Drawing.Color.Transparent;
            line_XMLUtilies.Caption = "XML Utilities";
            line_XMLUtilies.Dock = System.Windows.Forms.DockStyle.Top;
            line_XMLUtilies.Enabled = false;
            line_XMLUtilies.ForeColor = System.Drawing.Color.Blue;
            line_XMLUtilies.LineColor = System.Drawing.Color.Black;
            line_XMLUtilies.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_XMLUtilies.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_XMLUtilies.LineWidth = 1;
            line_XMLUtilies.Location = new System.Drawing.Point(0, 0);
            line_XMLUtilies.Name = "line_XMLUtilies";
            line_XMLUtilies.Size = new System.Drawing.Size(602, 23);
            line_XMLUtilies.Text = "XML Utilities";
            line_XMLUtilies.TextID = 0;
            line_XMLUtilies.UseMargin = false;
            // 
            // tb_SysLogin
            // 
            tb_SysLogin.AllowPaste = true;
            tb_SysLogin.Location = new System.Drawing.Point(172, 4);
            tb_SysLogin.MaxLength = 4000;
            tb_SysLogin.Name = "tb_SysLogin";
            tb_SysLogin.Size = new System.Drawing.Size(220, 20);
            tb_SysLogin.TabIndex = 7;
            tb_SysLogin.WithTooltip = true;
            // 
            // btn_ChangeSysPassword
            // 
            btn_ChangeSysPassword.BackColor = System.Drawing.SystemColors.Control;
            btn_ChangeSysPassword.Location = new System.Drawing.Point(16, 52);
            btn_ChangeSysPassword.Name = "btn_ChangeSysPassword";
            btn_ChangeSysPassword.Size = new System.Drawing.Size(153, 23);
            btn_ChangeSysPassword.TabIndex = 9;
            btn_ChangeSysPassword.Text = "Change Password";
            btn_ChangeSysPassword.TextID = 0;
            btn_ChangeSysPassword.TooltipText = "";
            btn_ChangeSysPassword.UseVisualStyleBackColor = false;
            btn_ChangeSysPassword.Click += new System.EventHandler(btn_ChangeSysPassword_Click);
            // 
            // tb_DBVersion
            // 
            tb_DBVersion.AllowPaste = true;
            tb_DBVersion.InputType = TzInputType.Int;
            tb_DBVersion.Location = new System.Drawing.Point(208, 32);
            tb_DBVersion.MaxLength = 4000;
            tb_DBVersion.Name = "tb_DBVersion";
            tb_DBVersion.ReadOnly = true;
            tb_DBVersion.Size = new System.Drawing.Size(144, 20);
            tb_DBVersion.TabIndex = 3;
            tb_DBVersion.TabStop = false;
            tb_DBVersion.WithTooltip = true;
            // 
            // lbl_DBVersion
            // 
            lbl_DBVersion.AutoEllipsis = true;
            lbl_DBVersion.Location = new System.Drawing.Point(8, 32);
            lbl_DBVersion.Name = "lbl_DBVersion";
            lbl_DBVersion.Size = new System.Drawing.Size(187, 20);
            lbl_DBVersion.TabIndex = 2;
            lbl_DBVersion.Text = "DB Version";
            lbl_DBVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_DBVersion.TextID = 0;
            lbl_DBVersion.TooltipText = "";
            // 
            // tb_ObbenixVersion
            // 
            tb_ObbenixVersion.AllowPaste = true;
            tb_ObbenixVersion.InputType = TzInputType.Int;
            tb_ObbenixVersion.Location = new System.Drawing.Point(208, 8);
            tb_ObbenixVersion.MaxLength = 4000;
            tb_ObbenixVersion.Name = "tb_ObbenixVersion";
            tb_ObbenixVersion.ReadOnly = true;
            tb_ObbenixVersion.Size = new System.Drawing.Size(144, 20);
            tb_ObbenixVersion.TabIndex = 1;
            tb_ObbenixVersion.TabStop = false;
            tb_ObbenixVersion.WithTooltip = true;
            // 
            // lbl_ObbenixVersion
            // 
            lbl_ObbenixVersion.AutoEllipsis = true;
            lbl_ObbenixVersion.Location = new System.Drawing.Point(8, 8);
            lbl_ObbenixVersion.Name = "lbl_ObbenixVersion";
            lbl_ObbenixVersion.Size = new System.Drawing.Size(187, 20);
            lbl_ObbenixVersion.TabIndex = 0;
            lbl_ObbenixVersion.Text = "Obbenix Version";
            lbl_ObbenixVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_ObbenixVersion.TextID = 0;
            lbl_ObbenixVersion.TooltipText = "";
            // 
            // line_Information
            // 
            line_Information.Caption = "Information";
            line_Information.Dock = System.Windows.Forms.DockStyle.Top;
            line_Information.ForeColor = System.Drawing.Color.Blue;
            line_Information.LineColor = System.Drawing.Color.Black;
            line_Information.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_Information.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_Information.LineWidth = 1;
            line_Information.Location = new System.Drawing.Point(0, 0);
            line_Information.Name = "line_Information";
            line_Information.Size = new System.Drawing.Size(602, 18);
            line_Information.Text = "Information";
            line_Information.TextID = 0;
            line_Information.UseMargin = false;
            // 
            // lineNetworkSettings
            // 
            lineNetworkSettings.Caption = "Network Settings";
            lineNetworkSettings.Dock = System.Windows.Forms.DockStyle.Top;
            lineNetworkSettings.ForeColor = System.Drawing.Color.Blue;
            lineNetworkSettings.LineColor = System.Drawing.Color.Black;
            lineNetworkSettings.LineOrientation = PelriDor.LineOrientation.Horizontal;
            lineNetworkSettings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            lineNetworkSettings.LineWidth = 1;
            lineNetworkSettings.Location = new System.Drawing.Point(0, 0);
            lineNetworkSettings.Name = "lineNetworkSettings";
            lineNetworkSettings.Size = new System.Drawing.Size(602, 18);
            lineNetworkSettings.Text = "Network Settings";
            lineNetworkSettings.TextID = 0;
            lineNetworkSettings.UseMargin = false;
            // 
            // chb_AgentRemoteConnections
            // 
            chb_AgentRemoteConnections.AutoSize = true;
            chb_AgentRemoteConnections.Location = new System.Drawing.Point(16, 28);
            chb_AgentRemoteConnections.Name = "chb_AgentRemoteConnections";
            chb_AgentRemoteConnections.Size = new System.Drawing.Size(153, 17);
            chb_AgentRemoteConnections.TabIndex = 8;
            chb_AgentRemoteConnections.TabStop = false;
            chb_AgentRemoteConnections.Text = "Allow Remote Connections";
            chb_AgentRemoteConnections.TextID = 0;
            chb_AgentRemoteConnections.UseVisualStyleBackColor = true;
            // 
            // lineSystemLogin
            // 
            lineSystemLogin.Caption = "System Login";
            lineSystemLogin.Dock = System.Windows.Forms.DockStyle.Top;
            lineSystemLogin.ForeColor = System.Drawing.Color.Blue;
            lineSystemLogin.LineColor = System.Drawing.Color.Black;
            lineSystemLogin.LineOrientation = PelriDor.LineOrientation.Horizontal;
            lineSystemLogin.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            lineSystemLogin.LineWidth = 1;
            lineSystemLogin.Location = new System.Drawing.Point(0, 0);
            lineSystemLogin.Name = "lineSystemLogin";
            lineSystemLogin.Size = new System.Drawing.Size(602, 18);
            lineSystemLogin.Text = "System Login";
            lineSystemLogin.TextID = 0;
            lineSystemLogin.UseMargin = false;
            // 
            // tb_Port
            // 
            tb_Port.AllowPaste = true;
            tb_Port.InputType = TzInputType.Int;
            tb_Port.Location = new System.Drawing.Point(120, 28);
            tb_Port.MaxLength = 4000;
            tb_Port.Name = "tb_Port";
            tb_Port.Size = new System.Drawing.Size(80, 20);
            tb_Port.TabIndex = 3;
            tb_Port.Text = "5001";
            tb_Port.WithTooltip = true;
            // 
            // lbl_Port
            // 
            lbl_Port.AutoEllipsis = true;
            lbl_Port.Location = new System.Drawing.Point(16, 28);
            lbl_Port.Name = "lbl_Port";
            lbl_Port.Size = new System.Drawing.Size(100, 20);
            lbl_Port.TabIndex = 2;
            lbl_Port.Text = "Port";
            lbl_Port.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Port.TextID = 0;
            lbl_Port.TooltipText = "";
            // 
            // lbl_IP
            // 
            lbl_IP.AutoEllipsis = true;
            lbl_IP.Location = new System.Drawing.Point(16, 4);
            lbl_IP.Name = "lbl_IP";
            lbl_IP.Size = new System.Drawing.Size(100, 21);
            lbl_IP.TabIndex = 0;
            lbl_IP.Text = "IP Address";
            lbl_IP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_IP.TextID = 0;
            lbl_IP.TooltipText = "";
            // 
            // cb_IP
            // 
            cb_IP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cb_IP.Location = new System.Drawing.Point(120, 4);
            cb_IP.Name = "cb_IP";
            cb_IP.Size = new System.Drawing.Size(204, 21);
            cb_IP.TabIndex = 1;
            // 
            // panelSysPassword
            // 
            panelSysPassword.Controls.Add(lbl_VerifyNewSysPassword);
            panelSysPassword.Controls.Add(lbl_NewSysPassword);
            panelSysPassword.Controls.Add(btn_SysCancel);
            panelSysPassword.Controls.Add(btn_SysOK);
            panelSysPassword.Controls.Add(tb_VerifyNewSysPassword);
            panelSysPassword.Controls.Add(tb_NewSysPassword);
            panelSysPassword.Controls.Add(lbl_SysPassword);
            panelSysPassword.Controls.Add(tb_SysPassword);
            panelSysPassword.Dock = System.Windows.Forms.DockStyle.Top;
            panelSysPassword.Location = new System.Drawing.Point(0, 102);
            panelSysPassword.Name = "panelSysPassword";
            panelSysPassword.Size = new System.Drawing.Size(602, 107);
            panelSysPassword.TabIndex = 3;
            // 
            // lbl_VerifyNewSysPassword
            // 
            lbl_VerifyNewSysPassword.AutoEllipsis = true;
            lbl_VerifyNewSysPassword.Location = new System.Drawing.Point(16, 52);
            lbl_VerifyNewSysPassword.Name = "lbl_VerifyNewSysPassword";
            lbl_VerifyNewSysPassword.Size = new System.Drawing.Size(150, 18);
            lbl_VerifyNewSysPassword.TabIndex = 4;
            lbl_VerifyNewSysPassword.Text = "Verify new password";
            lbl_VerifyNewSysPassword.TextID = 0;
            lbl_VerifyNewSysPassword.TooltipText = "";
            // 
            // lbl_NewSysPassword
            // 
            lbl_NewSysPassword.AutoEllipsis = true;
            lbl_NewSysPassword.Location = new System.Drawing.Point(16, 28);
            lbl_NewSysPassword.Name = "lbl_NewSysPassword";
            lbl_NewSysPassword.Size = new System.Drawing.Size(150, 20);
            lbl_NewSysPassword.TabIndex = 2;
            lbl_NewSysPassword.Text = "New password";
            lbl_NewSysPassword.TextID = 0;
            lbl_NewSysPassword.TooltipText = "";
            // 
            // btn_SysCancel
            // 
            btn_SysCancel.BackColor = System.Drawing.SystemColors.Control;
            btn_SysCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            btn_SysCancel.Location = new System.Drawing.Point(290, 76);
            btn_SysCancel.Name = "btn_SysCancel";
            btn_SysCancel.Size = new System.Drawing.Size(100, 23);
            btn_SysCancel.TabIndex = 7;
            btn_SysCancel.Text = "Cancel";
            btn_SysCancel.TextID = 0;
            btn_SysCancel.TooltipText = "";
            btn_SysCancel.UseVisualStyleBackColor = true;
            btn_SysCancel.Click += new System.EventHandler(btn_SysCancel_Click);
            // 
            // btn_SysOK
            // 
            btn_SysOK.BackColor = System.Drawing.SystemColors.Control;
            btn_SysOK.Location = new System.Drawing.Point(171, 76);
            btn_SysOK.Name = "btn_SysOK";
            btn_SysOK.Size = new System.Drawing.Size(100, 23);
            btn_SysOK.TabIndex = 6;
            btn_SysOK.Text = "OK";
            btn_SysOK.TextID = 0;
            btn_SysOK.TooltipText = "";
            btn_SysOK.UseVisualStyleBackColor = true;
            btn_SysOK.Click += new System.EventHandler(btn_SysOK_Click);
            // 
            // tb_VerifyNewSysPassword
            // 
            tb_VerifyNewSysPassword.AllowPaste = true;
            tb_VerifyNewSysPassword.Location = new System.Drawing.Point(172, 52);
            tb_VerifyNewSysPassword.MaxLength = 4000;
            tb_VerifyNewSysPassword.Name = "tb_VerifyNewSysPassword";
            tb_VerifyNewSysPassword.PasswordChar = '*';
            tb_VerifyNewSysPassword.Size = new System.Drawing.Size(217, 20);
            tb_VerifyNewSysPassword.TabIndex = 5;
            tb_VerifyNewSysPassword.WithTooltip = true;
            // 
            // tb_NewSysPassword
            // 
            tb_NewSysPassword.AllowPaste = true;
            tb_NewSysPassword.Location = new System.Drawing.Point(172, 28);
            tb_NewSysPassword.MaxLength = 4000;
            tb_NewSysPassword.Name = "tb_NewSysPassword";
            tb_NewSysPassword.PasswordChar = '*';
            tb_NewSysPassword.Size = new System.Drawing.Size(217, 20);
            tb_NewSysPassword.TabIndex = 3;
            tb_NewSysPassword.WithTooltip = true;
            // 
            // lbl_SysPassword
            // 
            lbl_SysPassword.AutoEllipsis = true;
            lbl_SysPassword.Location = new System.Drawing.Point(16, 4);
            lbl_SysPassword.Name = "lbl_SysPassword";
            lbl_SysPassword.Size = new System.Drawing.Size(150, 20);
            lbl_SysPassword.TabIndex = 0;
            lbl_SysPassword.Text = "Password";
            lbl_SysPassword.TextID = 0;
            lbl_SysPassword.TooltipText = "";
            // 
            // tb_SysPassword
            // 
            tb_SysPassword.AllowPaste = true;
            tb_SysPassword.Location = new System.Drawing.Point(172, 4);
            tb_SysPassword.MaxLength = 4000;
            tb_SysPassword.Name = "tb_SysPassword";
            tb_SysPassword.PasswordChar = '*';
            tb_SysPassword.Size = new System.Drawing.Size(218, 20);
            tb_SysPassword.TabIndex = 1;
            tb_SysPassword.WithTooltip = true;
            // 
            // splitContainer
            // 
            splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer.Location = new System.Drawing.Point(3, 3);
            splitContainer.Name = "splitContainer";
            splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(btn_ExecuteQuery);
            splitContainer.Panel1.Controls.Add(rtb_SqlQuery);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(dataGrid);
            splitContainer.Size = new System.Drawing.Size(478, 397);
            splitContainer.SplitterDistance = 159;
            splitContainer.TabIndex = 0;
            // 
            // btn_ExecuteQuery
            // 
            btn_ExecuteQuery.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btn_ExecuteQuery.BackColor = System.Drawing.SystemColors.Control;
            btn_ExecuteQuery.Location = new System.Drawing.Point(183, 129);
            btn_ExecuteQuery.Name = "btn_ExecuteQuery";
            btn_ExecuteQuery.Size = new System.Drawing.Size(111, 23);
            btn_ExecuteQuery.TabIndex = 0;
            btn_ExecuteQuery.Text = "Execute Query";
            btn_ExecuteQuery.TextID = 0;
            btn_ExecuteQuery.TooltipText = "";
            btn_ExecuteQuery.UseVisualStyleBackColor = true;
            btn_ExecuteQuery.Click += new System.EventHandler(btn_ExecuteQuery_Click);
            // 
            // rtb_SqlQuery
            // 
            rtb_SqlQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            rtb_SqlQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            rtb_SqlQuery.Location = new System.Drawing.Point(7, 3);
            rtb_SqlQuery.Name = "rtb_SqlQuery";
            rtb_SqlQuery.Size = new System.Drawing.Size(466, 120);
            rtb_SqlQuery.TabIndex = 1;
            rtb_SqlQuery.Text = "";
            // 
            // dataGrid
            // 
            dataGrid.AllowUserToAddRows = false;
            dataGrid.AllowUserToDeleteRows = false;
            dataGrid.AllowUserToOrderColumns = true;
            dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGrid.Location = new System.Drawing.Point(0, 0);
            dataGrid.Name = "dataGrid";
            dataGrid.ReadOnly = true;
            dataGrid.Size = new System.Drawing.Size(478, 234);
            dataGrid.TabIndex = 0;
            dataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dataGrid_DataError);
            // 
            // btn_Apply
            // 
            btn_Apply.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Apply.BackColor = System.Drawing.SystemColors.Control;
            btn_Apply.Location = new System.Drawing.Point(559, 8);
            btn_Apply.Name = "btn_Apply";
            btn_Apply.Size = new System.Drawing.Size(88, 23);
            btn_Apply.TabIndex = 0;
            btn_Apply.Text = "Apply";
            btn_Apply.TextID = 0;
            btn_Apply.TooltipText = "";
            btn_Apply.UseVisualStyleBackColor = true;
            btn_Apply.Click += new System.EventHandler(btn_Apply_Click);
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btn_Save);
            panelButtons.Controls.Add(btn_Cancel);
            panelButtons.Controls.Add(btn_Apply);
            panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(0, 699);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(848, 39);
            panelButtons.TabIndex = 2;
            // 
            // btn_Save
            // 
            btn_Save.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Save.BackColor = System.Drawing.SystemColors.Control;
            btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
            btn_Save.Location = new System.Drawing.Point(653, 8);
            btn_Save.Name = "btn_Save";
            btn_Save.Size = new System.Drawing.Size(88, 23);
            btn_Save.TabIndex = 1;
            btn_Save.Text = "Save";
            btn_Save.TextID = 0;
            btn_Save.TooltipText = "";
            btn_Save.UseVisualStyleBackColor = true;
            btn_Save.Click += new System.EventHandler(btn_Save_Click);
            // 
            // btn_Cancel
            // 
            btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(747, 8);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(88, 23);
            btn_Cancel.TabIndex = 2;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.TextID = 0;
            btn_Cancel.TooltipText = "";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += new System.EventHandler(btn_Cancel_Click);
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsi_Server,
            separatorServer,
            tsb_Break,
            toolStripSeparatorBreak,
            toolStripStatusLabel,
            toolStripProgressBar,
            tsl_Version});
            statusStrip.Location = new System.Drawing.Point(0, 738);
            statusStrip.Name = "statusStrip";
            statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            statusStrip.Size = new System.Drawing.Size(848, 23);
            statusStrip.TabIndex = 3;
            statusStrip.Text = "statusStrip";
            statusStrip.TextID = -1;
            // 
            // tsi_Server
            // 
            tsi_Server.Name = "tsi_Server";
            tsi_Server.Size = new System.Drawing.Size(39, 18);
            tsi_Server.Text = "Server";
            tsi_Server.TextID = -1;
            // 
            // separatorServer
            // 
            separatorServer.Name = "separatorServer";
            separatorServer.Size = new System.Drawing.Size(6, 23);
            // 
            // tsb_Break
            // 
            tsb_Break.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Break.Image")));
            tsb_Break.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsb_Break.Name = "tsb_Break";
            tsb_Break.Size = new System.Drawing.Size(57, 21);
            tsb_Break.Text = "Abort";
            tsb_Break.TextID = -1;
            tsb_Break.UseSelfToolTip = false;
            tsb_Break.Click += new System.EventHandler(tsb_Break_Click);
            // 
            // toolStripSeparatorBreak
            // 
            toolStripSeparatorBreak.Name = "toolStripSeparatorBreak";
            toolStripSeparatorBreak.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripStatusLabel
            // 
            toolStripStatusLabel.Name = "toolStripStatusLabel";
            toolStripStatusLabel.Size = new System.Drawing.Size(0, 18);
            // 
            // toolStripProgressBar
            // 
            toolStripProgressBar.MarqueeAnimationSpeed = 500;
            toolStripProgressBar.Maximum = 500;
            toolStripProgressBar.Name = "toolStripProgressBar";
            toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            toolStripProgressBar.Size = new System.Drawing.Size(100, 17);
            toolStripProgressBar.Step = 1;
            toolStripProgressBar.Visible = false;
            // 
            // tsl_Version
            // 
            tsl_Version.Name = "tsl_Version";
            tsl_Version.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            tsl_Version.Size = new System.Drawing.Size(725, 18);
            tsl_Version.Spring = true;
            tsl_Version.Text = "Version";
            tsl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // treeViewPanel
            // 
            treeViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            treeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            treeViewPanel.Location = new System.Drawing.Point(0, 24);
            treeViewPanel.Name = "treeViewPanel";
            treeNode1.Name = "instances_management";
            treeNode1.Text = "Instance Management";
            treeNode2.Name = "fenvavik";
            treeNode2.Text = "Obbenix Server";
            treeNode3.Name = "network_settings";
            treeNode3.Text = "Network Settings";
            treeNode4.Name = "system_login";
            treeNode4.Text = "System Login";
            treeNode5.Name = "xml_Backup";
            treeNode5.Text = "XML Backup";
            treeNode6.Name = "xml_Restore";
            treeNode6.Text = "XML Restore";
            treeNode7.Name = "xml_utilities";
            treeNode7.Text = "Xml Backup / Restore";
            treeNode8.Name = "license";
            treeNode8.Text = "Server License";
            treeNode9.Name = "licenses";
            treeNode9.Text = "Licenses";
            treeNode10.Name = "licenseManagement";
            treeNode10.Text = "License Management";
            treeNode11.Name = "commands";
            treeNode11.Text = "Commands";
            treeNode12.Name = "logs";
            treeNode12.Text = "Logs Management";
            treeNode13.Name = "db_Backup";
            treeNode13.Text = "Backup";
            treeNode14.Name = "db_Restore";
            treeNode14.Text = "Restore";
            treeNode15.Name = "obbenix_database";
            treeNode15.Text = "Database Management";
            treeNode16.Name = "loginViaCertificate";
            treeNode16.Text = "Login Via Certificate";
            treeNode17.Name = "users";
            treeNode17.Text = "Users";
            treeNode18.Name = "userGroups";
            treeNode18.Text = "User Groups";
            treeNode19.Name = "clients";
            treeNode19.Text = "Clients";
            treeNode20.Name = "connections";
            treeNode20.Text = "Active connections";
            treeNode21.Name = "userManagement";
            treeNode21.Text = "User Management";
            treeNode22.Name = "automationMaintenance";
            treeNode22.Text = "Maintenance tasks";
            treeNode23.Name = "automationClient";
            treeNode23.Text = "Client tasks";
            treeNode24.Name = "automationReport";
            treeNode24.Text = "Report tasks";
            treeNode25.Name = "automation";
            treeNode25.Text = "Automation";
            treeNode26.Name = "bizbus";
            treeNode26.Text = "BizBus Integration";
            treeNode27.Name = "integration";
            treeNode27.Text = "3rd. Party Integration";
            treeNode28.Name = "fenvavik_administration";
            treeNode28.Text = "Obbenix Server Administration";
            treeViewPanel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode28});
            treeViewPanel.Panels.Add(instances_management);
            treeViewPanel.Panels.Add(fenvavik);
            treeViewPanel.Panels.Add(network_settings);
            treeViewPanel.Panels.Add(system_login);
            treeViewPanel.Panels.Add(xml_utilities);
            treeViewPanel.Panels.Add(xml_Backup);
            treeViewPanel.Panels.Add(xml_Restore);
            treeViewPanel.Panels.Add(license);
            treeViewPanel.Panels.Add(licenses);
            treeViewPanel.Panels.Add(logs);
            treeViewPanel.Panels.Add(obbenix_database);
            treeViewPanel.Panels.Add(db_Backup);
            treeViewPanel.Panels.Add(db_Restore);
            treeViewPanel.Panels.Add(loginViaCertificate);
            treeViewPanel.Panels.Add(users);
            treeViewPanel.Panels.Add(userGroups);
            treeViewPanel.Panels.Add(clients);
            treeViewPanel.Panels.Add(connections);
            treeViewPanel.Panels.Add(commands);
            treeViewPanel.Panels.Add(automation);
            treeViewPanel.Panels.Add(bizbus);
            treeViewPanel.Panels.Add(automationMaintenance);
            treeViewPanel.Panels.Add(automationClient);
            treeViewPanel.Panels.Add(automationReport);
            treeViewPanel.Size = new System.Drawing.Size(848, 675);
            treeViewPanel.SplitterDistance = 240;
            treeViewPanel.TabIndex = 1;
            // 
            // instances_management
            // 
            instances_management.Dock = System.Windows.Forms.DockStyle.Fill;
            instances_management.Location = new System.Drawing.Point(0, 0);
            instances_management.Name = "instances_management";
            instances_management.Size = new System.Drawing.Size(602, 474);
            instances_management.TabIndex = 0;
            // 
            // fenvavik
            // 
            fenvavik.Controls.Add(chb_SendSystemInfo);
            fenvavik.Controls.Add(chb_AllowMelroVikServices);
            fenvavik.Controls.Add(line_OnlineServices);
            fenvavik.Controls.Add(panelUpdates);
            fenvavik.Controls.Add(line_Updates);
            fenvavik.Controls.Add(panelArchive);
            fenvavik.Controls.Add(line_Archive);
            fenvavik.Controls.Add(panelStateManagement);
            fenvavik.Controls.Add(lineStateManagement);
            fenvavik.Controls.Add(panelInformation);
            fenvavik.Controls.Add(line_Information);
            fenvavik.Dock = System.Windows.Forms.DockStyle.Fill;
            fenvavik.Location = new System.Drawing.Point(0, 0);
            fenvavik.Name = "fenvavik";
            fenvavik.Size = new System.Drawing.Size(602, 673);
            fenvavik.TabIndex = 0;
            fenvavik.TabStop = false;
            fenvavik.Text = "scrollableControl1";
            // 
            // chb_SendSystemInfo
            // 
            chb_SendSystemInfo.Checked = true;
            chb_SendSystemInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            chb_SendSystemInfo.Dock = System.Windows.Forms.DockStyle.Top;
            chb_SendSystemInfo.Location = new System.Drawing.Point(0, 443);
            chb_SendSystemInfo.Name = "chb_SendSystemInfo";
            chb_SendSystemInfo.Size = new System.Drawing.Size(602, 22);
            chb_SendSystemInfo.TabIndex = 10;
            chb_SendSystemInfo.TabStop = false;
            chb_SendSystemInfo.Text = "Send system information";
            chb_SendSystemInfo.TextID = 0;
            chb_SendSystemInfo.UseVisualStyleBackColor = true;
            // 
            // chb_AllowMelroVikServices
            // 
            chb_AllowMelroVikServices.Checked = true;
            chb_AllowMelroVikServices.CheckState = System.Windows.Forms.CheckState.Checked;
            chb_AllowMelroVikServices.Dock = System.Windows.Forms.DockStyle.Top;
            chb_AllowMelroVikServices.Location = new System.Drawing.Point(0, 421);
            chb_AllowMelroVikServices.Name = "chb_AllowMelroVikServices";
            chb_AllowMelroVikServices.Size = new System.Drawing.Size(602, 22);
            chb_AllowMelroVikServices.TabIndex = 8;
            chb_AllowMelroVikServices.TabStop = false;
            chb_AllowMelroVikServices.Text = "Use online services";
            chb_AllowMelroVikServices.TextID = 0;
            chb_AllowMelroVikServices.UseVisualStyleBackColor = true;
            chb_AllowMelroVikServices.CheckedChanged += new System.EventHandler(chb_AllowMelroVikServices_CheckedChanged);
            // 
            // line_OnlineServices
            // 
            line_OnlineServices.BackColor = System.Drawing.Color.Transparent;
            line_OnlineServices.Caption = "Online Services";
            line_OnlineServices.Dock = System.Windows.Forms.DockStyle.Top;
            line_OnlineServices.Enabled = false;
            line_OnlineServices.ForeColor = System.Drawing.Color.Blue;
            line_OnlineServices.LineColor = System.Drawing.Color.Black;
            line_OnlineServices.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_OnlineServices.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_OnlineServices.LineWidth = 1;
            line_OnlineServices.Location = new System.Drawing.Point(0, 398);
            line_OnlineServices.Name = "line_OnlineServices";
            line_OnlineServices.Size = new System.Drawing.Size(602, 23);
            line_OnlineServices.Text = "Online Services";
            line_OnlineServices.TextID = 0;
            line_OnlineServices.UseMargin = false;
            // 
            // panelUpdates
            // 
            panelUpdates.Controls.Add(btn_SwitchVersion);
            panelUpdates.Controls.Add(ll_UpdateObbenix);
            panelUpdates.Controls.Add(btn_SetSetupFile);
            panelUpdates.Dock = System.Windows.Forms.DockStyle.Top;
            panelUpdates.Location = new System.Drawing.Point(0, 314);
            panelUpdates.Name = "panelUpdates";
            panelUpdates.Size = new System.Drawing.Size(602, 84);
            panelUpdates.TabIndex = 7;
            // 
            // btn_SwitchVersion
            // 
            btn_SwitchVersion.BackColor = System.Drawing.SystemColors.Control;
            btn_SwitchVersion.Location = new System.Drawing.Point(8, 56);
            btn_SwitchVersion.Name = "btn_SwitchVersion";
            btn_SwitchVersion.Size = new System.Drawing.Size(156, 23);
            btn_SwitchVersion.TabIndex = 2;
            btn_SwitchVersion.Text = "Switch Version";
            btn_SwitchVersion.TextID = 0;
            btn_SwitchVersion.TooltipText = "";
            btn_SwitchVersion.UseVisualStyleBackColor = false;
            btn_SwitchVersion.Click += new System.EventHandler(btn_SwitchVersion_Click);
            // 
            // panelArchive
            // 
            panelArchive.Controls.Add(lbl_ArchivePath);
            panelArchive.Controls.Add(tb_ArchivePath);
            panelArchive.Controls.Add(ll_ViewArchive);
            panelArchive.Controls.Add(ll_SetArchivePath);
            panelArchive.Dock = System.Windows.Forms.DockStyle.Top;
            panelArchive.Location = new System.Drawing.Point(0, 204);
            panelArchive.Name = "panelArchive";
            panelArchive.Size = new System.Drawing.Size(602, 87);
            panelArchive.TabIndex = 5;
            // 
            // lbl_ArchivePath
            // 
            lbl_ArchivePath.AutoEllipsis = true;
            lbl_ArchivePath.Location = new System.Drawing.Point(8, 5);
            lbl_ArchivePath.Name = "lbl_ArchivePath";
            lbl_ArchivePath.Size = new System.Drawing.Size(187, 20);
            lbl_ArchivePath.TabIndex = 3;
            lbl_ArchivePath.Text = "Archive path";
            lbl_ArchivePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_ArchivePath.TextID = 0;
            lbl_ArchivePath.TooltipText = "";
            // 
            // tb_ArchivePath
            // 
            tb_ArchivePath.Location = new System.Drawing.Point(8, 28);
            tb_ArchivePath.Name = "tb_ArchivePath";
            tb_ArchivePath.ReadOnly = true;
            tb_ArchivePath.Size = new System.Drawing.Size(426, 20);
            tb_ArchivePath.TabIndex = 0;
            // 
            // panelStateManagement
            // 
            panelStateManagement.Controls.Add(btn_State);
            panelStateManagement.Controls.Add(btn_Stop);
            panelStateManagement.Controls.Add(lbl_Start);
            panelStateManagement.Controls.Add(lbl_Stop);
            panelStateManagement.Controls.Add(btn_Start);
            panelStateManagement.Dock = System.Windows.Forms.DockStyle.Top;
            panelStateManagement.Location = new System.Drawing.Point(0, 100);
            panelStateManagement.Name = "panelStateManagement";
            panelStateManagement.Size = new System.Drawing.Size(602, 81);
            panelStateManagement.TabIndex = 3;
            // 
            // panelInformation
            // 
            panelInformation.Controls.Add(lbl_ObbenixVersion);
            panelInformation.Controls.Add(tb_DBVersion);
            panelInformation.Controls.Add(lbl_DBVersion);
            panelInformation.Controls.Add(tb_ObbenixVersion);
            panelInformation.Dock = System.Windows.Forms.DockStyle.Top;
            panelInformation.Location = new System.Drawing.Point(0, 18);
            panelInformation.Name = "panelInformation";
            panelInformation.Size = new System.Drawing.Size(602, 64);
            panelInformation.TabIndex = 1;
            // 
            // network_settings
            // 
            network_settings.Controls.Add(pnl_RestApi);
            network_settings.Controls.Add(line_RestApi);
            network_settings.Controls.Add(panelSSLConnection);
            network_settings.Controls.Add(line_SSL);
            network_settings.Controls.Add(panelNetworkSettings);
            network_settings.Controls.Add(lineNetworkSettings);
            network_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            network_settings.Location = new System.Drawing.Point(0, 0);
            network_settings.Name = "network_settings";
            network_settings.Size = new System.Drawing.Size(602, 673);
            network_settings.TabIndex = 0;
            network_settings.TabStop = false;
            network_settings.Text = "scrollableControl1";
            // 
            // pnl_RestApi
            // 
            pnl_RestApi.Controls.Add(panelRestApi);
            pnl_RestApi.Controls.Add(tb_ExternalUrl);
            pnl_RestApi.Controls.Add(pbConnectionQrCode);
            pnl_RestApi.Controls.Add(chb_HostRestApi);
            pnl_RestApi.Controls.Add(lbl_ExternalUrl);
            pnl_RestApi.Dock = DockStyle.Top;
            pnl_RestApi.Location = new Point(0, 207);
            pnl_RestApi.Name = "pnl_RestApi";
            pnl_RestApi.Size = new Size(602, 420);
            pnl_RestApi.TabIndex = 5;

            // panelRestApi
            panelRestApi.Controls.Add(lbl_RestIPAddress);
            panelRestApi.Controls.Add(btn_RestApiChangeCertificate);
            panelRestApi.Controls.Add(btn_RestApiViewCertificate);
            panelRestApi.Controls.Add(lbl_RestApiPort);
            panelRestApi.Controls.Add(chb_HostWebApp);
            panelRestApi.Controls.Add(cb_RestAddress);
            panelRestApi.Controls.Add(tb_RestAPIPort);
            panelRestApi.Controls.Add(chb_UseHttps);
            panelRestApi.Controls.Add(lbl_VisitApiPage);
            panelRestApi.Controls.Add(btn_GetToken);
            panelRestApi.Controls.Add(lbl_VisitWebApp);
            panelRestApi.Location = new Point(12, 20);
            panelRestApi.Name = "panelRestApi";
            panelRestApi.Size = new Size(352, 157);
            panelRestApi.TabIndex = 14;
            panelRestApi.Visible = false;
            // lbl_RestIPAddress
            lbl_RestIPAddress.AutoEllipsis = true;
            lbl_RestIPAddress.Location = new Point(4, 4);
            lbl_RestIPAddress.Name = "lbl_RestIPAddress";
            lbl_RestIPAddress.Size = new Size(100, 21);
            lbl_RestIPAddress.TabIndex = 1;
            lbl_RestIPAddress.Text = "IP Address";
            lbl_RestIPAddress.TextAlign = ContentAlignment.MiddleLeft;
            lbl_RestIPAddress.TextID = 0;
            lbl_RestIPAddress.TooltipText = "";
            // btn_RestApiChangeCertificate
            btn_RestApiChangeCertificate.BackColor = SystemColors.Control;
            btn_RestApiChangeCertificate.Enabled = false;
            btn_RestApiChangeCertificate.Location = new Point(160, 102);
            btn_RestApiChangeCertificate.Name = "btn_RestApiChangeCertificate";
            btn_RestApiChangeCertificate.Size = new Size(151, 23);
            btn_RestApiChangeCertificate.TabIndex = 11;
            btn_RestApiChangeCertificate.Text = "Change Certificate";
            btn_RestApiChangeCertificate.TextID = 0;
            btn_RestApiChangeCertificate.TooltipText = "";
            btn_RestApiChangeCertificate.UseVisualStyleBackColor = false;
            btn_RestApiChangeCertificate.Click += new EventHandler(btn_RestApiChangeCertificate_Click);
            // btn_RestApiViewCertificate
            btn_RestApiViewCertificate.BackColor = SystemColors.Control;
            btn_RestApiViewCertificate.Enabled = false;
            btn_RestApiViewCertificate.Location = new Point(4, 102);
            btn_RestApiViewCertificate.Name = "btn_RestApiViewCertificate";
            btn_RestApiViewCertificate.Size = new Size(151, 23);
            btn_RestApiViewCertificate.TabIndex = 10;
            btn_RestApiViewCertificate.Text = "View Certificate";
            btn_RestApiViewCertificate.TextID = 0;
            btn_RestApiViewCertificate.TooltipText = "";
            btn_RestApiViewCertificate.UseVisualStyleBackColor = false;
            btn_RestApiViewCertificate.Click += new EventHandler(btn_RestApiViewCertificate_Click);
            // lbl_RestApiPort
            lbl_RestApiPort.AutoEllipsis = true;
            lbl_RestApiPort.Location = new Point(4, 27);
            lbl_RestApiPort.Name = "lbl_RestApiPort";
            lbl_RestApiPort.Size = new Size(100, 20);
            lbl_RestApiPort.TabIndex = 3;
            lbl_RestApiPort.Text = "Port";
            lbl_RestApiPort.TextAlign = ContentAlignment.MiddleLeft;
            lbl_RestApiPort.TextID = 0;
            lbl_RestApiPort.TooltipText = "";
            // chb_HostWebApp
            chb_HostWebApp.AutoSize = true;
            chb_HostWebApp.Checked = true;
            chb_HostWebApp.CheckState = CheckState.Checked;
            chb_HostWebApp.Location = new Point(4, 133);
            chb_HostWebApp.Name = "chb_HostWebApp";
            chb_HostWebApp.Size = new Size(129, 17);
            chb_HostWebApp.TabIndex = 12;
            chb_HostWebApp.TabStop = false;
            chb_HostWebApp.Text = "Host Web Application";
            chb_HostWebApp.TextID = 0;
            chb_HostWebApp.UseVisualStyleBackColor = true;
            chb_HostWebApp.CheckedChanged += new EventHandler(chb_HostWebApp_CheckedChanged);
            // cb_RestAddress
            cb_RestAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_RestAddress.Location = new Point(110, 4);
            cb_RestAddress.Name = "cb_RestAddress";
            cb_RestAddress.Size = new Size(202, 21);
            cb_RestAddress.TabIndex = 2;
            cb_RestAddress.TextChanged += new EventHandler(cb_RestAddress_TextChanged);
            // tb_RestAPIPort
            tb_RestAPIPort.AllowPaste = true;
            tb_RestAPIPort.InputType = TzInputType.Int;
            tb_RestAPIPort.Location = new Point(110, 28);
            tb_RestAPIPort.MaxLength = 4000;
            tb_RestAPIPort.Name = "tb_RestAPIPort";
            tb_RestAPIPort.Size = new Size(80, 20);
            tb_RestAPIPort.TabIndex = 4;
            tb_RestAPIPort.Text = "9001";
            tb_RestAPIPort.WithTooltip = true;
            tb_RestAPIPort.TextChanged += new EventHandler(tb_RestAPIPort_TextChanged);
            // chb_UseHttps
            chb_UseHttps.AutoSize = true;
            chb_UseHttps.Checked = true;
            chb_UseHttps.CheckState = CheckState.Checked;
            chb_UseHttps.Location = new Point(4, 79);
            chb_UseHttps.Name = "chb_UseHttps";
            chb_UseHttps.Size = new Size(154, 17);
            chb_UseHttps.TabIndex = 9;
            chb_UseHttps.TabStop = false;
            chb_UseHttps.Text = "Use Https (Recommended)";
            chb_UseHttps.TextID = 0;
            chb_UseHttps.UseVisualStyleBackColor = true;
            chb_UseHttps.CheckedChanged += new EventHandler(chb_UseHttps_CheckedChanged);
            // lbl_VisitApiPage
            lbl_VisitApiPage.AutoSize = true;
            lbl_VisitApiPage.Enabled = false;
            lbl_VisitApiPage.FlatStyle = FlatStyle.System;
            lbl_VisitApiPage.LinkBehavior = LinkBehavior.HoverUnderline;
            lbl_VisitApiPage.Location = new Point(161, 55);
            lbl_VisitApiPage.Name = "lbl_VisitApiPage";
            lbl_VisitApiPage.Size = new Size(74, 13);
            lbl_VisitApiPage.TabIndex = 7;
            lbl_VisitApiPage.TabStop = true;
            lbl_VisitApiPage.Text = "Visit API Page";
            lbl_VisitApiPage.TextID = 0;
            lbl_VisitApiPage.LinkClicked += new LinkLabelLinkClickedEventHandler(lbl_VisitApiPage_LinkClicked);
            // btn_GetToken
            btn_GetToken.BackColor = SystemColors.Control;
            btn_GetToken.Enabled = false;
            btn_GetToken.Location = new Point(4, 50);
            btn_GetToken.Name = "btn_GetToken";
            btn_GetToken.Size = new Size(151, 23);
            btn_GetToken.TabIndex = 8;
            btn_GetToken.Text = "Get Access Token";
            btn_GetToken.TextID = 0;
            btn_GetToken.TooltipText = "";
            btn_GetToken.UseVisualStyleBackColor = false;
            btn_GetToken.Click += new EventHandler(btn_GetToken_Click);
            // lbl_VisitWebApp
            lbl_VisitWebApp.AutoSize = true;
            lbl_VisitWebApp.Enabled = false;
            lbl_VisitWebApp.FlatStyle = FlatStyle.System;
            lbl_VisitWebApp.LinkBehavior = LinkBehavior.HoverUnderline;
            lbl_VisitWebApp.Location = new Point(161, 134);
            lbl_VisitWebApp.Name = "lbl_VisitWebApp";
            lbl_VisitWebApp.Size = new Size(107, 13);
            lbl_VisitWebApp.TabIndex = 13;
            lbl_VisitWebApp.TabStop = true;
            lbl_VisitWebApp.Text = "Visit Web Application";
            lbl_VisitWebApp.TextID = 0;
            lbl_VisitWebApp.LinkClicked += new LinkLabelLinkClickedEventHandler(lbl_VisitWebApp_LinkClicked);
            // tb_ExternalUrl
            tb_ExternalUrl.Location = new Point(110, 180);
            tb_ExternalUrl.Name = "tb_ExternalUrl";
            tb_ExternalUrl.Size = new Size(202, 20);
            tb_ExternalUrl.TabIndex = 6;
            tb_ExternalUrl.Visible = false;
            // pbConnectionQrCode
            pbConnectionQrCode.Location = new Point(110, 206);
            pbConnectionQrCode.Name = "pbConnectionQrCode";
            pbConnectionQrCode.Size = new Size(200, 200);
            pbConnectionQrCode.TabIndex = 12;
            pbConnectionQrCode.TabStop = false;
            pbConnectionQrCode.Visible = false;
            // chb_HostRestApi
            chb_HostRestApi.AutoSize = true;
            chb_HostRestApi.Location = new Point(16, 4);
            chb_HostRestApi.Name = "chb_HostRestApi";
            chb_HostRestApi.Size = new Size(100, 17);
            chb_HostRestApi.TabIndex = 0;
            chb_HostRestApi.TabStop = false;
            chb_HostRestApi.Text = "Host REST API";
            chb_HostRestApi.TextID = 0;
            chb_HostRestApi.UseVisualStyleBackColor = true;
            chb_HostRestApi.CheckedChanged += new EventHandler(chb_RestApi_CheckedChanged);
            // lbl_ExternalUrl
            lbl_ExternalUrl.AutoEllipsis = true;
            lbl_ExternalUrl.Location = new Point(16, 180);
            lbl_ExternalUrl.Name = "lbl_ExternalUrl";
            lbl_ExternalUrl.Size = new Size(100, 20);
            lbl_ExternalUrl.TabIndex = 5;
            lbl_ExternalUrl.Text = "External URL";
            lbl_ExternalUrl.TextAlign = ContentAlignment.MiddleLeft;
            lbl_ExternalUrl.TextID = 0;
            lbl_ExternalUrl.TooltipText = "";
            lbl_ExternalUrl.Visible = false;
            // line_RestApi
            line_RestApi.Caption = "REST API";
            line_RestApi.Dock = DockStyle.Top;
            line_RestApi.ForeColor = Color.Blue;
            line_RestApi.LineColor = Color.Black;
            line_RestApi.LineOrientation = LineOrientation.Horizontal;
            line_RestApi.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_RestApi.LineWidth = 1;
            line_RestApi.Location = new Point(0, 189);
            line_RestApi.Name = "line_RestApi";
            line_RestApi.Size = new Size(602, 18);
            line_RestApi.Text = "REST API";
            line_RestApi.TextID = 0;
            line_RestApi.UseMargin = false;


            // 
            // panelSSLConnection
            // 
            panelSSLConnection.Controls.Add(chb_CertificateRevocation);
            panelSSLConnection.Controls.Add(lbl_ViewCertificate);
            panelSSLConnection.Controls.Add(lbl_ChangeCertificate);
            panelSSLConnection.Controls.Add(chb_OnlySSL);
            panelSSLConnection.Controls.Add(chb_UseSSLServer);
            panelSSLConnection.Dock = System.Windows.Forms.DockStyle.Top;
            panelSSLConnection.Location = new System.Drawing.Point(0, 90);
            panelSSLConnection.Name = "panelSSLConnection";
            panelSSLConnection.Size = new System.Drawing.Size(602, 99);
            panelSSLConnection.TabIndex = 3;
            // 
            // chb_CertificateRevocation
            // 
            chb_CertificateRevocation.AutoSize = true;
            chb_CertificateRevocation.Location = new System.Drawing.Point(16, 78);
            chb_CertificateRevocation.Name = "chb_CertificateRevocation";
            chb_CertificateRevocation.Size = new System.Drawing.Size(126, 17);
            chb_CertificateRevocation.TabIndex = 4;
            chb_CertificateRevocation.TabStop = false;
            chb_CertificateRevocation.Text = "Certificate revocation";
            chb_CertificateRevocation.TextID = 0;
            chb_CertificateRevocation.UseVisualStyleBackColor = true;
            // 
            // panelNetworkSettings
            // 
            panelNetworkSettings.Controls.Add(lbl_IP);
            panelNetworkSettings.Controls.Add(tb_Port);
            panelNetworkSettings.Controls.Add(cb_IP);
            panelNetworkSettings.Controls.Add(lbl_Port);
            panelNetworkSettings.Dock = System.Windows.Forms.DockStyle.Top;
            panelNetworkSettings.Location = new System.Drawing.Point(0, 18);
            panelNetworkSettings.Name = "panelNetworkSettings";
            panelNetworkSettings.Size = new System.Drawing.Size(602, 54);
            panelNetworkSettings.TabIndex = 1;
            // 
            // system_login
            // 
            system_login.Controls.Add(panelSSLCertificate);
            system_login.Controls.Add(line_SSLCertificate);
            system_login.Controls.Add(panelSysPassword);
            system_login.Controls.Add(panelSystemLogin);
            system_login.Controls.Add(lineSystemLogin);
            system_login.Dock = System.Windows.Forms.DockStyle.Fill;
            system_login.Location = new System.Drawing.Point(0, 0);
            system_login.Name = "system_login";
            system_login.Size = new System.Drawing.Size(602, 673);
            system_login.TabIndex = 0;
            system_login.TabStop = false;
            system_login.Text = "scrollableControl1";
            // 
            // panelSSLCertificate
            // 
            panelSSLCertificate.Controls.Add(chb_SAUseSSL);
            panelSSLCertificate.Controls.Add(btn_CAViewCert);
            panelSSLCertificate.Controls.Add(btn_SAChangeCert);
            panelSSLCertificate.Dock = System.Windows.Forms.DockStyle.Top;
            panelSSLCertificate.Location = new System.Drawing.Point(0, 227);
            panelSSLCertificate.Name = "panelSSLCertificate";
            panelSSLCertificate.Size = new System.Drawing.Size(602, 82);
            panelSSLCertificate.TabIndex = 64;
            // 
            // chb_SAUseSSL
            // 
            chb_SAUseSSL.AutoSize = true;
            chb_SAUseSSL.Location = new System.Drawing.Point(16, 4);
            chb_SAUseSSL.Name = "chb_SAUseSSL";
            chb_SAUseSSL.Size = new System.Drawing.Size(202, 17);
            chb_SAUseSSL.TabIndex = 58;
            chb_SAUseSSL.TabStop = false;
            chb_SAUseSSL.Text = "Use certificate for user authentication";
            chb_SAUseSSL.TextID = 0;
            chb_SAUseSSL.UseVisualStyleBackColor = true;
            chb_SAUseSSL.CheckedChanged += new System.EventHandler(chb_SysUseSSL_CheckedChanged);
            // 
            // btn_CAViewCert
            // 
            btn_CAViewCert.BackColor = System.Drawing.SystemColors.Control;
            btn_CAViewCert.Enabled = false;
            btn_CAViewCert.Location = new System.Drawing.Point(16, 28);
            btn_CAViewCert.Name = "btn_CAViewCert";
            btn_CAViewCert.Size = new System.Drawing.Size(151, 23);
            btn_CAViewCert.TabIndex = 59;
            btn_CAViewCert.Text = "View Certificate";
            btn_CAViewCert.TextID = 0;
            btn_CAViewCert.TooltipText = "";
            btn_CAViewCert.UseVisualStyleBackColor = false;
            btn_CAViewCert.Click += new System.EventHandler(btn_SysViewCert_Click);
            // 
            // btn_SAChangeCert
            // 
            btn_SAChangeCert.BackColor = System.Drawing.SystemColors.Control;
            btn_SAChangeCert.Enabled = false;
            btn_SAChangeCert.Location = new System.Drawing.Point(16, 52);
            btn_SAChangeCert.Name = "btn_SAChangeCert";
            btn_SAChangeCert.Size = new System.Drawing.Size(151, 23);
            btn_SAChangeCert.TabIndex = 60;
            btn_SAChangeCert.Text = "Change Certificate";
            btn_SAChangeCert.TextID = 0;
            btn_SAChangeCert.TooltipText = "";
            btn_SAChangeCert.UseVisualStyleBackColor = false;
            btn_SAChangeCert.Click += new System.EventHandler(btn_SysChangeCert_Click);
            // 
            // line_SSLCertificate
            // 
            line_SSLCertificate.Caption = "SSL Certificate";
            line_SSLCertificate.Dock = System.Windows.Forms.DockStyle.Top;
            line_SSLCertificate.ForeColor = System.Drawing.Color.Blue;
            line_SSLCertificate.LineColor = System.Drawing.Color.Black;
            line_SSLCertificate.LineOrientation = PelriDor.LineOrientation.Horizontal;
            line_SSLCertificate.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            line_SSLCertificate.LineWidth = 1;
            line_SSLCertificate.Location = new System.Drawing.Point(0, 209);
            line_SSLCertificate.Name = "line_SSLCertificate";
            line_SSLCertificate.Size = new System.Drawing.Size(602, 18);
            line_SSLCertificate.Text = "SSL Certificate";
            line_SSLCertificate.TextID = 0;
            line_SSLCertificate.UseMargin = false;
            // 
            // panelSystemLogin
            // 
            panelSystemLogin.Controls.Add(lbl_SysLogin);
            panelSystemLogin.Controls.Add(tb_SysLogin);
            panelSystemLogin.Controls.Add(chb_AgentRemoteConnections);
            panelSystemLogin.Controls.Add(btn_ChangeSysPassword);
            panelSystemLogin.Dock = System.Windows.Forms.DockStyle.Top;
            panelSystemLogin.Location = new System.Drawing.Point(0, 18);
            panelSystemLogin.Name = "panelSystemLogin";
            panelSystemLogin.Size = new System.Drawing.Size(602, 84);
            panelSystemLogin.TabIndex = 10;
            // 
            // lbl_SysLogin
            // 
            lbl_SysLogin.AutoEllipsis = true;
            lbl_SysLogin.Location = new System.Drawing.Point(16, 4);
            lbl_SysLogin.Name = "lbl_SysLogin";
            lbl_SysLogin.Size = new System.Drawing.Size(151, 18);
            lbl_SysLogin.TabIndex = 6;
            lbl_SysLogin.Text = "Sys Login";
            lbl_SysLogin.TextID = 0;
            lbl_SysLogin.TooltipText = "";
            // 
            // xml_utilities
            // 
            xml_utilities.Controls.Add(line_XMLUtilies);
            xml_utilities.Controls.Add(ll_XMLBackup);
            xml_utilities.Controls.Add(ll_XMLRestore);
            xml_utilities.Dock = System.Windows.Forms.DockStyle.Fill;
            xml_utilities.Location = new System.Drawing.Point(0, 0);
            xml_utilities.Name = "xml_utilities";
            xml_utilities.Size = new System.Drawing.Size(602, 673);
            xml_utilities.TabIndex = 0;
            xml_utilities.TabStop = false;
            xml_utilities.Text = "scrollableControl1";
            // 
            // xml_Backup
            // 
            xml_Backup.Dock = System.Windows.Forms.DockStyle.Fill;
            xml_Backup.Location = new System.Drawing.Point(0, 0);
            xml_Backup.MinimumSize = new System.Drawing.Size(640, 300);
            xml_Backup.Name = "xml_Backup";
            xml_Backup.Size = new System.Drawing.Size(640, 673);
            xml_Backup.TabIndex = 0;
            xml_Backup.TabStop = false;
            xml_Backup.OnStartAction += new TelbeNix.ActionEventHandler(xmlWizardControl_OnStartAction);
            xml_Backup.OnFinishAction += new TelbeNix.ActionEventHandler(xmlWizardControl_OnFinishAction);
            xml_Backup.OnStopActions += new TelbeNix.ActionEventHandler(xmlWizardControl_OnStopActions);
            // 
            // xml_Restore
            // 
            xml_Restore.Dock = System.Windows.Forms.DockStyle.Fill;
            xml_Restore.Location = new System.Drawing.Point(0, 0);
            xml_Restore.MinimumSize = new System.Drawing.Size(640, 300);
            xml_Restore.Name = "xml_Restore";
            xml_Restore.Size = new System.Drawing.Size(640, 673);
            xml_Restore.TabIndex = 0;
            xml_Restore.TabStop = false;
            xml_Restore.OnStartAction += new TelbeNix.ActionEventHandler(xmlWizardControl_OnStartAction);
            xml_Restore.OnFinishAction += new TelbeNix.ActionEventHandler(xmlWizardControl_OnFinishAction);
            xml_Restore.OnStopActions += new TelbeNix.ActionEventHandler(xmlWizardControl_OnStopActions);
            // 
            // license
            // 
            license.Controls.Add(licenseControl);
            license.Dock = System.Windows.Forms.DockStyle.Fill;
            license.Location = new System.Drawing.Point(0, 0);
            license.Name = "license";
            license.Size = new System.Drawing.Size(602, 673);
            license.TabIndex = 0;
            license.TabStop = false;
            license.Text = "license";
            // 
            // licenseControl
            // 
            licenseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            licenseControl.Location = new System.Drawing.Point(0, 0);
            licenseControl.MinimumSize = new System.Drawing.Size(560, 320);
            licenseControl.Name = "licenseControl";
            licenseControl.Size = new System.Drawing.Size(602, 673);
            licenseControl.TabIndex = 48;
            // 
            // licenses
            // 
            this.licenses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licenses.Location = new System.Drawing.Point(0, 0);
            this.licenses.Name = "licenses";
            this.licenses.Size = new System.Drawing.Size(602, 474);
            this.licenses.TabIndex = 0;
            // 
            // logs
            // 
            logs.Controls.Add(line_Log);
            logs.Controls.Add(ll_ViewErrorLog);
            logs.Controls.Add(ll_ClearErrorLog);
            logs.Controls.Add(ll_ViewCommandLog);
            logs.Controls.Add(ll_ViewLocalLogFolder);
            logs.Controls.Add(ll_ClearCommandLog);
            logs.Dock = System.Windows.Forms.DockStyle.Fill;
            logs.Location = new System.Drawing.Point(0, 0);
            logs.Name = "logs";
            logs.Size = new System.Drawing.Size(602, 673);
            logs.TabIndex = 0;
            logs.TabStop = false;
            logs.Text = "scrollableControl1";
            // 
            // obbenix_database
            // 
            obbenix_database.Controls.Add(toolStripDB);
            obbenix_database.Dock = System.Windows.Forms.DockStyle.Fill;
            obbenix_database.Location = new System.Drawing.Point(0, 0);
            obbenix_database.Name = "obbenix_database";
            obbenix_database.Size = new System.Drawing.Size(602, 673);
            obbenix_database.TabIndex = 0;
            obbenix_database.TabStop = false;
            obbenix_database.Text = "scrollableControl1";
            // 
            // toolStripDB
            // 
            toolStripDB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsbtn_Refresh,
            toolStripSeparator2,
            tsdb_Management,
            toolStripSeparator3,
            tsdb_Tools});
            toolStripDB.Location = new System.Drawing.Point(0, 0);
            toolStripDB.Name = "toolStripDB";
            toolStripDB.Size = new System.Drawing.Size(602, 25);
            toolStripDB.TabIndex = 1;
            toolStripDB.Text = "toolStripDB";
            // 
            // tsbtn_Refresh
            // 
            tsbtn_Refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            tsbtn_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbtn_Refresh.Image")));
            tsbtn_Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbtn_Refresh.Name = "tsbtn_Refresh";
            tsbtn_Refresh.Size = new System.Drawing.Size(50, 22);
            tsbtn_Refresh.Text = "Refresh";
            tsbtn_Refresh.TextID = -1;
            tsbtn_Refresh.UseSelfToolTip = false;
            tsbtn_Refresh.Click += new System.EventHandler(tsbtn_Refresh_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsdb_Management
            // 
            tsdb_Management.CanVisible = true;
            tsdb_Management.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            tsdb_Management.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mi_ManageSQLServers,
            mi_RegisterNewDatabase});
            tsdb_Management.Image = ((System.Drawing.Image)(resources.GetObject("tsdb_Management.Image")));
            tsdb_Management.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsdb_Management.Name = "tsdb_Management";
            tsdb_Management.Size = new System.Drawing.Size(91, 22);
            tsdb_Management.Text = "Management";
            tsdb_Management.TextID = -1;
            // 
            // mi_ManageSQLServers
            // 
            mi_ManageSQLServers.Name = "mi_ManageSQLServers";
            mi_ManageSQLServers.Size = new System.Drawing.Size(194, 22);
            mi_ManageSQLServers.Text = "Manage SQL Servers";
            mi_ManageSQLServers.TextID = -1;
            mi_ManageSQLServers.Click += new System.EventHandler(mi_ManageSQLServers_Click);
            // 
            // mi_RegisterNewDatabase
            // 
            mi_RegisterNewDatabase.Name = "mi_RegisterNewDatabase";
            mi_RegisterNewDatabase.Size = new System.Drawing.Size(194, 22);
            mi_RegisterNewDatabase.Text = "Register New Database";
            mi_RegisterNewDatabase.TextID = -1;
            mi_RegisterNewDatabase.Click += new System.EventHandler(mi_RegisterNewDatabase_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsdb_Tools
            // 
            tsdb_Tools.CanVisible = true;
            tsdb_Tools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            tsdb_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mi_ClientMigration,
            toolStripSeparator4,
            mi_ExportSettings,
            mi_ImportSettings});
            tsdb_Tools.Image = ((System.Drawing.Image)(resources.GetObject("tsdb_Tools.Image")));
            tsdb_Tools.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsdb_Tools.Name = "tsdb_Tools";
            tsdb_Tools.Size = new System.Drawing.Size(48, 22);
            tsdb_Tools.Text = "Tools";
            tsdb_Tools.TextID = -1;
            // 
            // mi_ClientMigration
            // 
            mi_ClientMigration.Name = "mi_ClientMigration";
            mi_ClientMigration.Size = new System.Drawing.Size(160, 22);
            mi_ClientMigration.Text = "Client migration";
            mi_ClientMigration.TextID = -1;
            mi_ClientMigration.Click += new System.EventHandler(mi_ClientMigration_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // mi_ExportSettings
            // 
            mi_ExportSettings.Name = "mi_ExportSettings";
            mi_ExportSettings.Size = new System.Drawing.Size(160, 22);
            mi_ExportSettings.Text = "Export Settings";
            mi_ExportSettings.TextID = -1;
            mi_ExportSettings.Click += new System.EventHandler(mi_ExportSettings_Click);
            // 
            // mi_ImportSettings
            // 
            mi_ImportSettings.Name = "mi_ImportSettings";
            mi_ImportSettings.Size = new System.Drawing.Size(160, 22);
            mi_ImportSettings.Text = "Import Settings";
            mi_ImportSettings.TextID = -1;
            mi_ImportSettings.Click += new System.EventHandler(mi_ImportSettings_Click);
            // 
            // db_Backup
            // 
            db_Backup.Location = new System.Drawing.Point(0, 0);
            db_Backup.Name = "db_Backup";
            db_Backup.Size = new System.Drawing.Size(0, 0);
            db_Backup.TabIndex = 0;
            // 
            // db_Restore
            // 
            db_Restore.Location = new System.Drawing.Point(0, 0);
            db_Restore.Name = "db_Restore";
            db_Restore.Size = new System.Drawing.Size(0, 0);
            db_Restore.TabIndex = 0;
            // 
            // loginViaCertificate
            // 
            loginViaCertificate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
            loginViaCertificate.Controls.Add(loginViaCertSettingsControl);
            loginViaCertificate.Controls.Add(lineLoginViaCertificate);
            loginViaCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            loginViaCertificate.Location = new System.Drawing.Point(0, 0);
            loginViaCertificate.Name = "loginViaCertificate";
            loginViaCertificate.Size = new System.Drawing.Size(602, 673);
            loginViaCertificate.TabIndex = 0;
            loginViaCertificate.TabStop = false;
            loginViaCertificate.Text = "loginViaCertificate";
            // 
            // loginViaCertSettingsControl
            // 
            loginViaCertSettingsControl.Dock = System.Windows.Forms.DockStyle.Top;
            loginViaCertSettingsControl.Location = new System.Drawing.Point(0, 18);
            loginViaCertSettingsControl.MaximumSize = new System.Drawing.Size(650, 112);
            loginViaCertSettingsControl.MinimumSize = new System.Drawing.Size(650, 112);
            loginViaCertSettingsControl.Name = "loginViaCertSettingsControl";
            loginViaCertSettingsControl.Size = new System.Drawing.Size(650, 112);
            loginViaCertSettingsControl.TabIndex = 0;
            // 
            // lineLoginViaCertificate
            // 
            lineLoginViaCertificate.Caption = "Login Via Certificate";
            lineLoginViaCertificate.Dock = System.Windows.Forms.DockStyle.Top;
            lineLoginViaCertificate.ForeColor = System.Drawing.Color.Blue;
            lineLoginViaCertificate.LineColor = System.Drawing.Color.Black;
            lineLoginViaCertificate.LineOrientation = PelriDor.LineOrientation.Horizontal;
            lineLoginViaCertificate.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            lineLoginViaCertificate.LineWidth = 1;
            lineLoginViaCertificate.Location = new System.Drawing.Point(0, 0);
            lineLoginViaCertificate.Name = "lineLoginViaCertificate";
            lineLoginViaCertificate.Size = new System.Drawing.Size(602, 18);
            lineLoginViaCertificate.Text = "Login Via Certificate";
            lineLoginViaCertificate.TextID = 0;
            lineLoginViaCertificate.UseMargin = false;
            // 
            // users
            // 
            users.BackColor = System.Drawing.SystemColors.Control;
            users.Dock = System.Windows.Forms.DockStyle.Fill;
            users.Location = new System.Drawing.Point(0, 0);
            users.Name = "users";
            users.Size = new System.Drawing.Size(602, 474);
            users.TabIndex = 0;
            // 
            // userGroups
            // 
            userGroups.BackColor = System.Drawing.SystemColors.Control;
            userGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            userGroups.Location = new System.Drawing.Point(0, 0);
            userGroups.Name = "userGroups";
            userGroups.Size = new System.Drawing.Size(602, 474);
            userGroups.TabIndex = 0;
            // 
            // clients
            // 
            clients.BackColor = System.Drawing.SystemColors.Control;
            clients.Dock = System.Windows.Forms.DockStyle.Fill;
            clients.Location = new System.Drawing.Point(0, 0);
            clients.Name = "clients";
            clients.Size = new System.Drawing.Size(602, 474);
            clients.TabIndex = 0;
            // 
            // connections
            // 
            connections.Dock = System.Windows.Forms.DockStyle.Fill;
            connections.Location = new System.Drawing.Point(0, 0);
            connections.Name = "connections";
            connections.Size = new System.Drawing.Size(602, 474);
            connections.TabIndex = 0;
            // 
            // commands
            // 
            commands.Controls.Add(gridCommands);
            commands.Dock = System.Windows.Forms.DockStyle.Fill;
            commands.Location = new System.Drawing.Point(0, 0);
            commands.Name = "commands";
            commands.Size = new System.Drawing.Size(602, 673);
            commands.TabIndex = 0;
            commands.TabStop = false;
            commands.Text = "scrollableControl1";
            // 
            // gridCommands
            // 
            gridCommands.ActivateFirstCellOnEnter = true;
            gridCommands.AllowDelete = true;
            gridCommands.AllowDrop = true;
            gridCommands.AllowFiltering = true;
            gridCommands.AllowMultiSelect = true;
            gridCommands.BackColor = System.Drawing.Color.White;
            gridCommands.BorderColor = System.Drawing.Color.Black;
            gridCommands.CanAddNewRow = true;
            gridCommands.CanSearch = false;
            gridCommands.ColumnBackColor = System.Drawing.Color.LightGray;
            gridCommands.ConfigActive = true;
            gridCommands.ConfirmDelete = true;
            gridCommands.CopyCellVisibleWhenCreateNewRow = false;
            gridCommands.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            gridCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            gridCommands.DoNotShowCaptionCreateNewRow = false;
            gridCommands.FirstVisibleRowNumber = 0;
            gridCommands.LineColor = System.Drawing.Color.LightGray;
            gridCommands.Location = new System.Drawing.Point(0, 0);
            gridCommands.Name = "gridCommands";
            gridCommands.ReadOnly = false;
            gridCommands.RowsCount = 0;
            gridCommands.RowsCountToSendRequest = 5;
            gridCommands.ShowExportExcel = true;
            gridCommands.Size = new System.Drawing.Size(602, 673);
            gridCommands.Sortable = true;
            gridCommands.TabIndex = 1;
            gridCommands.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            gridCommands.VirtualSorting = false;
            // 
            // automation
            // 
            automation.Dock = System.Windows.Forms.DockStyle.Fill;
            automation.Location = new System.Drawing.Point(0, 0);
            automation.Name = "automation";
            automation.Size = new System.Drawing.Size(602, 673);
            automation.TabIndex = 0;
            automation.TabStop = false;
            automation.Text = "scrollableControl1";
            // 
            // bizbus
            // 
            bizbus.Controls.Add(chb_BizBusIntegration);
            bizbus.Controls.Add(lineBizBus);
            bizbus.Controls.Add(control_BizBusRegistration);
            bizbus.Dock = System.Windows.Forms.DockStyle.Fill;
            bizbus.Location = new System.Drawing.Point(0, 0);
            bizbus.Name = "bizbus";
            bizbus.Size = new System.Drawing.Size(602, 673);
            bizbus.TabIndex = 0;
            bizbus.TabStop = false;
            bizbus.Text = "bizbus";
            // 
            // chb_BizBusIntegration
            // 
            chb_BizBusIntegration.AutoSize = true;
            chb_BizBusIntegration.Location = new System.Drawing.Point(9, 25);
            chb_BizBusIntegration.Name = "chb_BizBusIntegration";
            chb_BizBusIntegration.Size = new System.Drawing.Size(110, 17);
            chb_BizBusIntegration.TabIndex = 15;
            chb_BizBusIntegration.TabStop = false;
            chb_BizBusIntegration.Text = "BizBus integration";
            chb_BizBusIntegration.TextID = 0;
            chb_BizBusIntegration.UseVisualStyleBackColor = true;
            chb_BizBusIntegration.CheckedChanged += new System.EventHandler(chb_BizBusIntegration_CheckedChanged);
            // 
            // lineBizBus
            // 
            lineBizBus.Caption = "BizBus";
            lineBizBus.Dock = System.Windows.Forms.DockStyle.Top;
            lineBizBus.ForeColor = System.Drawing.Color.Blue;
            lineBizBus.LineColor = System.Drawing.Color.Black;
            lineBizBus.LineOrientation = PelriDor.LineOrientation.Horizontal;
            lineBizBus.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            lineBizBus.LineWidth = 1;
            lineBizBus.Location = new System.Drawing.Point(0, 0);
            lineBizBus.Name = "lineBizBus";
            lineBizBus.Size = new System.Drawing.Size(602, 18);
            lineBizBus.Text = "BizBus";
            lineBizBus.TextID = 0;
            lineBizBus.UseMargin = false;
            // 
            // control_BizBusRegistration
            // 
            control_BizBusRegistration.Location = new System.Drawing.Point(9, 49);
            control_BizBusRegistration.MinimumSize = new System.Drawing.Size(480, 315);
            control_BizBusRegistration.Name = "control_BizBusRegistration";
            control_BizBusRegistration.Size = new System.Drawing.Size(581, 315);
            control_BizBusRegistration.TabIndex = 12;
            control_BizBusRegistration.Visible = false;
            // 
            // automationMaintenance
            // 
            automationMaintenance.Dock = System.Windows.Forms.DockStyle.Fill;
            automationMaintenance.Location = new System.Drawing.Point(0, 0);
            automationMaintenance.Name = "automationMaintenance";
            automationMaintenance.Size = new System.Drawing.Size(602, 673);
            automationMaintenance.TabIndex = 0;
            automationMaintenance.TabStop = false;
            automationMaintenance.Text = "automationMaintenance";
            // 
            // automationClient
            // 
            automationClient.Dock = System.Windows.Forms.DockStyle.Fill;
            automationClient.Location = new System.Drawing.Point(0, 0);
            automationClient.Name = "automationClient";
            automationClient.Size = new System.Drawing.Size(602, 673);
            automationClient.TabIndex = 0;
            automationClient.TabStop = false;
            automationClient.Text = "automationClient";
            // 
            // automationReport
            // 
            automationReport.Dock = System.Windows.Forms.DockStyle.Fill;
            automationReport.Location = new System.Drawing.Point(0, 0);
            automationReport.Name = "automationReport";
            automationReport.Size = new System.Drawing.Size(602, 673);
            automationReport.TabIndex = 0;
            automationReport.TabStop = false;
            automationReport.Text = "automationReport";
            // 
            // menuStrip
            // 
            menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            miFile,
            miOptions,
            miHelp});
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(848, 24);
            menuStrip.TabIndex = 0;
            menuStrip.Text = "menuStrip";
            menuStrip.TextID = -1;
            // 
            // miFile
            // 
            miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            miNewLogin,
            toolStripSeparator1,
            miExit});
            miFile.Name = "miFile";
            miFile.Size = new System.Drawing.Size(37, 20);
            miFile.Text = "File";
            miFile.TextID = -1;
            // 
            // miNewLogin
            // 
            miNewLogin.Name = "miNewLogin";
            miNewLogin.Size = new System.Drawing.Size(128, 22);
            miNewLogin.Text = "New login";
            miNewLogin.TextID = -1;
            miNewLogin.Click += new System.EventHandler(this.miDisconnect_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(125, 6);
            // 
            // miExit
            // 
            miExit.Name = "miExit";
            miExit.Size = new System.Drawing.Size(128, 22);
            miExit.Text = "Exit";
            miExit.TextID = -1;
            miExit.Click += new System.EventHandler(miExit_Click);
            // 
            // miOptions
            // 
            miOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            miAutoStart});
            miOptions.Name = "miOptions";
            miOptions.Size = new System.Drawing.Size(61, 20);
            miOptions.Text = "Options";
            miOptions.TextID = -1;
            // 
            // miAutoStart
            // 
            miAutoStart.CheckOnClick = true;
            miAutoStart.Name = "miAutoStart";
            miAutoStart.Size = new System.Drawing.Size(242, 22);
            miAutoStart.Text = "Start Agent on Windows startup";
            miAutoStart.TextID = -1;
            miAutoStart.Click += new System.EventHandler(miAutoStart_Click);

            // 
            // miHelp
            // 
            miHelp.Name = "miHelp";
            miHelp.Size = new System.Drawing.Size(44, 20);
            miHelp.Text = "Help";
            miHelp.TextID = -1;
            miHelp.Click += new System.EventHandler(miHelp_Click);

            //
            // applyInfoProvider
            //            
            applyInfoProvider.ContainerControl = this;
            applyInfoProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("applyInfoProvider.Icon")));

            // 
            // TzFormMain
            // 
            AcceptButton = btn_Save;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(848, 761);
            Controls.Add(treeViewPanel);
            Controls.Add(panelButtons);
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStrip;
            MinimumSize = new System.Drawing.Size(864, 800);
            Name = "TzFormMain";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "AlmeDex";
            TopMost = true;
            panelSysPassword.ResumeLayout(false);
            panelSysPassword.PerformLayout();
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGrid)).EndInit();
            panelButtons.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            fenvavik.ResumeLayout(false);
            panelUpdates.ResumeLayout(false);
            panelArchive.ResumeLayout(false);
            panelArchive.PerformLayout();
            panelStateManagement.ResumeLayout(false);
            panelStateManagement.PerformLayout();
            panelInformation.ResumeLayout(false);
            panelInformation.PerformLayout();
            network_settings.ResumeLayout(false);

            // pnl_RestApi
            pnl_RestApi.ResumeLayout(false);
            pnl_RestApi.PerformLayout();
            panelRestApi.ResumeLayout(false);
            panelRestApi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbConnectionQrCode).EndInit();

            panelSSLConnection.ResumeLayout(false);
            panelSSLConnection.PerformLayout();
            panelNetworkSettings.ResumeLayout(false);
            panelNetworkSettings.PerformLayout();
            system_login.ResumeLayout(false);
            panelSSLCertificate.ResumeLayout(false);
            panelSSLCertificate.PerformLayout();
            panelSystemLogin.ResumeLayout(false);
            panelSystemLogin.PerformLayout();
            xml_utilities.ResumeLayout(false);
            license.ResumeLayout(false);
            logs.ResumeLayout(false);
            obbenix_database.ResumeLayout(false);
            obbenix_database.PerformLayout();
            toolStripDB.ResumeLayout(false);
            toolStripDB.PerformLayout();
            loginViaCertificate.ResumeLayout(false);
            commands.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridCommands)).EndInit();
            bizbus.ResumeLayout(false);
            bizbus.PerformLayout();
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(applyInfoProvider)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private Line lineStateManagement;
        private Button btn_State;
        private ImageList stateImages;
        private TzButton btn_Start;
        private ImageList btnImages;
        private TzButton btn_Stop;
        private TzLabel lbl_Start;
        private TzLabel lbl_Stop;

        private TzCheckBox chb_OnlySSL;
        private TzButton lbl_ChangeCertificate;
        private TzButton lbl_ViewCertificate;
        private TzCheckBox chb_UseSSLServer;
        private Line line_SSL;

        private TzButton ll_ViewArchive;
        private TzButton ll_SetArchivePath;
        private TzButton ll_ViewLocalLogFolder;
        private TzButton ll_ClearCommandLog;
        private TzButton ll_ViewCommandLog;
        private TzButton ll_ClearErrorLog;
        private TzButton ll_ViewErrorLog;
        private TzButton btn_SetSetupFile;
        private TzButton ll_UpdateObbenix;
        private TzButton ll_XMLRestore;
        private TzButton ll_XMLBackup;
        private Line line_Archive;
        private Line line_Log;
        private Line line_Updates;
        private Line line_XMLUtilies;

        private TzTextBox tb_SysLogin;
        private TzButton btn_ChangeSysPassword;
        private TzTextBox tb_DBVersion;
        private TzLabel lbl_DBVersion;
        private TzTextBox tb_ObbenixVersion;
        private TzLabel lbl_ObbenixVersion;
        private Line line_Information;
        private Line lineNetworkSettings;
        private TzCheckBox chb_AgentRemoteConnections;
        private Line lineSystemLogin;
        private TzTextBox tb_Port;
        private TzLabel lbl_Port;
        private TzLabel lbl_IP;
        private System.Windows.Forms.ComboBox cb_IP;

        private System.Windows.Forms.Panel panelSysPassword;
        private PelriDor.TzLabel lbl_VerifyNewSysPassword;
        private PelriDor.TzLabel lbl_NewSysPassword;
        private TzButton btn_SysCancel;
        private TzButton btn_SysOK;
        private PelriDor.TzTextBox tb_VerifyNewSysPassword;
        private PelriDor.TzTextBox tb_NewSysPassword;
        private PelriDor.TzLabel lbl_SysPassword;
        private PelriDor.TzTextBox tb_SysPassword;
        private System.Windows.Forms.SplitContainer splitContainer;
        private TzButton btn_ExecuteQuery;
        private System.Windows.Forms.RichTextBox rtb_SqlQuery;
        private System.Windows.Forms.DataGridView dataGrid;
        private PelriDor.TzButton btn_Apply;
        private System.Windows.Forms.Panel panelButtons;
        private PelriDor.TzButton btn_Save;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzStatusStrip statusStrip;
        private PelriDor.TzToolStripStatusLabel tsi_Server;
        private System.Windows.Forms.ToolStripSeparator separatorServer;
        private PelriDor.TzToolStripButton tsb_Break;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBreak;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel tsl_Version;
        private TreeViewPanel treeViewPanel;
        private System.Windows.Forms.ScrollableControl fenvavik;
        private System.Windows.Forms.ScrollableControl network_settings;
        private System.Windows.Forms.ScrollableControl system_login;
        private System.Windows.Forms.ScrollableControl xml_utilities;
        private System.Windows.Forms.ScrollableControl license;
        private IxtaVik.TzControlLicenseInfo licenseControl;
        private System.Windows.Forms.ScrollableControl logs;
        private System.Windows.Forms.ScrollableControl obbenix_database;
        private System.Windows.Forms.ScrollableControl loginViaCertificate;
        private AlmeDex.Controls.LoginViaCertSettingsControl loginViaCertSettingsControl;
        private PelriDor.Line lineLoginViaCertificate;
        private PelriDor.TzCheckBox chb_AllowMelroVikServices;
        private PelriDor.Line line_OnlineServices;

        private TzBackupDBControl db_Backup;
        private TzRestoreDBControl db_Restore;
        private TelbeNix.ObbenixInstancesControl instances_management;
        private PelriDor.TzToolStripButton tsbtn_Refresh;
        private PelriDor.TzToolStripDropDownButton tsdb_Management;
        private PelriDor.TzToolStripDropDownButton tsdb_Tools;
        private PelriDor.TzMenuItem mi_ManageSQLServers;
        private PelriDor.TzMenuItem mi_RegisterNewDatabase;
        private PelriDor.TzMenuItem mi_ClientMigration;
        private PelriDor.TzMenuItem mi_ExportSettings;
        private PelriDor.TzMenuItem mi_ImportSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private PelriDor.TzButton btn_SwitchVersion;
        private PelriDor.TzCheckBox chb_SendSystemInfo;
        private TelbeNix.UserManagement.UserListControl users;
        private TelbeNix.UserManagement.UserGroupsListControl userGroups;
        private TelbeNix.UserManagement.ClientListControl clients;
        private TelbeNix.UserManagement.ActiveConnectionsControl connections;
        private TelbeNix.UserManagement.LicenseManagementControl licenses;
        private System.Windows.Forms.Panel panelNetworkSettings;
        private System.Windows.Forms.Panel panelSystemLogin;
        private System.Windows.Forms.Panel panelSSLCertificate;
        private Line line_SSLCertificate;
        private TzLabel lbl_SysLogin;
        private TelbeNix.TzXMLWizardBackupControl xml_Backup;
        private TelbeNix.TzXMLWizardRestoreControl xml_Restore;
        private Panel panelArchive;
        private TzLabel lbl_ArchivePath;
        private TextBox tb_ArchivePath;
        private Panel panelStateManagement;
        private Panel panelInformation;
        private Panel panelUpdates;
        private TzCheckBox chb_SAUseSSL;
        private TzButton btn_CAViewCert;
        private TzButton btn_SAChangeCert;
        private System.Windows.Forms.ToolStrip toolStripDB;
        private ScrollableControl commands;
        private TzGrid gridCommands;
        private ScrollableControl automation;
        private ScrollableControl automationMaintenance;
        private ScrollableControl automationClient;
        private ScrollableControl automationReport;
        private Panel pnl_RestApi;
        private Panel panelRestApi;
        private TzLabel lbl_RestIPAddress;
        private TzButton btn_RestApiChangeCertificate;
        private TzButton btn_RestApiViewCertificate;
        private TzLabel lbl_RestApiPort;
        private TzCheckBox chb_HostWebApp;
        private ComboBox cb_RestAddress;
        private TzTextBox tb_RestAPIPort;
        private TzCheckBox chb_UseHttps;
        private TzLinkLabel lbl_VisitApiPage;
        private TzButton btn_GetToken;
        private TzLinkLabel lbl_VisitWebApp;
        private TextBox tb_ExternalUrl;
        private PictureBox pbConnectionQrCode;
        private TzCheckBox chb_HostRestApi;
        private TzLabel lbl_ExternalUrl;
        private Line line_RestApi;
        private Panel panelSSLConnection;
        private TzCheckBox chb_CertificateRevocation;
        private ScrollableControl bizbus;
        private BizBusSettingsControl control_BizBusRegistration;
        private TzCheckBox chb_BizBusIntegration;
        private Line lineBizBus;
        private TzMenuStrip menuStrip;
        private TzMenuItem miFile;
        private TzMenuItem miNewLogin;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private TzMenuItem miExit;
        private TzMenuItem miOptions;
        private TzMenuItem miAutoStart;
        private TzMenuItem miHelp;
        private System.Windows.Forms.ErrorProvider applyInfoProvider;
    }
}
