using System;
using Newtonsoft.Json;
using SelviRel;
using ZALVILIX;

namespace IxtaVik.PaymentOrder
{
    /// <summary>
    /// Represents the IPaymentOrderSettings for Debit Direct (LSV/BDD) orders
    /// The credit institute of the creditor must support this order type
    /// The Direct Debit Order is output as a .dd file
    /// </summary>
    public class ReceivablesOrderSettings_DebitDirect : IPaymentOrderSettings
    {
        /// <summary>
        /// SenderID starts empty rather than null.
        /// </summary>
        public ReceivablesOrderSettings_DebitDirect()
        {
            SenderID = string.Empty;
        }
       
         public string SenderID { get; set; }

        public TzPaymentOrderType OrderType => TzPaymentOrderType.DebitDirect;
        public TzReportType ReportType => TzReportType.ByFilename;

        public string FilePath { get; set; } = "DebitDirectFile.dd";

        /// <summary>
        /// Nothing to reset; the method exists to satisfy IPaymentOrderSettings.
        /// </summary>
        public void ResetDefault()
        {
        }

        /// <summary>
        /// Always throws. CanSynchronize is false so that callers skip this call.
        /// </summary>
        public void Synchronize(PublicSettings publicSettings)
        {
            throw new NotSupportedException();
        }

        public bool CanSynchronize => false;
    }

    /// <summary>
    /// Represents the IPaymentOrderSettings for LSV Direct (LSV/BDD) orders
    /// The credit institute of the creditor must support this order type
    /// The LSV Direct Order is output as a .lsv file
    /// </summary>
    public class ReceivablesOrderSettings_LSV : IPaymentOrderSettings
    {
        /// <summary>
        /// The IDs start empty rather than null, and new orders are not test orders.
        /// </summary>
        public ReceivablesOrderSettings_LSV()
        {
            PaymentType = TzLSVPPaymentType.DirectDelivery;
            SenderID = string.Empty;
            CreatorID = string.Empty;
            IsTest = false;
        }

        /// <summary>
        /// Payment Order Type
        /// </summary>
        public TzLSVPPaymentType PaymentType { get; set; }

        /// <summary>
        /// Order Type
        /// </summary>
        public TzPaymentOrderType OrderType => TzPaymentOrderType.LSV;

        /// <summary>
        /// Product specific Sender Reference
        /// </summary>
        public string SenderID { get; set; }

        /// <summary>
        /// Identification supplied by the creditor
        /// </summary>
        public string CreatorID { get; set; }

        /// <summary>
        /// Indicates whether the order is a test order
        /// </summary>
        public bool IsTest { get; set; }

        /// <summary>
        /// Nothing to reset; the method exists to satisfy IPaymentOrderSettings.
        /// </summary>
        public void ResetDefault()
        {
        }

        /// <summary>
        /// Always throws. CanSynchronize is false so that callers skip this call.
        /// </summary>
        public void Synchronize(PublicSettings publicSettings)
        {
            throw new NotSupportedException();
        }

        public bool CanSynchronize => false;

        public string FilePath { get; set; } = "LSVFile.lsv";

    }

    /// <summary>
    /// Represents the IPaymentOrderSettings for Pain.008 orders
    /// The credit institute of the creditor must support this order type
    /// The Pain.008 Order is output as a .xml file
    /// </summary>
    public class ReceivablesOrderSettings_Pain008 : IPaymentOrderSettings, IPain008Settings
    {
        /// <summary>
        /// IsBatchBooking keeps its default of false.
        /// </summary>
        public ReceivablesOrderSettings_Pain008()
        {

            DebtorInstrument = DebtorInstrument.B2B;
            ChargeBearer = ChargeBearerTypeCode.DEBT;
        }

        public bool CanSynchronize => false;        

        public TzPaymentOrderType OrderType => TzPaymentOrderType.Pain008;
        public ChargeBearerTypeCode ChargeBearer { get; set; }
        public DebtorInstrument DebtorInstrument { get; set; }
        public bool IsBatchBooking { get; set; }

        public void ResetDefault()
        {
        }

        /// <summary>
        /// Unlike the other receivables settings, this returns without doing anything instead of
        /// throwing.
        /// </summary>
        public void Synchronize(PublicSettings publicSettings)
        {
        }

        public string FilePath { get; set; } = "pain_008.xml";
    }
}
