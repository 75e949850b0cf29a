/*
 * Status of one earlier payment batch by its id, with the per-transaction statuses listed in
 * TxInfAndSts.
 */
using System.Collections.Generic;

namespace ZALVILIX
{
    public class OriginalPaymentInformation : IOriginalPaymentInformation
    {
        private List<IPaymentDetailInformation> _paymentDetailsInfo = new List<IPaymentDetailInformation>();

        public string OrgnlPmtInfId { get; set; }
        public TransactionStatusCode PmtInfSts { get; set; }
        public string StatusReason { get; set; }
        /// <summary>
        /// Starts as an empty list, so entries can be added at once; the getter returns the live
        /// list.
        /// </summary>
        public List<IPaymentDetailInformation> TxInfAndSts
        {
            get { return _paymentDetailsInfo; }
            set { _paymentDetailsInfo = value; }
        }
    }
}
