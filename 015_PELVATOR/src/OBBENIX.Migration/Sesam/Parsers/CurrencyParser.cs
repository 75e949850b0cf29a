/*
 * Builds the migration's currency list from the mandant's currency records and turns codes into
 * Currency objects. Parse replaces the code-keyed table and also records each currency's account
 * code. GetModel later resolves those codes through a chart-of-accounts parser, so it must run
 * after Parse. GetByCode and IsDefaultCurrency share one fallback: the mandant's currency, or CHF
 * when that is blank.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class CurrencyParser : ICurrencyParser, ISesamDataParser
    {
        private const string DEF_CURRENCY_CODE = "CHF";
        private readonly IAlibabaMandant _mandant;
        private IDictionary<string, Currency> _currencies = new Dictionary<string, Currency>();
        /// <summary>
        /// Filled only in Parse, and only for currencies whose account code is not blank; GetModel
        /// reads it.
        /// </summary>
        private readonly IDictionary<Currency, string> _currencyAccountCode = new Dictionary<Currency, string>();

        public CurrencyParser(IAlibabaMandant mandant)
        {
            _mandant = mandant;
        }

        /// <summary>
        /// A blank code falls back to the mandant currency, then to CHF. The factory builds a
        /// currency that uses the code for all three texts, with rate and unit both one.
        /// </summary>
        public Currency GetByCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                code = _mandant.Currency;
            }

            if (string.IsNullOrWhiteSpace(code))
            {
                code = DEF_CURRENCY_CODE;
            }

            return _currencies.GetOrAdd(code,
                () => new Currency(code, code, code, decimal.One, decimal.One));
        }

        public IEnumerable<Currency> GetModel(ICoaParser coaParser)
        {
            foreach (var keyValue in _currencyAccountCode)
            {
                var currency = keyValue.Key;
                var accountCode = keyValue.Value;

                var account = coaParser.GetAccount(accountCode, false);
                if (account != null)
                {
                    // The same account serves as both the profit and the loss account. Codes the
                    // chart does not resolve leave both accounts untouched.
                    currency.ProfitAccount = account;
                    currency.LossAccount = account;
                }
            }

            return _currencies.Values;
        }

        public bool IsDefaultCurrency(string currencyCode)
        {
            // The comparison is ordinal and case-sensitive, so "chf" is not the default when the
            // fallback is "CHF".
            return string.CompareOrdinal(currencyCode, string.IsNullOrWhiteSpace(_mandant.Currency) ? DEF_CURRENCY_CODE : _mandant.Currency) == 0;
        }

        public void Parse(CancellationToken cancellationToken)
        {
            _currencies = _mandant.GetWaehrungs()
                .Where(w => !string.IsNullOrEmpty(w.ID))
                .ToDictionary(
                    w => w.ID,
                    w =>
                    {
                        var account = w.Konto;
                        var currency = new Currency(w.ID, w.ID, w.ID, (decimal) w.Kurs, (decimal) w.Einheit);
                        if (!string.IsNullOrWhiteSpace(account))
                        {
                            _currencyAccountCode.Add(currency, account);
                        }

                        return currency;
                    });
        }
    }
}
