/*
 * Payment record of type TA_836. It adds a conversion rate, two beneficiary institution lines,
 * three purpose lines, an integer rule for charges and two single-character identifiers. Unlike
 * the TA_827 and TA_830 records, it creates no extra Account and has no helper to test whether its
 * lines are empty.
 */
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA836PaymentRecord : PaymentRecord
    {
        private double conversionRate;

        private string beneficiaryInstitutionLine1;
        private string beneficiaryInstitutionLine2;

        /// <summary>
        /// Three purpose lines here, where TA_827 and TA_830 records have four reason lines.
        /// </summary>
        private string purposeLine1;
        private string purposeLine2;
        private string purposeLine3;

        /// <summary>
        /// An integer code with no range check here; it stays 0 until set.
        /// </summary>
        private int rulesForCharges;

        /// <summary>
        /// Both identifier characters stay '\0' until set.
        /// </summary>
        private char identificationOfBankAddress;
        private char identificationPurpose;

        /// <summary>
        /// A fixed type, so ShowHeaderClearing always returns true for these records.
        /// </summary>
        public override TRANSACTION_TYPE TransactionType {
            get{ 
                return TRANSACTION_TYPE.TA_836;
            }
        }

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

        public string BeneficiaryInstitutionLine1
        {
            get
            {
                return this.beneficiaryInstitutionLine1;
            }
            set
            {
                this.beneficiaryInstitutionLine1 = value;
            }
        }
        public string BeneficiaryInstitutionLine2
        {
            get
            {
                return this.beneficiaryInstitutionLine2;
            }
            set
            {
                this.beneficiaryInstitutionLine2 = value;
            }
        }

        public string PurposeLine1
        {
            get
            {
                return this.purposeLine1;
            }
            set
            {
                this.purposeLine1 = value;
            }
        }
        public string PurposeLine2
        {
            get
            {
                return this.purposeLine2;
            }
            set
            {
                this.purposeLine2 = value;
            }
        }
        public string PurposeLine3
        {
            get
            {
                return this.purposeLine3;
            }
            set
            {
                this.purposeLine3 = value;
            }
        }

        public int RulesForCharges
        {
            get
            {
                return this.rulesForCharges;
            }
            set
            {
                this.rulesForCharges = value;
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

        public char IdentificationPurpose
        {
            get
            {
                return this.identificationPurpose;
            }
            set
            {
                this.identificationPurpose = value;
            }
        }        

    }
}
