/*
 * Status and reason reported for one earlier transaction, keyed by its end-to-end id.
 */
namespace ZALVILIX
{
    public class PaymentDetailInformation : IPaymentDetailInformation
    {
        public string OrgnlEndToEndId { get; set; }
        public TransactionStatusCode TxSts { get; set; }
        public string StatusReason { get; set; }
    }
}
