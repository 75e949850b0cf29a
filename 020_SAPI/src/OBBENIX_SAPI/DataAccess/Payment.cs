namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Represents a payment in OBBENIX.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8DB18A77-9D1A-4AB4-8A55-3FD4104356D3")]
    [ComVisible(true)]
    public class Payment : TzDataRow, IPayment
    {
        private Transaction transaction = new Transaction();

        private DataRowList<PaymentDetail> paymentDetails = new DataRowList<PaymentDetail>();

        internal Transaction TransactionRow
        {
            get { return this.transaction; }
        }

        /// <summary>
        ///   Gets or sets the person role of the payment (debtor/creditor).
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this[TzPaymentFilter.PersonRoleFID].IntValue; }
            set { this[TzPaymentFilter.PersonRoleFID].Value = (int)value; }
        }

        /// <summary>
        ///   Gets or sets the payment transaction type of the payment.
        /// </summary>
        public TzPaymentTransactionType PaymentTransactionType
        {
            get { return (TzPaymentTransactionType)this[TzPaymentFilter.PaymentTransactionTypeFID].IntValue; }
            set { this[TzPaymentFilter.PaymentTransactionTypeFID].Value = (int)value; }
        }

        /// <summary>
        ///   Initializes a new instance of the Payment class.
        /// </summary>
        public Payment()
            : base(TzTable.Payment)
        {
            this.transaction.TransactionType = TzTransactionType.SinglePayment;
            this.PaymentTransactionType = TzPaymentTransactionType.Internal;

            this.transaction[TzTransactionFilter.PaymentTransactionDate].Value = DateTime.Now;
            this.transaction[TzTransactionFilter.TransactionDate].Value = DateTime.Today;
        }

        /// <summary>
        ///   Sets the internal state of the TzObject to its default value.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.transaction.Reset();
            this.paymentDetails.Clear();
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.transaction.DocNum + " - " + this.Text;
        }

        /// <summary>
        ///   Gets or sets the ID of the object.
        /// </summary>
        public new Guid ID
        {
            get { return base.Guid; }
            set { base.Guid = value; }
        }

        /// <summary>
        ///   Gets or sets the Gl account used to pay this invoice.
        /// </summary>
        public int AccountFID
        {
            get { return this[TzPaymentFilter.AccountFID].IntValue; }
            set { this[TzPaymentFilter.AccountFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the party who is paying/receiving the payment.
        /// </summary>
        public int PartyFID
        {
            get { return this[TzPaymentFilter.PartyFID].IntValue; }
            set { this[TzPaymentFilter.PartyFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the person role of the payment.
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPaymentFilter.PersonRoleFID].IntValue; }
            set { this[TzPaymentFilter.PersonRoleFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the text which describes the payment.
        /// </summary>
        public string Text
        {
            get { return this[TzPaymentFilter.Text].StringValue; }
            set { this[TzPaymentFilter.Text].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the payment transaction type.
        /// </summary>
        public int PaymentTransactionTypeFID
        {
            get { return this[TzPaymentFilter.PaymentTransactionTypeFID].IntValue; }
            set { this[TzPaymentFilter.PaymentTransactionTypeFID].Value = value; }
        }

        /// <summary>
        ///   Gets the total amount of the payment in local currency.
        /// </summary>
        public decimal Amount
        {
            get { return this[TzPaymentFilter.Amount].DecimalValue; }
        }

        /// <summary>
        ///   Gets the total amount of the payment in foreign currency.
        /// </summary>
        public decimal AmountFC
        {
            get { return this[TzPaymentFilter.AmountFC].DecimalValue; }
        }

        /// <summary>
        ///   Gets or sets the exchange rate of the payment.
        /// </summary>
        public decimal PaymentRate
        {
            get { return this[TzPaymentFilter.PaymentRate].DecimalValue; }
            set { this[TzPaymentFilter.PaymentRate].Value = value; }
        }

        /// <summary>
        ///   Gets the payment number in OBBENIX.
        /// </summary>
        public int PaymentNum
        {
            get { return this[TzPaymentFrnFilter.PaymentNum].IntValue; }
        }

        /// <summary>
        ///   Gets the account code from the gl account.
        /// </summary>
        public string AccountCode
        {
            get { return this[TzPaymentFrnFilter.AccountCode].StringValue; }
        }

        /// <summary>
        ///   Gets the name from the gl account.
        /// </summary>
        public string AccountName
        {
            get { return this[TzPaymentFrnFilter.AccountName].StringValue; }
        }

        /// <summary>
        ///   Gets the code of the currency.
        /// </summary>
        public string CurrencyCode
        {
            get { return this[TzPaymentFrnFilter.CurrencyCode].StringValue; }
        }

        /// <summary>
        ///   Gets the currency id of the currency used to pay this invoice.
        /// </summary>
        public int CurrencyFID
        {
            get { return this[TzPaymentFrnFilter.CurrencyFID].IntValue; }
        }

        /// <summary>
        ///   Gets the partynumber for the party.
        /// </summary>
        public int PartyNum
        {
            get { return this[TzPaymentFrnFilter.PartyNum].IntValue; }
        }

        /// <summary>
        ///   Gets the party name for the party.
        /// </summary>
        public string PartyName
        {
            get { return this[TzPaymentFrnFilter.PartyName].StringValue; }
        }

        /// <summary>
        ///   Gets the party short name for the party.
        /// </summary>
        public string PartyShortName
        {
            get { return this[TzPaymentFrnFilter.PartyShortName].StringValue; }
        }

        /// <summary>
        ///   Gets the free party number for the party.
        /// </summary>
        public string FreePartyNum
        {
            get { return this[TzPaymentFrnFilter.FreePartyNum].StringValue; }
        }

        /// <summary>
        ///   Gets the number of invoices related.
        /// </summary>
        public int InvoiceCount
        {
            get { return this[TzPaymentFrnFilter.InvoiceCount].IntValue; }
        }

        /// <summary>
        ///   Gets the transaction row.
        /// </summary>
        public Transaction Transaction
        {
            get { return this.transaction; }
        }

        /// <summary>
        ///   Gets the details table
        /// </summary>
        public DataRowList<PaymentDetail> PaymentDetails
        {
            get { return this.paymentDetails; }
        }

        /// <summary>
        ///   Gets a value indicating whether or not the payment is deleted.
        /// </summary>
        /// <value>True if deleted, false if not.</value>
        public bool IsDeleted
        {
            get { return this[TzPaymentFrnFilter.IsDeleted].BooleanValue; }
        }

        /// <summary>
        ///   Pay an invoice.
        /// </summary>
        /// <param name="invoice">
        ///   The invoice which should be paid.
        /// </param>
        /// <remarks>
        ///   <para>
        ///     All the discount and writeoff for the invoice is forfeited and
        ///     the whole balance amount will be paid.
        ///   </para>
        /// </remarks>
        /// <returns>
        ///   The method returns 0 if no error was reported, otherwise the
        ///   code for the error is returned.
        /// </returns>
        public TzCommandError PayInvoice(Invoice invoice)
        {
            return this.PayInvoiceCustom(invoice, invoice.Balance, invoice.BalanceFC, 0m, 0m);
        }

        /// <summary>
        ///   Pay an invoice with custom discount and writeoff.
        /// </summary>
        /// <param name="invoice">
        ///   Invoice to pay.
        /// </param>
        /// <param name="payAmount">
        ///   Amound to pay.
        /// </param>
        /// <param name="payAmountFC">
        ///   Amount to pay in foreign currency.
        /// </param>
        /// <param name="discount">
        ///   The discount to use.
        /// </param>
        /// <param name="writeOff">
        ///   The writeoff amount.
        /// </param>
        /// <returns>
        ///   The method returns 0 if no error was reported, otherwise the
        ///   code for the error is returned.
        /// </returns>
        public TzCommandError PayInvoiceCustom(Invoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
            PaymentDetail paymentDetail = new PaymentDetail();
            paymentDetail.Invoice = invoice;
            paymentDetail.PayAmountFC = payAmountFC;
            paymentDetail.PayAmount = payAmount;
            paymentDetail.Discount = discount;
            paymentDetail.WriteOff = writeOff;

            return this.PayCore(paymentDetail);
        }

        private TzCommandError PayCore(PaymentDetail paymentDetail)
        {
            if (this.PartyFID == -1)
            {
                this.PartyFID = paymentDetail.Invoice.PartyFID;
                this.PersonRoleFID = paymentDetail.Invoice.PersonRoleFID;
            }

            if (this.PartyFID != paymentDetail.Invoice.PartyFID)
            {
                return TzCommandError.RC_APIDATA_DIFF_VENDOR;
            }

            if (this.PersonRoleFID != paymentDetail.Invoice.PersonRoleFID)
            {
                return TzCommandError.RC_APIDATA_NORM_GIRO;
            }

            foreach (var payment in this.PaymentDetails)
            {
                if (payment.InvoiceFID == paymentDetail.InvoiceFID)
                {
                    return TzCommandError.RC_APIDATA_INVOICE_ALREADY_IN_PAYMENT;
                }
            }

            paymentDetail.PaymentFID = this.ID;

            this.PaymentDetails.Add(paymentDetail);

            return TzCommandError.Success;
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
            return (int)this.PayInvoiceCustom(invoice as Invoice, invoice.Balance, invoice.BalanceFC, 0m, 0m);
        }

        int IPayment.PayInvoiceCustom(IInvoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
            return (int)this.PayInvoiceCustom(invoice as Invoice, payAmount, payAmountFC, discount, writeOff);
        }
    }
}
