/*
 * Provides the settings editor for EZAG payables payment orders, adding a fee-charge choice (payee
 * or issuer) and an IBAN checkbox to the base payables control. OnLoadSettings copies a
 * PayblesOrderSettings_EZAG into the controls, FillSettings writes them back, and CreateSettings
 * supplies that same type. Both load and fill cast the incoming settings to that type, so any
 * other settings object throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder
{
    public class PaymentOrderSettingsControl_Payables_EZAG : PaymentOrderSettingsControl_Payables
    {
        protected TzGroupBox gb_ForeignPaymentFeeCharge;
        protected TzRadioButton rb_Payee;
        protected TzRadioButton rb_Issuer;
        protected TzGroupBox gb_CustomProperties;
        public TzCheckBox chb_UseIBAN;
        private Panel panel1;

        public override TzPaymentOrderType PaymentOrderType
        {
            get
            {
                return TzPaymentOrderType.POT_PAYABLES_EZAG;
            }
        }

        public TzEZAGFeeChargeType FeeChargeType
        {
            get
            {
                // Issuer is returned whenever Payee is unchecked, including when neither radio
                // button is checked.
                if (rb_Payee.Checked)
                    return TzEZAGFeeChargeType.EZAG_Payee;
                
                return TzEZAGFeeChargeType.EZAG_Issuer;
            }
            set
            {
                if (value == TzEZAGFeeChargeType.EZAG_Payee)
                {
                    rb_Payee.Checked = true;
                }
                else if (value == TzEZAGFeeChargeType.EZAG_Issuer)
                {
                    rb_Issuer.Checked = true;
                }
                else
                {
                    // Only the two known values are accepted, so an unexpected stored value makes
                    // OnLoadSettings throw here.
                    throw new Exception("PaymentOrderSettingsControl_Payables_EZAG.FeeChargeType set unknown enum");
                }
            }
        }

        public bool UseIBAN
        {
            get { return chb_UseIBAN.Checked; }
            set { chb_UseIBAN.Checked = value; }
        }
        
        public override Dictionary<string, object> ReportProperties
        {
            get
            {
                // A new dictionary is built on every read from three values not declared in this
                // class.
                Dictionary<string, object> result = new Dictionary<string, object>();
                result.Add("combineRoterES", CombineRoterES);
                result.Add("combineFremdwahrung", CombineFremdwahrung);
                result.Add("combineIBAN", CombineIBAN);
                return result;
            }
        }

        public PaymentOrderSettingsControl_Payables_EZAG()
        {
            InitializeComponent();
        }

        protected override void OnLoadSettings(IPaymentOrderSettings settings)
        {
            // The base loads the shared payables fields first, then the EZAG-specific values are
            // applied.
            base.OnLoadSettings(settings);

            PayblesOrderSettings_EZAG paymentOrderSettings_payables_EZAG = (PayblesOrderSettings_EZAG)settings;

            FeeChargeType = paymentOrderSettings_payables_EZAG.FeeChargeType;
            UseIBAN = paymentOrderSettings_payables_EZAG.UseIBAN;
        }

        public override void FillSettings(IPaymentOrderSettings settings)
        {
            base.FillSettings(settings);

            // Writes into the caller's object rather than returning a new one.
            PayblesOrderSettings_EZAG paymentOrderSettings_payables_EZAG = (PayblesOrderSettings_EZAG)settings;
            
            paymentOrderSettings_payables_EZAG.FeeChargeType = this.FeeChargeType;
            paymentOrderSettings_payables_EZAG.UseIBAN = this.UseIBAN;
        }

        protected override IPaymentOrderSettings CreateSettings()
        {
            return new PayblesOrderSettings_EZAG();
        }

        protected override void Localization()
        {
            base.Localization();
            
            // These text IDs replace the design-time captions set in InitializeComponent.
            gb_ForeignPaymentFeeCharge.TextID = 60908;
            rb_Payee.TextID = 60910;
            rb_Issuer.TextID = 60911;
            gb_CustomProperties.TextID = 60914;
            chb_UseIBAN.TextID = 59518;

        }

        /// <summary>
        /// WinForms docks the last-added control first, so the fee group takes the left 180 pixels,
        /// panel1 adds a 6-pixel gap, and the custom group fills the remaining 188 of 374.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_ForeignPaymentFeeCharge = new PelriDor.TzGroupBox();
            this.rb_Payee = new PelriDor.TzRadioButton();
            this.rb_Issuer = new PelriDor.TzRadioButton();
            this.gb_CustomProperties = new PelriDor.TzGroupBox();
            this.chb_UseIBAN = new PelriDor.TzCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelCustom.SuspendLayout();
            this.gb_ForeignPaymentFeeCharge.SuspendLayout();
            this.gb_CustomProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCustom
            // 
            this.panelCustom.Controls.Add(this.gb_CustomProperties);
            this.panelCustom.Controls.Add(this.panel1);
            this.panelCustom.Controls.Add(this.gb_ForeignPaymentFeeCharge);
            this.panelCustom.Location = new System.Drawing.Point(3, 3);
            this.panelCustom.Size = new System.Drawing.Size(374, 78);
            // 
            // gb_ForeignPaymentFeeCharge
            // 
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Payee);
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Issuer);
            this.gb_ForeignPaymentFeeCharge.Dock = System.Windows.Forms.DockStyle.Left;
            this.gb_ForeignPaymentFeeCharge.Location = new System.Drawing.Point(0, 0);
            this.gb_ForeignPaymentFeeCharge.Name = "gb_ForeignPaymentFeeCharge";
            this.gb_ForeignPaymentFeeCharge.Size = new System.Drawing.Size(180, 78);
            this.gb_ForeignPaymentFeeCharge.TabIndex = 16;
            this.gb_ForeignPaymentFeeCharge.TabStop = false;
            this.gb_ForeignPaymentFeeCharge.Text = "Foreign Payment Fee Charge";
            this.gb_ForeignPaymentFeeCharge.TextID = 0;
            // 
            // rb_Payee
            // 
            this.rb_Payee.AutoSize = true;
            this.rb_Payee.Location = new System.Drawing.Point(8, 20);
            this.rb_Payee.Name = "rb_Payee";
            this.rb_Payee.Size = new System.Drawing.Size(55, 17);
            this.rb_Payee.TabIndex = 1;
            this.rb_Payee.TabStop = true;
            this.rb_Payee.Text = "Payee";
            this.rb_Payee.TextID = 0;
            this.rb_Payee.UseVisualStyleBackColor = true;
            // 
            // rb_Issuer
            // 
            this.rb_Issuer.AutoSize = true;
            this.rb_Issuer.Location = new System.Drawing.Point(8, 40);
            this.rb_Issuer.Name = "rb_Issuer";
            this.rb_Issuer.Size = new System.Drawing.Size(53, 17);
            this.rb_Issuer.TabIndex = 2;
            this.rb_Issuer.TabStop = true;
            this.rb_Issuer.Text = "Issuer";
            this.rb_Issuer.TextID = 0;
            this.rb_Issuer.UseVisualStyleBackColor = true;
            // 
            // gb_CustomProperties
            // 
            this.gb_CustomProperties.Controls.Add(this.chb_UseIBAN);
            this.gb_CustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_CustomProperties.Location = new System.Drawing.Point(186, 0);
            this.gb_CustomProperties.Name = "gb_CustomProperties";
            this.gb_CustomProperties.Size = new System.Drawing.Size(188, 78);
            this.gb_CustomProperties.TabIndex = 20;
            this.gb_CustomProperties.TabStop = false;
            this.gb_CustomProperties.Text = "Custom";
            this.gb_CustomProperties.TextID = 0;
            // 
            // chb_UseIBAN
            // 
            this.chb_UseIBAN.AutoSize = true;
            this.chb_UseIBAN.Location = new System.Drawing.Point(8, 20);
            this.chb_UseIBAN.Name = "chb_UseIBAN";
            this.chb_UseIBAN.Size = new System.Drawing.Size(73, 17);
            this.chb_UseIBAN.TabIndex = 6;
            this.chb_UseIBAN.TabStop = false;
            this.chb_UseIBAN.Text = "Use IBAN";
            this.chb_UseIBAN.TextID = 0;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(180, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(6, 78);
            this.panel1.TabIndex = 24;
            // 
            // PaymentOrderSettingsControl_Payables_EZAG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PaymentOrderSettingsControl_Payables_EZAG";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.panelCustom.ResumeLayout(false);
            this.gb_ForeignPaymentFeeCharge.ResumeLayout(false);
            this.gb_ForeignPaymentFeeCharge.PerformLayout();
            this.gb_CustomProperties.ResumeLayout(false);
            this.gb_CustomProperties.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
