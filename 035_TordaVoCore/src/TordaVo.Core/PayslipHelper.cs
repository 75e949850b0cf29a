/*
 * Parses a scanned payslip coding line into amount, reference and party parts, and validates them
 * with a table-driven check digit. PayslipNumber's constructor first filters the input to the
 * allowed symbols. It then walks the line right to left through a small state machine that splits
 * it at the '+', '>' and '<' separators, pads the reference with PadPayslip and runs CheckDigits,
 * which sets CheckResult. CheckDigits calls PayslipHelper.GetCheckDigit to compare the last digit
 * of each part with one computed from the digits before it. CheckForRefrence wraps the constructor
 * for callers that want the reference and amount as out values, and turns any exception into a
 * result code.
 */
using System;

namespace TordaVo.Core
{
    /// <summary>
    /// Static helpers that compute and verify a check digit by walking moduloArray one digit at a
    /// time.
    /// </summary>
    public class PayslipHelper
    {
        /// <summary>
        /// Pass just the 26 ESR number, minus any spaces 
        /// </summary>
        public static int GetCheckDigit(string strESRNum)
        {
            // Only leading and trailing whitespace is trimmed, not inner spaces. Any non-digit
            // character left in the string makes Convert.ToInt32 throw a FormatException during
            // the walk.
            return GetNextDigit(strESRNum.Trim(), 0);
        }
        /// <summary>
        /// Transition table: the row is the running state and the column is the next digit 0-9,
        /// giving the next row. Column 10 holds the check digit to report once the digits run out.
        /// The walk always starts at row 0.
        /// </summary>
        public static int[][] moduloArray = new int[10][]
		{
			new int[11] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5, 0 },
			new int[11] { 9, 4, 6, 8, 2, 7, 1, 3, 5, 0, 9 },
			new int[11] { 4, 6, 8, 2, 7, 1, 3, 5, 0, 9, 8 },
			new int[11] { 6, 8, 2, 7, 1, 3, 5, 0, 9, 4, 7 },
			new int[11] { 8, 2, 7, 1, 3, 5, 0, 9, 4, 6, 6 },
			new int[11] { 2, 7, 1, 3, 5, 0, 9, 4, 6, 8, 5 },
			new int[11] { 7, 1, 3, 5, 0, 9, 4, 6, 8, 2, 4 },
			new int[11] { 1, 3, 5, 0, 9, 4, 6, 8, 2, 7, 3 },
			new int[11] { 3, 5, 0, 9, 4, 6, 8, 2, 7, 1, 2 },
			new int[11] { 5, 0, 9, 4, 6, 8, 2, 7, 1, 3, 1 }
		};

        /// <summary>
        /// Consumes one leading digit per recursive call, so the recursion depth equals the string
        /// length. Example: for "1", row 0 column 1 gives 9; the string is then empty, so the
        /// result is moduloArray[9][10], which is 1.
        /// </summary>
        private static int GetNextDigit(string strESRNum, int rowIndex)
        {
            if (strESRNum.Length > 0)
            {
                var strNextESRNum = strESRNum.Remove(0, 1);
                var strCurrChar = Convert.ToInt32(strESRNum[0].ToString());
                var rowNextIndex = moduloArray[rowIndex][strCurrChar];
                return GetNextDigit(strNextESRNum, rowNextIndex);
            }
            return moduloArray[rowIndex][10];
        }

