/*
 * A dialog that lists SQL Server instances, tests a login against the chosen one and creates a
 * database there in either the server's folder or a folder the user picks. Each server step hands
 * a worker method, Processing as a tick callback and delay to dmo.Execute. The workers write their
 * output into shared fields: instances, databases and errorMessage, where null means success.
 * StartProcess and EndProcess wrap every Execute call to disable the input groups and show the
 * progress bar. Install chains several steps: connect, list databases, ask before deleting a
 * database of the same name, create, then disconnect.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using IxtaVik;
using PelriDor;

namespace FenvaVik
{
    public class TzFormInstallDB : TzForm
    {
        private TzCheckBox chb_UseSSPI;
        private TzTextBox tb_Password;
        private TzTextBox tb_Login;
        private TzButton btn_Install;
        private TzButton btn_Cancel;
        private TzTextBox tb_DataBase;
        private TzButton btn_RefreshInstances;
        private TzComboBox cb_Instances;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        private TzButton btn_Test;
        private TzLabel lbl_Password;
        private TzLabel lbl_Login;
        private TzGroupBox gb_Instance;
        private TzLabel lbl_Instance;
        private TzGroupBox gb_LoginInfo;
        private TzLabel lbl_DataBase;
        /// <summary>
        /// Gates the enabling of the groups: StartProcess disables them only when Locked reports
        /// true after Lock, and EndProcess re-enables them only when Unlocked reports true after
        /// Unlock.
        /// </summary>
        private TzEventLocker lockPanel = new TzEventLocker(true, null);
        /// <summary>
        /// Filled by GetInstancesCore on each listing and copied into cb_Instances by GetInstances.
        /// </summary>
        private List<InstanceInfo> instances = new List<InstanceInfo>();
        /// <summary>
        /// Holds lowercased names, so Install's existence check ignores case: "OBBENIX" on the
        /// server matches "Obbenix" typed in.
        /// </summary>
        private List<string> databases = new List<string>();
        /// <summary>
        /// Created in OnShown and disposed in DoneForm, so it is null before the form is first
        /// shown; rb_DefaultPath_CheckedChanged allows for this.
        /// </summary>
        private TzSQLManager dmo;
        /// <summary>
        /// StartProcess pushes the status text here and EndProcess pops it back.
        /// </summary>
        private Stack<string> processTexts = new Stack<string>();
        /// <summary>
        /// Reset before each step and read right after dmo.Execute returns to decide whether the
        /// step failed.
        /// </summary>
        private string errorMessage;
        private int delay = 10;
        /// <summary>
        /// Name used to preselect an instance in GetInstances; the first entry in the saved
        /// settings can overwrite it in InitForm.
        /// </summary>
        private string m_Instance;
        /// <summary>
        /// Name handed to DeleteDBCore and InstallCore; Install overwrites it from tb_DataBase
        /// before use.
        /// </summary>
        private string m_DataBase;
        private TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false);
        private string m_AppPath = TzTypesSettings.AppPath;
        private bool useScript = true;
        /// <summary>
        /// Folder reported by the server after a successful connect, or the last folder picked in
        /// the browse dialog.
        /// </summary>
        private string dbPath = String.Empty;
        private string dbDataPath = String.Empty;
        private string dbLogPath = String.Empty;
        private bool isDefPath;
        /// <summary>
        /// Saved by StartProcess while the radios are cleared; null means the default path was
        /// selected, and EndProcess uses it to restore the choice.
        /// </summary>
        private string userPath;
        /// <summary>
        /// True for the first listing, which uses the fast local list; the Refresh button switches
        /// it off to get the full network list.
        /// </summary>
        private bool onlyLocalInstances = true;
        /// <summary>
        /// When false, the Install button only closes the dialog with OK; it can only change in
        /// debug mode, see SetInstallMode.
        /// </summary>
        private bool isInstallDB = true;
        private TzButton btn_ChoicePath;
        private TzGroupBox gb_DBPath;
        private TzTextBox tb_DBPath;
        private Panel panelButtons;
        private TzRadioButton rb_DefaultPath;
        private TzRadioButton rb_UserPath;

        #region Constructors and Destructors

        public TzFormInstallDB()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter writes both the textbox and m_DataBase, but the getter reads only the
        /// textbox, so later typing is what Install sees.
        /// </summary>
        public string DB
        {
            set
            {
                tb_DataBase.Text = value;
                m_DataBase = value;
            }
            get
            {
                return tb_DataBase.Text;
            }
        }

        public string AppPath
        {
            set
            {
                m_AppPath = value;
            }
            get
            {
                return m_AppPath;
            }
        }

        public bool SSPI
        {
            set
            {
                chb_UseSSPI.Checked = value;
            }
            get
            {
                return chb_UseSSPI.Checked;
            }
        }

        /// <summary>
        /// The getter reads the combo text, so a name typed by hand rather than picked is used by
        /// ConnectCore.
        /// </summary>
        public string Instance
        {
            set
            {
                cb_Instances.Text = value;
                m_Instance = value;
            }
            get
            {
                return cb_Instances.Text;
            }
        }

        public string Login
        {
            set
            {
                tb_Login.Text = value;
            }
            get
            {
                return tb_Login.Text;
            }
        }

        public string Password
        {
            set
            {
                tb_Password.Text = value;
            }
            get
            {
                return tb_Password.Text;
            }
        }
        #endregion
        #region Infrastructure

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            // The first saved database entry overrides the defaults used to preselect an instance;
            // the textbox itself is not updated here.
            if (dbSettings.Databases.Count > 0)
            {
                DradeRen db = dbSettings.Databases[0];
                m_Instance = db.Instance;
                m_DataBase = db.Database;
            }
        }

        protected override void DoneForm()
        {
            base.DoneForm();
            if (dmo != null)
            {
                dmo.Dispose();
                dmo = null;
            }
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = (int)TzLocTextEnum.gb_TzInstallDB;
            gb_Instance.TextID = (int)TzLocTextEnum.gb_Instance;
            lbl_Instance.TextID = (int)TzLocTextEnum.lbl_Instance;
            btn_RefreshInstances.TextID = (int)TzLocTextEnum.btn_RefreshInstances;
            lbl_DataBase.TextID = (int)TzLocTextEnum.lbl_DataBase;
            gb_LoginInfo.TextID = (int)TzLocTextEnum.gb_LoginInfo;
            lbl_Login.TextID = (int)TzLocTextEnum.lbl_Login;
            lbl_Password.TextID = (int)TzLocTextEnum.lbl_Password;
            chb_UseSSPI.TextID = (int)TzLocTextEnum.chb_UseSSPI;
            btn_Test.TextID = (int)TzLocTextEnum.btn_Test;
            btn_Install.TextID = (int)TzLocTextEnum.btn_InstallDB;
            btn_Cancel.TextID = (int)TzLocTextEnum.btn_Cancel;
            gb_DBPath.TextID = (int)TzLocTextEnum.gb_DBPath;
            rb_DefaultPath.TextID = (int)TzLocTextEnum.rb_DefaultPath;
            rb_UserPath.TextID = (int)TzLocTextEnum.rb_UserPath;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The designer makes the form TopMost; clearing it after showing keeps later message
            // boxes and the folder dialog from being covered.
            TopMost = false;
            // Lets the form paint before GetInstances runs the server listing.
            Application.DoEvents();
            dmo = new TzSQLManager();
            GetInstances();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // While a query runs, closing only aborts it and cancels the close; the user must
            // close again afterwards.
            if ((dmo != null) && dmo.IsQueryProcessing)
            {
                dmo.AbortQuery();
                e.Cancel = true;
            }
            base.OnClosing(e);
        }
        #endregion

        #region GUI

        private void StartProcess(string text)
        {
            processTexts.Push(toolStripStatusLabel.Text);
            toolStripStatusLabel.Text = text;
            lockPanel.Lock();
            if (lockPanel.Locked)
            {
                gb_Instance.Enabled = false;
                gb_LoginInfo.Enabled = false;
                gb_DBPath.Enabled = false;
                // The path choice is saved before both radios are cleared. EndProcess re-checks
                // one of them, and that real change fires rb_DefaultPath_CheckedChanged, which
                // refreshes tb_DBPath with a server path that may be new.
                userPath = rb_UserPath.Checked ? tb_DBPath.Text : null;
                rb_DefaultPath.Checked = false;
                rb_UserPath.Checked = false;
                toolStripProgressBar.Visible = true;
                toolStripProgressBar.Value = 0;
                Application.DoEvents();
            }
        }

        private void Processing()
        {
            // Wraps instead of reaching Maximum: with Maximum 500, value 498 becomes 499, then 499
            // plus 1 equals 500, so it resets to 0.
            if (toolStripProgressBar.Value + 1 == toolStripProgressBar.Maximum)
            {
                toolStripProgressBar.Value = 0;
            }
            else
            {
                toolStripProgressBar.Value += 1;
            }
            Application.DoEvents();
        }

        private void EndProcess()
        {
            if (this.processTexts.Count > 0)
            {
                toolStripStatusLabel.Text = processTexts.Pop();
            }
            lockPanel.Unlock();
            if (lockPanel.Unlocked)
            {
                gb_Instance.Enabled = true;
                gb_LoginInfo.Enabled = true;
                gb_DBPath.Enabled = true;
                if (userPath != null)
                {
                    rb_UserPath.Checked = true;
                    tb_DBPath.Text = userPath;
                }
                else
                {
                    rb_DefaultPath.Checked = true;
                }
                toolStripProgressBar.Visible = false;
                // When fully unlocked, the label is cleared after the popped text was put back.
                toolStripStatusLabel.Text = null;
            }
        }
        #endregion

        private void GetInstances()
        {
            cb_Instances.Items.Clear();
            cb_Instances.Text = String.Empty;
            errorMessage = null;
            StartProcess(TzLocalization.CreateText((int)TzLocTextEnum.GetInstances, "Get Instances"));
            dmo.Execute(GetInstancesCore, Processing, delay);
            EndProcess();
            // On failure the combo stays empty and no instance is selected.
            if (errorMessage != null)
            {
                IxtaVik.TzUtils.ShowMessage(this, TzLocTextEnum.ALER_ERROR, errorMessage, MessageBoxIcon.Warning);
                return;
            }
            foreach (InstanceInfo info in instances)
            {
                int index = cb_Instances.Items.Add(info);
                // Matches the remembered name without regard to case; if several match, the last
                // one stays selected. Setting SelectedIndex raises SelectedIndexChanged, which
                // connects to that instance.
                if (TzIxtaVikHelper.EqualNoCase(info.Name, m_Instance, false))
                {
                    cb_Instances.SelectedIndex = index;
                }
            }
            // Falls back to the first listed instance, which also triggers a connect.
            if ((cb_Instances.SelectedItem == null) && (cb_Instances.Items.Count > 0))
            {
                cb_Instances.SelectedIndex = 0;
            }
        }

        private void GetInstancesCore(Object obj)
        {
            instances.Clear();
            errorMessage = null;
            List<string> items = onlyLocalInstances ? dmo.FastListAvailableSQLServers() : dmo.ListAvailableSQLServers();
            foreach (string item in items)
            {
                InstanceInfo info = new InstanceInfo(item);
                instances.Add(info);
            }
        }

        private void GetDatabasesCore(Object obj)
        {
            databases.Clear();
            List<string> items = dmo.ListInstalledDatabases(false);
            foreach (string item in items)
            {
                databases.Add(item.ToLower());
            }
        }

        private Boolean Install()
        {
            // Connect shows its own warning on failure, so this method just returns false.
            Connect(false);
            if (!dmo.IsConnected)
            {
                return false;
            }
            try
            {
                useScript = true;
                m_DataBase = tb_DataBase.Text.Trim();
                isDefPath = rb_DefaultPath.Checked;
                // Builds the file paths from the folder box and DB, the database text as typed.
                // For example, folder "D:\Data" and DB "Obbenix" give "D:\Data\Obbenix.mdf" and
                // "D:\Data\Obbenix_Log.ldf".
                dbDataPath = Path.Combine(tb_DBPath.Text.Trim(), DB + ".mdf");
                dbLogPath = Path.Combine(tb_DBPath.Text.Trim(), DB + "_Log.ldf");
                StartProcess(TzLocalization.CreateText((int)TzLocTextEnum.GetDatabases, "Get Databases"));
                dmo.Execute(GetDatabasesCore, Processing, delay);
                EndProcess();
                // Compares in lowercase against the lowercased list, so a name differing only in
                // case counts as existing.
                if (databases.Contains(m_DataBase.ToLower()))
                {
                    if (MessageBox.Show(this,
                        TzLocalization.GetEnumText(TzLocTextEnum.ASK_DELETE_DB, false),
                        TzLocalization.GetEnumText(TzLocTextEnum.InstallDB, false),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        // Declining leaves the existing database alone. In debug mode it also
                        // switches the buttons to OK and Copy To Clipboard.
                        SetInstallMode(false);
                        return false;
                    }
                    errorMessage = null;
                    // Deletion uses the untrimmed textbox text, whereas the existence check above
                    // used the trimmed name.
                    m_DataBase = tb_DataBase.Text;
                    StartProcess(TzLocalization.GetEnumText(TzLocTextEnum.DeleteDB, false));
                    dmo.Execute(DeleteDBCore, Processing, delay);
                    EndProcess();
                    if (errorMessage != null)
                    {
                        TzUtils.ShowMessage(this, TzLocTextEnum.DeleteDB, errorMessage, MessageBoxIcon.Error);
                        return false;
                    }
                }
                errorMessage = null;
                StartProcess(TzLocalization.GetEnumText(TzLocTextEnum.CreateDB, false));
                dmo.Execute(InstallCore, Processing, delay);
                EndProcess();
                if (errorMessage != null)
                {
                    TzUtils.ShowMessage(this, TzLocTextEnum.CreateDB, errorMessage, MessageBoxIcon.Error);
                    return false;
                }
            }
            finally
            {
                // Runs on every exit after the connect attempt, including the early returns, so no
                // connection outlives Install.
                Disconnect();
            }
            return true;
        }

        private void InstallCore(Object obj)
        {
            errorMessage = dmo.CreateDradeRen(m_DataBase, isDefPath, useScript, dbDataPath, dbLogPath, true, true);
        }

        private void Connect(Boolean showMessage)
        {
            // Install stays disabled unless this connect succeeds; a failed test or selection
            // leaves it off.
            btn_Install.Enabled = false;
            errorMessage = null;
            StartProcess(TzLocalization.CreateText((int)TzLocTextEnum.ConnectingToServer, "Connecting to Server"));
            dmo.Execute(ConnectCore, Processing, delay);
            EndProcess();
            if (errorMessage != null)
            {
                TzUtils.ShowMessage(this, TzLocTextEnum.ConnectingToServer, errorMessage, MessageBoxIcon.Warning);
                return;
            }
            // Copies the server's folder so the default-path radio and the browse dialog can start
            // from it.
            dbPath = dmo.dbPath;
            if (showMessage)
            {
                TzUtils.ShowMessage(this, TzLocTextEnum.ConnectingToServer, TzLocTextEnum.InConnectingSucceeded, MessageBoxIcon.Information);
            }
            btn_Install.Enabled = true;
            btn_Install.Focus();
        }

        private void ConnectCore(Object obj)
        {
            // Drops any earlier connection before opening one with the current instance,
            // authentication mode and credentials.
            Disconnect();
            errorMessage = dmo.Connect(Instance, SSPI, Login, Password);
        }

        private void Disconnect()
        {
            if (dmo.IsConnected)
            {
                dmo.Disconnect();
            }
        }

        private void DeleteDBCore(Object obj)
        {
            errorMessage = dmo.DeleteDB(m_DataBase);
        }

        private void SetupDBOptions()
        {
            if (cb_Instances.SelectedItem != null)
            {
                // Only a local instance lets the user choose a folder; a remote one is forced to
                // the default path with both radios locked. With no selection, nothing changes.
                if (((InstanceInfo)cb_Instances.SelectedItem).IsLocal)
                {
                    rb_DefaultPath.Enabled = true;
                    rb_UserPath.Enabled = true;
                    return;
                }
                rb_DefaultPath.Checked = true;
                rb_DefaultPath.Enabled = false;
                rb_UserPath.Enabled = false;
            }
        }

        private void SetInstallMode(Boolean value)
        {
            // Outside debug mode this is a no-op, so isInstallDB stays true and the buttons keep
            // their install texts.
            if (!TzTypesSettings.isDebugMode)
            {
                return;
            }
            isInstallDB = value;
            if (isInstallDB)
            {
                btn_Install.TextID = (int)TzLocTextEnum.btn_InstallDB;
                btn_Cancel.TextID = (int)TzLocTextEnum.btn_Cancel;
            }
            else
            {
                btn_Install.TextID = (int)TzLocTextEnum.btn_OK;
                btn_Cancel.TextID = (int)TzLocTextEnum.btn_CopyToClipboard;
            }
        }
        #region EventHandlers

        private void chb_Win_CheckedChanged(object sender, EventArgs e)
        {
            if (!chb_UseSSPI.Checked)
            {
                // Turning Windows authentication off with an empty login fills in "sa", so
                // tb_Login_TextChanged does not switch it straight back on.
                if (tb_Login.Text.Trim() == "")
                {
                    tb_Login.Text = "sa";
                }
            }
            tb_Login.Enabled = !chb_UseSSPI.Checked;
            tb_Password.Enabled = !chb_UseSSPI.Checked;
        }

        /// <summary>
        /// Clears any OK mode and lists instances again, this time with the full network search.
        /// </summary>
        private void btn_RefreshInstances_Click(object sender, System.EventArgs e)
        {
            SetInstallMode(true);
            onlyLocalInstances = false;
            GetInstances();
        }

        private void btn_Test_Click(object sender, EventArgs e)
        {
            btn_Test.Enabled = false;
            try
            {
                SetupDBOptions();
                // Connect(true) reports success in a message box; the connection is then dropped,
                // keeping only dbPath and the enabled Install button.
                Connect(true);
                Disconnect();
            }
            finally
            {
                btn_Test.Enabled = true;
            }
        }

        private void btn_Install_Click(object sender, EventArgs e)
        {
            if (!isInstallDB)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // None keeps the modal dialog open after a failed or declined install; OK closes it.
            DialogResult = DialogResult.None;
            try
            {
                btn_Install.Enabled = false;
                DialogResult = Install() ? DialogResult.OK : DialogResult.None;
            }
            finally
            {
                btn_Install.Enabled = true;
            }
        }
        
        private void btn_ChoicePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // Starts browsing at the server's folder or the last pick, and a new pick becomes
                // dbPath too.
                dlg.SelectedPath = dbPath;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    tb_DBPath.Text = dbPath = dlg.SelectedPath;
                }
            }
        }

        private void rb_DefaultPath_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share this handler, and each toggle raises it for the one unchecked as
            // well, so only the newly checked radio acts.
            if (!((RadioButton)sender).Checked)
            {
                return;
            }
            if (rb_DefaultPath.Checked)
            {
                // The default choice shows the manager's current folder and locks the browse
                // button; the user choice shows dbPath.
                tb_DBPath.Text = (dmo != null) ? dmo.dbPath : dbPath;
                btn_ChoicePath.Enabled = false;
                return;
            }
            tb_DBPath.Text = dbPath;
            btn_ChoicePath.Enabled = true;
        }

        private void cb_Instances_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetInstallMode(true);
            if (cb_Instances.SelectedIndex != -1)
            {
                // The combo is disabled during the connect so another selection cannot start a
                // second one; the connect is done only to read dbPath and enable Install.
                cb_Instances.Enabled = false;
                try
                {
                    SetupDBOptions();
                    Connect(false);
                    Disconnect();
                }
                finally
                {
                    cb_Instances.Enabled = true;
                }
            }
        }

        private void cb_Instances_TextChanged(object sender, EventArgs e)
        {
            SetInstallMode(true);
            // The login group is usable only once some instance name is present.
            gb_LoginInfo.Enabled = !string.IsNullOrEmpty(cb_Instances.Text);
        }

        private void tb_Login_TextChanged(object sender, EventArgs e)
        {
            // Clearing the login switches to Windows authentication, which in turn disables the
            // login and password boxes.
            if (tb_Login.Text.Trim() == "")
            {
                chb_UseSSPI.Checked = true;
            }
        }

        private void tb_DataBase_TextChanged(object sender, EventArgs e)
        {
            SetInstallMode(true);
            SetupDBOptions();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closing goes through OnClosing, so a running query is aborted first and the dialog
            // stays open.
            Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormInstallDB));
            this.btn_Install = new TzButton();
            this.tb_Password = new TzTextBox();
            this.tb_Login = new TzTextBox();
            this.lbl_Password = new TzLabel();
            this.lbl_Login = new TzLabel();
            this.gb_Instance = new TzGroupBox();
            this.btn_RefreshInstances = new TzButton();
            this.cb_Instances = new TzComboBox();
            this.lbl_Instance = new TzLabel();
            this.gb_LoginInfo = new TzGroupBox();
            this.btn_Test = new TzButton();
            this.tb_DataBase = new TzTextBox();
            this.lbl_DataBase = new TzLabel();
            this.chb_UseSSPI = new TzCheckBox();
            this.btn_Cancel = new TzButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.btn_ChoicePath = new TzButton();
            this.gb_DBPath = new TzGroupBox();
            this.rb_DefaultPath = new TzRadioButton();
            this.rb_UserPath = new TzRadioButton();
            this.tb_DBPath = new TzTextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.gb_Instance.SuspendLayout();
            this.gb_LoginInfo.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.gb_DBPath.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Install
            // 
            this.btn_Install.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Install.Enabled = false;
            this.btn_Install.Location = new System.Drawing.Point(36, 4);
            this.btn_Install.Name = "btn_Install";
            this.btn_Install.Size = new System.Drawing.Size(128, 24);
            this.btn_Install.TabIndex = 0;
            this.btn_Install.Text = "Install Database";
            this.btn_Install.TextID = 0;
            this.btn_Install.TooltipText = "";
            this.btn_Install.UseVisualStyleBackColor = false;
            this.btn_Install.Click += new System.EventHandler(this.btn_Install_Click);
            // 
            // tb_Password
            // 
            this.tb_Password.AllowPaste = true;
            this.tb_Password.Location = new System.Drawing.Point(196, 70);
            this.tb_Password.MaxLength = 4000;
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(156, 20);
            this.tb_Password.TabIndex = 4;
            this.tb_Password.WithTooltip = true;
            // 
            // tb_Login
            // 
            this.tb_Login.AllowPaste = true;
            this.tb_Login.Location = new System.Drawing.Point(196, 46);
            this.tb_Login.MaxLength = 4000;
            this.tb_Login.Name = "tb_Login";
            this.tb_Login.Size = new System.Drawing.Size(156, 20);
            this.tb_Login.TabIndex = 2;
            this.tb_Login.Text = "sa";
            this.tb_Login.WithTooltip = true;
            this.tb_Login.TextChanged += new System.EventHandler(this.tb_Login_TextChanged);
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_Password.Location = new System.Drawing.Point(32, 70);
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
            this.lbl_Login.Location = new System.Drawing.Point(32, 46);
            this.lbl_Login.Name = "lbl_Login";
            this.lbl_Login.Size = new System.Drawing.Size(158, 20);
            this.lbl_Login.TabIndex = 1;
            this.lbl_Login.Text = "Login";
            this.lbl_Login.TextID = 0;
            this.lbl_Login.TooltipText = "";
            // 
            // gb_Instance
            // 
            this.gb_Instance.Controls.Add(this.btn_RefreshInstances);
            this.gb_Instance.Controls.Add(this.cb_Instances);
            this.gb_Instance.Controls.Add(this.lbl_Instance);
            this.gb_Instance.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Instance.Enabled = false;
            this.gb_Instance.Location = new System.Drawing.Point(0, 8);
            this.gb_Instance.Name = "gb_Instance";
            this.gb_Instance.Size = new System.Drawing.Size(384, 52);
            this.gb_Instance.TabIndex = 0;
            this.gb_Instance.TabStop = false;
            this.gb_Instance.Text = "MSSQL Instance";
            this.gb_Instance.TextID = 0;
            // 
            // btn_RefreshInstances
            // 
            this.btn_RefreshInstances.BackColor = System.Drawing.SystemColors.Control;
            this.btn_RefreshInstances.Location = new System.Drawing.Point(288, 21);
            this.btn_RefreshInstances.Name = "btn_RefreshInstances";
            this.btn_RefreshInstances.Size = new System.Drawing.Size(93, 23);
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
            this.cb_Instances.Location = new System.Drawing.Point(99, 22);
            this.cb_Instances.Name = "cb_Instances";
            this.cb_Instances.Size = new System.Drawing.Size(183, 21);
            this.cb_Instances.TabIndex = 1;
            this.cb_Instances.SelectedIndexChanged += new System.EventHandler(this.cb_Instances_SelectedIndexChanged);
            this.cb_Instances.TextChanged += new System.EventHandler(this.cb_Instances_TextChanged);
            // 
            // lbl_Instance
            // 
            this.lbl_Instance.AutoEllipsis = true;
            this.lbl_Instance.Location = new System.Drawing.Point(17, 22);
            this.lbl_Instance.Name = "lbl_Instance";
            this.lbl_Instance.Size = new System.Drawing.Size(75, 18);
            this.lbl_Instance.TabIndex = 0;
            this.lbl_Instance.Text = "Instance";
            this.lbl_Instance.TextID = 0;
            this.lbl_Instance.TooltipText = "";
            // 
            // gb_LoginInfo
            // 
            this.gb_LoginInfo.Controls.Add(this.btn_Test);
            this.gb_LoginInfo.Controls.Add(this.tb_DataBase);
            this.gb_LoginInfo.Controls.Add(this.lbl_DataBase);
            this.gb_LoginInfo.Controls.Add(this.chb_UseSSPI);
            this.gb_LoginInfo.Controls.Add(this.tb_Password);
            this.gb_LoginInfo.Controls.Add(this.tb_Login);
            this.gb_LoginInfo.Controls.Add(this.lbl_Password);
            this.gb_LoginInfo.Controls.Add(this.lbl_Login);
            this.gb_LoginInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_LoginInfo.Enabled = false;
            this.gb_LoginInfo.Location = new System.Drawing.Point(0, 60);
            this.gb_LoginInfo.Name = "gb_LoginInfo";
            this.gb_LoginInfo.Size = new System.Drawing.Size(384, 151);
            this.gb_LoginInfo.TabIndex = 1;
            this.gb_LoginInfo.TabStop = false;
            this.gb_LoginInfo.Text = "Login Info";
            this.gb_LoginInfo.TextID = 0;
            // 
            // btn_Test
            // 
            this.btn_Test.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Test.Location = new System.Drawing.Point(115, 120);
            this.btn_Test.Name = "btn_Test";
            this.btn_Test.Size = new System.Drawing.Size(160, 23);
            this.btn_Test.TabIndex = 7;
            this.btn_Test.Text = "Test Connection";
            this.btn_Test.TextID = 0;
            this.btn_Test.TooltipText = "";
            this.btn_Test.UseVisualStyleBackColor = false;
            this.btn_Test.Click += new System.EventHandler(this.btn_Test_Click);
            // 
            // tb_DataBase
            // 
            this.tb_DataBase.AllowPaste = true;
            this.tb_DataBase.Location = new System.Drawing.Point(196, 94);
            this.tb_DataBase.MaxLength = 4000;
            this.tb_DataBase.Name = "tb_DataBase";
            this.tb_DataBase.Size = new System.Drawing.Size(156, 20);
            this.tb_DataBase.TabIndex = 6;
            this.tb_DataBase.Text = "Obbenix";
            this.tb_DataBase.WithTooltip = true;
            this.tb_DataBase.TextChanged += new System.EventHandler(this.tb_DataBase_TextChanged);
            // 
            // lbl_DataBase
            // 
            this.lbl_DataBase.AutoEllipsis = true;
            this.lbl_DataBase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_DataBase.Location = new System.Drawing.Point(32, 94);
            this.lbl_DataBase.Name = "lbl_DataBase";
            this.lbl_DataBase.Size = new System.Drawing.Size(158, 20);
            this.lbl_DataBase.TabIndex = 5;
            this.lbl_DataBase.Text = "DataBase";
            this.lbl_DataBase.TextID = 0;
            this.lbl_DataBase.TooltipText = "";
            // 
            // chb_UseSSPI
            // 
            this.chb_UseSSPI.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_UseSSPI.Location = new System.Drawing.Point(20, 19);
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
            this.btn_Cancel.Location = new System.Drawing.Point(224, 4);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(128, 24);
            this.btn_Cancel.TabIndex = 1;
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
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 311);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(384, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 5;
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
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(345, 37);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(32, 23);
            this.btn_ChoicePath.TabIndex = 3;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // gb_DBPath
            // 
            this.gb_DBPath.Controls.Add(this.rb_DefaultPath);
            this.gb_DBPath.Controls.Add(this.rb_UserPath);
            this.gb_DBPath.Controls.Add(this.btn_ChoicePath);
            this.gb_DBPath.Controls.Add(this.tb_DBPath);
            this.gb_DBPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_DBPath.Enabled = false;
            this.gb_DBPath.Location = new System.Drawing.Point(0, 211);
            this.gb_DBPath.Name = "gb_DBPath";
            this.gb_DBPath.Size = new System.Drawing.Size(384, 65);
            this.gb_DBPath.TabIndex = 3;
            this.gb_DBPath.TabStop = false;
            this.gb_DBPath.Text = "Database Path";
            this.gb_DBPath.TextID = 0;
            // 
            // rb_DefaultPath
            // 
            this.rb_DefaultPath.Location = new System.Drawing.Point(35, 13);
            this.rb_DefaultPath.Name = "rb_DefaultPath";
            this.rb_DefaultPath.Size = new System.Drawing.Size(182, 24);
            this.rb_DefaultPath.TabIndex = 4;
            this.rb_DefaultPath.Text = "Default Path";
            this.rb_DefaultPath.TextID = 0;
            this.rb_DefaultPath.UseVisualStyleBackColor = true;
            this.rb_DefaultPath.CheckedChanged += new System.EventHandler(this.rb_DefaultPath_CheckedChanged);
            // 
            // rb_UserPath
            // 
            this.rb_UserPath.Location = new System.Drawing.Point(223, 13);
            this.rb_UserPath.Name = "rb_UserPath";
            this.rb_UserPath.Size = new System.Drawing.Size(143, 24);
            this.rb_UserPath.TabIndex = 5;
            this.rb_UserPath.Text = "User Path";
            this.rb_UserPath.TextID = 0;
            this.rb_UserPath.UseVisualStyleBackColor = true;
            this.rb_UserPath.CheckedChanged += new System.EventHandler(this.rb_DefaultPath_CheckedChanged);
            // 
            // tb_DBPath
            // 
            this.tb_DBPath.AllowPaste = true;
            this.tb_DBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_DBPath.Location = new System.Drawing.Point(10, 39);
            this.tb_DBPath.MaxLength = 4000;
            this.tb_DBPath.Name = "tb_DBPath";
            this.tb_DBPath.ReadOnly = true;
            this.tb_DBPath.Size = new System.Drawing.Size(330, 20);
            this.tb_DBPath.TabIndex = 2;
            this.tb_DBPath.TabStop = false;
            this.tb_DBPath.WithTooltip = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btn_Install);
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelButtons.Location = new System.Drawing.Point(0, 276);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(384, 35);
            this.panelButtons.TabIndex = 4;
            // 
            // TzFormInstallDB
            // 
            this.AcceptButton = this.btn_Install;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 333);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.gb_DBPath);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.gb_LoginInfo);
            this.Controls.Add(this.gb_Instance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 372);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 372);
            this.Name = "TzFormInstallDB";
            this.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Install Obbenix Database";
            this.TopMost = true;
            this.gb_Instance.ResumeLayout(false);
            this.gb_LoginInfo.ResumeLayout(false);
            this.gb_LoginInfo.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.gb_DBPath.ResumeLayout(false);
            this.gb_DBPath.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion	
    }
}
