using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder
{
    public class PaymentOrderSettingsControl_Payables_Pain001 : PaymentOrderSettingsControl
    {
        public TzCheckBox chb_CombineIBAN;
        public TzCheckBox chb_CombineForeignCurrency;
        protected TzCheckBox chb_ExpressPayment;
        protected TzCheckBox chb_BatchBooking;
        protected TzRadioButton rb_ChargeBearer_Shared;
        protected TzRadioButton rb_ChargeBearer_Creditor;
        protected TzRadioButton rb_ChargeBearer_Debtor;

        public override TzPaymentOrderType PaymentOrderType => TzPaymentOrderType.PAIN001;
        public override bool IsDebtor => false;

        public bool CombineFremdwahrung { get { return chb_CombineForeignCurrency.Checked; } set { chb_CombineForeignCurrency.Checked = value; } }
        public bool CombineIBAN { get { return chb_CombineIBAN.Checked; } set { chb_CombineIBAN.Checked = value; } }
        public bool IsBatchBooking { get { return chb_BatchBooking.Checked; } set { chb_BatchBooking.Checked = value; } }
        public bool IsExpressPayment { get { return chb_ExpressPayment.Checked; } set { chb_ExpressPayment.Checked = value; } }

        private PelriDor.TzLabel lbl_General;
        private PelriDor.TzLabel lbl_ChargeBearer;
        protected PelriDor.TzRadioButton rb_ChargeBearer_Slev;

        public ZALVILIX.ChargeBearerTypeCode ChargeBearer
        {
            get
            {
                if (rb_ChargeBearer_Creditor.Checked)
                    return ZALVILIX.ChargeBearerTypeCode.CRED;
                if (rb_ChargeBearer_Debtor.Checked)
                    return ZALVILIX.ChargeBearerTypeCode.DEBT;
                if (rb_ChargeBearer_Shared.Checked)
                    return ZALVILIX.ChargeBearerTypeCode.SHAR;
                return ZALVILIX.ChargeBearerTypeCode.SLEV;
            }

            set
            {
                if (value == ZALVILIX.ChargeBearerTypeCode.CRED)
                {
                    rb_ChargeBearer_Creditor.Checked = true;
                    return;
                }

                if (value == ZALVILIX.ChargeBearerTypeCode.DEBT)
                {
                    rb_ChargeBearer_Debtor.Checked = true;
                    return;
                }

                if (value == ZALVILIX.ChargeBearerTypeCode.SHAR)
                {
                    rb_ChargeBearer_Shared.Checked = true;
                    return;
                }

                if (value == ZALVILIX.ChargeBearerTypeCode.SLEV)
                {
                    rb_ChargeBearer_Slev.Checked = true;
                    return;
                }

                throw new Exception($"{nameof(PaymentOrderSettingsControl_Payables_Pain001)}.{nameof(ChargeBearer)} set value == {value.ToString()}");
            }
        }

        public PaymentOrderSettingsControl_Payables_Pain001()
        {
            InitializeComponent();
        }

        protected override void OnLoadSettings(IPaymentOrderSettings settings)
        {
            base.OnLoadSettings(settings);

            IPain001Settings pain001Settings = settings as IPain001Settings;
            this.CombineFremdwahrung = pain001Settings.CombineFremdwahrung;
            this.CombineIBAN = pain001Settings.CombineIBAN;
            chb_BatchBooking.Enabled = pain001Settings.BatchBookingSupported;
            this.IsBatchBooking = pain001Settings.IsBatchBooking;
            this.IsExpressPayment = !pain001Settings.IsInstant && pain001Settings.IsExpressPayment;
            this.ChargeBearer = pain001Settings.ChargeBearer;

            this.chb_ExpressPayment.Enabled = !pain001Settings.IsInstant;
            this.chb_CombineForeignCurrency.Enabled = !pain001Settings.IsInstant;
        }

        public override void FillSettings(IPaymentOrderSettings settings)
        {
            base.FillSettings(settings);

            IPain001Settings pain001Settings = (IPain001Settings)settings;
            pain001Settings.CombineFremdwahrung = this.CombineFremdwahrung;
            pain001Settings.CombineIBAN = this.CombineIBAN;
            pain001Settings.IsBatchBooking = this.IsBatchBooking;
            pain001Settings.IsExpressPayment = this.IsExpressPayment;
            pain001Settings.ChargeBearer = this.ChargeBearer;
        }

        protected override void Localization()
        {
            base.Localization();

            this.chb_CombineForeignCurrency.TextID = 59515;
            this.chb_CombineIBAN.TextID = 59517;
            this.chb_BatchBooking.TextID = 60915;
            this.chb_ExpressPayment.TextID = 60916;
            this.rb_ChargeBearer_Creditor.TextID = 60919;
            this.rb_ChargeBearer_Debtor.TextID = 60920;
            this.rb_ChargeBearer_Shared.TextID = 60921;

            TzLocalization.Localize(rb_ChargeBearer_Slev, "ID_PAYMENT_ORDER_CHARGE_BEARER_SLEV", null, false);

            TzLocalization.Localize(this.lbl_General, "ID_PAYMENT_ORDER_SETTINGS_GENERAL", null, false);
            TzLocalization.Localize(this.lbl_ChargeBearer, "ID_PAYMENT_ORDER_SETTINGS_CHARGE_BEARER", null, false);
        }

        protected override IPaymentOrderSettings CreateSettings()
        {
            return new PayblesOrderSettings_Pain001();
        }
        private void InitializeComponent()
        {
            chb_CombineIBAN = new TzCheckBox();
            chb_CombineForeignCurrency = new TzCheckBox();
            chb_ExpressPayment = new TzCheckBox();
            chb_BatchBooking = new TzCheckBox();
            rb_ChargeBearer_Shared = new TzRadioButton();
            rb_ChargeBearer_Creditor = new TzRadioButton();
            rb_ChargeBearer_Debtor = new TzRadioButton();
            lbl_General = new TzLabel();
            lbl_ChargeBearer = new TzLabel();
            rb_ChargeBearer_Slev = new TzRadioButton();
            SuspendLayout();
            // 
            // chb_CombineIBAN
            // 
            chb_CombineIBAN.AutoSize = true;
            chb_CombineIBAN.Dock = DockStyle.Top;
            chb_CombineIBAN.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            chb_CombineIBAN.Location = new Point(3, 27);
            chb_CombineIBAN.Name = "chb_CombineIBAN";
            chb_CombineIBAN.Padding = new Padding(12, 0, 0, 3);
            chb_CombineIBAN.Size = new Size(214, 22);
            chb_CombineIBAN.TabIndex = 2;
            chb_CombineIBAN.TabStop = false;
            chb_CombineIBAN.Text = "Combine IBAN";
            chb_CombineIBAN.TextID = 0;
            // 
            // chb_CombineForeignCurrency
            // 
            chb_CombineForeignCurrency.AutoSize = true;
            chb_CombineForeignCurrency.Dock = DockStyle.Top;
            chb_CombineForeignCurrency.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            chb_CombineForeignCurrency.Location = new Point(3, 49);
            chb_CombineForeignCurrency.Name = "chb_CombineForeignCurrency";
            chb_CombineForeignCurrency.Padding = new Padding(12, 0, 0, 3);
            chb_CombineForeignCurrency.Size = new Size(214, 22);
            chb_CombineForeignCurrency.TabIndex = 1;
            chb_CombineForeignCurrency.TabStop = false;
            chb_CombineForeignCurrency.Text = "Combine Foreign currency";
            chb_CombineForeignCurrency.TextID = 0;
            // 
            // chb_ExpressPayment
            // 
            chb_ExpressPayment.AutoSize = true;
            chb_ExpressPayment.Dock = DockStyle.Top;
            chb_ExpressPayment.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            chb_ExpressPayment.Location = new Point(3, 93);
            chb_ExpressPayment.Name = "chb_ExpressPayment";
            chb_ExpressPayment.Padding = new Padding(12, 0, 0, 3);
            chb_ExpressPayment.Size = new Size(214, 22);
            chb_ExpressPayment.TabIndex = 15;
            chb_ExpressPayment.TabStop = false;
            chb_ExpressPayment.Text = "Express payment";
            chb_ExpressPayment.TextID = 0;
            chb_ExpressPayment.UseVisualStyleBackColor = true;
            // 
            // chb_BatchBooking
            // 
            chb_BatchBooking.AutoSize = true;
            chb_BatchBooking.Checked = true;
            chb_BatchBooking.CheckState = CheckState.Checked;
            chb_BatchBooking.Dock = DockStyle.Top;
            chb_BatchBooking.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            chb_BatchBooking.Location = new Point(3, 71);
            chb_BatchBooking.Name = "chb_BatchBooking";
            chb_BatchBooking.Padding = new Padding(12, 0, 0, 3);
            chb_BatchBooking.Size = new Size(214, 22);
            chb_BatchBooking.TabIndex = 14;
            chb_BatchBooking.TabStop = false;
            chb_BatchBooking.Text = "Batch booking";
            chb_BatchBooking.TextID = 0;
            chb_BatchBooking.UseVisualStyleBackColor = true;
            // 
            // rb_ChargeBearer_Shared
            // 
            rb_ChargeBearer_Shared.AutoSize = true;
            rb_ChargeBearer_Shared.Dock = DockStyle.Top;
            rb_ChargeBearer_Shared.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            rb_ChargeBearer_Shared.Location = new Point(3, 192);
            rb_ChargeBearer_Shared.Name = "rb_ChargeBearer_Shared";
            rb_ChargeBearer_Shared.Padding = new Padding(12, 0, 0, 3);
            rb_ChargeBearer_Shared.Size = new Size(214, 22);
            rb_ChargeBearer_Shared.TabIndex = 18;
            rb_ChargeBearer_Shared.Text = "Shared";
            rb_ChargeBearer_Shared.TextID = 0;
            rb_ChargeBearer_Shared.UseVisualStyleBackColor = true;
            // 
            // rb_ChargeBearer_Creditor
            // 
            rb_ChargeBearer_Creditor.AutoSize = true;
            rb_ChargeBearer_Creditor.Dock = DockStyle.Top;
            rb_ChargeBearer_Creditor.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            rb_ChargeBearer_Creditor.Location = new Point(3, 170);
            rb_ChargeBearer_Creditor.Name = "rb_ChargeBearer_Creditor";
            rb_ChargeBearer_Creditor.Padding = new Padding(12, 0, 0, 3);
            rb_ChargeBearer_Creditor.Size = new Size(214, 22);
            rb_ChargeBearer_Creditor.TabIndex = 17;
            rb_ChargeBearer_Creditor.Text = "Borne by creditor";
            rb_ChargeBearer_Creditor.TextID = 0;
            rb_ChargeBearer_Creditor.UseVisualStyleBackColor = true;
            // 
            // rb_ChargeBearer_Debtor
            // 
            rb_ChargeBearer_Debtor.AutoSize = true;
            rb_ChargeBearer_Debtor.Checked = true;
            rb_ChargeBearer_Debtor.Dock = DockStyle.Top;
            rb_ChargeBearer_Debtor.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            rb_ChargeBearer_Debtor.Location = new Point(3, 148);
            rb_ChargeBearer_Debtor.Name = "rb_ChargeBearer_Debtor";
            rb_ChargeBearer_Debtor.Padding = new Padding(12, 0, 0, 3);
            rb_ChargeBearer_Debtor.Size = new Size(214, 22);
            rb_ChargeBearer_Debtor.TabIndex = 16;
            rb_ChargeBearer_Debtor.Text = "Borne by debtor";
            rb_ChargeBearer_Debtor.TextID = 0;
            rb_ChargeBearer_Debtor.UseVisualStyleBackColor = true;
            // 
            // lbl_General
            // 
            lbl_General.AutoEllipsis = true;
            lbl_General.AutoSize = true;
            lbl_General.Dock = DockStyle.Top;
            lbl_General.Font = new Font("Segoe UI Semibold", 16F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            lbl_General.Location = new Point(3, 3);
            lbl_General.Name = "lbl_General";
            lbl_General.Padding = new Padding(0, 0, 0, 3);
            lbl_General.Size = new Size(66, 24);
            lbl_General.TabIndex = 19;
            lbl_General.Text = "General";
            lbl_General.TextID = 0;
            lbl_General.TooltipText = "";
            // 
            // lbl_ChargeBearer
            // 
            lbl_ChargeBearer.AutoEllipsis = true;
            lbl_ChargeBearer.AutoSize = true;
            lbl_ChargeBearer.Dock = DockStyle.Top;
            lbl_ChargeBearer.Font = new Font("Segoe UI Semibold", 16F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            lbl_ChargeBearer.Location = new Point(3, 115);
            lbl_ChargeBearer.Name = "lbl_ChargeBearer";
            lbl_ChargeBearer.Padding = new Padding(0, 9, 0, 3);
            lbl_ChargeBearer.Size = new Size(114, 33);
            lbl_ChargeBearer.TabIndex = 20;
            lbl_ChargeBearer.Text = "Charge bearer";
            lbl_ChargeBearer.TextID = 0;
            lbl_ChargeBearer.TooltipText = "";
            // 
            // rb_ChargeBearer_Slev
            // 
            rb_ChargeBearer_Slev.AutoSize = true;
            rb_ChargeBearer_Slev.Dock = DockStyle.Top;
            rb_ChargeBearer_Slev.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            rb_ChargeBearer_Slev.Location = new Point(3, 214);
            rb_ChargeBearer_Slev.Name = "rb_ChargeBearer_Slev";
            rb_ChargeBearer_Slev.Padding = new Padding(12, 0, 0, 3);
            rb_ChargeBearer_Slev.Size = new Size(214, 22);
            rb_ChargeBearer_Slev.TabIndex = 21;
            rb_ChargeBearer_Slev.Text = "Service level";
            rb_ChargeBearer_Slev.TextID = 0;
            rb_ChargeBearer_Slev.UseVisualStyleBackColor = true;
            // 
            // PaymentOrderSettingsControl_Payables_Pain001
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(rb_ChargeBearer_Slev);
            Controls.Add(rb_ChargeBearer_Shared);
            Controls.Add(rb_ChargeBearer_Creditor);
            Controls.Add(rb_ChargeBearer_Debtor);
            Controls.Add(lbl_ChargeBearer);
            Controls.Add(chb_ExpressPayment);
            Controls.Add(chb_BatchBooking);
            Controls.Add(chb_CombineForeignCurrency);
            Controls.Add(chb_CombineIBAN);
            Controls.Add(lbl_General);
            Margin = new Padding(0);
            MinimumSize = new Size(220, 238);
            Name = "PaymentOrderSettingsControl_Payables_Pain001";
            Padding = new Padding(3);
            Size = new Size(220, 238);
            ResumeLayout(false);
            PerformLayout();
        }

        private class CashAccountTypeSelector
        {
            private string _text;
            private int _stringID;

            public ZALVILIX.CashAccountType Type { get; private set; }

            public CashAccountTypeSelector(ZALVILIX.CashAccountType type, string text, int stringID)
            {
                this.Type = type;
                this._text = text;
                this._stringID = stringID;
            }

            public override string ToString()
            {
                if (_stringID == 0)
                    return TzLocalization.GetEnumText(this.Type, true);

                return TzLocalization.CreateText(_stringID, _text);
            }
        }
    }
}
