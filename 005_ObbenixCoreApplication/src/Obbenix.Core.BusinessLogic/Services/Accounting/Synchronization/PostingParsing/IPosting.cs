/*
 * Declares a parsed posting row: date, account, VAT code, text, amount and side. It also carries
 * an optional foreign-currency amount, debit, credit, balance and exchange rate, plus a currency
 * code and a validity flag.
 */
using System;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface IPosting
    {
        DateTime Date { get; set; }
        String AccountCode { get; set; }
        String VatCode { get; set; }
        String Text { get; set; }
        Decimal Amount { get; set; }
        Decimal? FcAmount { get; set; }
        String CurrencyCode { get; set; }

        bool IsDebit { get; set; }


        Decimal? Balance { get; set; }
        Decimal? FcBalance { get; set; }

        Decimal? FcDebit { get; set; }
        Decimal? FcCredit { get; set; }
        Decimal? ExchangeRate { get; set; }

        bool IsValid { get; set; }

    }
}
