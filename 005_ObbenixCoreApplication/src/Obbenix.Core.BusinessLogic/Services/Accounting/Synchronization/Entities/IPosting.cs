/*
 * Declares the shared fields of a synchronization posting: date, account, VAT code, text, debit or
 * credit side and amount. It also holds an optional foreign-currency amount, exchange rate and
 * currency.
 */
using System;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities
{
    public interface IPosting
    {
        DateTime Date { get; set; }
        string AccountCode { get; set; }
        string VatCode { get; set; }
        string Text { get; set; }
        bool IsDebit { get; set; }
        decimal Amount { get; set; }
        decimal? FcAmount { get; set; }
        decimal? ExchangeRate { get; set; }
        String CurrencyCode { get; set; }
    }
}
