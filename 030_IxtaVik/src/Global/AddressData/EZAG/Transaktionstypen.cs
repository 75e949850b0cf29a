using System;
using System.Collections;

using IxtaVik;
using IxtaVik.ESR;
using IxtaVik.Impl;

namespace EZAG
{
    /// <summary>
    /// Address of payee or end beneficiary as used in transactions
    /// </summary>
    public class Address
    {
        private string m_name;
        private string m_suppDisignator;
        private string m_street;
        private string m_postalCode;
        private string m_city;

        /// <summary>
        /// Constructor
        /// </summary>
        public Address()
        {
            // Every field starts empty because the getters call Trim on it; an unset field comes
            // out as all spaces.
            m_name = string.Empty;
            m_suppDisignator = string.Empty;
            m_street = string.Empty;
            m_postalCode = string.Empty;
            m_city = string.Empty;
        }

        /// <summary>
        /// The name of the payee/end beneficiary
        /// </summary>
        public string Name
        {
            get
            {
                // The value is trimmed, then padded with spaces on the right or cut to 35, so
                // "ABC" gains 32 spaces.
                return EZAGPaymentRecord.GetStrFixLen(m_name.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Further information about the payee/end beneficiary
        /// </summary>
        public string SuppDesignator
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_suppDisignator.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_suppDisignator = value;
            }
        }

        /// <summary>
        /// Street of payee/end beneficiary
        /// </summary>
        public string Street
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_street.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_street = value;
            }
        }

