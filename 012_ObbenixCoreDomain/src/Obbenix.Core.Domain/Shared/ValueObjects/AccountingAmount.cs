/*
 * Represents a booked amount as a base-currency Value paired with a CurrencyAmount that holds the
 * foreign value, its currency and exchange rate. The factories derive the base value from the
 * foreign one as foreignAmount * Rate / Unit, rounded by CalcHelper.Round. Operators act on both
 * parts at once, so addition and subtraction also apply the currency check of CurrencyAmount.
 * Undefined is a shared instance with value zero and an undefined currency amount.
 */
using Obbenix.Core.Domain.Helpers;
using Obbenix.Core.Domain.Shared.ValueObjects.Rules;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class AccountingAmount : ValueObject
    {
        public AccountingAmount(decimal amount, CurrencyAmount currencyAmount)
        {
            Value = amount;
            CurrencyAmount = currencyAmount;
        }

        public decimal Value { get; }

        public override string ToString()
        {
            return (CurrencyAmount.Currency == Currency.Undefined)
                ? $"Undefined Currency:{Value}"
                : $"value:{Value}, currency value:{CurrencyAmount.Currency}{CurrencyAmount.Value}";
        }

        public CurrencyAmount CurrencyAmount { get; }

        /// <summary>
        /// Both parts are rounded with the same flag; currency and exchange rate carry over
        /// unchanged.
        /// </summary>
        public AccountingAmount Round(bool swissRoundind = false)
        {
            return new AccountingAmount(CalcHelper.Round(Value, swissRoundind),
                CurrencyAmount.Round(swissRoundind));
        }

        /// <summary>
        /// For example, 100 foreign at rate 1.5 and unit 1 gives a base of 150 before rounding, and
        /// rate 150 at unit 100 gives the same 150.
        /// </summary>
        public static AccountingAmount OfForeignAmount
            (decimal foreignAmount, Currency currency, ExchangeRate exchangeRate, bool swissRounding)
        {
            return new AccountingAmount(
                CalcHelper.Round(foreignAmount * exchangeRate.Rate / exchangeRate.Unit, swissRounding),
                new CurrencyAmount(foreignAmount, currency, exchangeRate));
        }

        /// <summary>
        /// An Undefined currency amount maps to the shared Undefined instance rather than a
        /// computed zero.
        /// </summary>
        public static AccountingAmount OfForeignAmount
            (CurrencyAmount currencyAmount, bool swissRounding)
        {
            if (currencyAmount == CurrencyAmount.Undefined)
                return Undefined;

            return new AccountingAmount(
                CalcHelper.Round(currencyAmount.Value * currencyAmount.ExchangeRate.Rate /
                                 currencyAmount.ExchangeRate.Unit, swissRounding),
                currencyAmount);
        }

        /// <summary>
        /// Both values are taken as given, with no conversion or rounding.
        /// </summary>
        public static AccountingAmount Of(decimal amount, decimal foreignAmount, Currency currency,
            ExchangeRate exchangeRate)
        {
            return new AccountingAmount(amount, new CurrencyAmount(foreignAmount, currency, exchangeRate));
        }

        public static AccountingAmount operator +(AccountingAmount left, AccountingAmount right)
        {
            return new AccountingAmount(left.Value + right.Value, left.CurrencyAmount + right.CurrencyAmount);
        }

        public static AccountingAmount operator -(AccountingAmount left, AccountingAmount right)
        {
            return new AccountingAmount(left.Value - right.Value, left.CurrencyAmount - right.CurrencyAmount);
        }

        /// <summary>
        /// The result is not rounded, so RecalcAmount rounds it itself; a zero divider throws
        /// DivideByZeroException from decimal division.
        /// </summary>
        public static AccountingAmount operator /(AccountingAmount left, decimal divider)
        {
            return new AccountingAmount(left.Value / divider, left.CurrencyAmount / divider);
        }

        public static AccountingAmount operator *(AccountingAmount left, decimal factor)
        {
            return new AccountingAmount(left.Value * factor, left.CurrencyAmount * factor);
        }

        /// <summary>
        /// These comparisons are true when either the base or the foreign value satisfies them:
        /// with bases 10 and 20 but foreign values 30 and 5, both &gt; and &lt; return true.
        /// </summary>
        public static bool operator >(AccountingAmount left, AccountingAmount right)
        {
            return (left.Value > right.Value || left.CurrencyAmount > right.CurrencyAmount);
        }

        public static bool operator <(AccountingAmount left, AccountingAmount right)
        {
            return (left.Value < right.Value || left.CurrencyAmount < right.CurrencyAmount);
        }

        public static bool operator >=(AccountingAmount left, AccountingAmount right)
        {
            return (left.Value >= right.Value || left.CurrencyAmount >= right.CurrencyAmount);
        }

        public static bool operator <=(AccountingAmount left, AccountingAmount right)
        {
            return (left.Value <= right.Value || left.CurrencyAmount <= right.CurrencyAmount);
        }

        /// <summary>
        /// The shared instance is a private subclass fixed at value zero with
        /// CurrencyAmount.Undefined.
        /// </summary>
        public static AccountingAmount Undefined { get; } = new UndefinedAccountingAmount();

        private class UndefinedAccountingAmount : AccountingAmount
        {
            public UndefinedAccountingAmount() : base(0, CurrencyAmount.Undefined)
            {
            }
        }
    }
}
