/*
 * Abstract base for one payment record. It holds the dates, sender and receiver accounts, sequence
 * numbers, identifiers, currency and amount shared by every record type, while each subclass fixes
 * TransactionType. The constructor creates empty accounts and dates, so the read-only AccountFrom
 * and AccountTo and the date properties are not null right after construction, and callers fill
 * the accounts in place. The transaction number can be set only through SetTransactionNumber.
 */
using EZAG;

namespace IxtaVik.Impl
{
    public abstract class PaymentRecord
    {
        private NullableDateTime processingDate;
        private NullableDateTime creationDate;
        private NullableDateTime valueDate;
        private Account accountFrom;
        private Account accountTo;
        private int entrySequenceNumber;
        /// <summary>
        /// Defaults to true and is honoured only for TA_827 records; see ShowHeaderClearing.
        /// </summary>
        private bool showHeaderClearing = true;
        /// <summary>
        /// Not assigned in this class; the type reported to callers comes from the abstract
        /// TransactionType property.
        /// </summary>
        protected TRANSACTION_TYPE transactionType;
        private int paymentType;
        private string dataFileSenderID;
        private string dataFileCreatorID;
        private string transactionNumber;
        private string currency;
        private double amount;

        public PaymentRecord()
        {
            this.accountFrom = new Account();
            this.accountTo = new Account();
            this.processingDate = new NullableDateTime();
            this.creationDate = new NullableDateTime();
            this.valueDate = new NullableDateTime();
        }

        public NullableDateTime ProcessingDate
        {
            get
            {
                return this.processingDate;
            }
            set
            {
                this.processingDate = value;
            }
        }

        public bool ShowHeaderClearing
        {
            get
            {
                // Every other type forces true, so setting false matters only on TA_827 records.
                // For example, a TA_826 record with the flag set to false still reports true.
                if (TransactionType == TRANSACTION_TYPE.TA_827)
                    return this.showHeaderClearing;
                else
                    return true;
            }
            set
            {
                showHeaderClearing = value;
            }
        }

        public NullableDateTime CreationDate
        {
            get
            {
                return this.creationDate;
            }
            set
            {
                this.creationDate = value;
            }
        }

        /// <summary>
        /// There is no setter, so the instance made in the constructor is kept and its properties
        /// are set directly.
        /// </summary>
        public Account AccountFrom
        {
            get
            {
                return this.accountFrom;
            }
        }

        public Account AccountTo
        {
            get
            {
                return this.accountTo;
            }
        }

        /// <summary>
        /// Always returns 0 and has no setter.
        /// </summary>
        public int OutputSequenceNumber
        {
            get
            {
                return 0;
            }
        }

        public int EntrySequenceNumber
        {
            get
            {
                return this.entrySequenceNumber;
            }
            set
            {
                this.entrySequenceNumber = value;
            }
        }

        public int PaymentType
        {
            get
            {
                return this.paymentType;
            }
            set
            {
                this.paymentType = value;
            }
        }

        /// <summary>
        /// Always returns 0 and has no setter.
        /// </summary>
        public int ProcessingFlag
        {
            get
            {
                return 0;
            }
        }

        public string DataFileSenderID
        {
            get
            {
                return this.dataFileSenderID;
            }
            set
            {
                this.dataFileSenderID = value;
            }
        }

        public string DataFileCreatorID
        {
            get
            {
                return this.dataFileCreatorID;
            }
            set
            {
                this.dataFileCreatorID = value;
            }
        }

        public string TransactionNumber
        {
            get
            {
                return this.transactionNumber;
            }
        }

        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        public double Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
            }
        }

        public NullableDateTime ValueDate
        {
            get
            {
                return this.valueDate;
            }
            set
            {
                this.valueDate = value;
            }
        }

        public void SetTransactionNumber(string transactionNum, string recordNum)
        {
            // Joins transactionNum brought to width 7 and recordNum brought to width 4 by
            // GetStrFixLen with fill "0". These widths match TRANSACTION_NUM_LENGTH and
            // RECORD_NUM_LENGTH in InternalConstants.
            this.transactionNumber = EZAGPaymentRecord.GetStrFixLen(
                transactionNum, 7, "0", true) +
                EZAGPaymentRecord.GetStrFixLen(recordNum, 4, "0", true);
        }
        /// <summary>
        /// Each concrete record returns its fixed type here, and ShowHeaderClearing in the base
        /// class depends on it.
        /// </summary>
        public abstract TRANSACTION_TYPE TransactionType { get; }
    }
}
