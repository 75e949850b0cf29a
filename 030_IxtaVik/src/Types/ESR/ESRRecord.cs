using System;
using IxtaVik;

namespace IxtaVik.ESR
{
    /// <summary>
    /// Provides methods for one record string of ESR*.esr like document
    /// </summary>
    public class ESRRecord
    {
        /// <summary>
        /// Index of first reference number digit.
        /// </summary>
        public static int MinReferenceNumIndex = 12;
        /// <summary>
        /// Index of last reference number digit.
        /// </summary>
        public static int MaxReferenceNumIndex = 38;
        /// <summary>
        /// Index of first party number digit.
        /// </summary>
        public static int DefPartyNumIndex = 26;
        /// <summary>
        /// Length of party number.
        /// </summary>
        public static int DefPartyNumLength = 6;
        /// <summary>
        /// Index of first invoice number digit.
        /// </summary>
        public static int DefInvoiceNumIndex = 32;
        /// <summary>
        /// Length of invoice number.
        /// </summary>
        public static int DefInvoiceNumLength = 6;
        public static bool DefUseReferenceNum = false;
        public static bool DefUseInvoiceFreeNum = false;
        public static bool DefTrimInvoiceFreeNum = false;
        public static bool DefUsePartyFreeNum = false;
        public static bool DefTrimPartyFreeNum = false;
        /// <summary>
        /// Index shift in  comparison with ordinary SR (not ESR) documents.
        /// </summary>
        public static int NumberIndexShift = 12;
        /// <summary>
        /// Index of first amount digit.
        /// </summary>
        private static readonly int m_amountIndex = 39;
        /// <summary>
        /// Length of amount subsequence.
        /// </summary>
        private static readonly int m_amountLenght = 10;
        private static readonly int m_totalAmountLenght = 2 + 10;
        /// <summary>
        /// Index of first payment transaction date digit.
        /// </summary>
        private static readonly int m_dateIndex = 59 + NumberIndexShift;
        /// <summary>
        /// Number of digits after amount decimal point.
        /// </summary>
        private static int m_decPlase = 2;
        /// <summary>
        /// Index of first party number digit.
        /// </summary>
        private int m_partyNumIndex;
        /// <summary>
        /// Length of party number subsequnce.
        /// </summary>
        private int m_partyNumLenght;
        /// <summary>
        /// Index of first invoice number digit.
        /// </summary>
        private int m_invoiceNumIndex;
        /// <summary>
        /// Length of invoice number subsequnce.
        /// </summary>
        private int m_invoiceNumLenght;
        /// <summary>
        /// True if leader zeros need to trim
        /// </summary>
        private bool m_trimInvoiceFreeNum;
        /// <summary>
        /// True if leader zeros need to trim
        /// </summary>
        private bool m_trimPartyFreeNum;

        public ESRRecord(string recordString, int partyNumIndex, int partyNumLenght, int invoiceNumIndex, int invoiceNumLenght, bool trimPartyFreeNum, bool trimInvoiceFreeNum)
        {
            m_partyNumIndex = partyNumIndex;
            m_partyNumLenght = partyNumLenght;
            m_invoiceNumIndex = invoiceNumIndex;
            m_invoiceNumLenght = invoiceNumLenght;
            RecordString = recordString;
            m_trimInvoiceFreeNum = trimInvoiceFreeNum;
            m_trimPartyFreeNum = trimPartyFreeNum;
        }

        /// <summary>
        /// String of parsed record.
        /// </summary>
        public string RecordString { get; private set; }


