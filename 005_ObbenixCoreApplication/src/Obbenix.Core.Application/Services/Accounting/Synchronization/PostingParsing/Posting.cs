/*
 * Mutable record of one parsed row, filled property by property in PostingFactory.CreatePosting.
 * Amount defaults to 0, and IsDebit gives the side. The nullable foreign-currency, balance and
 * rate properties stay null when no cell of that type was seen.
 */
using System;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class Posting : IPosting
    {
        public DateTime Date { get; set; }

        public string AccountCode { get; set; }

        public string VatCode { get; set; }

        public string Text { get; set; }

        public decimal Amount { get; set; }

        public decimal? FcAmount { get; set; }

        public string CurrencyCode { get; set; }

        public bool IsDebit { get; set; }

        public decimal? Balance { get; set; }

        public decimal? FcBalance { get; set; }

        public decimal? FcDebit { get; set; }

        public decimal? FcCredit { get; set; }

        public decimal? ExchangeRate { get; set; }

        public bool IsValid { get; set; }
    }
}
