/*
 * Finds banks by code and builds the bank model list, which needs a country parser.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface IBankParser : ISesamDataParser
    {
        Bank GetByCode( string code );
        IEnumerable<Bank> GetModel(ICountryParser countryParser);
    }
}
