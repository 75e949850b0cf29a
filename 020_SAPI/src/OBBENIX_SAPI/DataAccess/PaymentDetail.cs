namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Represents a payment detail row in OBBENIX.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C9E8B345-F403-4E85-A81D-D913139102A9")]
    [ComVisible(true)]
    public class PaymentDetail : TzDataRow, IPaymentDetail
    {
        internal Invoice invoice = new Invoice();

        /// <summary>
        ///   Initializes a new instance of the PaymentDetail class.
        /// </summary>
        public PaymentDetail()
            : base(TzTable.PaymentDetail)
        {
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.InvoiceFID + " - " + this.Text;
        }

        /// <summary>
        ///   Gets or sets the ID of the payment detail.
        /// </summary>
        public new Guid ID
        {
            get { return base.Guid; }
            set { base.Guid = value; }
        }

        /// <summary>
        ///   Gets or sets the payment belonging to this row.
        /// </summary>
        public Guid PaymentFID
        {
            get { return this[TzPaymentDetailFilter.PaymentFID].GuidValue; }
            set { this[TzPaymentDetailFilter.PaymentFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the invoice being paid with this row.
        /// </summary>
        public Guid InvoiceFID
        {
            get { return this[TzPaymentDetailFilter.InvoiceFID].GuidValue; }
            set { this[TzPaymentDetailFilter.InvoiceFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the description.
        /// </summary>
        public string Text
        {
            get { return this[TzPaymentDetailFilter.Text].StringValue; }
            set { this[TzPaymentDetailFilter.Text].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the amount paid.
        /// </summary>
        public decimal PayAmount
        {
            get { return this[TzPaymentDetailFilter.PayAmount].DecimalValue; }
            set { this[TzPaymentDetailFilter.PayAmount].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the amount paid in foreign currency.
        /// </summary>
        public decimal PayAmountFC
        {
            get { return this[TzPaymentDetailFilter.PayAmountFC].DecimalValue; }
            set { this[TzPaymentDetailFilter.PayAmountFC].Value = value; }
        }

        /// <summary>
        ///   Gets or sets a discount of the paid amount.
        /// </summary>
        public decimal Discount
        {
            get { return this[TzPaymentDetailFilter.Discount].DecimalValue; }
            set { this[TzPaymentDetailFilter.Discount].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the writeoff of the paid amount.
        /// </summary>
        public decimal WriteOff
        {
            get { return this[TzPaymentDetailFilter.WriteOff].DecimalValue; }
            set { this[TzPaymentDetailFilter.WriteOff].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the payment rate.
        /// </summary>
        public decimal PaymentRate
        {
            get { return this[TzPaymentDetailFilter.PaymentRate].DecimalValue; }
            set { this[TzPaymentDetailFilter.PaymentRate].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the invoice to pay with this detail row.
        /// </summary>
        public Invoice InvoiceRow
        {
            get { return this.invoice; }
            set
            {
                if (value != null)
                {
                    this.invoice.Import(value);
                    this.InvoiceFID = this.invoice.ID;
                }
                else
                {
                    this.invoice.Reset();
                    this.InvoiceFID = Guid.Empty;
                }
            }
        }

        /// <summary>
        ///   Gets or sets the invoice to pay with this detail row.
        /// </summary>
        public IInvoice Invoice
        {
            get { return this.invoice; }
            set { this.InvoiceRow = value as Invoice; }
        }
    }
}
