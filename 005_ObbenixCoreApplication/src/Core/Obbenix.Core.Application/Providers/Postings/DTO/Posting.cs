/*
 * Flat record of one posting with every property settable: account and contra account codes, VAT
 * code and amounts, paired Amount and FcAmount values, exchange rate, identifiers, dates, type
 * codes and status flags. It does no validation and derives no values. Whoever fills it must keep
 * fields such as Amount, FcAmount and ExchangeRate consistent with each other.
 */
using System;

namespace Obbenix.Core.Application.Providers.Postings.DTO
{
    public class Posting
    {
        public string AccountCode { get; set; }
        public string ContraAccountCode { get; set; }
        public string VatCode { get; set; }
        public string Text { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public decimal FcAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal VatFcAmount { get; set; }
        public decimal ExchangeRate { get; set; }
        public string CurrencyCode { get; set; }
        public Guid TransactionId { get; set; }
        /// <summary>
        /// Nullable, so a posting need not be linked to any invoice.
        /// </summary>
        public Guid? InvoiceId { get; set; }
        public Guid PostingId { get; set; }
        public int DocNum { get; set; }
        public DateTime Date { get; set; }
        public int PostingType { get; set; }
        public int TransactionType { get; set; }
        public int PersonRoleFID { get; set; }
        public int PaymentTransactionType { get; set; }
        public string ReferenceNumber { get; set; }
        public string PartyName { get; set; }
        public string VatAccountCode { get; set; }
        public bool IsConfirmed { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsKeyCurrency { get; set; }
        public bool IsInvoiceKeyCurrency { get; set; }
        /// <summary>
        /// A string identifier kept beside the Guid TransactionId.
        /// </summary>
        public string TransactionRawId { get; set; }
    }
}
