using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls
{
    /// <summary>
    /// User control for paying invoice related to the <see cref="TzPaymentInvoicePropertyType.ToPay"/> control values, difference, discount, fee and write off.
    /// </summary>
    public partial class ToPayControl : UserControl
    {
        private TzClientManager _manager;
        private readonly TzEventLocker m_ControlLocker = new TzEventLocker(true);
        private readonly CurrencyCalculator _calculator = new CurrencyCalculator();

        /// <summary>
        /// Creates a new and empty instance of the <see cref="ToPayControl"/>.
        /// </summary>
        public ToPayControl()
        {
            InitControl();
        }

        /// <summary>
        /// The person role related to the control (used only when payment is editing).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TzPersonRole PersonRole { get; set; } = TzPersonRole.Client;

        /// <summary>
        /// Event raised when a <see cref="TzPaymentInvoicePropertyType"/> property is updated.
        /// </summary>
        public event Action<TzPaymentInvoicePropertyType> Updated;

        /// <summary>
        /// Indicates whether a difference correction control is visible (this is related to the <see cref="TzPaymentInvoicePropertyType.ToPay"/>).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool PayDifferenceEnabled
        {
            get => de_diff.Enabled;
            set
            {
                de_diff.Enabled = value;
                btn_Discount.Enabled = value;
                btn_WriteOff.Enabled = value;
                btn_Fee.Enabled = value;
            }
        }

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.Text"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string PayText => tb_PayText.Text.Trim();

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.Discount"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal Discount => de_Disc.DecimalValue;

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.WriteOff"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal WriteOff => de_WriteOff.DecimalValue;

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.Fee"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal Fee => de_Fee.DecimalValue;

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.Fee"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        public decimal FeeKC => TzFormat.CalcAmount(Fee, Rate, decimal.One, true);

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.ExchangeRate"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal Rate => de_rate.DecimalValue;
        
        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.ToPay"/> property of the <see cref="TzPayment"/> in Foreign currency (payment).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal ToPay
        {
            get => de_toPayInvFC.DecimalValue;
            private set => de_toPayInvFC.DecimalValue = value;
        }

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.ToPay"/> property of the <see cref="TzPayment"/> in local currency (settlement).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal ToPayKC
        {
            get => de_toPayInvKC.DecimalValue;
            private set => de_toPayInvKC.DecimalValue = value;
        }

        /// <summary>
        /// The <see cref="TzPaymentInvoicePropertyType.Difference"/> property of the <see cref="TzPayment"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal Difference
        {
            get => (decimal)de_diff.Tag;
            set
            {
                if ((decimal) de_diff.Tag != value)
                {
                    de_diff.Tag = value;
                    decimal exchangedToPay = ToPay;
                    string cval = TzFormat.ConvertCurrencyToString(value);
                    decimal perc = exchangedToPay != decimal.Zero ? Math.Round(value * 100 / exchangedToPay, 2) : decimal.Zero;
                    de_diff.Text = perc != decimal.Zero ? $"{cval} ({perc}%)" : cval;
                }
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            de_diff.BackColor = BackColor;
        }

        private void InitControl()
        {
            InitializeComponent();
            de_diff.Tag = decimal.Zero;
            SetPayControls(false);

            if (!DesignMode && !this.IsRealDesignerMode() && Site == null)
            {
                _manager = TzClient.Manager;
                _calculator.Setup(null, de_toPayInvKC, de_toPayInvFC, de_rate, chb_Invoice_Rate, _manager.Client[TzClientFilter.isKCSwissRounded].BooleanValue);
                _calculator.AmountChanged += Calculator_AmountChanged;
                _calculator.Bind();
            }

            // Visual events:
            tb_PayText.TextChanged += tb_PayText_TextChanged;                  
            de_WriteOff.TextChanged += de_WriteOff_TextChanged;
            de_Disc.TextChanged += de_Disc_TextChanged;
            de_Fee.TextChanged += de_Fee_TextChanged;
            de_diff.TextChanged += de_PayDiff_TextChanged;

            // Controls events:
            btn_WriteOff.Click += btn_WriteOff_Click;                  
            btn_Discount.Click += btn_Discount_Click;                 
        }

        private void DoneControl()
        {
            // Detach event handlers
            _calculator.AmountChanged -= Calculator_AmountChanged;
            

            // Visual events:
            tb_PayText.TextChanged -= tb_PayText_TextChanged;
            de_WriteOff.TextChanged -= de_WriteOff_TextChanged;
            de_Disc.TextChanged -= de_Disc_TextChanged;
            de_Fee.TextChanged -= de_Fee_TextChanged;
            de_diff.TextChanged -= de_PayDiff_TextChanged;

            // Controls events:
            btn_WriteOff.Click -= btn_WriteOff_Click;
            btn_Discount.Click -= btn_Discount_Click;
        }

        /// <summary>
        /// Set payments controls to enabled or disabled and clear data.
        /// </summary>
        /// <param name="enabled">Control values, true - enabled</param>
        public void SetPayControls(bool enabled)
        {
            Enabled = enabled;
            if (!enabled)
            {
                m_ControlLocker.Lock();
                de_rate.DecimalValue = decimal.One;
                de_toPayInvFC.Enabled = false;
                ToPay = decimal.Zero;
                de_Disc.DecimalValue = decimal.Zero;
                de_WriteOff.DecimalValue = decimal.Zero;
                Difference = decimal.Zero;
                m_ControlLocker.Unlock();
            }
        }

        private void Calculator_AmountChanged(decimal amount, decimal fcAmount, decimal exchangeRate)
        {
            if (m_ControlLocker.Unlocked)
                OnUpdated(TzPaymentInvoicePropertyType.ToPay);
        }

        private void OnUpdated(TzPaymentInvoicePropertyType type)
        {
            Updated?.Invoke(type);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DoneControl();

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Localize the control
        /// </summary>
        public void Localization()
        {
            chb_Invoice_Rate.TextID = 113406;

            btn_WriteOff.TextID = 113410;
            btn_Discount.TextID = 113411;
            lbl_PayDiff.TextID = 113412;
            lbl_Text.TextID = 113413;
            lbl_Write.TextID = 113414;
            lbl_Disc.TextID = 113415;
            lbl_toPayInvFC.TextID = 109223;
            lbl_toPayInvKC.TextID = 109223;

            TzLocalization.Localize(lbl_Fee, "Fee");
        }

        /// <summary>
        /// Clear all control data, empty control
        /// </summary>
        public void Clear()
        {
            m_ControlLocker.Lock();

            PayDifferenceEnabled = false;
            ToPay = decimal.Zero;
            Difference = decimal.Zero;
            de_Disc.DecimalValue = decimal.Zero;
            de_WriteOff.DecimalValue = decimal.Zero;
            tb_PayText.Text = "";

            m_ControlLocker.Unlock();
        }

        /// <summary>
        /// Fill the control with payment data
        /// </summary>
        /// <param name="text">The <see cref="TzPaymentInvoicePropertyType.Text"/> property of the <see cref="TzPayment"/>.</param>
        /// <param name="exchangeRate">The <see cref="TzPaymentInvoicePropertyType.ExchangeRate"/> property of the <see cref="TzPayment"/>.</param>
        /// <param name="currencyKC">The local currency.</param>
        /// <param name="toPayKC">The amount to pay in the local currency.</param>
        /// <param name="currencyFC">The foreign currency.</param>
        /// <param name="toPayFC">The amount to pay in the foreign currency.</param>
        /// <param name="discount">The discount.</param>
        /// <param name="writeOff">The write off.</param>
        /// <param name="fee">The fee.</param>
        /// <param name="difference">The difference.</param>
        /// <param name="balance">The number of free balance.</param>
        /// <param name="isNewTransaction">Is the transaction new or edited?</param>
        public void FillCalcControls(string text, decimal exchangeRate, string currencyKC, decimal toPayKC, string currencyFC, decimal toPayFC, decimal discount, decimal writeOff, decimal fee, decimal difference, decimal balance, bool isNewTransaction)
        {
            SetPayControls(true);
            _calculator.Unbind();

            m_ControlLocker.Lock();

            tb_PayText.Text = text;
            de_rate.DecimalValue = exchangeRate;
            bool isExchange = currencyFC != currencyKC;
            de_rate.Visible = chb_Invoice_Rate.Visible = lbl_toPayInvKC.Visible = de_toPayInvKC.Visible = isExchange;
            chb_Invoice_Rate.Checked = !isExchange;
            lbl_toPayInvFC.Text = TzLocalization.Localize("109223") + " " + currencyFC;
            lbl_PayDiff.Text = TzLocalization.Localize("113412") + " " + currencyFC;
            lbl_Write.Text = TzLocalization.Localize("113414") + " " + currencyFC;
            lbl_Disc.Text = TzLocalization.Localize("113415") + " " + currencyFC;
            lbl_Fee.Text = TzLocalization.Localize("Fee") + " " + currencyFC;
            lbl_toPayInvKC.Text = TzLocalization.Localize("109223") + " " + currencyKC;

            ToPay = toPayFC; de_toPayInvFC.Enabled = true;
            ToPayKC = toPayKC; de_toPayInvKC.Enabled = true;

            de_Disc.DecimalValue = discount;
            de_WriteOff.DecimalValue = writeOff;
            de_Fee.DecimalValue = fee;

            m_ControlLocker.Unlock();

            _calculator.Bind();

            Difference = difference;

            bool textFixed = isNewTransaction && balance == 0;
            tb_PayText.Enabled = textFixed == false;
        }

        private void de_Disc_TextChanged(object sender, EventArgs e)
        {
            if (m_ControlLocker.Unlocked)
            {
                m_ControlLocker.Lock();
                decimal recalc = TzFormat.CalcConvertion(de_Disc.DecimalValue, false);
                if (recalc != de_Disc.DecimalValue)
                    de_Disc.DecimalValue = recalc;
                m_ControlLocker.Unlock();

                OnUpdated(TzPaymentInvoicePropertyType.Discount);
            }
        }

        private void de_WriteOff_TextChanged(object sender, EventArgs e)
        {
            if (m_ControlLocker.Unlocked)
                OnUpdated(TzPaymentInvoicePropertyType.WriteOff);
        }

        private void de_Fee_TextChanged(object sender, EventArgs e)
        {
            if (m_ControlLocker.Unlocked)
                OnUpdated(TzPaymentInvoicePropertyType.Fee);
        }

        private void de_PayDiff_TextChanged(object sender, EventArgs e)
        {
            if (m_ControlLocker.Unlocked)
            {
                OnUpdated(TzPaymentInvoicePropertyType.Difference);
                PayDifferenceEnabled = Difference != decimal.Zero; // Enable or disable the control depend on the actual difference
            }
        }

       private void tb_PayText_TextChanged(object sender, EventArgs e)
        {
            if (m_ControlLocker.Unlocked)
                OnUpdated(TzPaymentInvoicePropertyType.Text);
        }

        private void btn_Discount_Click(object sender, EventArgs e)
        {
            // Add rest to Discount and subtract from toPay
            decimal difference = Difference;
            de_Disc.DecimalValue += difference;
            if (difference != Difference)
                ToPay += Difference;
            Difference = decimal.Zero;
            PayDifferenceEnabled = false;
        }

        private void btn_WriteOff_Click(object sender, EventArgs e)
        {
            // Add rest to WriteOff and subtract from toPay
            de_WriteOff.DecimalValue += Difference;
            Difference = decimal.Zero;
            PayDifferenceEnabled = false;
        }

        private void btn_Fee_Click(object sender, EventArgs e)
        {
            // Subtract rest from Fee and subtract from toPay
            de_Fee.DecimalValue -= Difference;
            Difference = decimal.Zero;
            PayDifferenceEnabled = false;
        }
    }
}
