/*
 * Binds three "combine" check boxes to the matching flags of a PayblesOrderSettings object, for
 * the payables side of a payment order. OnLoadSettings copies the stored flags into the check
 * boxes, and FillSettings copies them back after the base class has done its own work. Both
 * methods cast the settings object, so any other settings type fails with an InvalidCastException.
 * The layout docks the shared group box on the left, then a 4-pixel spacer, then panelCustom
 * filling the rest, where the DTA subclass adds its own controls.
 */
using PelriDor;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder
{
    public class PaymentOrderSettingsControl_Payables : PaymentOrderSettingsControl
    {
        protected TzGroupBox gb_CollectPayments;
        public TzCheckBox cb_IBAN;
        public TzCheckBox cb_Frem;
        public TzCheckBox cb_RoteES;

        protected TzPanel panelCustom;
        protected TzPanel panelCommon;
        private System.Windows.Forms.Panel panelSplit;

        /// <summary>
        /// Payables are never the debtor side, so this control always reports false.
        /// </summary>
        public override bool IsDebtor => false;

        /// <summary>
        /// Each Combine property reads and writes the check box state directly, so the control
        /// itself holds the value and no separate field can drift out of sync.
        /// </summary>
        public bool CombineRoterES
        {
            get
            {
                return cb_RoteES.Checked;
            }
            set
            {
                cb_RoteES.Checked = value;
            }
        }

        public bool CombineFremdwahrung
        {
            get
            {
                return cb_Frem.Checked;
            }
            set
            {
                cb_Frem.Checked = value;
            }
        }

        public bool CombineIBAN
        {
            get
            {
                return cb_IBAN.Checked;
            }
            set
            {
                cb_IBAN.Checked = value;
            }
        }

        public PaymentOrderSettingsControl_Payables()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base class loads its part first; the cast then requires the concrete settings to be
        /// PayblesOrderSettings or a subclass of it.
        /// </summary>
        protected override void OnLoadSettings(IPaymentOrderSettings settings)
        {
            base.OnLoadSettings(settings);

            var typedSettings = (PayblesOrderSettings)settings;

            CombineRoterES = typedSettings.CombineRoterES;
            CombineFremdwahrung = typedSettings.CombineFremdwahrung;
            CombineIBAN = typedSettings.CombineIBAN;
        }

        /// <summary>
        /// Mirrors OnLoadSettings in the same order, writing the current check box states into the
        /// same settings object the caller passed in.
        /// </summary>
        public override void FillSettings(IPaymentOrderSettings settings)
        {
            base.FillSettings(settings);

            var typedSettings = (PayblesOrderSettings)settings;

            typedSettings.CombineRoterES = CombineRoterES;
            typedSettings.CombineFremdwahrung = CombineFremdwahrung;
            typedSettings.CombineIBAN = CombineIBAN;
        }

        /// <summary>
        /// Replaces the designer's zero TextIDs with real ones after the base class has localized
        /// its own controls.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            gb_CollectPayments.TextID = 59513;
            cb_RoteES.TextID = 59514;
            cb_Frem.TextID = 59515;
            cb_IBAN.TextID = 59517;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_CollectPayments = new PelriDor.TzGroupBox();
            this.cb_IBAN = new PelriDor.TzCheckBox();
            this.cb_Frem = new PelriDor.TzCheckBox();
            this.cb_RoteES = new PelriDor.TzCheckBox();
            this.panelCustom = new PelriDor.TzPanel();
            this.panelCommon = new PelriDor.TzPanel();
            this.panelSplit = new System.Windows.Forms.Panel();
            this.gb_CollectPayments.SuspendLayout();
            this.panelCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_CollectPayments
            // 
            this.gb_CollectPayments.Controls.Add(this.cb_IBAN);
            this.gb_CollectPayments.Controls.Add(this.cb_Frem);
            this.gb_CollectPayments.Controls.Add(this.cb_RoteES);
            this.gb_CollectPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_CollectPayments.Location = new System.Drawing.Point(3, 3);
            this.gb_CollectPayments.Name = "gb_CollectPayments";
            this.gb_CollectPayments.Size = new System.Drawing.Size(194, 77);
            this.gb_CollectPayments.TabIndex = 11;
            this.gb_CollectPayments.TabStop = false;
            this.gb_CollectPayments.Text = "Collect Payments";
            this.gb_CollectPayments.TextID = 0;
            // 
            // cb_IBAN
            // 
            this.cb_IBAN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cb_IBAN.Location = new System.Drawing.Point(8, 56);
            this.cb_IBAN.Name = "cb_IBAN";
            this.cb_IBAN.Size = new System.Drawing.Size(180, 24);
            this.cb_IBAN.TabIndex = 2;
            this.cb_IBAN.TabStop = false;
            this.cb_IBAN.Text = "Payment Type \"IBAN\"";
            this.cb_IBAN.TextID = 0;
            // 
            // cb_Frem
            // 
            this.cb_Frem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cb_Frem.Location = new System.Drawing.Point(8, 36);
            this.cb_Frem.Name = "cb_Frem";
            this.cb_Frem.Size = new System.Drawing.Size(180, 24);
            this.cb_Frem.TabIndex = 1;
            this.cb_Frem.TabStop = false;
            this.cb_Frem.Text = "Payment Type \"Fremdwдhrung\"";
            this.cb_Frem.TextID = 0;
            // 
            // cb_RoteES
            // 
            this.cb_RoteES.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cb_RoteES.Location = new System.Drawing.Point(8, 16);
            this.cb_RoteES.Name = "cb_RoteES";
            this.cb_RoteES.Size = new System.Drawing.Size(180, 20);
            this.cb_RoteES.TabIndex = 0;
            this.cb_RoteES.TabStop = false;
            this.cb_RoteES.Text = "Payment Type \"Rote ES\"";
            this.cb_RoteES.TextID = 0;
            // 
            // panelCustom
            // 
            this.panelCustom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCustom.Location = new System.Drawing.Point(207, 3);
            this.panelCustom.Name = "panelCustom";
            this.panelCustom.Padding = new System.Windows.Forms.Padding(3);
            this.panelCustom.Size = new System.Drawing.Size(170, 83);
            this.panelCustom.TabIndex = 12;
            // 
            // panelCommon
            // 
            this.panelCommon.Controls.Add(this.gb_CollectPayments);
            this.panelCommon.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCommon.Location = new System.Drawing.Point(3, 3);
            this.panelCommon.Name = "panelCommon";
            this.panelCommon.Padding = new System.Windows.Forms.Padding(3);
            this.panelCommon.Size = new System.Drawing.Size(200, 83);
            this.panelCommon.TabIndex = 13;
            // 
            // panelSplit
            // 
            this.panelSplit.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSplit.Location = new System.Drawing.Point(203, 3);
            this.panelSplit.Name = "panelSplit";
            this.panelSplit.Size = new System.Drawing.Size(4, 83);
            this.panelSplit.TabIndex = 24;
            // 
            // PaymentOrderSettingsControl_Payables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelCustom);
            this.Controls.Add(this.panelSplit);
            this.Controls.Add(this.panelCommon);
            this.MinimumSize = new System.Drawing.Size(380, 84);
            this.Name = "PaymentOrderSettingsControl_Payables";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(380, 89);
            this.gb_CollectPayments.ResumeLayout(false);
            this.panelCommon.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
