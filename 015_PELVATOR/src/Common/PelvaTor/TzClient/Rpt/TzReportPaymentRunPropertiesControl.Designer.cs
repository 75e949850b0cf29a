using PelriDor;

namespace PelvaTor
{
    public partial class TzReportPaymentRunPropertiesControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_PaymentWithDetails = new TzCheckBox();
            this.chb_PaymentRunNotConfirmed = new TzCheckBox();
            this.chb_combineFremdwahrung = new TzCheckBox();

            this.chb_CombineRoterES = new TzCheckBox();
            this.chb_paymentRun_withDetails = new TzCheckBox();

            this.be_paymentRun = new TzButtonEdit();
            this.gb_AddressPlace = new TzGroupBox();
            this.rb_Left = new TzRadioButton();
            this.rb_Right = new TzRadioButton();
            pnl_Fill.SuspendLayout();
            this.gb_AddressPlace.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.gb_AddressPlace);
            this.pnl_Fill.Controls.Add(this.chb_PaymentWithDetails);
            this.pnl_Fill.Controls.Add(this.chb_PaymentRunNotConfirmed);
            this.pnl_Fill.Controls.Add(this.chb_combineFremdwahrung);
            this.pnl_Fill.Controls.Add(this.chb_CombineRoterES);
            this.pnl_Fill.Controls.Add(this.chb_paymentRun_withDetails);
            this.pnl_Fill.Controls.Add(this.be_paymentRun);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(314, 164);
            // 
            // chb_PaymentWithDetails
            // 
            this.chb_PaymentWithDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PaymentWithDetails.Location = new System.Drawing.Point(3, 134);
            this.chb_PaymentWithDetails.Name = "chb_PaymentWithDetails";
            this.chb_PaymentWithDetails.Size = new System.Drawing.Size(280, 24);
            this.chb_PaymentWithDetails.TabIndex = 15;
            this.chb_PaymentWithDetails.TabStop = false;
            this.chb_PaymentWithDetails.Text = "With Details";
            this.chb_PaymentWithDetails.TextID = 0;
            // 
            // chb_PaymentRunNotConfirmed
            // 
            this.chb_PaymentRunNotConfirmed.Checked = true;
            this.chb_PaymentRunNotConfirmed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_PaymentRunNotConfirmed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PaymentRunNotConfirmed.Location = new System.Drawing.Point(3, 13);
            this.chb_PaymentRunNotConfirmed.Name = "chb_PaymentRunNotConfirmed";
            this.chb_PaymentRunNotConfirmed.Size = new System.Drawing.Size(280, 24);
            this.chb_PaymentRunNotConfirmed.TabIndex = 14;
            this.chb_PaymentRunNotConfirmed.TabStop = false;
            this.chb_PaymentRunNotConfirmed.Text = "Not Confirmed Payment Runs";
            this.chb_PaymentRunNotConfirmed.TextID = 0;
            // 
            // chb_combineFremdwahrung
            // 
            this.chb_combineFremdwahrung.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_combineFremdwahrung.Location = new System.Drawing.Point(3, 106);
            this.chb_combineFremdwahrung.Name = "chb_combineFremdwahrung";
            this.chb_combineFremdwahrung.Size = new System.Drawing.Size(280, 24);
            this.chb_combineFremdwahrung.TabIndex = 12;
            this.chb_combineFremdwahrung.TabStop = false;
            this.chb_combineFremdwahrung.Text = "Combine Fremdwahrung";
            this.chb_combineFremdwahrung.TextID = 0;
            // 
            // chb_CombineRoterES
            // 
            this.chb_CombineRoterES.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_CombineRoterES.Location = new System.Drawing.Point(3, 76);
            this.chb_CombineRoterES.Name = "chb_CombineRoterES";
            this.chb_CombineRoterES.Size = new System.Drawing.Size(280, 24);
            this.chb_CombineRoterES.TabIndex = 10;
            this.chb_CombineRoterES.TabStop = false;
            this.chb_CombineRoterES.Text = "Combine RoterES";
            this.chb_CombineRoterES.TextID = 0;
            // 
            // chb_paymentRun_withDetails
            // 
            this.chb_paymentRun_withDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_paymentRun_withDetails.Location = new System.Drawing.Point(3, 76);
            this.chb_paymentRun_withDetails.Name = "chb_paymentRun_withDetails";
            this.chb_paymentRun_withDetails.Size = new System.Drawing.Size(280, 24);
            this.chb_paymentRun_withDetails.TabIndex = 13;
            this.chb_paymentRun_withDetails.TabStop = false;
            this.chb_paymentRun_withDetails.Text = "With Details";
            this.chb_paymentRun_withDetails.TextID = 0;
            // 
            // be_paymentRun
            // 
            this.be_paymentRun.ButtonText = "Payment Run";
            this.be_paymentRun.ButtonTextID = 0;
            this.be_paymentRun.ButtonWidth = 142;
            this.be_paymentRun.ButtonWidthPercent = 60F;
            this.be_paymentRun.Caption = "TzForm";
            this.be_paymentRun.CaptionID = -1;
            this.be_paymentRun.DefaultColumnIndex = -1;
            this.be_paymentRun.DefaultValue = null;
            this.be_paymentRun.EditStyle = PelriDor.TzButtonEditStyle.None;
            this.be_paymentRun.EditText = "";
            this.be_paymentRun.FixedButton = false;
            this.be_paymentRun.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_paymentRun.IsBindingGrid = false;
            this.be_paymentRun.Location = new System.Drawing.Point(3, 43);
            this.be_paymentRun.Name = "be_paymentRun";
            this.be_paymentRun.ReadOnly = false;
            this.be_paymentRun.SelectedItem = null;
            this.be_paymentRun.Size = new System.Drawing.Size(238, 20);
            this.be_paymentRun.TabIndex = 11;
            this.be_paymentRun.UpdateDataHandler = null;
            this.be_paymentRun.Value = null;
            // 
            // gb_AddressPlace
            // 
            this.gb_AddressPlace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_AddressPlace.Controls.Add(this.rb_Right);
            this.gb_AddressPlace.Controls.Add(this.rb_Left);
            this.gb_AddressPlace.Location = new System.Drawing.Point(3, 69);
            this.gb_AddressPlace.Name = "gb_AddressPlace";
            this.gb_AddressPlace.Size = new System.Drawing.Size(295, 40);
            this.gb_AddressPlace.TabIndex = 16;
            this.gb_AddressPlace.TabStop = false;
            this.gb_AddressPlace.Text = "Address place";
            // 
            // rb_Left
            // 
            this.rb_Left.AutoSize = true;
            this.rb_Left.Checked = true;
            this.rb_Left.Location = new System.Drawing.Point(6, 17);
            this.rb_Left.Name = "rb_Left";
            this.rb_Left.Size = new System.Drawing.Size(43, 18);
            this.rb_Left.TabIndex = 0;
            this.rb_Left.Text = "Left";
            this.rb_Left.TextID = 0;
            this.rb_Left.UseVisualStyleBackColor = true;
            // 
            // rb_Right
            // 
            this.rb_Right.AutoSize = true;
            this.rb_Right.Location = new System.Drawing.Point(173, 17);
            this.rb_Right.Name = "rb_Right";
            this.rb_Right.Size = new System.Drawing.Size(50, 18);
            this.rb_Right.TabIndex = 1;
            this.rb_Right.Text = "Right";
            this.rb_Right.TextID = 0;
            this.rb_Right.UseVisualStyleBackColor = true;
            // 
            // TzReportPaymentRunPropertiesControl
            // 
            this.Name = "TzReportPaymentRunPropertiesControl";
            this.Size = new System.Drawing.Size(314, 199);
            pnl_Fill.ResumeLayout(false);
            this.gb_AddressPlace.ResumeLayout(false);
            this.gb_AddressPlace.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PelriDor.TzCheckBox chb_PaymentWithDetails;
        private PelriDor.TzCheckBox chb_PaymentRunNotConfirmed;
        private PelriDor.TzCheckBox chb_combineFremdwahrung;
        private PelriDor.TzCheckBox chb_CombineRoterES;
        private PelriDor.TzCheckBox chb_paymentRun_withDetails;
        private PelriDor.TzButtonEdit be_paymentRun;
        private System.Data.DataTable dtPaymentRun;
        private TzGroupBox gb_AddressPlace;
        private TzRadioButton rb_Right;
        private TzRadioButton rb_Left;
    }
}
