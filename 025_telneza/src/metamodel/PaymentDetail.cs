/*
 * Links one invoice to a payment as a COM-visible data row, with the paid amounts, discount and
 * write-off mapped to columns. It keeps a private Invoice object created by Reset. Assigning
 * Invoice calls Import on that object and copies its ID into InvoiceFID, while assigning null
 * resets it and sets InvoiceFID to Guid.Empty.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("A09D9ED1-EAFA-4F9B-84AE-E2AC6AC64615")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [MapAttribute("PaymentDetail")]
    public class PaymentDetail : TzDataRow<Guid>, IPaymentDetail
    {
        public override Guid ID { get { return base.ID; } set { base.ID = value; } }
        [Map("paymentFID")]
        public Guid PaymentFID { get; set; }
        [Map("invoiceFID")]
        public Guid InvoiceFID { get; set; }
        [Map("text")]
        public string Text { get; set; }
        /// <summary>
        /// PayAmount maps to toPayKC and PayAmountFC to toPay. Payment.PayInvoice fills them from
        /// the invoice's Balance and BalanceFC.
        /// </summary>
        [Map("toPayKC")]
        public decimal PayAmount { get; set; }
        [Map("toPay")]
        public decimal PayAmountFC { get; set; }
        [Map("discount")]
        public decimal Discount { get; set; }
        [Map("writeOff")]
        public decimal WriteOff { get; set; }
        [Map("paymentRate")]
        public decimal PaymentRate { get; set; }

        private Invoice invoice;
        [MapHide]
        public Invoice Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                // Both branches work on the invoice field, so they rely on Reset having created
                // that object.
                if (value != null)
                {
                    invoice.Import(value);
                    this.InvoiceFID = invoice.ID;
                }
                else
                {
                    invoice.Reset();
                    this.InvoiceFID = Guid.Empty;
                }
            }

        }
        [MapHide]
        IInvoice IPaymentDetail.Invoice { get { return invoice; } set { this.Invoice = (Invoice)value; } }

        public override void Reset()
        {
            this.invoice = new Invoice();
            base.Reset();
        }

        public override string ToString()
        {
            return InvoiceFID + " - " + Text;
        }
    }
}
