/*
 * Parses a scanned Swiss payment-slip code line into an amount block, a reference number and a
 * party number, then checks them against check digits from PayslipHelper. The constructor does all
 * the work. It keeps only digits and the markers '<', '>' and '+'. It walks the string from its
 * end, filling PartyNum, then the reference, then Amount. It left-pads the reference and calls
 * CheckDigits, which sets CheckResult. The properties derive the decimal amount, currency and a
 * combined party key from those strings, and CheckForRefrence wraps construction and turns any
 * exception into a result code.
 */
using TordaVo;
using System;

namespace TordaVo
{
    public class PayslipNumber
    {
        #region members
        public readonly string Amount = string.Empty;
        public readonly string m_referenceNum = string.Empty;
        public readonly string PartyNum = string.Empty;
        /// <summary>
        /// Fixed amount layout for Amount starting with "01" or "21": a two-character prefix, then
        /// ten characters whose last m_decPlase are decimals, so eight integer digits start at
        /// index 2.
        /// </summary>
        readonly int m_amountIndex = 2;
        readonly int m_amountLenght = 10;
        readonly int m_decPlase = 2;                                //number of chars for the decimal places suffix
        readonly string m_correctSymbols = "0123456789<>+";         //characters that we want to interpret
        /// <summary>
        /// Starts true and is cleared only for a short line, under 15 kept characters, that ends in
        /// '&gt;'; such a line is parsed as a party number alone.
        /// </summary>
        readonly bool m_isESR = true;
        readonly string m_CHFcode = "CHF";
        readonly string m_EUROcode = "EUR";
        #endregion

        #region constructors
        public PayslipNumber(string esrString)
        {
            string strTrimed = string.Empty;

            if (string.IsNullOrEmpty(esrString))
            {
                CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                return;
            }

            foreach (char c in esrString)
            {
                if (m_correctSymbols.IndexOf(c.ToString()) != -1)
                {
                    strTrimed += c.ToString();
                }
            }

            if (strTrimed.Length < 1)
            {
                CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                return;
            }

            // The Substring is safe because the check above guarantees at least one character; for
            // example "010001628>" becomes a party-number-only slip.
            if (strTrimed.Length < 15 && strTrimed.Substring(strTrimed.Length - 1, 1) == ">")
            {
                m_isESR = false;
            }

            // A party-number-only slip may not contain the '+' separator, since everything before
            // its trailing '>' is taken as the party number.
            if (m_isESR == false && esrString.IndexOf("+") != -1)
            {
                CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                return;
            }

            esrString = strTrimed;

            string _layerMarker;

            // The marker names the field being filled while scanning backwards: '+' fills
            // PartyNum, '>' fills the reference, '<' fills Amount, and "EOS" means the amount
            // block is closed.
            _layerMarker = "+";

            // A trailing '>' ends the party number and is dropped, so the scan starts in the
            // party-number state; an ESR line without it has no party number and starts in the
            // reference state.
            if (esrString[esrString.Length - 1].ToString() == ">")
            {
                esrString = esrString.Substring(0, esrString.Length - 1);
            }
            else if (m_isESR == true)
            {
                _layerMarker = ">";
            }

            // Example: after the trailing '>' is cut, "0100000123457>12…899+010001628" yields
            // PartyNum "010001628", then the reference digits up to '>', then Amount
            // "0100000123457".
            for (int x = esrString.Length - 1; x >= 0; x--)
            {
                switch (_layerMarker)
                {
                    case "+":
                        if (esrString[x].ToString() != "+")
                        {
                            PartyNum = PartyNum.Insert(0, esrString[x].ToString());
                        }
                        else
                        {
                            _layerMarker = ">";
                        }
                        break;
                    case ">":
                        if (esrString[x].ToString() != ">")
                        {
                            m_referenceNum = m_referenceNum.Insert(0, (esrString[x].ToString()));
                        }
                        else
                        {
                            _layerMarker = "<";
                        }

                        break;
                    // A '<' closes the amount; any character left of it hits default, which
                    // rejects the code before CheckDigits runs.
                    case "<":
                    case "-":
                        if (esrString[x].ToString() == "<")
                        {
                            _layerMarker = "EOS";
                        }
                        else if (esrString[x].ToString() == "-")
                        {
                            _layerMarker = "EOS";
                        }
                        else
                        {
                            Amount = Amount.Insert(0, esrString[x].ToString());
                        }
                        break;

                    default:
                        CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                        return;
                }
            }

            // After padding, the reference is empty or has 15, 27 or more characters; CheckDigits
            // switches on this, and UniquePartyNum relies on it to take six characters.
            m_referenceNum = PadPayslip(m_referenceNum);
            CheckDigits();
        }
        #endregion

        #region properties
        public ESRCheckResult CheckResult { get; private set; }

