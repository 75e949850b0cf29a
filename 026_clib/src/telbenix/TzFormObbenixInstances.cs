/*
 * Runs a wizard dialog that lists instances, creates new ones and lets the user pick one. The
 * constructor stores the start action and the query manager, builds the controls, then hands the
 * manager to the instance list and database controls. On the first show the wizard jumps to the
 * create page or the main page, depending on the action. Creating an instance passes through the
 * create-instance page, which checks the name and passes SQL settings to dbManagementControl, then
 * through the SQL page, which builds the instance from the form fields and calls
 * manager.NewInstance. Events from the instance list are raised again as the form's own events,
 * and picking an instance closes the dialog with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;


namespace TelbeNix
{
    public partial class TzFormObbenixInstances : PelriDor.TzForm
    {
        public override IxtaVik.TzHelpTopic HelpTopic { get { return TzHelpTopic.ObbenixInstancesMenu; } }

        private ObbenixInstanceActionEnum action;
        private IObbenixInstanceQueryManager manager;
        /// <summary>
        /// Lets the first-show page jump and the remote-connections reset run once, since
        /// InitPageMain also runs each time the main page is shown from Back.
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// The name checks and instance creation call manager directly, so a form that reaches
        /// those pages needs a non-null manager.
        /// </summary>
        public TzFormObbenixInstances(IObbenixInstanceQueryManager manager = null, ObbenixInstanceActionEnum action = ObbenixInstanceActionEnum.New)
            : base(false, true)
        {
            this.action = action;
            // InitForm runs before manager is stored, so the controls exist when the manager is
            // handed to them below, and InitForm must not use manager.
            InitForm();

            this.manager = manager;
            instancesControl.manager = manager;
            dbManagementControl.manager = manager;
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            // dbManagementControl reports its progress through this form's status-strip label and
            // progress bar.
            if (dbManagementControl != null)
            {
                dbManagementControl.label = toolStripStatusLabel;
                dbManagementControl.progressBar = toolStripProgressBar;
            }

            tsl_Version.Visible = false;

            tb_SysLogin.Text = TzTypesSettings.SysLogin;
            tb_SysPassword.Text = TzTypesSettings.SysPassword;

            instancesControl.OnCreateInstance += new NullEventHandler(instancesControl_OnCreateInstance);
            instancesControl.OnRemoveInstance += new ObbenixInstanceEventHandler(instancesControl_OnRemoveInstance);
            instancesControl.OnSetInstance += new ObbenixInstanceEventHandler(instancesControl_OnSetInstance);
            instancesControl.OnRefreshInstances += new NullEventHandler(instancesControl_OnRefreshInstances);

            tb_SetupPath.Text = TzTypesSettings.CurrentSetupPath;
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = (int)TzLocTextEnum.ObbenixInstanceParams;

            lbl_InstanceName.TextID = (int)TzLocTextEnum.ObbenixInstanceName;
            line_NewInstance.TextID = (int)TzLocTextEnum.NewInstance;
            chb_AutoStart.TextID = (int)TzLocTextEnum.AutoStartSqlServerAndFenvaVik;
            chb_RemoteConnections.TextID = (int)TzLocTextEnum.AllowRemoteConnections;
            lbl_SysLogin.TextID = (int)TzLocTextEnum.SysLogin;
            lbl_SysPassword.TextID = (int)TzLocTextEnum.SysPassword;

            lineSystemLogin.TextID = (int)TzLocTextEnum.SysLogin;
            lineOptions.TextID = (int)TzLocTextEnum.Options;

            TzLocalization.Localize(chb_Portable);
        }

        protected override void OnShown(EventArgs e)
        {
            // The portable option is shown only in debug mode, and this is set before the base
            // show logic runs.
            chb_Portable.Visible = TzTypesSettings.isDebugMode;

            base.OnShown(e);
            InitPageMain();
        }

        private void InitPageMain()
        {
            // The list is reloaded on every call, not only the first.
            instancesControl.RefreshInstances();
            if (isFirst)
            {
                isFirst = false;
                switch (action)
                {
                    case ObbenixInstanceActionEnum.New:
                        wizard.NextTo(pageCreateInstance);
                        break;
                    case ObbenixInstanceActionEnum.Manage:
                        wizard.NextTo(pageMain);
                        break;
                }

                // Remote connections start unchecked only on the first show, so a later return to
                // the main page keeps the user's choice.
                chb_RemoteConnections.Checked = false;
            }
        }

        private void pageMain_CloseFromNext(object sender, PageEventArgs e)
        {
        }

        private void pageMain_ShowFromBack(object sender, EventArgs e)
        {
            InitPageMain();
            helpProvider.SetHelpKeyword(wizard, TzHelpTopic.ObbenixInstances);
        }

        private void pageCreateInstance_CloseFromBack(object sender, PageEventArgs e)
        {
            // Back from the create page always lands on the main page.
            e.Page = pageMain;
        }

        private void pageCreateInstance_ShowFromNext(object sender, EventArgs e)
        {
            tb_InstanceName.Text = "New";
            tb_InstanceName.Focus();
            helpProvider.SetHelpKeyword(wizard, TzHelpTopic.NewObbenixInstance);
        }

        private void pageCreateInstance_BeforeCloseFromNext(object sender, PageEventArgs e)
        {
            string error;
            // The trimmed name is checked, and any non-empty error cancels the move forward and
            // keeps the user on this page.
            manager.CheckInstanceName(tb_InstanceName.Text.Trim(), out error);

            if (!String.IsNullOrEmpty(error))
            {
                e.Cancel = true;
                TzUtils.ShowErrorMessage(this, TzLocTextEnum.ObbenixInstanceCheck, error);
                return;
            }

            // The manager's SQL connection settings are copied into a new DradeRen with template
            // clients included, and given to dbManagementControl together with the trimmed name
            // before the SQL page opens.
            DradeRen db = new DradeRen();
            db.Instance = manager.SqlInstance;
            db.Login = manager.SqlLogin;
            db.Password = manager.SqlPassword;
            db.SSPI = manager.SqlSSPI;
            db.IncludeTemplateClients = true;
            dbManagementControl.SetSqlSettings(tb_InstanceName.Text.Trim(), db);
        }

        private void pageInstances_CloseFromBack(object sender, PageEventArgs e)
        {
            e.Page = pageMain;
        }

        private void pageInstances_ShowFromNext(object sender, EventArgs e)
        {
            instancesControl.RefreshInstances();
            helpProvider.SetHelpKeyword(wizard, TzHelpTopic.ObbenixInstances);
        }

        private void pageSQL_ShowFromNext(object sender, EventArgs e)
        {
            helpProvider.SetHelpKeyword(wizard, TzHelpTopic.NewObbenixInstance);
        }

        private void pageSQL_BeforeCloseFromNext(object sender, PageEventArgs e)
        {
            // Cancel is set first, so the wizard never moves on by itself: success jumps to the
            // main page in code, and an error leaves the user on this page.
            e.Cancel = true;
            string error;
            // The name, login and password are trimmed, but the setup path is passed as typed.
            ObbenixInstance instance = new ObbenixInstance(tb_InstanceName.Text.Trim(), true, dbManagementControl.DB);
            instance.AutoStart = chb_AutoStart.Checked;
            instance.AllowRemoteConnections = chb_RemoteConnections.Checked;
            instance.SysLogin = tb_SysLogin.Text.Trim();
            instance.SysPassword = tb_SysPassword.Text.Trim();
            instance.Portable = chb_Portable.Checked;
            instance.SetupPath = tb_SetupPath.Text;
            manager.NewInstance(instance, out error);

            if (!String.IsNullOrEmpty(error))
            {
                TzUtils.ShowErrorMessage(this, TzLocTextEnum.ObbenixInstanceCheck, error);
                return;
            }

            if (instance != null)
            {
                instancesControl.RefreshInstances();
                wizard.NextTo(pageMain);
            }
        }

        private void tb_InstanceName_Leave(object sender, EventArgs e)
        {
            string error;
            // The untrimmed text is checked here, and the name the manager returns builds the
            // full-name preview; on an error a message box appears and focus goes back to the name
            // box.
            string name = manager.CheckInstanceName(tb_InstanceName.Text, out error);

            if (String.IsNullOrEmpty(error))
            {
                tb_InstanceFullName.Text = TzTypesSettings.GetFullInstanceName(name);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, error);
                tb_InstanceName.Focus();
            }
        }

        private void instancesControl_OnCreateInstance()
        {
            wizard.NextTo(pageCreateInstance);
        }

        private void instancesControl_OnRemoveInstance(ObbenixInstance instance)
        {
            OnRemoveInstance?.Invoke(instance);
        }

        private void instancesControl_OnSetInstance(ObbenixInstance instance)
        {
            // Subscribers get the chosen instance before the dialog closes with OK.
            OnSetInstance?.Invoke(instance);
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void instancesControl_OnRefreshInstances()
        {
            OnRefreshInstances?.Invoke();
        }

        /// <summary>
        /// These events raise the instance list control's events again and fire only when something
        /// is subscribed.
        /// </summary>
        public event NullEventHandler OnRefreshInstances;
        public event ObbenixInstanceEventHandler OnRemoveInstance;
        public event ObbenixInstanceEventHandler OnSetInstance;

        private void btn_SetupPath_Click(object sender, EventArgs e)
        {
            // SelectSetupFile updates the shared CurrentSetupPath by reference. When it returns
            // false, the portable option is cleared if the stored path is empty or points to no
            // file, and clearing it disables the path controls through
            // chb_Portable_CheckedChanged.
            if (TzSetupUtils.SelectSetupFile(this, ref TzTypesSettings.CurrentSetupPath))
            {
                tb_SetupPath.Text = TzTypesSettings.CurrentSetupPath;
            }
            else
            {
                if (String.IsNullOrEmpty(TzTypesSettings.CurrentSetupPath) || !File.Exists(TzTypesSettings.CurrentSetupPath))
                    chb_Portable.Checked = false;
            }
        }

        private void chb_Portable_CheckedChanged(object sender, EventArgs e)
        {
            // The path box and button are enabled only while portable is checked. Checking it with
            // no existing file opens the picker through PerformClick, and a failed pick can clear
            // the box again, which runs this handler once more with Checked false.
            tb_SetupPath.Enabled = btn_SetupPath.Enabled = chb_Portable.Checked;
            if (chb_Portable.Checked)
            {
                if (String.IsNullOrEmpty(tb_SetupPath.Text) || !File.Exists(tb_SetupPath.Text))
                {
                    btn_SetupPath.PerformClick();
                }
            }
        }
    }
}
