/*
 * Binds the settings of an LSV receivables payment order to a WinForms panel: a pair of radio
 * buttons for the reference type, two ID text boxes and a test checkbox. OnLoadSettings copies a
 * settings object into the controls, and FillSettings copies the controls back into it. Both cast
 * the object they get to ReceivablesOrderSettings_LSV, the type that CreateSettings returns.
 * Localization sets the text IDs after the base class has set its own.
 */
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.PaymentOrder;
using PelriDor;


namespace PelvaTor.Classes.PaymentOrder 
{
    public class PaymentOrderSettingsControl_Receivables_LSV : PaymentOrderSettingsControl 
    {
        protected TzGroupBox gb_ReferenceFlag;
        protected TzRadioButton rb_IPIDetails;
        protected TzRadioButton rb_ESRReferenceNum;
        protected TzGroupBox gb_CustomProperties;
        protected TzTextBox tb_CreatorID;
        protected TzTextBox tb_SenderID;
        protected TzLabel lbl_CreatorID;
        protected TzLabel lbl_SenderID;
        public TzCheckBox chb_IsTest;
        private Panel panel1;

		#region Properties.
        public override bool IsDebtor
        {
            get { return true; }
        }
		public override TzPaymentOrderType PaymentOrderType
		{
			get { return TzPaymentOrderType.RECEIVABLES_LSV; }
		}
		public TzLSVPPaymentType PaymentType
		{
			get 
			{
			    // Any state where the ESR button is unchecked reads as IPIDetails. The designer
			    // checks the ESR button at start, so that is the default.
			    return this.rb_ESRReferenceNum.Checked ? TzLSVPPaymentType.ESRReference : TzLSVPPaymentType.IPIDetails;

			}
			set 
			{
			    switch (value) {
			        case TzLSVPPaymentType.ESRReference:
			            this.rb_ESRReferenceNum.Checked = true;
			            break;

			        case TzLSVPPaymentType.IPIDetails:
			            this.rb_IPIDetails.Checked = true;
			            break;

			        // A TzLSVPPaymentType value without a case here throws, so a new enum member
			        // needs its own case.
			        default:
			            throw new System.Exception("PaymentOrderSettingsControl_Receivables_LSV.PaymentType.set unknown TzLSVPPaymentType");
			    }
			}
		}
        public string SenderID {
            // The value is trimmed on read but stored as given on write. MaxLength in the designer
            // limits the box to 5 characters.
            get	{ return tb_SenderID.Text.Trim();}
            set {tb_SenderID.Text = value; }
        }
	    public string CreatorID	{
			get	{ return tb_CreatorID.Text.Trim();}
			set {tb_CreatorID.Text = value;}
		}
		public bool IsTest {
			get	{ return chb_IsTest.Checked;}
			set {chb_IsTest.Checked = value;}
		}
		#endregion

		#region Constructors.
	    public PaymentOrderSettingsControl_Receivables_LSV() {InitializeComponent();}
		#endregion

		#region Backing Code.
		protected override void Localization() {
			base.Localization();
			gb_ReferenceFlag.TextID                                   = 47613;
			rb_ESRReferenceNum.TextID                                 = 47614;
			rb_IPIDetails.TextID                                      = 47615;
			gb_CustomProperties.TextID                                = 60914;
			chb_IsTest.TextID                                         = 60922;
			lbl_SenderID.TextID                                       = 59507;
			lbl_CreatorID.TextID                                      = 59508;
		}
		protected override void OnLoadSettings(IPaymentOrderSettings settings) {
			base.OnLoadSettings(settings);
			// The cast throws InvalidCastException for any other settings type. The base fields
			// load first.
			ReceivablesOrderSettings_LSV lsv = (ReceivablesOrderSettings_LSV)settings;
			this.PaymentType = lsv.PaymentType;
			this.SenderID    = lsv.SenderID;
			this.CreatorID   = lsv.CreatorID;
			this.IsTest      = lsv.IsTest;
		}

		public override void FillSettings(IPaymentOrderSettings settings) {
			base.FillSettings(settings);
			// The same cast as in OnLoadSettings, so only ReceivablesOrderSettings_LSV instances
			// can be filled.
			ReceivablesOrderSettings_LSV lsv = (ReceivablesOrderSettings_LSV)settings;
			lsv.PaymentType	 = PaymentType;
			lsv.SenderID     = SenderID;
			lsv.CreatorID    = CreatorID;
			lsv.IsTest		 = IsTest;
		}

		protected override IPaymentOrderSettings CreateSettings() {
			return new ReceivablesOrderSettings_LSV();
		}
		#endregion

