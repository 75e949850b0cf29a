/*
 * Settings panel for direct-debit (pain.008) receivable orders, built on the shared
 * PaymentOrderSettingsControl. The base class gets its settings object from CreateSettings.
 * FillSettings writes the panel's state into a settings object, and OnLoadSettings reads a stored
 * one back. Each calls the base first, then handles the debtor instrument, charge bearer and
 * batch-booking flag.
 */
using System.Windows.Forms;

using ZALVILIX;
using IxtaVik.PaymentOrder;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Classes.PaymentOrder
{
    public partial class PaymentOrderSettingsControl_Receivables_Pain008 : PaymentOrderSettingsControl
    {
        public PaymentOrderSettingsControl_Receivables_Pain008()
        {
            InitializeComponent();
        }

        public override TzPaymentOrderType PaymentOrderType => TzPaymentOrderType.Receivables_Pain008;
        // Lastschrift (pain.008): Auftrag der Debitoren
        public override bool IsDebtor => true;

        public DebtorInstrument PaymentInstrument
        {
            // Only the Customer button is tested, so whenever it is unchecked the result is B2B.
            get => rb_Customer.Checked ? DebtorInstrument.Customer : DebtorInstrument.B2B;

            set
            {
                // Any value other than Customer checks the B2B button, so only these two
                // instruments survive a set-then-get round trip.
                if (value == DebtorInstrument.Customer)
                {
                    rb_Customer.Checked = true;
                }
                else
                {
                    rb_B2B.Checked = true;
                }
            }
        }

        /// <summary>
        /// No control shows this value; it is held here so that the charge bearer read in
        /// OnLoadSettings is written back unchanged by FillSettings.
        /// </summary>
        private ChargeBearerTypeCode ChargeBearer { get; set; }

        public bool IsBatchBooking
        {
            get => chb_BatchBooking.Checked;
            set => chb_BatchBooking.Checked = value;
        }

        protected override IPaymentOrderSettings CreateSettings()
        {
            return new ReceivablesOrderSettings_Pain008();
        }

        public override void FillSettings(IPaymentOrderSettings settings)
        {
            base.FillSettings(settings);

            // A direct cast, so settings of any other type raise an InvalidCastException instead
            // of being skipped.
            ReceivablesOrderSettings_Pain008 derivedSettings = (ReceivablesOrderSettings_Pain008)settings;
            derivedSettings.DebtorInstrument = PaymentInstrument;
            derivedSettings.ChargeBearer = ChargeBearer;
            derivedSettings.IsBatchBooking = IsBatchBooking;
        }

        protected override void OnLoadSettings(IPaymentOrderSettings settings)
        {
            base.OnLoadSettings(settings);

            // Same cast as in FillSettings, applied after the base class has loaded the shared
            // fields.
            ReceivablesOrderSettings_Pain008 derivedSettings = (ReceivablesOrderSettings_Pain008)settings;
            PaymentInstrument = derivedSettings.DebtorInstrument;
            ChargeBearer = derivedSettings.ChargeBearer;
            IsBatchBooking = derivedSettings.IsBatchBooking;
        }

        protected override void Localization()
        {
            base.Localization();

            rb_B2B.TextID = 60925;
            rb_Customer.TextID = 60926;
            chb_BatchBooking.TextID = 60915;

            TzLocalization.Localize(lbl_General, "ID_PAYMENT_ORDER_SETTINGS_GENERAL", null, false);
            TzLocalization.Localize(lbl_AdditionalSettings, "ID_PAYMENT_ORDER_SETTINGS_ADDITIONAL", null, false);
        }
    }
}
