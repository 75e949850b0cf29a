/*
 * Settings for standard, non-instant Pain001 orders, with the same defaults as the instant variant
 * but their own file name and no synchronization.
 */
using System;
using Newtonsoft.Json;
using SelviRel;
using ZALVILIX;

namespace IxtaVik.PaymentOrder
{
    public class PayblesOrderSettings_Pain001 : IPaymentOrderSettings, IPain001Settings
    {
        public PayblesOrderSettings_Pain001()
        {
            CombineFremdwahrung = false;
            CombineIBAN = false;
            BatchBookingSupported = true;
            IsBatchBooking = true;
            IsExpressPayment = false;
            ChargeBearer = ChargeBearerTypeCode.DEBT;
        }

        /// <summary>
        /// Callers must check this before calling Synchronize, which always throws
        /// NotSupportedException for this type.
        /// </summary>
        public bool CanSynchronize => false;
        public TzPaymentOrderType OrderType => TzPaymentOrderType.Pain001;
        public string FilePath { get; set; } = "pain_001_standard.xml";
        public bool CombineFremdwahrung { get; set; }
        public bool CombineIBAN { get; set; }
        public bool IsInstant => false;
        public bool BatchBookingSupported { get; set; }
        public bool IsBatchBooking { get; set; }
        public bool IsExpressPayment { get; set; }

        public ChargeBearerTypeCode ChargeBearer { get; set; }

        /// <summary>
        /// Restores only the express flag and batch-booking support; IsBatchBooking, ChargeBearer
        /// and the combine flags keep their current values.
        /// </summary>
        public void ResetDefault()
        {
            IsExpressPayment = false;
            BatchBookingSupported = true;
        }

        public void Synchronize(PublicSettings publicSettings) => throw new NotSupportedException();
    }
}
