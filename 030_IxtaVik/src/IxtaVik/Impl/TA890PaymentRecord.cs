/*
 * Payment record of type TA_890 that adds no fields to the base record.
 */
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA890PaymentRecord: PaymentRecord
    {
        public TA890PaymentRecord() : base()
        {
        }

        
        public override TRANSACTION_TYPE TransactionType { get{ return TRANSACTION_TYPE.TA_890;} }
    }
}
