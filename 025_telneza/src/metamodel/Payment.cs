/*
 * Represents a payment as a COM-visible data row keyed by a Guid, together with its Transaction
 * and the PaymentDetail rows naming the invoices it settles. PayInvoice and PayInvoiceCustom build
 * a PaymentDetail and hand it to PayCore. PayCore lets the first invoice fix the payment's party
 * and person role, then refuses invoices of another party or role and invoices already present.
 * The Transaction and PaymentDetails list that PayCore and ToString use are created by Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [Guid("5515C4C5-93E5-458E-8E4A-7200828BADAD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [MapAttribute("Payment")]
    public class Payment : TzDataRow<Guid>, IPayment
    {
        [Map("paymentID")]
        public override Guid ID { get { return base.ID; } set { base.ID = value; } }
        [Map("accountFID")]
        public int AccountFID { get; set; }
        [Map("partyFID")]
        public int PartyFID { get; set; }
        [Map("personRoleFID")]
        public int PersonRoleFID { get; set; }
        [Map("text")]
        public string Text { get; set; }
        [Map("paymentTransactionTypeFID")]
        public int PaymentTransactionTypeFID { get; set; }
        [Map("amount")]
        public decimal Amount { get; internal set; }
        [Map("fcAmount")]
        public decimal AmountFC { get; internal set; }
        [Map("paymentRate")]
        public decimal PaymentRate { get; set; }
        [Map("paymentNum")]
        public int PaymentNum { get; internal set; }
        [Map("accountCode")]
        public string AccountCode { get; internal set; }
        [Map("accountName")]
        public string AccountName { get; internal set; }
        [Map("currencyCode")]
        public string CurrencyCode { get; internal set; }
        [Map("currencyFID")]
        public int CurrencyFID { get; internal set; }
        [Map("partyNum")]
        public int PartyNum { get; internal set; }
        [Map("partyName")]
        public string PartyName { get; internal set; }
        [Map("partyShortName")]
        public string PartyShortName { get; internal set; }
        [Map("freePartyNum")]
        public string FreePartyNum { get; internal set; }
        [Map("invoiceCount")]
        public int InvoiceCount { get; internal set; }

        [MapHide]
        public Transaction Transaction { get; internal set; }
        [MapHide]
        ITransaction IPayment.Transaction { get { return Transaction; } }
        [MapHide]
        public List<PaymentDetail> PaymentDetails { get; internal set; }
        [MapHide]
        IList IPayment.PaymentDetailsList { get { return PaymentDetails; } }

        /// <summary>
        /// This is an enum view over PersonRoleFID. The casts are unchecked, so a stored number
        /// with no matching TzPersonRole still comes back as that number.
        /// </summary>
        [MapHide]
        public TzPersonRole PersonRole
        {
            get
            { 
                return (TzPersonRole)this.PersonRoleFID; 
            }
            set
            {
                this.PersonRoleFID = (int)value;
            } 
        }
        /// <summary>
        /// Same unchecked enum view, here over PaymentTransactionTypeFID.
        /// </summary>
        [MapHide]
        public TzPaymentTransactionType PaymentTransactionType
        {
            get
            {
                return (TzPaymentTransactionType)this.PaymentTransactionTypeFID;
            }
            set
            {
                this.PaymentTransactionTypeFID = (int)value;
            }
        }

        public TzCommandError PayInvoice(Invoice invoice)
        {
            // Pays the invoice's whole Balance and BalanceFC, with no discount and no write-off.
            return PayInvoiceCustom(invoice, invoice.Balance, invoice.BalanceFC, 0m, 0m);
        }
        public TzCommandError PayInvoiceCustom(Invoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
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
            //Check if the Payment already is started
            if (this.PartyFID == -1)
            {
                // Example: a payment whose PartyFID is -1 takes party 12 and the role of its first
                // invoice. A later invoice of party 15 then fails with
                // PAYMENT_INVOICE_PARTY_INVALID.
                this.PartyFID = paymentDetail.Invoice.PartyFID;
                this.PersonRoleFID = paymentDetail.Invoice.PersonRoleFID;
            }
            //if party or personRole is different not good
            if (this.PartyFID != paymentDetail.Invoice.PartyFID)
            {
                return TzCommandError.PAYMENT_INVOICE_PARTY_INVALID;
            }
            if (this.PersonRoleFID != paymentDetail.Invoice.PersonRoleFID)
            {
                return TzCommandError.PAYMENT_INVOICE_PERSON_ROLE_INVALID;
            }
           
            //check if the invoice is added twice
            foreach (PaymentDetail pd in this.PaymentDetails)
            {
                // Duplicates are found by InvoiceFID, which the PaymentDetail.Invoice setter fills
                // from the invoice's ID. Every rejection returns before anything is added, but a
                // party and role adopted above stay set.
                if (pd.InvoiceFID == paymentDetail.InvoiceFID)
                {
                    return TzCommandError.PAYMENT_INVOICE_ALREDY_IN_PAYMENT;
                }
            }
            // The detail takes the payment's current ID. A later change to this payment's ID does
            // not update details already added.
            paymentDetail.PaymentFID = this.ID;
            this.PaymentDetails.Add(paymentDetail);
            return TzCommandError.OK;
        }

        /// <summary>
        /// These are the COM entry points. Balance and BalanceFC are read through the interface,
        /// the invoice is converted with as, and the call binds to the Invoice overload, whose
        /// TzCommandError is returned as int.
        /// </summary>
        public int PayInvoice(IInvoice invoice)
        {
            return (int)PayInvoiceCustom(invoice as Invoice, invoice.Balance, invoice.BalanceFC, 0m, 0m);
        }
        public int PayInvoiceCustom(IInvoice invoice, decimal payAmount, decimal payAmountFC, decimal discount, decimal writeOff)
        {
            return (int)PayInvoiceCustom(invoice as Invoice, payAmount, payAmountFC, discount, writeOff);
        }
        public override void Reset()
        {
            // The Transaction and the detail list are created before base.Reset. The transaction
            // type and the manual payment type are set after it, so these are the values in place
            // once base.Reset has run.
            Transaction = new Transaction();
            PaymentDetails = new List<PaymentDetail>();
            base.Reset();
            Transaction.TransactionType = TzTransactionType.Payment;
            PaymentTransactionType = TzPaymentTransactionType.Manual;
        }
    
        public override string ToString()
        {
            // For example, document number 1005 with text Rent gives "1005 - Rent".
            return Transaction.DocNum + " - " + Text;
        }
    }
}
