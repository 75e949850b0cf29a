/*
 * Offers the same fluent setters as AccountingAmountBuilder and forwards each call to a wrapped
 * instance created with the same rounding flag. Setters can be called in any order before Build,
 * and calling one again overwrites the earlier value in the wrapped builder. Build turns the
 * resulting accounting amount into a posting amount.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Shared.Amounts
{
    public class PostingAmountBuilder
    {
        private AccountingAmountBuilder _amountBuilder;
        private readonly bool _swissRounding;

        public PostingAmountBuilder(bool swissRounding)
        {
            _swissRounding = swissRounding;
            _amountBuilder = new AccountingAmountBuilder(swissRounding);
        }

        public PostingAmountBuilder WithAmount(decimal amount)
        {
            _amountBuilder.WithAmount(amount);

            return this;
        }

        public PostingAmountBuilder WithForeignAmount(decimal foreignAmount)
        {
            _amountBuilder.WithForeignAmount(foreignAmount);

            return this;
        }

        public PostingAmountBuilder WithExchangeRate(decimal exchangeRate, int? unit = default)
        {
            _amountBuilder.WithExchangeRate(exchangeRate, unit);

            return this;
        }

        public PostingAmountBuilder WithExchangeRate(ExchangeRate exchangeRate)
        {
            _amountBuilder.WithExchangeRate(exchangeRate);

            return this;
        }

        public PostingAmountBuilder OfCurrency(string currencyCode)
        {
            _amountBuilder.OfCurrency(currencyCode);

            return this;
        }

        public PostingAmount Build()
        {
            var accountingAmount = _amountBuilder.Build();
            // The built amount is treated as the gross amount, with Vat.Undefined attached.
            return PostingAmount.OfGrossAmount(accountingAmount, Vat.Undefined);
        }

        public static PostingAmountBuilder Create(bool swissRounding)
        {
            return new PostingAmountBuilder(swissRounding);

        }

        /// <summary>
        /// Same as calling Create(false).
        /// </summary>
        public static PostingAmountBuilder Create()
        {
            return new PostingAmountBuilder(false);

        }
    }
}
