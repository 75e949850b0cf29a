/*
 * Builds one fixed-width text line for an 875 record from values set through its properties, with
 * the base record supplying the sender, LSV ID, creation date, sequence number, amount and the
 * padding and formatting helpers. OnGetString joins every field in a fixed order. When the payment
 * type is not 0, it derives a reference from the invoice number: GetIPI maps the characters to
 * digits with ReplaceAlphaCharacters and takes a mod-97 remainder through GetLastReminder.
 */
using System;

namespace IxtaVik {
    public class TzLSVPlus875Record : TzLSVPlusRecord {
        /// <summary>
        /// A character's index in this table becomes its digit value, so '0' to '9' stay 0 to 9,
        /// 'A' becomes 10 and 'Z' becomes 35.
        /// </summary>
        const string alphaNumreicCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private bool m_isTestRecord = false;
        /// <summary>
        /// Set when the record is constructed, so a record whose due date is never assigned carries
        /// its creation moment.
        /// </summary>
        private DateTime m_dueDate = DateTime.Now;
        private string m_debtorBankCode = string.Empty;
        private string m_creditorBankCode = string.Empty;
        private string m_debtorAccount = string.Empty;
        private string m_creditorIBAN = string.Empty;
        
        /// <summary>
        /// The address and message objects are created with the record and have getters only, so
        /// callers fill them in place; their ToString output is inserted directly into the line.
        /// </summary>
        private TzLSVAddress m_creditorAddress = new TzLSVAddress();
        private TzLSVAddress m_debtorAddress = new TzLSVAddress();

        private TzLSVMessage m_message = new TzLSVMessage();
        private TzLSVPPaymentType m_paymentType;
        private string m_referenceNum = string.Empty;
        private string m_esrPartyNum = string.Empty;
        private string m_invoiceNum = string.Empty;

        /// <summary>
        /// The isTest flag decides the single-character marker after the type, with "T" for test
        /// and "P" otherwise.
        /// </summary>
        public TzLSVPlus875Record(string senderID, string lsvID, DateTime creatinDate, int sequenceNum, bool isTest) : base(senderID, lsvID, creatinDate, sequenceNum) {
            m_isTestRecord = isTest;
        }

        public string EsrPartyNum {
            get {
                return m_esrPartyNum;
            }
            set {
                m_esrPartyNum = value;
            }
        }

        public string ReferenceNum {
            get {
                return m_referenceNum;
            }
            set {
                m_referenceNum = value;
            }
        }

        public string InvoiceNum {
            get {
                return m_invoiceNum;
            }
            set {
                m_invoiceNum = value;
            }
        }

        public TzLSVPPaymentType PaymentType {
            get {
                return m_paymentType;
            }
            set {
                m_paymentType = value;
            }
        }

        public TzLSVMessage Message {
            get {
                return m_message;
            }
        }

        public TzLSVAddress CreditorAddress {
            get {
                return m_creditorAddress;
            }
        }

        public TzLSVAddress DebtorAddress {
            get {
                return m_debtorAddress;
            }
        }
        public string DebtorAccount {
            get {
                return m_debtorAccount;
            }
            set {
                m_debtorAccount = value;
            }
        }

        public string CreditorIBAN {
            get {
                return m_creditorIBAN;
            }
            set {
                m_creditorIBAN = value;
            }
        }

        public string DebtorBankCode {
            get {
                return m_debtorBankCode;
            }
            set {
                m_debtorBankCode = value;
            }
        }

        public string CreditorBankCode {
            get {
                return m_creditorBankCode;
            }
            set {
                m_creditorBankCode = value;
            }
        }

        public bool IsTestRecord {
            get {
                return m_isTestRecord;
            }
            set {
                m_isTestRecord = value;
            }
        }

        public DateTime DueDate {
            get {
                return m_dueDate;
            }
            set {
                m_dueDate = value;
            }
        }

        public override TzLSVTransactionType TransactionType {
            get {
                return TzLSVTransactionType.TA875;
            }
        }

        /// <summary>
        /// Bank codes take a 5-character field filled with spaces.
        /// </summary>
        private string GetBankCodeString(string bankCode) {
            return GetStrFixLen(bankCode, 5, TzLSVConstants.SPACE, false);
        }

