/*
 * Value object for an amount in a given currency together with the exchange rate it was converted
 * at. Addition and subtraction first check MergedCurrencyAmountShouldBeofSameCurrency. Every
 * operator keeps the left operand's currency and exchange rate. Comparisons look only at Value,
 * whatever the currencies. Undefined is a shared zero amount with undefined currency and rate.
 */
using Obbenix.Core.Domain.Helpers;
using Obbenix.Core.Domain.Shared.ValueObjects.Rules;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class CurrencyAmount : ValueObject
    {
        public CurrencyAmount(decimal amount, Currency currency, ExchangeRate exchangeRate)
        {
            Value = amount;
            Currency = currency;
            ExchangeRate = exchangeRate;
        }

        public decimal Value { get; }

        public Currency Currency { get; }

        public ExchangeRate ExchangeRate { get; }

        /// <summary>
        /// Only Value is rounded.
        /// </summary>
        public CurrencyAmount Round(bool swissRoundind)
        {
            return new CurrencyAmount(CalcHelper.Round(Value,swissRoundind),Currency,ExchangeRate);
        }

        public static CurrencyAmount operator +(CurrencyAmount left, CurrencyAmount right)
        {
            CheckRule(new MergedCurrencyAmountShouldBeofSameCurrency(left, right));

            // The result keeps the left rate: 10 at rate 1.1 plus 5 at rate 1.2 gives 15 at rate
            // 1.1.
            return new CurrencyAmount(left.Value + right.Value, left.Currency, left.ExchangeRate);
        }

        public static CurrencyAmount operator -(CurrencyAmount left, CurrencyAmount right)
        {
            CheckRule(new MergedCurrencyAmountShouldBeofSameCurrency(left, right));

            return new CurrencyAmount(left.Value - right.Value, left.Currency, left.ExchangeRate);
        }

        /// <summary>
        /// The result is not rounded; a zero divider throws DivideByZeroException.
        /// </summary>
        public static CurrencyAmount operator /(CurrencyAmount left, decimal divider)
        {
            return new CurrencyAmount(left.Value / divider, left.Currency, left.ExchangeRate);
        }

        public static CurrencyAmount operator *(CurrencyAmount left, decimal factor)
        {
            return new CurrencyAmount(left.Value * factor, left.Currency, left.ExchangeRate);
        }

        public static bool operator >(CurrencyAmount left, CurrencyAmount right)
        {
            
            return left.Value > right.Value;
        }

        public static bool operator <(CurrencyAmount left, CurrencyAmount right)
        {
            return left.Value < right.Value;
        }

        public static bool operator >=(CurrencyAmount left, CurrencyAmount right)
        {
            return left.Value >= right.Value;
        }

        public static bool operator <=(CurrencyAmount left, CurrencyAmount right)
        {
            return left.Value <= right.Value;
        }

        /// <summary>
        /// AccountingAmount.OfForeignAmount compares against this instance to detect an unset
        /// foreign amount.
        /// </summary>
        public static CurrencyAmount Undefined { get; } = new UndefinedCurrencyAmount();

        private class UndefinedCurrencyAmount : CurrencyAmount
        {
            public UndefinedCurrencyAmount() : base(0, Currency.Undefined,ExchangeRate.Undefined)
            {
            }
        }
    }
}
