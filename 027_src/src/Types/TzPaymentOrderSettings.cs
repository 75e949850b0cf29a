/*
 * Settings contracts for payment-order file output. IPaymentOrderSettings holds the order type and
 * the target file path, resets to defaults and pulls values from PublicSettings. IPain001Settings
 * and IPain008Settings add per-format options such as charge bearer and batch booking.
 */
using System;
using SelviRel;
using ZALVILIX;

namespace IxtaVik.PaymentOrder
{
    public interface IPaymentOrderSettings
    {
        TzPaymentOrderType OrderType { get; }
        String FilePath { get; set; } // Target file path

        bool CanSynchronize { get; }

        void ResetDefault();
        void Synchronize(PublicSettings publicSettings);
    }

    public interface IPain001Settings
    {
        bool CombineFremdwahrung { get; set; }
        bool CombineIBAN { get; set; }
        /// <summary>
        /// Read-only here, unlike the other flags in this interface, so callers cannot change
        /// instant payment through IPain001Settings.
        /// </summary>
        bool IsInstant { get; }
        bool BatchBookingSupported { get; set; }              // Availability for the bank indication
        bool IsBatchBooking { get; set; }                     // Sammelbuchung
        bool IsExpressPayment { get; set; }
        ChargeBearerTypeCode ChargeBearer { get; set; }
    }

    public interface IPain008Settings
    {
        ChargeBearerTypeCode ChargeBearer { get; set; }
        DebtorInstrument DebtorInstrument { get; set; }
        bool IsBatchBooking { get; set; }                     // Sammelbuchung
    }
}
