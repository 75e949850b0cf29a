/*
 * Payment record of type TA_826 that adds an ESR reference number and its check digit, both stored
 * as unchecked strings.
 */
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA826PaymentRecord : PaymentRecord
    {
        private string referenceNumberESR;
        private string checkDigitESR;

        /// <summary>
        /// A fixed type, which also makes ShowHeaderClearing always return true for this record.
        /// </summary>
        public override TRANSACTION_TYPE TransactionType {get{ return TRANSACTION_TYPE.TA_826;}}

        public TA826PaymentRecord()
        {
        }

        public string ESRReferenceNumber
        {
            get
            {
                return this.referenceNumberESR;
            }
            set
            {
                this.referenceNumberESR = value;
            }
        }

        public string ESRCheckDigit
        {
            get
            {
                return this.checkDigitESR;
            }
            set
            {
                this.checkDigitESR = value;
            }
        }
    }
}
