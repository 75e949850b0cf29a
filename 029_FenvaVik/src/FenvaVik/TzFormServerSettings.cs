/*
 * Edits one server instance: its address and port, system login, remote access flag, SSL
 * certificate and the databases registered to it. When the form is shown, OnShown fills the
 * address list and then the instance list. Selecting an instance there runs LoadSettings, which
 * copies the instance into the controls and the database list. Selecting a database runs
 * DBManagementHandle, which pushes that database's fields into the embedded database control.
 * Saving runs the other way: SaveSettings copies whatever differs back into the shared `setting`
 * object and hands it to the settings provider, so most handlers depend on `setting` having been
 * loaded first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using PelriDor;
using IxtaVik;
using TelbeNix;
using TelbeNix.Controls;

namespace JalraRex
{
    public partial class TzFormServerSettings : TzForm
    {
        /// <summary>
        /// Defaults read from the global settings when the form is created; OnShown matches m_Ip
        /// against the adapter list to preselect an address, and the property setters below
        /// overwrite these copies whenever an instance is loaded.
        /// </summary>
        private string m_Ip = TzTypesSettings.ServerIP;
        private int m_Port = TzTypesSettings.ServerPort;
        private string m_SysRSA = TzTypesSettings.RSA;
        private string m_SysLogin = TzTypesSettings.SysLogin;
        private string m_SysPassword = TzTypesSettings.SysPassword;

        /// <summary>
        /// Set by SaveSettings: true only when some field differed or a database had to be added,
        /// and forced back to false when the saved instance is not the one named in
        /// TzTypesSettings.ServerInstance.
        /// </summary>
        public bool IsChanged = false;

        /// <summary>
        /// The instance being edited; it stays null until LoadSettings finds one, and SaveSettings
        /// creates one for TzTypesSettings.ServerInstance if it is still null.
        /// </summary>
        private ObbenixInstance setting = null;
        /// <summary>
        /// Source of the instance list; it is also handed to the embedded database control, the
        /// instances dialog and the certificate manager.
        /// </summary>
        private IObbenixInstanceQueryManager manager = null;

        private string m_backupPath = string.Empty;
        private string dbDataPath = string.Empty;
        private string dbLogPath = string.Empty;

        private bool m_allowRemoteConnections = false;
        /// <summary>
        /// ID of the database LoadSettings should preselect when it refills the list; null means
        /// take the first one. SaveSettings and UnregisterDB set it before the next reload.
        /// </summary>
        private string dbID;
        /// <summary>
        /// Held locked while code sets chb_UseSSL itself, so chb_UseSSL_CheckedChanged returns
        /// early and does not start the certificate flow.
        /// </summary>
        private TzEventLocker lockSSL = new TzEventLocker(true);

        protected TzFormServerSettings() : base() { }        
        /// <summary>
        /// Only stores the manager; the controls are built later in InitForm, and the manager
        /// reaches the database control in OnShown.
        /// </summary>
        public TzFormServerSettings(IObbenixInstanceQueryManager manager) : base()
        {
            this.manager = manager;
        }

        private string IP
        {
            get { return cb_IP.Text; }
            set { cb_IP.Text = value; this.m_Ip = value; }
        }
        private ushort PortNumber
        {
            // The cast keeps the low 16 bits in the default unchecked context, so an IntValue of
            // 70000 would read as 4464.
            get { return (ushort)tb_Port.IntValue; }
            set { tb_Port.IntValue = value; this.m_Port = value; }
        }
        /// <summary>
        /// These five properties only forward to the embedded database control and keep no copy, so
        /// SaveSettings reads whatever the user last left in that control.
        /// </summary>
        private string SqlInstance
        {
            get { return this.dbManagementControl.SqlInstance; }
            set { this.dbManagementControl.SqlInstance = value; }
        }
        private string DataBase
        {
            get { return this.dbManagementControl.DataBase; }
            set { this.dbManagementControl.DataBase = value; }
        }
        private string SqlLogin
        {
            get { return this.dbManagementControl.SqlLogin; }
            set { this.dbManagementControl.SqlLogin = value; }
        }
        private string SqlPassword
        {
            get { return this.dbManagementControl.SqlPassword; }
            set { this.dbManagementControl.SqlPassword = value; }
        }
        private bool SSPI
        {
            get { return this.dbManagementControl.SqlSSPI; }
            set { this.dbManagementControl.SqlSSPI = value; }
        }
        private string SysLogin
        {
            get { return tb_SysLogin.Text; }
            set { tb_SysLogin.Text = value; this.m_SysLogin = value; }
        }
        private string SysPassword
        {
            get { return tb_SysPassword.Text; }
            set { tb_SysPassword.Text = value; this.m_SysPassword = value; }
        }
        private bool AllowRemoteConnections
        {
            get { return chb_RemoteConnections.Checked; }
            set { chb_RemoteConnections.Checked = value; this.m_allowRemoteConnections = value; }
        }

        #region Overriden
        /// <summary>
        /// InitializeComponent runs after the base setup, and the control wiring must follow it
        /// because the controls do not exist before then. The OnBeforeCheckDB hook makes the
        /// embedded control save the form's values before each database check.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            if (this.dbManagementControl != null)
            {
                this.dbManagementControl.label = this.toolStripStatusLabel;
                this.dbManagementControl.progressBar = this.toolStripProgressBar;
                this.dbManagementControl.OnBeforeCheckDB += new NullEventHandler(dbManagementControl_OnBeforeCheckDB);
            }

            // Arguments fill the placeholders by position: {0} gets the file version and {1} the
            // fixed string.
            tsl_Version.Text = TzLocalization.CreateText(250002, "Version {1}, build {0}", TzUtils.GetFileVersion(), "11.2");

            // Prefilled from the global settings; LoadSettings replaces these values once an
            // instance is selected.
            tb_SysLogin.Text = TzTypesSettings.SysLogin;
            tb_SysPassword.Text = TzTypesSettings.SysPassword;
        }
        /// <summary>
        /// Unhooks the handler before disposing the control. Nulling the field makes the null check
        /// skip this block on any later call.
        /// </summary>
        protected override void DoneForm()
        {
            if (this.dbManagementControl != null)
            {
                this.dbManagementControl.OnBeforeCheckDB -= new NullEventHandler(dbManagementControl_OnBeforeCheckDB);
                this.dbManagementControl.Dispose();
                this.dbManagementControl = null;
            }

            base.DoneForm();
        }
        protected override void Localization()
        {
            this.TextID = 260000;// "Obbenix Server Settings"

            lbl_IP.TextID = 260002;//"IP Address"
            lbl_Port.TextID = 265114;//"Port"

            tsl_ServerInstance.TextID = 265115;//"Server Instance"

            line_SystemLogin.TextID = 281716;//"System Login"

            btn_Apply.TextID = 520006;//"Apply"
            btn_Save.TextID = 260011;//"Save"
            btn_Cancel.TextID = 260017;//"Cancel"

            base.Localization();
        }
        /// <summary>
        /// The manager goes to the database control before anything can load an instance. The
        /// instance list is filled before RegisterDB, and RegisterDB does nothing while `setting`
        /// is still null.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);


            this.dbManagementControl.manager = manager;

            List<string> ipV4List = TzUtils.GetAdaptersIP(false);
            int index = 0;
            foreach (string ip in ipV4List)
            {
                int k = this.cb_IP.Items.Add(ip);
                if (ip.ToUpper() == this.m_Ip.ToUpper())
                {
                    index = k;
                }
            }
            if (this.cb_IP.Items.Count > 0)
            {
                this.cb_IP.SelectedIndex = index;
            }

            this.cb_IP.Focus();
            // The designer starts the form TopMost; the flag is cleared once the form has been
            // shown.
            this.TopMost = false;

            this.FillObbenixInstances();
            RegisterDB();
        }
        #endregion

        #region Private
        /// <summary>
        /// With no name given, uses the selected instance's name, or an empty string when none is
        /// selected. Throws if the provider returns null.
        /// </summary>
        private void LoadSettings(string instance = null)
        {
            if (instance == null)
            {
                if (this.tsc_ObbenixInstances.SelectedItem != null)
                    instance = (this.tsc_ObbenixInstances.SelectedItem as ObbenixInstance).Name;
                else
                    instance = string.Empty;
            }
            setting = ServiceLocator.SettingsProvider.GetInstanceByName(instance);
            if (setting == null)
                throw new Exception($"Obbenix Instance '{instance}' not found");

            this.IP = setting.ServerIP;
            this.PortNumber = (ushort)setting.ServerPort;
            this.SysLogin = setting.SysLogin;
            this.SysPassword = setting.SysPassword;
            this.AllowRemoteConnections = setting.AllowRemoteConnections;

            //Databases
            this.cb_ObbenixDatabases.Items.Clear();
            // Selects the first database whose ID equals dbID, or simply the first one when dbID
            // is null. For databases A, B, C with dbID = B, B is selected; if dbID matches none of
            // them, nothing is selected.
            foreach (DradeRen db in setting.GetDatabases(false))
            {
                this.cb_ObbenixDatabases.Items.Add(db);
                if (this.cb_ObbenixDatabases.SelectedItem == null)
                {
                    if ((dbID == null) || db.ID == dbID)
                        this.cb_ObbenixDatabases.SelectedItem = db;
                }
            }
            // Only when the instance has no databases: a fresh DradeRen's defaults are loaded into
            // the database control so the user starts from those values.
            if ((this.cb_ObbenixDatabases.Items.Count == 0) && (this.cb_ObbenixDatabases.SelectedItem == null))
            {
                DradeRen db = new DradeRen() { IncludeTemplateClients = true };
                SqlInstance = this.dbManagementControl.SqlInstance = db.Instance;
                DataBase = this.dbManagementControl.DataBase = db.Database;
                SqlLogin = this.dbManagementControl.SqlLogin = db.Login;
                SqlPassword = this.dbManagementControl.SqlPassword = db.Password;
                SSPI = this.dbManagementControl.SqlSSPI = db.SSPI;
            }

            // The lock keeps this programmatic change from reaching the certificate handler. The
            // View and Change buttons are enabled only when a thumbprint is stored.
            lockSSL.Lock();
            chb_UseSSL.Checked = !string.IsNullOrEmpty(setting.CertThumbprint);
            lbl_ViewCertificate.Enabled = lbl_ChangeCertificate.Enabled = chb_UseSSL.Checked;
            lockSSL.Unlock();
        }
        /// <summary>
        /// Compares each control value with `setting` and copies only those that differ, raising
        /// IsChanged for each one. With no database selected, a new DradeRen is used and counted as
        /// a change. The database is then matched by ID in setting.DBSettings and either added or
        /// updated field by field before the provider persists the instance.
        /// </summary>
        private bool SaveSettings()
        {
            if (setting == null)
                setting = new ObbenixInstance(TzTypesSettings.ServerInstance, true);

            //Update Obbenix instance
            IsChanged = false;
            if (setting.ServerIP != IP)
            {
                IsChanged = true;
                setting.ServerIP = IP;
            }
            if (setting.ServerPort != PortNumber)
            {
                IsChanged = true;
                setting.ServerPort = PortNumber;
            }

            if (setting.SysLogin != SysLogin)
            {
                IsChanged = true;
                setting.SysLogin = SysLogin;
            }

            if (setting.SysPassword != SysPassword)
            {
                IsChanged = true;
                setting.SysPassword = SysPassword;
            }

            DradeRen db = this.cb_ObbenixDatabases.SelectedItem == null ? null : this.cb_ObbenixDatabases.SelectedItem as DradeRen;

            if (db == null )
            {
                db = new DradeRen();
                IsChanged = true;
            }

            db.Instance = SqlInstance;
            db.Database = DataBase;
            db.Login = SqlLogin;
            db.Password = SqlPassword;
            db.SSPI = SSPI;
            db.IsInactive = false;
            // Remembered so the reload after Apply reselects this same database.
            this.dbID = db.ID;

            DradeRen oldDb = setting.DBSettings.GetDB(this.dbID);
            if (oldDb == null)
            {
                IsChanged = true;
                setting.DBSettings.AddDB(db);
            }
            else
            {
                // Reactivated every time, but this does not count as a change.
                oldDb.IsInactive = false;// by default
                if (oldDb.Instance != db.Instance)
                {
                    IsChanged = true;
                    oldDb.Instance = db.Instance;
                }

                if (oldDb.Database != db.Database)
                {
                    IsChanged = true;
                    oldDb.Database = db.Database;
                }

                if (oldDb.Login!= db.Login)
                {
                    IsChanged = true;
                    oldDb.Login = db.Login;
                }

                if (oldDb.Password != db.Password)
                {
                    IsChanged = true;
                    oldDb.Password = db.Password;
                }
                if (oldDb.SSPI != db.SSPI)
                {
                    IsChanged = true;
                    oldDb.SSPI = db.SSPI;
                }
            }

            // Copied every time without affecting IsChanged.
            setting.AllowRemoteConnections = AllowRemoteConnections;
            ServiceLocator.SettingsProvider.SaveInstanceSettings(setting, null);

            // For example, with the global instance Main and the edited instance Test, the
            // settings are still saved but the method returns false.
            if (TzTypesSettings.ServerInstance != setting.Name)
                IsChanged = false;

            return IsChanged;
        }

        private void ShowMessage(string msg)
        {
            // Marshals to the UI thread through Invoke when called from another thread, since the
            // message box needs the form as its owner.
            if (this.InvokeRequired)
            {
                this.Invoke(new StringEventHandler(ShowMessageCore), msg);
            }
            else
            {
                ShowMessageCore(msg);
            }
        }
        private void ShowMessageCore(string msg)
        {
            // Only an exact match with the localized success text gets the Information icon; any
            // other message is shown as a warning.
            MessageBoxIcon icon = (msg == TzLocalization.CreateText(260016, "Successfully")) ? MessageBoxIcon.Information : MessageBoxIcon.Warning;
            MessageBox.Show(this, msg, TzLocalization.CreateText(260015, "Connecting to Server"), MessageBoxButtons.OK, icon);
        }
        #endregion

        #region Instances
        /// <summary>
        /// Refills the list from the manager and selects the first real instance whose name matches
        /// the global one, ignoring case. That selection raises SelectedIndexChanged, which loads
        /// the instance. Without a match, nothing loads and DBManagementHandle only adjusts the
        /// database panel.
        /// </summary>
        private void FillObbenixInstances()
        {
            this.tsc_ObbenixInstances.Items.Clear();

            this.tsc_ObbenixInstances.Items.AddRange(manager.GetInstances().ToArray());
            int index = -1;

            foreach (ObbenixInstance item in this.tsc_ObbenixInstances.Items)
            {
                if (item.IsInstance && item.Name.EqualNoCase(TzTypesSettings.ServerInstance))
                {
                    index = this.tsc_ObbenixInstances.Items.IndexOf(item);
                    break;
                }
            }
            
            if (index > -1)
            {
                this.tsc_ObbenixInstances.SelectedIndex = index;
                return;
            }

            DBManagementHandle();
        }
        #endregion

        #region DB registration
        /// <summary>
        /// Wraps the database control's current database in a new DradeRen and adds it to the
        /// instance and the list only if IsDBExists does not find it, then selects it.
        /// </summary>
        private void RegisterDB()
        {
            if (setting == null)
                return;
            DradeRen db = new DradeRen(this.dbManagementControl.DB, false);
            if (!setting.DBSettings.IsDBExists(db))
            {
                setting.DBSettings.AddDB(db);
                this.cb_ObbenixDatabases.Items.Add(db);
                this.cb_ObbenixDatabases.SelectedItem = db;
            }
            this.cb_ObbenixDatabases.SelectedItem = db;
        }
        private void UnregisterDB()
        {
            if (this.cb_ObbenixDatabases.SelectedItem == null)
            {
                MessageBox.Show(this,
                    TzLocalization.CreateText(260098, "No database to unregister"),
                    TzLocalization.CreateToolTipText(260098, "Unregister database"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            DradeRen db = this.cb_ObbenixDatabases.SelectedItem as DradeRen;
            DialogResult result = MessageBox.Show(this,
                TzLocalization.CreateText(260099, "Do you want unregister database '{0}'?", db),
                TzLocalization.CreateToolTipText(260099, "Unregister database"),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
                return;

            // Picks the neighbour to preselect: for A, B, C, removing B (index 1) leaves A, C and
            // selects C. Removing C (index 2) leaves A, B, where 2 is not below the count, so the
            // last item, B, is selected. Removing the only item leaves dbID null.
            int index = this.cb_ObbenixDatabases.SelectedIndex;
            this.cb_ObbenixDatabases.Items.Remove(db);
            setting.DBSettings.RemoveDB(db);
            dbID = null;
            if (index < this.cb_ObbenixDatabases.Items.Count && this.cb_ObbenixDatabases.Items.Count > 0)
                dbID = (this.cb_ObbenixDatabases.Items[index] as DradeRen).ID;
            else if (this.cb_ObbenixDatabases.Items.Count > 0) // If we remove last element
                dbID = (this.cb_ObbenixDatabases.Items[this.cb_ObbenixDatabases.Items.Count - 1] as DradeRen).ID;

            LoadSettings();                       
        }        
        #endregion

        #region Manage Instances
        private void ManageInstances(ObbenixInstanceActionEnum action)
        {
            // Modal; the instance list is refilled whatever the dialog result, which reselects and
            // reloads the global instance. The using block disposes the dialog.
            using (TzFormObbenixInstances instances = new TzFormObbenixInstances(manager, action))
            {
                instances.ShowDialog(this);
                FillObbenixInstances();
            }    
        }
        #endregion

        #region Set Cerificate for SSL mode connection
        private void SetCerificate(bool set)
        {
            ServerCertificateManager server_mngr = new ServerCertificateManager(this, manager, setting.Name);
            string certThumbprint = setting.CertThumbprint;
            // Passed by ref so the certificate manager can replace or clear the thumbprint; the
            // result is stored only on the in-memory `setting`.
            server_mngr.SetCertificate(set, ref certThumbprint);
            setting.CertThumbprint = certThumbprint;
        }
        #endregion

        private void Save()
        {
            // The return value is dropped; callers that need it read the IsChanged field.
            SaveSettings();
        }
        /// <summary>
        /// With no database selected, hides the database control and shrinks the minimum height by
        /// its height, for example 620 minus 150 gives 470. Selecting a database fills the control
        /// and grows the form back. The Visible checks keep repeated calls from shrinking or
        /// growing it twice.
        /// </summary>
        private void DBManagementHandle()
        {
            if (cb_ObbenixDatabases.SelectedItem == null)
            {
                if (this.dbManagementControl.Visible)
                {
                    int height = this.dbManagementControl.Height;
                    this.dbManagementControl.Visible = false;
                    this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - height);
                    this.Size = this.MinimumSize;
                }
                return;
            }

            DradeRen db = cb_ObbenixDatabases.SelectedItem as DradeRen;
            SqlInstance = this.dbManagementControl.SqlInstance = db.Instance;
            DataBase = this.dbManagementControl.DataBase = db.Database;
            SqlLogin = this.dbManagementControl.SqlLogin = db.Login;
            SqlPassword = this.dbManagementControl.SqlPassword = db.Password;
            SSPI = this.dbManagementControl.SqlSSPI = db.SSPI;
            //Size 
            
            if (!this.dbManagementControl.Visible)
            {
                this.dbManagementControl.Visible = true;
                int height = this.dbManagementControl.Height;
                this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height + height);
                this.Size = this.MinimumSize;
            }
        }
        #region Event handlers
        private void dbManagementControl_OnBeforeCheckDB()
        {
            // Persists the current form values each time the embedded control raises
            // OnBeforeCheckDB.
            Save();
        }
        #endregion

        #region Interface handlers
        private void tbtn_Register_Click(object sender, EventArgs e)
        {
            RegisterDB();
        }

        private void tbtn_Unregister_Click(object sender, EventArgs e)
        {
            UnregisterDB();
        }

        private void cb_ObbenixDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            DBManagementHandle();
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {
            Save();
            // Reload after saving; SaveSettings has set dbID, so the same database stays selected.
            LoadSettings();
        }
        private void btn_Save_Click(object sender, EventArgs e)
        {
            Save();
            // Saves, then closes the dialog with OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.OK, which the button applies before
            // raising Click; this handler then overrides it with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void tsc_ObbenixInstances_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tsc_ObbenixInstances.SelectedItem == null)
                return;
            ObbenixInstance inst = this.tsc_ObbenixInstances.SelectedItem as ObbenixInstance;
            // Entries that are not real instances open the instances dialog in Edit mode instead
            // of being loaded.
            if (!inst.IsInstance)
                ManageInstances(ObbenixInstanceActionEnum.Edit);
            else
                LoadSettings(inst.Name);
        }

        private void tsb_NewInstance_Click(object sender, EventArgs e)
        {
            ManageInstances(ObbenixInstanceActionEnum.New);
        }

        private void tb_Port_Leave(object sender, EventArgs e)
        {
            // A value of 0 is replaced with the global default port when the field loses focus.
            if (tb_Port.IntValue == 0)
                tb_Port.IntValue = (int)TzTypesSettings.ServerPort;
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
        }
        #endregion

        #region SSL Connection settings
        private void chb_UseSSL_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked below raises this event again; the lock makes that nested call
            // return at once.
            if (lockSSL.Locked)
                return;
            try
            {
                lockSSL.Lock();
                SetCerificate(chb_UseSSL.Checked);
                // The checkbox follows the thumbprint actually stored, so if the certificate step
                // leaves it empty the box unchecks again. The finally block releases the lock even
                // when the step throws.
                chb_UseSSL.Checked = !string.IsNullOrEmpty(setting.CertThumbprint);
                lbl_ViewCertificate.Enabled = lbl_ChangeCertificate.Enabled = chb_UseSSL.Checked;
            }
            finally
            {
                lockSSL.Unlock();
            }
        }
        private void lbl_ViewCertificate_Click(object sender, EventArgs e)
        {
            ServerCertificateManager server_mngr = new ServerCertificateManager(this, manager, setting.Name);
            // Looks up the certificate by the stored thumbprint and displays it.
            CertificateManager.ShowCertificate(server_mngr.GetCertificate(setting.CertThumbprint));
        }

        private void lbl_ChangeCertificate_Click(object sender, EventArgs e)
        {
            // Always runs the set path, which may replace the stored thumbprint; the checkbox and
            // buttons are not refreshed here.
            SetCerificate(true);
        }
        #endregion
    }
}
