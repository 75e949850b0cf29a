/*
 * Parses the text of an ESR payment file into ESRRecord objects, one per line, and checks those
 * lines against the file's total record. The constructor stores the positions of the party and
 * invoice numbers and the trim flags. It passes these to every record and parses at once, so a
 * constructed collection is already filled, or else an exception was thrown. Every failure
 * surfaces as an ESRException; errors that are not already one become PAYMENT_INVALID_ESR_FILE.
 * The Get...List methods each take one field from every stored record that is not a total record,
 * and SaveFile writes the records back to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

namespace IxtaVik.ESR
{
    /// <summary>
    /// Represents a collection of ESRRecord objects.
    /// </summary>
    public class ESRRecordsCollection : System.Collections.CollectionBase
    {
        public const int recordLenght = 128;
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
        /// True if leader zeros need to trim.
        /// </summary>
        private bool m_trimInvoiceFreeNum;
        /// <summary>
        /// True if leader zeros need to trim.
        /// </summary>
        private bool m_trimPartyFreeNum;
        /// <summary>
        /// Document string from which collection is generated.
        /// </summary>
        private string m_RecordString;
        public ESRRecordsCollection(string recordString, int partyNumIndex, int partyNumLenght, int invoiceNumIndex, int invoiceNumLenght, bool trimPartyFreeNum, bool trimInvoiceFreeNum)
        {
            m_partyNumIndex = partyNumIndex;
            m_partyNumLenght = partyNumLenght;
            m_invoiceNumIndex = invoiceNumIndex;
            m_invoiceNumLenght = invoiceNumLenght;
            this.m_trimInvoiceFreeNum = trimInvoiceFreeNum;
            this.m_trimPartyFreeNum = trimPartyFreeNum;
            this.m_RecordString = recordString;
            // An ESRException raised during parsing keeps its own code, such as
            // PAYMENT_INVALID_ESR_TOTAL_AMOUNT. Any other exception becomes
            // PAYMENT_INVALID_ESR_FILE, for example the ArgumentOutOfRangeException that IsTotal
            // throws for a line shorter than three characters.
            try
            {
                this.GenerateRecords();
            }
            catch (ESRException)
            {
                throw;
            }
            catch
            {
                throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
            }
        }

        public ESRRecord this[int index]
        {
            get
            {
                return (ESRRecord)this.List[index];
            }
        }

        private void GenerateRecords()
        {
            this.List.Clear();
            decimal realRecordsAmount = default(decimal);

            //Allow enother string end char - code 10 - "nextline"
            string[] referenceStrings = Regex.Split(this.m_RecordString, "\\r?\\n|\\r");

            // Lines are split on CRLF, LF or CR. Each line before the first total record (one
            // starting with "999") is stored and its amount is added to the sum. The total record
            // itself is not stored, and every line after it is ignored. If no total record
            // appears, every line is kept and the sum is never checked.
            foreach (string referenceString in referenceStrings)
            {
                ESRRecord record = new ESRRecord(referenceString, this.m_partyNumIndex, this.m_partyNumLenght, this.m_invoiceNumIndex, this.m_invoiceNumLenght, this.m_trimPartyFreeNum, this.m_trimInvoiceFreeNum);
                if (!record.IsTotal)
                {
                    realRecordsAmount += record.Amount;
                }
                else
                {
                    // Example: records of 100.00 and 50.50 sum to 150.50, so a total of 150.50
                    // ends parsing, while any other total throws PAYMENT_INVALID_ESR_TOTAL_AMOUNT.
                    // An empty line reached before the total fails, because IsTotal needs at least
                    // three characters.
                    if (realRecordsAmount == record.Amount)
                    {
                        break;
                    }
                    else
                    {
                        throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_TOTAL_AMOUNT);
                    }
                }
                this.List.Add(record);
            }
        }

        private string[] Split(string inputString)
        {
            List<string> stringList = new List<string>();
            stringList.Add(String.Empty);
            foreach (char symbol in inputString)
            {
                if (stringList[stringList.Count - 1].Length == recordLenght)
                {
                    stringList.Add(String.Empty);
                }
                stringList[stringList.Count - 1] += symbol.ToString();
            }

            return stringList.ToArray();
        }

        /// <summary>
        /// Returns reference numbers of all records except the total record.
        /// </summary>
        public IList GetReferenceNumList()
        {
            IList refList = new ArrayList();
            foreach (ESRRecord record in this.List)
            {
                if (!record.IsTotal)
                {
                    refList.Add(record.ReferenceNum);
                }
            }
            return refList;
        }

        /// <summary>
        /// Returns invoice numbers of all records except the total record.
        /// </summary>
        public IList GetInvoceNumList()
        {
            IList refList = new ArrayList();
            foreach (ESRRecord record in this.List)
            {
                if (!record.IsTotal)
                {
                    // InvoiceNum parses the configured slice as an integer, so a slice that is not
                    // numeric throws ESRException here; GetInvoceFreeNumList returns the raw slice
                    // instead.
                    refList.Add(record.InvoiceNum);
                }
            }
            return refList;
        }

        /// <summary>
        /// Collects the invoice number slice of each record as a string, with leading zeros removed
        /// when the invoice trim flag was set.
        /// </summary>
        public IList GetInvoceFreeNumList()
        {
            IList refList = new ArrayList();
            foreach (ESRRecord record in this.List)
            {
                if (!record.IsTotal)
                {
                    refList.Add(record.FreeInvoiceNum);
                }
            }
            return refList;
        }

        /// <summary>
        /// Works like GetInvoceFreeNumList, but uses the party number slice and the party trim
        /// flag.
        /// </summary>
        public IList GetFreePartyNumList()
        {
            IList refList = new ArrayList();
            foreach (ESRRecord record in this.List)
            {
                if (!record.IsTotal)
                {
                    refList.Add(record.FreePartyNum);
                }
            }
            return refList;
        }

        /// <summary>
        /// Collects party numbers parsed as integers; a slice that is not numeric throws
        /// ESRException.
        /// </summary>
        public IList GetPartyNumList()
        {
            IList refList = new ArrayList();
            foreach (ESRRecord record in this.List)
            {
                if (!record.IsTotal)
                {
                    refList.Add(record.PartyNum);
                }
            }
            return refList;
        }

        /// <summary>
        /// Saves disposed ESR records to files
        /// </summary>
        /// <param name="filePath">Path saved file should have.</param>
        public void SaveFile(String filePath)
        {
            String docString = String.Empty;
            foreach (ESRRecord document in this.List)
            {
                // Every record, the last one included, is followed by "\n", so CR or CRLF line
                // endings from the source text come out as LF.
                docString += document.RecordString + "\n";
            }
            // Any write failure is reported as PAYMENT_INVALID_ESR_FILE, and the original
            // exception is not kept.
            try
            {
                File.WriteAllText(filePath, docString);
            }
            catch
            {
                throw new ESRException(TzCommandError.PAYMENT_INVALID_ESR_FILE);
            }
        }
    }
}
