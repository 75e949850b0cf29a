using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using PelvaTor;
using TelbeNix;

namespace AlmeDex {
  public partial class TzFormMain : TzForm {
    private TzServerAgent agent;
    private LogViewerControl logViewer;
    private TreeNode node_instances_management;
    private TreeNode node_fenvavik_administration;
    private RenvaVex.AutomationControl automationControl;
    private System.ComponentModel.IContainer components;
    private TzGrid gridDB;
    private TzMenuItem mi_AbortCommand;
    [TzConfigItem]
    public int SplitterDistance {
      get {
        if (treeViewPanel != null)
          splitterDistance = treeViewPanel.SplitterDistance;
        return splitterDistance;
      }
      set {
        splitterDistance = value;
        TryToSetSplitterDistance();
      }
    }
    public override TzHelpTopic HelpTopic {
      get {
        return TzHelpTopic.ID_SERVER_AGENT_LOG_SETTINGS;
      }
    }

    public TzFormMain() : base() {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }
    public TzFormMain(TzServerAgent agent)
      : base(false, true) {
      this.agent = agent;
     _withTaskManager = true;
      InitForm();
    }

    protected override void InitForm() {
      base.InitForm();
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
      lockControls.Lock();
      AbortEnabled(agent.IsProcessing);

      panelSysPassword.Visible = false;

      tsi_Server.Click += tsi_Server_Click;
      IxtaVik.TzLocalizationString version = new TzLocalizationVersionString();
      tsl_Version.Text = version.Text;
      tsb_Break.Image = agent.StopIcon.ToBitmap();

      
      logViewer = new LogViewerControl(new ServerLogRetreiver(agent));
      this.treeViewPanel.Panels.Add(logViewer);
      licenseControl.manager = agent;
      instances_management.Visible = false;
      instances_management.manager = agent;
      instances_management.OnRemoveInstance += instances_management_OnRemoveInstance;
      instances_management.OnSetInstance += instances_management_OnSetInstance;
      instances_management.OnStopInstance += instances_management_OnStopInstance;

      this.treeViewPanel.BeforeSelectedChanged += new TreeViewCancelEventHandler(treeViewPanel_BeforeSelectedChanged);
      this.treeViewPanel.AfterSelectedChanged += new TreeViewEventHandler(treeViewPanel_AfterSelectedChanged);
      treeViewPanel.SplitContainer.Panel1MinSize = 120;
      treeViewPanel.SplitContainer.Panel2MinSize = 400;
      node_instances_management = treeViewPanel.FindNode("instances_management");
      node_instances_management.Tag = new TelbeNix.EmptyTag(instances_management.RefreshInstances);
      node_fenvavik_administration = treeViewPanel.FindNode("fenvavik_administration");
      node_fenvavik_administration.Tag = new TelbeNix.EmptyTag(instances_management.RefreshInstances);

      node_fenvavik_administration.Nodes.Clear();
      node_fenvavik_administration.Nodes.Add(node_instances_management);

      gridCommands.BeginUpdate();
      gridCommands.Name = "gridCommands";
      gridCommands.CanSearch = true;
      gridCommands.CanAddNewRow = false;
      gridCommands.AllowDelete = false;
      
      TzColumn column = new TzColumn("number", "#");
      column.CaptionID = 284165;
      column.Width = 20;
      column.AllowEdit = false;
      column.AllowSort = true;
      gridCommands.Columns.Add(column);
      

      column = new TzColumn("client", "Client");
      column.CaptionID = 284166;
      column.Width = 200;
      column.AllowEdit = false;
      column.AllowSort = true;
      gridCommands.Columns.Add(column);
      column = new TzColumn("info", TzLocalization.Localize("ID_GRID_COL_INFO"));
      column.Width = 200;
      column.AllowEdit = false;
      column.AllowSort = true;
      gridCommands.Columns.Add(column);
      column = new TzColumn("cmd", "CMD");
      column.CaptionID = 284279;
      column.Width = 260;
      column.AllowEdit = false;
      column.AllowSort = true;
      column.Visible = false;
      gridCommands.Columns.Add(column);
      column = new TzColumn("command", "Command");
      column.CaptionID = 284167;
      column.Width = 260;
      column.AllowEdit = false;
      column.AllowSort = true;
      column.Visible = true;
      gridCommands.Columns.Add(column);
      TzGridDatePicker dtPicker = new TzGridDatePicker();
      dtPicker.DateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
      column = new TzColumn("startTime", "Start Time");
      column.CaptionID = 284168;
      column.Width = 120;
      column.AllowEdit = false;
      column.AllowSort = true;
      column.EditControl = dtPicker;
      gridCommands.Columns.Add(column);


      column = new TzColumn("stopTime", "Stop Time");
      column.CaptionID = 284169;
      column.Width = 120;
      column.AllowEdit = false;
      column.AllowSort = true;      
      column.EditControl = dtPicker;
      gridCommands.Columns.Add(column);
      column = new TzColumn("res", "Result");
      column.CaptionID = 284181;
      column.Width = 260;
      column.AllowEdit = false;
      column.AllowSort = true;
      column.Visible = false;
      gridCommands.Columns.Add(column);
      column = new TzColumn("result", "Result");
      column.CaptionID = 284181;
      column.Width = 260;
      column.AllowEdit = false;
      column.AllowSort = true;
      column.Visible = true;
      gridCommands.Columns.Add(column);
      gridCommands.EndUpdate();

      mi_AbortCommand = new TzMenuItem("Abort command");
      mi_AbortCommand.Localize("ID_ABORT_COMMAND");
      mi_AbortCommand.Click += mi_AbortCommand_Click;
      gridCommands.ContextMenuOpening += gridCommands_ContextMenuOpening;
      gridCommands.AddMenuItem(mi_AbortCommand, TzContextMenuItemEnabled.OnDataChanged);


      gridDB = new TzGrid();
      gridDB.Name = "gridDB";
      column = new TzColumn("num", "#");
      column.Width = 30;
      gridDB.Columns.Add(column);
      TzGridTextButton gbtn;
      gbtn = new TzGridTextButton();
      gbtn.Text = "...";
      gbtn.ButtonClicked += new System.EventHandler(gbtn_Click);
      column = new TzColumn("database", "SQL Database");
      column.CaptionID = 284303;
      column.Width = 160;
      column.EditControl = gbtn;
      gridDB.Columns.Add(column);
      column = new TzColumn("instance", "SQL Instance");
      column.CaptionID = 284301;
      column.Width = 160;
      gridDB.Columns.Add(column);
      column = new TzColumn("state", "State");
      column.CaptionID = 284324;
      column.Width = 120;
      gridDB.Columns.Add(column);
      TzGridCheckBox gcb;
      gcb = new TzGridCheckBox();
      column = new TzColumn("active", "Active/Inactive");
      column.CaptionID = 284331;
      column.Width = 120;
      column.EditControl = gcb;
      gridDB.Columns.Add(column);
      gbtn = new TzGridTextButton();
      gbtn.Text = "...";
      gbtn.ButtonClicked += new System.EventHandler(gbtnUsers_Click);
      column = new TzColumn("countUsers", "Count users");
      column.CaptionID = 284332;
      column.Width = 80;
      column.EditControl = gbtn;
      gridDB.Columns.Add(column);
      gbtn = new TzGridTextButton();
      gbtn.Text = "...";
      gbtn.ButtonClicked += new System.EventHandler(gbtnClients_Click);
      column = new TzColumn("countClients", "Count clients");
      column.CaptionID = 284333;
      column.Width = 80;
      column.EditControl = gbtn;
      gridDB.Columns.Add(column);
      column = new TzColumn("dbSize", "DB Size");
      column.CaptionID = 284334;
      column.Width = 80;
      gridDB.Columns.Add(column);
      TzGridButton gbtnEx = new TzGridButton();
      gbtnEx.Text = "Reindex/Shrink";
      gbtnEx.LocalizationID = 284335;
      gbtnEx.Click += new EventHandler(gbtnShrinkDB_Click);
      column = new TzColumn("shrinkDB", "Reindex/Shrink DB");
      column.CaptionID = 284336;
      column.Width = 120;
      column.EditControl = gbtnEx;
      column.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      gridDB.Columns.Add(column);
      gbtnEx = new TzGridButton();
      gbtnEx.Text = "Unregister";
      gbtnEx.LocalizationID = 284337;
      gbtnEx.Click += new EventHandler(gbtnUnregisterDB_Click);
      column = new TzColumn("unregisterDB", "Unregister DB");
      column.CaptionID = 284338;
      column.Width = 80;
      column.EditControl = gbtnEx;
      column.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      gridDB.Columns.Add(column);
      gbtnEx = new TzGridButton();
      gbtnEx.Text = "Delete";
      gbtnEx.LocalizationID = 284341;
      gbtnEx.Click += new EventHandler(gbtnDeleteDB_Click);
      column = new TzColumn("deleteDB", "Delete DB");
      column.CaptionID = 284342;
      column.Width = 80;
      column.EditControl = gbtnEx;
      column.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      gridDB.Columns.Add(column);
      ToolStrip topStrip = (ToolStrip)obbenix_database.Controls["toolStripDB"];
      gridDB.CanAddNewRow = false;
      gridDB.AllowMultiSelect = false;
      gridDB.AllowFiltering = true;
      gridDB.CanSearch = true;
      gridDB.AllowDelete = false;
      gridDB.Dock = DockStyle.Fill;
      gridDB.Location = new System.Drawing.Point(0, topStrip.Height + 1);
      gridDB.BeforeRowEdited += GridDB_BeforeRowEdited;
      obbenix_database.Controls.Add(gridDB);
      gridDB.BringToFront();
      PROCESSING = TzLocalization.GetEnumText(TzLocTextEnum.ID_PROCESSING, false);
      CheckDebugControls();

      this.automationControl = new RenvaVex.AutomationControl(this.agent, null, agent.Settings.LoginName);
      this.automationControl.Name = "AutomationControl";
      this.automationControl.Dock = DockStyle.Fill;
      this.automation.Controls.Add(automationControl);
      this.db_Backup.BackupPathChanged += SqlServer_BackupPathChanged;
      this.db_Restore.BackupPathChanged += SqlServer_BackupPathChanged;

      applyInfoProvider.SetIconAlignment(btn_Apply, ErrorIconAlignment.MiddleLeft);
      applyInfoProvider.SetIconPadding(btn_Apply, 0);

      HelpProcessing();
      this.chb_UseSSLServer.CheckedChanged += (s, e) => {
        this.lbl_ViewCertificate.Enabled = this.lbl_ChangeCertificate.Enabled = this.chb_UseSSLServer.Checked;
      };
      this.lockSSL.Lock();
      this.chb_UseSSLServer.Checked = true;
      this.lockSSL.Unlock();
      this.loginViaCertSettingsControl.EnableLoginCertificate = true;
    }
    protected override void DoneForm() {
      base.DoneForm();
    }
    protected override void OnHandleCreated(EventArgs e) {
      base.OnHandleCreated(e);
      if (agent != null) {
        agent.AllowHandle(this);
        agent.ActiveForm = this;
      }
    }
    protected override void OnHandleDestroyed(EventArgs e) {
      if (agent != null) {
        agent.DeniedHandle(this);
        agent.ActiveForm = null;
      }
      base.OnHandleDestroyed(e);
    }

