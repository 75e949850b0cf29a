/*
 * Payment record of type TA_830. It adds a conversion rate, a beneficiary bank account, four
 * reason-for-payment lines, four bank payment instruction lines and one character identifying the
 * bank address. Two checks tell callers whether either group of four lines holds any text.
 */
using System;
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA830PaymentRecord : PaymentRecord
    {
        /// <summary>
        /// A plain double with no range check; it stays 0 until set.
        /// </summary>
        private double conversionRate;

        private Account beneficiaryBank;

        private string reasonForPaymentLine1;
        private string reasonForPaymentLine2;
        private string reasonForPaymentLine3;
        private string reasonForPaymentLine4;

        private string bankPaymentInstructionLine1;
        private string bankPaymentInstructionLine2;
        private string bankPaymentInstructionLine3;
        private string bankPaymentInstructionLine4;

        /// <summary>
        /// A single character that stays '\0' until set.
        /// </summary>
        private char identificationOfBankAddress;

        public TA830PaymentRecord():base()
        {
            // Created up front because BeneficiaryBank has no setter.
            this.beneficiaryBank = new Account();
        }
        
        public override TRANSACTION_TYPE TransactionType {get{ return TRANSACTION_TYPE.TA_830;}}

        public double ConversionRate
        {
            get
            {
                return this.conversionRate;
            }
            set
            {
                this.conversionRate = value;
            }
        }

        public Account BeneficiaryBank
        {
            get
            {
                return this.beneficiaryBank;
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

        public string BankPaymentInstructionLine1
        {
            get
            {
                return this.bankPaymentInstructionLine1;
            }
            set
            {
                this.bankPaymentInstructionLine1 = value;
            }
        }
        public string BankPaymentInstructionLine2
        {
            get
            {
                return this.bankPaymentInstructionLine2;
            }
            set
            {
                this.bankPaymentInstructionLine2 = value;
            }
        }
        public string BankPaymentInstructionLine3
        {
            get
            {
                return this.bankPaymentInstructionLine3;
            }
            set
            {
                this.bankPaymentInstructionLine3 = value;
            }
        }
        public string BankPaymentInstructionLine4
        {
            get
            {
                return this.bankPaymentInstructionLine4;
            }
            set
            {
                this.bankPaymentInstructionLine4 = value;
            }
        }

        public char IdentificationOfBankAddress
        {
            get
            {
                return this.identificationOfBankAddress;
            }
            set
            {
                this.identificationOfBankAddress = value;
            }
        }


        /// <summary>
        /// True when the four reason lines together hold only whitespace or nothing, with null
        /// lines counting as empty. For example, all four null gives true.
        /// </summary>
        public virtual bool isReasonForPaymentEmpty()
        {
            return (this.reasonForPaymentLine1 + reasonForPaymentLine2 + reasonForPaymentLine3 + reasonForPaymentLine4).Trim().Length == 0;
        }

        /// <summary>
        /// Same rule for the bank payment instruction lines. For example, " " plus three nulls
        /// gives true, while "x" in any line gives false.
        /// </summary>
        public virtual bool isBankPaymentInstructionEmpty()
        {
            return (this.bankPaymentInstructionLine1 + bankPaymentInstructionLine2 + bankPaymentInstructionLine3 + bankPaymentInstructionLine4).Trim().Length == 0;
        }
    }
}
