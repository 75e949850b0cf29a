/*
 * Holds an invoice for a party with its amounts and balances in base and foreign currency, its
 * dates and reminder state. It also links to its transaction, payment terms, payment method and
 * VAT code. InvoiceVatLinkedItem lets a VAT rate chosen for the invoice date be written back onto
 * the invoice.
 */
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.Parsers;
using System;

namespace Obbenix.Core.Migration.Model.Transactions
{
    public class Invoice
    {
        public Invoice(
            string freeInvoiceNum,
            string payslipCode,
            string text,
            int personRole,
            DateTime invoiceDate,
            DateTime dueDate,
            decimal totalAmount,
            decimal totalAmountFC,
            decimal exchangeRate,
            decimal balance,
            decimal balanceFC,
            bool noReminders,
            int reminderLevel,
            bool isAuthorized,
            Transaction transaction,
            Party party,
            PayTerm payTerm,
            PayMethod payMethod,
            Vat vat
        )
        {
            FreeInvoiceNum = freeInvoiceNum;
            PayslipCode = payslipCode;
            Text = text;
            PersonRole = personRole;
            InvoiceDate = invoiceDate;
            DueDate = dueDate;
            TotalAmount = totalAmount;
            TotalAmountFC = totalAmountFC;
            ExchangeRate = exchangeRate;
            Balance = balance;
            BalanceFC = balanceFC;
            NoReminders = noReminders;
            ReminderLevel = reminderLevel;
            IsAuthorized = isAuthorized;
            Transaction = transaction;
            Party = party;
            PayTerm = payTerm;
            PayMethod = payMethod;
            Vat = vat;
        }

        public string FreeInvoiceNum { get; }
        public string PayslipCode { get; }
        public string Text { get; }
        public int PersonRole { get; }
        /// <summary>
        /// InvoiceDate has a setter, and InvoiceVatLinkedItem reads it on each access. Changing it
        /// therefore changes the date that adapter reports.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; }
        public decimal TotalAmount { get; }
        public decimal TotalAmountFC { get; }
        public decimal ExchangeRate { get; }
        public decimal Balance { get; }
        public decimal BalanceFC { get; }
        public bool NoReminders { get; }
        public int ReminderLevel { get; }
        public bool IsAuthorized { get; }

        /// <summary>
        /// Transaction and Vat can be replaced after construction; the other links are fixed by the
        /// constructor.
        /// </summary>
        public Transaction Transaction { get; set; }
        public Party Party { get; }
        public PayTerm PayTerm { get; }
        public PayMethod PayMethod { get; }
        public Vat Vat { get; set; }
    }

    public class InvoiceVatLinkedItem : IVatLinkedItem
    {
        private Invoice _invoice;

        public InvoiceVatLinkedItem(Invoice invoice)
        {
            _invoice = invoice;
        }

        /// <summary>
        /// The date is read live from the invoice, not captured when the adapter is created. The
        /// account and posting adapters, by contrast, store their date when they are constructed.
        /// </summary>
        public DateTime Date => _invoice.InvoiceDate;

        public void SetVatRate(VatRate vatRate)
        {
            // A null rate clears the invoice's Vat instead of throwing.
            _invoice.Vat = vatRate?.Vat;
        }
    }
}