        /// <summary>
        /// For Amount "0100000123457" the integer part is characters 2–9, "00000123", and the
        /// decimals are characters 10–11, "45", giving 123.45; the last character, the check digit,
        /// is not read. Without those prefixes, only a 15-character reference gives an amount, read
        /// from the last nine characters as seven integer digits plus two decimals; otherwise null.
        /// </summary>
        public decimal? DecimalAmount
        {
            get
            {
                if (Amount != string.Empty)
                {
                    if (Amount.Substring(0, 2) == "01" || Amount.Substring(0, 2) == "21")
                    {
                        string strKF = Amount.Substring(m_amountIndex, m_amountLenght - m_decPlase);
                        string strNK = Amount.Substring(m_amountIndex + m_amountLenght - m_decPlase, m_decPlase);

                        return (Convert.ToDecimal(strKF) + Convert.ToDecimal(Convert.ToDouble(strNK) / Math.Pow(10, m_decPlase)));
                    }
                    else if (m_referenceNum.Length == 15)
                    {
                        string strKF = Amount.Substring(Amount.Length - 9, 9 - m_decPlase);
                        string strNK = Amount.Substring(Amount.Length - m_decPlase, m_decPlase);

                        return (Convert.ToDecimal(strKF) + Convert.ToDecimal(Convert.ToDouble(strNK) / Math.Pow(10, m_decPlase)));
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Prefixes "21" and "319" give EUR and "01" gives CHF; any other prefix or an empty amount
        /// gives an empty string.
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                if (Amount != string.Empty)
                {
                    if (Amount.Substring(0, 2) == "21" || (Amount.Substring(0, 3) == "319"))
                    {
                        return m_EUROcode;
                    }
                }
                if (Amount != string.Empty && Amount.Substring(0, 2) == "01")
                {
                    return m_CHFcode;
                }

                return string.Empty;
            }
        }

        public string UniquePartyNum
        {
            get
            {
                if (m_referenceNum == string.Empty || PartyNum == string.Empty)
                {
                    return string.Empty;
                }
                else
                {
                    return (PartyNum + m_referenceNum.Substring(0, 6));
                }
            }
        }

        public string ReferenceNum
        {
            get
            {
                return m_referenceNum;
            }
        }

        public bool IsESR
        {
            get
            {
                return m_isESR;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// A 15-character reference passes unchecked. At 27 characters the last digit of the
        /// reference, then Amount, then PartyNum must equal GetCheckDigit of their preceding
        /// digits, and the first mismatch sets the result. Other lengths reject an ESR line; a
        /// party-number-only slip then needs a non-empty PartyNum whose check digit matches.
        /// </summary>
        private void CheckDigits()
        {
            switch (m_referenceNum.Length)
            {
                case 15:
                    break;

                case 16:
                case 27:
                    if (m_referenceNum != string.Empty)
                    {
                        if (Convert.ToInt32(m_referenceNum[m_referenceNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(m_referenceNum.Substring(0, m_referenceNum.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_REFERENCE_NUM;
                            return;
                        }
                    }

                    if (Amount != string.Empty)
                    {
                        if (Convert.ToInt32(Amount[Amount.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(Amount.Substring(0, Amount.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_AMOUNT;
                            return;
                        }
                    }

                    if (PartyNum != string.Empty)
                    {
                        if (Convert.ToInt32(PartyNum[PartyNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(PartyNum.Substring(0, PartyNum.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_PARTY_NUM;
                            return;
                        }
                    }
                    break;

                default:
                    if (m_isESR == true)
                    {
                        CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                        return;
                    }
                    else
                    {
                        if (PartyNum == string.Empty)
                        {
                            CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                            return;
                        }

                        if (Convert.ToInt32(PartyNum[PartyNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(PartyNum.Substring(0, PartyNum.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_PARTY_NUM;
                            return;
                        }
                    }
                    break;
            }

            CheckResult = ESRCheckResult.OK;
        }

        #endregion

        #region static methods
        /// <summary>
        /// isReferenceNum is true unless the trimmed code starts with '-'. It is set before
        /// parsing, so it keeps that value even when an error is returned. An exception while
        /// parsing, such as Convert.ToInt32 on a non-digit check position, becomes
        /// ESR_INVALID_REFERENCE_NUM.
        /// </summary>
        public static ESRCheckResult CheckForRefrence(string strPayslipCode, out bool isReferenceNum, out string strReference, out decimal? amount)
        {
            isReferenceNum = false;
            strReference = string.Empty;

            strPayslipCode = strPayslipCode.Trim();
            amount = null;

            if (strPayslipCode.Length == 0)
            {
                return ESRCheckResult.ESR_INVALID_REFERENCE_NUM;
            }

            if (strPayslipCode[0].ToString() != "-")
            {
                isReferenceNum = true;
            }

            try
            {
                PayslipNumber payslip = new PayslipNumber(strPayslipCode);

                if (payslip.CheckResult != ESRCheckResult.OK)
                {
                    return payslip.CheckResult;
                }

                strReference = payslip.ReferenceNum;

                if (payslip.Amount != string.Empty)
                {
                    // A zero amount is reported as null, the same as no amount.
                    if (payslip.DecimalAmount != 0)
                    {
                        amount = payslip.DecimalAmount;
                    }
                }
            }
            catch
            {
                return ESRCheckResult.ESR_INVALID_REFERENCE_NUM;
            }

            return ESRCheckResult.OK;
        }

        /// <summary>
        /// Only lengths 1–14 and 16–26 are left-padded with '0' to 27; "12345" becomes 22 zeros and
        /// then "12345".
        /// </summary>
        public static string PadPayslip(string payslip)
        {
            if (payslip.Length > 0 && payslip.Length < 15 || payslip.Length > 15 && payslip.Length < 27)
            {
                payslip = payslip.PadLeft(27, '0');
            }

            return payslip;
        }
 
        #endregion
    }
}
