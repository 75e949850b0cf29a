/*
 * Binds the settings of a DTA payables payment order to a WinForms control that adds its own
 * controls to the inherited panelCustom. These are a fee-charge radio group, an IBAN checkbox and
 * sender and creator ID text boxes. Typed properties wrap these controls. OnLoadSettings pushes
 * values from a PayblesOrderSettings_DTA into them, and FillSettings copies them back, each after
 * the base class handles its shared part. CreateSettings supplies that concrete type, and
 * ReportProperties turns the current values into named entries for reporting.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder
{
    public class PaymentOrderSettingsControl_Payables_DTA : PaymentOrderSettingsControl_Payables
    {
        protected TzGroupBox gb_ForeignPaymentFeeCharge;
        protected TzRadioButton rb_Split;
        protected TzRadioButton rb_Payee;
        protected TzRadioButton rb_Issuer;

        protected TzGroupBox gb_CustomProperties;
        public TzCheckBox chb_UseIBAN;

        protected TzTextBox tb_CreatorID;
        protected TzTextBox tb_SenderID;
        protected TzLabel lbl_CreatorID;
        protected TzLabel lbl_SenderID;
        private System.Windows.Forms.Panel panel1;

        public override TzPaymentOrderType PaymentOrderType => TzPaymentOrderType.DTA;

        /// <summary>
        /// The getter checks Split, then Payee, and falls back to Issuer, so Issuer is reported
        /// even when no radio button is checked.
        /// </summary>
        public TzDTAFeeChargeType FeeChargeType
        {
            get
            {
                if (rb_Split.Checked)
                    return TzDTAFeeChargeType.Split;
                else if (rb_Payee.Checked)
                    return TzDTAFeeChargeType.Payee;

                return TzDTAFeeChargeType.Issuer;
            }
            set
            {
                switch (value)
                {
                    case TzDTAFeeChargeType.Split:
                        rb_Split.Checked = true;
                        break;
                    case TzDTAFeeChargeType.Payee:
                        rb_Payee.Checked = true;
                        break;
                    case TzDTAFeeChargeType.Issuer:
                        rb_Issuer.Checked = true;
                        break;
                    // Any value outside the three handled members, such as an integer cast to the
                    // enum, throws instead of leaving the previous selection in place.
                    default:
                        throw new System.Exception("PaymentOrderSettingsControl_Payables_DTA.FeeChargeType set unknown enum");
                }
            }
        }

        public bool UseIBAN
        {
            get
            {
                return chb_UseIBAN.Checked;
            }

            set
            {
                chb_UseIBAN.Checked = value;
            }
        }

        /// <summary>
        /// Reads trim the text box while writes store the value unchanged, so setting "AB " reads
        /// back as "AB". The designer limits typing to 5 characters.
        /// </summary>
        public string SenderID
        {
            get
            {
                return tb_SenderID.Text.Trim();
            }
            set
            {
                tb_SenderID.Text = value;
            }
        }

        public string CreatorID
        {
            get
            {
                return tb_CreatorID.Text.Trim();
            }
            set
            {
                tb_CreatorID.Text = value;
            }
        }

        /// <summary>
        /// A new dictionary is built on every read. It joins the three Combine values from the base
        /// class with the trimmed creator and sender IDs under fixed string keys.
        /// </summary>
        public override Dictionary<string, object> ReportProperties => new Dictionary<string, object>()
        {
            { "combineRoterES", CombineRoterES },
            { "combineFremdwahrung", CombineFremdwahrung },
            { "combineIBAN", CombineIBAN },
            { "creator", CreatorID },
            { "sender", SenderID },
        };


        public PaymentOrderSettingsControl_Payables_DTA()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base class loads its shared settings first. The cast then throws an
        /// InvalidCastException if the object is not a PayblesOrderSettings_DTA.
        /// </summary>
        protected override void OnLoadSettings(IPaymentOrderSettings settings)
        {
            base.OnLoadSettings(settings);

            var typedSettings = (PayblesOrderSettings_DTA)settings;

            FeeChargeType = typedSettings.FeeChargeType;
            UseIBAN = typedSettings.UseIBAN;
            SenderID = typedSettings.SenderID;
            CreatorID = typedSettings.CreatorID;
        }

        /// <summary>
        /// Mirrors OnLoadSettings: the base fills the shared part, then the same cast applies and
        /// the four DTA values are written back.
        /// </summary>
        public override void FillSettings(IPaymentOrderSettings settings)
        {
            base.FillSettings(settings);

            var typedSettings = (PayblesOrderSettings_DTA)settings;

            typedSettings.FeeChargeType = FeeChargeType;
            typedSettings.UseIBAN = UseIBAN;
            typedSettings.SenderID = SenderID;
            typedSettings.CreatorID = CreatorID;
        }

        /// <summary>
        /// Returns the concrete type that the casts in OnLoadSettings and FillSettings require.
        /// </summary>
        protected override IPaymentOrderSettings CreateSettings()
        {
            return new PayblesOrderSettings_DTA();
        }

        /// <summary>
        /// Runs the base localization, then assigns text IDs to the group boxes, radio buttons,
        /// checkbox and labels, which the designer leaves at 0.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            gb_ForeignPaymentFeeCharge.TextID = 60908;
            rb_Split.TextID = 60909;
            rb_Payee.TextID = 60910;
            rb_Issuer.TextID = 60911;

            gb_CustomProperties.TextID = 60914;
            chb_UseIBAN.TextID = 59518;
            lbl_SenderID.TextID = 59507;
            lbl_CreatorID.TextID = 59508;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_ForeignPaymentFeeCharge = new PelriDor.TzGroupBox();
            this.rb_Split = new PelriDor.TzRadioButton();
            this.rb_Payee = new PelriDor.TzRadioButton();
            this.rb_Issuer = new PelriDor.TzRadioButton();
            this.gb_CustomProperties = new PelriDor.TzGroupBox();
            this.tb_CreatorID = new PelriDor.TzTextBox();
            this.tb_SenderID = new PelriDor.TzTextBox();
            this.lbl_CreatorID = new PelriDor.TzLabel();
            this.lbl_SenderID = new PelriDor.TzLabel();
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
            this.panelCustom.Size = new System.Drawing.Size(391, 82);
            // 
            // gb_ForeignPaymentFeeCharge
            // 
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Split);
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Payee);
            this.gb_ForeignPaymentFeeCharge.Controls.Add(this.rb_Issuer);
            this.gb_ForeignPaymentFeeCharge.Dock = System.Windows.Forms.DockStyle.Left;
            this.gb_ForeignPaymentFeeCharge.Location = new System.Drawing.Point(0, 0);
            this.gb_ForeignPaymentFeeCharge.Name = "gb_ForeignPaymentFeeCharge";
            this.gb_ForeignPaymentFeeCharge.Size = new System.Drawing.Size(180, 82);
            this.gb_ForeignPaymentFeeCharge.TabIndex = 15;
            this.gb_ForeignPaymentFeeCharge.TabStop = false;
            this.gb_ForeignPaymentFeeCharge.Text = "Foreign Payment Fee Charge";
            this.gb_ForeignPaymentFeeCharge.TextID = 0;
            // 
            // rb_Split
            // 
            this.rb_Split.AutoSize = true;
            this.rb_Split.Location = new System.Drawing.Point(8, 20);
            this.rb_Split.Name = "rb_Split";
            this.rb_Split.Size = new System.Drawing.Size(45, 17);
            this.rb_Split.TabIndex = 0;
            this.rb_Split.TabStop = true;
            this.rb_Split.Text = "Split";
            this.rb_Split.TextID = 0;
            this.rb_Split.UseVisualStyleBackColor = true;
            // 
            // rb_Payee
            // 
            this.rb_Payee.AutoSize = true;
            this.rb_Payee.Location = new System.Drawing.Point(8, 40);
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
            this.rb_Issuer.Location = new System.Drawing.Point(8, 60);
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
            this.gb_CustomProperties.Controls.Add(this.tb_CreatorID);
            this.gb_CustomProperties.Controls.Add(this.tb_SenderID);
            this.gb_CustomProperties.Controls.Add(this.lbl_CreatorID);
            this.gb_CustomProperties.Controls.Add(this.lbl_SenderID);
            this.gb_CustomProperties.Controls.Add(this.chb_UseIBAN);
            this.gb_CustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_CustomProperties.Location = new System.Drawing.Point(186, 0);
            this.gb_CustomProperties.Name = "gb_CustomProperties";
            this.gb_CustomProperties.Size = new System.Drawing.Size(205, 82);
            this.gb_CustomProperties.TabIndex = 19;
            this.gb_CustomProperties.TabStop = false;
            this.gb_CustomProperties.Text = "Custom";
            this.gb_CustomProperties.TextID = 0;
            // 
            // tb_CreatorID
            // 
            this.tb_CreatorID.AllowPaste = true;
            this.tb_CreatorID.Location = new System.Drawing.Point(90, 60);
            this.tb_CreatorID.MaxLength = 5;
            this.tb_CreatorID.Name = "tb_CreatorID";
            this.tb_CreatorID.Size = new System.Drawing.Size(100, 20);
            this.tb_CreatorID.TabIndex = 10;
            this.tb_CreatorID.WithTooltip = true;
            // 
            // tb_SenderID
            // 
            this.tb_SenderID.AllowPaste = true;
            this.tb_SenderID.Location = new System.Drawing.Point(90, 38);
            this.tb_SenderID.MaxLength = 5;
            this.tb_SenderID.Name = "tb_SenderID";
            this.tb_SenderID.Size = new System.Drawing.Size(100, 20);
            this.tb_SenderID.TabIndex = 9;
            this.tb_SenderID.WithTooltip = true;
            // 
            // lbl_CreatorID
            // 
            this.lbl_CreatorID.AutoEllipsis = true;
            this.lbl_CreatorID.AutoSize = true;
            this.lbl_CreatorID.Location = new System.Drawing.Point(8, 64);
            this.lbl_CreatorID.Name = "lbl_CreatorID";
            this.lbl_CreatorID.Size = new System.Drawing.Size(55, 13);
            this.lbl_CreatorID.TabIndex = 8;
            this.lbl_CreatorID.Text = "Creator ID";
            this.lbl_CreatorID.TextID = 0;
            this.lbl_CreatorID.TooltipText = "";
            // 
            // lbl_SenderID
            // 
            this.lbl_SenderID.AutoEllipsis = true;
            this.lbl_SenderID.AutoSize = true;
            this.lbl_SenderID.Location = new System.Drawing.Point(8, 42);
            this.lbl_SenderID.Name = "lbl_SenderID";
            this.lbl_SenderID.Size = new System.Drawing.Size(55, 13);
            this.lbl_SenderID.TabIndex = 7;
            this.lbl_SenderID.Text = "Sender ID";
            this.lbl_SenderID.TextID = 0;
            this.lbl_SenderID.TooltipText = "";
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
            this.panel1.Size = new System.Drawing.Size(6, 82);
            this.panel1.TabIndex = 24;
            // 
            // PaymentOrderSettingsControl_Payables_DTA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PaymentOrderSettingsControl_Payables_DTA";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(397, 88);
            this.panelCustom.ResumeLayout(false);
            this.gb_ForeignPaymentFeeCharge.ResumeLayout(false);
            this.gb_ForeignPaymentFeeCharge.PerformLayout();
            this.gb_CustomProperties.ResumeLayout(false);
            this.gb_CustomProperties.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
