/*
 * Abstract base for one record of a fixed-width LSV text format. It holds the sender, the LSV ID,
 * the sequence number, the creation date, the currency and the amount. Subclasses supply
 * TransactionType and build the record text in OnGetString, which ToString returns. The protected
 * helpers turn single fields into fixed-length pieces: every string first goes through
 * Util.getConvertedString, and is then padded with a fill string or cut.
 */
using System;
using IxtaVik.Impl;

namespace IxtaVik {
    /// <summary>
    /// Summary description for TzLSVPlusRecord.
    /// </summary>
    public abstract class TzLSVPlusRecord {

        /// <summary>
        /// Default currency until Currency is set; GetCurrenyString pads or cuts it to three
        /// characters.
        /// </summary>
        private string m_currency = "CHF";
        private decimal m_amount;
        private string m_senderID = string.Empty;
        private string m_lsvID = string.Empty;
        private int m_sequenceNum;
        /// <summary>
        /// The constructor always overwrites this default with its creatinDate argument.
        /// </summary>
        private DateTime m_creationDate = DateTime.Now;

        public TzLSVPlusRecord(string senderID, string lsvID, DateTime creatinDate, int sequnceNum) {
            m_senderID = senderID;
            m_creationDate = creatinDate;
            m_sequenceNum = sequnceNum;
            m_lsvID = lsvID;
        }

        public int SequenceNum {
            get {
                return m_sequenceNum;
            }
        }

        public string SenderID {
            get {
                return m_senderID;
            }
        }

        public string LSVID {
            get {
                return m_lsvID;
            }
        }

        public string Currency {
            get {
                return m_currency;
            }
            set {
                m_currency = value;
            }
        }

        public decimal Amount {
            get {
                return m_amount;
            }
            set {
                m_amount = value;
            }
        }

        public DateTime CreationDate {
            get {
                return m_creationDate;
            }
        }

        protected abstract string OnGetString();

        public abstract TzLSVTransactionType TransactionType {
            get;
        }

        /// <summary>
        /// Gives the underlying integer of TransactionType in decimal digits, not the member name.
        /// </summary>
        public string GetTypeString() {
            return ((int) TransactionType).ToString();
        }

        public override string ToString() {
            return OnGetString();
        }

        protected string GetCurrenyString() {
            return GetStrFixLen(Currency, 3, TzLSVConstants.SPACE, false);
        }

        /// <summary>
        /// The amount is formatted with two decimals, a comma as decimal separator and no grouping:
        /// 1234.5 becomes "1234,50". It is then right-justified to the given length with ZERO as
        /// fill, so for length 10 three fill characters go before the seven-character amount.
        /// </summary>
        protected string GetAmountString(decimal amount, int length) {
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ",";
            nfi.NumberGroupSeparator = "";
            string amountstr = amount.ToString("0.00", nfi);

            return GetStrFixLen(amountstr, length, TzLSVConstants.ZERO, true);
        }

        protected static string GetConvertedString(string inputString) {
            return IxtaVik.Impl.Util.getConvertedString(inputString);
        }

        /// <summary>
        /// Repeats the converted input until the length is reached, then cuts it: a converted "ab"
        /// with length 5 gives "ababa".
        /// </summary>
        internal static string GetStrFixLen(string inputString, int lenght) {
            inputString = GetConvertedString(inputString);
            string tempString = inputString;
            while (tempString.Length < lenght)
                tempString += inputString;
            return (tempString.Substring(0, lenght));
        }
        /// <summary>
        /// When right-justified, the fill string is repeated to the length difference and the
        /// converted input is appended: "12,50" with length 8 gets three fill characters in front.
        /// When left-justified, whole copies of the fill are appended, then the result is cut.
        /// Input longer than lenght loses its tail.
        /// </summary>
        public static string GetStrFixLen(string inputString, int lenght, string stringToFill, bool isRightJustified) {
            inputString = GetConvertedString(inputString);
            string tempString = inputString;

            if (isRightJustified) {
                tempString = GetStrFixLen(stringToFill, Math.Abs(inputString.Length - lenght));
                tempString += inputString;
            } else
                while (tempString.Length < lenght)
                    tempString += stringToFill;

            return (tempString.Substring(0, lenght));
        }
    }
}
