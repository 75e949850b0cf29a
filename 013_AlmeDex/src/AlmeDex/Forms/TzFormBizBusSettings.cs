/*
 * Dialog that collects registration settings through five text boxes bound to a view model's
 * settings object. It then hands that object to the caller through the Register event. Clicking
 * register awaits the handler's string. A null or empty result closes the dialog with OK, and
 * anything else keeps it open.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using IxtaVik.Interfaces;

namespace AlmeDex.Forms
{
    public partial class TzFormBizBusSettings : TzForm
    {
       public TzFormBizBusSettings()
        {
        }

        public IBizBusRegisterSettings settings { get => _model.Settings; }

        /// <summary>
        /// The handler's returned string decides the outcome, where null or empty means success;
        /// with several subscribers only the last handler's result is used.
        /// </summary>
        public event Func<IWin32Window, IBizBusRegisterSettings, System.Threading.Tasks.Task<string>> Register;

        /// <summary>
        /// Initialized before InitForm runs, so the settings property is usable when the bindings
        /// are created.
        /// </summary>
        Classes.BizBusRegisterSettingsViewModel _model = new Classes.BizBusRegisterSettingsViewModel();
       
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            // Member names come via nameof from Classes.BizBusRegisterSettings, so the object
            // returned by settings must expose these properties.
            this.tb_BizBusUrl.DataBindings.Add("Text", settings, nameof(Classes.BizBusRegisterSettings.Url));
            this.tb_BizBusPlatformId.DataBindings.Add("Text", settings, nameof(Classes.BizBusRegisterSettings.PlatformId));
            this.tb_BizBusIntegrationKey.DataBindings.Add("Text", settings, nameof(Classes.BizBusRegisterSettings.IntegrationKey));
            this.tb_BizBusActivatingUser.DataBindings.Add("Text", settings, nameof(Classes.BizBusRegisterSettings.ActivatingUser));
            this.tb_BizBusBearer.DataBindings.Add("Text", settings, nameof(Classes.BizBusRegisterSettings.Bearer));
            // Mono schliesst den Dialog schon mit dem DialogResult des Knopfs, bevor die Registrierung antwortet; OK setzt btn_Register_Click
            this.btn_Register.DialogResult = DialogResult.None;

            // Default values are assigned on the model after the bindings are created.
            _model.url = "https://app.treuhandplattform.ch/bbopman/v1/platform/confirmfenvavikregistration.json";
            _model.activatingUser = "System User";
        }

        protected override void Localization()
        {
            base.Localization();
            TzLocalization.Localize(this);
            TzLocalization.Localize(lbl_BizBusActivatingUser);
            TzLocalization.Localize(lbl_BizBusAutorization);
            TzLocalization.Localize(lbl_BizBusIntegrationKey);
            TzLocalization.Localize(lbl_BizBusPlatformId);
            TzLocalization.Localize(lbl_BizBusUrl);
            TzLocalization.Localize(btn_Register);
            TzLocalization.Localize(btn_Cancel);
        }

        /// <summary>
        /// With no Register subscriber the click does nothing and the dialog stays open.
        /// </summary>
        private async void btn_Register_Click(object sender, EventArgs e)
        {
            if (this.Register != null)
            {
                // Cleared before the await so the dialog cannot close while registration is
                // pending.
                this.DialogResult = DialogResult.None;
                if (string.IsNullOrEmpty(await this.Register(this, this.settings)))
                {
                    // Only an empty or null result closes the dialog; any other string leaves it
                    // open for another attempt.
                    this.DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
