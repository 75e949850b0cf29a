using System;
using System.Linq;

namespace IxtaVik.ESR
{
    /// <summary>
    /// Class provides method of parsing paymentSlip code into components
    /// (amount, reference number and party number) and checks their control digits.
    /// 
    /// A payment slip code is read from the end: the party number follows "+",
    /// the reference number is closed by ">", the amount part comes before it.
    /// 
    /// Amount part starting with "01" is in CHF, starting with "21" (or "319") in EUR.
    /// The last digit of every part is a control digit.
    /// </summary>
    public class ESRNumber
    {
        private bool _ignoreAmountErrors;

        /// <summary>
        /// Amount data string.
        /// </summary>
        public readonly string Amount = String.Empty;
        /// <summary>
        /// Payment number
        /// </summary>
        public readonly string m_referenceNum = String.Empty;
        /// <summary>
        /// Client number. Number is defined by bank system
        /// </summary>
        public readonly string PartyNum = String.Empty;
        /// <summary>
        /// Index of first amount symbol
        /// </summary>
        private readonly int m_amountIndex = 2;
        /// <summary>
        /// Amount lenght
        /// </summary>
        private readonly int m_amountLenght = 10;
        /// <summary>
        ///Return values count after delimiter
        /// </summary>
        private readonly int m_decPlase = 2;
        /// <summary>
        /// Symbols, available in ESR
        /// </summary>
        private readonly string m_correctSymbols = "0123456789<>+";
        /// <summary>
        /// if set indicates if ESR or ESP format used
        /// </summary>
        private bool m_isESR = true;
        /// <summary>
        /// Swiss franks code
        /// </summary>
        private readonly string m_CHFcode = "CHF";
        /// <summary>
        /// Euro code
        /// </summary>
        private readonly string m_EUROcode = "EUR";

        public ESRNumber(string esrString, bool ignoreAmountErrors = false)
        {
            this._ignoreAmountErrors = ignoreAmountErrors;
            String esrCopy = String.Empty;//Secondary stroke, contains available symbols from param
            String state;//State : - current state
            //Allow situation "null" string as parameter. Rise the exception.
            if (String.IsNullOrEmpty(esrString))
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }

            foreach (char symbol in  esrString)
            {
                if (m_correctSymbols.IndexOf(symbol.ToString()) != -1)
                {
                    esrCopy += symbol.ToString();
                }
            }

            if (esrCopy.Length < 1)
			{
				throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
			}
            
            // A short code ending with '>' is not an ESR code; such a code must not contain '+'.
            if (esrCopy.Length < 15 && esrCopy.Substring(esrCopy.Length - 1 , 1 ) == ">")
            {
                m_isESR = false;
            }
            if (!m_isESR && esrString.IndexOf("+") != -1)
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }

            esrString = esrCopy;

            //Set start state - a string can starts only with Amount, PartyNum or ReferenceNum

            state = "+";//Ref num
            if (esrString[esrString.Length - 1].ToString() == ">")
            {
                //If one string parse onli to end
                esrString = esrString.Substring(0, esrString.Length - 1);
            }
            else if (m_isESR)
            {
                //If multistring change state to PartyNum (in this case we try to parse all string).
                state = ">";
            }


            for (int symIndex = esrString.Length - 1; symIndex >= 0; symIndex--)
            {
                switch (state)
                {
                    case "+":
                        if (esrString[symIndex].ToString() != "+")
                        {
                            PartyNum = PartyNum.Insert(0, esrString[symIndex].ToString());			
                        }
                        else
                        {
                            state = ">";
                        }
                        break;
                    case ">":
                        if (esrString[symIndex].ToString() != ">")
                        {
                            m_referenceNum = m_referenceNum.Insert(0, esrString[symIndex].ToString());
                        }
                        else
                        {
                            state = "<";
                        }
                        break;
                    case "<":
                    case "-":
                        if (esrString[symIndex].ToString() != "<" || esrString[symIndex].ToString() != "-")
                        {
                            Amount = Amount.Insert(0, esrString[symIndex].ToString());			
                        }
                        else
                        {
                            state = "EOS";
                        }
                        break;
                    default:
                        throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
                }
            }

            m_referenceNum = PadPayslip(m_referenceNum);

