/*
 * A transaction header with its list of Posting rows, Map column names and a COM view through
 * ITransaction. The ID setter and AddPosting both write the transaction's ID into the postings'
 * TransactionFID. Postings added through AddPosting therefore keep matching the header when ID
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [ComVisible(true), Guid("C1FED43F-6215-42AF-90B5-A500A2935F03"), ClassInterface(ClassInterfaceType.None)]
    [Map("Transaction")]
    public class Transaction : TzDataRow<Guid>, ITransaction
    {
        internal bool existChanges = false;
        internal bool warningDocNum { get; set; }
        internal bool warningDocNumLess { get; set; }

        [Map("transactionID")]
        public override Guid ID
        {
            get => base.ID;
            set
            {
                base.ID = value;
                // Runs on every ID assignment, including the one TzDataRow<Guid>.Reset makes, so
                // Postings must already exist.
                foreach (Posting p in Postings)
                {
                    p.TransactionFID = ID;
                }
            }
        }
        [Map("fiscalYearFID")]
        public Int32 FiscalYearFID { get; set; }
        [Map("userFID")]
        public Int32 UserFID { get; set; }
        [Map("transactionTypeFID")]
        public Int32 TransactionTypeFID { get; set; }
        [Map("docType")]
        public String DocType { get; set; }
        [Map("docNum")]
        public Int32 DocNum { get; set; }
        [Map("docDate")]
        public DateTime DocDate { get; set; }
        [Map("modifyDate")]
        public DateTime ModifyDate { get; set; }
        [Map("isConfirmed")]
        public Boolean IsConfirmed { get; set; }
        [Map("numRangeFID")]
        public Int32 NumRangeFID { get; set; }
        [MapHide]
        public List<Posting> Postings { get; internal set; }
        /// <summary>
        /// The same list object, typed as IList for the COM interface.
        /// </summary>
        [MapHide]
        IList ITransaction.Postings { get { return Postings; } }
        [MapHide]
        public TzTransactionType TransactionType
        {
            get { return (TzTransactionType)TransactionTypeFID; }
            set { TransactionTypeFID = (int)value; }
        }

        public void AddPosting(Posting p)
        {
            p.TransactionFID = ID;
            Postings.Add(p);
        }

        public override void Reset()
        {
            warningDocNum = false;
            warningDocNumLess = false;
            IsConfirmed = true;
            // Postings is replaced before base.Reset because that reset assigns ID through this
            // class's setter. The setter's loop would throw on a null list; on the new empty list
            // it does nothing.
            Postings = new List<Posting>();
            base.Reset();
            // Set after base.Reset, so a reset transaction is Compound and TransactionTypeFID
            // holds that value.
            TransactionType = TzTransactionType.Compound;
        }

        public override string ToString()
        {
            return DocNum.ToString() ?? "";
        }
    }
}
