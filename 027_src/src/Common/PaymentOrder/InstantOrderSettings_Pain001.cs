/*
 * Settings for instant Pain001 orders; unlike the standard variant, these can take batch-booking
 * support from PublicSettings through Synchronize.
 */
using SelviRel;
using ZALVILIX;

namespace IxtaVik.PaymentOrder
{
    public class InstantOrderSettings_Pain001 : IPaymentOrderSettings, IPain001Settings
    {
        public InstantOrderSettings_Pain001()
        {
            CombineFremdwahrung = false;
            CombineIBAN = false;
            BatchBookingSupported = true;
            IsBatchBooking = true;
            IsExpressPayment = false;
            ChargeBearer = ChargeBearerTypeCode.DEBT;
        }

        public bool CanSynchronize => true;
        public TzPaymentOrderType OrderType => TzPaymentOrderType.Pain001;
        public string FilePath { get; set; } = "pain_001_instant.xml";
        public bool CombineFremdwahrung { get; set; }
        public bool CombineIBAN { get; set; }
        public bool IsInstant => true;
        public bool BatchBookingSupported { get; set; }
        public bool IsBatchBooking { get; set; }
        public bool IsExpressPayment { get; set; }

        public ChargeBearerTypeCode ChargeBearer { get; set; }

        /// <summary>
        /// Leaves IsBatchBooking, ChargeBearer, the combine flags and FilePath untouched.
        /// </summary>
        public void ResetDefault()
        {
            IsExpressPayment = false;
            BatchBookingSupported = true;
        }

        public void Synchronize(PublicSettings publicSettings)
        {
            // ResetDefault runs first, so IsExpressPayment always ends up false. Batch booking is
            // only ever switched off here, never back on. For example, a public setting of false
            // turns IsBatchBooking false; a later true restores BatchBookingSupported, but
            // IsBatchBooking stays false.
            ResetDefault();
            BatchBookingSupported = publicSettings.InstantPaymentSettings.BatchBookingSupported;
            if (!BatchBookingSupported)
            {
                IsBatchBooking = false;
            }
        }
    }
}
