/*
 * Builds a command line that runs the external XML wizard executable with the current settings,
 * and lets the user copy it, save it as a .cmd file, or register it as a Windows scheduled task
 * under a fixed task name. Every checkbox and text box handler writes its value into the shared
 * m_settings object and rebuilds the command line from it. OnShown fills the controls under locker
 * so that these handlers stay silent, and then copies the control state into the settings itself.
 * When the credentials option is on, Encrypt sends the login to the server through m_manager and
 * stores the returned PassKey in the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
    public class TzAutomationForm : TzForm
    {
        /// <summary>
        /// GetTaskNames returns names with a ".job" suffix, so every lookup and DeleteTask append
        /// it, while OpenTask and CreateTask take the bare name.
        /// </summary>
        const string obbenixShedulerName = "ObbenixXMLWizard_42ABC653-90DC-48dc-AE89-B72739E898D7";
        /// <summary>
        /// Shared with the caller; its string form becomes everything after the quoted executable
        /// path in the command line and in the task parameters.
        /// </summary>
        TzXMLWizardSettings m_settings;
        TzBaseClientManager m_manager;
        IContainer components;
        TzCheckBox chb_Force;
        TzCheckBox chb_AutoStart;
        TzCheckBox chb_Silent;
        TzGroupBox gb_Settings;
        TzButton btn_CreateFile;
        TzGroupBox gb_Scheduler;
        TzCheckBox chb_UseScheduler;
        TzTextBox tb_CommandLine;
        TzButton btn_EditShcedule;
        TzListBox lbx_triggers;
        TzButton btn_Clipboard;
        TzCheckBox chb_SystemLogin;
        TzLabel lbl_Password;
        TzLabel lbl_Login;
        TzTextBox tb_Password;
        TzTextBox tb_Login;
        TzGroupBox gb_CommandLine;
        TzCheckBox chb_WithCredentials;
        TzGroupBox gb_Credentials;
        ErrorProvider errorProvider;
        Label lbl;
        /// <summary>
        /// While Locked, every change handler returns at once, so controls filled by code don't
        /// write back into m_settings, call Encrypt or create or delete the scheduled task.
        /// </summary>
        TzEventLocker locker = new TzEventLocker(true, null); 

        public TzAutomationForm (TzXMLWizardSettings settings, TzBaseClientManager manager)
        {
            m_settings = settings;
            m_manager = manager;
            InitializeComponent();
            EnableTabCheckBoxes(Controls);

        }

        /// <summary>
        /// Setting Checked to a new value raises CheckedChanged, which copies the value into
        /// m_settings unless locker is Locked.
        /// </summary>
        [TzConfigItem]
        public bool Auto
        {
            get { return chb_AutoStart.Checked; }
            set { chb_AutoStart.Checked = value; }
        }

        [TzConfigItem]
        public bool Force
        {
            get { return chb_Force.Checked; }
            set { chb_Force.Checked = value; }
        }

        [TzConfigItem]
        public bool Silent
        {
            get { return chb_Silent.Checked; }
            set { chb_Silent.Checked = value; }
        }

        public override TzHelpTopic HelpTopic
        {
            get { return TzHelpTopic.ObbenixXMLWizard; }
        }

        protected override void OnShown (EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // The lock must be taken before any control is touched, because the assignments
                // below raise CheckedChanged and TextChanged events.
                locker.Lock();
                List<string> tasks = new List<string>(new ScheduledTasks().GetTaskNames());
                // The scheduler checkbox reflects whether the task already exists; because the
                // form is locked, gb_UseScheduler_CheckedChanged does not create or delete the
                // task here.
                chb_UseScheduler.Checked = tasks.Contains(obbenixShedulerName + ".job");
                btn_EditShcedule.Enabled = lbx_triggers.Enabled = chb_UseScheduler.Checked;
                LoadConfig();

                tb_Login.Text = m_manager.LoginName;
                chb_SystemLogin.Checked = m_manager.IsSysLogin;
                // Credentials start checked only when the manager holds a non-empty PassKey.
                chb_WithCredentials.Checked = !string.IsNullOrEmpty(m_manager.PassKey);

                // The handlers were skipped while locked, so the control state is copied into the
                // settings here instead.
                m_settings.PassKey = m_manager.PassKey;
                m_settings.LoginName = tb_Login.Text;
                m_settings.Password = tb_Password.Text;

                m_settings.IsSysLogin = chb_SystemLogin.Checked;
                m_settings.Auto = chb_AutoStart.Checked;
                m_settings.Force = chb_Force.Checked;
                m_settings.Silent = chb_Silent.Checked;

                RefreshCommandLine();
                RefreshTriggers();
                tb_CommandLine.Focus();
            }
            finally
            {
                // Unlocking in finally keeps the handlers working even when a scheduler or config
                // call throws.
                locker.Unlock();
            }
        }

        protected override void OnClosed (EventArgs e)
        {
            base.OnClosed(e);
            SaveConfig();

            // These flags are cleared on the shared settings only after SaveConfig has run.
            m_settings.Auto = false;
            m_settings.Silent = false;
            m_settings.Force = false;

        }

        //------------------------------------------------------------------------
        protected override void Localization()
        {
            base.Localization();

            TextID = 150352;
            btn_CreateFile.TextID = 150353;
            btn_EditShcedule.TextID = 150354;
            gb_Settings.TextID = 150355;
            chb_UseScheduler.TextID = 150356;
            gb_Scheduler.TextID = 150357;
            gb_CommandLine.TextID = 150358;
            chb_Force.TextID = 150359;
            chb_AutoStart.TextID = 150360;
            chb_Silent.TextID = 150361;
            lbl_Login.TextID = 150370;
            lbl_Password.TextID = 150371;
            chb_SystemLogin.TextID = 150372;
            chb_WithCredentials.TextID = 150373;
            gb_Credentials.TextID = 150374;
            btn_Clipboard.TextID = 150375;

        }

        //------------------------------------------------------------------------
        void Encrypt()
        {
            using (TzQuery gQ = new TzQuery(TzCommand.cGlobalLogin))
            {
                TzDataRow row = new TzDataRow(TzTable.cGlobalLogin);
                row[TzGlobalLoginFilter.InstallCode].Value = TzLicenseManager.LicenseInstance.NativeInstallCode;
                row[TzGlobalLoginFilter.Login].Value = tb_Login.Text;
                row[TzGlobalLoginFilter.Password].Value = tb_Password.Text;
                row[TzGlobalLoginFilter.IsSysLogin].Value = chb_SystemLogin.Checked;
                // The OR'ed filter flags choose which row fields go into the exported table.
                gQ.DS.Tables.Add(row.ExportToDataTable(TzFilter.EmptyFilter | TzGlobalLoginFilter.Login | TzGlobalLoginFilter.Password | TzGlobalLoginFilter.IsSysLogin | TzGlobalLoginFilter.InstallCode));
                using (TzQuery result = m_manager.ProcessQuery(gQ, false))
                    if (result.Result == TzCommandError.ecmdOK)
                    {
                        // Reads the first row of the "PassKey" table, so a reply with no rows
                        // there would throw.
                        m_settings.PassKey = result.DS.Tables["PassKey"].Rows[0]["passkey"].ToString();
                        errorProvider.SetError(lbl, null);
                    }
                    else
                    {
                        string userName;
                        string excuse;
                        string techMsg;

                        result.GetErrorMessage(out userName, out excuse, out techMsg);
                        // lbl has no text and zero width and serves only as the place where the
                        // error icon is shown.
                        errorProvider.SetError(lbl, excuse);
                    }
            }
            RefreshCommandLine();
        }

        void RefreshCommandLine()
        {
            // The path is quoted so that spaces in it survive; with settings string S the text
            // becomes "<path>" S.
            tb_CommandLine.Text = $"\"{TzTypesSettings.ObbenixXMLWizardPath}\" {m_settings}";
        }

        void RefreshTriggers()
        {
            // The list is cleared first, so it stays empty when the task does not exist; each
            // trigger is listed by its ToString.
            lbx_triggers.Items.Clear();

            ScheduledTasks scheduledTasks = new ScheduledTasks();
            List<string> tasks = new List<string>(scheduledTasks.GetTaskNames());
            if (tasks.Contains(obbenixShedulerName + ".job"))
            {
                SchedulerTask st = scheduledTasks.OpenTask(obbenixShedulerName);
                foreach (object tr in st.Triggers)
                    lbx_triggers.Items.Add(tr.ToString());
            }
        }

        /// <summary>
        /// Encryption runs only when credentials are wanted and none of the three credential
        /// controls holds focus, so moving between them does not send a server query for each
        /// field.
        /// </summary>
        void CheckIsEncryptNeeded ()
        {
            if ((!tb_Login.Focused)
                && (!tb_Password.Focused)
                && (!chb_WithCredentials.Focused)
                && chb_WithCredentials.Checked)
            {
                Encrypt();
            }
        }
        //------------------------------------------------------------------------
        void tb_Login_TextChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            // The trimmed text goes into the settings, while the box keeps what was typed.
            m_settings.LoginName = tb_Login.Text.Trim();
            RefreshCommandLine();
        }

        private void tb_Login_Leave (object sender, EventArgs e)
        {
            CheckIsEncryptNeeded();
        }

        void tb_Password_TextChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            m_settings.Password = tb_Password.Text.Trim();
            RefreshCommandLine();
        }

        private void tb_Password_Leave (object sender, EventArgs e)
        {
            CheckIsEncryptNeeded();
        }

        void chb_SystemLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            m_settings.IsSysLogin = chb_SystemLogin.Checked;
            RefreshCommandLine();
        }

        private void chb_WithCredentials_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            // Unchecking drops the passkey and puts the plain login fields back into the settings.
            if (chb_WithCredentials.Checked)
                Encrypt();
            else
            {
                errorProvider.SetError(lbl, null);
                m_settings.PassKey = null;
                m_settings.LoginName = tb_Login.Text.Trim();
                m_settings.Password = tb_Password.Text.Trim();
                m_settings.IsSysLogin = chb_SystemLogin.Checked;
            }
            RefreshCommandLine();
        }

        private void chb_WithCredentials_Leave (object sender, EventArgs e)
        {
            CheckIsEncryptNeeded();
        }

        void chb_Force_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            m_settings.Force = chb_Force.Checked;
            RefreshCommandLine();
        }

        void chb_AutoStart_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            m_settings.Auto = chb_AutoStart.Checked;
            RefreshCommandLine();
        }

        void chb_Silent_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            m_settings.Silent = chb_Silent.Checked;
            RefreshCommandLine();
        }

        void gb_UseScheduler_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            // Checking the box reuses the existing task or creates and saves a new one, then shows
            // its edit dialog owned by this form. Unchecking deletes the task if it exists.
            ScheduledTasks scheduledTasks = new ScheduledTasks();
            List<string> tasks = new List<string>(scheduledTasks.GetTaskNames());
            SchedulerTask st = null;
            if (chb_UseScheduler.Checked)
            {
                if (tasks.Contains(obbenixShedulerName + ".job"))
                {
                    st = scheduledTasks.OpenTask(obbenixShedulerName);
                    // An existing task gets the current path and parameters before the dialog
                    // opens.
                    st.ApplicationName = TzTypesSettings.ObbenixXMLWizardPath;
                    st.Parameters = m_settings.ToString();
                }
                else
                {
                    st = scheduledTasks.CreateTask(obbenixShedulerName);
                    st.ApplicationName = TzTypesSettings.ObbenixXMLWizardPath;
                    st.Parameters = m_settings.ToString();
                    // A new task starts with one daily trigger, which the user can change in the
                    // edit dialog shown next.
                    DailyTrigger dt = new DailyTrigger(23, 0, 1);
                    st.Triggers.Add(dt);
                    st.Save();
                }
                st.DisplayForEdit(Handle);
            }
            else
                if (tasks.Contains(obbenixShedulerName + ".job"))
                scheduledTasks.DeleteTask(obbenixShedulerName + ".job");

            // The edit button and the trigger list are enabled only while the scheduler is in use.
            btn_EditShcedule.Enabled = lbx_triggers.Enabled = chb_UseScheduler.Checked;

            RefreshTriggers();
        }

        void btn_EditShcedule_Click(object sender, EventArgs e)
        {
            ScheduledTasks scheduledTasks = new ScheduledTasks();
            List<string> tasks = new List<string>(scheduledTasks.GetTaskNames());
            // The task is updated with the current path and parameters before editing; if the task
            // is missing, only the list is refreshed.
            if (tasks.Contains(obbenixShedulerName + ".job"))
            {
                SchedulerTask st = scheduledTasks.OpenTask(obbenixShedulerName);
                st.ApplicationName = TzTypesSettings.ObbenixXMLWizardPath;
                st.Parameters = m_settings.ToString();
                st.DisplayForEdit(Handle);
            }
            RefreshTriggers();
        }

        void btn_Clipboard_Click(object sender, EventArgs e)
        {
            TzUtils.SetClipboardText(tb_CommandLine.Text);
        }

        void btn_CreateFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // Falls back to the application's startup folder when BackupPath is empty or
                // missing, and writes that fallback into the shared settings.
                if (string.IsNullOrEmpty(m_settings.BackupPath) || !Directory.Exists(m_settings.BackupPath))
                    m_settings.BackupPath = Application.StartupPath;

                sfd.InitialDirectory = m_settings.BackupPath;
                sfd.FileName = "obbenix_backup.cmd";
                sfd.Filter = "CMD|*.cmd";
                if (sfd.ShowDialog() == DialogResult.OK)
                    using (StreamWriter sw = new StreamWriter(sfd.FileName, false, Encoding.Default))
                    {
                        sw.Write(tb_CommandLine.Text);
                    }
            }

        }

        void btn_OK_Click(object sender, EventArgs e)
        {
            Close();
        }
        //------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // components owns the errorProvider, so disposing it removes the error icons.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. Several checkboxes get Checked = true before their
        /// CheckedChanged handler is attached, so no handler runs while the form is being
        /// constructed.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzAutomationForm));
            chb_Force = new TzCheckBox();
            chb_AutoStart = new TzCheckBox();
            chb_Silent = new TzCheckBox();
            gb_Settings = new TzGroupBox();
            chb_WithCredentials = new TzCheckBox();
            chb_SystemLogin = new TzCheckBox();
            lbl_Password = new TzLabel();
            lbl_Login = new TzLabel();
            tb_Password = new TzTextBox();
            tb_Login = new TzTextBox();
            btn_Clipboard = new TzButton();
            tb_CommandLine = new TzTextBox();
            btn_CreateFile = new TzButton();
            gb_Scheduler = new TzGroupBox();
            lbx_triggers = new TzListBox();
            btn_EditShcedule = new TzButton();
            chb_UseScheduler = new TzCheckBox();
            gb_CommandLine = new TzGroupBox();
            gb_Credentials = new TzGroupBox();
            lbl = new Label();
            errorProvider = new ErrorProvider(components);
            gb_Settings.SuspendLayout();
            gb_Scheduler.SuspendLayout();
            gb_CommandLine.SuspendLayout();
            gb_Credentials.SuspendLayout();
            SuspendLayout();
            // 
            // chb_Force
            // 
            chb_Force.AutoSize = true;
            chb_Force.Location = new Point(18, 43);
            chb_Force.Name = "chb_Force";
            chb_Force.Size = new Size(92, 17);
            chb_Force.TabIndex = 1;
            chb_Force.TabStop = false;
            chb_Force.Text = "Force backup";
            chb_Force.TextID = 0;
            chb_Force.UseVisualStyleBackColor = true;
            chb_Force.CheckedChanged += new EventHandler(chb_Force_CheckedChanged);
            // 
            // chb_AutoStart
            // 
            chb_AutoStart.AutoSize = true;
            chb_AutoStart.Checked = true;
            chb_AutoStart.CheckState = CheckState.Checked;
            chb_AutoStart.Location = new Point(18, 19);
            chb_AutoStart.Name = "chb_AutoStart";
            chb_AutoStart.Size = new Size(71, 17);
            chb_AutoStart.TabIndex = 0;
            chb_AutoStart.TabStop = false;
            chb_AutoStart.Text = "Auto start";
            chb_AutoStart.TextID = 0;
            chb_AutoStart.UseVisualStyleBackColor = true;
            chb_AutoStart.CheckedChanged += new EventHandler(chb_AutoStart_CheckedChanged);
            // 
            // chb_Silent
            // 
            chb_Silent.AutoSize = true;
            chb_Silent.Checked = true;
            chb_Silent.CheckState = CheckState.Checked;
            chb_Silent.Location = new Point(18, 67);
            chb_Silent.Name = "chb_Silent";
            chb_Silent.Size = new Size(81, 17);
            chb_Silent.TabIndex = 2;
            chb_Silent.TabStop = false;
            chb_Silent.Text = "Silent mode";
            chb_Silent.TextID = 0;
            chb_Silent.UseVisualStyleBackColor = true;
            chb_Silent.CheckedChanged += new EventHandler(chb_Silent_CheckedChanged);
            // 
            // gb_Settings
            // 
            gb_Settings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gb_Settings.Controls.Add(chb_Silent);
            gb_Settings.Controls.Add(chb_AutoStart);
            gb_Settings.Controls.Add(chb_Force);
            gb_Settings.Location = new Point(295, 81);
            gb_Settings.Name = "gb_Settings";
            gb_Settings.Size = new Size(288, 116);
            gb_Settings.TabIndex = 2;
            gb_Settings.TabStop = false;
            gb_Settings.Text = "Settings";
            // 
            // chb_WithCredentials
            // 
            chb_WithCredentials.AutoSize = true;
            chb_WithCredentials.Checked = true;
            chb_WithCredentials.CheckState = CheckState.Checked;
            chb_WithCredentials.Location = new Point(18, 94);
            chb_WithCredentials.Name = "chb_WithCredentials";
            chb_WithCredentials.Size = new Size(152, 17);
            chb_WithCredentials.TabIndex = 5;
            chb_WithCredentials.TabStop = false;
            chb_WithCredentials.Text = "With encrypted credentials";
            chb_WithCredentials.TextID = 0;
            chb_WithCredentials.UseVisualStyleBackColor = true;
            chb_WithCredentials.Leave += new EventHandler(chb_WithCredentials_Leave);
            chb_WithCredentials.CheckedChanged += new EventHandler(chb_WithCredentials_CheckedChanged);
            // 
            // chb_SystemLogin
            // 
            chb_SystemLogin.AutoSize = true;
            chb_SystemLogin.Checked = true;
            chb_SystemLogin.CheckState = CheckState.Checked;
            chb_SystemLogin.Location = new Point(18, 70);
            chb_SystemLogin.Name = "chb_SystemLogin";
            chb_SystemLogin.Size = new Size(89, 17);
            chb_SystemLogin.TabIndex = 4;
            chb_SystemLogin.TabStop = false;
            chb_SystemLogin.Text = "System Login";
            chb_SystemLogin.TextID = 0;
            chb_SystemLogin.UseVisualStyleBackColor = true;
            chb_SystemLogin.CheckedChanged += new EventHandler(chb_SystemLogin_CheckedChanged);
            // 
            // lbl_Password
            // 
            lbl_Password.AutoEllipsis = true;
            lbl_Password.Location = new Point(15, 44);
            lbl_Password.Name = "lbl_Password";
            lbl_Password.Size = new Size(112, 20);
            lbl_Password.TabIndex = 2;
            lbl_Password.Text = "Password";
            lbl_Password.TextAlign = ContentAlignment.MiddleLeft;
            lbl_Password.TextID = 0;
            lbl_Password.TooltipText = "";
            // 
            // lbl_Login
            // 
            lbl_Login.AutoEllipsis = true;
            lbl_Login.Location = new Point(15, 20);
            lbl_Login.Name = "lbl_Login";
            lbl_Login.Size = new Size(112, 20);
            lbl_Login.TabIndex = 0;
            lbl_Login.Text = "Login";
            lbl_Login.TextAlign = ContentAlignment.MiddleLeft;
            lbl_Login.TextID = 0;
            lbl_Login.TooltipText = "";
            // 
            // tb_Password
            // 
            tb_Password.AllowPaste = true;
            tb_Password.Location = new Point(133, 44);
            tb_Password.Name = "tb_Password";
            tb_Password.PasswordChar = '*';
            tb_Password.Size = new Size(135, 20);
            tb_Password.TabIndex = 3;
            tb_Password.TextChanged += new EventHandler(tb_Password_TextChanged);
            tb_Password.Leave += new EventHandler(tb_Password_Leave);
            // 
            // tb_Login
            // 
            tb_Login.AllowPaste = true;
            tb_Login.Location = new Point(133, 20);
            tb_Login.Name = "tb_Login";
            tb_Login.Size = new Size(135, 20);
            tb_Login.TabIndex = 1;
            tb_Login.TextChanged += new EventHandler(tb_Login_TextChanged);
            tb_Login.Leave += new EventHandler(tb_Login_Leave);
            // 
            // btn_Clipboard
            // 
            btn_Clipboard.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Clipboard.BackColor = SystemColors.Control;
            btn_Clipboard.Location = new Point(291, 45);
            btn_Clipboard.Name = "btn_Clipboard";
            btn_Clipboard.Size = new Size(137, 23);
            btn_Clipboard.TabIndex = 1;
            btn_Clipboard.Text = "Copy to Clipboard";
            btn_Clipboard.TextID = 0;
            btn_Clipboard.TooltipText = "";
            btn_Clipboard.UseVisualStyleBackColor = true;
            btn_Clipboard.Click += new EventHandler(btn_Clipboard_Click);
            // 
            // tb_CommandLine
            // 
            tb_CommandLine.AllowPaste = true;
            tb_CommandLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_CommandLine.Location = new Point(18, 19);
            tb_CommandLine.Name = "tb_CommandLine";
            tb_CommandLine.Size = new Size(553, 20);
            tb_CommandLine.TabIndex = 0;
            // 
            // btn_CreateFile
            // 
            btn_CreateFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_CreateFile.BackColor = SystemColors.Control;
            btn_CreateFile.Location = new Point(434, 45);
            btn_CreateFile.Name = "btn_CreateFile";
            btn_CreateFile.Size = new Size(137, 23);
            btn_CreateFile.TabIndex = 2;
            btn_CreateFile.Text = "Create File";
            btn_CreateFile.TextID = 0;
            btn_CreateFile.TooltipText = "";
            btn_CreateFile.UseVisualStyleBackColor = true;
            btn_CreateFile.Click += new EventHandler(btn_CreateFile_Click);
            // 
            // gb_Scheduler
            // 
            gb_Scheduler.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gb_Scheduler.Controls.Add(lbx_triggers);
            gb_Scheduler.Controls.Add(btn_EditShcedule);
            gb_Scheduler.Controls.Add(chb_UseScheduler);
            gb_Scheduler.Location = new Point(0, 203);
            gb_Scheduler.Name = "gb_Scheduler";
            gb_Scheduler.Size = new Size(583, 163);
            gb_Scheduler.TabIndex = 3;
            gb_Scheduler.TabStop = false;
            gb_Scheduler.Text = "Task Scheduler";
            // 
            // lbx_triggers
            // 
            lbx_triggers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbx_triggers.FormattingEnabled = true;
            lbx_triggers.Location = new Point(12, 44);
            lbx_triggers.Name = "lbx_triggers";
            lbx_triggers.Size = new Size(559, 108);
            lbx_triggers.TabIndex = 2;
            // 
            // btn_EditShcedule
            // 
            btn_EditShcedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_EditShcedule.BackColor = SystemColors.Control;
            btn_EditShcedule.Location = new Point(434, 15);
            btn_EditShcedule.Name = "btn_EditShcedule";
            btn_EditShcedule.Size = new Size(137, 23);
            btn_EditShcedule.TabIndex = 1;
            btn_EditShcedule.Text = "Edit";
            btn_EditShcedule.TextID = 0;
            btn_EditShcedule.TooltipText = "";
            btn_EditShcedule.UseVisualStyleBackColor = true;
            btn_EditShcedule.Click += new EventHandler(btn_EditShcedule_Click);
            // 
            // chb_UseScheduler
            // 
            chb_UseScheduler.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            chb_UseScheduler.Location = new Point(12, 19);
            chb_UseScheduler.Name = "chb_UseScheduler";
            chb_UseScheduler.Size = new Size(416, 17);
            chb_UseScheduler.TabIndex = 0;
            chb_UseScheduler.TabStop = false;
            chb_UseScheduler.Text = "Use System Task Scheduler";
            chb_UseScheduler.TextID = 0;
            chb_UseScheduler.UseVisualStyleBackColor = true;
            chb_UseScheduler.CheckedChanged += new EventHandler(gb_UseScheduler_CheckedChanged);
            // 
            // gb_CommandLine
            // 
            gb_CommandLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gb_CommandLine.Controls.Add(btn_Clipboard);
            gb_CommandLine.Controls.Add(btn_CreateFile);
            gb_CommandLine.Controls.Add(tb_CommandLine);
            gb_CommandLine.Location = new Point(0, 3);
            gb_CommandLine.Name = "gb_CommandLine";
            gb_CommandLine.Size = new Size(583, 72);
            gb_CommandLine.TabIndex = 0;
            gb_CommandLine.TabStop = false;
            gb_CommandLine.Text = "Command Line";
            // 
            // gb_Credentials
            // 
            gb_Credentials.Controls.Add(lbl);
            gb_Credentials.Controls.Add(chb_WithCredentials);
            gb_Credentials.Controls.Add(lbl_Login);
            gb_Credentials.Controls.Add(chb_SystemLogin);
            gb_Credentials.Controls.Add(tb_Login);
            gb_Credentials.Controls.Add(tb_Password);
            gb_Credentials.Controls.Add(lbl_Password);
            gb_Credentials.Location = new Point(0, 81);
            gb_Credentials.Name = "gb_Credentials";
            gb_Credentials.Size = new Size(288, 116);
            gb_Credentials.TabIndex = 1;
            gb_Credentials.TabStop = false;
            gb_Credentials.Text = "Obbenix Credentials";
            // 
            // lbl
            // 
            lbl.AutoSize = true;
            lbl.Location = new Point(268, 40);
            lbl.Name = "lbl";
            lbl.Size = new Size(0, 13);
            lbl.TabIndex = 6;
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // TzAutomationForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 366);
            Controls.Add(gb_Credentials);
            Controls.Add(gb_CommandLine);
            Controls.Add(gb_Scheduler);
            Controls.Add(gb_Settings);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(600, 400);
            Name = "TzAutomationForm";
            Text = "XML Backup Automation";
            gb_Settings.ResumeLayout(false);
            gb_Settings.PerformLayout();
            gb_Scheduler.ResumeLayout(false);
            gb_CommandLine.ResumeLayout(false);
            gb_CommandLine.PerformLayout();
            gb_Credentials.ResumeLayout(false);
            gb_Credentials.PerformLayout();
            ResumeLayout(false);
        }
    }
}
