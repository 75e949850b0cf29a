/*
 * Parses and checks an IBAN, then splits out its clearing and account numbers using per-country
 * lengths. The constructor strips the input to upper-case letters and digits, runs the mod-97
 * checksum in CheckIBAN, and only then looks up the country record that gives the slice lengths.
 * The country table is a static dictionary shared by all instances. InitInstructions fills it
 * once, from the file at TzTypesSettings.IbanPath if that file exists and otherwise from the
 * embedded resource, so it must run before any lookup. CheckIBAN itself needs no table.
 */
namespace IxtaVik.IBAN
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using IxtaVik;
    using IxtaVik.Properties;

    public class IBANNumber
    {
        // Fields
        public const string alphaNumreicCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Each entry reads like "XX = 5; 12; n" and must end in a line break; an entry not
        /// followed by one is not matched.
        /// </summary>
        public const string iniRegExp = "\\s*(?<contryCode>\\w{2})\\s*=\\s*(?<clearing>\\d{1,2});\\s*(?<account>\\d{1,2});\\s*(?<chartype>(n|an))[\\n\\r]+";
        public static Dictionary<string, IBANInstructionRecord> instructions;

        private string m_clearingNumber = string.Empty;
        private string m_accountNumber = string.Empty;
        private bool m_isCorrect;
        private string m_countryCode = string.Empty;

        // Methods
        public IBANNumber(string iban)
        {
            try
            {
                // Cleaning comes first so that the country-code substring and the slice offsets
                // count only alphanumeric characters.
                iban = EliminateWrongSymbols(iban);
                InitInstructions();
                m_isCorrect = CheckIBAN(iban) == TzCommandError.OK;
                if (m_isCorrect)
                {
                    m_countryCode = iban.Substring(0, 2).ToUpper();
                    if (instructions.ContainsKey(m_countryCode))
                    {
                        IBANInstructionRecord ibanInstrRecord = instructions[m_countryCode];
                        // A cleaned IBAN shorter than the record's lengths makes Substring throw,
                        // which the catch below turns into IsCorrect being false.
                        m_clearingNumber = ibanInstrRecord.GetClearingNumber(iban);
                        m_accountNumber = ibanInstrRecord.GetAccountNumber(iban);
                    }
                    else
                        m_isCorrect = false;
                }
            }
            catch
            {
                // Any failure lands here and clears IsCorrect, including a null input, a file read
                // error or a duplicate country in the table; fields assigned before the failure
                // keep their values.
                m_isCorrect = false;
            }
        }

        public static TzCommandError CheckIBAN(string iban)
        {
            string strIBAN = EliminateWrongSymbols(iban);
            // The limits apply after cleaning, so spaces and separators do not count toward the 5
            // to 34 characters.
            if (strIBAN.Length > 34 || strIBAN.Length < 5)
                return TzCommandError.IBAN_INVALID_IBAN_NUMBER;

            // Moves the country code and check digits to the end, e.g. "CH9300762011623852957"
            // becomes "00762011623852957CH93".
            strIBAN = strIBAN.Remove(0, 4) + strIBAN.Substring(0, 4);
            // Each letter becomes its two-digit index in alphaNumreicCharacters (A=10, C=12, H=17)
            // and each digit stays itself.
            strIBAN = ReplaceAlphaCharacters(strIBAN);
            // The IBAN is valid only when the whole number leaves remainder 1 modulo 97.
            if (GetLastReminder(strIBAN, string.Empty) != 1)
                return TzCommandError.IBAN_INVALID_IBAN_NUMBER;

            return TzCommandError.OK;
        }

        private static void InitInstructions()
        {
            // After the first call assigns the dictionary, later calls return at once; the file or
            // resource is never read again.
            if (instructions != null)
                return;

            instructions = new Dictionary<string, IBANInstructionRecord>();
            lock (instructions)
            {
                string instructionContent = string.Empty;
                string sPath = TzTypesSettings.IbanPath;
                if (System.IO.File.Exists(sPath))
                    instructionContent = File.ReadAllText(sPath);
                else
                    instructionContent = Resources.IBAN;

                Regex regIIBAN = new Regex(iniRegExp);
                foreach (Match iIBANItemMatch in regIIBAN.Matches(instructionContent))
                {
                    // Add throws on a repeated country code; the dictionary stays assigned but
                    // partly filled, and later calls do not retry.
                    instructions.Add(iIBANItemMatch.Groups["contryCode"].Value, new IBANInstructionRecord(iIBANItemMatch.Groups["contryCode"].Value.ToUpper(),
                        Int32.Parse(iIBANItemMatch.Groups["clearing"].Value),
                        Int32.Parse(iIBANItemMatch.Groups["account"].Value),
                        iIBANItemMatch.Groups["chartype"].Value == "n"));
                }

            }
        }

        private static string EliminateWrongSymbols(string inputString)
        {
            string returnString = string.Empty;
            // Keeps digits and letters A to Z in either case and upper-cases them, e.g. "ch93
            // 0076-2011" gives "CH9300762011"; null input throws.
            foreach (Char item in inputString)
            {
                if (alphaNumreicCharacters.IndexOf(item.ToString().ToUpper()) != -1)
                    returnString += item.ToString().ToUpper();
            }
            return returnString;
        }

        private static string ReplaceAlphaCharacters(string inputString)
        {
            string returnString = string.Empty;
            foreach (Char item in inputString)
                returnString += alphaNumreicCharacters.IndexOf(item).ToString();
            return returnString;
        }

        /// <summary>
        /// Computes the remainder piecewise so no intermediate value overflows. The remainder text
        /// (0 to 2 digits) is prefixed to the next chunk, topping it up to 9 digits, and that
        /// 9-digit number is reduced mod 97. The final piece has at most 9 digits and fits an
        /// Int32. With a 5-character minimum the input is never empty.
        /// </summary>
        private static int GetLastReminder(string inputString, string inputRemainder)
        {
            if (inputString.Length > 9 - inputRemainder.Length)
            {
                string nextPart = inputRemainder + inputString.Substring(0, 9 - inputRemainder.Length);
                return GetLastReminder(inputString.Remove(0, 9 - inputRemainder.Length), (Convert.ToInt64(nextPart) % 97).ToString());
            }
            else
                return Convert.ToInt32(inputRemainder + inputString) % 97;
        }


        // Properties
        public bool IsCorrect
        {
            get
            {
                // False when the input had a bad length, a failed checksum or an unknown country,
                // or when the constructor hit any exception.
                return m_isCorrect;
            }
        }

        public string ClearingNumber
        {
            get
            {
                return m_clearingNumber;
            }
        }

        public string AccountNumber
        {
            get { return m_accountNumber; }
        }

        public string CountryCode
        {
            get
            {
                // Set as soon as the checksum passes, so it may hold a code even when IsCorrect
                // later became false because the country is unknown.
                return m_countryCode;
            }
        }

        // Nested Types
        public class IBANInstructionRecord
        {
            // Fields
            public readonly int AccountNumberLength;
            public readonly int ClearingNumberLength;
            public readonly string CountryCode;
            private const int clearingStartNum = 4;
            public bool IsAlphanumeric;



            // Methods
            public IBANInstructionRecord(string countryCode, int clearingNumberLength, int accountNumberLength, bool isAlphanumeric)
            {
                this.CountryCode = countryCode;
                this.ClearingNumberLength = clearingNumberLength;
                this.AccountNumberLength = accountNumberLength;
                this.IsAlphanumeric = isAlphanumeric;
            }

            public string GetAccountNumber(string IBAN)
            {
                // The account number starts right after the clearing number. With clearing length
                // 5 and account length 12, "CH9300762011623852957" gives clearing "00762" → "762"
                // and account "011623852957" → "11623852957". An all-zero part trims to an empty
                // string.
                return IBAN.Substring(4 + this.ClearingNumberLength, this.AccountNumberLength).TrimStart(new char[] { '0' });
            }

            public string GetClearingNumber(string IBAN)
            {
                return IBAN.Substring(4, this.ClearingNumberLength).TrimStart(new char[] { '0' });
            }
        }
    }
}
