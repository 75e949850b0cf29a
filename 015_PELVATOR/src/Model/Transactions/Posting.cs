/*
 * Models one booking line of a transaction. It holds amounts in base and foreign currency, VAT
 * figures, and links to accounts, the cost center, the VAT code and the invoice.
 * PostingVatLinkedItem lets a VAT rate that was picked for a date be applied to that posting.
 */
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.Parsers;
using System;

namespace Obbenix.Core.Migration.Model.Transactions
{
    public class Posting
    {
        public Posting(string text, int postingType, decimal amount, decimal fcAmount, decimal exchangeRate,
                       bool isDebit, decimal vatPercent, decimal vatQuote, decimal vatAmount, decimal vatFcAmount,
                       bool isInclusive, string freeCode, bool isInvisible)
        {
            Text = text;
            PostingType = postingType;
            Amount = amount;
            FcAmount = fcAmount;
            ExchangeRate = exchangeRate;
            IsDebit = isDebit;
            VatPercent = vatPercent;
            VatQuote = vatQuote;
            VatFcAmount = vatFcAmount;
            VatAmount = vatAmount;
            IsInclusive = isInclusive;
            FreeCode = freeCode;
            IsInvisible = isInvisible;
        }

        public string Text { get; }
        public int PostingType { get; set; }
        public decimal Amount { get; set; }
        public decimal FcAmount { get; set; }
        public decimal ExchangeRate { get; }
        public bool IsDebit { get; }
        public decimal VatPercent { get; set; }
        public decimal VatQuote { get; set; }
        public decimal VatAmount { get; }
        public decimal VatFcAmount { get; }
        public bool IsInclusive { get; set; }
        public string FreeCode { get; }
        public bool IsInvisible { get; }

        /// <summary>
        /// These reference properties are not set by the constructor. They stay null until they are
        /// assigned after construction.
        /// </summary>
        public Account Account { get; set; }
        public Account ContraAccount { get; set; }
        public CostCenter CostCenter { get; set; }
        public Account VatAccount { get; set; }
        public Vat Vat { get; set; }
        public Invoice Invoice { get; set; }
    }

    public class PostingVatLinkedItem : IVatLinkedItem
    {
        private DateTime _transactionDate;
        private Posting _posting;

        /// <summary>
        /// Posting stores no date of its own, so the caller supplies the date the adapter reports.
        /// </summary>
        public PostingVatLinkedItem(Posting posting, DateTime transactionDate)
        {
            _posting = posting;
            _transactionDate = transactionDate;
        }

        public DateTime Date => _transactionDate;

        public void SetVatRate(VatRate vatRate)
        {
            // There is no null check here. A null vatRate, or a rate whose Vat is null, throws a
            // NullReferenceException, unlike the account and invoice adapters.
            _posting.Vat = vatRate.Vat;
            _posting.IsInclusive = vatRate.Vat.IsInclusive;
            // A VAT percent of exactly 100 is kept; any other value is replaced. For example, 8
            // with a rate of 7.7 becomes 7.7, while 100 stays 100. The quote on the next line is
            // always overwritten.
            if (_posting.VatPercent != 100)
            {
                _posting.VatPercent = vatRate.Rate;
            }
            _posting.VatQuote = vatRate.Quote;
            // A VAT account already on the posting wins; the rate's account only fills an empty
            // one.
            if (_posting.VatAccount == null)
            {
                _posting.VatAccount = vatRate.Account;
            }
        }
    }
}
