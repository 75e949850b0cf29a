/*
 * Models a payment row that owns one Transaction row and a list of PaymentDetail rows, each detail
 * tying one invoice to the payment. The constructor primes the transaction with the payment type
 * and dates, and Reset clears the row, the transaction and the detail list together. Invoices are
 * added through PayInvoice or PayInvoiceCustom, which build a detail and hand it to PayCore.
 * PayCore adopts the first invoice's party and role, rejects mismatches and duplicates, and stamps
 * the detail with this payment's ID.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("8DB18A77-9D1A-4ab4-8A55-3FD4104356D3")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Payment : TzDataRow, IPayment
    {
        #region members
        /// <summary>
        /// Created with the payment and never reassigned here; TransactionRow, Transaction and the
        /// ITransaction view all return this one instance.
        /// </summary>
        Transaction transaction = new Transaction();
        /// <summary>
        /// Details accepted by PayCore land here; the list object is never replaced, so Reset
        /// empties it in place.
        /// </summary>
        DataRowList<PaymentDetail> paymentDetails = new DataRowList<PaymentDetail>();
        #endregion

        internal Transaction TransactionRow { get { return transaction; } }

        public TzPersonRole PersonRole
        {
            // Reads the same personRoleFID cell as PersonRoleFID, cast to the enum without a range
            // check.
            get { return (TzPersonRole)this[TzPaymentFilter.personRoleFID].IntValue; }
            set { this[TzPaymentFilter.personRoleFID].Value = (int)value; }
        }
        public TzPaymentTransactionType PaymentTransactionType
        {
            get { return (TzPaymentTransactionType)this[TzPaymentFilter.paymentTransactionTypeFID].IntValue; }
            set { this[TzPaymentFilter.paymentTransactionTypeFID].Value = (int)value; }
        }

        public Payment() : base(TzTable.Payment)
        {
            //Initialize Transaction
            this.transaction.TransactionType = TzTransactionType.Payment;
            // New payments default to Manual until a caller sets another type.
            this.PaymentTransactionType = TzPaymentTransactionType.Manual; 
            // modifyDate takes the current clock time while docDate gets today's date with no time
            // part, both on the owned transaction.
            this.transaction[TzTransactionFilter.modifyDate].Value = DateTime.Now;
            this.transaction[TzTransactionFilter.docDate].Value = DateTime.Today;
        }

        public override void Reset()
        {
            base.Reset();
            transaction.Reset();
            paymentDetails.Clear();
        }

        public override string ToString()
        {
            // Combines the transaction's DocNum with Text; DocNum 15 and Text "Rent" give "15 -
            // Rent".
            return transaction.DocNum.ToString() + " - " + Text;
        }

        #region IPayment members

        public Guid ID
        {
            // Maps onto the row's Guid, which PayCore copies by value into each detail's
            // PaymentFID, so changing ID after details are added leaves their PaymentFID as it
            // was.
            get { return Guid; }
            set { Guid = value; }
        }

        public int AccountFID
        {
            get { return this[TzPaymentFilter.accountFID].IntValue; }
            set { this[TzPaymentFilter.accountFID].Value = value; }
        }

        public int PartyFID
        {
            get { return this[TzPaymentFilter.partyFID].IntValue; }
            set { this[TzPaymentFilter.partyFID].Value = value; }
        }

        public int PersonRoleFID
        {
            get { return this[TzPaymentFilter.personRoleFID].IntValue; }
            set { this[TzPaymentFilter.personRoleFID].Value = value; }
        }

        public string Text
        {
            get { return this[TzPaymentFilter.text].StringValue; }
            set { this[TzPaymentFilter.text].Value = value; }
        }

        public int PaymentTransactionTypeFID
        {
            get { return this[TzPaymentFilter.paymentTransactionTypeFID].IntValue; }
            set { this[TzPaymentFilter.paymentTransactionTypeFID].Value = value; }
        }

        public decimal Amount
        {
            // Has no setter here, and adding details through PayCore doesn't update this cell.
            get { return this[TzPaymentFilter.amount].DecimalValue; }
        }

        public decimal AmountFC
        {
            get { return this[TzPaymentFilter.fcAmount].DecimalValue; }
        }

        public decimal PaymentRate
        {
            get { return this[TzPaymentFilter.paymentRate].DecimalValue; }
            set { this[TzPaymentFilter.paymentRate].Value = value; }
        }

        public int PaymentNum
        {
            // These TzPaymentFrnFilter values are get-only, read through the same row indexer as
            // the editable columns.
            get { return this[TzPaymentFrnFilter.paymentNum].IntValue; }
        }

        public string AccountCode
        {
            get { return this[TzPaymentFrnFilter.accountCode].StringValue; }
        }

        public string AccountName
        {
            get { return this[TzPaymentFrnFilter.accountName].StringValue; }
        }

        public string CurrencyCode
        {
            get { return this[TzPaymentFrnFilter.currencyCode].StringValue; }
        }

        public int CurrencyFID
        {
            get { return this[TzPaymentFrnFilter.currencyFID].IntValue; }
        }

        public int PartyNum
        {
            get { return this[TzPaymentFrnFilter.partyNum].IntValue; }
        }

        public string PartyName
        {
            get { return this[TzPaymentFrnFilter.partyName].StringValue; }
        }

        public string PartyShortName
        {
            get { return this[TzPaymentFrnFilter.partyShortName].StringValue; }
        }

        public string FreePartyNum
        {
            get { return this[TzPaymentFrnFilter.freePartyNum].StringValue; }
        }

        public int InvoiceCount
        {
            get { return this[TzPaymentFrnFilter.invoiceCount].IntValue; }
        }

        public Transaction Transaction
        {
            get { return transaction; }
        }

        public DataRowList<PaymentDetail> PaymentDetails
        {
            get { return paymentDetails; }
        }

        public bool IsDeleted { get { return this[TzPaymentFrnFilter.isDeleted].BooleanValue; } }
        #endregion

        #region public functions

        //Pay whole balance of an invoices
        public TzCommandError PayInvoice(Invoice invoice)
        {
            // Pays the invoice's full Balance and BalanceFC, with zero discount and zero
            // write-off.
            return PayInvoiceCustom(invoice, invoice.Balance, invoice.BalanceFC, decimal.Zero, decimal.Zero);
        }
        public TzCommandError PayInvoiceCustom(Invoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
            // The detail's Invoice setter imports the invoice and sets InvoiceFID, which PayCore's
            // duplicate check then compares.
            PaymentDetail paymentDetail = new PaymentDetail();
            paymentDetail.Invoice = invoice;
            paymentDetail.PayAmountFC = payAmountFC;
            paymentDetail.PayAmount = payAmount;
            paymentDetail.Discount = discount;
            paymentDetail.WriteOff = writeOff;
            return PayCore(paymentDetail);
        }
        private TzCommandError PayCore(PaymentDetail paymentDetail)
        {
            // A PartyFID of -1 marks an unset party: the first invoice supplies both PartyFID and
            // PersonRoleFID, so the checks below pass for it and bind every later invoice to that
            // party and role.
            if (PartyFID == -1)
            {
                PartyFID = paymentDetail.Invoice.PartyFID;
                PersonRoleFID = paymentDetail.Invoice.PersonRoleFID;
            }
            if (PartyFID != paymentDetail.Invoice.PartyFID)
                return TzCommandError.PAYMENT_INVOICE_PARTY_INVALID;
            if (PersonRoleFID != paymentDetail.Invoice.PersonRoleFID)
                return TzCommandError.PAYMENT_INVOICE_PERSON_ROLE_INVALID;
            // Compares InvoiceFID against each detail already held; paying the same invoice twice
            // returns PAYMENT_INVOICE_ALREDY_IN_PAYMENT and leaves the list unchanged.
            foreach (PaymentDetail detail in PaymentDetails)
            {
                if (detail.InvoiceFID == paymentDetail.InvoiceFID)
                    return TzCommandError.PAYMENT_INVOICE_ALREDY_IN_PAYMENT;
            }
            // Reached only when every check passes, so a rejected invoice adds no detail to the
            // list.
            paymentDetail.PaymentFID = this.ID;
            PaymentDetails.Add(paymentDetail);
            return  TzCommandError.OK;
        }
        ITransaction IPayment.Transaction
        {
            get { return this.transaction; }
        }

        IData IPayment.PaymentDetails
        {
            get { return this.paymentDetails; }
        }

        int IPayment.PayInvoice(IInvoice invoice)
        {
            // COM entry point: converts the IInvoice to the concrete Invoice with as, and returns
            // the error enum through a ushort cast so COM callers get a plain integer code.
            return (ushort)this.PayInvoiceCustom(invoice as Invoice, invoice.Balance, invoice.BalanceFC, decimal.Zero, decimal.Zero);
        }

        int IPayment.PayInvoiceCustom(IInvoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
            return (ushort)this.PayInvoiceCustom(invoice as Invoice, payAmount, payAmountFC, discount, writeOff);
        }
        #endregion
    }
}