		#region Component Designer generated code.
		private void InitializeComponent() {
			this.gb_ReferenceFlag = new TzGroupBox();
			this.rb_IPIDetails = new TzRadioButton();
			this.rb_ESRReferenceNum = new TzRadioButton();
			this.gb_CustomProperties = new TzGroupBox();
			this.tb_CreatorID = new TzTextBox();
			this.tb_SenderID = new TzTextBox();
			this.chb_IsTest = new TzCheckBox();
			this.lbl_CreatorID = new TzLabel();
			this.lbl_SenderID = new TzLabel();
			this.panel1 = new Panel();
			this.gb_ReferenceFlag.SuspendLayout();
			this.gb_CustomProperties.SuspendLayout();
			this.SuspendLayout();

			this.gb_ReferenceFlag.Controls.Add(this.rb_IPIDetails);
			this.gb_ReferenceFlag.Controls.Add(this.rb_ESRReferenceNum);
			this.gb_ReferenceFlag.Dock = DockStyle.Left;
			this.gb_ReferenceFlag.Location = new Point(3, 3);
			this.gb_ReferenceFlag.Name = "gb_ReferenceFlag";
			this.gb_ReferenceFlag.Size = new Size(157, 82);
			this.gb_ReferenceFlag.TabIndex = 16;
			this.gb_ReferenceFlag.TabStop = false;
			this.gb_ReferenceFlag.Text = "Reference Flag";
			this.gb_ReferenceFlag.TextID = 0;

			this.rb_IPIDetails.AutoSize = true;
			this.rb_IPIDetails.Location = new Point(8, 42);
			this.rb_IPIDetails.Name = "rb_IPIDetails";
			this.rb_IPIDetails.Size = new Size(73, 17);
			this.rb_IPIDetails.TabIndex = 1;
			this.rb_IPIDetails.Text = "IPI Details";
			this.rb_IPIDetails.TextID = 0;
			this.rb_IPIDetails.UseVisualStyleBackColor = true;

			this.rb_ESRReferenceNum.AutoSize = true;
			this.rb_ESRReferenceNum.Checked = true;
			this.rb_ESRReferenceNum.Location = new Point(8, 20);
			this.rb_ESRReferenceNum.Name = "rb_ESRReferenceNum";
			this.rb_ESRReferenceNum.Size = new Size(107, 17);
			this.rb_ESRReferenceNum.TabIndex = 0;
			this.rb_ESRReferenceNum.Text = "ESR Reference#";
			this.rb_ESRReferenceNum.TextID = 0;
			this.rb_ESRReferenceNum.UseVisualStyleBackColor = true;

			this.gb_CustomProperties.Controls.Add(this.tb_CreatorID);
			this.gb_CustomProperties.Controls.Add(this.tb_SenderID);
			this.gb_CustomProperties.Controls.Add(this.chb_IsTest);
			this.gb_CustomProperties.Controls.Add(this.lbl_CreatorID);
			this.gb_CustomProperties.Controls.Add(this.lbl_SenderID);
			this.gb_CustomProperties.Dock = DockStyle.Fill;
			this.gb_CustomProperties.Location = new Point(166, 3);
			this.gb_CustomProperties.Name = "gb_CustomProperties";
			this.gb_CustomProperties.Size = new Size(211, 82);
			this.gb_CustomProperties.TabIndex = 17;
			this.gb_CustomProperties.TabStop = false;
			this.gb_CustomProperties.Text = "Custom";
			this.gb_CustomProperties.TextID = 0;

			this.tb_CreatorID.AllowPaste = true;
			this.tb_CreatorID.Location = new Point(97, 41);
			this.tb_CreatorID.MaxLength = 5;
			this.tb_CreatorID.Name = "tb_CreatorID";
			this.tb_CreatorID.Size = new Size(100, 20);
			this.tb_CreatorID.TabIndex = 15;
			this.tb_CreatorID.WithTooltip = true;

			this.tb_SenderID.AllowPaste = true;
			this.tb_SenderID.Location = new Point(97, 19);
			this.tb_SenderID.MaxLength = 5;
			this.tb_SenderID.Name = "tb_SenderID";
			this.tb_SenderID.Size = new Size(100, 20);
			this.tb_SenderID.TabIndex = 14;
			this.tb_SenderID.WithTooltip = true;

			this.chb_IsTest.AutoSize = true;
			this.chb_IsTest.Location = new Point(8, 62);
			this.chb_IsTest.Name = "chb_IsTest";
			this.chb_IsTest.Size = new Size(54, 17);
			this.chb_IsTest.TabIndex = 11;
			this.chb_IsTest.TabStop = false;
			this.chb_IsTest.Text = "Is test";
			this.chb_IsTest.TextID = 0;

			this.lbl_CreatorID.AutoEllipsis = true;
			this.lbl_CreatorID.AutoSize = true;
			this.lbl_CreatorID.Location = new Point(5, 41);
			this.lbl_CreatorID.Name = "lbl_CreatorID";
			this.lbl_CreatorID.Size = new Size(55, 13);
			this.lbl_CreatorID.TabIndex = 13;
			this.lbl_CreatorID.Text = "Creator ID";
			this.lbl_CreatorID.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_CreatorID.TextID = 0;
			this.lbl_CreatorID.TooltipText = "";

			this.lbl_SenderID.AutoEllipsis = true;
			this.lbl_SenderID.AutoSize = true;
			this.lbl_SenderID.Location = new Point(5, 19);
			this.lbl_SenderID.Name = "lbl_SenderID";
			this.lbl_SenderID.Size = new Size(55, 13);
			this.lbl_SenderID.TabIndex = 12;
			this.lbl_SenderID.Text = "Sender ID";
			this.lbl_SenderID.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_SenderID.TextID = 0;
			this.lbl_SenderID.TooltipText = "";

			this.panel1.Dock = DockStyle.Left;
			this.panel1.Location = new Point(160, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(6, 82);
			this.panel1.TabIndex = 24;

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gb_CustomProperties);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.gb_ReferenceFlag);
			this.MinimumSize = new Size(380, 88);
			this.Name = "PaymentOrderSettingsControl_Receivables_LSV";
			this.Padding = new Padding(3);
			this.Size = new Size(380, 88);
			this.gb_ReferenceFlag.ResumeLayout(false);
			this.gb_ReferenceFlag.PerformLayout();
			this.gb_CustomProperties.ResumeLayout(false);
			this.gb_CustomProperties.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
    }
}