        /// <summary>
        /// Produces two check digits followed by the invoice number fixed to 18 characters with
        /// zeros. The check is 98 minus the mod-97 remainder of the digit-mapped number with "00"
        /// appended, written as two digits. For example, a remainder of 5 gives "93" and a
        /// remainder of 96 gives "02".
        /// </summary>
        private string GetIPI(string invoiceNum) {
            string tmpInvoiceNum = GetStrFixLen(invoiceNum, 18, TzLSVConstants.ZERO, true);
            tmpInvoiceNum += "00";
            tmpInvoiceNum = ReplaceAlphaCharacters(tmpInvoiceNum);
            return (GetStrFixLen((98 - GetLastReminder(tmpInvoiceNum, string.Empty)).ToString(), 2, TzLSVConstants.ZERO, true) + GetStrFixLen(invoiceNum, 18, TzLSVConstants.ZERO, true));
        }

        private string ReplaceAlphaCharacters(string inputString) {
            string outputString = string.Empty;

            foreach (char character in inputString) {
                outputString += (alphaNumreicCharacters.IndexOf(character)).ToString();
            }

            return outputString;
        }

        /// <summary>
        /// Computes a mod-97 remainder of a long digit string in chunks so that no intermediate
        /// value exceeds nine digits. Each step prefixes the previous remainder (at most two
        /// digits) to enough characters to make nine and reduces them. For a 20-digit input, the
        /// first step takes 9 digits; if the remainder is "42", the next step takes 7 more to make
        /// "42"+7, leaving 4, which the final Int32 conversion handles.
        /// </summary>
        private int GetLastReminder(string inputString, string inputRemainder) {
            if (inputString.Length > (9 - inputRemainder.Length)) {
                string tmpString = inputRemainder + inputString.Substring(0, 9 - inputRemainder.Length);
                return GetLastReminder(inputString.Remove(0, 9 - inputRemainder.Length), (Convert.ToInt64(tmpString) % 97).ToString());
            } else
                return Convert.ToInt32(inputRemainder + inputString) % 97;
        }

        /// <summary>
        /// Field positions depend entirely on this concatenation order and on each fixed width.
        /// Payment type 0 writes "A" with the reference number in 27 characters. Any other value
        /// writes "B" with the 20-character IPI, padded to 27. The ESR party number follows in
        /// either case.
        /// </summary>
        protected override string OnGetString() {
            return (GetTypeString() + "0" +
                (m_isTestRecord ? "T" : "P") + 
                DueDate.ToString(TzLSVConstants.DATE_FORMAT) + 
                GetBankCodeString(DebtorBankCode) + 
                CreationDate.ToString(TzLSVConstants.DATE_FORMAT) + 
                GetBankCodeString(CreditorBankCode) + 
                GetStrFixLen(SenderID, 5, TzLSVConstants.SPACE, false) + 
                GetStrFixLen(SequenceNum.ToString(), 7, TzLSVConstants.ZERO, true) + 
                GetStrFixLen(LSVID, 5, TzLSVConstants.SPACE, false) + 
                GetCurrenyString() +
                GetAmountString(Amount, 12) + 
                GetStrFixLen(CreditorIBAN, 34, TzLSVConstants.SPACE, false) + 
                CreditorAddress.ToString() + 
                GetStrFixLen(DebtorAccount, 34, TzLSVConstants.SPACE, false) + 
                DebtorAddress.ToString() + 
                Message.ToString() +
                ((int) m_paymentType == 0 ? "A" : "B") +
                ((int) m_paymentType == 0 ? GetStrFixLen(ReferenceNum, 27, TzLSVConstants.SPACE, false) : GetStrFixLen(GetIPI(InvoiceNum), 27, TzLSVConstants.SPACE, false)) +
                ((int) m_paymentType == 0 ? GetStrFixLen(EsrPartyNum, 9, TzLSVConstants.SPACE, false) : GetStrFixLen(EsrPartyNum, 9, TzLSVConstants.SPACE, false))
                );
        }
    }
}