        /// <summary>
        /// String of reference number ranging from minIndex to maxIndex.
        /// </summary>
        public string ReferenceNum
        {
            get
            {
                try
                {
                    return RecordString.Substring(MinReferenceNumIndex, MaxReferenceNumIndex - MinReferenceNumIndex + 1);
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
            }
        }

        /// <summary>
        /// Integer number ranging from partyNumIndex to maxIndex.
        /// </summary>
        public int PartyNum
        {
            get
            {
                try
                {
                    return Convert.ToInt32(this.RecordString.Substring(m_partyNumIndex, m_partyNumLenght));
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
            }
        }

        /// <summary>
        /// Integer number ranging from invoiceNumIndex to maxIndex.
        /// </summary>
        public int InvoiceNum
        {
            get
            {
                try
                {
                    return Convert.ToInt32(this.RecordString.Substring(m_invoiceNumIndex, m_invoiceNumLenght));
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
            }
        }

        /// <summary>
        /// String number ranging from partyNumIndex to maxIndex.
        /// </summary>
        public string FreePartyNum
        {
            get
            {
                string result;
                try
                {
                    result = this.RecordString.Substring(m_partyNumIndex, m_partyNumLenght);
                    if (!String.IsNullOrWhiteSpace(result) && this.m_trimPartyFreeNum)
                    {
                        result = result.TrimStart(new Char[]{'0'});
                    }
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
                return result;				
            }
        }

        /// <summary>
        /// String of integer number ranging from invoiceNumIndex to maxIndex.
        /// </summary>
        public string FreeInvoiceNum
        {
            get
            {
                string result;
                try
                {
                    result = RecordString.Substring(m_invoiceNumIndex, m_invoiceNumLenght);
                    if (!String.IsNullOrWhiteSpace(result) && this.m_trimInvoiceFreeNum)
                    {
                        result = result.TrimStart(new Char[] { '0' });
                    }
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
                return result;				
            }
        }

        /// <summary>
        /// Double amount ranging from amountIndex to maxIndex.
        /// </summary>
        public decimal Amount
        {
            get
            {
                string amountInt;
                string amountDecimal;
                try
                {
                    if (this.IsTotal)
                    {
                        amountInt = RecordString.Substring(m_amountIndex, m_totalAmountLenght - m_decPlase);
                        amountDecimal = RecordString.Substring(m_amountIndex + m_totalAmountLenght - m_decPlase, m_decPlase);
                    }
                    else
                    {
                        amountInt = RecordString.Substring(m_amountIndex, m_amountLenght - m_decPlase);
                        amountDecimal = RecordString.Substring(m_amountIndex + m_amountLenght - m_decPlase, m_decPlase);
                    }

                    return Convert.ToDecimal(amountInt) + Convert.ToDecimal(Convert.ToDouble(amountDecimal) / Math.Pow(10, m_decPlase));
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
            }
        }

        /// <summary>
        /// Date ranging from dateIndex to maxIndex.
        /// </summary>
        public DateTime Date
        {
            get
            {
                try
                {
                    return (new DateTime(2000 + Convert.ToInt32(RecordString.Substring(m_dateIndex, 2)), Convert.ToInt32(RecordString.Substring(m_dateIndex + 2, 2)), Convert.ToInt32(RecordString.Substring(m_dateIndex + 4, 2))));
                }
                catch
                {
                    throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                }
            }
        }

        /// <summary>
        /// True if first 3 digits are 999.
        /// </summary>
        public bool IsTotal
        {
            get
            {
                return (RecordString.Substring(0, 3) == "999");
            }
        }

        /// <summary>
        /// Show if reference number is valid and has valid control digit.
        /// </summary>
        public bool InvalidReferenceNum
        {
            get
            {
                try
                {
                    int res = ESRCheckDigit.GetCheckDigit(ReferenceNum.Substring(0, ReferenceNum.Length - 1), TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM);
                    return res != Convert.ToInt32(ReferenceNum[ReferenceNum.Length - 1].ToString());
                }
                catch (Exception ex)
                {
                    if (ex is ESRException)
                    {
                        throw new ESRException((ex as ESRException).CommandError );
                    }
                    else
                    {
                        throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
                    }
                }
            }
        }
    }
}
