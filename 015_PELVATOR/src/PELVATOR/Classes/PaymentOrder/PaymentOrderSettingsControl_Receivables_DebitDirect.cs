/*
 * Settings editor for debit-direct receivables orders that adds a sender ID box to the base
 * control. OnLoadSettings copies the ID from the settings into the box, FillSettings writes the
 * trimmed text back, and leaving the box runs a check-digit test. That test only shows a warning
 * and does not stop the value from being saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;
using IxtaVik.PaymentOrder;
using IxtaVik.ESR;

namespace PelvaTor.Classes.PaymentOrder 
{
    public class PaymentOrderSettingsControl_Receivables_DebitDirect : PaymentOrderSettingsControl {
        protected TzGroupBox gb_CustomProperties;
        protected TzTextBox tb_SenderID;
        protected TzLabel lbl_SenderID;

    #region Properties.

        public override bool IsDebtor
        {
            get { return true; }
        }
        public override TzPaymentOrderType PaymentOrderType
        {
            get { return TzPaymentOrderType.RECEIVABLES_DEBIT_DIRECT; }
        }

        public string SenderID {
            // The getter trims the text, but the Leave check tests the untrimmed Text, so leading
            // or trailing spaces change its length test.
            get	{ return tb_SenderID.Text.Trim();}
            set {tb_SenderID.Text = value; }
        }
    #endregion

    #region Constructors.

        public PaymentOrderSettingsControl_Receivables_DebitDirect() {InitializeComponent();}

    #endregion

    #region Backing Code.

        protected override void OnLoadSettings(IPaymentOrderSettings settings) {
            base.OnLoadSettings(settings);
            // This cast throws if the settings are not ReceivablesOrderSettings_DebitDirect, which
            // is the only type GetControlBySettings pairs with this control.
            ReceivablesOrderSettings_DebitDirect debitDirect = (ReceivablesOrderSettings_DebitDirect)settings;
            this.SenderID = debitDirect.SenderID;
        }

        public override void FillSettings(IPaymentOrderSettings settings) {
            base.FillSettings(settings);
            ReceivablesOrderSettings_DebitDirect debitDirect = (ReceivablesOrderSettings_DebitDirect)settings;
            debitDirect.SenderID     = this.SenderID;
        }

        protected override IPaymentOrderSettings CreateSettings() {
            return new ReceivablesOrderSettings_DebitDirect();
        }

        protected override void Localization() {
            base.Localization();
            gb_CustomProperties.TextID                                     = 60914;
            lbl_SenderID.TextID                                            = 59507;
        }

        private void tb_SenderID_Leave(object sender, EventArgs e)
        {
            bool invalidCheckDigit = false;
            // With six characters, the digit computed from the first five must equal the sixth.
            // Any exception from GetCheckDigit counts as invalid. Exactly five characters skips
            // the check without a warning, and fewer than five, including empty, always warns.
            if (tb_SenderID.Text.Length == 6) {
                try {
                    invalidCheckDigit = ESRCheckDigit.GetCheckDigit(tb_SenderID.Text.Substring(0, 5), TzCommandError.ESR_INVALID_REFERENCE_NUM).ToString() != tb_SenderID.Text.Substring(5, 1);
                }
                catch {
                    invalidCheckDigit = true;
                }
            }
            else if (tb_SenderID.Text.Length < 5){
                invalidCheckDigit = true;
            }
            if (invalidCheckDigit) {
                // The warning leaves the text unchanged and does not keep focus in the box.
                System.Windows.Forms.MessageBox.Show(this.FindForm(), TzLocalization.CreateText(59520, "Invalid SenderID"), TzLocalization.CreateToolTipText(59520, "SenderID check digit"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
    #endregion

    #region Component Designer generated code.

        /// <summary>
        /// MaxLength 6 on tb_SenderID keeps typed input within the six-character case of the Leave
        /// check.
        /// </summary>
        private void InitializeComponent() {
            this.gb_CustomProperties = new TzGroupBox();
            this.tb_SenderID = new TzTextBox();
            this.lbl_SenderID = new TzLabel();
            this.gb_CustomProperties.SuspendLayout();
            this.SuspendLayout();

            this.gb_CustomProperties.Controls.Add(this.tb_SenderID);
            this.gb_CustomProperties.Controls.Add(this.lbl_SenderID);
            this.gb_CustomProperties.Dock = DockStyle.Fill;
            this.gb_CustomProperties.Location = new Point(3, 3);
            this.gb_CustomProperties.MinimumSize = new Size(200, 60);
            this.gb_CustomProperties.Name = "gb_CustomProperties";
            this.gb_CustomProperties.Size = new Size(204, 60);
            this.gb_CustomProperties.TabIndex = 0;
            this.gb_CustomProperties.TabStop = false;
            this.gb_CustomProperties.Text = "Custom";
            this.gb_CustomProperties.TextID = 0;

            this.tb_SenderID.AllowPaste = true;
            this.tb_SenderID.Location = new Point(88, 20);
            this.tb_SenderID.MaxLength = 6;
            this.tb_SenderID.Name = "tb_SenderID";
            this.tb_SenderID.Size = new Size(109, 20);
            this.tb_SenderID.TabIndex = 11;
            this.tb_SenderID.WithTooltip = true;
            this.tb_SenderID.Leave += new EventHandler(this.tb_SenderID_Leave);

            this.lbl_SenderID.AutoEllipsis = true;
            this.lbl_SenderID.AutoSize = true;
            this.lbl_SenderID.Location = new Point(8, 22);
            this.lbl_SenderID.Name = "lbl_SenderID";
            this.lbl_SenderID.Size = new Size(55, 13);
            this.lbl_SenderID.TabIndex = 10;
            this.lbl_SenderID.Text = "Sender ID";
            this.lbl_SenderID.TextID = 0;
            this.lbl_SenderID.TooltipText = "";

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gb_CustomProperties);
            this.MinimumSize = new Size(200, 54);
            this.Name = "PaymentOrderSettingsControl_Receivables_DebitDirect";
            this.Padding = new Padding(3);
            this.Size = new Size(210, 54);
            this.gb_CustomProperties.ResumeLayout(false);
            this.gb_CustomProperties.PerformLayout();
            this.ResumeLayout(false);
        }

    #endregion
    }
}
