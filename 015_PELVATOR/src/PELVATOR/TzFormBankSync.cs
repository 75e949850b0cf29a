/*
 * Hosts one TzBankSyncWizardControl that fills the form, and hands it the client table given to
 * the constructor. The wizard exists only after InitForm runs InitializeComponent, so DS and
 * Wizard depend on that call. When the form is shown, OnShowed awaits the wizard's Init with the
 * table and closes the form if it returns false. The wizard's synchronize and cancel buttons
 * become the form's accept and cancel buttons.
 */
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormBankSync : TzForm
    {
        private DataTable dt_Client;
        TzBankSyncWizardControl bankSyncWizard;

        public DataSet DS
        {
            get
            {
                return bankSyncWizard.DS;
            }
        }

        public TzFormBankSync(DataTable dtClient)
        {
            this.dt_Client = dtClient;
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            this.AcceptButton = bankSyncWizard.btn_Synchronize;
            this.CancelButton = bankSyncWizard.btn_Cancel;
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = 282003;
        }

        protected override async void OnShowed(System.EventArgs e)
        {
            base.OnShowed(e);

            if (!await bankSyncWizard.Init(dt_Client))
            {
                this.Close();
            }
        }

        [TzConfigItem]
        public TzBankSyncWizardControl Wizard
        {
            get { return bankSyncWizard; }
        }

        private void InitializeComponent()
        {
            bankSyncWizard = new TzBankSyncWizardControl();

            SuspendLayout();

            // bankSyncWizard
            bankSyncWizard.Dock = DockStyle.Fill;
            bankSyncWizard.Location = new System.Drawing.Point(0, 0);
            bankSyncWizard.MinimumSize = new System.Drawing.Size(690, 225);
            bankSyncWizard.Name = "bankSyncWizard";
            bankSyncWizard.Size = new System.Drawing.Size(732, 239);
            bankSyncWizard.TabIndex = 0;
            // TzFormBankSync
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(732, 239);
            Controls.Add(bankSyncWizard);
            Name = "TzFormBankSync";
            Text = "Bank Synchronization Wizard";
            ResumeLayout(false);

        }
    }
}
