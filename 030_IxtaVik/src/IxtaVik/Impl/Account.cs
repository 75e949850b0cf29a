/*
 * Holds one bank account as used by payment records: account number, clearing number, an IBAN flag
 * and up to four free-text address lines, all readable and writable without checks.
 */
using IxtaVik;

namespace IxtaVik.Impl
{
    public class Account
    {
        private string accountNumber;
        private string clearingNumber;
        /// <summary>
        /// Set by callers; nothing here checks it against AccountNumber.
        /// </summary>
        private bool isIBAN;
        private string addressLine1;
        private string addressLine2;
        private string addressLine3;
        private string addressLine4;


        public string AccountNumber
        {
            get
            {
                return this.accountNumber;
            }
            set
            {
                this.accountNumber = value;
            }
        }

        public string ClearingNumber
        {
            get
            {
                return this.clearingNumber;
            }
            set
            {
                this.clearingNumber = value;
            }
        }

        public bool IsIBAN
        {
            get
            {
                return this.isIBAN;
            }
            set
            {
                this.isIBAN = value;
            }
        }

        public string AddressLine1
        {
            get
            {
                return this.addressLine1;
            }
            set
            {
                this.addressLine1 = value;
            }
        }
        public string AddressLine2
        {
            get
            {
                return this.addressLine2;
            }
            set
            {
                this.addressLine2 = value;
            }
        }
        public string AddressLine3
        {
            get
            {
                return this.addressLine3;
            }
            set
            {
                this.addressLine3 = value;
            }
        }
        public string AddressLine4
        {
            get
            {
                return this.addressLine4;
            }
            set
            {
                this.addressLine4 = value;
            }
        }

        /// <summary>
        /// Builds a text of all fields in the form name=[value]; null strings show as nothing
        /// between the brackets and the flag as True or False. For example, number "123" with
        /// IsIBAN set starts as [accountNumber=[123], isIBAN=[True], clearingNumber=[], and so on.
        /// </summary>
        public override string ToString()
        {            
            return "[accountNumber=[" + accountNumber +
                "], isIBAN=[" + isIBAN.ToString() +
                "], clearingNumber=[" + clearingNumber +
                "], addressLine1=[" + addressLine1 +
                "], addressLine2=[" + addressLine2 +
                "], addressLine3=[" + addressLine3 +
                "], addressLine4=[" + addressLine4 + "]";
        }
    }
}
