/*
 * Declares the shared posting fields used during synchronization: date, account and VAT codes,
 * text, debit side, amount with optional foreign-currency amount and rate, party, role, value date
 * and reference.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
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
        string CurrencyCode { get; set; }
        string PartyName { get; set; }
        int PersonRole { get; set; }
        DateTime ValueDate { get; set; }
        string ReferenceNumber { get; set; }
    }
}
