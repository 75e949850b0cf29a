/*
 * Represents one invoice's share of a payment. The row stores the PaymentFID and InvoiceFID keys
 * plus the amount to pay, discount, write-off and rate, and it keeps its own Invoice instance
 * alongside. Setting InvoiceRow or Invoice imports an invoice into that instance and keeps
 * InvoiceFID in step with it, which Payment.PayCore relies on for its duplicate check.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("C9E8B345-F403-4e85-A81D-D913139102A9")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PaymentDetail : TzDataRow, IPaymentDetail
    {
        #region members
        /// <summary>
        /// Built with the detail and kept as the same instance; the InvoiceRow setter imports into
        /// it or resets it rather than replacing the field.
        /// </summary>
        internal Invoice invoice = new Invoice();
        #endregion

        public PaymentDetail() : base(TzTable.PaymentDetail)
        {
        }

        public override string ToString()
        {
            return InvoiceFID.ToString() + " - " + Text;
        }

        #region IPaymentDetail members

        public Guid ID
        {
            get { return Guid; }
            set { Guid = value; }
        }

        public Guid PaymentFID
        {
            get { return this[TzPaymentDetailFilter.paymentFID].GuidValue; }
            set { this[TzPaymentDetailFilter.paymentFID].Value = value; }
        }

        public Guid InvoiceFID
        {
            get { return this[TzPaymentDetailFilter.invoiceFID].GuidValue; }
            set { this[TzPaymentDetailFilter.invoiceFID].Value = value; }
        }

        public string Text
        {
            get { return this[TzPaymentDetailFilter.text].StringValue; }
            set { this[TzPaymentDetailFilter.text].Value = value; }
        }
        
        public decimal PayAmount
        {
            // PayAmount uses the toPayKC column, while PayAmountFC below uses toPay.
            get { return this[TzPaymentDetailFilter.toPayKC].DecimalValue; }
            set { this[TzPaymentDetailFilter.toPayKC].Value = value; }
        }

        public decimal PayAmountFC
        {
            get { return this[TzPaymentDetailFilter.toPay].DecimalValue; }
            set { this[TzPaymentDetailFilter.toPay].Value = value; }

        }

        public decimal Discount
        {
            get { return this[TzPaymentDetailFilter.discount].DecimalValue; }
            set { this[TzPaymentDetailFilter.discount].Value = value; }
        }

        public decimal WriteOff
        {
            get { return this[TzPaymentDetailFilter.writeOff].DecimalValue; }
            set { this[TzPaymentDetailFilter.writeOff].Value = value; }
        }

        public decimal PaymentRate
        {
            get { return this[TzPaymentDetailFilter.paymentRate].DecimalValue; }
            set { this[TzPaymentDetailFilter.paymentRate].Value = value; }
        }
        public Invoice InvoiceRow
        {
            get { return invoice; }
            set
            {
                // A null value resets the held invoice and sets InvoiceFID to Guid.Empty, so the
                // detail no longer points at any invoice.
                if (value != null)
                {
                    invoice.Import(value);
                    InvoiceFID = invoice.ID;
                }
                else
                {
                    invoice.Reset();
                    InvoiceFID = Guid.Empty;
                }
            }           
        }
        public IInvoice Invoice 
        {
            get { return this.invoice; }
            // An IInvoice that isn't a concrete Invoice becomes null through as, and so clears the
            // detail the same way the null branch does.
            set { this.InvoiceRow = value as Invoice; }
        }

        #endregion
    }
}