    protected override void Localization() {

      base.Localization();
      this.TextID = 284115; // "Server Agent";
      this.btn_Apply.TextID = 520006; // "Use"
      this.btn_Save.TextID = 520005;
      this.btn_Cancel.TextID = 520001; // Cancel
      this.miFile.TextID = 284246; // "&File";
      this.miOptions.TextID = 284247; // "&Options";
      this.miHelp.TextID = 284248; // "&Help";
      this.miNewLogin.TextID = 284249; // "New &Login ...";
      this.miAutoStart.TextID = 284130; // "Automatically &start AlmeDex after login"
      this.lineNetworkSettings.TextID = 284132; // "Network"
      this.lbl_IP.TextID = 284133; // "IP Address:";
      this.lbl_Port.TextID = 284134; // "Port:";
      this.lineSystemLogin.TextID = 284135;
      this.chb_AgentRemoteConnections.TextID = 284138; // "Allow remote client connections to the AlmeDex"
      this.lineStateManagement.TextID = 284143; // "State Management (tool only)"
      this.lbl_Start.TextID = 284144; // "Start agent from";
      this.lbl_Stop.TextID = 284145; // "Stop agent by Commands";
      this.btn_ExecuteQuery.TextID = 284184; // "&Execute SQL (F5)";
      this.line_Information.TextID = 284199;
      this.lbl_ObbenixVersion.TextID = 284200;
      this.lbl_DBVersion.TextID = 284201;
      this.lbl_SysPassword.TextID = 284202;
      this.lbl_NewSysPassword.TextID = 284203;
      this.lbl_VerifyNewSysPassword.TextID = 284204;
      this.btn_SysOK.TextID = 520000;
      this.btn_SysCancel.TextID = 520001;
      this.btn_ChangeSysPassword.TextID = 284208;
      this.line_Log.TextID = 284209;
      this.lbl_SysLogin.TextID = 284235;
      this.line_XMLUtilies.TextID = 284236;
      this.line_Updates.TextID = 284237;
      this.line_Archive.TextID = 284243;
      this.ll_XMLBackup.TextID = 284205;
      this.ll_XMLRestore.TextID = 284206;
      this.ll_UpdateObbenix.TextID = 284131;
      this.btn_SetSetupFile.TextID = 284222;
      this.ll_ViewErrorLog.TextID = 284210;
      this.ll_ClearErrorLog.TextID = 284211;
      this.ll_ViewCommandLog.TextID = 284214;
      this.ll_ClearCommandLog.TextID = 284215;
      this.ll_ViewLocalLogFolder.TextID = 284239;
      this.ll_ViewArchive.TextID = 284241;
      this.btn_SwitchVersion.Text = TzLocalization.CreateText(161, "Switch to {0}", Environment.Is64BitProcess ? "x86" : "x64");
      this.chb_OnlySSL.TextID = 284250;
      this.chb_UseSSLServer.TextID = 284251;
      this.line_SSL.TextID = 284252;
      this.lbl_ChangeCertificate.TextID = 284253;
      this.lbl_ViewCertificate.TextID = 284254;

      tsb_Break.TextID = 284255;
      this.chb_SAUseSSL.TextID = 284270; // "Use SSL by AlmeDex";
      this.line_SSLCertificate.TextID = 284271; // "SSL Certificate"
      this.btn_CAViewCert.TextID = 284272; // "View certificate"
      this.btn_SAChangeCert.TextID = 284273; // "Change certificate"
      this.miExit.TextID = 284274; // "Exit"

      this.treeViewPanel.LocalizeNode("fenvavik_administration", 284268, "Obbenix Server Administration");
      this.treeViewPanel.LocalizeNode("instances_management", 284269, "Instances Management");

      this.lbl_RestApiPort.TextID = this.lbl_Port.TextID;
      this.lbl_RestIPAddress.TextID = this.lbl_IP.TextID;
      this.btn_RestApiViewCertificate.TextID = this.lbl_ViewCertificate.TextID;
      this.btn_RestApiChangeCertificate.TextID = this.lbl_ChangeCertificate.TextID;
      this.lbl_VisitApiPage.TextID = 284343;
      this.btn_GetToken.TextID = 284344;
      this.chb_UseHttps.TextID = 284345;
      this.lbl_VisitWebApp.TextID = 284346;
      this.tsdb_Management.TextID = 284281;
      this.mi_ClientMigration.TextID = 284282;
      this.mi_ManageSQLServers.TextID = 284283;
      this.mi_RegisterNewDatabase.TextID = 284284;
      this.chb_HostRestApi.TextID = 284285;
      this.chb_HostWebApp.TextID = 284286;
      this.line_RestApi.TextID = 284287;
      this.tsdb_Tools.TextID = 284288;
      this.mi_ExportSettings.TextID = 284289;
      this.mi_ImportSettings.TextID = 284290;
      this.tsbtn_Refresh.TextID = 284347;
      this.lbl_ArchivePath.Localize();
      this.chb_BizBusIntegration.Localize();
      this.lineBizBus.Localize();
      this.line_OnlineServices.Localize();
      this.chb_SendSystemInfo.Localize("ID_SEND_SYS_INFO");
      this.chb_AllowMelroVikServices.Localize("ID_USE_ONLINE_SERVICES");
      this.lineLoginViaCertificate.Localize("ID_LOGIN_VIA_CERTIFICATE");
      this.chb_CertificateRevocation.Localize("ID_CERTIFICATE_REVOCATION");
    }

