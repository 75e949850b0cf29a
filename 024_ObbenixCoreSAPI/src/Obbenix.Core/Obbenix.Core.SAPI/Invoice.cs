/*
 * Wraps an invoice row for COM and pairs it with a Transaction row and a list of payment postings.
 * The constructor marks the transaction as an invoice transaction and stamps its modify and
 * document dates. Several setters also push values into the transaction: ID sets both Guids, and
 * InvoiceDate fills an unset document date. TotalAmount, TotalAmountFC and ExchangeRate copy into
 * the first posting when one exists. Reset resets the row, the payment postings and the
 * transaction together.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;

    using IxtaVik;

    [
        ComVisible(true),
        Guid("07E6C922-E49A-434c-A129-BA95C6AE8079"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class Invoice : TzDataRow, IInvoice
    {
        public Transaction TransactionRow
        {
            get { return transaction; }
        }
        /// <summary>
        /// Being internal, this field is reachable from anywhere in the assembly. TransactionRow,
        /// Transaction and IInvoice.Transaction all return this same instance.
        /// </summary>
        internal Transaction transaction = new Transaction();
        /// <summary>
        /// PaymentPostings returns this list as the typed list, and IInvoice.PaymentPostings
        /// returns it as IData.
        /// </summary>
        private DataRowList<Posting> paymentPostingList = new DataRowList<Posting>();

        public Invoice()
            : base(TzTable.Invoice)
        {
            // The type is stored as the enum's int value.
            this.transaction[TzTransactionFilter.transactionTypeFID].Value = (int)TzTransactionType.Invoice;
            // modifyDate gets the full current time, while docDate gets today's date at midnight.
            this.transaction[TzTransactionFilter.modifyDate].Value = DateTime.Now;
            this.transaction[TzTransactionFilter.docDate].Value = DateTime.Today;
        }

        public override void Reset()
        {
            base.Reset();
            // Clears the list in place, so references already taken through PaymentPostings see
            // the empty list.
            this.PaymentPostings.Clear();
            this.TransactionRow.Reset();
        }

        public override string ToString()
        { return this.InvoiceNum + " - " + this.Text; }

        #region IInvoice Members

        public Guid ID
        {
            // The setter keeps the invoice and its transaction on one ID; assigning this.Guid
            // directly would leave the transaction on its own value.
            get { return this.Guid; }
            set
            {
                this.Guid = value;
                this.transaction.ID = value;
            }
        }

        public int AuthorizerFID
        {
            get { return this[TzInvoiceFilter.authorizerFID].IntValue; }
            set { this[TzInvoiceFilter.authorizerFID].Value = value; }
        }
        public int PartyFID
        {
            get { return this[TzInvoiceFilter.partyFID].IntValue; }
            set { this[TzInvoiceFilter.partyFID].Value = value; }
        }
        public int PayMethodFID
        {
            get { return this[TzInvoiceFilter.payMethodFID].IntValue; }
            set { this[TzInvoiceFilter.payMethodFID].Value = value; }
        }
        public int PayTermFID
        {
            get { return this[TzInvoiceFilter.payTermFID].IntValue; }
            set { this[TzInvoiceFilter.payTermFID].Value = value; }
        }
        public int VatFID
        {
            get { return this[TzInvoiceFilter.vatFID].IntValue; }
            set { this[TzInvoiceFilter.vatFID].Value = value; }
        }
        public int PersonRoleFID
        {
            get { return this[TzInvoiceFilter.personRoleFID].IntValue; }
            set { this[TzInvoiceFilter.personRoleFID].Value = value; }
        }
        /// <summary>
        /// PersonRole and PersonRoleFID share one column: PersonRole casts it to TzPersonRole,
        /// while PersonRoleFID reads it as an int.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this[TzInvoiceFilter.personRoleFID].IntValue; }
            set { this[TzInvoiceFilter.personRoleFID].Value = (int)value; }
        }
        public DateTime InvoiceDate
        {
            get { return this[TzInvoiceFilter.invoiceDate].DateValue; }
            set
            {
                // Only the date part is kept; for example, a value at 15:30 is stored at midnight
                // of the same day.
                this[TzInvoiceFilter.invoiceDate].Value = value.Date;
                // Copies the date to the transaction only while its DocDate still equals the SQL
                // minimum date, so a document date already set is not overwritten.
                if (this.Transaction.DocDate == TzDataColumn.SqlMinDateTime.Date)
                    this.Transaction.DocDate = value.Date;
            }
        }
        public DateTime DueDate
        {
            get { return this[TzInvoiceFilter.dueDate].DateValue; }
            set { this[TzInvoiceFilter.dueDate].Value = value; }
        }
        public DateTime ModifyDate
        {
            get { return this[TzInvoiceFilter.modifyDate].DateTimeValue; }
            set { this[TzInvoiceFilter.modifyDate].Value = value; }
        }
        public int InvoiceNum
        {
            get { return this[TzInvoiceFilter.invoiceNum].IntValue; }
            set { this[TzInvoiceFilter.invoiceNum].Value = value; }
        }
        public int ReminderLevel
        {
            get { return this[TzInvoiceFilter.reminderLevel].IntValue; }
            set { this[TzInvoiceFilter.reminderLevel].Value = value; }
        }
        public string FreeInvoiceNum
        {
            get { return this[TzInvoiceFilter.freeInvoiceNum].StringValue; }
            set { this[TzInvoiceFilter.freeInvoiceNum].Value = value; }
        }
        public string Text
        {
            get { return this[TzInvoiceFilter.text].StringValue; }
            set { this[TzInvoiceFilter.text].Value = value; }
        }
        public string PayslipCode
        {
            get { return this[TzInvoiceFilter.payslipCode].StringValue; }
            set { this[TzInvoiceFilter.payslipCode].Value = value; }
        }
        public decimal TotalAmount
        {
            get { return this[TzInvoiceFilter.totalAmount].DecimalValue; }
            set
            {
                this[TzInvoiceFilter.totalAmount].Value = value;
                // Only the first posting follows the total, and any other postings keep their
                // amounts. With no postings, the value is stored only in the invoice row, so a
                // posting added later does not pick it up here.
                if (this.Transaction.Postings.Count > 0)
                    this.Transaction.Postings[0].Amount = value;
            }
        }
        public decimal TotalAmountFC
        {
            get { return this[TzInvoiceFilter.totalAmountFC].DecimalValue; }
            set
            {
                // Same first-posting rule as TotalAmount, applied to the foreign-currency amount.
                this[TzInvoiceFilter.totalAmountFC].Value = value;
                if (this.Transaction.Postings.Count > 0)
                    this.Transaction.Postings[0].FcAmount = value;
            }
        }
        public decimal ExchangeRate
        {
            get { return this[TzInvoiceFilter.exchangeRate].DecimalValue; }
            set
            {
                // Same first-posting rule as TotalAmount, applied to the exchange rate.
                this[TzInvoiceFilter.exchangeRate].Value = value;
                if (this.Transaction.Postings.Count > 0)
                    this.Transaction.Postings[0].ExchangeRate = value;
            }
        }
        public bool IsAuthorized
        {
            get { return this[TzInvoiceFilter.isAuthorized].BooleanValue; }
            set { this[TzInvoiceFilter.isAuthorized].Value = value; }
        }
        public bool NoReminders
        {
            get { return this[TzInvoiceFilter.noReminders].BooleanValue; }
            set { this[TzInvoiceFilter.noReminders].Value = value; }
        }
        public string Remarks
        {
            get { return this[TzInvoiceFilter.remarks].StringTrimValue; }
            set { this[TzInvoiceFilter.remarks].Value = value; }
        }
        /// <summary>
        /// These Frn-filter properties have getters only, so this class reads their columns but
        /// never writes them.
        /// </summary>
        public int PartyNum { get { return this[TzInvoiceFrnFilter.partyNum].IntValue; } }
        public string PartyName { get { return this[TzInvoiceFrnFilter.partyName].StringTrimValue; } }
        public string PartyShortName { get { return this[TzInvoiceFrnFilter.partyShortName].StringTrimValue; } }
        public string PayTermCode { get { return this[TzInvoiceFrnFilter.payTermCode].StringValue; } }
        public string AccountCode { get { return this[TzInvoiceFrnFilter.accountCode].StringValue; } }
        public string CurrencyCode { get { return this[TzInvoiceFrnFilter.currencyCode].StringValue; } }
        public decimal Balance { get { return this[TzInvoiceFrnFilter.balance].DecimalValue; } }
        public decimal BalanceFC { get { return this[TzInvoiceFrnFilter.balanceFC].DecimalValue; } }
        public string BarCode
        {
            get { return this[TzInvoiceFilter.barCode].StringValue; }
            set { this[TzInvoiceFilter.barCode].Value = value; }
        }
        public bool HasDocument
        {
            get { return this[TzInvoiceFilter.hasDocument].BooleanValue; }
            set { this[TzInvoiceFilter.hasDocument].Value = value; }
        }
        /// <summary>
        /// CurrentReminderLevel reads the currentReminder column and CurrentReminderDate reads the
        /// lastReminderDate column; both are getter-only.
        /// </summary>
        public int CurrentReminderLevel { get { return this[TzInvoiceFrnFilter.currentReminder].IntValue; } }
        public DateTime CurrentReminderDate { get { return this[TzInvoiceFrnFilter.lastReminderDate].DateValue; } }

        /// <summary>
        /// Getter only; this class offers no way to set the deleted flag.
        /// </summary>
        public bool IsDeleted { get { return this[TzInvoiceFilter.isDeleted].BooleanValue; } }

        public DataRowList<Posting> PaymentPostings { get { return paymentPostingList; } }
        public Transaction Transaction { get { return this.transaction; } }

        /// <summary>
        /// The explicit members hand COM the same transaction and list as the public properties,
        /// typed as interfaces.
        /// </summary>
        ITransaction IInvoice.Transaction { get { return this.transaction; } }
        IData IInvoice.PaymentPostings { get { return this.paymentPostingList; } }
        #endregion
    }
}
