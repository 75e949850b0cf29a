/*
 * Collects an optional base amount, foreign amount, currency code and exchange rate, and Build
 * derives the parts that were not given. The rate is the explicit one if set, otherwise it is
 * computed from both amounts. The foreign amount is the given one, otherwise it is computed from
 * the base amount. The base amount is kept as given, otherwise it is derived from the foreign
 * amount with rounding.
 */
using Obbenix.Core.Domain.Helpers;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class AccountingAmountBuilder
    {
        /// <summary>
        /// These fields are nullable so Build can tell an unset value from zero.
        /// </summary>
        private decimal? _amount;
        private decimal? _currencyAmount;
        private string _currencyCode;
        private decimal? _exchangeRate;
        private int? _unit;
        private readonly bool _swissRounding;

        public AccountingAmountBuilder(bool swissRounding)
        {
            _swissRounding = swissRounding;
        }

        public AccountingAmountBuilder WithAmount(decimal amount)
        {
            _amount=amount;
            return this;
        }

        public AccountingAmountBuilder WithForeignAmount(decimal? foreignAmount)
        {
            _currencyAmount = foreignAmount;
            return this;
        }

        /// <summary>
        /// Passing a null rate clears a rate set earlier.
        /// </summary>
        public AccountingAmountBuilder WithExchangeRate(decimal? exchangeRate, int? unit = default)
        {
            _exchangeRate = exchangeRate;
            _unit = unit;
            return this;
        }

        public AccountingAmountBuilder WithExchangeRate(ExchangeRate exchangeRate)
        {
            _exchangeRate = exchangeRate.Rate;
            _unit = exchangeRate.Unit;
            return this;
        }

        public AccountingAmountBuilder OfCurrency(string currencyCode)
        {
            _currencyCode = currencyCode;
            return this;
        }

        public AccountingAmount Build()
        {
            // A null or empty code gives Currency.Undefined.
            var currency = string.IsNullOrEmpty(_currencyCode) ? Currency.Undefined : Currency.Of(_currencyCode);

            ExchangeRate exchangeRate = ExchangeRate.Undefined;

            // Rate order: an explicit rate wins, with the unit defaulting to 1; otherwise
            // CurrencyHelper.CalcRate computes one when both amounts are set; otherwise the rate
            // stays Undefined.
            if (_exchangeRate.HasValue) 
                exchangeRate=new ExchangeRate((decimal)_exchangeRate, _unit ?? 1);
            else if(_amount.HasValue && _currencyAmount.HasValue)
                exchangeRate = new ExchangeRate(CurrencyHelper.CalcRate(_amount.Value, _currencyAmount.Value,_unit??1), _unit??1);

            CurrencyAmount currencyAmount = CurrencyAmount.Undefined;

            // With only a base amount, CurrencyHelper.CalcFCAmount computes the foreign value
            // using the explicit rate or 1 and the unit or 1. With neither amount set, the
            // currency amount stays Undefined.
            if (_currencyAmount.HasValue)
                currencyAmount =  new CurrencyAmount(_currencyAmount.Value, currency, exchangeRate);
            else if (_amount.HasValue)
                currencyAmount= new CurrencyAmount(CurrencyHelper.CalcFCAmount(_amount.Value, _exchangeRate ?? 1,_unit??1), currency, exchangeRate);

            // When no base amount is set, the base comes from OfForeignAmount; an Undefined
            // currency amount then yields AccountingAmount.Undefined.
            return _amount.HasValue
                ? new AccountingAmount(_amount.Value, currencyAmount)
                :AccountingAmount.OfForeignAmount(currencyAmount, _swissRounding);
        }

        public static AccountingAmountBuilder Create(bool swissRounding)
        {
            return new AccountingAmountBuilder(swissRounding);

        }

        public static AccountingAmountBuilder Create()
        {
            return new AccountingAmountBuilder(false);

        }
    }
}
