/*
 * One immutable posting line: local and foreign Amount, currency, exchange rate, debit side, text,
 * VAT code, date, linked invoice, posting type and document number. AccountVatAmount.AddPosting
 * reads its amounts, its debit flag and its currency unit, and VatPostingSource returns postings
 * ordered by Date.
 */
using System;

using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Posting
    {
        public Posting(
            Account account,
            Amount amount,
            Amount foreignAmount,
            Currency currency,
            ExchangeRate exchangeRate,
            bool isDebit,
            string text,
            Vat vat,
            DateTime date,
            Invoice invoice,
            TzPostingType postingType,
            int docNum)
        {
            Account = account;
            Amount = amount;
            ForeignAmount = foreignAmount;
            Currency = currency;
            ExchangeRate = exchangeRate;
            IsDebit = isDebit;
            Text = text;
            Vat = vat;
            Date = date;
            Invoice = invoice;
            PostingType = postingType;
            DocNum = docNum;
        }

        public Account Account { get; }

        public Amount Amount { get; }

        public Amount ForeignAmount { get; }

        public Currency Currency { get; }

        public ExchangeRate ExchangeRate { get; }

        /// <summary>
        /// Decides the sign in AccountVatAmount.AddPosting: a debit counts as negative unless the
        /// account amount is input tax.
        /// </summary>
        public bool IsDebit { get; }

        public string Text { get; }

        public Vat Vat { get; }

        public DateTime Date { get; }

        public Invoice Invoice { get; }

        public TzPostingType PostingType { get; }

        public int DocNum { get; }
    }
}
