/*
 * Payment record of type TA_827 that adds an end beneficiary account, four reason-for-payment
 * lines and an internal payment type. Its TransactionType is TA_827, so it is the only record here
 * whose ShowHeaderClearing returns the value set on it.
 */
using System;
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA827PaymentRecord : PaymentRecord
    {
        private Account endBeneficiary;
        private string reasonForPaymentLine1;
        private string reasonForPaymentLine2;
        private string reasonForPaymentLine3;
        private string reasonForPaymentLine4;
        /// <summary>
        /// Not set in the constructor, so it starts at the enum's default zero value.
        /// </summary>
        private TA_827_PAYMENT internalPaymentType;        

        public TA827PaymentRecord() : base()
        {
            // Created with the record because EndBeneficiary has no setter and is filled in place.
            this.endBeneficiary = new Account();
        }
        public override TRANSACTION_TYPE TransactionType { get{ return TRANSACTION_TYPE.TA_827;} }

        public Account EndBeneficiary
        {
            get
            {
                return this.endBeneficiary;
            }
        }

        public string ReasonForPaymentLine1
        {
            get
            {
                return this.reasonForPaymentLine1;
            }
            set
            {
                this.reasonForPaymentLine1 = value;
            }
        }
        public string ReasonForPaymentLine2
        {
            get
            {
                return this.reasonForPaymentLine2;
            }
            set
            {
                this.reasonForPaymentLine2 = value;
            }
        }
        public string ReasonForPaymentLine3
        {
            get
            {
                return this.reasonForPaymentLine3;
            }
            set
            {
                this.reasonForPaymentLine3 = value;
            }
        }
        public string ReasonForPaymentLine4
        {
            get
            {
                return this.reasonForPaymentLine4;
            }
            set
            {
                this.reasonForPaymentLine4 = value;
            }
        }

        public TA_827_PAYMENT InternalPaymentType
        {
            get
            {
                return this.internalPaymentType;
            }
            set
            {
                this.internalPaymentType = value;
            }
        }


        /// <summary>
        /// Joins the four lines and trims them. String concatenation turns null into empty, so
        /// all-null or all-whitespace counts as empty. For example, null, "  ", null, "" gives
        /// true.
        /// </summary>
        public virtual bool isReasonForPaymentEmpty()
        {
            return (this.reasonForPaymentLine1 + reasonForPaymentLine2 + reasonForPaymentLine3 + reasonForPaymentLine4).Trim().Length == 0;
        }

    }
}
