/*
 * A borderless login dialog that gathers a server, a user name and either a password or a client
 * certificate, and drives a client manager through connect and login. InitForm fills the controls
 * from the manager's settings while the event locker is held, so the change handlers ignore those
 * programmatic updates. Later user edits to the server or user text reload the login list and call
 * SLPProcessing to recheck stored credentials. Login copies the form state into the manager and
 * repeats connect and login while a redirect or a user drop is requested. It runs from the OK
 * button, or automatically when the form is shown with isAutoLogin set. The LoginViewMode setter
 * swaps the standard and certificate panels, and OnClosing can veto a close while auto-login,
 * connecting or processing is under way.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DradaVel
{
    [ComVisible(false)]
    public partial class TzFormLogin : PelriDor.TzForm
    {
        /// <summary>
        /// Text shown in the password box instead of a real password whenever the manager holds a
        /// non-empty PassKey; the save-password checkbox is checked in that state.
        /// </summary>
        private const string PASSWORD = "PASSWORD";
        IxtaVik.TzLocalizationVersionString loc_Version;
        public bool isAutoLogin;
        private System.Windows.Forms.ToolTip _toolTip;
        /// <summary>
        /// Set true only by btn_Close_Click; while true, OnClosing lets the form close even during
        /// auto-login, connecting or processing, and Login shows no message boxes for failures.
        /// </summary>
        private bool _silentClosing;
        //---------------------------------------------- 
        public override bool IsConfigActive
        {
            get
            {
                return false;
            }
        }

        //----------------------------------------------  
        private string message = string.Empty;
        private SpecialItem specItem = new SpecialItem();
        /// <summary>
        /// While locked, every change handler that checks it returns at once, so filling combo
        /// boxes from code neither clears the pass key nor runs SLPProcessing.
        /// </summary>
        private IxtaVik.TzEventLocker locker = new IxtaVik.TzEventLocker(true);
        /// <summary>
        /// Command errors that keep auto-login mode alive in Login. InitForm adds only
        /// NoConnection, so with auto-login such a failure is either silent or shows the warning
        /// only after the timeout.
        /// </summary>
        private List<IxtaVik.TzCommandError> autoLoginAllowErrors = new List<IxtaVik.TzCommandError>();
        //----------------------------------------------   
        public bool IsLogined
        {
            get { return isLogined; }
            set { isLogined = value; }
        }
        /// <summary>
        /// Set from the manager's Login result and then overwritten with manager.IsLogined in
        /// Login.
        /// </summary>
        private bool isLogined;

        private PelvaTor.TzBaseClientManager manager;
        //----------------------------------------------
        protected TzFormLogin()
        {
            //
        }
        //----------------------------------------------
        public TzFormLogin(PelvaTor.TzBaseClientManager manager)
            : base(false, true)
        {
            this.manager = manager;
            // InitForm reads manager.Settings and the manager's login values, so the field must be
            // assigned before this call.
            InitForm();
        }
        //----------------------------------------------
        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            _toolTip = new System.Windows.Forms.ToolTip();
            loc_Version = new IxtaVik.TzLocalizationVersionString();
            loc_Version.TextChanged += loc_Version_TextChanged;
            FillVersion();
            lbl_App.Text = manager.Settings.LoginApp;
            // Fenster ohne Titelleiste: am Logo verschieben
            pictureBox.MouseDown += HandleCapture;
            // bei der automatischen Anmeldung wartet die Maske, solange der Server nicht erreichbar ist
            autoLoginAllowErrors.Add(IxtaVik.TzCommandError.NoConnection);

            // The locker is held while the combo boxes, password box and checkboxes are filled, so
            // their change handlers skip work; finally releases it even if a settings call throws.
            locker.Lock();
            try
            {
                cb_Servers.Items.AddRange(manager.Settings.GetServers());
                // The browse entry is appended after the known servers, so it is always last;
                // selecting it opens the configuration dialog in cb_Servers_SelectedIndexChanged.
                cb_Servers.Items.Add(specItem);
                cb_Servers.Text = manager.ServerAddress;

                // Logins are read for the server text set just above, so the user list matches the
                // current server.
                cb_Users.Items.AddRange(manager.Settings.GetLogins(cb_Servers.Text).ToArray());
                cb_Users.Text = manager.LoginName;

                // A stored pass key checks the box and shows the PASSWORD text; otherwise the
                // manager's plain password is shown.
                chb_Password.Checked = !string.IsNullOrEmpty(manager.PassKey);
                tb_Password.Text = chb_Password.Checked ? PASSWORD : manager.Password;
                chb_UseSSL.Checked = manager.UseSSL;
                btn_SSL.Visible = chb_UseSSL.Checked;
                chb_SysLogin.Checked = manager.IsSysLogin;
                chb_ClientSelectionOnLogin.Checked = manager.ClientSelectionOnLogin;
                chb_ClientSelectionOnLogin2.Checked = manager.ClientSelectionOnLogin;

                FillCheckboxes();
            }
            finally
            {
                locker.Unlock();
            }
            // Assigned after the lock is released. The backing field starts as null, so the first
            // Standard or Certificate value lays out the panels. Certificate mode is used only
            // when the settings allow certificate login.
            LoginViewMode = manager.Settings.CanLoginViaCertificate ? manager.Settings.LoginViewMode : IxtaVik.LoginViewModeEnum.Standard;
        }

        //----------------------------------------------
        protected override void Localization()
        {
            base.Localization();

            // Localization
            Text = IxtaVik.TzLocalization.CreateText(252000, "{0} - Login", manager.Settings.LoginApp);
            lbl_Server.TextID = 252001;
            lbl_UserName.TextID = 252002;
            lbl_Password.TextID = 252003;
            chb_Password.TextID = 252004;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520130;
            chb_UseSSL.TextID = 252015;
            chb_ClientSelectionOnLogin.TextID = 252017;
            chb_ClientSelectionOnLogin2.TextID = 252017;
            chb_SysLogin.TextID = 281716;

            IxtaVik.TzLocalization.Localize(lbl_Certificate, "ID_LOGIN_LABEL_CERTIFICATE");
        }
        //-----------------------------------------------
        protected override void ApplySchema()
        {
            //
        }
        //----------------------------------------------
        protected override void OnShowed(EventArgs e)
        {
            base.OnShowed(e);
            // Set here rather than in InitForm, so the tooltip uses lbl_Info after FillVersion has
            // filled it.
            _toolTip.SetToolTip(pictureBox, $"{manager.Settings.LoginApp} - {lbl_Info.Text}");
            //
            manager.ActiveForm = this;
            tb_Password.Focus();
            tb_Password.SelectAll();
            //
            if (isAutoLogin)
            {
                // Auto-login goes through btn_OK_Click, so a new user name is added to the list
                // exactly as it is for a manual click.
                btn_OK.PerformClick();
            }
        }
        //----------------------------------------------
        protected override void OnDebugModeChanged()
        {
            base.OnDebugModeChanged();
            //
            FillCheckboxes();
        }


        //----------------------------------------------
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            //
            if (isAutoLogin)
            {
                // Auto-login is cleared on the first close attempt, so a second attempt goes on to
                // the connecting and processing checks.
                isAutoLogin = false;
                e.Cancel = !_silentClosing;
                if (e.Cancel)
                {
                    // Запрет закрытия окна
                    return;
                }
            }
            //
            if (manager.IsConnecting)
            {
                // The connect attempt is dropped even when the close is then vetoed.
                manager.Disconnect();

                e.Cancel = !_silentClosing;
                if (e.Cancel)
                {
                    // Запрет закрытия окна
                    return;
                }
            }
            //
            if (manager.IsProcessing)
            {
                manager.Abort(this);
                e.Cancel = !_silentClosing;
            }
        }

        //----------------------------------------------
        public void Login()
        {
            try
            {
                DialogResult = DialogResult.None;
                isLogined = false;
                // disable button ok
                btn_OK.Enabled = false;
                // cancel button caption replaced
                btn_Cancel.TextID = 520001;
                toolStripProgressBar.Visible = true;
                // Seconds from the settings become milliseconds for comparison with the stopwatch,
                // e.g. 30 gives 30000.
                var timeout = (int)TimeSpan.FromSeconds(manager.Settings.AutoLoginTimeout).TotalMilliseconds;
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                // cancel button actived
                manager.AllowHandle(btn_OK);
                manager.AllowHandle(btn_Cancel);
                // special settings: update user name here
                manager.IsSysLogin = chb_SysLogin.Checked;
                manager.ServerAddress = cb_Servers.Text.Trim();
                manager.LoginName = cb_Users.Text.Trim();
                // Пароль должен задаваться до функции Connect, так как установка пароля
                // может произойти по команде сервера из функции TzBaseClientSocket.Connect.
                if (string.IsNullOrEmpty(manager.PassKey) && !chb_Password.Checked)
                {
                    manager.Password = tb_Password.Text.Trim();
                }
                // Reset on every call; it becomes true only after the user agrees to drop an
                // already logged-in user, and then the loop runs again.
                manager.IsDropUser = false;
                manager.UseDefaults = !chb_ClientSelectionOnLogin.Checked;
                manager.SavePassword = chb_Password.Checked;
                manager.UseSSL = chb_UseSSL.Checked;
                manager.ClientSelectionOnLogin = chb_ClientSelectionOnLogin.Checked;

                manager.IsAutoLogin = false;
                // LoginViewMode must be non-null here; InitForm has always assigned it by this
                // point.
                manager.Settings.LoginViewMode = LoginViewMode.Value;
                //
                bool inPortal = false;
                // The do-while runs again only when localExit is true, which happens on a server
                // redirect or after the user chooses to drop the logged-in user.
                bool localExit;
                //
                do
                {
                    // Checked at the start of every pass because message boxes and manager calls
                    // in the previous pass may have let the form or manager be disposed.
                    if (IsDisposed || manager.IsDisposed)
                    {
                        return;
                    }
                    localExit = false;
                    manager.OnLogMessage("TzFormLogin.Login", string.Format("Connect to {0} ...", manager.ServerAddress));
                    // Соединяемся с Сервером
                    if (manager.Connect(out message))
                    {
                        manager.OnLogMessage("TzFormLogin.Login", string.Format("Connection: OK"));
                        //
                        if (cb_Servers.SelectedItem == null)
                        {
                            // A typed server address leaves SelectedItem null; once a connection
                            // succeeds it is inserted at the top of the list.
                            cb_Servers.Items.Insert(0, manager.ServerAddress);
                        }
                        // cancel button not actived
                        manager.AllowHandle(btn_Cancel);
                        manager.OnLogMessage("TzFormLogin.Login", string.Format("LoginName: {0}", manager.LoginName));
                        manager.Password = tb_Password.Text.Trim();
                        // обработка кода возврата функции Connect
                        isLogined = manager.Login(out message);

                        // manager.Login may pump messages or show UI, so disposal is checked again
                        // before the form is touched.
                        if (IsDisposed || manager.IsDisposed)
                        {
                            return;
                        }

                        // On a redirect the manager already holds the new address, as the log line
                        // shows, and the loop reconnects without evaluating the login result.
                        if (manager.CmdError == IxtaVik.TzCommandError.ERR_REDIRECT_TO_OTHER_SERVER)
                        {
                            manager.OnLogMessage("TzFormLogin.Login", $"Login: Redirect to '{manager.ServerAddress}");
                            localExit = true;
                        }
                        else
                        {
                            isLogined = manager.IsLogined;

                            manager.OnLogMessage("TzFormLogin.Login", string.Format("Login: {0}", isLogined ? "OK" : message));

                            switch (manager.CmdError)
                            {
                                // The user is asked whether to drop the existing session. OK sets
                                // IsDropUser and localExit; the continue jumps to the loop
                                // condition, so the login is retried. Cancel sets inPortal, which
                                // suppresses the generic message below before disconnecting.
                                case IxtaVik.TzCommandError.ERR_USER_ALREADY_LOGGED:

                                    isAutoLogin = false;
                                    if (owner != null)
                                    {
                                        IxtaVik.TzUtils.SetForegroundWindow(owner);
                                    }
                                    if (IxtaVik.InvisibleForm.ShowMessage(owner, message + Environment.NewLine +
                                        IxtaVik.TzLocalization.CreateText(252013, "Drop user ?"),
                                        IxtaVik.TzLocalization.CreateText(252012, "Login message"),
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                    {
                                        manager.IsDropUser = true;
                                        localExit = true;
                                        continue;
                                    }
                                    else
                                    {
                                        inPortal = true;
                                    }

                                    break;
                                // A successful update disconnects and exits the application and
                                // returns at once. A cancelled update sets inPortal, so the code
                                // below disconnects without a further message box.
                                case IxtaVik.TzCommandError.ERR_NEED_UPDATE_CLIENT:
                                    {
                                        isAutoLogin = false;
                                        inPortal = true;
                                        manager.OnLogMessage("TzFormLogin.Login", string.Format("Update"));
                                        if (manager.Update(message))
                                        {
                                            manager.OnLogMessage("TzFormLogin.Login", string.Format("Update OK"));
                                            manager.Disconnect();
                                            manager.Exit();
                                            return;
                                        }
                                        manager.OnLogMessage("TzFormLogin.Login", string.Format("Update Cancelled"));
                                        break;
                                    }
                            }
                            //
                            if (isLogined)
                            {
                                isAutoLogin = false;
                                // Setting DialogResult on a modal WinForms form closes it, which
                                // ends the login dialog with OK.
                                DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                // The message box appears only when no portal handling already
                                // ran, the server gave a message and the user did not close
                                // silently.
                                if (!inPortal && !string.IsNullOrEmpty(message) && !_silentClosing)
                                {
                                    if (isAutoLogin)
                                    {
                                        // An allowed error during auto-login leaves at once, with
                                        // no message box and without reaching the Disconnect
                                        // below; finally still clears isAutoLogin.
                                        if (autoLoginAllowErrors.Contains(manager.CmdError))
                                        {
                                            return;
                                        }
                                        isAutoLogin = false;
                                    }

                                    if (owner != null)
                                    {
                                        IxtaVik.TzUtils.SetForegroundWindow(owner);
                                    }
                                    IxtaVik.InvisibleForm.ShowMessage(owner, message,
                                        IxtaVik.TzLocalization.CreateText(252012, "Login message"), MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                                }
                                manager.OnLogMessage("TzFormLogin.Login", "Disconnect");
                                manager.Disconnect();
                            }
                        }
                    }
                    else
                    {
                        manager.OnLogMessage("TzFormLogin.Login", $"Connection: {message}");
                        // A connect error outside autoLoginAllowErrors ends auto-login mode, so
                        // the message is shown at once by the else branch below.
                        if (isAutoLogin)
                        {
                            if (!autoLoginAllowErrors.Contains(manager.CmdError))
                            {
                                isAutoLogin = false;
                            }
                        }

                        if (isAutoLogin)
                        {
                            // With timeout 30000 and a NoConnection failure after 35 s, the
                            // warning is shown; after 2 s nothing is shown and the call ends
                            // quietly.
                            if (stopwatch.ElapsedMilliseconds > timeout && !string.IsNullOrEmpty(message))
                            {
                                ShowMessage();
                            }
                        }
                        else
                        {
                            if (owner != null)
                            {
                                IxtaVik.TzUtils.SetForegroundWindow(owner);
                            }
                            if (!_silentClosing)
                            {
                                ShowMessage();
                            }
                        }
                    }
                } while (localExit);
            }
            finally
            {
                // Runs on every exit, including the early returns, so auto-login never outlives
                // one Login call; the controls are restored only while the form still exists.
                isAutoLogin = false;
                if (!IsDisposed)
                {
                    toolStripProgressBar.Visible = false;
                    btn_OK.Enabled = IsOkEnabled();
                    btn_Cancel.TextID = 520130;
                }
            }
        }

        /// <summary>
        /// Shows the message field as it was last set by Connect, under the "server not available"
        /// title.
        /// </summary>
        private void ShowMessage()
        {
            IxtaVik.InvisibleForm.ShowMessage(owner,
                message,
                IxtaVik.TzLocalization.CreateText(252007, "Obbenix Server not available"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        //----------------------------------------------
        private void ClearData()
        {
            manager.PassKey = string.Empty;
            chb_Password.Enabled = true;
        }

        /// <summary>
        /// Message boxes are owned by this form only while it is visible and not disposed;
        /// otherwise null is passed as the owner.
        /// </summary>
        private System.Windows.Forms.Form owner
        {
            get
            {
                if (Visible && !isDisposed)
                {
                    return this;
                }
                return null;
            }
        }


        //----------------------------------------------
        private bool IsOkEnabled()
        {
            if (LoginViewMode == IxtaVik.LoginViewModeEnum.Certificate)
            {
                return !string.IsNullOrEmpty(cb_Servers.Text.Trim()) && cb_Servers.SelectedItem != specItem && cb_Certificates.SelectedItem != null;
            }
            else
            {
                return !string.IsNullOrEmpty(cb_Servers.Text.Trim()) && !(cb_Servers.SelectedItem == specItem);
            }
        }
        //------------------------------------------------
        private void FillCheckboxes()
        {
            chb_ClientSelectionOnLogin.Visible = manager.Settings.Type == IxtaVik.SettingsKind.Server;
            chb_SysLogin.Visible = manager.Settings.Type == IxtaVik.SettingsKind.SysLogin;
        }

        //----------------------------------------------
        private void SLPProcessing()
        {
            if( manager.Settings.UseSLP(cb_Servers.Text, cb_Users.Text))
            {
                chb_UseSSL.Checked = manager.UseSSL;
                chb_SysLogin.Checked = manager.IsSysLogin;

                locker.Lock();
                if (String.IsNullOrEmpty(manager.PassKey))
                {
                    chb_Password.Checked = false;
                    tb_Password.Text = "";
                }
                else
                {
                    chb_Password.Checked = true;
                    tb_Password.Text = PASSWORD;
                }
                locker.Unlock();
            }
            else
            {
                // Outside the lock, so if the box held text, tb_Password_TextChanged runs and
                // clears the pass key.
                tb_Password.Text = "";
            }
        }
         
        //----------------------------------------------
        private void FillVersion()
        {
            lbl_Info.Text = loc_Version.Text;
        }

        /// <summary>
        /// Keeps lbl_Info in step when the localized version text changes after start-up.
        /// </summary>
        private void loc_Version_TextChanged(object sender, EventArgs e)
        {
            FillVersion();
        }
         

        private void btn_OK_Click(object sender, EventArgs e)
        {
            var userName = cb_Users.Text;
            // A typed user name is kept in the list for this session before the login attempt.
            if (!cb_Users.Items.Contains(userName))
            {
                cb_Users.Items.Add(userName);
            }
            Login();
        }

        /// <summary>
        /// Browse entry in the server list; the ToString text is what the combo box displays, and
        /// code finds it by reference comparison with specItem.
        /// </summary>
        internal class SpecialItem
        {
            public override string ToString()
            {
                return IxtaVik.TzLocalization.CreateText(252014, "<Browse for more...>");
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // A non-silent close lets OnClosing veto the close while a login is in progress.
            _silentClosing = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void chb_Password_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
            {
                return;
            }

            // Unchecking removes the PASSWORD text only when the settings hold a pass key; any
            // uncheck then drops the manager's pass key.
            if (!chb_Password.Checked && !string.IsNullOrEmpty(manager.Settings.PassKey))
            {
                tb_Password.Text = "";
            }
            if (!chb_Password.Checked)
            {
                ClearData();
            }
        }

        //------------------------------------------------
        private void cb_Servers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
            {
                return;
            }

            // The browse entry opens the server configuration dialog. On OK the list is rebuilt
            // from its recent servers, with the browse entry last again, and the chosen server
            // becomes the text.
            if (cb_Servers.SelectedItem == specItem)
            {
                using (var fConfig = new TzFormFenvaViks(manager))
                {
                    if (fConfig.ShowDialog() == DialogResult.OK)
                    {
                        var recentServers = fConfig.RecentServers;

                        cb_Servers.Items.Clear();
                        cb_Servers.Items.AddRange(recentServers);
                        cb_Servers.Items.Add(specItem);

                        cb_Servers.Text = fConfig.Server;
                    }
                    else
                    {
                        // On cancel the selection falls back to the first entry when anything
                        // besides the browse entry exists, e.g. [A, browse] selects A; setting
                        // SelectedIndex re-enters this handler on the normal branch and reloads
                        // the users.
                        if (cb_Servers.Items.Count > 1)
                        {
                            cb_Servers.SelectedIndex = 0;
                        }
                        else
                        {
                            cb_Servers.SelectedItem = null;
                        }
                    }
                }
            }
            else
            {
                // The user list is rebuilt under the lock; selecting a user happens after Unlock,
                // so cb_Users_SelectedIndexChanged runs SLPProcessing for the new selection.
                locker.Lock();

                var userText = cb_Users.Text;
                var users = manager.Settings.GetLogins(cb_Servers.Text).ToArray();
                cb_Users.Items.Clear();
                cb_Users.Items.AddRange(users);
                locker.Unlock();

                if ( users.Contains(userText))
                {
                    cb_Users.SelectedItem = userText;
                }
                else
                {
                    // The previous user is kept if the new server knows it; otherwise the first
                    // login is selected, or nothing when the list is empty.
                    cb_Users.SelectedIndex = users.Length > 0 ? 0 : -1;
                }
            }
        }

        private void cb_Servers_TextChanged(object sender, EventArgs e)
        {
            // Важно, чтобы вызов этой функции срабатывал до блокировки из-за локера
            btn_OK.Enabled = IsOkEnabled();
            //
            if (locker.Locked)
            {
                return;
            }
            //
            chb_Password.Checked = false;

            // Unlike the selection handler, the user selection happens inside the lock, so
            // SLPProcessing is called once explicitly afterwards.
            locker.Lock();

            var userText = cb_Users.Text;
            var users = manager.Settings.GetLogins(cb_Servers.Text).ToArray();
            cb_Users.Items.Clear();
            cb_Users.Items.AddRange(users);

            if (users.Contains(userText))
            {
                cb_Users.SelectedItem = userText;
            }
            else
            {
                cb_Users.SelectedIndex = users.Length > 0 ? 0 : -1;
            }

            locker.Unlock();
            SLPProcessing();
        }

        private void cb_Users_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
            {
                return;
            }
            // Only a real selection is checked; clearing the list gives -1 and is skipped.
            if( cb_Users.SelectedIndex >= 0)
            { 
                SLPProcessing();
            }
        }

        private void cb_Users_TextChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
            {
                return;
            }
            //
            chb_Password.Checked = false;
            //
            SLPProcessing();
        }

        private void tb_Password_TextChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
            {
                return;
            }
            // Any user edit of the password invalidates the stored pass key; programmatic changes
            // made under the lock do not.
            ClearData();
        }

        private void chb_UseSSL_CheckedChanged(object sender, EventArgs e)
        {
            btn_SSL.Visible = chb_UseSSL.Checked;
        }

        private void tsi_SSL_Click(object sender, EventArgs e)
        {
            // The certificate dialog writes the chosen thumbprint straight into the settings field
            // through ref.
            new IxtaVik.ClientCertificateManager(this).SetCertificate(true, ref manager.Settings.CertThumbprint);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // A silent close skips the close vetoes in OnClosing and the failure messages in
            // Login.
            _silentClosing = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Null until InitForm assigns the first mode, so that assignment never matches and always
        /// applies a layout.
        /// </summary>
        IxtaVik.LoginViewModeEnum? _loginViewModeEnum;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IxtaVik.LoginViewModeEnum? LoginViewMode
        {
            get
            {
                return _loginViewModeEnum;
            }
            set
            {
                // Assigning the current mode again does nothing, so panels and control values are
                // only touched on a real switch; any value other than Standard or Certificate
                // throws.
                if (_loginViewModeEnum != value)
                {
                    if (value == IxtaVik.LoginViewModeEnum.Standard)
                    {
                        panelLoginCertificate.Visible = false;

                        panelLoginCertificate.Dock = DockStyle.None;
                        panelLoginStandard.Dock = DockStyle.Fill;
                        panelLoginStandard.BringToFront();

                        panelLoginStandard.Visible = true;

                        // Each panel has its own client-selection checkbox, so the value is
                        // carried over from the panel being left.
                        chb_ClientSelectionOnLogin.Checked = chb_ClientSelectionOnLogin2.Checked;

                        // The user name set aside when entering certificate mode is restored if
                        // the box is still empty. E.g. "admin" goes to Tag, the text is cleared,
                        // and switching back shows "admin" again.
                        var userName = cb_Users.Tag?.ToString();
                        if (string.IsNullOrEmpty(cb_Users.Text) && userName != null)
                        {
                            cb_Users.Text = userName;
                        }

                        // Without certificate login the switch buttons are hidden and the user
                        // combo box takes the server box's width.
                        if (!manager.Settings.CanLoginViaCertificate)
                        {
                            btn_LoginCertificate.Visible = false;
                            btn_LoginStandard.Visible = false;
                            cb_Users.Width = cb_Servers.Width;
                        }

                    }
                    else if (value == IxtaVik.LoginViewModeEnum.Certificate)
                    {
                        panelLoginStandard.Visible = false;

                        panelLoginStandard.Dock = DockStyle.None;
                        panelLoginCertificate.Dock = DockStyle.Fill;
                        panelLoginCertificate.BringToFront();

                        panelLoginCertificate.Visible = true;

                        chb_ClientSelectionOnLogin2.Checked = chb_ClientSelectionOnLogin.Checked;
                        //
                        chb_UseSSL.Checked = true;
                        //
                        cb_Users.Tag = cb_Users.Text;
                        // Clearing the text outside the lock fires cb_Users_TextChanged, which
                        // unchecks the save-password box and runs SLPProcessing for an empty user.
                        cb_Users.Text = string.Empty;

                        var certManager = new IxtaVik.ClientCertificateManager(this);

                        FillCertificates(certManager);
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }

                    // Stored after the layout work so that IsOkEnabled below checks the new mode.
                    _loginViewModeEnum = value;
                    //
                    btn_OK.Enabled = IsOkEnabled();
                }
            }
        }

        private void btn_LoginCertificate_Click(object sender, EventArgs e)
        {
            LoginViewMode = IxtaVik.LoginViewModeEnum.Certificate;
        }

        private void btn_LoginStandard_Click(object sender, EventArgs e)
        {
            LoginViewMode = IxtaVik.LoginViewModeEnum.Standard;
        }

        /// <summary>
        /// Selecting the choose entry opens the certificate dialog. On success the list is
        /// refilled; on cancel the previous certificate kept in Tag is selected again. A normal
        /// certificate becomes the manager's thumbprint and is remembered in Tag.
        /// </summary>
        private async void cb_Certificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_Certificates.SelectedIndex != -1)
            {
                if (cb_Certificates.SelectedItem == IxtaVik.X509Certificate2Data.ChooseCertificate)
                {
                    // Yielding runs the rest on the UI message loop after this event returns; the
                    // form may be disposed by then, hence the check below.
                    await Task.Yield();
                    //
                    if (!IsDisposed)
                    {
                        var certManager = new IxtaVik.ClientCertificateManager(this);

                        if (certManager.SetCertificate(true, ref manager.Settings.CertThumbprint))
                        {
                            FillCertificates(certManager);
                        }
                        else
                        {
                            cb_Certificates.SelectedItem = cb_Certificates.Tag;
                        }

                        btn_OK.Enabled = IsOkEnabled();
                    }

                    return;
                }
                else
                {
                    var data = cb_Certificates.SelectedItem as IxtaVik.X509Certificate2Data;

                    manager.CertThumbprint = data.Thumbprint;

                    cb_Certificates.Tag = data;
                }
            }
            else
            {
                // With no selection the manager's thumbprint is cleared, so IsOkEnabled disables
                // OK in certificate mode.
                manager.CertThumbprint = null;
            }
            btn_OK.Enabled = IsOkEnabled();
        }

        private void FillCertificates(IxtaVik.ClientCertificateManager certManager)
        {
            // Every certificate is added, and the one whose thumbprint matches the manager's is
            // selected; the choose entry is appended last so it follows the real certificates.
            var certificates = certManager.GetCertificates(true);

            cb_Certificates.Items.Clear();

            foreach (var data in certificates)
            {
                cb_Certificates.Items.Add(data);
                if (manager.CertThumbprint == data.Thumbprint)
                {
                    cb_Certificates.SelectedItem = data;
                }
            }

            cb_Certificates.Items.Add(IxtaVik.X509Certificate2Data.ChooseCertificate);
        }

        private void HandleCapture(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the mouse capture and sending a caption button-down lets Windows drag
                // the form as if the logo were a title bar.
                IxtaVik.NativeWindowMethods.ReleaseCapture();
                IxtaVik.NativeWindowMethods.SendMessage(base.Handle, 0xA1 /*WM_NCLBUTTONDOWN*/, 0x2 /*HT_CAPTION*/, 0);
            }
        }

        private void chb_ClientSelectionOnLogin_CheckedChanged(object sender, EventArgs e)
        {
            // The two client-selection checkboxes mirror each other; the inequality check stops
            // each handler from setting the other again once they match.
            if (chb_ClientSelectionOnLogin2.Checked != chb_ClientSelectionOnLogin.Checked)
            {
                chb_ClientSelectionOnLogin2.Checked = chb_ClientSelectionOnLogin.Checked;
            }
        }

        private void chb_ClientSelectionOnLogin2_CheckedChanged(object sender, EventArgs e)
        {
            if (chb_ClientSelectionOnLogin2.Checked != chb_ClientSelectionOnLogin.Checked)
            {
                chb_ClientSelectionOnLogin.Checked = chb_ClientSelectionOnLogin2.Checked;
            }
        }
    }
}