    protected override void OnShown(EventArgs e) {
      base.OnShown(e);
      TopMost = false;
      TryToSetSplitterDistance();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      switch (keyData) {
        case Keys.Return:
        case Keys.F5:
          if (treeViewPanel.SelectedName == "sql_query" && rtb_SqlQuery.Focused) {
            btn_ExecuteQuery.PerformClick();
            return true;
          }
          break;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    private bool _isSettingsApplied;
    private DateTime _cmdDate = DateTime.MinValue;
    private Dictionary<Guid, TzRow> dictCommandRow = new Dictionary<Guid, TzRow>();

    TzEventLocker lockControls = new TzEventLocker(true);
    TzEventLocker lockSSL = new TzEventLocker(true);
    TzEventLocker lockRestSSL = new TzEventLocker(true);
    TzEventLocker lockSASSL = new TzEventLocker(true);
    private int splitterDistance = 240;
    private bool IsSettingApplied {
      get { return _isSettingsApplied; }
      set {
        _isSettingsApplied = value;
        if (lockControls.Unlocked) {
          if (_isSettingsApplied) {
            applyInfoProvider.SetError(btn_Apply, String.Empty);
            btn_Apply.ForeColor = System.Drawing.SystemColors.ControlText;
          }
          else {
            btn_Apply.ForeColor = System.Drawing.Color.Red;
          }
        }
      }
    }

    private string PROCESSING = "Processing...";
    private Dictionary<string, TzRow> dictInfoRows = new Dictionary<string, TzRow>();
  }
}
