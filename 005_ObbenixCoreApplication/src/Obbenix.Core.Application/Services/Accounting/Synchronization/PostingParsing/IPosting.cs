/*
 * Declares the flat posting produced by file parsing, a separate type from the synchronization
 * IPosting, with amounts, optional foreign-currency debit, credit, balance and rate, and a
 * validity flag.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface IPosting
    {
        DateTime Date { get; set; }
        string AccountCode { get; set; }
        string VatCode { get; set; }
        string Text { get; set; }
        decimal Amount { get; set; }
        decimal? FcAmount { get; set; }
        string CurrencyCode { get; set; }
        bool IsDebit { get; set; }
        decimal? Balance { get; set; }
        decimal? FcBalance { get; set; }
        decimal? FcDebit { get; set; }
        decimal? FcCredit { get; set; }
        decimal? ExchangeRate { get; set; }
        bool IsValid { get; set; }
    }
}