            if (!CheckDigits())
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }
        }

        /// <summary>
        ///Decimal valued amount
        /// </summary>
        public decimal DecimalAmount
        {
            get
            {
                if (Amount != String.Empty)
                {
                    if (Amount.Substring(0, 2) == "01" || Amount.Substring(0, 2) == "21")
                    {
                        string intPart = Amount.Substring(m_amountIndex, m_amountLenght - m_decPlase);
                        string fractionPart = Amount.Substring(m_amountIndex + m_amountLenght - m_decPlase, m_decPlase);
                        return Convert.ToDecimal(intPart) + Convert.ToDecimal(Convert.ToDouble(fractionPart) / Math.Pow(10, m_decPlase));
                    }
                    else if (m_referenceNum.Length == 15)
                    {
                        string intPart = Amount.Substring(Amount.Length - 9, 9 - m_decPlase);
                        string fractionPart = Amount.Substring(Amount.Length - m_decPlase, m_decPlase);
                        return Convert.ToDecimal(intPart) + Convert.ToDecimal(Convert.ToDouble(fractionPart) / Math.Pow(10, m_decPlase));
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Currency code.
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                if (Amount != String.Empty)
                {
                    if (Amount.Substring(0, 2) == "21" || Amount.Substring(0, 3) == "319")
                    {
                        return m_EUROcode;
                    }
                }

                if (Amount != String.Empty && Amount.Substring(0, 2) == "01")
                {
                    return m_CHFcode;
                }

                return String.Empty;
            }

        }

        /// <summary>
        /// Client unical number. This is quired string as PartyNum + first 6 digits from RefNum
        /// </summary>
        public string UniquePartyNum
        {
            get
            {
                if (m_referenceNum == String.Empty || PartyNum == String.Empty )
                {
                    return String.Empty;
                }
                else
                {
                    return PartyNum + m_referenceNum.Substring(0, 6);
                }			
            }
        }

        /// <summary>
        /// Payment reference number.
        /// </summary>
        public string ReferenceNum
        {
            get { return m_referenceNum; }
        }

        /// <summary>
        /// Check all digits in ESR or ESP payslip. 
        /// RefNum with 15 digits is accepted as is, with 16 or 27 digits the control digits
        /// of reference number, amount and party number are checked.
        /// Other lengths are accepted only for non-ESR codes with a valid party number.
        /// </summary>
        /// <returns></returns>
        private bool CheckDigits()
        {
            switch ((ESRNumberType)this.m_referenceNum.Length)
            {
                case ESRNumberType.ESR15:
                    break;
                case ESRNumberType.ESR16:
                case ESRNumberType.ESR27:
                    if (!this.IsValidString(this.m_referenceNum, TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM))
                    {
                        return false;
                    }
                    if (!this.IsValidString(this.Amount, TzCommandError.CHECK_DIGIT_INVALID_AMOUNT))
                    {
                        return false;
                    }
                    if (!this.IsValidString(this.PartyNum, TzCommandError.CHECK_DIGIT_INVALID_PARTY_NUM))
                    {
                        return false;
                    }
                    break;

                default:
                    if (this.m_isESR)
                    {
                        return false;
                    }
                    if (!this.IsValidString(this.PartyNum, TzCommandError.CHECK_DIGIT_INVALID_PARTY_NUM))
                    {
                        return false;
                    }
                    break;
            }
		return true;
	}

        /// <summary>
        /// Checks the control digit (last digit) of a string
        /// </summary>
        /// <param name="moduloString"></param>
        /// <param name="errToThrow"></param>
        /// <returns></returns>
        private bool IsValidString(string moduloString, TzCommandError errToThrow)
        {
            if (String.IsNullOrWhiteSpace(moduloString))
            {
                return true;
            }
            string moduloStringCopy = moduloString.Substring(0, moduloString.Length - 1);
            int checkDigit = Convert.ToInt32(moduloString[moduloString.Length - 1].ToString());
            int me = ESRCheckDigit.GetCheckDigit(moduloStringCopy, errToThrow);
            if (me < 0)
            {
                throw new ESRException(errToThrow);
            }

            if (me == checkDigit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cheking method for general case
        /// </summary>
        /// <param name="esrString"></param>
        /// <returns></returns>
        public static bool IsValid(string esrString)
        {			
            try
            {
                ESRNumber esrNumber = new ESRNumber(esrString);
                return true;
            }
            catch (ESRException)
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to check if payment string contains ESR or ESP string and return it.
        /// </summary>
        /// <param name="strPayslipCode">checked string - payment slip code.</param>
        /// <param name="strReference">ESP or ESR found string.</param>
        /// <param name="amount">Amount in payment slip.</param>
        /// <returns></returns>
        public static TzCommandError CheckForReference(string strPayslipCode, out string strReference, out decimal? amount)
        {
            strReference = String.Empty;
            strPayslipCode = strPayslipCode.Trim();
            amount = null;

            if (strPayslipCode.Length == 0)
            {
                return TzCommandError.ESR_INVALID_REFERENCE_NUM;
            }

            try
            {
                ESRNumber refNum = new ESRNumber(strPayslipCode);
                strReference = refNum.ReferenceNum;
                if (!String.IsNullOrEmpty(refNum.Amount) && refNum.DecimalAmount != 0)
                {
                    amount = refNum.DecimalAmount;
                }
            }
            catch
            {
                return TzCommandError.ESR_INVALID_REFERENCE_NUM;
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Pads payslip to length of 27 digits. Otherwise doesn't do anything.
        /// </summary>
        /// <param name="payslip">Payslip to pad.</param>
        /// <returns>Padded payslip.</returns>
        public static string PadPayslip(string payslip)
        {
            payslip = payslip.Replace(" ", String.Empty);
            // we have padding only for pure-numeric payslips
            if (payslip.All(c => Char.IsDigit(c)))
            {
                if ((payslip.Length > 0 && payslip.Length < 15) || (payslip.Length > 15 && payslip.Length < 27))
                {
                    payslip = payslip.PadLeft(27, '0');
                }
            }

            return payslip;
        }
    }
}
