/*
 * Accumulates signed posting amounts for one account and currency, in both local and foreign
 * terms, and recomputes the exchange rate from the running totals after each posting.
 */
using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class AccountVatAmount
    {
        public AccountVatAmount(Account account, Currency currency, ExchangeRate exchangeRate)
        {
            Account = account;
            Currency = currency;
            ExchangeRate = exchangeRate;

            Amount = Amount.Empty;
            ForeignAmount = Amount.Empty;
        }

        public Account Account { get; }

        public Currency Currency { get; }

        public ExchangeRate ExchangeRate { get; private set; }

        public Amount Amount { get; private set; }

        public Amount ForeignAmount { get; private set; }

        public bool IsInputTax { get; private set; }

        /// <summary>
        /// A credit adds and a debit subtracts, and input tax reverses that, so a debit of 100 net
        /// on input tax adds +100. IsInputTax keeps the flag from the last call.
        /// </summary>
        public void AddPosting(Posting posting, bool isInputTax)
        {
            IsInputTax = isInputTax;
            var calcFactor = 1;
            if (posting.IsDebit)
            {
                calcFactor = -1;
            }
            if (isInputTax)
            {
                calcFactor = -1 * calcFactor;
            }

            Amount += posting.Amount * calcFactor;
            ForeignAmount += posting.ForeignAmount * calcFactor;
            decimal wert = 1;
            // The rate is derived from the two running net totals rather than from the posting,
            // and the extra ref result is dropped.
            ExchangeRate = new ExchangeRate(TzFormat.CalcRate(Amount.NetAmount, ForeignAmount.NetAmount, posting.Currency.Unit, ref wert));
        }
    }
}
