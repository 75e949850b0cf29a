/*
 * Represents a booking transaction row together with an in-memory list of its postings. The
 * transaction's Guid serves as its ID, and every posting's TransactionFID is kept equal to it.
 * AddPosting stamps each posting as it is added, and setting ID re-stamps every posting already in
 * the list. Reset clears the posting list after resetting the row, and both Postings properties
 * hand out the same list instance.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    [Guid("DD19CAB1-DBB1-4533-9D91-508DC2AD1E1C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Transaction : TzDataRow, ITransaction
    {
        public bool existChanges = false;

        /// <summary>
        /// Reads and writes the same column as TransactionTypeFID, cast to and from
        /// TzTransactionType.
        /// </summary>
        public TzTransactionType TransactionType
        {
            get { return (TzTransactionType)this[TzTransactionFilter.transactionTypeFID].IntValue; }
            set { this[TzTransactionFilter.transactionTypeFID].Value = (int)value; }
        }

        private DataRowList<Posting> postingList = new DataRowList<Posting>();

        public Transaction()
            : base(TzTable.Transaction)
        {
            // A new transaction starts with type id 2 and with both document number warning flags
            // false.
            this.TransactionTypeFID = 2;
            this[TzTransactionFrnFilter.warningDocNum].Value = false;
            this[TzTransactionFrnFilter.warningDocNumLess].Value = false;
        }

        public void AddPosting(Posting p)
        {
            // The posting is stamped with the current ID before it joins the list; if ID changes
            // later, the ID setter updates it again.
            p.TransactionFID = this.ID;
            this.Postings.Add(p);
        }

        /// <summary>
        /// Die Entity mit den Default-Werten neu initialisieren.
        /// </summary>
        public override void Reset()
        {
            // The base reset runs first and the postings are dropped afterwards, so a reset
            // transaction has no postings left.
            base.Reset();
            this.Postings.Clear();
        }

        public override string ToString()
        {
            // Shows the transaction by its document number.
            return DocNum.ToString() ?? "";
        }

        #region ITransaction Members

        public Guid ID
        {
            get { return this.Guid; }
            set
            {
                // The new Guid is stored before the loop, so each posting receives the value just
                // set, including postings added before the change.
                this.Guid = value;
                foreach (Posting p in this.postingList)
                {
                    ((IPosting)p).TransactionFID = this.ID;
                }
            }
        }

        public int FiscalYearFID
        {
            get { return this[TzTransactionFilter.fiscalYearFID].IntValue; }
            set { this[TzTransactionFilter.fiscalYearFID].Value = value; }
        }

        public int UserFID
        {
            get { return this[TzTransactionFilter.userFID].IntValue; }
            set { this[TzTransactionFilter.userFID].Value = value; }
        }

        public int TransactionTypeFID
        {
            get { return this[TzTransactionFilter.transactionTypeFID].IntValue; }
            set { this[TzTransactionFilter.transactionTypeFID].Value = value; }
        }

        public string DocType
        {
            get { return this[TzTransactionFilter.docType].StringValue; }
            set { this[TzTransactionFilter.docType].Value = value; }
        }

        public int DocNum
        {
            get { return this[TzTransactionFilter.docNum].IntValue; }
            set { this[TzTransactionFilter.docNum].Value = value; }
        }

        public DateTime DocDate
        {
            get { return this[TzTransactionFilter.docDate].DateValue; }
            // Only the date part is stored, so a value with a time of day is saved as midnight of
            // that day.
            set { this[TzTransactionFilter.docDate].Value = value.Date; }
        }

        /// <summary>
        /// Kennung der Buchung im Kontoauszug (camt), aus dem die Buchung entstand
        /// </summary>
        public string RawId
        {
            get { return this[TzTransactionFilter.rawId].StringTrimValue; }
            // A null value is stored as an empty string.
            set { this[TzTransactionFilter.rawId].Value = value ?? string.Empty; }
        }

        public DateTime ModifyDate
        {
            get { return this[TzTransactionFilter.modifyDate].DateTimeValue; }
            set { this[TzTransactionFilter.modifyDate].Value = value; }
        }

        public bool IsConfirmed
        {
            get { return this[TzTransactionFilter.isConfirmed].BooleanValue; }
            set { this[TzTransactionFilter.isConfirmed].Value = value; }
        }

        public int NumRangeFID
        {
            // Read and written through the TzTransactionFrnFilter key set, like the two warning
            // flags set in the constructor.
            get { return this[TzTransactionFrnFilter.numRangeFID].IntValue; }
            set { this[TzTransactionFrnFilter.numRangeFID].Value = value; }
        }
        public bool HasDocument
        {
            get
            {
                return this[TzTransactionFilter.hasDocument].BooleanValue;
            }
            set
            {
                this[TzTransactionFilter.hasDocument].Value = value;
            }
        }

        /// <summary>
        /// Read-only here; nothing in this class sets it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this[TzTransactionFilter.isDeleted].BooleanValue;
            }
        }
        /// <summary>
        /// Exposed here as a typed list and through ITransaction as IData; both return the same
        /// list object, so a change made through either is seen by the other.
        /// </summary>
        public DataRowList<Posting> Postings
        {
            get { return postingList; }
        }

        IData ITransaction.Postings
        {
            get { return this.postingList; }
        }
        #endregion
    }
}
