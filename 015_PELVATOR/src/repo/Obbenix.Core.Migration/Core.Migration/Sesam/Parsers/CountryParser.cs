/*
 * Hands out countries by code, creating and caching each one on its first request, and reports all
 * countries requested so far; Parse reads nothing, so that set comes only from GetByCode calls.
 */
using System.Collections.Generic;
using System.Threading;

using LORRADEX;

using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class CountryParser : ICountryParser, ISesamDataParser
    {
        private const string DEF_COUNTRY_CODE = "CH";

        private IAlibabaMandant _mandant;

        private IDictionary<string, Country> _countries = new Dictionary<string, Country>();
        public CountryParser(IAlibabaMandant mandant)
        {
            _mandant = mandant;
        }

        /// <summary>
        /// Blank codes fall back to CH, so an empty code and "CH" yield the same entry; a new
        /// country gets the code as both constructor values.
        /// </summary>
        public Country GetByCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                code = DEF_COUNTRY_CODE;
            }

            return _countries.GetOrAdd(code, () => new Country(code, code));
        }

        public IEnumerable<Country> GetModel() => _countries.Values;

        public void Parse(CancellationToken cancellationToken)
        {
        }
    }
}
