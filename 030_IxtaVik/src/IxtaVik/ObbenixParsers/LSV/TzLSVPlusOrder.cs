using System;
using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Class to add all neccessary for an LSV+ Payment to a file
    /// </summary>
    public class TzLSVPlusOrder
    {
        #region attributes

        /// <summary>
        /// The bank number of the depot bank account
        /// </summary>
        private string m_senderID; // BCLEARNO

        /// <summary>
        /// Customer ID
        /// </summary>
        private string m_lsvID; // BANAME1

        /// <summary>
        /// The creation date when the output file was generated
        /// </summary>
        private DateTime m_creationDate; // BANACRDT

        private bool m_isTest;

        #endregion
        #region children

        /// <summary>
        /// List of all LSV payment records
        /// </summary>
        private List<TzLSVPlus875Record> m_records = new List<TzLSVPlus875Record>();

        #endregion
        #region Constructors

        public TzLSVPlusOrder(string senderID, string lsvID, DateTime creationDate, bool isTest)
        {
            m_senderID = senderID;
            m_creationDate = creationDate;
            m_isTest = isTest;
            m_lsvID = lsvID;
        }

        #endregion
        #region Methodss

        /// <summary>
        /// Adds a new payment record
        /// </summary>
        /// <returns>New record TzLSVPlus875Record</returns>
        public TzLSVPlus875Record AddRecord()
        {
            TzLSVPlus875Record rec = new TzLSVPlus875Record(m_senderID, m_lsvID, m_creationDate, m_records.Count + 1, m_isTest);
            m_records.Add(rec);
            return rec;
        }

        /// <summary>
        /// Adds an existing payment record
        /// </summary>
        /// <param name="record">Existing TzLSVPlus875Record</param>
        /// <returns>Added record TzLSVPlus875Record</returns>
        public TzLSVPlus875Record AddRecord(TzLSVPlus875Record record)
        {
            m_records.Add(record);
            return record;
        }

        /// <summary>
        /// Checks if all records use the same currency
        /// </summary>
        /// <returns>True if all currencies are identical</returns>
        public bool IsSameCurrecny()
        {
            string currency = string.Empty;
            foreach (TzLSVPlusRecord rec in m_records)
            {
                if (currency == string.Empty)
                {
                    currency = rec.Currency;
                }
                if (currency != rec.Currency)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exports all records to an LSV+ record, a 890 record is appended that sums up the amount.
        /// </summary>
        /// <returns>A concatenated string that represents the complete LSV+ transaction (875*n and 890)</returns>
        public override string ToString()
        {
            string sRet = string.Empty;
            TzLSVPlus890Record rec890 = new TzLSVPlus890Record(m_senderID, m_lsvID, m_creationDate, m_records.Count + 1);

            foreach (TzLSVPlusRecord rec875 in m_records)
            {
                rec890.Amount = rec890.Amount + rec875.Amount;

                sRet += rec875.ToString();
            }
            sRet += rec890.ToString();

            return sRet;
        }

        #endregion

    }

}
