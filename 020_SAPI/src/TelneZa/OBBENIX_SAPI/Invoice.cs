/*
 * Represents an invoice row exposed to COM, together with the booking transaction it owns and a
 * list of payment postings. The constructor prepares the transaction with a document type, a
 * creation time and today's document date. Several setters keep the transaction in step with the
 * invoice: setting ID gives both the same Guid, setting InvoiceDate fills a document date still at
 * its minimum, and the amount and exchange rate setters are copied onto the first posting.
 * Properties from the TzInvoiceFrnFilter column set, plus IsDeleted, have no setters. Reset clears
 * the invoice, its payment postings and its transaction together.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Invoice.
    /// </summary>
    [Guid("07E6C922-E49A-434c-A129-BA95C6AE8079"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Invoice : TzDataRow, IInvoice
    {
        /// <summary>
        /// Internal so other classes in the assembly can reach it directly; Transaction,
        /// TransactionRow and IInvoice.Transaction all return this one instance.
        /// </summary>
        internal Transaction transaction = new Transaction();
        private DataRowList<Posting> paymentPostingList = new DataRowList<Posting>();

        /// <summary>
        /// PersonRole and PersonRoleFID read and write the same column, one as the TzPersonRole
        /// enum and one as its integer value.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this[TzInvoiceFilter.PersonRole].IntValue; }
            set { this[TzInvoiceFilter.PersonRole].Value = (int)value; }
        }

        public Invoice() : base(TzTable.Invoice)
        {
            // The document type is fixed to 3 for every new invoice; CreateDate takes the full
            // current time, while DocDate takes only today's date.
            transaction[TzTransactionFilter.DocTypeFID].Value = 3;
            transaction[TzTransactionFilter.CreateDate].Value = DateTime.Now;
            transaction[TzTransactionFilter.DocDate].Value = DateTime.Today;
        }

        public override void Reset()
        {
            base.Reset();
            PaymentPostings.Clear();
            // Nothing is replaced, so references held to PaymentPostings or to the Transaction
            // stay valid after the call.
            TransactionRow.Reset();
        }

        public Transaction TransactionRow
        {
            get { return transaction; }
        }

        public override string ToString()
        {
            // For InvoiceNum 17 and Text "Rent" this gives "17 - Rent".
            return InvoiceNum.ToString() + " - " + Text;
        }

        public Guid ID 
        { 
            get { return base.Guid; } 
            // Writes the Guid to the invoice row and to the transaction so both records share one
            // key; setting base.Guid alone would leave the transaction with its old ID.
            set { base.Guid = value; transaction.ID = value; } 
        } 
        
        public int AuthorizerFID 
        {
            get { return this[TzInvoiceFilter.AuthorizerFID].IntValue; }
            set { this[TzInvoiceFilter.AuthorizerFID].Value = value; }
        }
        
        public int PartyFID 
        {
            get { return this[TzInvoiceFilter.PartyFID].IntValue; }
            set { this[TzInvoiceFilter.PartyFID].Value = value; }
        }
        
        public int PayMethodFID 
        {
            get { return this[TzInvoiceFilter.PayMethodFID].IntValue; }
            set { this[TzInvoiceFilter.PayMethodFID].Value = value; }
        }
        
        public int PayTermFID 
        {
            get { return this[TzInvoiceFilter.PayTermFID].IntValue; }
            set { this[TzInvoiceFilter.PayTermFID].Value = value; }
        }
        
        public int VatFID 
        {
            get { return this[TzInvoiceFilter.VatFID].IntValue; }
            set { this[TzInvoiceFilter.VatFID].Value = value; }
        }
        
        public int PersonRoleFID 
        {
            get { return this[TzInvoiceFilter.PersonRole].IntValue; }
            set { this[TzInvoiceFilter.PersonRole].Value = value; }
        }
        
        public DateTime InvoiceDate 
        {
            get { return this[TzInvoiceFilter.InvoiceDate].DateValue; }
            // Stores only the date part, so any time of day passed in is dropped. The document
            // date is copied only while it still equals the SQL minimum date, so a document date
            // set earlier is never overwritten; when it is copied, both end up holding the same
            // date.
            set { this[TzInvoiceFilter.InvoiceDate].Value = value.Date;
                if(Transaction.DocDate == TzDataColumn.SqlMinDateTime.Date) Transaction.DocDate = value.Date;
        }
}

        
        public DateTime DueDate 
        {
            get { return this[TzInvoiceFilter.DueDate].DateValue; }
            set { this[TzInvoiceFilter.DueDate].Value = value; }
        }
        
        public DateTime ModifyDate
        {
            get { return this[TzInvoiceFilter.ModifyDate].DateTimeValue; }
            set { this[TzInvoiceFilter.ModifyDate].Value = value; }
        }

        public int InvoiceNum 
        {
            get { return this[TzInvoiceFilter.InvoiceNum].IntValue; }
            set { this[TzInvoiceFilter.InvoiceNum].Value = value; }
        }
        
        public int ReminderLevel 
        {
            get { return this[TzInvoiceFilter.ReminderLevel].IntValue; }
            set { this[TzInvoiceFilter.ReminderLevel].Value = value; }
        }
        
        public string FreeInvoiceNum 
        {
            get { return this[TzInvoiceFilter.FreeInvoiceNum].StringValue; }
            set { this[TzInvoiceFilter.FreeInvoiceNum].Value = value; }
        }
        
        public string Text 
        {
            get { return this[TzInvoiceFilter.Text].StringValue; }
            set { this[TzInvoiceFilter.Text].Value = value; }
        }
        
        public string PayslipCode 
        {
            get { return this[TzInvoiceFilter.PayslipCode].StringValue; }
            set { this[TzInvoiceFilter.PayslipCode].Value = value; }
        }
        
        public decimal TotalAmount 
        {
            get { return this[TzInvoiceFilter.TotalAmount].DecimalValue; }
            // Only the first posting is updated, and only if there is one; with zero postings just
            // the invoice column changes. Setting 250 with three postings makes Postings[0].Amount
            // 250 and leaves the other two as they were.
            set { this[TzInvoiceFilter.TotalAmount].Value = value; 
                  if (Transaction.Postings.Count>0)Transaction.Postings[0].Amount = value;}
        }
        
        public decimal TotalAmountFC 
        {
            get { return this[TzInvoiceFilter.TotalAmountFC].DecimalValue; }
            set { this[TzInvoiceFilter.TotalAmountFC].Value = value;
                  // Same mirroring as TotalAmount, onto the first posting's FcAmount.
                  if (Transaction.Postings.Count>0)Transaction.Postings[0].FcAmount = value;}
        }
        
        public decimal ExchangeRate 
        {
            get { return this[TzInvoiceFilter.ExchangeRate].DecimalValue; }
            set { this[TzInvoiceFilter.ExchangeRate].Value = value;
                  // Same mirroring onto the first posting's ExchangeRate; the other postings keep
                  // their rates.
                  if (Transaction.Postings.Count>0)Transaction.Postings[0].ExchangeRate = value;}
        }
        
        public bool IsAuthorized 
        {
            get { return this[TzInvoiceFilter.IsAuthorized].BooleanValue; }
            set { this[TzInvoiceFilter.IsAuthorized].Value = value; }
        }
        
        public bool NoReminders 
        {
            get { return this[TzInvoiceFilter.NoReminders].BooleanValue; }
            set { this[TzInvoiceFilter.NoReminders].Value = value; }
        }

        public string Remarks 
        {
            get { return this[TzInvoiceFilter.Remarks].StringTrimValue; }
            set { this[TzInvoiceFilter.Remarks].Value = value; }
        }
        
        public int PartyNum 
        {
            // This and the following read-only properties come from the TzInvoiceFrnFilter column
            // set and have no setters, so callers can only read them.
            get { return this[TzInvoiceFrnFilter.PartyNum].IntValue; }
        }
        
        public string PartyName 
        {
            get { return this[TzInvoiceFrnFilter.PartyName].StringTrimValue; }
        }
        
        public string PartyShortName
        {
            get { return this[TzInvoiceFrnFilter.PartyShortName].StringTrimValue; }
        }
        
        public string PayTermCode 
        {
            get { return this[TzInvoiceFrnFilter.PayTermCode].StringValue; }
        }
        
        public string AccountCode 
        {
            get { return this[TzInvoiceFrnFilter.AccountCode].StringValue; }
        }
        
        public string CurrencyCode 
        {
            get { return this[TzInvoiceFrnFilter.CurrencyCode].StringValue; }
        }
        
        public decimal Balance
        {
            get { return this[TzInvoiceFrnFilter.Balance].DecimalValue; }
        }
        
        public decimal BalanceFC 
        {
            get { return this[TzInvoiceFrnFilter.BalanceFC].DecimalValue; }
        }

        public string BarCode 
        {
            get { return this[TzInvoiceFilter.BarCode].StringValue; }
            set { this[TzInvoiceFilter.BarCode].Value = value; }
        }
        
        public bool HasDocument 
        {
            get { return this[TzInvoiceFilter.HasDocument].BooleanValue; }
            set { this[TzInvoiceFilter.HasDocument].Value = value; }
        }
        
        public int CurrentReminderLevel 
        {
            get { return this[TzInvoiceFrnFilter.CurrentReminderLevel].IntValue; }
        }
        
        public DateTime CurrentReminderDate 
        {
            get { return this[TzInvoiceFrnFilter.CurrentReminderDate].DateValue; }
        }
        
        public bool IsDeleted 
        {
            // No setter is offered, so the deleted flag cannot be changed through this class.
            get { return this[TzInvoiceFilter.IsDeleted].BooleanValue; }
        }
        
        public DataRowList<Posting> PaymentPostings 
        {
            get { return paymentPostingList; }
        }
        
        public Transaction Transaction 
        {
            get { return transaction; }
        }

        ITransaction IInvoice.Transaction { get { return transaction; } }
        /// <summary>
        /// COM callers see the payment postings only through IData.
        /// </summary>
        IData IInvoice.PaymentPostings { get { return paymentPostingList; } }
    }
}