        /// <summary>
        /// Treats the last character as the check digit for everything before it. An empty string
        /// throws, because Substring would get a length of -1.
        /// </summary>
        public static bool CheckString(string check)
        {
            return GetCheckDigit(check.Substring(0, check.Length - 1)) == int.Parse(check.Substring(check.Length - 1, 1));
        }
    }

    /// <summary>
    /// All parsing happens in the constructor. CheckResult reports whether the parts passed
    /// validation, and the public parts stay empty when they were not found.
    /// </summary>
    public class PayslipNumber
    {
        /// <summary>
        /// Amount layout used by DecimalAmount when the amount starts with a two-digit type code:
        /// digits from index 2 for 10 characters, of which the last m_decPlase are the fractional
        /// part.
        /// </summary>
        private readonly int m_amountIndex = 2; 		// Index number of where the amount is to start (for the decryption)
        private readonly int m_amountLenght = 10;	// Length of Amount Code (for decryption of amounts)
        private readonly int m_decPlase = 2;         // Number of Decimal Places (ie. 2 = cents)
        /// <summary>
        /// The constructor's filter keeps only these characters; spaces and anything else are
        /// dropped before parsing.
        /// </summary>
        private readonly string m_correctSymbols = "0123456789<>+"; // Valid Characters in a ESR Number
        /// <summary>
        /// The constructor clears this when the filtered line is shorter than 15 characters and
        /// ends with '&gt;'. It changes both the parse start state and the rules in CheckDigits.
        /// </summary>
        private readonly bool m_isESR = true;
        private readonly string m_CHFcode = "CHF";
        private readonly string m_EUROcode = "EUR";

        public readonly string Amount = string.Empty;
        /// <summary>
        /// Padded by PadPayslip when the constructor runs to the end, so its length is then 0, 15
        /// or at least 27.
        /// </summary>
        public readonly string m_referenceNum = string.Empty;
        public readonly string PartyNum = string.Empty;

        /// <summary>
        /// Null or empty input only sets ESR_INVALID_PAYSLIP_CODE. Every early return leaves the
        /// parts partly filled and skips CheckDigits.
        /// </summary>
        public PayslipNumber(string esrString)
        {
            string newESR = string.Empty;
            if (string.IsNullOrEmpty(esrString))
            {
                CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                return;
            }

            // Extract the Numberic word
            string str = esrString;
            // Keeps digits and '<', '>', '+' in order, so "12 34>" becomes "1234>".
            foreach (char c in str)
            {
                if (m_correctSymbols.IndexOf(c.ToString()) != -1)
                {
                    newESR += c.ToString();
                }
            }

            if (newESR.Length < 1 /* must have characters in the string by now */) //Invalid right at the start
            {
                CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                return;
            }

            // A short line ending in '>' is taken as a non-reference line. For example,
            // "010001628>" has 10 characters and clears m_isESR.
            if (newESR.Length < 15)
            {
                if (newESR.Substring(newESR.Length - 1, 1) == ">")
                { // Check to see if its a non reference number
                    m_isESR = false;
                }
            }

            // A non-reference line must not contain '+'. The unfiltered input is searched here,
            // but the filter keeps '+', so the result is the same.
            if (!m_isESR)
                if (esrString.IndexOf("+") != -1) //Invalid right at the start
                {
                    CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                    return;
                }


            esrString = newESR;
            // The state names the separator that closes the current part while scanning right to
            // left: '+' collects PartyNum, '>' collects m_referenceNum, '<' collects Amount, and
            // "EOS" means the amount is closed.
            string currState = "+";
            int i;

            // A trailing '>' means a party number comes after a '+', so scanning starts in the '+'
            // state. Without it, a reference line is read from the reference onwards and has no
            // party number.
            if (esrString[esrString.Length - 1].ToString() == ">")
            {
                // Remove the > we do not need it (it is only the end of trans detector)   
                esrString = esrString.Substring(0, esrString.Length - 1);
            }
            else if (m_isESR)
                currState = ">";

            // Example: "0100001234505>210000000003139471430009017+010001628>" loses its final '>',
            // then yields PartyNum "010001628", a 27-digit reference and Amount "0100001234505".
            // The loop ends at index 0, so no '<' is required.
            for (i = esrString.Length - 1; i >= 0; i--)
            {
                switch (currState)
                {
                    case "+":
                        if (esrString[i].ToString() == "+")
                        {
                            currState = ">";
                        }
                        else
                        {
                            PartyNum = PartyNum.Insert(0, esrString[i].ToString());
                        }
                        break;

                    case ">":
                        if (esrString[i].ToString() == ">")
                        {
                            currState = "<";
                        }
                        else
                        {
                            m_referenceNum = m_referenceNum.Insert(0, esrString[i].ToString());
                        }
                        break;

                    case "<":
                    case "-":
                        if ((esrString[i].ToString() != "<") && (esrString[i].ToString() != "-"))
                        {
                            Amount = Amount.Insert(0, esrString[i].ToString());
                        }
                        else
                        {
                            currState = "EOS";
                        }
                        break;

                    // Any character left after the amount's '<' lands here and rejects the line,
                    // returning before padding and CheckDigits.
                    default:
                        CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                        return;
                }
            }

            this.m_referenceNum = PadPayslip(this.m_referenceNum);

            CheckDigits();
        }

        public ESRCheckResult CheckResult { get; private set; }

        /// <summary>
        /// Returns null when there is no amount or neither layout applies. With an "01" or "21"
        /// prefix, "0100001234505" gives integer part "00001234" and fraction "50", so 1234.50; the
        /// trailing check digit is ignored. An Amount shorter than the slices throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public decimal? DecimalAmount
        {
            get
            {
                if (this.Amount != string.Empty)
                {
                    if ((this.Amount.Substring(0, 2) == "01") || (this.Amount.Substring(0, 2) == "21"))
                    {
                        // Stored Amount
                        string amnt = Amount.Substring(this.m_amountIndex,
                                                        this.m_amountLenght - this.m_decPlase);
                        string dec = Amount.Substring(
                                            this.m_amountIndex + this.m_amountLenght - this.m_decPlase,
                                            this.m_decPlase);

                        double decVal = Convert.ToDouble(dec);
                        double decDivide = Math.Pow(10.0, this.m_decPlase);

                        return Convert.ToDecimal(amnt) + Convert.ToDecimal(decVal / decDivide);
                    }
                    // With a 15-character reference, the amount is read from its last nine
                    // characters: seven integer digits followed by two fractional digits.
                    if (this.m_referenceNum.Length == 15)
                    {
                        string amnt = Amount.Substring(this.Amount.Length - 9, 9 - this.m_decPlase);
                        string dec = Amount.Substring(this.Amount.Length - m_decPlase, m_decPlase);

                        double decVal = Convert.ToDouble(dec);
                        double decDivide = Math.Pow(10.0, this.m_decPlase);

                        return Convert.ToDecimal(amnt) + Convert.ToDecimal(decVal / decDivide);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A "21" or "319" prefix gives EUR and "01" gives CHF; anything else gives an empty
        /// string. The three-character test is evaluated only when the prefix is not "21".
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                if (this.Amount != string.Empty)
                {
                    if ((this.Amount.Substring(0, 2) == "21") || (this.Amount.Substring(0, 3) == "319"))
                    {
                        return this.m_EUROcode;
                    }
                }
                if ((this.Amount != string.Empty) && (this.Amount.Substring(0, 2) == "01"))
                {
                    return this.m_CHFcode;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins the party number with the first six characters of the padded reference. Empty if
        /// either part is missing.
        /// </summary>
        public string UniquePartyNum
        {
            get
            {
                if ((this.m_referenceNum == string.Empty) || (this.PartyNum == string.Empty))
                {
                    return string.Empty;
                }
                return this.PartyNum + this.m_referenceNum.Substring(0, 6);
            }
        }

        public string ReferenceNum
        {
            get
            {
                return this.m_referenceNum;
            }
        }

        public bool IsESR
        {
            get
            {
                return m_isESR;
            }
        }

        /// <summary>
        /// Chooses the rules by reference length after padding. Length 15 passes with no digit
        /// checks. Length 27 checks reference, amount and party number in that order and stops at
        /// the first mismatch, skipping empty parts. Any other length, including 0, fails for a
        /// reference line, while a non-reference line only needs a non-empty party number with a
        /// valid last digit. A non-digit check character throws FormatException.
        /// </summary>
        private void CheckDigits()
        {
            switch (this.m_referenceNum.Length)
            {
                case 15:
                    break;
                case 16:
                case 27:
                    if (this.m_referenceNum != string.Empty)
                    {
                        if (Convert.ToInt32(this.m_referenceNum[this.m_referenceNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(this.m_referenceNum.Substring(0, this.m_referenceNum.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_REFERENCE_NUM;
                            return;
                        }
                    }
                    if (this.Amount != string.Empty)
                    {
                        if (Convert.ToInt32(this.Amount[this.Amount.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(this.Amount.Substring(0, this.Amount.Length - 1)))
                        {
                            CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_AMOUNT;
                            return;
                        }
                    }
                    if ((this.PartyNum != string.Empty) && (Convert.ToInt32(this.PartyNum[this.PartyNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(this.PartyNum.Substring(0, this.PartyNum.Length - 1))))
                    {
                        CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_PARTY_NUM;
                        return;
                    }
                    break;
                default:
                    if (m_isESR)
                    {
                        CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                        return;
                    }
                    else if (this.PartyNum == string.Empty)
                    {
                        CheckResult = ESRCheckResult.ESR_INVALID_PAYSLIP_CODE;
                        return;
                    }
                    else if (Convert.ToInt32(this.PartyNum[this.PartyNum.Length - 1].ToString()) != PayslipHelper.GetCheckDigit(this.PartyNum.Substring(0, this.PartyNum.Length - 1)))
                    {
                        CheckResult = ESRCheckResult.CHECK_DIGIT_INVALID_PARTY_NUM;
                        return;
                    }
                    break;
            }
            CheckResult = ESRCheckResult.OK;
        }

        /// <summary>
        /// isReferenceNum is true unless the trimmed code starts with '-'. It is set before
        /// parsing, so it keeps that value even when an error code is returned.
        /// </summary>
        public static ESRCheckResult CheckForRefrence(string strPayslipCode, out bool isReferenceNum, out string strReference, out decimal? amount)
        {
            isReferenceNum = false;
            strReference = string.Empty;
            strPayslipCode = strPayslipCode.Trim();
            amount = null;

            if (strPayslipCode.Length == 0)
                return ESRCheckResult.ESR_INVALID_REFERENCE_NUM;
            if (strPayslipCode[0].ToString() != "-")
                isReferenceNum = true;

            // Any exception from parsing or check-digit arithmetic, such as a non-digit character
            // in a checked part, is mapped to ESR_INVALID_REFERENCE_NUM.
            try
            {
                PayslipNumber strNum = new PayslipNumber(strPayslipCode);
                if (strNum.CheckResult != ESRCheckResult.OK)
                    return strNum.CheckResult;
                strReference = strNum.ReferenceNum;

                // A zero amount leaves amount null. A null DecimalAmount also passes this test,
                // and amount stays null.
                if (strNum.Amount != string.Empty
                && strNum.DecimalAmount != default(decimal))
                {
                    amount = strNum.DecimalAmount;
                }
            }
            catch
            {
                return ESRCheckResult.ESR_INVALID_REFERENCE_NUM;
            }
            return ESRCheckResult.OK;
        }

        /// <summary>
        /// Left-pads with zeros to 27 characters for lengths 1-14 and 16-26; for example, a
        /// 16-digit reference gains 11 zeros. Empty, 15-character and 27-or-longer values pass
        /// through unchanged.
        /// </summary>
        public static string PadPayslip(string payslip)
        {
            if (payslip.Length > 0 && payslip.Length < 15 || payslip.Length > 15 && payslip.Length < 27)
            {
                payslip = payslip.PadLeft(27, '0');
            }
            return payslip;
        }

    }
}