        /// <summary>
        /// Postal code of payee/end beneficiary's city
        /// </summary>
        public string PostalCode
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_postalCode.Trim(), 10, Constants.SPACE, false);
            }
            set
            {
                m_postalCode = value;
            }
        }

        /// <summary>
        /// City of payee/end beneficiary
        /// </summary>
        public string City
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_city.Trim(), 25, Constants.SPACE, false);
            }
            set
            {
                m_city = value;
            }
        }

        public override string ToString()
        {
            // Fixed width of 35 + 35 + 35 + 10 + 25 = 140 characters, in this order.
            return this.Name + this.SuppDesignator + this.Street +
                this.PostalCode + this.City;
        }
    }

    /// <summary>
    /// Address of the person issuing the order and that will be seeing the information
    /// stored in the information block fields
    /// </summary>
    public class InformationBlock
    {
        private string m_block1;
        private string m_block2;
        private string m_block3;
        private string m_block4;

        /// <summary>
        /// Constructor
        /// </summary>
        public InformationBlock()
        {
            m_block1 = string.Empty;
            m_block2 = string.Empty;
            m_block3 = string.Empty;
            m_block4 = string.Empty;
        }

        /// <summary>
        /// Info row 1
        /// </summary>
        public string Block1
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_block1.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_block1 = value;
            }
        }

        /// <summary>
        /// Info row 2
        /// </summary>
        public string Block2
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_block2.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_block2 = value;
            }
        }

        /// <summary>
        /// Info row 3
        /// </summary>
        public string Block3
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_block3.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_block3 = value;
            }
        }

        /// <summary>
        /// Info row 4
        /// </summary>
        public string Block4
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_block4.Trim(), 35, Constants.SPACE, false);
            }
            set
            {
                m_block4 = value;
            }
        }

        public override string ToString()
        {
            // Four rows of 35 characters each, 140 in all.
            return this.Block1 + this.Block2 + this.Block3 + this.Block4;
        }
    }

    /// <summary>
    /// Defines the number of transactions of 1 currency type & the total amount for those transactions
    /// </summary>
    public class CurrencyUnit
    {
        private string m_isoCode;
        private string m_numberOfTransactions;
        private string m_amount;

        /// <summary>
        /// Constructor
        /// </summary>
        public CurrencyUnit()
        {
            // The counts default to "0" so their getters can trim them. IsoCode has no default and
            // must be set before IsoCode or ToString is read.
            m_numberOfTransactions = "0";
            m_amount = "0";
        }

        /// <summary>
        /// ISO code of currency
        /// </summary>
        public string IsoCode
        {
            get { return EZAGPaymentRecord.GetStrFixLen(m_isoCode.Trim(), 3); }
            set { m_isoCode = value; }
        }

        /// <summary>
        /// The total number of transactions
        /// </summary>
        public string NumberOfTransactions
        {
            get
            {
                // Zero-padded on the left to 6, so "42" becomes "000042".
                return EZAGPaymentRecord.GetStrFixLen(m_numberOfTransactions.Trim(),
                6, Constants.ZERO, true);
            }
            set
            {
                m_numberOfTransactions = value;
            }
        }

        /// <summary>
        /// Total amount
        /// </summary>
        public string Amount
        {
            get
            {
                return EZAGPaymentRecord.GetStrFixLen(m_amount.Trim(),
                11, Constants.ZERO, true);
            }
            set
            {
                m_amount = value;
            }
        }

        public override string ToString()
        {
            // Produces 3 + 6 + 13 = 22 characters per currency. Amount is zero-padded to 11 and
            // then parsed back with Convert.ToDecimal, so it must hold a number that parses under
            // the current culture. For example, "1234.5" is written as "0000000123450".
            return this.IsoCode + this.NumberOfTransactions +
                EZAGPaymentRecord.GetAmountStr(
                    Convert.ToDecimal(this.Amount), 13);
        }
    }

    /// <summary>
    /// Summary description for TransaktionsTypen.
    /// </summary>
    public abstract class EZAGPaymentRecord
    {
        private DateTime m_dueDate;
        private string m_debitAccountNum;
        private string m_chargeAccountNum;
        private string m_orderNum;
        private string m_transactionNum;
        private PAYMENT_TYPE m_paymentType;

        /// <summary>
        /// Transaction type
        /// </summary>
        public abstract TRANSACTION_TYPE TransactionType
        {
            get;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EZAGPaymentRecord()
        {
        }


        /// <summary>
        /// Due date
        /// </summary>
        public virtual DateTime DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        /// <summary>
        /// Transaction sequence number.
        /// To be ignored in the building of type 00 record
        /// </summary>
        internal virtual string TransactionNum
        {
            get { return GetStrFixLen(m_transactionNum, 6, Constants.ZERO, true); }
            set { m_transactionNum = value; }
        }

        /// <summary>
        /// Payment type 
        /// </summary>
        public virtual PAYMENT_TYPE PaymentType
        {
            get { return m_paymentType; }
            set { m_paymentType = value; }
        }

        /// <summary>
        /// Account number of the account that is to be debited (or which is to serve as the notional debit account)
        /// </summary>
        public virtual string DebitAccountNum
        {
            // Both setter and getter run ExtractAccountNum, so the field holds the 9-character
            // form. It must be assigned before ToString reads it.
            get { return ExtractAccountNum(m_debitAccountNum.Trim()); }
            set { m_debitAccountNum = ExtractAccountNum(value.Trim()); }
        }

        /// <summary>
        /// Account number of the notional charge account
        /// </summary>
        public virtual string ChargeAccountNum
        {
            get { return ExtractAccountNum(m_chargeAccountNum.Trim()); }
            set { m_chargeAccountNum = ExtractAccountNum(value.Trim()); }
        }

        /// <summary>
        /// Subject's unique number within a batch.
        /// To be ignored in the building of type 00 record
        /// </summary>
        public virtual string OrderNum
        {
            // Zero-padded on the left to 2, so "7" becomes "07".
            get { return GetStrFixLen(m_orderNum, 2, Constants.ZERO, true); }
            set { m_orderNum = value; }
        }

        protected string GetClearingNum(string swift, string clearingNum)
        {
            swift = swift.Trim();
            clearingNum = clearingNum.Trim();

            // Both inputs are trimmed first, so a SWIFT code of only blanks counts as absent and
            // the clearing number is used instead.
            if (swift != string.Empty)
            {
                return swift;
            }

            // With no SWIFT code, the value is built as "08", then the clearing number zero-padded
            // to 5, then two check digits. The first check digit covers only the clearing number
            // and the second covers everything built so far including the first, so these appends
            // must stay in this order.
            string str = "08" + GetStrFixLen(clearingNum, 5, Constants.ZERO, true);
            str += ESRCheckDigit.GetCheckDigit(clearingNum,
                TzCommandError.CHECK_DIGIT_INVALID_CLEARING_NUM).ToString();
            return str + ESRCheckDigit.GetCheckDigit(str,
                TzCommandError.CHECK_DIGIT_INVALID_CLEARING_NUM).ToString();
        }

        public override string ToString()
        {
            // Every record type adds exactly 650 characters after this common header: 650 spaces
            // for record 00, 330 + 320 for record 97, and 22 + 628 for the payment records. Fields
            // are placed by position, so their order and widths must not change.
            string outputString = "";


            outputString += Constants.FILE_ID;
            outputString += m_dueDate.ToString(Constants.DATE_FORMAT);

            //  Fixed field of 5 '0's
            outputString += GetStrFixLen(Constants.ZERO, 5);

            // Control character
            outputString += Constants.CONTROL_CHAR;

            // Debit account
            outputString += this.DebitAccountNum;

            // Charge account
            outputString += this.ChargeAccountNum;

            // Order Num
            outputString += this.OrderNum;

            // Transaction Type
            outputString += GetStrFixLen(((int)this.TransactionType).ToString(), 2);

            // Transaction Num
            outputString += this.TransactionNum;

            // 2 zero's
            outputString += GetStrFixLen(Constants.ZERO, 2);

            // Payment Type
            outputString += ((int)this.PaymentType).ToString();

            // 4 zero's
            outputString += GetStrFixLen(Constants.ZERO, 4);

            return outputString;

        }

        /// <summary>
        /// Takes string & converts it to a string of a defined length.  The string is 
        /// truncated or repeated to the end if the original is larger or smaller than 
        /// the specified length.
        /// </summary>
        internal static string GetStrFixLen(
            string inputString,
            int lenght)
        {
            inputString = GetConvertedString(inputString);

            string formattedString = inputString;

            // The whole input is repeated until it reaches the length: ("AB", 5) gives "ABABA" and
            // ("0", 5) gives "00000". Empty input skips the loop and PadRight fills it with
            // spaces.
            while (inputString.Length > 0 && formattedString.Length < lenght)
            {
                formattedString += inputString;
            }

            return formattedString.PadRight(lenght).Substring(0, lenght);
        }

        internal static string GetConvertedString(string inputString)
        {
            // Every fixed-length helper passes its input through here first, so widths apply to
            // the converted text.
            return IxtaVik.Impl.Util.getConvertedString(inputString);
        }

        /// <summary>
        /// Takes string & converts it to a string of a defined length.  The string is 
        /// truncated or tagged as specified at the end if the original is smaller or larger than 
        /// the specified length.
        /// Used to add '0' to front, for example
        /// </summary>
        internal static string GetStrFixLen(
            string inputString,
            int lenght,
            string stringToFill,
            bool isRightJustified)
        {
            inputString = GetConvertedString(inputString);

            string formattedString = inputString;

            //  Justify String
            if (isRightJustified)
            {
                // The fill is repeated to the length gap and placed before the input. For example,
                // "42" with length 6 and a zero fill gives "0000" + "42" = "000042".
                formattedString = GetStrFixLen(stringToFill, Math.Abs(inputString.Length - lenght));
                formattedString += inputString;
            }
            else
            {
                // The fill is appended until the length is reached and the result is then cut to
                // length, so longer input loses its end. The fill must not be empty, or this loop
                // never ends whenever padding is needed.
                while (formattedString.Length < lenght)
                {
                    formattedString += stringToFill;
                }
            }

            return formattedString.Substring(0, lenght);
        }

        /// <summary>
        /// Suppresses all non-numeric characters, so the amount is written without decimal point
        /// </summary>
        internal static string GetAmountStr(decimal amount, int lenght)
        {
            // decimal.Round uses banker's rounding, so 0.125 becomes 0.12. Keeping only digits
            // drops the separator and any minus sign: 12.5 becomes "12.50", then "1250", then
            // "0000000001250" at length 13.
            decimal inputAmount = decimal.Round(amount, 2);
            string originalString = inputAmount.ToString("0.00");
            string numbers = "0123456789";
            string preparedString = string.Empty;

            foreach (char input in originalString)
            {
                if (numbers.IndexOf(input) != -1)
                {
                    preparedString += input.ToString();
                }
            }

            return EZAGPaymentRecord.GetStrFixLen(preparedString, lenght, Constants.ZERO, true);
        }

        /// <summary>
        /// Extracts account number from "x-y-z" format delimitted by '-'.  If the format is 
        /// not recognised, the delimiters are removed and the string is padded to 9 digits
        /// </summary>
        /// <param name="strAccount"></param>
        protected string ExtractAccountNum(string strAccount)
        {
            Char[] delimitter = { '-' };
            string[] aParts = strAccount.Split(delimitter);

            // if it has 3 parts, it must either be a customer account or general account
            if (aParts.Length == 3)
            {
                // if its a customer account return it formatted appropriately to 9 digits
                // 2 + (0 + 6 digits) + 1
                if (aParts[0].Length == 2 &&
                    aParts[2].Length == 1)
                {
                    // A customer account such as "01-2345-6" becomes "01" + "002345" + "6" =
                    // "010023456".
                    return aParts[0] +
                        GetStrFixLen(aParts[1], 6, Constants.ZERO, true) +
                        aParts[2];
                }
                else
                {
                    // Three parts that do not match the 2-and-1 pattern are joined and zero-padded
                    // on the left to 9.
                    return GetStrFixLen(aParts[0] + aParts[1] + aParts[2], 
                        9,
                        Constants.ZERO, true);
                }
            }
            else
            {
                // Any other shape loses its hyphens and is zero-padded on the left to 9. A 9-digit
                // value passes through unchanged, so reformatting an already stored value leaves
                // it as it is.
                return GetStrFixLen(strAccount.Replace("-", ""),
                    9,
                    Constants.ZERO, true);
            }
        }

    }

    /// <summary>
    /// Base class for all payment transaction classes
    /// </summary>
    public abstract class PaymentRecord : EZAGPaymentRecord
    {
        private string m_currency;
        private string m_country;
        private decimal m_amount;
        private Address m_payeeAddress;
        private Address m_endBeneficiaryAddress;
        private InformationBlock m_informationBlock;
        private Address m_orderIssuer;

        /// <summary>
        /// Constructor
        /// </summary>
        public PaymentRecord()
        {
            // The addresses and the information block are created only here and have no setters,
            // so they are never null. Country starts as Constants.ISO_COUNTRY_CODE.
            m_country = Constants.ISO_COUNTRY_CODE;
            m_payeeAddress = new Address();
            m_endBeneficiaryAddress = new Address();
            m_informationBlock = new InformationBlock();
            m_orderIssuer = new Address();
        }

        /// <summary>
        /// Address of payee
        /// </summary>
        public Address PayeeAddress { get { return m_payeeAddress; } }

        /// <summary>
        /// Address of end beneficiary
        /// </summary>
        public Address EndBeneficiaryAddress { get { return m_endBeneficiaryAddress; } }

        /// <summary>
        /// Address of the order issuer
        /// </summary>
        public Address OrderIssuer { get { return m_orderIssuer; } }

        /// <summary>
        /// Information block
        /// </summary>
        public InformationBlock InformationBlock { get { return m_informationBlock; } }

        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            // Uses the repeating overload: a 3-letter code passes through unchanged, and shorter
            // input is repeated to fill 3.
            get { return GetStrFixLen(m_currency, 3); }
            set { m_currency = value; }
        }

        /// <summary>
        /// ISO country code
        /// </summary>
        public string Country
        {
            get { return GetStrFixLen(m_country, 2); }
            set { m_country = value; }
        }

        /// <summary>
        /// Monetary amount of the payment
        /// </summary>
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        public override string ToString()
        {
            // After the common header come the currency, the amount as 13 digits in hundredths, a
            // space, the currency again and the country.
            return base.ToString() + this.Currency +
                GetAmountStr(this.Amount, 13) + Constants.SPACE +
                this.Currency + this.Country;
        }
    }

    /// <summary>
    /// Record type 00 = File Control Block (FCB)
    /// </summary>
    public class PaymentRecord00 : EZAGPaymentRecord
    {
        internal override string TransactionNum
        {
            // The file control block always writes six zeros here, whatever value was set.
            get { return "000000"; } //  Override specifications
        }
        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T00; }
        }

        public override string ToString()
        {
            return base.ToString() + GetStrFixLen(Constants.SPACE, 650);
        }
    }

    /// <summary>
    /// Record Type 22
    /// </summary>
    public class PaymentRecord22 : PaymentRecord
    {
        private string m_payeeAccountNum;
        private string m_benficiaryAccountNum;

        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T22; }
        }

        /// <summary>
        /// Account number of the end beneficiary
        /// </summary>
        public string EndBeneficiaryAccountNum
        {
            get { return GetStrFixLen(m_benficiaryAccountNum.Trim(), 35, Constants.SPACE, false); }
            set { m_benficiaryAccountNum = value; }
        }

        /// <summary>
        /// Account number of the payee
        /// </summary>
        public string PayeeAccountNum
        {
            // Only the getter formats through ExtractAccountNum; the setter keeps the raw value.
            get { return ExtractAccountNum(m_payeeAccountNum.Trim()); }
            set { m_payeeAccountNum = value; }
        }

        public override string ToString()
        {
            return base.ToString() + this.PayeeAccountNum +
                GetStrFixLen(Constants.SPACE, 6) +
                this.EndBeneficiaryAccountNum +
                this.PayeeAddress.ToString() +
                this.EndBeneficiaryAddress.ToString() +
                this.InformationBlock.ToString() +
                GetStrFixLen(Constants.SPACE, 3) +
                Constants.SPACE +
                this.OrderIssuer.ToString() +
                GetStrFixLen(Constants.SPACE, 14);
        }
    }

    /// <summary>
    /// Record Type 24
    /// </summary>
    public class PaymentRecord24 : PaymentRecord
    {
        bool m_personToPerson;
        public PaymentRecord24(bool personToPerson)
        {
            this.m_personToPerson = personToPerson;
        }

        /// <summary>
        /// NOTE to whether transaction charged to payee
        /// </summary>
        public string NOTE
        {
            get
            {
                if (m_personToPerson)
                {
                    // One character: "1" for a person-to-person transaction, otherwise a space.
                    return "1";
                }
                else
                {
                    return Constants.SPACE;
                }
            }
        }

        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T24; }
        }

        public override string ToString()
        {
            // The 15 + 34 spaces plus NOTE take 50 characters. That is the same width as the
            // account fields of records 22 (9 + 6 + 35), 27 and 37 (15 + 35), so the addresses
            // start at the same offset in each record.
            return base.ToString() + GetStrFixLen(Constants.SPACE, 15) + GetStrFixLen(Constants.SPACE, 34) + this.NOTE +
                PayeeAddress?.ToString() + EndBeneficiaryAddress?.ToString() +
                InformationBlock?.ToString() + GetStrFixLen(Constants.SPACE, 3) +
                Constants.SPACE + OrderIssuer?.ToString() + GetStrFixLen(Constants.SPACE, 14);
        }
    }


    public class PaymentRecord27 : PaymentRecord
    {
        private string m_clearNum;
        private string m_endBeneficiaryAccountNum;
        private AccountType m_accountType;

        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T27; }
        }

        /// <summary>
        /// Clearing number
        /// </summary>
        public string ClearingNumber
        {
            get
            {
                return GetStrFixLen(m_clearNum.Trim(), 15, Constants.SPACE, false);
            }
            set
            {
                m_clearNum = value;
            }
        }

        /// <summary>
        /// Account type
        /// </summary>
        public AccountType AccountType
        {
            get { return m_accountType; }
            set { m_accountType = value; }
        }

        /// <summary>
        /// Account number of the end beneficiary
        /// </summary>
        public string EndBeneficiaryAccountNum
        {
            get
            {
                switch (m_accountType)
                {
                    case AccountType.yellowAccount:
                        // A yellow account is reformatted and written back to the field, and a
                        // repeat read keeps the 9-digit value. An IBAN is written as given.
                        m_endBeneficiaryAccountNum =
                            ExtractAccountNum(m_endBeneficiaryAccountNum.Trim());
                        break;
                    case AccountType.IPI_IBAN:
                        break;
                }

                return GetStrFixLen(m_endBeneficiaryAccountNum.Trim(), 35,
                Constants.SPACE, false);
            }
            set
            {
                m_endBeneficiaryAccountNum = value;
            }
        }

        public void SetClearingNum(string swift, string clearingNum)
        {
            // Stores either the trimmed SWIFT code or the built clearing number; ClearingNumber
            // then pads it with spaces to 15.
            this.m_clearNum = base.GetClearingNum(swift, clearingNum);
        }

        public override string ToString()
        {
            return base.ToString() + this.ClearingNumber +
                this.EndBeneficiaryAccountNum +
                PayeeAddress?.ToString() + EndBeneficiaryAddress?.ToString() +
                InformationBlock?.ToString() + GetStrFixLen(Constants.SPACE, 3) +
                Constants.SPACE + OrderIssuer?.ToString() + GetStrFixLen(Constants.SPACE, 14);
        }

    }

    public class PaymentRecord28 : PaymentRecord
    {
        private string m_esrCustomerNum;
        private string m_refernceNum;

        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T28; }
        }

        /// <summary>
        /// ESR customer account number
        /// </summary>
        public string ESRCustomerNumber
        {
            get
            {
                return ExtractAccountNum(m_esrCustomerNum.Trim());
            }
            set
            {
                // Reduced to the 9-character form on both set and get.
                m_esrCustomerNum = ExtractAccountNum(value.Trim());
            }
        }

        /// <summary>
        /// ESR reference number
        /// </summary>
        public string ESRReferenceNumber
        {
            get
            {
                // Zero-padded on the left to 27.
                return GetStrFixLen(m_refernceNum.Trim(), 27,
                    Constants.ZERO, true);
            }
            set
            {
                m_refernceNum = value;
            }
        }

        public override string ToString()
        {
            // 2 + 9 + 27 + 35 + 555 = 628 characters, the same length as the part after the amount
            // in records 22, 24, 27 and 37.
            return base.ToString() + GetStrFixLen(Constants.SPACE, 2) + this.ESRCustomerNumber +
                this.ESRReferenceNumber + GetStrFixLen(Constants.SPACE, 35) + GetStrFixLen(Constants.SPACE, 555);
        }
    }


    public class PaymentRecord37 : PaymentRecord
    {
        private string m_clearNum;
        private string m_endBeneficiaryAccountNum;
        /// <summary>
        /// Payee is used unless another fee charge type is set.
        /// </summary>
        private TzEZAGFeeChargeType m_feeChargeType = TzEZAGFeeChargeType.Payee;

        /// <summary>
        /// Clearing number 
        /// </summary>
        public string ClearingNumber
        {
            get { return GetStrFixLen(m_clearNum.Trim(), 15, Constants.SPACE, false); }
            set { m_clearNum = value; }
        }

        /// <summary>
        /// Account number of the end beneficiary
        /// </summary>
        public string EnBeneficiaryAccountNum
        {
            get { return GetStrFixLen(m_endBeneficiaryAccountNum.Trim(), 35,
            Constants.SPACE, false); }
            set { m_endBeneficiaryAccountNum = value; }
        }

        /// <summary>
        /// Transaction type
        /// </summary>
        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T37; }
        }

        /// <summary>
        /// Payment fee charge type
        /// </summary>
        public TzEZAGFeeChargeType FeeChargeType
        {
            get { return m_feeChargeType; }
            set { m_feeChargeType = value; }
        }

        public void SetClearingNum(string swift, string clearingNum)
        {
            m_clearNum = base.GetClearingNum(swift, clearingNum);
        }

        public override string ToString()
        {
            // The fee charge text is right-justified with spaces in 3 characters, in the slot
            // where records 22, 24 and 27 write 3 spaces.
            return base.ToString() + this.ClearingNumber + this.EnBeneficiaryAccountNum
                + PayeeAddress?.ToString()
                + EndBeneficiaryAddress?.ToString()
                + InformationBlock?.ToString()
                + GetStrFixLen(m_feeChargeType.ToText(), 3, Constants.SPACE, true)
                + Constants.SPACE + OrderIssuer?.ToString() + GetStrFixLen(Constants.SPACE, 14);
        }

    }

    /// <summary>
    /// Payment record Type 97 = Batch trailer
    /// </summary>
    class PaymentRecord97 : EZAGPaymentRecord
    {
        internal ArrayList CurrencyList = new ArrayList();  // of type <CurrencyUnit>

        public override TRANSACTION_TYPE TransactionType
        {
            get { return TRANSACTION_TYPE.T97; }
        }

        public override string ToString()
        {

            string currencyString = string.Empty;

            // The foreach casts each element, so CurrencyList must hold only CurrencyUnit objects.
            foreach (CurrencyUnit unit in this.CurrencyList)
            {
                currencyString += unit.ToString();
            }

            // Each unit yields 22 characters, so 330 holds 15 currencies. With fewer, the rest is
            // filled with zeros on the right; more than 15 are cut off.
            return base.ToString() + GetStrFixLen(currencyString, 330, Constants.ZERO, false)
                + GetStrFixLen(Constants.SPACE, 320);
        }
    }
}
